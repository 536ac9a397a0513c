// Stand-in for UnityEngine.JsonUtility: Unity's serialization rules (public or [SerializeField] fields whose types are
// serializable; no properties, no dictionaries, no UnityEngine.Object references) handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Culture = System.Globalization.CultureInfo.InvariantCulture
        };

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// Unity's FromJson throws an ArgumentException when asked for a new MonoBehaviour or
        /// ScriptableObject and wants FromJsonOverwrite for those. This stub passes any type on to
        /// Newtonsoft.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            var sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(sw))
            {
                writer.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                writer.Indentation = 4;
                JsonSerializer.Create(Settings).Serialize(writer, obj);
            }
            return sw.ToString();
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            // Fields of UnityEngine.Object types are left out entirely here. Unity's ToJson writes
            // such a reference as its instance ID.
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t == typeof(object))
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableElement(t.GetGenericArguments()[0]);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        private static bool IsSerializableElement(Type t) =>
            !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (typeof(Object).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine"))
                {
                    break;
                }
                chain.Insert(0, t);
            }
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                    && IsSerializableType(f.FieldType));
        }

        /// <summary>An empty value where Unity never leaves null: lists, arrays and serializable classes.</summary>
        internal static object EmptyValue(Type t)
        {
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t == typeof(string) || t.IsValueType)
            {
                return null;
            }
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        private class UnityFieldResolver : DefaultContractResolver
        {
            public UnityFieldResolver()
            {
                IgnoreSerializableAttribute = true;
                IgnoreSerializableInterface = true;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                p.ValueProvider = new NullAsEmpty(p.ValueProvider, ((FieldInfo)member).FieldType);
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsValueType && !objectType.IsAbstract)
                {
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    c.DefaultCreatorNonPublic = false;
                }
                c.OnDeserializedCallbacks.Add((o, _) => FillNulls(o));
                return c;
            }

            private static void FillNulls(object o)
            {
                foreach (FieldInfo f in SerializedFields(o.GetType()))
                {
                    if (f.GetValue(o) == null && f.FieldType != f.DeclaringType)
                    {
                        f.SetValue(o, EmptyValue(f.FieldType));
                    }
                }
            }
        }

        /// <summary>Writes null strings as "", null lists/arrays as [] and null serializable classes as {}, as Unity does.</summary>
        private class NullAsEmpty : IValueProvider
        {
            private readonly IValueProvider inner;
            private readonly Type type;

            public NullAsEmpty(IValueProvider inner, Type type)
            {
                this.inner = inner;
                this.type = type;
            }

            /// <summary>
            /// A null field whose type the owning object's own type can be assigned to is written
            /// as null. Unity instead nests empty objects down to its serialization depth limit.
            /// </summary>
            public object GetValue(object target) =>
                inner.GetValue(target) ?? (type == typeof(string) ? "" : type.IsAssignableFrom(target.GetType()) ? null : EmptyValue(type));

            public void SetValue(object target, object value) => inner.SetValue(target, value);
        }
    }
}
