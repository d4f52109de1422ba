// Stand-in for Unity's SceneManager: scenes are the builder functions that the host registered in
// build order; a load takes effect at the start of the next frame.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => Engine.activeScene;

		// Compares names without case, as Unity does.
		public static void LoadScene(string sceneName)
		{
			int index = Engine.scenes.FindIndex(s => string.Equals(s.name, sceneName, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
			{
				Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it is not in the build.");
				return;
			}
			Engine.pendingScene = index;
		}

		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
	}
}
