// Stand-in for the Unity engine's scene loading, UI and event system: see UnityEngine.cs.
namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        // The scene list of the build settings, copied beside the program.
        static readonly string[] scenes = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"))
            .Where(l => l.Contains("path:")).Select(l => Path.GetFileNameWithoutExtension(l)).ToArray();
        static Scene active;

        // Raised once the old scene's objects are gone, for the host to build the new one.
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenes, sceneName));

        /// <summary>
        /// Loads at once here; Unity completes LoadScene only in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene(scenes[sceneBuildIndex], sceneBuildIndex);
            foreach (var g in GameObject.all.ToArray())
                if (!g.kept) Object.Destroy(g);
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component { }
}
