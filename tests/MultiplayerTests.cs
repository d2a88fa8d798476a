/*
 * Drives the multiplayer flow end to end through typed commands: the first-launch name prompt, the
 * offline retry, buying worlds on the room page, matches that fill with bots, rank and reward
 * payout, joining an existing room, master handover and fetched bot names. Two helpers share the
 * tap path from the main menu to the room page and on into world 1. Each test seeds PlayerPrefs,
 * network reachability, rooms or a local HTTP server before that path runs, because what the path
 * meets depends on them. Waits advance game time, so every assert depends on the wait before it.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using TacticalAI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests : Play
{
	/// <summary>Menu, multiplayer, characters, weapon page Play, and the name prompt when it shows.</summary>
	static void ToRoomPage(string name = "Mira")
	{
		Run("wait 25", "click Menupage Gotomultiplayer", "wait 1", "click Characterselection Gotoupgrade", "wait 1", "click Upgradepage Playnow", "wait 0.5");
		// The name prompt only shows for a player with no saved name; a relaunch with a saved name
		// goes straight to the room page. The name is typed and connect clicked only while
		// Init_obj is active.
		if (Find("Init_obj").activeInHierarchy) Run("set NameInput InputField.text " + name, "click Photonmanager ConnectToPhoton");
		Run("wait 1");
	}

	static void ToMatch(int world = 1)
	{
		// The match tests expect 2500 coins to remain after world 1 opens, so entering world 1
		// costs 500 of these 3000 in their arithmetic.
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 3000);
		ToRoomPage();
		Run("click MultiplayerPage WorldOpener " + world, "wait 4");
	}

	[Fact]
	public void FirstTimePlayerNamesThemselvesAndReachesTheRoomPage()
	{
		Run("wait 25", "click Menupage Gotomultiplayer", "wait 1", "click Characterselection Gotoupgrade", "wait 1", "click Upgradepage Playnow", "wait 0.5");
		Assert.True(Find("NameEntry").activeInHierarchy);
		// A two-letter name must leave the connect button disabled, while the four-letter name
		// below enables it.
		Run("set NameInput InputField.text Mi", "wait 0.1");
		Assert.False(Get<Button>("ConectButton").interactable);
		Run("set NameInput InputField.text Mira", "wait 0.1");
		Assert.True(Get<Button>("ConectButton").interactable);
		Run("click Photonmanager ConnectToPhoton", "wait 1");
		Assert.Equal("Mira", PlayerPrefs.GetString("MyplayerName"));
		Assert.Equal("false", PlayerPrefs.GetString("freshUser"));
		Assert.True(Find("MultiplayerPage").activeInHierarchy);
		Assert.False(Find("Init_obj").activeInHierarchy);
		Assert.Equal("0", Get<Text>("MultiplayerPage/Availablecahtext").text);
		Assert.False(Find("Loadingobj").activeInHierarchy);

		// Relaunching reuses the same prefs file, so the saved name and the freshUser flag must
		// carry over and skip the prompt.
		GameStart.Program.Boot();
		Run("wait 25", "click Menupage Gotomultiplayer", "wait 1", "click Characterselection Gotoupgrade", "wait 1", "click Upgradepage Playnow", "wait 1");
		Assert.False(Find("NameEntry").activeInHierarchy);
		Assert.True(Find("MultiplayerPage").activeInHierarchy);
		Assert.Equal("Mira", Photonmanager.PlayerName);
	}

	[Fact]
	public void WithoutNetworkItToastsAndRetriesEveryFiveSeconds()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		try
		{
			PlayerPrefs.SetString("freshUser", "false");
			PlayerPrefs.SetString("MyplayerName", "Mira");
			Run("wait 25", "click Menupage Gotomultiplayer", "wait 1", "click Characterselection Gotoupgrade", "wait 1", "click Upgradepage Playnow", "wait 0.5");
			Assert.Equal("Please switch on Wifi or Mobile data..!", Get<Text>("Toasttext").text);
			Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
			Run("wait 5");
			// One "No Internet" line at entry and one retry five seconds later make the count 2.
			Assert.Equal(2, UnityEngine.Debug.Lines.Count(l => l.Contains("No Internet")));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// Six seconds covers the next five-second retry, which now finds the network.
			Run("wait 6");
			Assert.True(Find("MultiplayerPage").activeInHierarchy);
		}
		finally
		{
			// Reachability is restored even when an assert fails, because later steps and tests
			// expect a network.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	[Fact]
	public void RoomPageBuysAnAffordableWorldAndOffersCoinsForAnother()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash, 3000);
		ToRoomPage();
		// World 3 costs more than the 3000 held. Nothing is deducted, and the 25000-coin pack is
		// offered but not bought.
		Run("click MultiplayerPage WorldOpener 3");
		Assert.Equal(3000, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.True(Logged("[toast] NO Coins") && Logged("[billing] coins_25000 not bought"));
		Run("click MultiplayerPage Storemultiplayer", "wait 0.5");
		Assert.True(Find("Storepage").activeInHierarchy && Find("blackobj").activeSelf);
		Run("click Storepage Backbtn", "wait 0.5");
		Assert.False(Find("blackobj").activeSelf);
		Run("click MultiplayerPage WorldOpener 2", "wait 0.3");
		// World 2 costs 2000 of the 3000 and sets a room reward of 5000.
		Assert.Equal(1000, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Assert.Equal(5000, Dallelix_RoomSelection.RoomReward);
		Run("wait 1.4");
		Assert.Equal("Multiplayer_scene", Loadinganim.Levelname);
		Assert.Equal("Multiplayer_scene", Engine.SceneName);
		// The chopper must start at the Level2 marker, which matches the world chosen.
		Assert.Equal(Find("Level2").transform.position, Find("Chopper").transform.position);
	}

	[Fact]
	public void MatchFillsWithBotsAndTheLastOneStandingWins()
	{
		ToMatch();
		Assert.Equal("Mira_", PhotonNetwork.room.Name.Substring(0, 5));
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.Equal("Alive : 1 / 5", Get<Text>("AllplayersCountTxt").text);
		Assert.True(Find("WaitingControls").activeInHierarchy);
		Assert.True(PhotonNetwork.room.IsOpen);
		Assert.Same(M_IngameHandler.mee.MyPlayer_Ref, playercontroller.Obj);
		Vector3 start = playercontroller.Obj.transform.position;
		// Dragging the waiting joystick forward for a second must move the player more than three
		// units along z before the match starts.
		Run("drag Waitjoystick 0 1", "wait 1", "release Waitjoystick");
		Assert.True(playercontroller.Obj.transform.position.z > start.z + 3);
		Run("wait 20");
		// After 20 seconds alone, four bots fill the five places, and the room closes to new
		// joiners.
		Assert.Equal(4, AIproperties.AICount);
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.Equal("Alive : 5 / 5", Get<Text>("AllplayersCountTxt").text);
		Assert.True(Find("Flycontrolset").activeInHierarchy);
		Assert.False(Find("WaitingControls").activeSelf);
		var bots = M_IngameHandler.mee.allAIs.ToList();
		// A 100-damage hit kills a bot. Killing three leaves the player and one bot, so the count
		// reads 2 / 5.
		for (int i = 0; i < 3; i++) bots[i].GetComponent<HitBox>().ApplyDamage(100, 0, Vector3.zero, false, false);
		Run("wait 0.1");
		Assert.Equal("Alive : 2 / 5", Get<Text>("AllplayersCountTxt").text);
		Assert.Equal("2", Get<Text>("Alivetext").text);
		// Unity's overloaded bool conversion makes a destroyed object test false.
		Assert.False(bots[0]);
		Assert.False(Find("Levelcomplete_multiplayerset").activeSelf);
		bots[3].GetComponent<HitBox>().ApplyDamage(100, 0, Vector3.zero, false, false);
		Run("wait 0.1");
		Assert.Equal("Rank #1", Get<Text>("RankTxt").text);
		Assert.True(Find("WinObject").activeSelf);
		Assert.Equal("1500+800", Get<Text>("M_Totalreward").text);
		// The reward parts shown in M_Totalreward are added to the 2500 left after entering world
		// 1.
		Assert.Equal(2500 + 1500 + 800, PlayerPrefs.GetInt(Upgradepage.Totalcash));
		Run("wait 1.5");
		// After the result screen, the client leaves the room and the multiplayer flag and bot
		// count reset.
		Assert.Null(PhotonNetwork.room);
		Assert.False(Menupage.IsMultiplayer);
		Assert.Equal(0, AIproperties.AICount);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void DyingInAMatchGivesTheRankAndTheKillPay()
	{
		ToMatch();
		Run("wait 20");
		M_IngameHandler.mee.allAIs[0].GetComponent<HitBox>().ApplyDamage(100, 0, Vector3.zero, false, false);
		Run("wait 0.1", "click Player DamagePlayer 100", "wait 0.1");
		Assert.True(playercontroller.Obj.IsDead);
		// One bot is dead, so four are alive when the player dies, and the rank is #4. The 200
		// reward follows the single kill.
		Assert.Equal("Rank #4", Get<Text>("RankTxt").text);
		Assert.True(Find("FailObject").activeSelf);
		Assert.Equal("200", Get<Text>("M_Totalreward").text);
		Assert.Equal(2500 + 200, PlayerPrefs.GetInt(Upgradepage.Totalcash));
	}

	[Fact]
	public void JoinsAnOpenRoomOfItsSizeAndFailuresGoBackToTheMenu()
	{
		// A room of the same size with one remote player already exists, so ToMatch must join it
		// rather than create one.
		var other = new Room { Name = "Ana_11", MaxPlayers = 5 };
		PhotonNetwork.rooms.Add(other);
		other.AddRemotePlayer("Ana");
		ToMatch();
		Assert.Same(other, PhotonNetwork.room);
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.Equal("Alive : 2 / 5", Get<Text>("AllplayersCountTxt").text);
		// Pressing P while this client is not master must not start the game.
		Run("key P", "wait 0.1");
		Assert.False(M_IngameHandler.GameStarted);
		other.AddRemotePlayer("Bo");
		Run("wait 0.1");
		Assert.Equal("Alive : 3 / 5", Get<Text>("AllplayersCountTxt").text);
		// When the room's first player leaves, master passes to this client and a leave toast is
		// logged.
		other.RemovePlayer(other.players[0]);
		Run("wait 0.1");
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.True(Logged("Toast: Ana Left"));
		Assert.Equal("Alive : 2 / 5", Get<Text>("AllplayersCountTxt").text);
		// A server timeout must show the network toast and return to the Menu scene.
		RoomManager.mee.OnConnectionFail(DisconnectCause.DisconnectByServerTimeout);
		Run("wait 0.1");
		Assert.Equal("Network Error..!", Get<Text>("Toasttext").text);
		Assert.Equal("Menu", Engine.SceneName);
	}

	[Fact]
	public void NewMasterTakesOverTheBots()
	{
		ToMatch();
		Run("wait 20");
		var ana = PhotonNetwork.room.AddRemotePlayer("Ana");
		PhotonNetwork.SetMasterClient(ana);
		var bot = M_IngameHandler.mee.allAIs[1];
		// While the remote master owns the room, the disabled bot has no owner. When that master
		// leaves, this client must take the bot over and re-enable its targeting.
		bot.GetComponent<AIproperties>().Disableallcomponents();
		Run("wait 0.1");
		Assert.Null(bot.GetComponent<PhotonView>().owner);
		PhotonNetwork.room.RemovePlayer(ana);
		Run("wait 0.1");
		Assert.Same(PhotonNetwork.player, bot.GetComponent<PhotonView>().owner);
		Assert.True(bot.GetComponent<TargetScript>().enabled);
		Run("click Photonmanager DisconnectFromPhoton", "wait 0.1");
		Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
		Assert.True(Logged("Player Disconnected ####"));
	}

	[Fact]
	public async Task BotNamesComeFromTheNamesServiceWhenItAnswersAnArray()
	{
		var listener = new HttpListener();
		// A random port in 20000–40000 lowers the chance of clashing with a port already in use.
		int port = new System.Random().Next(20000, 40000);
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		string reply = "[{\"name\":\"Ana\",\"surname\":\"X\"},{\"name\":\"Bo\",\"surname\":\"Y\"}]";
		var server = Task.Run(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				var ctx = listener.GetContext();
				// The first request gets a JSON array of names and the second an HTML page, so the
				// test can check that a non-array reply leaves the stored names alone.
				var body = Encoding.UTF8.GetBytes(i == 0 ? reply : "<html>busy</html>");
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		});
		// GAME_WWW_HOSTS maps the names service host to the local listener.
		Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", "uinames.com=http://127.0.0.1:" + port);
		try
		{
			ToMatch();
			// Polls for up to about two seconds of real time, stepping game time too, until the
			// fetched names are logged.
			for (int i = 0; i < 100 && !Logged("New Namess added"); i++) { await Task.Delay(20); Run("wait 0.02"); }
			Assert.Equal(new[] { "Ana", "Bo" }, Photonmanager.roboNamesForAI);
			Run("wait 20");
			Assert.All(M_IngameHandler.mee.allAIs, b => Assert.Contains(b.name, new[] { "Ana", "Bo" }));
			Photonmanager.mee.getSomeNames();
			// Waits for the server task to answer both requests, for five seconds at most, before
			// checking that the names are unchanged.
			await Task.WhenAny(server, Task.Delay(5000));
			for (int i = 0; i < 50; i++) { await Task.Delay(20); Run("wait 0.02"); }
			Assert.Equal(new[] { "Ana", "Bo" }, Photonmanager.roboNamesForAI);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", null);
			listener.Stop();
		}
	}
}
