// Stand-in for Unity's SceneManagement: one scene, build index 0; sceneLoaded is raised by the host
// once the scene is loaded.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public int buildIndex;

        public static bool operator ==(Scene a, Scene b)
        {
            return a.buildIndex == b.buildIndex;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Scene s && this == s;
        }

        public override int GetHashCode()
        {
            return buildIndex;
        }
    }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return new Scene { buildIndex = buildIndex == 0 ? 0 : -1 };
        }

        internal static void RaiseLoaded()
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene(), LoadSceneMode.Single);
            }
        }
    }
}
