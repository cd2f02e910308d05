// Stand-in for the Unity engine: Resources. Prefabs come from the host's table; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        const StringComparison NoCase = StringComparison.OrdinalIgnoreCase;
        static readonly Dictionary<string, Func<GameObject>> table = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Type> artTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // host side: the prefab table (path as the code loads it, without extension) and the art folders' asset types
        public static void Register(string path, Func<GameObject> make) { table[path] = make; cache.Remove(path); }
        public static void Register(string path, params Type[] rootScripts) =>
            Register(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1), rootScripts));
        public static void RegisterArt(string pathPrefix, Type assetType) => artTypes[pathPrefix] = assetType;

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) type = null;
            if (!cache.TryGetValue(path, out var o) || !o)
            {
                if (table.TryGetValue(path, out var make)) o = cache[path] = Build(make);
                else
                {
                    type ??= artTypes.Where(p => path.StartsWith(p.Key, NoCase)).Select(p => p.Value).FirstOrDefault();
                    if (type == null || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                    {
                        EngineHost.LogWarning("Resources.Load: nothing at '" + path + "'");
                        return null;
                    }
                    o = cache[path] = (Object)Activator.CreateInstance(type, true);
                    o.name = path.Substring(path.LastIndexOf('/') + 1);
                }
            }
            if (o is GameObject g && type != null && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type == null || type.IsInstanceOfType(o) ? o : null;
        }
        /// <summary>
        /// Only prefabs from the host's table are listed, never art matched by a registered prefix,
        /// while Unity returns every asset in the folder.
        /// </summary>
        public static Object[] LoadAll(string path) =>
            table.Keys.Where(k => k.StartsWith(path.TrimEnd('/') + "/", NoCase)).ToArray().Select(k => Load(k)).ToArray();
        public static void UnloadAsset(Object assetToUnload)
        {
            // A GameObject is skipped here without any message; Unity logs an error when
            // UnloadAsset is given a GameObject.
            foreach (var k in cache.Where(p => ReferenceEquals(p.Value, assetToUnload) && !(p.Value is GameObject)).Select(p => p.Key).ToList()) cache.Remove(k);
        }
        /// <summary>
        /// Nothing is unloaded, unlike Unity, which frees assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        internal static void ClearCache() => cache.Clear();

        // A prefab is built once, out of the scene (no messages); each serialized reference of its root scripts that is
        // still empty gets a blank object of its type, as the prefab would reference one.
        static GameObject Build(Func<GameObject> make)
        {
            EngineHost.assetDepth++;
            try
            {
                var g = make();
                foreach (var c in g.comps.ToArray())
                    for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (Object.Serialized(f) && typeof(Object).IsAssignableFrom(f.FieldType) && !(f.GetValue(c) as Object))
                                f.SetValue(c, Placeholder(g, f.Name, f.FieldType));
                return g;
            }
            finally { EngineHost.assetDepth--; }
        }

        static Object Placeholder(GameObject owner, string name, Type type)
        {
            if (type.IsAbstract) return null;
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            var child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return child;
            return type == typeof(Transform) ? child.transform : child.AddComponent(type);
        }
    }
}
