// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are blank placeholders; loading one destroys the
// scene's root objects except those kept with DontDestroyOnLoad).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string m_Name;
		internal int m_Index;
		public string name { get { return m_Name ?? ""; } }
		public int buildIndex { get { return m_Index; } }
		public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
		public bool isLoaded { get { return m_Name != null; } }
		public bool IsValid() { return m_Name != null; }
		public GameObject[] GetRootGameObjects() { return new List<GameObject>(Engine.Roots()).ToArray(); }
		public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
		public static bool operator !=(Scene a, Scene b) { return !(a == b); }
		public override bool Equals(object o) { return o is Scene && this == (Scene)o; }
		public override int GetHashCode() { return name.GetHashCode(); }
	}

	public static class SceneManager
	{
		static Scene s_Active;
		internal static AsyncOperation s_Pending;
		internal static bool s_Placeholder;   // the start scene is built by the host; scenes loaded later are placeholders
		static readonly List<string> s_Names = new List<string>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Reset(string startScene)
		{
			s_Names.Clear();
			s_Active = new Scene { m_Name = startScene, m_Index = 0 };
			s_Names.Add(startScene);
			s_Pending = null;
			s_Placeholder = false;
		}
		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return s_Names.Count; } }
		public static Scene GetActiveScene() { return s_Active; }
		/// <summary>
		/// The index is ignored and the active scene is returned. This matches sceneCount, which is
		/// fixed at 1, unlike Unity, where each loaded scene has its own index.
		/// </summary>
		public static Scene GetSceneAt(int index) { return s_Active; }
		/// <summary>
		/// Never changes the active scene and returns true only when the scene is already active,
		/// unlike Unity, which makes a loaded scene active.
		/// </summary>
		public static bool SetActiveScene(Scene scene) { return scene == s_Active; }

		static int IndexOf(string name)
		{
			int i = s_Names.IndexOf(name);
			if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
			return i;
		}
		static string NameOf(int index) { return index >= 0 && index < s_Names.Count ? s_Names[index] : "Scene" + index; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(NameOf(sceneBuildIndex), LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }
		/// <summary>
		/// Completes at once and unloads nothing, unlike Unity, which unloads the named scene.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); op.Complete(); return op; }

		static AsyncOperation Queue(string name, LoadSceneMode mode)
		{
			var op = new AsyncOperation { m_Progress = 0.9f };
			s_Pending = op;
			Engine.s_EndOfFrame.Add(() => Load(op, name, mode));
			return op;
		}

		// Runs at the end of a frame; waits (frame by frame) while the caller holds allowSceneActivation false.
		static void Load(AsyncOperation op, string name, LoadSceneMode mode)
		{
			if (!op.allowSceneActivation) { Engine.s_EndOfFrame.Add(() => Load(op, name, mode)); return; }
			var old = s_Active;
			if (mode == LoadSceneMode.Single)
				foreach (var g in Engine.Roots())
					if (!Engine.IsKept(g)) Object.DestroyImmediate(g);
			// Additive loads also become the active scene here, unlike Unity, where an additively
			// loaded scene leaves the active scene unchanged.
			s_Active = new Scene { m_Name = name, m_Index = IndexOf(name) };
			s_Placeholder = true;
			Engine.PlaceScene(name);
			Time.s_LevelLoadTime = Time.s_Time;
			if (s_Pending == op) s_Pending = null;
			op.Complete();
			if (mode == LoadSceneMode.Single && sceneUnloaded != null) sceneUnloaded(old);
			if (activeSceneChanged != null) activeSceneChanged(old, s_Active);
			if (sceneLoaded != null) sceneLoaded(s_Active, mode);
			foreach (var o in Object.FindObjectsOfType<MonoBehaviour>())
				if (Engine.HasMessage(o, "OnLevelWasLoaded")) Engine.CallMessage(o, "OnLevelWasLoaded", s_Active.buildIndex);
		}
	}
}
