/*
 * Tests menu and game scene scripts and two static helpers by driving a booted game with typed
 * commands and reading back objects, animator triggers, iTween components, LOD groups and drawn
 * gizmos. The menu tests start from a fresh boot. GameSceneScriptTests enters mission 1 in its
 * constructor, so each of its tests starts inside Multiplayer_scene. HelperFunctionTests does not
 * derive from Play and calls the helpers directly without booting.
 */
using System.Linq;
using ExitGames.Client.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSceneScriptTests : Play
{
	[Fact]
	public void FullScreenTurnsOnOneSecondAfterTheLoginSceneOnlyOnTheFirstLaunch()
	{
		Run("wait 0.5");
		Assert.Equal("Login_scene", Engine.SceneName);
		Assert.False(Screen.fullScreen);
		Run("wait 1");
		// Full screen turns on one second after the login scene, and the prefs record 1. The
		// relaunch below must find it already on and schedule no new call.
		Assert.True(Screen.fullScreen);
		Assert.Equal(1, PlayerPrefs.GetInt("EnableFullScreen"));

		GameStart.Program.Boot();
		Run("wait 0.5");
		Assert.Equal("Login_scene", Engine.SceneName);
		Assert.True(Screen.fullScreen);
		Assert.False(Get<FullScreenController>("FullScreen").IsInvoking("ShowFullScreen"));
	}

	[Fact]
	public void MenuLoadBlinksTheTapTextFiresTheCharacterTriggerAndSetsAllpages()
	{
		Run("wait 25");
		Assert.Equal("num3", Get<Animator>("MenuChar").lastTrigger);
		Assert.Same(Get<Allpages>("Allpages"), Allpages.mee);

		var text = Get<Text>("Taptext");
		int ticks = 0;
		while (!text.enabled && ticks++ < 60) Run("wait 0.02");
		while (text.enabled && ticks++ < 120) Run("wait 0.02");
		Run("wait 0.4");
		Assert.False(text.enabled);
		Run("wait 0.2");
		Assert.True(text.enabled);
		Run("wait 0.3");
		Assert.True(text.enabled);
		Run("wait 0.2");
		Assert.False(text.enabled);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PlayButtonPopsInFromZeroAfterItsDelayAndGetsItsScaleBackWhenCutOff()
	{
		Run("wait 25");
		var button = Find("Playbutton").transform;
		Run("click Menupage ShowMissionsspage", "wait 1.2", "click Missionselectionpage ShowMenunow", "wait 0.5");
		// Half a second after the menu returns, the play button is still at zero scale. By 1.8
		// seconds it has grown to full size.
		Assert.Equal(0f, button.localScale.x);
		Assert.Equal(0f, button.localScale.y);
		Run("wait 1.3");
		Assert.Equal(Vector3.one, button.localScale);

		Run("click Menupage ShowMissionsspage", "wait 1.2", "click Missionselectionpage ShowMenunow", "wait 0.5");
		Assert.Equal(0f, button.localScale.x);
		// Leaving the menu mid-animation must hide the button, restore its scale to one and remove
		// its iTween.
		Run("click Menupage ShowMissionsspage", "wait 1.2");
		Assert.False(button.gameObject.activeInHierarchy);
		Assert.Equal(Vector3.one, button.localScale);
		Assert.Empty(button.gameObject.GetComponents<iTween>());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void StoreButtonsPulseInTurnOnEachOpeningAndWrapAfterFive()
	{
		Run("wait 25");
		var buttons = Find("Storebuttons");
		Assert.True(buttons.activeSelf);
		// The buttons are active themselves but hidden by an inactive parent until the store
		// opens.
		Assert.False(buttons.GetActive());

		Run("click Menupage ShowUpgradenow true", "wait 1", "click Characterselection ShowStorenow", "wait 0.5");
		Assert.True(buttons.GetActive());
		for (int opening = 0; opening < 6; opening++)
		{
			if (opening > 0) Run("click Storepage Backbtn", "wait 0.5", "click Characterselection ShowStorenow", "wait 0.5");
			var pulsing = Enumerable.Range(0, 5).Where(i => Find("Storebutton" + i).GetComponent<iTween>() != null);
			// Exactly one button pulses per opening, advancing by one each time. The sixth opening
			// wraps back to button 0.
			Assert.Equal(new[] { opening % 5 }, pulsing);
		}
		Assert.Equal(0, Engine.ExceptionCount);
	}
}

public class GameSceneScriptTests : Play
{
	public GameSceneScriptTests()
	{
		Run("wait 25", "click Menupage ShowMissionsspage", "wait 1", "click Missionselectionpage Challengeclicked 1", "wait 2");
	}

	[Fact]
	public void PlayerStandsOnItsMarkerAndTheMarkersDrawTheirGizmos()
	{
		Assert.Equal("Multiplayer_scene", Engine.SceneName);
		Assert.Equal(Find("Playerposition").transform.position, playercontroller.Obj.transform.position);
		Assert.Contains("gizmo Sphere at (600.0, 1.0, 10.0) size 1 RGBA(0.00, 1.00, 0.00, 1.00)", Run("show Playerposition"));
		Assert.Contains("gizmo Sphere at (0.0, 0.0, 0.0) size 5 RGBA(1.00, 0.00, 0.00, 1.00)", Run("show Dropzone"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void LodToolsSwitchTheGroupsKeepTheLowModelsAndHandThemToTheTheme()
	{
		var status = Get<Lodstatus>("Lods");
		var groups = new[] { Get<LODGroup>("Lodgroup0"), Get<LODGroup>("Lodgroup1") };
		// Collecting twice must still list each of the two groups only once, and Getnow resets to
		// false after each collect.
		Run("set Lods Lodstatus.Getnow true", "wait 0.1", "set Lods Lodstatus.Getnow true", "wait 0.1");
		Assert.Equal(groups, status.Alllodobjs);
		Assert.False(status.Getnow);

		Run("set Lods Lodstatus.Disablenow true", "wait 0.1");
		Assert.All(groups, g => Assert.False(g.enabled));
		Run("set Lods Lodhandler.Enablelods true", "wait 0.1");
		Assert.All(groups, g => Assert.True(g.enabled));
		Run("set Lods Lodhandler.Disablelods true", "wait 0.1");
		Assert.All(groups, g => Assert.False(g.enabled));
		Run("set Lods Lodstatus.Enablenow true", "wait 0.1");
		Assert.All(groups, g => Assert.True(g.enabled));

		// Disabling objects keeps the low model of each house active and hides its high model.
		Run("set Lods Lodhandler.Disableobjects true", "wait 0.1");
		for (int i = 0; i < 2; i++)
		{
			Assert.False(Find("House" + i + "_High").activeSelf);
			Assert.True(Find("House" + i + "_Low").activeSelf);
		}

		Run("set Lods Lodstatus.Assignallobjectstoenabletheme true", "wait 0.1");
		// Handing the groups to the theme lists their objects and deactivates them.
		Assert.Equal(groups.Select(g => g.gameObject), Get<Enablethemeobjects>("Lods").Allthemeobjs);
		Assert.All(groups, g => Assert.False(g.gameObject.activeSelf));
		Assert.Equal(0, Engine.ExceptionCount);
	}
}

public class HelperFunctionTests
{
	[Fact]
	public void GizmoTypeDrawerDrawsEachShapeWithSizeAsEdgeOrDiameter()
	{
		Gizmos.Drawn.Clear();
		var at = new Vector3(1, 2, 3);
		foreach (var type in new[] { GizmoType.Cube, GizmoType.Sphere, GizmoType.WireCube, GizmoType.WireSphere })
			GizmoTypeDrawer.Draw(at, type, Color.green, 4);
		Assert.Equal(new[]
		{
			"Cube at (1.0, 2.0, 3.0) size (4.0, 4.0, 4.0) RGBA(0.00, 1.00, 0.00, 1.00)",
			"Sphere at (1.0, 2.0, 3.0) size 2 RGBA(0.00, 1.00, 0.00, 1.00)",
			"WireCube at (1.0, 2.0, 3.0) size (4.0, 4.0, 4.0) RGBA(0.00, 1.00, 0.00, 1.00)",
			"WireSphere at (1.0, 2.0, 3.0) size 2 RGBA(0.00, 1.00, 0.00, 1.00)",
		}, Gizmos.Drawn);
	}

	[Fact]
	public void WrapToClassPutsTheValueUnderTheKey()
	{
		Assert.Equal("{ \"a\": [1,2]}", Photonmanager.WrapToClass("[1,2]", "a"));
	}
}
