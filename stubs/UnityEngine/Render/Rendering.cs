// Stand-in for the Unity engine: rendering value holders (renderers, materials, shaders, textures, sprites, fonts,
// render and lightmap settings). Nothing is drawn; each keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub, unlike Unity, which returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void WarmupAllShaders() { }
		/// <summary>
		/// Always true here, unlike Unity, where the answer depends on the graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		int m_RenderQueue = -1;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_RenderQueue = source.m_RenderQueue;
			foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (var p in source.m_Vectors) m_Vectors[p.Key] = p.Value;
			foreach (var p in source.m_Textures) m_Textures[p.Key] = p.Value;
		}

		public Shader shader { get; set; }
		public int renderQueue { get { return m_RenderQueue; } set { m_RenderQueue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		// A property is there once it has been set, and for the main colour and texture.
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || m_Colors.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName) || m_Vectors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return m_Floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetVector(string propertyName, Vector4 vector) { m_Vectors[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { Vector4 v; return m_Vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero; }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Takes the size from a PNG or JPEG header; the pixels are not kept.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24)
				return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data[0] != 0xFF || data[1] != 0xD8)
				return false;
			for (int i = 2; i + 8 < data.Length;)
			{
				if (data[i] != 0xFF) return false;
				int marker = data[i + 1];
				if (marker >= 0xC0 && marker <= 0xC3)
				{
					height = (data[i + 5] << 8) | data[i + 6];
					width = (data[i + 7] << 8) | data[i + 8];
					return true;
				}
				i += 2 + ((data[i + 2] << 8) | data[i + 3]);
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		/// <summary>
		/// Always makes a new texture here, and ReleaseTemporary does nothing. Unity instead reuses
		/// pooled textures that were released before.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}

	public class Font : Object
	{
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname, fontSize = size }; }
		public int fontSize { get; private set; }
	}

	public class Renderer : Component
	{
		// A placeholder's renderer holds blank materials, as the prefab's mesh holds its own (the engine fills the field).
		[SerializeField] Material[] m_Materials;
		Material[] Held { get { return m_Materials ?? new Material[0]; } }

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; }
		public Material[] sharedMaterials { get { return (Material[])Held.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
		public Material sharedMaterial { get { return Held.Length > 0 ? m_Materials[0] : null; } set { if (Held.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }

		// The renderer's own copies: the shared materials are copied the first time they are asked for
		// (a renderer without any gets one default material).
		bool m_Instanced;
		public Material[] materials
		{
			get { Instance(); return sharedMaterials; }
			set { sharedMaterials = value; m_Instanced = true; }
		}
		public Material material
		{
			get
			{
				Instance();
				if (sharedMaterial == null)
					sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" };
				return sharedMaterial;
			}
			set { sharedMaterial = value; m_Instanced = true; }
		}

		void Instance()
		{
			if (m_Instanced)
				return;
			m_Instanced = true;
			for (int i = 0; i < Held.Length; i++)
				if (m_Materials[i] != null)
					m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get; set; } = Color.white;
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies nothing, unlike Unity, which draws the source into the destination, through the
		/// material when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Color ambientLight { get; set; }
		public static float ambientIntensity { get; set; } = 1f;
	}

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}
}

namespace UnityEngine.Rendering
{
	public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
	public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
	public enum StencilOp { Keep, Zero, Replace, IncrementSaturate, DecrementSaturate, Invert, IncrementWrap, DecrementWrap }
}
