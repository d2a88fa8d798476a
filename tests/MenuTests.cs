/*
 * Walks the menu pages by clicking their handlers: each page opens and closes the expected page
 * objects, purchases go through only with enough cash, and locks and offer buttons follow the
 * unlock strings and counts in PlayerPrefs. Tap clicks each handler and waits 1 s after each, and
 * Menu first waits 25 s for boot to reach the menu. On, Text and Logged come from the Play base
 * and read page state and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	static void Tap(params string[] clicks) { foreach (var c in clicks) Run("click " + c, "wait 1"); }
	static void Menu(params string[] clicks) { Run("wait 25"); Tap(clicks); }

	[Fact]
	public void MenuButtonsOpenEachPageAndComeBack()
	{
		Run("wait 25", "click Menupage ShowMissionsspage");
		// The button sound is checked at once, before the 1 s wait.
		Assert.True(Menupage.Obj.Butttonsound.isPlaying);
		Run("wait 1");
		Assert.True(On("Missionselectionpage") && !On("Menupage"));
		Tap("Missionselectionpage ShowMenunow");
		Assert.True(On("Menupage") && !On("Missionselectionpage"));
		// Settings is read 0.1 s after opening and before closing, so the test sees both states.
		Run("click Menupage ShowSettingsnow", "wait 0.1");
		bool opened = On("Settingspage");
		Tap("Settingspage Closesettings");
		Assert.True(opened && !On("Settingspage"));
		Run("click Menupage Showachievements", "click Menupage Showleaderboard");
		Assert.True(Logged("[sign-in] achievements") && Logged("[sign-in] leaderboards"));
		// ShowUpgradenow with true opens character selection with multiplayer off, while
		// Gotomultiplayer opens the same page with it on.
		Tap("Menupage ShowUpgradenow true");
		Assert.True(On("Characterselection") && !Menupage.IsMultiplayer);
		Tap("Characterselection ShowMenunow", "Menupage Gotomultiplayer");
		Assert.True(On("Characterselection") && Menupage.IsMultiplayer);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void MissionsFollowTheSavedCountAndOnlyUnlockedOnesStart()
	{
		Menu();
		PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 15);
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 2500);
		Tap("Menupage ShowMissionsspage");
		// With a saved count of 15, mission 15 shows its unlocked object and mission 16 its lock.
		Assert.True(!On("Mission15/Lock") && On("Mission15/Unlock") && On("Mission16/Lock") && !On("Mission16/Unlock"));
		Assert.Equal(0.5f, Get<Scrollbar>("Scroll").value);
		Assert.Equal("2500", Text("Availablecash"));
		// Mission 16 is locked, so its click logs the mission-unlock refusal and no loading
		// starts.
		Tap("Missionselectionpage Challengeclicked 16");
		Assert.True(Logged("[billing] unlock_all_missions not bought") && !On("Loadingset") && On("Mission16/Lock"));
		// One 0.02 s step in, the loading bar shows 0.4 and the text 40, and 3 s later the mission
		// scene has loaded.
		Run("click Missionselectionpage Challengeclicked 4", "wait 0.02");
		Assert.True(UIcontrol.Levelselected == 4 && On("Loadingset"));
		Assert.Equal(0.4f, Get<Image>("Progressbar").fillAmount, 3);
		Assert.Equal("40", Text("Loadingnumber"));
		Run("wait 3");
		Assert.Equal("Multiplayer_scene", Engine.SceneName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void SoloAndTeamModesBothLeadToTheWeaponPage()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 700);
		Menu("Menupage ShowModeselectionpage");
		Assert.True(On("Modeselectionpage") && Text("Storetext") == "700");
		Tap("Modeselectionpage ShowTeammode");
		Assert.True(!Menupage.IsSolomode && On("Upgradepage") && !On("Modeselectionpage"));
		// This path goes back from the weapon page through missions to the mode page, so each mode
		// is tried from the same start.
		string[] back = { "Upgradepage Playnow", "Missionselectionpage ShowMenunow", "Menupage ShowModeselectionpage" };
		Tap(back);
		Tap("Modeselectionpage Singmodesleected");
		Assert.True(Menupage.IsSolomode && On("Upgradepage"));
		Tap(back);
		Tap("Modeselectionpage ShowMenunow");
		Assert.True(On("Menupage") && !On("Modeselectionpage"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CharactersBrowseAndBuyOnlyWithEnoughCash()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 2000);
		Menu("Menupage ShowUpgradenow true");
		// The first character is owned, so there is no buy button, and the previous button is
		// dimmed to alpha 0.5.
		Assert.True(On("Gunselectionpage") && !On("Buytbutton"));
		Assert.Equal(0.5f, Get<Image>("Previousbutton").color.a);
		Run("click Characterselection Nextbuttonclicked", "wait 1.5");
		Assert.True(On("Character1") && !On("Character0") && On("Buytbutton"));
		Assert.Equal("1500", Text("_Pricetext"));
		Run("click Characterselection PurchaseCharnow");
		// Characters are owned as a 19-digit string of 0 and 1; buying index 1 sets the second
		// digit, giving 11 then 17 zeros, and 2000 less 1500 leaves 500.
		string owned = "11" + new string('0', 17);
		Assert.Equal(owned, PlayerPrefs.GetString(Upgradepage.Charactersunlocked));
		Assert.True(Text("Characterselection/Availablecahtext") == "500" && On("Gunselectionpage"));
		// Character 2 is too dear for 500: the buy logs the refusal and both the string and the
		// cash stay as they were.
		Run("click Characterselection Nextbuttonclicked", "click Characterselection PurchaseCharnow");
		Assert.True(Logged("[billing] unlock_all_characters not bought") && On("Buytbutton"));
		Assert.Equal(owned, PlayerPrefs.GetString(Upgradepage.Charactersunlocked));
		Assert.Equal(500, Upgradepage.CheckCash());
		Tap("Characterselection Prevbuttonclicked");
		Assert.True(On("Gunselectionpage"));
		// Twenty next clicks stop at index 18, the last of 19, where the next button is dimmed.
		for (int i = 0; i < 20; i++) Run("click Characterselection Nextbuttonclicked");
		Assert.Equal(18, Characterselection.Charindexvalue);
		Assert.Equal(0.5f, Get<Image>("Nextbutton").color.a);
		Tap("Characterselection Gotoupgrade");
		Assert.True(On("Upgradepage") && !On("Characterselection"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void UnlockPopupShowsEveryThirdOpeningUntilAllAreOwned()
	{
		Menu();
		for (int i = 1; i <= 3; i++)
		{
			Run("click Menupage ShowUpgradenow true", "wait 2");
			// The popup is expected only on the third opening of the page.
			Assert.Equal(i == 3, On("unlockpopup"));
			Run("click Characterselection closeunlockpopup");
			Tap("Characterselection ShowMenunow");
		}
		// With all 19 characters owned, three more openings show no popup.
		PlayerPrefs.SetString(Upgradepage.Charactersunlocked, new string('1', 19));
		for (int i = 4; i <= 6; i++) Tap("Menupage ShowUpgradenow true", "Characterselection ShowMenunow");
		Assert.False(On("unlockpopup"));
	}

	[Fact]
	public void WeaponPageShowsCashAndLockAndPlayLeadsOnByMode()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 1200);
		Menu("Menupage ShowUpgradenow true", "Characterselection Gotoupgrade");
		Assert.Equal("1200", Text("Upgradepage/Availablecahtext"));
		Assert.False(On("Lockobj"));
		Tap("Upgradepage Playnow");
		Assert.True(On("Missionselectionpage") && !On("Upgradepage"));
		Tap("Missionselectionpage ShowMenunow", "Menupage Gotomultiplayer", "Characterselection Gotoupgrade");
		Tap("Upgradepage Playnow");
		// In multiplayer, Play logs the connect line and shows Init_obj instead of the mission
		// page.
		Assert.True(Logged("connect to photon") && On("Init_obj") && !On("Missionselectionpage"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void WeaponPageRefusesALockedGunAndCarriesAnUnlockedOneIntoTheMatch()
	{
		// One next click moves to gun 1, which starts locked.
		Menu("Menupage ShowUpgradenow true", "Characterselection Gotoupgrade", "Upgradepage Nextbuttonclicked");
		Assert.True(On("Lockobj"));
		Tap("Upgradepage Playnow");
		Assert.True(Logged("[billing] unlock_all_guns not bought"));
		Assert.True(On("Upgradepage") && !On("Missionselectionpage"));
		// Two previous clicks from gun 1 stop at index 0.
		Tap("Upgradepage Prevbuttonclicked", "Upgradepage Prevbuttonclicked");
		Assert.Equal(0, Upgradepage.Gunindexvalue);
		// With all 35 guns owned, three next clicks select gun 3, and mission 1 then shows gun 3
		// and uses its damage value.
		PlayerPrefs.SetString(Upgradepage.Gunsunlocked, new string('1', 35));
		Tap("Upgradepage Nextbuttonclicked", "Upgradepage Nextbuttonclicked", "Upgradepage Nextbuttonclicked", "Upgradepage Playnow", "Missionselectionpage Challengeclicked 1");
		Run("wait 1");
		Assert.True(playercontroller.Obj.Allguns[3].activeSelf);
		Assert.Equal(playercontroller.Obj.WeaponDamagevalues[3], playercontroller.Obj.Assignweapondamagevalue);
	}

	[Fact]
	public void StoreBuysNothingUnpaidAndGoesBackWhereItWasOpened()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 300);
		Menu("Menupage Gotomultiplayer", "Characterselection ShowStorenow");
		Assert.True(On("Storepage") && Text("Availablecashtext") == "300");
		Run("click Storepage Buyitem 0");
		// The coin pack is not bought, so the refusal is logged and cash stays at 300.
		Assert.True(Logged("[billing] coins_25000 not bought") && Upgradepage.CheckCash() == 300);
		Tap("Storepage Backbtn");
		// Opened from character selection, the store returns there on back.
		Assert.True(!On("Storepage") && On("Characterselection"));
		Tap("Characterselection Gotoupgrade", "Upgradepage Playnow");
		Run("set NameInput InputField.text Ana", "click Photonmanager ConnectToPhoton", "wait 1");
		Tap("MultiplayerPage Storemultiplayer");
		// From multiplayer the store also shows blackobj, and back hides both and returns to the
		// multiplayer page.
		Assert.True(On("Storepage") && On("blackobj"));
		Tap("Storepage Backbtn");
		Assert.True(!On("Storepage") && !On("blackobj") && On("MultiplayerPage"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void OfferButtonsHideOnlyOnceTheirUnlockIsOwned()
	{
		Menu("Menupage ShowMissionsspage");
		// Unlock-all missions shows at 29 missions and hides at 30; the gun button hides at 30 of
		// 35 and the character one at 15 of 19.
		Assert.True(Offer("Unlockallchallenges", 1, 29, 1));
		Assert.False(Offer("Unlockallchallenges", 1, 30, 1));
		Tap("Missionselectionpage ShowUpgradepage");
		Assert.True(Offer("Upgradepage/Unlockallbutton", 29, 1, 1));
		Assert.False(Offer("Upgradepage/Unlockallbutton", 30, 1, 1));
		Tap("Upgradepage Playnow", "Missionselectionpage ShowMenunow", "Menupage ShowUpgradenow true");
		Assert.True(Offer("Characterselection/Unlockallbutton", 1, 1, 14));
		Assert.False(Offer("Characterselection/Unlockallbutton", 1, 1, 15));
		Tap("Characterselection ShowStorenow");
		// Noadsoffer hides once guns reach 31; Unlockalloffer stays up at 31 guns with 29 missions
		// or 30 with 30, and hides at 31 and 30.
		Assert.True(Offer("Noadsoffer", 30, 29, 1));
		Assert.False(Offer("Noadsoffer", 31, 29, 1));
		Assert.True(Offer("Unlockalloffer", 31, 29, 1));
		Assert.True(Offer("Unlockalloffer", 30, 30, 1));
		Assert.False(Offer("Unlockalloffer", 31, 30, 1));
	}

	/// <summary>
	/// Writes the unlock state with the first digits set, asks the button to recheck, and reports
	/// whether it shows; guns 29, for example, gives 29 ones then 6 zeros.
	/// </summary>
	static bool Offer(string button, int guns, int missions, int characters)
	{
		PlayerPrefs.SetString(Upgradepage.Gunsunlocked, new string('1', guns) + new string('0', 35 - guns));
		PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, missions);
		PlayerPrefs.SetString(Upgradepage.Charactersunlocked, new string('1', characters) + new string('0', 19 - characters));
		Run("click " + button + " Checkbuttonstatus");
		return On(button);
	}

	[Fact]
	public void GrenadesAndLaunchersAreBoughtOnlyWithEnoughCash()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 1400);
		Menu("Menupage ShowModeselectionpage", "Modeselectionpage Singmodesleected");
		Run("click Purchasegrenades OpenGreandepoupup", "click Purchasegrenades Purchasegrenadesnow 1", "click Purchasegrenades Purchasegrenadesnow 0", "click Purchasegrenades Purchasegrenadesnow 0");
		// Starting from 1400, the three grenade buys end at 15 grenades and 0 cash, shown on both
		// the popup and the weapon page.
		Assert.Equal(10 + 5, PlayerPrefs.GetInt(Upgradepage.Grenadesavailable));
		Assert.True(On("Granadepopup") && Text("Availablegrenadestext") == "15" && Text("Availabetext1") == "0");
		Assert.Equal("0", Text("Upgradepage/Availablecahtext"));
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 1000);
		// At 1000 cash, launcher option 1 buys nothing and leaves 1000, while option 0 gives 3
		// launchers and spends it all.
		Run("click Purchasegrenades OpenLauncherpoupup", "click Purchasegrenades PurchaseLaunchersnow 1");
		Assert.True(PlayerPrefs.GetInt(Upgradepage.Launchersavailable) == 0 && Text("Availabletext2") == "1000");
		Run("click Purchasegrenades PurchaseLaunchersnow 0");
		Assert.True(Text("Availablelaunchertext") == "3" && Text("Availabletext2") == "0");
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
