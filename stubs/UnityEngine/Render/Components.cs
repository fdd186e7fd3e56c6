// Stand-in for the Unity engine: audio, physics, particles and navigation components. Nothing is heard or simulated;
// each keeps the values set on it, and play/stop state.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		float m_PlayedAt = float.NaN;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public AudioRolloffMode rolloffMode { get; set; }

		public void Play() { m_PlayedAt = Time.time; }
		public void Stop() { m_PlayedAt = float.NaN; }
		// Playing from Play until the clip's length has passed (a looping one until stopped).
		public bool isPlaying { get { return !float.IsNaN(m_PlayedAt) && (loop || (clip != null && Time.time < m_PlayedAt + clip.length)); } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// No physics scene: a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public Color startColor { get; set; } = Color.white;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	// Unity 5.x keeps NavMeshAgent in UnityEngine. No nav mesh: the destination is only kept.
	public class NavMeshAgent : Behaviour
	{
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public Vector3 destination { get; set; }
		public bool SetDestination(Vector3 target) { destination = target; return true; }
	}
}
