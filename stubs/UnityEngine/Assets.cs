// Stand-in for Unity's asset types (textures, materials, shaders, fonts, sounds, meshes, text): data the scripts
// set and read; art that the game does not ship is a blank placeholder.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// This only checks for null: nothing is decoded and width and height stay as they were,
		/// while Unity decodes PNG or JPG data and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		internal static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();

		/// <summary>The shader of that name (each name gives one shader object).</summary>
		public static Shader Find(string name)
		{
			// Any name gives a shader here, while Unity returns null for a shader it cannot find.
			if (!s_Shaders.TryGetValue(name, out Shader s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
		public static void SetGlobalMatrix(string name, Matrix4x4 mat) { s_Globals[name] = mat; }
		public static void SetGlobalTexture(string name, Texture tex) { s_Globals[name] = tex; }
		public static Matrix4x4 GetGlobalMatrix(string name) { return s_Globals.TryGetValue(name, out object v) && v is Matrix4x4 m ? m : Matrix4x4.identity; }
		public static Texture GetGlobalTexture(string name) { return s_Globals.TryGetValue(name, out object v) ? v as Texture : null; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source.m_Props) m_Props[p.Key] = p.Value; renderQueue = source.renderQueue; name = source.name; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { m_Props[name] = value; }
		public Color GetColor(string name) { return m_Props.TryGetValue(name, out object v) && v is Color c ? c : Color.white; }
		public void SetTexture(string name, Texture value) { m_Props[name] = value; }
		public Texture GetTexture(string name) { return m_Props.TryGetValue(name, out object v) ? v as Texture : null; }
		public void SetFloat(string name, float value) { m_Props[name] = value; }
		public float GetFloat(string name) { return m_Props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Font : Object { }
	public class AudioClip : Object { public float length { get; set; } }
	public class Mesh : Object { }
	public class Sprite : Object { }

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
	}
}
