// Stand-in for Unity's scene components that draw, listen, sound or simulate: renderers, cameras, colliders,
// rigidbodies, audio and particles. No rendering and no physics: they hold the data the scripts set and read.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Shared = { new Material() };
		bool m_Instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { m_Shared = new[] { value }; m_Instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Shared.Clone(); } set { m_Shared = (Material[])value.Clone(); m_Instanced = false; } }
		/// <summary>The renderer's own copies of its materials (made on first use, as Unity does).</summary>
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					for (int i = 0; i < m_Shared.Length; i++) if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]);
					m_Instanced = true;
				}
				return (Material[])m_Shared.Clone();
			}
			set { sharedMaterials = value; m_Instanced = true; }
		}
		public Material material
		{
			get
			{
				if (m_Shared.Length == 0) m_Shared = new[] { new Material() };
				return materials[0];
			}
			set { sharedMaterial = value; m_Instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Mesh sharedMesh { get; set; }
		public Transform rootBone { get; set; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
		public Matrix4x4 worldToCameraMatrix { get; set; } = Matrix4x4.identity;
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		/// <summary>
		/// Both calls render nothing, whereas Unity draws the camera's view (with the replacement
		/// shader in RenderWithShader).
		/// </summary>
		public void RenderWithShader(Shader shader, string replacementTag) { }
		public void Render() { }

		/// <summary>World to pixel position (z is the distance in front of the camera).</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float half = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (half == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, v.z);
			return new Vector3(Screen.width * 0.5f + v.x / (half * aspect) * Screen.width * 0.5f, Screen.height * 0.5f + v.y / half * Screen.height * 0.5f, v.z);
		}
		/// <summary>Pixel position and distance in front of the camera (z) to world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float half = orthographic ? orthographicSize : s.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 v = new Vector3((s.x / (Screen.width * 0.5f) - 1f) * half * aspect, (s.y / (Screen.height * 0.5f) - 1f) * half, s.z);
			return transform.position + transform.rotation * v;
		}
	}

	public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
	public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after Play until Stop, whatever the clip's length or loop setting,
		/// whereas in Unity it turns false once a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Plays nothing, whereas Unity plays the clip once over whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
