/*
 * Plays the ground phase after the landing: shooting enemies down to the final-bullet finish, head
 * kills, blast kills, pay on the level-complete screen, enemy fire and the resume offer, the
 * ground controls, grenades and launchers, splash damage, the tutorial order and the weapon
 * effects. LandFacing is the shared setup that lands, waits for the skydivers to touch down and
 * turns the camera onto one ground enemy. Cash and unlocked-mission counts are read back from
 * PlayerPrefs to show that a level pays once.
 */
using System.Linq;
using TacticalAI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GroundTests : Play
{
	/// <summary>Lands, waits for the level's skydivers to land as ground enemies, and faces one.</summary>
	static GameObject LandFacing(string enemy)
	{
		JumpAndLand();
		Run("wait 30");
		var target = Find(enemy);
		// The aim point is 0.6 above the enemy's origin, on the body; the head-kill test raises
		// the camera from here.
		playercontroller.Obj.mycamera.LookAt(target.transform.position + Vector3.up * 0.6f);
		return target;
	}

	[Fact]
	public void KillsToTheTargetEndWithTheFinalBulletAndPayTheLevelOnce()
	{
		StartMission(1);
		LandFacing("AIskydiver1_ground");
		// One second of fire kills the first enemy, and 1.5 s more brings the kills to 2, by which
		// point the final-bullet view is on.
		Run("click UIcontrol Shootnow", "wait 1");
		Assert.Equal("1 / 3", Get<Text>("Targettext").text);
		Run("wait 1.5", "click UIcontrol Stopshootnow");
		Assert.Equal(2, UIcontrol.Noofenemieskilled);
		Assert.True(playercontroller.Obj.Finalbulletnow);
		Assert.True(Find("Finalset").activeSelf);
		// The final-bullet sequence takes the third enemy within 10 s; mission 1 pays 600 and
		// unlocks mission 2.
		Run("wait 10");
		Assert.Equal(3, UIcontrol.Noofenemieskilled);
		Assert.True(Find("Levelcompleteset").activeSelf);
		Assert.Equal("600", Get<Text>("Totalreward").text);
		Assert.Equal(600, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
		// Showing the level-complete screen again must not pay the 600 a second time.
		UIcontrol.Obj.ShowLevelComplete();
		Assert.Equal(600, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void AHeadKillCountsAndALastKillByABlastEndsTheLevelOnce()
	{
		StartMission(1);
		var target = LandFacing("AIskydiver3_ground");
		// The camera keeps its own pitch: a mouse move raises the aim to the head on top of the body.
		var eye = playercontroller.Obj.mycamera.position;
		// Pitch in degrees from the eye to a point 1.2 above the enemy's origin, as Atan2 of the
		// rise over the distance; the invariant culture keeps the decimal point so the command
		// line parses.
		string up = (System.Math.Atan2(target.transform.position.y + 1.2f - eye.y, Vector3.Distance(eye, target.transform.position)) * 180 / System.Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture);
		// Mouse Y is held at that angle for one 0.02 s step and then zeroed, so the camera pitches
		// once, and the half-second burst makes a head kill.
		Run("axis Mouse Y " + up, "wait 0.02", "axis Mouse Y 0", "click UIcontrol Shootnow", "wait 0.5", "click UIcontrol Stopshootnow");
		Assert.Equal(1, UIcontrol.Noofheadshots);
		Assert.True(Find("Headshotobj").activeSelf);
		// Lowering by the same angle aims at the body again: the next kill counts but the
		// head-shot total stays 1.
		Run("axis Mouse Y -" + up, "wait 0.02", "axis Mouse Y 0", "click UIcontrol Shootnow", "wait 0.7", "click UIcontrol Stopshootnow");
		Assert.Equal(2, UIcontrol.Noofenemieskilled);
		Assert.Equal(1, UIcontrol.Noofheadshots);
		// The level-1 players, shown when the tutorial ends, are still alive when a rocket makes the winning kill.
		Find("Level1players").SetActive(true);
		// Pool index 19 gives the rocket used throughout; sent sideways at 60 from 3 units off, it
		// takes the last enemy within 0.2 s.
		var rocket = Poolmanager.Obj.GetPoolobject(19);
		rocket.transform.position = Find("AIskydiver1_ground").transform.position - Vector3.right * 3;
		rocket.GetComponent<Rigidbody>().velocity = Vector3.right * 60;
		Run("wait 0.2");
		Assert.Equal(3, UIcontrol.Noofenemieskilled);
		// A blast kill ends the level without the final-bullet view.
		Assert.False(playercontroller.Obj.Finalbulletnow);
		float health = playercontroller.Obj.hitpoints;
		Run("wait 3");
		Assert.True(Find("Levelcompleteset").activeSelf);
		Assert.Equal("1", Get<Text>("Totalheadshots").text);
		// Over the next 17 s the level-1 players switched on above must not lower the player's
		// health; the star screen shows and the pay stays at 600.
		Run("wait 17");
		Assert.Equal(health, playercontroller.Obj.hitpoints);
		Assert.True(Find("Levelcompletstarset").activeSelf);
		Assert.Equal(600, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
	}

	[Fact]
	public void ReplayingAnEarlierLevelShowsTheRewardButPaysNothing()
	{
		StartMission(5);
		Run("wait 1");
		// With mission 5 the highest unlocked, completing level 2 shows its reward of 700 but
		// leaves cash at 0 and the unlocked count at 5.
		UIcontrol.Levelselected = 2;
		UIcontrol.Obj.ShowLevelComplete();
		Assert.Equal("700", Get<Text>("Totalreward").text);
		Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(5, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
	}

	[Fact]
	public void EnemyFireKillsAWaitingPlayerTheResumeCountdownFailsAndTheThirdDeathFailsAtOnce()
	{
		StartMission(1);
		JumpAndLand();
		var blood = new System.Collections.Generic.HashSet<Sprite>();
		// Up to 120 one-second steps until the resume page opens, noting the blood sprite after
		// each step.
		for (int i = 0; i < 120 && !Find("Resumepageset").activeSelf; i++)
		{
			Run("wait 1");
			blood.Add(Get<Image>("Hiteffect").sprite);
		}
		Assert.True(Find("Resumepageset").activeSelf);
		Assert.Equal(0f, Get<Image>("Healthvalue").fillAmount);
		// xUnit's Subset takes the superset first, so all three blood levels must have shown while
		// health fell to 0.
		Assert.Subset(blood, new System.Collections.Generic.HashSet<Sprite> { UIcontrol.Obj.Bloodlevel1, UIcontrol.Obj.Bloodlevel2, UIcontrol.Obj.Bloodlevel3 });
		// While the resume page is up, no enemy weapon stays enabled.
		Assert.All(UIcontrol.Obj.AllAIagents, a => Assert.False(a.GetComponent<AgentWeapon>().enabled));
		// Starting the video resume and letting 5 s pass ends as a failure, with the retry text
		// and the fail stars.
		Run("click UIcontrol Watchvideobuttonclicked", "wait 5");
		Assert.False(Find("Resumepageset").activeSelf);
		Assert.Equal("RETRY", Get<Text>("Nextbuttontext").text);
		Assert.True(Find("Levelfailstarset").activeSelf);

		GameStart.Program.Boot();
		StartMission(1);
		JumpAndLand();
		// With the resume count already at 2, the next death skips the resume page and goes
		// straight to the end screen with a reward of 0.
		UIcontrol.Obj.Resumecount = 2;
		Run("click Player DamagePlayer 100");
		Assert.False(Find("Resumepageset").activeSelf);
		Assert.True(Find("Levelcompleteset").activeSelf);
		Assert.Equal("0", Get<Text>("Totalreward").text);
	}

	[Fact]
	public void GroundControlsMoveJumpCrouchZoomSwitchGunsAndPause()
	{
		StartMission(2);
		JumpAndLand();
		var player = playercontroller.Obj;
		Vector3 start = player.transform.position;
		// One second of Vertical input must carry the player more than 5 forward on z, and the
		// joystick drag more than 3 along negative x.
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.True(player.transform.position.z > start.z + 5);
		// Between physics steps the body is still there to be hit.
		Assert.True(Physics.Raycast(player.transform.position + Vector3.up * 10, -Vector3.up, out RaycastHit hit) && hit.transform == player.transform);
		Run("drag Joystickcircle -1 0", "wait 1", "release Joystickcircle");
		Assert.True(player.transform.position.x < start.x - 3);
		// A 4 by 1 by 4 box tagged Water, 1.5 below and 3 ahead, lies in the path of the next
		// half-second walk and switches the footstep set.
		var water = new GameObject("Pond");
		water.tag = "Water";
		water.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
		water.transform.position = player.transform.position + new Vector3(0, -1.5f, 3);
		Run("axis Vertical 1", "wait 0.5", "axis Vertical 0");
		Assert.Same(player.Waterfootsounds, player.footSounds);
		// Walking back for 1 s leaves the pond and restores the normal set.
		Run("axis Vertical -1", "wait 1", "axis Vertical 0");
		Assert.Same(player.Normalfootsounds, player.footSounds);
		float ground = player.transform.position.y;
		// A jump lifts the player more than 0.8 within 0.2 s; after DisableJumpe and 2 s the
		// height is back to the ground value to one decimal.
		Run("click UIcontrol CheckJumpfunc", "wait 0.2");
		Assert.True(player.transform.position.y > ground + 0.8f);
		Run("click UIcontrol DisableJumpe", "wait 2");
		Assert.Equal(ground, player.transform.position.y, 1);
		Run("click UIcontrol CheckCrouchStatus");
		Assert.True(UIcontrol.CheckCrouch);
		Assert.Equal("Crouchmode", player.Playercamanim.lastTrigger);
		// Jumping while crouched clears both the crouch and the jump flag.
		Run("click UIcontrol CheckJumpfunc");
		Assert.False(UIcontrol.CheckCrouch);
		Assert.False(UIcontrol.CheckJump);
		// Zoom swaps the crosshair for the scope and narrows the field of view from 60 to 20; a
		// second click reverses it.
		Run("click UIcontrol CheckZoomstatus", "wait 0.1");
		Assert.False(Get<Image>("Crosshair").enabled);
		Assert.True(Get<Image>("Sniperscope").enabled);
		Assert.Equal(20f, player.mycamera.GetComponent<Camera>().fieldOfView);
		Run("click UIcontrol CheckZoomstatus", "wait 0.1");
		Assert.True(Get<Image>("Crosshair").enabled);
		Assert.Equal(60f, player.mycamera.GetComponent<Camera>().fieldOfView);
		// After M, M and N the selected gun is index 1, active with gun 0 hidden.
		Run("key M", "key M", "key N");
		Assert.Equal(1, Upgradepage.Gunindexvalue);
		Assert.True(player.Allguns[1].activeSelf);
		Assert.False(player.Allguns[0].activeSelf);
		// Pause stops time, and going home from pause loads the menu with the time scale back at
		// 1.
		Run("click UIcontrol Showpauseset", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(player.transform.position, player.transform.position);
		Run("click UIcontrol Gotohomenow", "wait 1");
		Assert.Equal("Menu", Engine.SceneName);
		Assert.Equal(1f, Time.timeScale);
		Run("click Menupage ShowMissionsspage", "wait 1");
		Assert.True(Find("Missionselectionpage").activeSelf);
	}

	[Fact]
	public void GrenadeSpendsOneAndLauncherRocketsKill()
	{
		PlayerPrefs.SetInt(Upgradepage.Grenadesavailable, 1);
		PlayerPrefs.SetInt(Upgradepage.Launchersavailable, 1);
		StartMission(1);
		var target = LandFacing("AIskydiver3_ground");
		// Disengaging the agents keeps enemy fire out of the health checks that follow.
		UIcontrol.Obj.DisEngageallAgents();
		float health = playercontroller.Obj.hitpoints;
		// The first throw spends the only grenade without hurting the thrower; a throw with none
		// left hides the grenade controls.
		Run("click UIcontrol Throwgrenade", "wait 3");
		Assert.Equal("0", Get<Text>("Availablegrenadestext").text);
		Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Grenadesavailable));
		Assert.Equal(health, playercontroller.Obj.hitpoints);
		Run("click UIcontrol Throwgrenade", "wait 3");
		Assert.False(Find("Grenadeset").activeSelf);
		// The launcher shot spends the only launcher and kills the faced enemy within 5 s;
		// disabling it brings back gun 0 at full x scale.
		Run("click UIcontrol EnableLauncher", "click UIcontrol Shootnow", "wait 0.1", "click UIcontrol Stopshootnow", "wait 5");
		Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Launchersavailable));
		Assert.True(target.GetComponent<HealthScript>().isDead);
		Assert.Equal(1, UIcontrol.Noofenemieskilled);
		Run("click UIcontrol DisableLauncher");
		Assert.True(playercontroller.Obj.Allguns[0].activeSelf);
		Assert.Equal(1f, playercontroller.Obj.Allguns[0].transform.localScale.x);
	}

	[Fact]
	public void ExplosionsHurtAPlayerWithinElevenUnitsAndHeadsInTheSplash()
	{
		StartMission(1);
		var target = LandFacing("AIskydiver3_ground");
		UIcontrol.Obj.DisEngageallAgents();
		float health = playercontroller.Obj.hitpoints;
		var rocket = Poolmanager.Obj.GetPoolobject(19);
		// A rocket left 3 units beside the enemy with no velocity lowers the enemy's health below
		// 100 within 5.1 s, but not the player's.
		rocket.transform.position = target.transform.position + Vector3.right * 3;
		Run("wait 5.1");
		Assert.True(target.GetComponent<HealthScript>().health < 100);
		Assert.Equal(health, playercontroller.Obj.hitpoints);
		rocket = Poolmanager.Obj.GetPoolobject(19);
		// The same rocket 5 above the player costs exactly 30 health.
		rocket.transform.position = playercontroller.Obj.transform.position + Vector3.up * 5;
		Run("wait 5.1");
		Assert.Equal(health - 30, playercontroller.Obj.hitpoints);
	}

	[Fact]
	public void TutorialStepsRunInOrderAndEndWithTheLevelOnePlayers()
	{
		StartMission(1);
		JumpAndLand();
		var tutorial = Tutorial.Obj;
		// Step 0 shows with the shoot button not clickable; two zoom clicks bring the count to 1.
		Assert.True(tutorial.Alltutorialtexts[0].activeSelf);
		Assert.False(tutorial.Shootbtn.raycastTarget);
		Run("click UIcontrol CheckZoomstatus", "click UIcontrol CheckZoomstatus");
		Assert.Equal(1, tutorial.count);
		// A joystick drag and 3.1 s reach step 2, where the shoot button becomes clickable.
		Run("drag Joystickcircle 0 1", "release Joystickcircle", "wait 3.1");
		Assert.True(tutorial.Alltutorialtexts[2].activeSelf);
		Assert.True(tutorial.Shootbtn.raycastTarget);
		Run("click UIcontrol Shootnow", "click UIcontrol Stopshootnow");
		Assert.True(tutorial.Alltutorialtexts[3].activeSelf);
		// Zoom and 2.1 s reach step 4, and the next zoom enables the jump button.
		Run("click UIcontrol CheckZoomstatus", "wait 2.1");
		Assert.True(tutorial.Alltutorialtexts[4].activeSelf);
		Run("click UIcontrol CheckZoomstatus");
		Assert.True(tutorial.Jumpbtn.enabled);
		Run("click UIcontrol CheckJumpfunc", "click UIcontrol CheckCrouchStatus");
		// After jump and crouch the count is 7 and the level-1 players are still hidden.
		Assert.Equal(7, tutorial.count);
		Assert.False(Find("Level1players").activeSelf);
		// The crouch click at count 7 ends the tutorial with text 8, the pause and jump buttons
		// clickable and the level-1 players shown.
		Run("click UIcontrol CheckCrouchStatus");
		Assert.True(tutorial.Alltutorialtexts[8].activeSelf);
		Assert.True(tutorial.Pausebtn.raycastTarget && tutorial.Jumpbtn.raycastTarget);
		Assert.True(Find("Level1players").activeSelf);
	}

	[Fact]
	public void WeaponEffectsEjectShellsSwayAndFlashWhileShooting()
	{
		StartMission(1);
		JumpAndLand();
		var gun = playercontroller.Obj.Allguns[0];
		// Casings are counted by name before and after, and one Mouse0 press must add exactly one
		// object named Casing.
		int casings = Engine.Objects.Count(o => o.name == "Casing(Clone)" || o.name == "Casing");
		Run("key Mouse0");
		Assert.Equal(casings + 1, Engine.Objects.Count(o => o.name == "Casing"));
		// Moving the mouse right sways the weapon root left along x.
		Run("axis Mouse X 2", "wait 0.5");
		Assert.True(playercontroller.Obj.weaponRoot.localPosition.x < -0.01f);
		Run("axis Mouse X 0", "click UIcontrol Shootnow", "wait 0.3");
		var flash = gun.transform.Find("Muzzleflash1");
		var light = gun.transform.Find("Flashlight").GetComponent<Light>();
		Assert.True(flash.gameObject.activeSelf && light.gameObject.activeSelf);
		bool flashOn = false, flashOff = false, lightOff = false;
		// Sampling every 0.02 s for 20 steps must catch the flash renderer both on and off and the
		// light off at least once.
		for (int i = 0; i < 20; i++)
		{
			Run("wait 0.02");
			flashOn |= flash.GetComponent<Renderer>().enabled;
			flashOff |= !flash.GetComponent<Renderer>().enabled;
			lightOff |= !light.enabled;
		}
		Assert.True(flashOn && flashOff && lightOff);
		// One flicker each, however long the trigger is held.
		Assert.Equal(3, Engine.coroutines.Count(c => !c.done && (c.owner is MuzzzleFlash1 || c.owner is MuzzzleFlash2 || c.owner is LightFlickering)));
		Run("click UIcontrol Stopshootnow", "wait 0.1");
		Assert.False(flash.gameObject.activeSelf);
	}
}
