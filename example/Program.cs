// The start: builds scene 0, runs frames of 0.02 s paced to the clock, and reads commands from
// standard input, one a line, until quit or the end of input (README.md lists them).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

Host.RegisterLevel(0, Scene.Build);
Host.Start();
var lines = new BlockingCollection<string>();
new Thread(() =>
{
	for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
		lines.Add(line);
	lines.Add("quit");
}) { IsBackground = true }.Start();

var clock = Stopwatch.StartNew();
long frame = 0, resumeAt = 0;
while (true)
{
	if (!Host.Busy && frame >= resumeAt && lines.TryTake(out var line))
	{
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		var rest = words.Length > 1 ? words[1] : "";
		var numbers = Array.ConvertAll(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0);
		try
		{
			switch (words.Length > 0 ? words[0] : "")
			{
				case "": break;
				case "quit": Host.Quit(); return;
				case "tap": if (!Host.Tap(rest)) Console.WriteLine($"{rest}: not found or not active"); break;
				case "drag": Host.Drag(numbers[0], numbers[1]); break;
				case "scroll": Host.Scroll(numbers[0]); break;
				case "key": Host.Key(Enum.Parse<KeyCode>(rest, true)); break;
				case "tilt": Host.Tilt(numbers[0], numbers[1]); break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "wait": resumeAt = frame + (long)Math.Round(numbers[0] / Host.FrameTime); break;
				case "show": Show(rest); break;
				default: Console.WriteLine($"unknown command: {line}"); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine($"cannot read: {line}");
		}
		continue;
	}
	Host.Step();
	frame++;
	var ahead = frame * Host.FrameTime - clock.Elapsed.TotalSeconds;
	if (ahead > 0)
		Thread.Sleep(TimeSpan.FromSeconds(ahead));
}

static void Show(string name)
{
	var go = GameObject.Find(name);
	if (!go)
	{
		Console.WriteLine($"{name}: not found or not active");
		return;
	}
	var look = go.renderer ? go.renderer.sharedMaterial : null;
	Console.WriteLine($"{name}: active {go.activeInHierarchy}, position {go.transform.position}, scale {go.transform.localScale}, " +
		$"renderer {(go.renderer ? go.renderer.enabled ? "on" : "off" : "none")}, texture {look?.mainTexture?.name}, alpha {look?.color.a}, text {go.GetComponent<TextMesh>()?.text}");
}
