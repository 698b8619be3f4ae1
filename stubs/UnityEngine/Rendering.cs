// Stand-in for the Unity engine: rendering assets and components (Shader, Material, Texture, Texture2D, RenderTexture, Sprite, Mesh, MeshFilter, the renderers, Font, TextMesh, Graphics). State only: nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public Shader() { }
		Shader(string name) { this.name = name; }

		/// <summary>
		/// Every shader reports queue 2000 here, whatever its name, while Unity reads the queue
		/// from the shader's own tags.
		/// </summary>
		public int renderQueue { get { return 2000; } }

		// Any name finds a shader (the same instance for the same name).
		public static Shader Find(string name)
		{
			if (name == null) return null;
			lock (s_Shaders)
			{
				Shader s;
				if (!s_Shaders.TryGetValue(name, out s))
				{
					s = new Shader(name);
					s_Shaders[name] = s;
				}
				return s;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		readonly HashSet<string> m_Keywords = new HashSet<string>();
		int m_RenderQueue = -1;

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		/// <summary>
		/// The shader source in contents is ignored and the material always gets the shader found
		/// as "Custom", while Unity builds the material from the given source.
		/// </summary>
		public Material(string contents) { shader = Shader.Find("Custom"); }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			shader = source.shader;
			m_RenderQueue = source.m_RenderQueue;
			hideFlags = source.hideFlags;
			foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
			foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
			foreach (var kv in source.m_Vectors) m_Vectors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
			foreach (var kv in source.m_Scales) m_Scales[kv.Key] = kv.Value;
			foreach (string k in source.m_Keywords) m_Keywords.Add(k);
		}

		public Shader shader { get; set; }
		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
			set { m_RenderQueue = value; }
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : (propertyName == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f)); }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public Texture() { }

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	// Pixels are kept (so GetPixel returns what SetPixel put), nothing is uploaded.
	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			this.format = format;
			mipmapCount = mipmap ? 1 : 0;
			name = "";
		}

		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }
		public override int width { get { return m_Width; } set { throw new Exception("not implemented"); } }
		public override int height { get { return m_Height; } set { throw new Exception("not implemented"); } }

		// The encoded image bytes last given to LoadImage (or read from a bundle), kept as they came.
		public byte[] rawData { get; set; }

		Color[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
				{
					m_Pixels = new Color[m_Width * m_Height];
					Fill(new Color(1f, 1f, 1f, 1f));
				}
				return m_Pixels;
			}
		}

		void Fill(Color c)
		{
			if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = c;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			Pixels[y * m_Width + x] = color;
		}
		public void Apply() { }
		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = null;
			return true;
		}

		// Reads the size from a PNG or JPEG header; the pixels stay blank.
		public bool LoadImage(byte[] data)
		{
			rawData = data;
			int w, h;
			if (ImageSize(data, out w, out h)) Resize(w, h);
			// Any non-empty data counts as loaded here, even when no size could be read from it,
			// while Unity returns false for data it cannot decode.
			return data != null && data.Length > 0;
		}

		internal static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			// PNG: signature, then IHDR width/height big-endian at 16.
			if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			// JPEG: walk the segments to a start-of-frame.
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte marker = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
			this.format = format;
			name = "";
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public bool isCreated { get; private set; }
		public static RenderTexture active { get; set; }

		/// <summary>
		/// Nothing is allocated and creation always succeeds here; Unity creates the actual render
		/// target and can fail.
		/// </summary>
		public bool Create() { isCreated = true; return true; }
		public void Release() { isCreated = false; }
	}

	public sealed class Sprite : Object
	{
		// Public here because src calls `new Sprite()`.
		public Sprite() { name = ""; rect = new Rect(0f, 0f, 0f, 0f); pivot = Vector2.zero; pixelsPerUnit = 100f; }

		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
		public Vector2 pivot { get; set; }
		public float pixelsPerUnit { get; set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = pivot;
			s.pixelsPerUnit = pixelsPerUnit;
			s.name = texture != null ? texture.name : "";
			return s;
		}
		/// <summary>
		/// extrude is ignored here, while Unity uses it to grow the sprite's generated mesh.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit); }
		/// <summary>
		/// extrude and meshType are ignored here, while Unity uses them to shape the sprite's
		/// generated mesh.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit); }
	}

	public sealed class Mesh : Object
	{
		public Mesh() { name = ""; }

		/// <summary>
		/// These properties hand out the stored array itself, so changing an element changes the
		/// mesh; Unity's getters return a copy that must be set back.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv1 { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32
		{
			get { Color[] c = colors ?? new Color[0]; Color32[] r = new Color32[c.Length]; for (int i = 0; i < c.Length; i++) r[i] = c[i]; return r; }
			set { Color32[] c = value ?? new Color32[0]; Color[] r = new Color[c.Length]; for (int i = 0; i < c.Length; i++) r[i] = c[i]; colors = r; }
		}
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear() { Clear(true); }
		/// <summary>
		/// keepVertexLayout is ignored and every channel is emptied; Unity uses the flag to decide
		/// whether the vertex attribute layout is kept.
		/// </summary>
		public void Clear(bool keepVertexLayout)
		{
			vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0];
			uv = new Vector2[0]; uv1 = new Vector2[0]; uv2 = new Vector2[0];
			colors = new Color[0]; triangles = new int[0]; bounds = new Bounds();
		}
		public void RecalculateBounds()
		{
			Vector3[] v = vertices;
			if (v == null || v.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = v[0], max = v[0];
			for (int i = 1; i < v.Length; i++) { min = Vector3.Min(min, v[i]); max = Vector3.Max(max, v[i]); }
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}
		public void RecalculateNormals()
		{
			Vector3[] v = vertices ?? new Vector3[0];
			Vector3[] n = new Vector3[v.Length];
			int[] t = triangles ?? new int[0];
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				if (t[i] >= v.Length || t[i + 1] >= v.Length || t[i + 2] >= v.Length) continue;
				Vector3 fn = Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]);
				n[t[i]] += fn; n[t[i + 1]] += fn; n[t[i + 2]] += fn;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
		/// <summary>
		/// Does nothing here, while Unity reorders the mesh data for the GPU.
		/// </summary>
		public void Optimize() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh sharedMesh { get; set; }
		// As in Unity, reading mesh makes this filter's own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null && sharedMesh != null)
				{
					Mesh src = sharedMesh;
					m_Mesh = new Mesh();
					m_Mesh.name = src.name + " Instance";
					// The copy leaves tangents and uv2 empty and shares the source's arrays, while
					// Unity's instance is a full copy of every channel.
					m_Mesh.vertices = src.vertices; m_Mesh.normals = src.normals; m_Mesh.uv = src.uv; m_Mesh.uv1 = src.uv1;
					m_Mesh.colors = src.colors; m_Mesh.triangles = src.triangles; m_Mesh.bounds = src.bounds;
					sharedMesh = m_Mesh;
				}
				return m_Mesh ?? (m_Mesh = sharedMesh = new Mesh());
			}
			set { m_Mesh = value; sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		Material[] m_SharedMaterials = new Material[0];
		bool m_Instanced;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set
			{
				if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
				else m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
				m_SharedMaterials[0] = value;
				m_Instanced = false;
			}
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set { m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
		}

		// As in Unity, reading material gives this renderer its own copies of its materials (once),
		// and with none it makes a default one.
		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0) { m_SharedMaterials = new Material[] { new Material(Shader.Find("Diffuse")) }; m_Instanced = true; }
				InstanceMaterials();
				return m_SharedMaterials[0];
			}
			set { sharedMaterial = value; m_Instanced = true; }
		}
		public Material[] materials
		{
			get { InstanceMaterials(); return (Material[])m_SharedMaterials.Clone(); }
			set { sharedMaterials = value; m_Instanced = true; }
		}

		void InstanceMaterials()
		{
			if (m_Instanced) return;
			Material[] copy = new Material[m_SharedMaterials.Length];
			for (int i = 0; i < copy.Length; i++)
			{
				Material m = m_SharedMaterials[i];
				if (m == null) continue;
				copy[i] = new Material(m);
				copy[i].name = m.name + " (Instance)";
			}
			m_SharedMaterials = copy;
			m_Instanced = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode { get; set; } = ParticleSystemRenderMode.Billboard;
		public Mesh mesh { get; set; }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public sealed class Font : Object
	{
		public Font() { name = ""; }
		public Font(string name) { this.name = name; }

		public Material material { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public static class Graphics
	{
		/// <summary>
		/// Nothing is drawn and dest is left as it was, while Unity renders source into dest
		/// through mat.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
}
