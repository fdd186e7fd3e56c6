// Stand-in for the Unity engine: Camera (values; screen/world conversions by plain projection math).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var o in Engine.FindAll(typeof(Camera)))
				{
					var c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				// A loaded (placeholder) scene has its main camera, blank.
				var g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// Unity's current is the camera now rendering and is null outside rendering; here it is
		/// always main.
		/// </summary>
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get { var l = new List<Camera>(); foreach (var o in Engine.FindAll(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o); return l.ToArray(); }
		}
		public static int allCamerasCount { get { return allCameras.Length; } }

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool allowHDR { get; set; }
		/// <summary>
		/// Unity treats hdr as the older name of allowHDR, but here they are two separate values.
		/// </summary>
		public bool hdr { get; set; }
		public Rect pixelRect { get { var r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } set { } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		float m_Aspect = -1f;
		public float aspect { get { return m_Aspect > 0f ? m_Aspect : pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { m_Aspect = value; } }
		public void ResetAspect() { m_Aspect = -1f; }

		Matrix4x4? m_Projection;
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_Projection.HasValue) return m_Projection.Value;
				if (orthographic) return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { m_Projection = value; }
		}
		public void ResetProjectionMatrix() { m_Projection = null; }
		// Camera space looks down -z (OpenGL convention), as Unity's matrices do.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				var flip = Matrix4x4.identity; flip[2, 2] = -1f;
				var rotInv = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(transform.rotation), Vector3.one);
				var tr = Matrix4x4.TRS(-transform.position, Quaternion.identity, Vector3.one);
				return flip * rotInv * tr;
			}
		}
		public Matrix4x4 cameraToWorldMatrix { get { var flip = Matrix4x4.identity; flip[2, 2] = -1f; return transform.localToWorldMatrix * flip; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var cam = worldToCameraMatrix.MultiplyPoint3x4(p);
			var clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
			float w = clip.w == 0f ? 1f : clip.w;
			return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -cam.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p); var pr = pixelRect;
			return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float depth = v.z;
			float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
			Vector3 local;
			if (orthographic) local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, depth);
			else
			{
				float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * depth;
				local = new Vector3(nx * h * aspect, ny * h, depth);
			}
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var pr = pixelRect;
			return ViewportToWorldPoint(new Vector3(pr.width == 0 ? 0 : (p.x - pr.x) / pr.width, pr.height == 0 ? 0 : (p.y - pr.y) / pr.height, p.z));
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { var pr = pixelRect; return new Vector3((p.x - pr.x) / pr.width, (p.y - pr.y) / pr.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { var pr = pixelRect; return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			// A perspective camera's ray starts at the camera position here, while Unity starts it
			// on the near plane.
			var o = orthographic ? ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)) : transform.position;
			var far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(o, far - o);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
		/// <summary>
		/// Empty: Unity renders the camera on this call.
		/// </summary>
		public void Render() { }
	}
}
