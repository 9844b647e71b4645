// Stand-in for Unity's Resources: the art is not shipped, so Load gives a blank asset of the asked type named after
// the path (a GameObject prefab is a blank placeholder object outside the scene, cloned by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static void Forget() { s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Never returns null: a path with no asset gives a blank asset named after the path's last
        /// segment, cached per type and path, whereas Unity returns null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (s_cache.TryGetValue(key, out asset) && asset != null) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = GameObject.Placeholder(name, null, 0, false);
                asset = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(systemTypeInstance);
            }
            else
            {
                Type t = PlayerLoop.PlainKind(systemTypeInstance);
                if (t == null) return null;
                asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                if (asset is ScriptableObject)
                {
                    PlayerLoop.FillBlank(asset, 0);
                    PlayerLoop.CallMessage(asset, "Awake");
                    PlayerLoop.CallMessage(asset, "OnEnable");
                }
            }
            s_cache[key] = asset;
            return asset;
        }

        /// <summary>
        /// Does nothing here, whereas Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
    }
}
