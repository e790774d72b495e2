// Stand-in for UnityEngine.SceneManagement: scenes are builder functions registered by name (RegisterScene is
// a driver call, not Unity's). LoadScene clears the scene (DontDestroyOnLoad objects stay), runs the builder
// with Awake held back, then Awake and OnEnable for every active component in creation order. Inside a frame
// the load happens at the end of that frame; outside one, at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string _name;

		internal Scene(string name) { _name = name; }

		public string name { get { return _name ?? ""; } }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		public static bool HasScene(string name) { return name != null && builders.ContainsKey(name); }

		internal static Action BuilderFor(string name) { builders.TryGetValue(name, out Action b); return b; }

		public static void LoadScene(string sceneName)
		{
			if (!HasScene(sceneName)) { Debug.Log("Scene '" + sceneName + "' is not built here"); return; }
			Engine.RequestLoad(sceneName);
		}

		public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
	}
}
