using System;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch of the game as the start makes it, with its own saved preferences.</summary>
public abstract class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

	protected Play()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		UnityEngine.Debug.Echo = false;
		Program.Boot();
	}

	/// <summary>Runs typed commands, one a line, and returns what they printed.</summary>
	protected static string Run(params string[] commands) => string.Concat(commands.Select(Program.Run));

	protected static GameObject Find(string name) => Build.Find(name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static bool Logged(string text) => UnityEngine.Debug.Lines.Any(l => l != null && l.Contains(text));

	public void Dispose() => File.Delete(prefs);
}
