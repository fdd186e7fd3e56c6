// Stand-in for the Unity engine: Debug (log lines to the console), Time (the frame clock the host advances), LogType.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// This is fixed at true in this stub, unlike Unity, where it depends on whether the build
		/// is a development build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		static readonly object s_Lock = new object();

		internal static void Write(LogType type, string message, string stack)
		{
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
			lock (s_Lock) Console.Out.WriteLine(prefix + message);
			var h = Application.s_LogHandler;
			if (h != null)
			{
				try { h(message, stack ?? "", type); }
				catch (Exception e) { lock (s_Lock) Console.Out.WriteLine("Error: log handler failed: " + e.Message); }
			}
		}
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(LogType.Log, Str(message), null); }
		public static void Log(object message, Object context) { Write(LogType.Log, Str(message), null); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, Str(message), null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, Str(message), null); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogError(object message) { Write(LogType.Error, Str(message), null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, Str(message), null); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogException(Exception exception)
		{
			var st = exception.StackTrace ?? "";
			lock (s_Lock) Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + (st.Length > 0 ? "\n" + st : ""));
			var h = Application.s_LogHandler;
			if (h != null) { try { h(exception.GetType().Name + ": " + exception.Message, st, LogType.Exception); } catch (Exception) { } }
		}
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message), null); }
		/// <summary>
		/// The DrawLine and DrawRay overloads and Break have empty bodies here, so nothing is drawn
		/// and nothing pauses, unlike Unity's editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	public static class Time
	{
		internal static float s_Time, s_UnscaledTime, s_DeltaTime, s_UnscaledDeltaTime, s_TimeScale = 1f, s_LevelLoadTime;
		internal static int s_FrameCount;
		internal static void Reset() { s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = s_LevelLoadTime = 0f; s_TimeScale = 1f; s_FrameCount = 0; }

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		/// <summary>
		/// This returns the raw frame delta in this stub, unlike Unity, which smooths it over
		/// recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		/// <summary>
		/// This gives the host-advanced unscaled frame time, so it does not move within a frame,
		/// unlike Unity, which reads a real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return s_Time; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
	}
}
