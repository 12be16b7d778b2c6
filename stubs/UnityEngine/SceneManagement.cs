// Stand-in for the Unity engine: scene loading. The build holds the scenes 0 Main, 1 Levels and
// 2 Gameplay; a load takes effect at the end of the frame (see PlayerLoop).
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly string[] scenes = { "Main", "Levels", "Gameplay" };
        internal static int active = -1;

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(scenes, sceneName);
            if (index < 0)
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active < 0 ? "" : scenes[active], buildIndex = active };
        }
    }
}
