// Stand-in for the Unity engine's scene manager (plain replacement, not the real engine): loading a scene
// destroys the scene's objects, except those kept with DontDestroyOnLoad, and the host builds it again.
namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName) {
			Engine.RequestLoad(sceneName);
		}

		public static Scene GetActiveScene() {
			return new Scene { name = Engine.sceneName };
		}
	}
}
