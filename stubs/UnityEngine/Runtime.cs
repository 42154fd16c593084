// Stand-in for the game engine's (UnityEngine) services: time, input fed by Host, resources found in
// the Resources folder, PlayerPrefs kept in a file, WWW over real HTTP, and the phone's parts as plain
// stand-ins that print what the phone would do. Settings: README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { Escape, F12 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SystemLanguage { English, Italian, Spanish, German, French, Unknown }

	public static class Time
	{
		public static float deltaTime => fixedDeltaTime;
		public static float fixedDeltaTime => Host.FrameTime;
		public static float realtimeSinceStartup => (float)Host.time;
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>What the host fed for this frame.</summary>
	public static class Input
	{
		internal static Touch? touch;
		internal static KeyCode? key;
		internal static float wheel;
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => touch.Value;
		public static bool GetKeyDown(KeyCode k) => key == k;
		public static bool GetKeyUp(KeyCode k) => key == k;
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>A registered prefab, else the file Resources/path.wav or .png found without regard to case.</summary>
		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out var prefab))
				return prefab;
			var folder = Host.Folder("Resources");
			var file = folder == null ? null : Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
				string.Equals(Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase));
			switch (Path.GetExtension(file ?? "").ToLowerInvariant())
			{
				case ".wav": return new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
				case ".png": return WWW.Image(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
				default: return null;
			}
		}
	}

	/// <summary>Kept in PLAYERPREFS_FILE (default playerprefs.json), written on Save and when the host quits.</summary>
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
		static Store store;
		static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		static Store Data => store ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();

		internal static void Reload() => store = null;
		public static int GetInt(string key) => Data.ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => Data.ints[key] = value;
		public static string GetString(string key) => Data.strings.TryGetValue(key, out var v) ? v : "";
		public static void SetString(string key, string value) => Data.strings[key] = value;
		public static void DeleteAll() => store = new Store();
		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") ?? "English", true, out SystemLanguage l) ? l : SystemLanguage.Unknown;
		public static void OpenURL(string url) => Console.WriteLine($"[OpenURL] {url}");
		public static void LoadLevel(int index) => Host.LoadLevel(index);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>A real HTTP GET, done before the constructor returns. With WWW_HOST set, the request
	/// goes to http://$WWW_HOST with the URL's own path and query.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] bytes = new byte[0];
		readonly string file;

		public WWW(string url)
		{
			var uri = new Uri(url);
			var host = Environment.GetEnvironmentVariable("WWW_HOST");
			file = Path.GetFileNameWithoutExtension(uri.AbsolutePath);
			try
			{
				using var answer = client.GetAsync(string.IsNullOrEmpty(host) ? url : "http://" + host + uri.PathAndQuery).GetAwaiter().GetResult();
				if (answer.IsSuccessStatusCode)
					bytes = answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				else
					error = $"{(int)answer.StatusCode} {answer.ReasonPhrase}";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone => true;
		public string error { get; }
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => Image(bytes, file);
		public void LoadImageIntoTexture(Texture2D tex)
		{
			var image = texture;
			(tex.width, tex.height, tex.name) = (image.width, image.height, image.name);
		}
		public void Dispose() { }

		/// <summary>Sized from the PNG header (width and height, big-endian, at bytes 16 and 20).</summary>
		internal static Texture2D Image(byte[] png, string name) =>
			png.Length >= 24 ? new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name } : new Texture2D(0, 0) { name = name };
		static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}

	/// <summary>The phone's Java side: answers the activity, its content resolver, and the
	/// android id (ANDROID_ID, else empty) that the game asks for.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) { }
		public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName);
		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
		public T CallStatic<T>(string methodName, params object[] args) =>
			methodName == "getString" && args.Contains("android_id") ? (T)(object)(Environment.GetEnvironmentVariable("ANDROID_ID") ?? "") : Answer<T>(methodName);
		static T Answer<T>(string member) => (T)(object)new AndroidJavaObject(member);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
