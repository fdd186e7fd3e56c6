// Stand-in for the Unity engine: Input (values only; the host may set them), Touch, KeyCode, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		// The host sets these; by default nothing is pressed.
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>(), KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
		public static readonly bool[] MouseHeld = new bool[3], MouseDown = new bool[3], MouseUp = new bool[3];
		public static readonly List<Touch> TouchList = new List<Touch>();
		internal static void Reset()
		{
			KeysHeld.Clear(); KeysDown.Clear(); KeysUp.Clear(); TouchList.Clear();
			for (int i = 0; i < 3; i++) MouseHeld[i] = MouseDown[i] = MouseUp[i] = false;
			mousePosition = Vector3.zero; mouseScrollDelta = Vector2.zero;
		}

		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool anyKey { get { return KeysHeld.Count > 0; } }
		public static bool anyKeyDown { get { return KeysDown.Count > 0; } }
		public static bool GetKey(KeyCode key) { return KeysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return KeysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && MouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && MouseUp[button]; }
		/// <summary>
		/// Both axes and buttons are fixed in this stub, at 0 and false, unlike Unity, which reads
		/// the named entry from the input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static int touchCount { get { return TouchList.Count; } }
		public static Touch[] touches { get { return TouchList.ToArray(); } }
		public static Touch GetTouch(int index) { return TouchList[index]; }
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 0 makes the sequence repeat from run to run, unlike Unity, which seeds
		/// from a varying value at startup.
		/// </summary>
		static System.Random s_Rng = new System.Random(0);
		static int s_Seed;
		public static int seed { get { return s_Seed; } set { s_Seed = value; s_Rng = new System.Random(value); } }
		public static void InitState(int seed) { Random.seed = seed; }
		public static float value { get { return (float)s_Rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
		public static Vector2 insideUnitCircle
		{
			get { while (true) { var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); if (v.sqrMagnitude <= 1f) return v; } }
		}
		public static Vector3 insideUnitSphere
		{
			get { while (true) { var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); if (v.sqrMagnitude <= 1f) return v; } }
		}
		public static Vector3 onUnitSphere { get { var v = insideUnitSphere; return v.sqrMagnitude < 1e-6f ? Vector3.up : v.normalized; } }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
