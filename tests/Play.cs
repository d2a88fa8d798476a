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

	/// <summary>From the boot to a mission's game scene, as a player taps through the menu; missions
	/// up to the number are unlocked first.</summary>
	protected static void StartMission(int number)
	{
		Run("wait 25");
		PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, Math.Max(number, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)));
		Run("click Menupage ShowMissionsspage", "wait 1", "click Missionselectionpage Challengeclicked " + number, "wait 2");
	}

	/// <summary>Jumps at the end of the countdown and drops to 15 m with the flight's test key, so the
	/// player lands before the level's skydivers, which land ahead.</summary>
	protected static void JumpAndLand() => Run("wait 19.5", "key LeftControl", "wait 4");

	protected static GameObject Find(string name) => Build.Find(name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static bool On(string name) => Find(name).activeSelf;
	protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
	protected static bool Logged(string text) => UnityEngine.Debug.Lines.Any(l => l != null && l.Contains(text));

	public void Dispose() => File.Delete(prefs);
}
