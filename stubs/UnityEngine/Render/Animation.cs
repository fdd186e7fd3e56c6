// Stand-in for the Unity engine: Animator, Animation, clips and curves. No controller runs: an Animator keeps its
// parameters and the state last played, and reports that state with its time going on at one length per second
// until one length has run. A state the code waits on to end (Resources/PlaceholderClips.txt, a line with a third
// column) is not the default state, and after a trigger it runs its clip's length and then ends.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public int nameHash { get; set; }
		public AnimatorControllerParameterType type { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal int m_Hash;
		internal float m_Time;
		internal float m_Length;
		internal bool m_AnyState;
		internal float m_EndedBy;

		public bool IsName(string name) { return m_AnyState && !Animator.HasEnded(name, m_EndedBy) || name == m_Name || Animator.StringToHash(name) == m_Hash || (m_Name != null && name == "Base Layer." + m_Name); }
		public int nameHash { get { return m_Hash; } }
		public int shortNameHash { get { return m_Hash; } }
		public int fullPathHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_Time; } }
		public float length { get { return m_Length; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
		readonly List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
		string m_State;
		int m_StateHash;
		bool m_AnyState = true;
		float m_StateStart = float.NaN;
		float m_StartOffset;
		bool m_Entered, m_Triggered;

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }
		RuntimeAnimatorController m_Controller;
		// A placeholder object's Animator holds a blank controller, as the unshipped asset's would stand: its clips are the
		// ones Resources/PlaceholderClips.txt names (clip name, length in seconds), those the code looks up by name.
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { if (m_Controller == null && gameObject != null && gameObject.m_Placeholder) m_Controller = new RuntimeAnimatorController { animationClips = PlaceholderClips(2) }; return m_Controller; }
			set { m_Controller = value; }
		}
		static AnimationClip[] PlaceholderClips(int columns)
		{
			var clips = new List<AnimationClip>();
			string file = System.IO.Path.Combine(Engine.ResourcesPath ?? "", "PlaceholderClips.txt");
			if (System.IO.File.Exists(file))
				foreach (var line in System.IO.File.ReadAllLines(file))
				{
					var cols = line.Split('\t');
					if (cols.Length == columns && !line.StartsWith("#")) clips.Add(new AnimationClip { name = cols[0], length = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture) });
				}
			return clips.ToArray();
		}
		// The parameters the code has set so far (no controller is loaded to list them).
		public AnimatorControllerParameter[] parameters { get { return m_Parameters.ToArray(); } }

		// FNV-1a of the name.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (var c in name ?? "")
					h = (h ^ c) * 16777619;
				return (int)h;
			}
		}

		void Set(string name, int id, object value, AnimatorControllerParameterType type)
		{
			if (!m_Values.ContainsKey(id))
				m_Parameters.Add(new AnimatorControllerParameter { name = name, nameHash = id, type = type });
			m_Values[id] = value;
		}

		T Get<T>(int id)
		{
			object v;
			return m_Values.TryGetValue(id, out v) && v is T ? (T)v : default(T);
		}

		public void SetBool(string name, bool value) { Set(name, StringToHash(name), value, AnimatorControllerParameterType.Bool); }
		public void SetBool(int id, bool value) { Set(null, id, value, AnimatorControllerParameterType.Bool); }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetInteger(string name, int value) { Set(name, StringToHash(name), value, AnimatorControllerParameterType.Int); }
		public void SetInteger(int id, int value) { Set(null, id, value, AnimatorControllerParameterType.Int); }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }
		public void SetFloat(string name, float value) { Set(name, StringToHash(name), value, AnimatorControllerParameterType.Float); }
		public void SetFloat(int id, float value) { Set(null, id, value, AnimatorControllerParameterType.Float); }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		// No controller asset is loaded, so its default state and a trigger's transitions are unknown and finish at
		// once: until a Play names a state, the current state is whichever state the code asks about.
		public void SetTrigger(string name) { Set(name, StringToHash(name), true, AnimatorControllerParameterType.Trigger); Triggered(); }
		public void SetTrigger(int id) { Set(null, id, true, AnimatorControllerParameterType.Trigger); Triggered(); }
		void Triggered() { Enter(null, 0, 0f); m_AnyState = true; m_Triggered = true; }
		public void ResetTrigger(string name) { Set(name, StringToHash(name), false, AnimatorControllerParameterType.Trigger); }
		public void ResetTrigger(int id) { Set(null, id, false, AnimatorControllerParameterType.Trigger); }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, StringToHash(stateName), normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(stateNameHash == m_StateHash ? m_State : null, stateNameHash, normalizedTime); }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer, 0f); }

		void Enter(string name, int hash, float normalizedTime)
		{
			m_AnyState = false;
			m_Entered = true;
			m_Triggered = false;
			m_State = name;
			m_StateHash = hash;
			m_StateStart = Now();
			m_StartOffset = float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime) ? 0f : normalizedTime;
		}

		float Now() { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.realtimeSinceStartup : Time.time; }

		// Only the states played so far are known.
		public bool HasState(int layerIndex, int stateID) { return stateID == m_StateHash && m_State != null; }
		public bool IsInTransition(int layerIndex) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (float.IsNaN(m_StateStart))
				m_StateStart = Now();
			// A state played runs one length; then the controller's (unknown) transitions finish at once.
			if (!m_AnyState && m_StartOffset + (Now() - m_StateStart) * speed >= 1f)
				m_AnyState = true;
			float time = m_StartOffset + (Now() - m_StateStart) * speed;
			return new AnimatorStateInfo { m_Name = m_State, m_Hash = m_StateHash, m_AnyState = m_AnyState, m_EndedBy = m_Triggered ? time : m_Entered ? float.NegativeInfinity : float.PositiveInfinity, m_Length = 1f, m_Time = time };
		}

		// Whether a state that ends has had its clip run by the time (all of them before a Play or trigger).
		static AnimationClip[] s_Ending;
		internal static bool HasEnded(string name, float time)
		{
			if (s_Ending == null)
				s_Ending = PlaceholderClips(3);
			foreach (var clip in s_Ending)
				if (clip.name == name && clip.length <= time) return true;
			return false;
		}
	}

	public class Animation : Behaviour
	{
		string m_Playing;
		float m_End;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		// A clip plays for its length (looping ones until stopped).
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string animation)
		{
			m_Playing = animation;
			float length = clip != null && clip.name == animation ? clip.length : 0f;
			m_End = wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong ? float.PositiveInfinity : Time.time + length;
			return true;
		}
		public void Stop() { m_Playing = null; }
		public bool isPlaying { get { return m_Playing != null && Time.time < m_End; } }
		public bool IsPlaying(string name) { return isPlaying && m_Playing == name; }
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	public class AnimationCurve
	{
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public Keyframe[] keys { get; set; }

		// Hermite interpolation between the neighbouring keys; held at the ends.
		public float Evaluate(float time)
		{
			var k = new List<Keyframe>(keys);
			k.Sort((a, b) => a.time.CompareTo(b.time));
			if (k.Count == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Count - 1].time) return k[k.Count - 1].value;
			int i = 1;
			while (k[i].time < time) i++;
			Keyframe p0 = k[i - 1], p1 = k[i];
			float dt = p1.time - p0.time;
			if (dt <= 0f) return p1.value;
			float t = (time - p0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * p0.value + (t3 - 2 * t2 + t) * dt * p0.outTangent + (-2 * t3 + 3 * t2) * p1.value + (t3 - t2) * dt * p1.inTangent;
		}
	}
}
