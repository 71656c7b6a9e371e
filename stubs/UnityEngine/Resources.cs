// Stand-in for UnityEngine.Resources (Unity engine): assets the host registers by path, loaded by that path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }

        public static void UnloadAsset(Object asset) { }

        public static void UnloadUnusedAssets() { }
    }
}
