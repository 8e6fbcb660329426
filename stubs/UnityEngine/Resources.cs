// Stand-in for Unity's Resources: a table of assets by path, which the host fills as Unity's
// Resources folder would hold them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }
}
