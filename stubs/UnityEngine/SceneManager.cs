// Stand-in for the Unity engine: scene loading, done by the host part's scene builders.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(Host.scenes.FindIndex(s => s.Key == sceneName));
		}

		/// <summary>
		/// The scene is loaded on the next frame.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Host.loading = new AsyncOperation();
			Host.loadingIndex = sceneBuildIndex;
			return Host.loading;
		}
	}
}
