// Stand-in for Unity's SceneManager: the scene is built again by the host's StandIn.Engine.SceneLoader
// at the end of the frame, as Unity loads a scene.
using StandIn;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The game has one scene, built by the host.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.LoadSceneLater();
		}
	}
}
