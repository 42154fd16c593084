// Stand-in for the game engine's (UnityEngine) built-in components and assets: renderer, material,
// textures, text, camera, sound (printed, not played), screen and GUI (nothing is drawn here).
using System;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
		internal Material Clone() => (Material)MemberwiseClone();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material(), own;

		/// <summary>As in the engine, the first use of material gives this renderer its own copy.</summary>
		public Material material { get => own ??= shared.Clone(); set => own = value; }
		public Material sharedMaterial { get => own ?? shared; set { shared = value; own = null; } }
		public bool isVisible => enabled && gameObject.activeInHierarchy && Camera.main && Camera.main.Sees(transform.position);
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Prints each clip it would play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool playOnAwake = true;
		public void Play() => Console.WriteLine($"[audio] {name} plays {clip?.name}");
		public void Stop() => Console.WriteLine($"[audio] {name} stops");
		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"[audio] {name} plays {oneShot?.name}");
	}

	/// <summary>Orthographic only; screen (0,0) is the bottom left.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => GameObject.Find("Main Camera")?.camera;
		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, at.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);

		internal bool Sees(Vector3 p)
		{
			var at = transform.position;
			return Math.Abs(p.x - at.x) <= HalfWidth && Math.Abs(p.y - at.y) <= orthographicSize && p.z > at.z;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 800;
	}

	/// <summary>There is no renderer here: nothing is drawn.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color;
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}
