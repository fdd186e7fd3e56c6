// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasRenderer. They keep their values; a placeholder canvas has its camera.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		Camera m_WorldCamera;
		// A placeholder canvas (a prefab not shipped) renders through a camera of its own, blank.
		public Camera worldCamera
		{
			get
			{
				if (m_WorldCamera == null && gameObject.m_Placeholder)
				{
					var g = new GameObject("worldCamera") { m_Placeholder = true };
					g.transform.SetParent(transform, false);
					m_WorldCamera = g.AddComponent<Camera>();
				}
				return m_WorldCamera;
			}
			set { m_WorldCamera = value; }
		}
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public class CanvasRenderer : Component
	{
	}
}
