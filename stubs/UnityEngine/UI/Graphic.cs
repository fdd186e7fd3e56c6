// Stand-in for the Unity engine: UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text) and mesh
// effects. Nothing is drawn; each keeps the values set on it.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper
	{
		readonly List<UIVertex> m_Triangles = new List<UIVertex>();
		public void Clear() { m_Triangles.Clear(); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { m_Triangles.AddRange(verts); }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Triangles); }
	}

	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultUI;
		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		[System.NonSerialized] UnityAction m_OnDirtyVertsCallback;

		// Without a material of its own a graphic uses the shared default UI material.
		public static Material defaultGraphicMaterial { get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }; return s_DefaultUI; } }
		/// <summary>
		/// Unity's material and color setters also mark the graphic dirty when the value changes;
		/// these only store it, so no rebuild or dirty callback follows.
		/// </summary>
		public virtual Material material { get { return m_Material != null ? m_Material : defaultGraphicMaterial; } set { m_Material = value; } }
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetAllDirty() { SetMaterialDirty(); SetVerticesDirty(); }
		/// <summary>
		/// Empty here; Unity queues the graphic for a material rebuild.
		/// </summary>
		public virtual void SetMaterialDirty() { }

		/// <summary>
		/// Unity queues a vertex rebuild and then calls the dirty-vertices callbacks; here the
		/// callbacks run at once and nothing is rebuilt.
		/// </summary>
		public virtual void SetVerticesDirty()
		{
			if (m_OnDirtyVertsCallback != null)
				m_OnDirtyVertsCallback();
		}

		public void RegisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback += action; }

		// The base mesh is one quad over the rect, in two triangles.
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			var r = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
			var verts = new List<UIVertex>();
			var c = (Color32)color;
			foreach (var p in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMax), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMin) })
				verts.Add(new UIVertex { position = new Vector3(p.x, p.y, 0), color = c });
			vh.AddUIVertexTriangleStream(verts);
		}

		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic
	{
		[SerializeField] bool m_Maskable = true;
		protected bool m_ShouldRecalculateStencil = true;
		protected Material m_MaskMaterial;
		protected int m_StencilValue;

		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
		/// <summary>
		/// Returns the base material unchanged; Unity's MaskableGraphic swaps in a stencil material
		/// from StencilMaterial when the graphic sits under an enabled mask.
		/// </summary>
		public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
		protected override void OnEnable() { base.OnEnable(); m_ShouldRecalculateStencil = true; }
		protected override void OnDisable() { base.OnDisable(); m_ShouldRecalculateStencil = true; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public enum OriginHorizontal { Left, Right }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] int m_FillOrigin;
		Sprite m_OverrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }

		protected override void OnEnable() { base.OnEnable(); }

		// The sprite's own size in pixels (left as it is for a sprite of unknown size).
		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null || s.rect.width <= 0 || s.rect.height <= 0)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = s.rect.size;
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

		public override void SetNativeSize()
		{
			if (m_Texture == null || rectTransform == null || m_Texture.width <= 0 || m_Texture.height <= 0)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] FontStyle m_FontStyle;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] float m_LineSpacing = 1f;
		[SerializeField] bool m_BestFit;
		[SerializeField] bool m_RichText = true;

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
					return;
				m_Text = value;
				SetVerticesDirty();
			}
		}
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
		public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }

		// No font metrics: a character is taken as half the font size wide (a full size for CJK), a line as one size high.
		public virtual float preferredWidth
		{
			get
			{
				float widest = 0;
				foreach (var line in Plain().Split('\n'))
				{
					float w = 0;
					foreach (var ch in line)
						w += ch > 0x2E80 ? m_FontSize : m_FontSize * 0.5f;
					widest = Mathf.Max(widest, w);
				}
				return widest;
			}
		}

		public virtual float preferredHeight
		{
			get
			{
				int lines = Plain().Split('\n').Length;
				float width = rectTransform != null ? rectTransform.rect.width : 0;
				if (width > 0)
					lines = Mathf.Max(lines, Mathf.CeilToInt(preferredWidth / width));
				return lines * m_FontSize * m_LineSpacing;
			}
		}

		string Plain()
		{
			return m_RichText ? System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]*>", "") : m_Text;
		}
	}

	public interface IMeshModifier
	{
		void ModifyMesh(VertexHelper verts);
	}

	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
		/// <summary>
		/// Empty here; Unity's Shadow adds an offset, tinted copy of the mesh and Outline adds
		/// four, so neither changes the mesh in this stub.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow
	{
	}

	public class Mask : UIBehaviour
	{
		public virtual bool MaskEnabled() { return IsActive() && GetComponent<Graphic>() != null; }
	}

	public static class MaskUtilities
	{
		// The outermost canvas above the object, or the nearest one that overrides sorting.
		public static Transform FindRootSortOverrideCanvas(Transform start)
		{
			Canvas found = null;
			for (var t = start; t != null; t = t.parent)
			{
				var c = t.GetComponent<Canvas>();
				if (c == null)
					continue;
				found = c;
				if (c.overrideSorting)
					break;
			}
			return found != null ? found.transform : null;
		}

		// How many enabled masks lie between the object and the root canvas, counting the object's own.
		public static int GetStencilDepth(Transform transform, Transform stopAfter)
		{
			int depth = 0;
			if (transform == stopAfter)
				return depth;
			for (var t = transform.parent; t != null; t = t.parent)
			{
				var m = t.GetComponent<Mask>();
				if (m != null && m.MaskEnabled())
					depth++;
				if (t == stopAfter)
					break;
			}
			return depth;
		}
	}

	// Shares one stencil material per base material and settings, with a use count.
	public static class StencilMaterial
	{
		class Entry { public Material baseMat, customMat; public int count, id, op, comp, mask, read, write; }
		static readonly List<Entry> s_List = new List<Entry>();

		/// <summary>
		/// Unity returns baseMat unchanged, with a warning, when its shader lacks the stencil
		/// properties; this stub always makes a copy and sets them.
		/// </summary>
		public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask)
		{
			if (baseMat == null)
				return null;
			foreach (var e in s_List)
				if (e.baseMat == baseMat && e.id == stencilID && e.op == (int)operation && e.comp == (int)compareFunction && e.mask == (int)colorWriteMask && e.read == readMask && e.write == writeMask)
				{
					e.count++;
					return e.customMat;
				}
			var n = new Entry { baseMat = baseMat, customMat = new Material(baseMat), count = 1, id = stencilID, op = (int)operation, comp = (int)compareFunction, mask = (int)colorWriteMask, read = readMask, write = writeMask };
			n.customMat.SetFloat("_Stencil", stencilID);
			n.customMat.SetFloat("_StencilOp", (int)operation);
			n.customMat.SetFloat("_StencilComp", (int)compareFunction);
			n.customMat.SetFloat("_StencilReadMask", readMask);
			n.customMat.SetFloat("_StencilWriteMask", writeMask);
			n.customMat.SetFloat("_ColorMask", (int)colorWriteMask);
			s_List.Add(n);
			return n.customMat;
		}

		/// <summary>
		/// Unity destroys the custom material when its count reaches zero; this only drops the
		/// entry.
		/// </summary>
		public static void Remove(Material customMat)
		{
			if (customMat == null)
				return;
			var e = s_List.Find(x => x.customMat == customMat);
			if (e != null && --e.count == 0)
				s_List.Remove(e);
		}
	}
}
