// Stand-in for the Unity engine: scenes, built by what the host registered for each name.
using System.Linq;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }

        /// <summary>The scene's objects without a parent, in creation order.</summary>
        public GameObject[] GetRootGameObjects() {
            if (name != Host.sceneName) {
                return new GameObject[0];
            }
            return Host.objects.Where(go => !go.destroyed && go.transform.parent is null).ToArray();
        }
    }

    /// <summary>
    /// A load happens at the start of the next Host.Step: every object of the scene before is
    /// destroyed at once, then the new scene is built.
    /// </summary>
    public static class SceneManager {
        public static AsyncOperation LoadSceneAsync(string sceneName) {
            AsyncOperation operation = new AsyncOperation();
            Host.RequestLoad(sceneName, operation);
            return operation;
        }

        public static void LoadScene(string sceneName) {
            Host.RequestLoad(sceneName, null);
        }

        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };

        /// <summary>One scene is loaded at a time, so every index gives it.</summary>
        public static Scene GetSceneAt(int index) => GetActiveScene();
    }
}
