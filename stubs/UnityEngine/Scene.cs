// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scene X is a GameObject with the class Scene_X.
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// Build indexes: the game's scenes in the order Unity's build list would hold them.
		internal static readonly string[] buildScenes = { "Title", "Home" };
		static Scene active;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex) => LoadScene(buildScenes[sceneBuildIndex]);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(buildScenes[sceneBuildIndex]);

		/// Loads at the start of the next frame.
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			op.onDone = () => LoadNow(sceneName, mode == LoadSceneMode.Additive);
			Engine.sceneLoads.Add(op);
			return op;
		}

		/// Single: destroys every object not kept by DontDestroyOnLoad; then makes "Scene_X" with class Scene_X.
		internal static void LoadNow(string sceneName, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray())
					Engine.DestroyNow(g);
				active = new Scene { name = sceneName };
				new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			}
			Prefabs.Scene("Scene_" + sceneName, TypeFinder.Find("Scene_" + sceneName));
		}

		internal static void Forget() => active = default;
	}
}
