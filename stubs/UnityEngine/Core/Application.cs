// Stand-in for the Unity engine: Application, Screen, SystemInfo, Handheld and their enums (values the host sets).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = 18
	}
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback s_LogHandler;
		public static event LogCallback logMessageReceived { add { s_LogHandler += value; } remove { s_LogHandler -= value; } }

		static string s_DataPath = "", s_PersistentDataPath = "";
		internal static void Reset(string dataPath, string persistentDataPath)
		{
			s_DataPath = dataPath.Replace('\\', '/');
			s_PersistentDataPath = persistentDataPath.Replace('\\', '/');
			streamingAssetsPath = s_DataPath + "/StreamingAssets";
			temporaryCachePath = s_PersistentDataPath + "/Cache";
			targetFrameRate = -1;
			isQuitting = false;
		}
		public static string dataPath { get { return s_DataPath; } }
		public static string persistentDataPath { get { return s_PersistentDataPath; } }
		public static string streamingAssetsPath { get; set; } = "";
		public static string temporaryCachePath { get; set; } = "";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		/// <summary>
		/// Fixed at false here, while Unity gives true inside the editor; isPlaying and isFocused
		/// below are fixed at true in the same way, though Unity's follow play mode and window
		/// focus.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isFocused { get { return true; } }
		public static string version { get; set; } = "1.0";
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string bundleIdentifier { get; set; } = "com.example.client";
		public static string identifier { get { return bundleIdentifier; } }
		public static string productName { get; set; } = "Client";
		public static string companyName { get; set; } = "Company";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isQuitting { get; private set; }
		/// <summary>
		/// Unlike Unity, which shuts the player down, this only sets isQuitting, logs and sends
		/// OnApplicationQuit to the behaviours found, so the process keeps running; a second call
		/// returns at once.
		/// </summary>
		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			Debug.Log("Application.Quit");
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
				if (Engine.HasMessage(b, "OnApplicationQuit")) Engine.CallMessage(b, "OnApplicationQuit", null);
		}
		/// <summary>
		/// Only logs the URL; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
		public static bool isLoadingLevel { get { return SceneManagement.SceneManager.s_Pending != null; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320f;
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed strings and sizes take the place of what Unity reads from the real device; only
		/// processorCount comes from the host.
		/// </summary>
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
	}

	public static class Handheld
	{
		/// <summary>
		/// Empty bodies: Unity vibrates the device and shows an activity indicator on handheld
		/// platforms.
		/// </summary>
		public static void Vibrate() { }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}
}
