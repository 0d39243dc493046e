// Stand-in for the Unity engine's renderers, materials, sprites and textures (plain replacement, not the real engine): they keep what the scripts set, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal void Resize(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }

		internal Material Copy() {
			Material m = (Material)MemberwiseClone();
			m.floats = new Dictionary<string, float>(floats);
			return m;
		}
	}

	public class Renderer : Component {
		Material shared;
		[System.NonSerialized] Material own;

		// The renderer's own copy of the material it shares (with the object it was copied from), made on first use.
		public Material material { get { return own ?? (own = shared = shared == null ? new Material() : shared.Copy()); } }
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
}
