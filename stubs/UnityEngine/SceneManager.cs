// Stand-in for the Unity engine's scene manager: a load takes effect at the next frame, as in
// Unity, with the scene's objects built by the builder registered for its name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string iName) { Engine.sPendingScene = iName; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.sSceneName }; }
	}
}
