// Stand-in for the Unity engine: meshes, renderers, materials, textures, fonts and text meshes.
// Nothing is drawn; renderers only know their bounds, which come from the sprite sizes (2D
// Toolkit) and from a text's length and font size, so the host can list what is on the screen.
using System;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAlignment { Left, Center, Right }

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		// Bounds in the object's own space: a text's from its lines, else the mesh's.
		public Bounds localBounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text != null) return text.Measure();
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds();
			}
		}

		// Axis-aligned bounds in world space.
		public Bounds bounds
		{
			get
			{
				Bounds local = localBounds;
				Vector3 min = local.min, max = local.max;
				Vector3 a = transform.TransformPoint(min), b = transform.TransformPoint(max);
				Vector3 lo = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
				Vector3 hi = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public class Shader : Object
	{
		// Every shader is in the build.
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; name = shader == null ? string.Empty : shader.name; }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null) throw new ArgumentNullException("mat");
			mainTexture = mat.mainTexture;
			mainTextureOffset = mat.mainTextureOffset;
			mainTextureScale = mat.mainTextureScale;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object {}

	// Lines are fontSize high and each character half a fontSize wide, times characterSize; the
	// bounds start at the object's origin and grow right and up.
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public TextAlignment alignment { get; set; }

		internal Bounds Measure()
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			int nLongest = 0;
			foreach (string line in lines) nLongest = Math.Max(nLongest, line.Length);
			float fLineHeight = (fontSize > 0 ? fontSize : 13) * characterSize;
			Vector3 size = new Vector3(nLongest * fLineHeight * 0.5f, text == string.Empty ? 0 : lines.Length * fLineHeight, 0);
			return new Bounds(size * 0.5f, size);
		}
	}
}
