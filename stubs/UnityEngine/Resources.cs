// Stand-in for UnityEngine.Resources: reads files under the output folder's Resources/ as the asked type;
// a missing prefab or art asset gives a blank placeholder (see PrefabLoader).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string file = FindFile(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                bool described = file != null && file.EndsWith(".json", StringComparison.OrdinalIgnoreCase);
                GameObject prefab = (GameObject)Cached("prefab|" + path, () => described
                    ? PrefabLoader.FromJson(File.ReadAllText(file))
                    : PrefabLoader.Blank(null, AssetName(path)));
                if (type == typeof(GameObject))
                {
                    return prefab;
                }
                return prefab.GetComponent(type) ?? (described || type.IsAbstract ? null : PrefabLoader.AddBlank(prefab, type));
            }
            if (type == typeof(Object) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                type = file == null ? null : typeof(TextAsset);
            }
            if (type == null || (file == null && (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))))
            {
                return null;
            }
            return Cached(type.FullName + "|" + path, () =>
            {
                if (type == typeof(TextAsset))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = AssetName(path) };
                }
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    ScriptableObject so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    so.name = AssetName(path);
                    return so;
                }
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = AssetName(path);
                return asset;
            });
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).OfType<T>().ToArray();

        /// <summary>What exists under that folder (not its subfolders), or the one file at that path.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Resolve(path.Trim('/'));
            IEnumerable<string> names = dir != null && Directory.Exists(dir)
                ? Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).Select(f => path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f))
                : FindFile(path) != null ? new[] { path } : new string[0];
            return names.Distinct().Select(n => Load(n, systemTypeInstance)).Where(o => o != null && systemTypeInstance.IsInstanceOfType(o)).ToArray();
        }

        internal static void ClearCache() => cache.Clear();

        private static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o) || !o)
            {
                o = make();
                cache[key] = o;
            }
            return o;
        }

        private static string AssetName(string path) => path.TrimEnd('/').Split('/').Last();

        /// <summary>The file for an extension-less path, matched without regard to case as Unity does.</summary>
        private static string FindFile(string path)
        {
            string dir = Resolve(Path.GetDirectoryName(path.Trim('/')));
            if (dir == null || !Directory.Exists(dir))
            {
                return null;
            }
            string name = Path.GetFileName(path.Trim('/'));
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta"))
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
        }

        private static string Resolve(string relativeDir)
        {
            string dir = Root;
            foreach (string part in (relativeDir ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null)
                {
                    return null;
                }
            }
            return dir;
        }
    }
}
