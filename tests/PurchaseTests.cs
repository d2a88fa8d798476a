/*
 * Checks purchase and reward flows by faking store and video results: each test sets a paid or
 * watched flag in AdManager and then clicks the screen that starts the purchase or video. The
 * asserts cover what each product unlocks in PlayerPrefs, the pages refreshed in place, the NoAds
 * flag and the coin totals. Coins only change through coin packs and video rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests : Play
{
	/// <summary>
	/// An empty string means no paid purchase has set the flag yet.
	/// </summary>
	static string NoAds => PlayerPrefs.GetString("NoAds");

	[Fact]
	public void CoinPackForAnUnaffordableRoomAddsCashAndRefreshesTheRoomPage()
	{
		Run("wait 25", "click Menupage Gotomultiplayer", "wait 1", "click Characterselection Gotoupgrade", "wait 1", "click Upgradepage Playnow", "wait 1");
		Run("set NameInput InputField.text Ana", "click Photonmanager ConnectToPhoton", "wait 1");
		Run("click MultiplayerPage WorldOpener 1", "wait 1");
		// With no cash and no paid purchase, opening world 1 offers the coin pack, the purchase
		// fails and nothing changes.
		Assert.True(Logged("[billing] coins_25000 not bought"));
		Assert.Equal(0, Upgradepage.CheckCash());
		Assert.Equal("", NoAds);
		AdManager.TestPurchasePaid = true;
		// With the purchase paid, the pack adds 25000, refreshes the shown cash and sets NoAds.
		// The client stays in the Menu scene instead of entering the world.
		Run("click MultiplayerPage WorldOpener 1", "wait 1");
		Assert.Equal(25000, Upgradepage.CheckCash());
		Assert.Equal("25000", Text("MultiplayerPage/Availablecahtext"));
		Assert.Equal("true", NoAds);
		Assert.Equal("Menu", Engine.SceneName);
		// An upper-case product id passed to the callback directly still credits a second pack.
		CallbacksController.instance.InAppCallBacks("COINS_25000");
		Assert.Equal(50000, Upgradepage.CheckCash());
		// The same callback reached as a typed click command is refused and adds nothing.
		Assert.StartsWith("refused", Run("click Services InAppCallBacks coins_25000"));
		Assert.Equal(50000, Upgradepage.CheckCash());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void LockedMissionAndCharacterPurchasesUnlockAllAndRefreshTheOpenPage()
	{
		Run("wait 25", "click Menupage ShowMissionsspage", "wait 1");
		AdManager.TestPurchasePaid = true;
		// Tapping a locked mission with a paid purchase must unlock all 50 and refresh the mission
		// page, so Mission30 shows unlocked and the unlock-all offer and loading set are hidden.
		Run("click Missionselectionpage Challengeclicked 5", "wait 1");
		Assert.Equal(50, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
		Assert.True(On("Mission30/Unlock"));
		Assert.False(On("Mission30/Lock"));
		Assert.False(On("Unlockallchallenges"));
		Assert.False(On("Loadingset"));
		Assert.Equal("true", NoAds);
		Run("click Missionselectionpage ShowMenunow", "wait 1", "click Menupage ShowUpgradenow true", "wait 1", "click Characterselection Nextbuttonclicked");
		Assert.True(On("Buytbutton"));
		AdManager.TestPurchasePaid = true;
		Run("click Characterselection PurchaseCharnow");
		// Buying a character unlocks all 19 characters and moves on to the gun page.
		Assert.Equal(new string('1', 19), PlayerPrefs.GetString(Upgradepage.Charactersunlocked));
		Assert.False(On("Buytbutton"));
		Assert.True(On("Gunselectionpage"));
		Assert.False(On("Characterselection/Unlockallbutton"));
		Assert.Equal(0, Upgradepage.CheckCash());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void StoreUnlocksGunsMissionsOrEverything()
	{
		Run("wait 25", "click Menupage ShowUpgradenow true", "wait 1", "click Characterselection ShowStorenow", "wait 1");
		// "none" has only the first of 35 guns unlocked. The tuples pair each store item with the
		// guns and mission count it must leave: items 1 and 4 unlock guns, items 2 and 5 unlock
		// missions, and item 3 unlocks both.
		string none = "1" + new string('0', 34), all = new string('1', 35);
		foreach (var (item, guns, missions) in new[] { (1, all, 1), (4, all, 1), (2, none, 50), (5, none, 50), (3, all, 50) })
		{
			// The state is reset before each item, so each result reflects that item alone.
			PlayerPrefs.SetString(Upgradepage.Gunsunlocked, none);
			PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 1);
			AdManager.TestPurchasePaid = true;
			Run("click Storepage Buyitem " + item);
			Assert.Equal(guns, PlayerPrefs.GetString(Upgradepage.Gunsunlocked));
			Assert.Equal(missions, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
		}
		Assert.False(On("Upgradepage/Unlockallbutton"));
		Assert.False(On("Lockobj"));
		Assert.False(On("Unlockallchallenges"));
		Assert.True(On("Mission30/Unlock"));
		Assert.Equal(0, Upgradepage.CheckCash());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void VideoRewardPaysCoinsOnlyWhenWatchedAndOtherRewardsShowThePopup()
	{
		Run("wait 25", "click Menupage ShowUpgradenow true", "wait 1", "click Characterselection ShowStorenow", "wait 1");
		// An unwatched video credits nothing.
		CallbacksController.instance.VideoRewardCallback(false);
		Assert.Equal("0", Text("Availablecashtext"));
		CallbacksController.instance.VideoRewardCallback(true);
		Assert.Equal(500, Upgradepage.CheckCash());
		Assert.Equal("500", Text("Availablecashtext"));
		Assert.False(On("CoinsAddedPopUp"));
		// Rewards other than the video reward must show the popup with the amount added, here 300
		// for a total of 800.
		CallbacksController.instance.AddCoins(300, AdManager.RewardDescType.DailyReward, AdManager.RewardType.DoubleCoins);
		Assert.True(On("CoinsAddedPopUp"));
		Assert.Equal("+300", Text("Coinstext"));
		Assert.Equal("800", Text("Availablecashtext"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void InGameVideosResumeAndRewardOnlyWhenWatched()
	{
		Run("wait 25", "click Menupage ShowMissionsspage", "wait 1", "click Missionselectionpage Challengeclicked 1");
		// Waits up to ten seconds of game time for the mission scene to load.
		for (int i = 0; i < 20 && Engine.SceneName != "Multiplayer_scene"; i++) Run("wait 0.5");
		Run("wait 4", "click UIcontrol ShowResuemPage", "wait 1", "click UIcontrol Watchvideobuttonclicked", "wait 1");
		Assert.True(On("Resumepageset"));
		AdManager.TestVideoWatched = true;
		// With the video watched, the resume page closes and the player comes back with 50
		// hitpoints.
		Run("click UIcontrol Watchvideobuttonclicked", "wait 6");
		Assert.False(On("Resumepageset"));
		Assert.False(On("Levelcompleteset"));
		Assert.Equal(50f, playercontroller.Obj.hitpoints);
		int cash = Upgradepage.CheckCash();
		Run("click UIcontrol WatchvideGetReward");
		Assert.Equal(cash, Upgradepage.CheckCash());
		// The flag is set again before the second reward request because this one must pay.
		AdManager.TestVideoWatched = true;
		Run("click UIcontrol WatchvideGetReward");
		// The service's own video reward (VideoRewardCoins) comes with every watched video.
		Assert.Equal(cash + 1000 + 500, Upgradepage.CheckCash());
		Assert.Equal((cash + 1500).ToString(), Text("Totalcoinstext"));
		Run("click UIcontrol ShowResuemPage", "wait 6");
		// Reopening the resume path after the revive leads to the level-complete set, with RETRY
		// on the next button.
		Assert.True(On("Levelcompleteset"));
		Assert.Equal("RETRY", Text("Nextbuttontext"));
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
