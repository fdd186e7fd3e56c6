// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, local/world values, UI rect maths).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal bool m_Part;          // a placeholder made for a serialized field, still right under its component's object
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		public bool hasChanged { get; set; }
		internal virtual Vector3 LocalPos { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localPosition { get { return LocalPos; } set { LocalPos = value; hasChanged = true; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; hasChanged = true; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? LocalPos : m_Parent.TransformPoint(LocalPos); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation; Unity derives lossyScale from
		/// the world matrix, so under a rotated parent with uneven scale the two give different
		/// results.
		/// </summary>
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Matrix4x4 localToWorldMatrix
		{
			get { var m = Matrix4x4.TRS(LocalPos, m_LocalRotation, m_LocalScale); return m_Parent == null ? m : m_Parent.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = lossyScale;
				var inv = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(rotation), Vector3.one);
				var sc = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Inv(s.x), Inv(s.y), Inv(s.z)));
				var tr = Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one);
				return sc * inv * tr;
			}
		}
		static float Inv(float f) { return f == 0f ? 0f : 1f / f; }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = LocalPos + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			var v = Quaternion.Inverse(m_LocalRotation) * (p - LocalPos);
			return new Vector3(v.x * Inv(m_LocalScale.x), v.y * Inv(m_LocalScale.y), v.z * Inv(m_LocalScale.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }
		public Vector3 InverseTransformVector(Vector3 v) { return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero); }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo == null ? t : relativeTo.TransformDirection(t); }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void RotateAround(Vector3 axis, float angle) { Rotate(axis, angle, Space.World); }
		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// ---- hierarchy ----
		public Transform parent { get { if (m_Part) Engine.Group(this); return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public int GetChildCount() { return m_Children.Count; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			m_Part = false;
			for (var t = p; t != null; t = t.m_Parent) if (t == this) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool wasActive = m_GameObject.activeInHierarchy;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p == null ? null : p;
			if (m_Parent != null) m_Parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				localScale = new Vector3(ws.x * Inv(ps.x), ws.y * Inv(ps.y), ws.z * Inv(ps.z));
			}
			Engine.ActiveMayHaveChanged(m_GameObject, wasActive);
		}
		public Transform GetChild(int index)
		{
			// A placeholder holds the children the code reaches by index, as blank placeholder objects.
			while (index >= m_Children.Count && m_GameObject.m_Placeholder)
				new GameObject("Child" + m_Children.Count) { m_Placeholder = true }.transform.SetParent(this, false);
			if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}
		public Transform Find(string name) { return Engine.FindChild(this, name); }
		public Transform FindChild(string name) { return Engine.FindChild(this, name); }
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (var c in m_Children.ToArray()) c.SetParent(null, true); }
		public int GetSiblingIndex() { return m_Parent == null ? Engine.RootIndex(m_GameObject) : m_Parent.m_Children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place in this stub, unlike Unity, which reorders the root
			// objects of the scene.
			if (m_Parent == null) return;
			var l = m_Parent.m_Children;
			l.Remove(this);
			l.Insert(Mathf.Clamp(index, 0, l.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }

		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchoredPosition, m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		Vector2 ParentSize { get { var p = m_Parent as RectTransform; return p == null ? Vector2.zero : p.rect.size; } }
		Vector2 AnchorRef
		{
			get
			{
				var p = m_Parent as RectTransform;
				if (p == null) return Vector2.zero;
				var r = p.rect;
				return new Vector2(r.x + r.width * Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x),
					r.y + r.height * Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
			}
		}
		internal override Vector3 LocalPos
		{
			get { var a = AnchorRef; return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, m_LocalPosition.z); }
			set { var a = AnchorRef; m_AnchoredPosition = new Vector2(value.x - a.x, value.y - a.y); m_LocalPosition = value; }
		}
		public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; hasChanged = true; } }
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
			set { m_AnchoredPosition = new Vector2(value.x, value.y); m_LocalPosition.z = value.z; }
		}
		// A root screen-space canvas is as big as the screen, as Unity drives it.
		bool ScreenCanvas
		{
			get
			{
				if (m_Parent != null || m_GameObject == null) return false;
				var c = m_GameObject.Find(typeof(Canvas)) as Canvas;
				return c != null && c.renderMode != RenderMode.WorldSpace;
			}
		}
		/// <summary>
		/// A screen-space canvas takes the raw screen size here, unlike Unity, which divides it by
		/// the canvas scale factor.
		/// </summary>
		public Vector2 sizeDelta { get { return ScreenCanvas ? new Vector2(Screen.width, Screen.height) : m_SizeDelta; } set { m_SizeDelta = value; hasChanged = true; } }
		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Rect rect
		{
			get
			{
				var ps = ParentSize; var sd = sizeDelta;
				float w = sd.x + ps.x * (m_AnchorMax.x - m_AnchorMin.x), h = sd.y + ps.y * (m_AnchorMax.y - m_AnchorMin.y);
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}
		public Vector2 offsetMin
		{
			get { return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				var d = value - offsetMin;
				m_SizeDelta -= d;
				m_AnchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				var d = value - offsetMax;
				m_SizeDelta += d;
				m_AnchoredPosition += Vector2.Scale(d, m_Pivot);
			}
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var ps = ParentSize; int i = (int)axis;
			var sd = m_SizeDelta; sd[i] = size - ps[i] * (m_AnchorMax[i] - m_AnchorMin[i]); sizeDelta = sd;
		}
		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float a = end ? 1f : 0f;
			var amin = m_AnchorMin; amin[axis] = a; m_AnchorMin = amin;
			var amax = m_AnchorMax; amax[axis] = a; m_AnchorMax = amax;
			var sd = m_SizeDelta; sd[axis] = size; m_SizeDelta = sd;
			var ap = m_AnchoredPosition; ap[axis] = end ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis]; m_AnchoredPosition = ap;
		}
		public void GetLocalCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin, 0f); corners[1] = new Vector3(r.xMin, r.yMax, 0f);
			corners[2] = new Vector3(r.xMax, r.yMax, 0f); corners[3] = new Vector3(r.xMax, r.yMin, 0f);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}
		/// <summary>
		/// Empty in this stub, unlike Unity, which recomputes the layout on call; here rect and
		/// position are worked out from the fields on every read, so no stored layout needs
		/// refreshing.
		/// </summary>
		public void ForceUpdateRectTransforms() { }
		internal void CopyFrom(RectTransform s)
		{
			m_LocalPosition = s.m_LocalPosition; m_LocalRotation = s.m_LocalRotation; m_LocalScale = s.m_LocalScale;
			m_AnchorMin = s.m_AnchorMin; m_AnchorMax = s.m_AnchorMax; m_AnchoredPosition = s.m_AnchoredPosition; m_SizeDelta = s.m_SizeDelta; m_Pivot = s.m_Pivot;
		}
	}

	[Flags]
	public enum DrivenTransformProperties
	{
		None = 0, All = -1, AnchoredPositionX = 2, AnchoredPositionY = 4, AnchoredPositionZ = 8, Rotation = 16, ScaleX = 32, ScaleY = 64, ScaleZ = 128,
		AnchorMinX = 256, AnchorMinY = 512, AnchorMaxX = 1024, AnchorMaxY = 2048, SizeDeltaX = 4096, SizeDeltaY = 8192, PivotX = 16384, PivotY = 32768,
		AnchoredPosition = 6, AnchoredPosition3D = 14, Scale = 224, AnchorMin = 768, AnchorMax = 3072, Anchors = 3840, SizeDelta = 12288, Pivot = 49152
	}

	public struct DrivenRectTransformTracker
	{
		/// <summary>
		/// Add and Clear do nothing in this stub; Unity uses the tracker to mark properties as
		/// driven so the editor does not let them be edited by hand.
		/// </summary>
		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
		public void Clear() { }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
