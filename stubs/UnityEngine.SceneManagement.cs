// Stand-in for the Unity engine scene loading (UnityEngine.SceneManagement): hands the request to
// the stand-in's host loop (EngineHost), not the engine.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Unloads every object of the scene and builds the scene registered under that
		/// index again: at the end of the current frame, or at once outside a frame. Static fields
		/// keep their values.</summary>
		public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestScene(sceneBuildIndex);
	}
}
