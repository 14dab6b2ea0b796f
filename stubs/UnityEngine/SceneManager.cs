// Stand-in for the game engine's UnityEngine.SceneManagement.SceneManager: loads the scene the host registered under a name, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
    }
}
