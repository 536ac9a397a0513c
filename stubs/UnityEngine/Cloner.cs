// Stand-in for the copying behind UnityEngine.Object.Instantiate: a GameObject hierarchy with its components' fields,
// references into the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            int depth = Engine.AssetDepth;
            Engine.AssetDepth = 0;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            try
            {
                root = CopyTree(src, map, null);
            }
            finally
            {
                Engine.AssetDepth = depth;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (parent is null || worldStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            if (!(parent is null))
            {
                t.SetParent(parent, worldStays);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            root.activeSelfFlag = src.activeSelfFlag;
            Engine.Refresh(root);
            return original is GameObject ? root : map[original];
        }

        /// <summary>Each copy is put under its parent's copy at once, so nothing wakes before the inactive root is done.</summary>
        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = !(parent is null) && src.activeSelfFlag;
            if (!(parent is null))
            {
                go.transform.SetParent(parent, false);
            }
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = go.AddComponentRaw(c.GetType(), false);
                }
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, map, go.transform);
            }
            return go;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field except delegates is copied, private and [NonSerialized]
                    // fields too, and lists of any element type are copied as well; Unity's
                    // Instantiate copies only serialized fields, so in Unity the other fields
                    // start at their defaults in the copy.
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(dst, Remap(f.GetValue(src), map, 0));
                    }
                }
            }
            if (src is Behaviour b)
            {
                ((Behaviour)dst).enabledFlag = b.enabledFlag;
            }
        }

        /// <summary>References into the copied hierarchy become the copies; arrays, lists and [Serializable] plain objects are copied.</summary>
        private static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        arr.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                    }
                    return arr;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map, depth + 1));
                }
                return list;
            }
            if (depth < 4 && type.IsClass && type.IsSerializable && type.Assembly != typeof(object).Assembly && !(value is Delegate))
            {
                object clone = memberwiseClone.Invoke(value, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(clone, Remap(f.GetValue(clone), map, depth + 1));
                    }
                }
                return clone;
            }
            return value;
        }
    }
}
