// Stand-in for the Unity engine: AssetBundle (none are shipped), Android Java bridge (calls return defaults),
// immediate-mode GUI (draws nothing), Social (the local user is not authenticated) and Assertions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public static AssetBundle LoadFromFile(string path) { return null; }
		public static AssetBundle LoadFromFile(string path, uint crc) { return null; }
		public static AssetBundle LoadFromMemory(byte[] binary) { return null; }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { var r = new AssetBundleCreateRequest(); r.Complete(); return r; }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { var r = new AssetBundleCreateRequest(); r.Complete(); return r; }
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public AssetBundleRequest LoadAssetAsync(string name) { var r = new AssetBundleRequest(); r.Complete(); return r; }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { var r = new AssetBundleRequest(); r.Complete(); return r; }
		public Object[] LoadAllAssets() { return new Object[0]; }
		public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public string[] GetAllScenePaths() { return new string[0]; }
		public bool Contains(string name) { return false; }
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
	}
	public class AssetBundleManifest : Object
	{
		public string[] GetAllAssetBundles() { return new string[0]; }
		public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
		public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
	}
	public struct Hash128 { public override string ToString() { return "00000000000000000000000000000000"; } }
	public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get { return null; } } }
	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get { return null; } }
		public Object[] allAssets { get { return new Object[0]; } }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		internal AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		/// <summary>
		/// GetStatic of an AndroidJavaObject gives a new empty object rather than default, so
		/// chained calls such as Call on it run as no-ops instead of throwing
		/// NullReferenceException; on Android, Unity reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	public class GUIStyleState { public Color textColor { get; set; } = Color.black; public Texture2D background { get; set; } }
	public class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Copies nothing from other, unlike Unity's copy constructor, which takes over its
		/// settings; the new style keeps default values.
		/// </summary>
		public GUIStyle(GUIStyle other) { }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public static GUIStyle none { get { return new GUIStyle(); } }
	}
	public class GUIContent
	{
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public string text { get; set; }
		public static GUIContent none { get { return new GUIContent(); } }
	}
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		// OnGUI's immediate-mode controls: the buttons and labels drawn in the last frame's OnGUI pass (the host's
		// screen lists them), and a button label the host clicks, which the next pass's Button of that label takes once.
		internal static readonly List<string> s_Drawn = new List<string>();
		public static IEnumerable<string> Drawn { get { return s_Drawn; } }
		public static string Clicked { get; set; }
		static void Draw(string kind, string text) { s_Drawn.Add(kind + " \"" + text.Replace("\n", "\\n") + "\""); }
		internal static bool Press(string text)
		{
			Draw("[gui button]", text);
			if (text != Clicked) return false;
			Clicked = null;
			return true;
		}
		public static bool Button(Rect position, string text) { return Press(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Press(text); }
		/// <summary>
		/// Unlike the string overloads, the GUIContent and Texture buttons, the styled and
		/// GUIContent labels, Box, TextField and Toggle record nothing in Drawn, and these buttons
		/// never report a click. TextField and Toggle hand back their input unchanged, where Unity
		/// returns the user's edit.
		/// </summary>
		public static bool Button(Rect position, GUIContent content) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void Label(Rect position, string text) { Draw("[gui]", text); }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static string TextField(Rect position, string text) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
	}
	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
	public sealed class GUILayoutOption { }
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { string id { get; } string userName { get; } bool authenticated { get; } void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform { ILocalUser localUser { get; } }
	internal sealed class LocalUser : ILocalUser
	{
		public string id { get { return "0"; } }
		public string userName { get { return "Lerpz"; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly SocialPlatforms.ILocalUser s_User = new SocialPlatforms.LocalUser();
		public static SocialPlatforms.ILocalUser localUser { get { return s_User; } }
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
		public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(message + (userMessage == null ? "" : " " + userMessage)) { } }

	public static class Assert
	{
		public static bool raiseExceptions = false;
		static void Fail(string message, string user)
		{
			if (raiseExceptions) throw new AssertionException(message, user);
			Debug.LogError("Assertion failed. " + message + (user == null ? "" : " " + user));
		}
		/// <summary>
		/// Unity marks its Assert methods with Conditional on UNITY_ASSERTIONS, so calls drop out
		/// of builds without that symbol; here every call runs.
		/// </summary>
		public static void IsTrue(bool condition) { if (!condition) Fail("Value was False", null); }
		public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
		public static void IsFalse(bool condition) { if (condition) Fail("Value was True", null); }
		public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }
		public static void IsNull(object value, string message = null) { if (!IsNullish(value)) Fail("Value was not Null", message); }
		public static void IsNotNull(object value, string message = null) { if (IsNullish(value)) Fail("Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual, string message = null)
		{
			if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " == " + actual, message);
		}
		public static void AreNotEqual<T>(T expected, T actual, string message = null)
		{
			if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal. Expected: " + expected + " != " + actual, message);
		}
		static bool IsNullish(object v) { var o = v as Object; return v == null || (!ReferenceEquals(o, null) && o == null); }
	}
}
