/*
 * Boots the game through the test harness and checks the loader's progress text, the switch to the
 * menu scene, and that quality follows the GAME_GPU_MEMORY variable while saved preferences
 * survive a second boot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : Play
{
	[Fact]
	public void LoaderCountsBootObjectsThenOpensTheMenu()
	{
		Run("wait 5");
		Assert.StartsWith("Intializing data objects  2", Get<Text>("MInfo_txt").text);
		var last = new GameObject("Lastbootobject");
		last.SetActive(false);
		SmoothSceneLoader.mee.allSceneObjects[1001] = last;
		Run("wait 20");
		Assert.True(last.activeSelf);
		Assert.Equal("Menu", Engine.SceneName);
		Assert.True(Find("Menupage").activeInHierarchy);
		Assert.Null(Find("LoadingCanvas"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void QualityFollowsGraphicsMemoryAndASecondLaunchKeepsThePreferences()
	{
		// Expected levels: 256 MB gives 0, 300 gives 1, 1024 gives 2 and 1025 gives 3, read back
		// from both QualitySettings and the loader.
		foreach (var (mb, level) in new[] { (300, 1), (256, 0), (1024, 2), (1025, 3) })
		{
			System.Environment.SetEnvironmentVariable("GAME_GPU_MEMORY", mb.ToString());
			GameStart.Program.Boot();
			Assert.Equal(level, QualitySettings.level);
			Assert.Equal(level, SmoothSceneLoader.mee.GetQualityIndex);
		}
		System.Environment.SetEnvironmentVariable("GAME_GPU_MEMORY", null);
		Run("wait 25");
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 1234);
		GameStart.Program.Boot();
		Run("wait 25");
		Assert.Equal(1234, Upgradepage.CheckCash());
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
	}
}
