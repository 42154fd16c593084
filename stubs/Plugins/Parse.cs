// Stand-in for the game's backend client (Parse): SaveAsync keeps the object as one JSON line in
// PARSE_DIR/<class name>.jsonl (the working folder when unset) and prints it; a failed write
// gives a faulted task, as a failed upload would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public ParseObject(string className) { this.className = className; }

		public object this[string key] { set => fields[key] = value; }

		public Task SaveAsync()
		{
			var line = JsonSerializer.Serialize(fields);
			try
			{
				File.AppendAllText(Path.Combine(Environment.GetEnvironmentVariable("PARSE_DIR") ?? ".", className + ".jsonl"), line + "\n");
			}
			catch (IOException e)
			{
				return Task.FromException(e);
			}
			Console.WriteLine($"[backend] {className} saved {line}");
			return Task.CompletedTask;
		}
	}
}
