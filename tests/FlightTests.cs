/*
 * Drives the opening of missions 1 and 2: the countdown in the helicopter, the jump, free fall
 * with the cameras following and steering, the parachute, the landing that hands control to the
 * ground player, and the AI skydivers who either land as ground enemies or die in the air. Each
 * test starts a mission through the Play base and moves game time on with Run commands before
 * checking scene objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : Play
{
	[Fact]
	public void HelicopterCountdownJumpFallParachuteAndLanding()
	{
		StartMission(1);
		Assert.Equal(new Vector3(-200, 400, 300), Find("Chopper").transform.position);
		Run("wait 2");
		var fly = Playerflycontroller.Obj;
		Assert.True(Find("Flycontrolset").activeInHierarchy);
		Assert.True(Find("Flytutorial").activeInHierarchy);
		// The autodive counter starts at 15, and waiting 17.5 s more makes the jump happen without
		// any input.
		Assert.Equal("15", Get<Text>("Autodive").text);
		Run("wait 17.5");
		Assert.True(fly.IsJumped);
		Assert.Null(fly.transform.parent);
		Assert.False(Find("Flytutorial").activeInHierarchy);
		float before = fly.transform.position.y;
		// Level graphics stay off through the jump and are on within 5 s of free fall, by which
		// time both cameras are within 30 units of the player.
		Assert.False(Find("Levelgraphics").activeSelf);
		Run("wait 5");
		Assert.True(fly.transform.position.y < 300 && fly.transform.position.y < before - 50);
		Assert.True(Find("Levelgraphics").activeSelf);
		Assert.True(Vector3.Distance(Find("Flycamera").transform.position, fly.transform.position) < 30);
		Assert.True(Vector3.Distance(Find("Followcamera").transform.position, fly.transform.position) < 30);
		// Space opens the parachute: the flight count becomes 1 and the canopy is at double scale.
		Run("key space");
		Assert.Equal(1, fly.Flycount);
		Assert.Equal(Vector3.one * 2, fly.prachuteobj.transform.localScale);
		Run("wait 40");
		// Landing swaps the flying player for the ground player, which is wired to the second
		// joystick of the in-game handler.
		Assert.False(fly.gameObject.activeSelf);
		Assert.True(playercontroller.Obj.gameObject.activeSelf);
		Assert.True(Find("Shootingcontrolset").activeInHierarchy);
		Assert.Same(M_IngameHandler.mee.M_joyStick[1], playercontroller.Obj._Joystickinput);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void TheHelicopterPassingTheDropZoneJumpsThePlayerOnce()
	{
		StartMission(1);
		// At speed 400 the helicopter reaches the drop zone quickly; the loop then waits in 0.02 s
		// steps, up to 400 of them, for the jump.
		Run("wait 2", "set Chopper CreateAIfromchopper.Speed 400");
		var fly = Playerflycontroller.Obj;
		for (int i = 0; i < 400 && !fly.IsJumped; i++) Run("wait 0.02");
		Assert.True(Find("Chopper").transform.position.z < -800);
		// The jump leaves a forward speed of 6 on z, to one decimal.
		Assert.Equal(6f, fly.Playerrigidbody.velocity.z, 1);
	}

	[Fact]
	public void SteeringMovesTheLandingPlace()
	{
		StartMission(1);
		// The first run lands without steering to record a reference spot, and Boot resets the
		// game before the steered run.
		Run("wait 4", "click UIcontrol Jumpfromchopper", "wait 40");
		Vector3 straight = playercontroller.Obj.transform.position;
		GameStart.Program.Boot();
		StartMission(1);
		Run("wait 4", "click UIcontrol Jumpfromchopper", "wait 2", "drag Flyjoystick 1 0", "wait 3");
		Assert.True(Playerflycontroller.Obj.Playeranim.GetBool("Rightlean"));
		// Steering first with the joystick and then with the Horizontal axis must move the landing
		// spot more than 20 units from the reference.
		Run("release Flyjoystick", "axis Horizontal -1", "wait 2", "axis Horizontal 0", "wait 35");
		Assert.True(Find("Player").activeSelf);
		Assert.True(Vector3.Distance(straight, playercontroller.Obj.transform.position) > 20);
	}

	[Fact]
	public void ASwipeInFreeFallTurnsTheHeading()
	{
		StartMission(2);
		Run("wait 22");
		var fly = Find("Flyplayer").transform;
		float heading = fly.eulerAngles.y;
		// A 300-pixel sideways swipe 22 s into mission 2 must change the free-fall heading.
		Run("swipe 300 0", "wait 0.1");
		Assert.NotEqual(heading, fly.eulerAngles.y, 0);
		// A second finger resting on the screen adds nothing to the turn.
		var orbit = Get<MouseOrbitImproved>("Flycamera");
		float x = orbit.x;
		Run("swipe 30 0");
		float alone = orbit.x - x;
		Input.touchList.Add(new Touch { fingerId = 3, position = new Vector2(100, 100), phase = TouchPhase.Stationary });
		Run("swipe 30 0");
		// The turn from the second swipe, with the stationary touch present, must equal the first
		// one to two decimals.
		Assert.Equal(alone, orbit.x - x - alone, 2);
	}

	[Fact]
	public void SkydiversFallOpenParachutesAndLandAsGroundEnemies()
	{
		StartMission(1);
		Run("wait 4");
		var ai = Get<AIplayerflycontroller>("AIskydiver1");
		// Early in the fall the skydiver is either flying or leaning down.
		Assert.Contains(ai._Playeranimatestate, new[] { AIplayerflycontroller.AIanimstate.Fly, AIplayerflycontroller.AIanimstate.Downlean });
		Run("wait 17");
		// By 21 s its parachute is open and it is below 100.
		Assert.Equal(AIplayerflycontroller.AIanimstate.Parachute, ai._Playeranimatestate);
		Assert.True(ai.transform.position.y < 100);
		Run("wait 15");
		// The flying skydiver is destroyed on landing, so the Unity object test is false, and a
		// ground enemy with the _ground suffix is registered and searching.
		Assert.False(ai);
		var enemy = Find("AIskydiver1_ground");
		Assert.Contains(enemy.GetComponent<AIproperties>(), UIcontrol.Obj.AllAIagents);
		Assert.True(enemy.GetComponent<AIproperties>().Issearching);
	}

	[Fact]
	public void SkydiverGivenDamageInTwoHitsDiesOnTheSecond()
	{
		StartMission(1);
		Run("wait 4");
		var ai = Get<AIplayerflycontroller>("AIskydiver1");
		ai.CheckHealth(30);
		Assert.False(ai.IsDead);
		ai.CheckHealth(30);
		Assert.True(ai.IsDead);
		// A third hit on a dead skydiver must not count another kill: the target text stays 1 / 3
		// with 2 alive.
		ai.CheckHealth(30);
		Assert.Equal(1, UIcontrol.Noofenemieskilled);
		Assert.Equal("1 / 3", Get<Text>("Targettext").text);
		Assert.Equal("2", Get<Text>("Alivetext").text);
	}

	[Fact]
	public void RocketsKillingEverySkydiverInTheAirEndTheLevelWithOneExplosionEach()
	{
		StartMission(2);
		Run("wait 16");
		foreach (var name in new[] { "AIskydiver1", "AIskydiver2", "AIskydiver3" })
		{
			var rocket = Poolmanager.Obj.GetPoolobject(19);
			// Each rocket starts 2 units under a skydiver moving up at 60; exactly one Explosion
			// object per kill must be under the pool afterwards.
			rocket.transform.position = Find(name).transform.position - Vector3.up * 2;
			rocket.GetComponent<Rigidbody>().velocity = Vector3.up * 60;
			Run("wait 0.2");
		}
		Assert.Equal(3, System.Linq.Enumerable.Count(Poolmanager.Obj.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Explosion")));
		Assert.Equal("3 / 3", Text("Targettext"));
		Run("wait 3.5");
		Assert.True(On("Levelcompleteset"));
		Assert.Equal("3", Text("Totalkills"));
		// Completing mission 2 pays 700 and unlocks mission 3.
		Assert.Equal(700, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
	}
}
