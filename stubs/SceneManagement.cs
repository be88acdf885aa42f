// Stand-in for Unity's scene manager: loads the stand-in engine's scenes by build index or name.
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) {
			Application.LoadLevel (sceneBuildIndex);
		}
		public static void LoadScene (string sceneName) {
			Application.LoadLevel (sceneName);
		}
		public static Scene GetActiveScene () {
			return new Scene { buildIndex = Application.loadedLevel };
		}
	}
}
