using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Serves stubs/server on a loopback port of its own; a path may be given another body, or null for 404.
/// Requests are counted by path.</summary>
static class Server
{
	public static readonly Dictionary<string, string> Overrides = new Dictionary<string, string>();
	public static readonly Dictionary<string, int> Hits = new Dictionary<string, int>();
	static readonly string root = Root(AppContext.BaseDirectory);
	public static readonly string Address = Open();

	static string Root(string folder) => Directory.Exists(Path.Combine(folder, "stubs/server")) ? Path.Combine(folder, "stubs/server") : Root(Path.GetDirectoryName(folder));
	public static string Text(string path) => File.ReadAllText(Path.Combine(root, path));

	static string Open()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		var port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				var context = listener.GetContext();
				var path = context.Request.Url.AbsolutePath;
				lock (Hits)
					Hits[path] = Hits.GetValueOrDefault(path) + 1;
				var file = Path.Combine(root, path.TrimStart('/'));
				var body = Overrides.TryGetValue(path, out var text) ? text == null ? null : Encoding.UTF8.GetBytes(text)
					: File.Exists(file) ? File.ReadAllBytes(file) : path == "/" ? new byte[0] : null;
				context.Response.StatusCode = body == null ? 404 : 200;
				if (body != null)
					context.Response.OutputStream.Write(body);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return $"127.0.0.1:{port}";
	}
}

/// <summary>Each test: its own working folder (PlayerPrefs, backend records, package folders),
/// the server's stand-in, the printed output kept, and scene 0 as the example builds it.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string home = Directory.GetCurrentDirectory();
	protected readonly string folder = Directory.CreateTempSubdirectory("game").FullName;

	protected GameTest()
	{
		Directory.SetCurrentDirectory(folder);
		Console.SetOut(output);
		foreach (var name in new[] { "PLAYERPREFS_FILE", "PARSE_DIR", "SYSTEM_LANGUAGE", "ANDROID_ID" })
			Environment.SetEnvironmentVariable(name, null);
		Environment.SetEnvironmentVariable("WWW_HOST", Server.Address);
		Server.Overrides.Clear();
		lock (Server.Hits)
			Server.Hits.Clear();
		Host.RegisterLevel(0, Scene.Build);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.SetCurrentDirectory(home);
		Directory.Delete(folder, true);
	}

	protected string Printed => output.ToString();

	/// <summary>Starts the game and lets the catalogue load (its icons come one a frame).</summary>
	protected void Start(int seconds = 1)
	{
		Host.Start();
		Host.Run(seconds);
	}

	/// <summary>Prefs as a previous run of this year's catalogue left them.</summary>
	protected static void Saved(params (string key, int value)[] ints)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("yearKey", "2027");
		foreach (var (key, value) in ints)
			PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	protected static JsonSample Catalogue => Find<JsonSample>("Main Camera");
	protected static LoadTest Logic => Find<LoadTest>("Gamelogic");
	protected static CalendarScroller Town => Find<CalendarScroller>("CalendarBlock");

	/// <summary>Steps frames until the condition holds, at most the given seconds of game time.</summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Host.FrameTime; i++, Host.Step())
			if (condition())
				return true;
		return condition();
	}
}
