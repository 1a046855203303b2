// Stand-in for the Unity engine's renderers, materials, cameras, textures, audio and particles.
// Nothing is drawn or heard: values are kept, a camera maps screen points to rays and back, and a
// source that starts playing prints a line naming it. No Unity source copied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		internal Material() { }

		internal Material(Material source)
		{
			_offsets = new Dictionary<string, Vector2>(source._offsets);
			_floats = new Dictionary<string, float>(source._floats);
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { _offsets[propertyName] = offset; }

		internal Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return _offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0, 0);
		}

		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float value;
			return _floats.TryGetValue(propertyName, out value) ? value : 0;
		}
	}

	public class Renderer : Component
	{
		private Material _material;

		public bool enabled = true;

		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		internal Material sharedMaterial { get { return _material; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Texture : Object
	{
	}

	/// <summary>Holds no pixels: nothing is drawn; drawn tells whether a camera's picture is in it.</summary>
	public class RenderTexture : Texture
	{
		internal bool drawn;

		public RenderTexture(int width, int height, int depth)
		{
		}
	}

	public static class Graphics
	{
		/// <summary>Copies the source's picture into the destination; a null destination is the screen.</summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (dest != null)
			{
				dest.drawn = source is RenderTexture picture && picture.drawn;
			}
		}
	}

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		internal float fieldOfView = 60;
		public DepthTextureMode depthTextureMode;
		public RenderTexture targetTexture;

		/// <summary>The active camera whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		private float TanHalf { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>Copies the other camera's settings and its position and rotation.</summary>
		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			depthTextureMode = other.depthTextureMode;
			targetTexture = other.targetTexture;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		/// <summary>
		/// Draws into a temporary texture; the camera object's scripts get OnRenderImage(source,
		/// destination) and the temporary is released after it.
		/// </summary>
		public void Render()
		{
			RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24) { drawn = true };
			Host.SendToObject(gameObject, "OnRenderImage", source, targetTexture);
			source.drawn = false;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>The speaker is a device: a source that starts playing prints one line naming it.</summary>
	public class AudioSource : Behaviour
	{
		[NonSerialized] private bool _playing;
		[NonSerialized] private float _startedAt;

		public AudioClip clip;
		public float pitch = 1;
		public bool playOnAwake = true;

		public bool isPlaying
		{
			get { return _playing && (clip == null || Time.realtimeSinceStartup - _startedAt < clip.length); }
		}

		public void Play()
		{
			_playing = true;
			_startedAt = Time.realtimeSinceStartup;
			Console.WriteLine("[audio] " + name);
		}

		public void Stop()
		{
			_playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;

		public void Play()
		{
		}
	}
}
