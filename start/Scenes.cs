// The start's scene builders: the objects each scene of the game needs, wired as the scene files
// would wire them, with blank placeholders for art and widgets and plain values for the data the
// scripts index. Nothing here is game logic: that is all in src/.
using System.Collections.Generic;
using System.Linq;
using TacticalAI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameStart.Build;

namespace GameStart
{
	/// <summary>
	/// Each builder starts a fresh object list with Begin and ends with Fill, which wires whatever
	/// the builder left unset.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Guns 35 and Characters 19 match the lengths of the unlock strings that
		/// Upgradepage.Initializedata writes: "1" plus 34 zeros, and "1" plus 18 zeros. Levels 30
		/// sizes the mission buttons and every per-level array. Rooms matches the three room prices
		/// and rewards.
		/// </summary>
		public const int Guns = 35, Characters = 19, Levels = 30, Rooms = 3;

		public static void Register()
		{
			Engine.RegisterScene("Loading", Loading);
			// The login scene holds a single FullScreenController; Fill wires its fields.
			Engine.RegisterScene("Login_scene", () => { Begin(); Obj("FullScreen").Add<FullScreenController>(); Fill(); });
			Engine.RegisterScene("Menu", Menu);
			Engine.RegisterScene("Multiplayer_scene", Game);
		}

		static void Loading()
		{
			Begin();
			var canvas = Ui("LoadingCanvas", null, true, typeof(Canvas));
			var loader = Obj("Loader").Add<SmoothSceneLoader>();
			loader.tempCanvas = canvas.GetComponent<Canvas>();
			loader.MInfo_txt = Text("MInfo_txt", canvas);
			loader.MInfo_Loader = Image("MInfo_Loader", canvas);
			// The bar starts empty, which Show prints as fill=0.00.
			loader.MInfo_Loader.fillAmount = 0f;

			// The boot objects that the loader activates one per slot; these live across scenes.
			var services = Obj("Services", null, false);
			services.Add<AdManager>();
			var inapp = services.Add<InAppController>();
			// The coin pack is the only consumable product.
			inapp.ConsumableProducts = new[] { "coins_25000" };
			// Order matters. Upgradepage.Loadinappnow buys index 1, which is unlock_all_guns here,
			// and Storepage.Buyitem reduces its index modulo these seven entries.
			inapp.NonConsumableProducts = new[] { "no_ads", "unlock_all_guns", "unlock_all_missions", "unlock_all", "unlock_all_guns_offer", "unlock_all_missions_offer", "unlock_all_characters" };
			services.Add<CallbacksController>();
			// The popup lives under the services object, so it persists and activates along with
			// it. It hides itself in Awake until Open is called.
			var popup = Ui("CoinsAddedPopUp", Ui("ServicesCanvas", services));
			popup.Add<CoinsAddedPopUp>().Coinstext = Text("Coinstext", popup);

			var photon = Obj("Photonmanager", null, false);
			var manager = photon.Add<Photonmanager>();
			var init = Ui("Init_obj", Ui("LoginCanvas", photon), false);
			var nameEntry = Ui("NameEntry", init);
			manager.NameInput = Ui("NameInput", nameEntry).Add<InputField>();
			manager.ConectButton = Ui("ConectButton", nameEntry).Add<Button>();
			// The name entry and the Connecting text, kept as one array of objects.
			manager.LoginObj = new[] { nameEntry, Text("Connecting", init, "Connecting...").gameObject };

			var common = Ui("CommonLoading", null, false);
			// CommonLoading's Awake hides both of these and keeps the object across scene loads.
			var loading = common.Add<CommonLoading>();
			loading.Loadingobj = Text("Loadingobj", common, "Loading...").gameObject;
			loading.Toastobj = Ui("Toastobj", common);
			loading.Toasttext = Text("Toasttext", loading.Toastobj);

			// Slots 0 to 2 hold the boot objects, and the other 999 stay null. The array is set,
			// so Fill leaves it alone.
			loader.allSceneObjects = new GameObject[1002];
			loader.allSceneObjects[0] = services;
			loader.allSceneObjects[1] = photon;
			loader.allSceneObjects[2] = common;
			Fill();
		}

		/// <summary>
		/// The Animator that each page's Setin and Setout triggers drive.
		/// </summary>
		static Animator Page(GameObject page) => page.Add<Animator>();

		static void Menu()
		{
			Begin();
			// The GraphicRaycaster and the EventSystem below let the buttons take clicks.
			var canvas = Ui("Canvas", null, true, typeof(Canvas), typeof(GraphicRaycaster));
			Obj("EventSystem").Add<EventSystem>();
			var bg = Image("Bg", canvas);
			// Upgradepage.Upgradeup shows this image and swaps its sprite.
			var bgimage = Image("Bgimage", canvas);

			var menuGo = Ui("Menupage", canvas);
			var menu = menuGo.Add<Menupage>();
			menu.Setanim = Page(menuGo);
			menu.Bganim = bg.gameObject.Add<Animator>();
			menu.Bgimage = bgimage;
			menu.Fadeobj = Ui("Fadeobj", canvas, false);
			var loadingset = Ui("Loadingset", canvas, false);
			var bar = loadingset.Add<Loadinganim>();
			bar._ProgressBarSlider = Image("Progressbar", loadingset);
			bar._Loadingnumbertext = Text("Loadingnumber", loadingset);
			menu.Loadingset = loadingset;
			Ui("Playbutton", menuGo, true, typeof(Button), typeof(Buttonanim));
			Text("Taptext", menuGo, "TAP TO PLAY").gameObject.Add<BlinkingText>();
			var menuChar = Obj("MenuChar", null, new Vector3(-1.52f, 0, 0));
			var charAnim = menuChar.Add<AnimCharacter>();
			charAnim.animator = menuChar.Add<Animator>();
			charAnim.index = 3;
			menu.MenuChar = menuChar;

			var missionsGo = Ui("Missionselectionpage", canvas);
			var missions = missionsGo.Add<Missionselectionpage>();
			missions.Setanim = Page(missionsGo);
			missions.Levelscontainer = Ui("Levelscontainer", missionsGo);
			// The lists run in parallel: Totallocks[i] and Totalunlocks[i] are the Lock and Unlock
			// children of Mission(i+1), so both lists get 30 entries.
			missions.Totallocks = new List<GameObject>();
			missions.Totalunlocks = new List<GameObject>();
			for (int i = 1; i <= Levels; i++)
			{
				var m = Ui("Mission" + i, missions.Levelscontainer, true, typeof(Button));
				missions.Totallocks.Add(Ui("Lock", m));
				missions.Totalunlocks.Add(Ui("Unlock", m));
			}
			// A Scrollbar component, though the field is named _scrollrectref.
			missions._scrollrectref = Ui("Scroll", missionsGo).Add<Scrollbar>();
			missions.Availablecash = Text("Availablecash", missionsGo);
			missions.Unlockallchallenges = Offer("Unlockallchallenges", missionsGo, Checkunlockbutton.Buttonstats.unlockallmissions);

			var modeGo = Ui("Modeselectionpage", canvas);
			modeGo.Add<Modeselectionpage>().Setanim = Page(modeGo);

			var charsGo = Ui("Characterselection", canvas);
			var chars = charsGo.Add<Characterselection>();
			chars.Setanim = Page(charsGo);
			// Every character starts inactive under an inactive root, 5 units below it.
			chars.Allcharacters = Obj("Allcharacters", null, false);
			chars.Characters = new List<GameObject>();
			for (int i = 0; i < Characters; i++) chars.Characters.Add(Obj("Character" + i, chars.Allcharacters, new Vector3(0, -5, 0), false));
			// Price is the index times 1500: Character0 costs 0 and Character5 costs 7500.
			chars.Charprices = Enumerable.Range(0, Characters).Select(i => i * 1500).ToArray();
			chars.Buytbutton = Ui("Buytbutton", charsGo, true, typeof(Button));
			chars._Pricetext = Text("_Pricetext", chars.Buytbutton);
			chars.Gunselectionpage = Ui("Gunselectionpage", charsGo, true, typeof(Button));
			chars.Nextbutton = Image("Nextbutton", charsGo);
			chars.Previousbutton = Image("Previousbutton", charsGo);
			chars.Unlockallbutton = Offer("Unlockallbutton", charsGo, Checkunlockbutton.Buttonstats.unlockallcharacters);
			chars.unlockpopup = Ui("unlockpopup", charsGo, false);
			chars.Charactercam = Obj("Charactercam", null, true, typeof(Camera));
			chars.Camparentobj = Obj("Camparentobj").transform;

			var upgradeGo = Ui("Upgradepage", canvas);
			var upgrade = upgradeGo.Add<Upgradepage>();
			upgrade.Setanim = Page(upgradeGo);
			// This offer has the same name as the character page's offer; only a path that runs
			// through Upgradepage picks this one.
			upgrade.Unlockallbutton = Offer("Unlockallbutton", upgradeGo, Checkunlockbutton.Buttonstats.unlockallweapons);
			upgrade.Lockobj = Ui("Lockobj", upgradeGo);
			Ui("Previousgunbutton", upgradeGo, true, typeof(Button));
			Ui("Nextgunbutton", upgradeGo, true, typeof(Button));
			var shop = Ui("Purchasegrenades", upgradeGo).Add<Purchasegrenades>();
			// The price and amount arrays have three entries each, in matching order.
			shop.Grenadesprices = new[] { 500, 900, 1600 };
			shop.Assigngrenades = new[] { 5, 10, 20 };
			shop.Launcherprices = new[] { 1000, 1800, 3000 };
			shop.AssignLauncher = new[] { 3, 6, 12 };
			shop.Granadepopup = Ui("Granadepopup", shop.gameObject);
			shop.Launcherpopup = Ui("Launcherpopup", shop.gameObject);
			// Menupage and Characterselection share the same upgrade page object.
			menu.UpgardeObj = chars.UpgardeObj = upgradeGo;
			menu.Characterobj = charsGo;

			var storeGo = Ui("Storepage", canvas);
			storeGo.Add<Storepage>().Setanim = Page(storeGo);
			var storeButtons = Ui("Storebuttons", storeGo);
			var tweener = storeButtons.Add<RandomStoreBtnsTweener>();
			// Five store buttons, which the tweener scales to 1.1 and back every half second,
			// ping-pong.
			tweener.obj = Enumerable.Range(0, 5).Select(i => Ui("Storebutton" + i, storeButtons, true, typeof(Button))).ToArray();
			tweener.scalVal = 1.1f;
			tweener.timeToScale = 0.5f;
			tweener.looptype = iTween.LoopType.pingPong;
			// These offers are kept in no field; only their Checkunlockbutton kind sets them
			// apart.
			Offer("Unlockalloffer", storeGo, Checkunlockbutton.Buttonstats.Unlockall);
			Offer("Noadsoffer", storeGo, Checkunlockbutton.Buttonstats.Noads);

			var settingsGo = Ui("Settingspage", canvas);
			settingsGo.Add<Settingspage>().Setanim = Page(settingsGo);

			// Starts inactive. Storepage.Backbtn hides blackobj when returning from the store to
			// this page.
			var roomsGo = Ui("MultiplayerPage", canvas, false);
			var rooms = roomsGo.Add<Dallelix_RoomSelection>();
			// Three entries each, one per room.
			rooms.Roomprices = new[] { 500, 2000, 5000 };
			rooms.REWARDCash = new[] { 1500, 5000, 12000 };
			rooms.blackobj = Ui("blackobj", roomsGo, false);

			var pages = Obj("Allpages").Add<Allpages>();
			pages.MenuPage = menuGo;
			pages.MultiplayerPage = roomsGo;
			pages.Missionselectionpage = missionsGo;
			Fill();
		}

		static GameObject Offer(string name, GameObject parent, Checkunlockbutton.Buttonstats kind)
		{
			var go = Ui(name, parent, true, typeof(Button));
			// The kind says which unlock the button stands for.
			go.Add<Checkunlockbutton>()._Currentbuttonstatus = kind;
			return go;
		}

		/// <summary>
		/// Levels sit in a row 20 apart, high in the air: Level1 at (-200, 400, 300), Level30 at
		/// (380, 400, 300).
		/// </summary>
		static Vector3 LevelPosition(int i) => new Vector3(-200f + 20f * i, 400f, 300f);

		/// <summary>A ground enemy: the agent's body and its head on top, both hit boxes.</summary>
		static GameObject Enemy(string name, GameObject parent, Vector3 position, bool active)
		{
			// A body box 2 high, centred on the position.
			var go = Box(name, parent, position, new Vector3(1, 2, 1), "HitBox");
			go.SetActive(active);
			var health = go.Add<HealthScript>();
			// Body and head share one HealthScript, so a hit on either lowers the same health.
			go.Add<HitBox>().myScript = health;
			// raycastfire counts a headshot by this collider name, NeckHead.
			var head = Box("NeckHead", go, position + new Vector3(0, 1.2f, 0), new Vector3(0.4f, 0.4f, 0.4f), "HitBox");
			var headBox = head.Add<HitBox>();
			headBox.myScript = health;
			// A head hit counts double.
			headBox.damageMultiplier = 2f;
			var ai = go.Add<AIproperties>();
			ai.Healthref = health;
			var weapon = go.Add<AgentWeapon>();
			weapon.range = 300f;
			weapon.rate = 0.5f;
			weapon.damage = 4;
			// The parts AIproperties switches off and on together; CommonPlayerScript.SetAiData
			// switches them back on for a bot.
			ai.Allcomponents = new Behaviour[] { go.Add<TargetScript>(), weapon };
			ai.Aianimator = go.Add<Animator>();
			return go;
		}

		static void Game()
		{
			Begin();
			// Read once, when the scene is built.
			bool multiplayer = Menupage.IsMultiplayer;
			// First, as the scene's script order has it: Levelshandler reads the chopper's place in Awake.
			var roomGo = Obj("RoomManager");
			roomGo.Add<PhotonView>();
			roomGo.Add<RoomManager>();
			var match = roomGo.Add<M_IngameHandler>();
			// The ground's top face is at height 0, since it is centred at -1 with height 2.
			Box("Ground", null, new Vector3(0, -1, 0), new Vector3(6000, 2, 6000), "Ground");
			var graphicsMap = Obj("GraphicsMap");
			Obj("MainEnvironment");
			// Hidden until Enableallgraphics.Showgraphicsnow activates it.
			var levelGraphics = Obj("Levelgraphics", graphicsMap, false);
			Obj("Graphicsloader").Add<Enableallgraphics>().Allgraphics = new[] { levelGraphics };

			// Templates the game copies: they stay inactive.
			var templates = Obj("Templates", null, false);
			var enemy = Enemy("Enemy", templates, Vector3.zero, true);
			var bot = Enemy("Bot", templates, Vector3.zero, true);
			// Each bot gets its own PhotonView, which the master claims in
			// CommonPlayerScript.SetAiData.
			bot.Add<CommonPlayerScript>()._photonview = bot.Add<PhotonView>();
			// raycastfire damages a skydiver through the AIplayerflycontroller on the hit's root.
			var skydiver = Box("AIskydiver", templates, Vector3.zero, new Vector3(1, 2, 1), "AIhitbox", 27);
			var ai = skydiver.Add<AIplayerflycontroller>();
			ai._AIplayeranim = skydiver.Add<Animator>();
			ai._Playerrigidbody = skydiver.Add<Rigidbody>();
			ai._Allbodyparts = new[] { ai._Playerrigidbody };
			ai.Leftpoint = Obj("Leftpoint", skydiver, new Vector3(-1, 0, 0));
			ai.Rightpoint = Obj("Rightpoint", skydiver, new Vector3(1, 0, 0));
			// The parachute hangs under a Pelvis child, 3 units up.
			ai.Parachuteobj = Obj("parachute", Obj("Pelvis", skydiver), new Vector3(0, 3, 0));
			ai.Parchutematobj = ai.Parachuteobj.Add<MeshRenderer>();
			ai.Allparachutemats = Assets<Material>("Parachutemat", 3);
			// On landing, CreateAIplayer copies the ground enemy template in the skydiver's place.
			skydiver.Add<CreateAIplayer>().Groundenemy = enemy;
			// Grenades and rockets are on the AI layer, which the skydivers do not take for ground.
			var grenade = Box("Grenade", templates, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), "Untagged", 27);
			grenade.Add<Rigidbody>();
			grenade.Add<ProjectileDestoy>();
			var rocket = Box("Rocket", templates, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), "Untagged", 27);
			rocket.Add<Rigidbody>().useGravity = false;
			// A rocket has no gravity and a longer delay than the grenade's default.
			rocket.Add<ProjectileDestoy>().delay = 5f;
			var casing = Box("Casing", templates, Vector3.zero, new Vector3(0.05f, 0.05f, 0.05f));

			var pool = Obj("Poolmanager").Add<Poolmanager>();
			// 21 slots, filled only at 0, 18, 19 and 20. Poolmanager makes no objects for the null
			// kinds.
			pool.Poolprefabs = new GameObject[21];
			pool.Poolprefabs[0] = Obj("Hiteffect", templates);
			pool.Poolprefabs[18] = grenade;
			pool.Poolprefabs[19] = rocket;
			pool.Poolprefabs[20] = Obj("Explosion", templates);
			pool.Lifetimes = new float[21];
			// A hit effect taken at time t goes back at t+0.5 s, and an explosion after 1.5 s.
			// Grenades and rockets have 0 and go back by their own means.
			pool.Lifetimes[0] = 0.5f;
			pool.Lifetimes[20] = 1.5f;

			// The screen.
			var canvas = Ui("Canvas", null, true, typeof(Canvas), typeof(GraphicRaycaster));
			Obj("EventSystem").Add<EventSystem>();
			var uiGo = Ui("UIcontrol", canvas);
			// UIcontrol's own PhotonView.
			uiGo.Add<PhotonView>();
			var ui = uiGo.Add<UIcontrol>();
			ui.Allcontrols = Ui("Allcontrols", canvas);
			ui.MainControls = Ui("MainControls", ui.Allcontrols);
			// Fly and shooting controls start hidden. M_IngameHandler.ForceStart hides
			// WaitingControls and calls ShowFlycontrolsnow.
			ui.Flycontrolset = Ui("Flycontrolset", ui.MainControls, false);
			ui.Jumpbutton = Ui("Jumpbutton", ui.Flycontrolset, true, typeof(Button));
			var flyStick = Joystick<Flycontroljoystick>("Flyjoystick", ui.Flycontrolset);
			ui.Shootingcontrolset = Ui("Shootingcontrolset", ui.MainControls, false);
			var groundStick = Joystick<Virtualjoystick>("Joystickcircle", ui.Shootingcontrolset);
			var shoot = Image("Shoot", ui.Shootingcontrolset);
			var zoom = Image("Zoom", ui.Shootingcontrolset);
			var crouch = Image("Crouch", ui.Shootingcontrolset);
			var jump = Image("Jump", ui.Shootingcontrolset);
			Image("Grenade", ui.Shootingcontrolset);
			ui.Launcherobj = Image("Launcher", ui.Shootingcontrolset).gameObject;
			ui.Weaponobj = Image("Weapon", ui.Shootingcontrolset).gameObject;
			ui.Availablegrenadestext = Text("Availablegrenadestext", ui.Shootingcontrolset);
			ui.Crosshair = Image("Crosshair", ui.Shootingcontrolset);
			// CameraControllesAssaults shows the scope while zoom is on.
			ui.Sniperscope = Image("Sniperscope", ui.Shootingcontrolset);
			ui.WaitingControls = Ui("WaitingControls", ui.Allcontrols, false);
			// The joystick of the waiting area. It is M_joyStick[0] and, in multiplayer, the
			// ground player's input.
			var waitStick = Joystick<Virtualjoystick>("Waitjoystick", ui.WaitingControls);
			Text("Waitingtext", ui.WaitingControls, "Waiting for players...");
			var pause = Image("Pause", ui.Allcontrols);
			ui.TargetObj = Ui("TargetObj", ui.Allcontrols);
			ui.Targettext = Text("Targettext", ui.TargetObj);
			ui.Alivetext = Text("Alivetext", ui.TargetObj);
			ui.Healthvalue = Image("Healthvalue", ui.Allcontrols);
			ui.Hiteffect = Image("Hiteffect", ui.Allcontrols, false);
			ui.Mapset = Ui("Map", ui.Allcontrols);
			var autodive = Text("Autodive", ui.Allcontrols);
			// Both fields hold the same pause object.
			ui.Pauseset = ui.pauseset = Ui("Pauseset", canvas, false);
			ui.Resumepageset = Ui("Resumepageset", canvas, false);
			ui.Resumefillimg = Image("Resumefillimg", ui.Resumepageset);
			ui.Levelcompleteset = Ui("Levelcompleteset", canvas, false);
			// These texts and sets get no field here. Fill gives each to an empty field of a
			// matching type with the same name.
			foreach (var n in new[] { "Totalkills", "Totalheadshots", "Totalreward", "Totalcoinstext", "Nextbuttontext" }) Text(n, ui.Levelcompleteset);
			foreach (var n in new[] { "Levelfailstarset", "Levelcompletstarset", "Unlockallgunsbtn", "Unlockalllevelsbtn" }) Ui(n, ui.Levelcompleteset);
			ui.Levelcomplete_multiplayerset = Ui("Levelcomplete_multiplayerset", canvas, false);
			foreach (var n in new[] { "M_Totalkills", "M_Totalheadshots", "M_Totalreward", "TotalCoinsTxt", "RankTxt" }) Text(n, ui.Levelcomplete_multiplayerset);
			ui.WinObject = Ui("WinObject", ui.Levelcomplete_multiplayerset, false);
			ui.FailObject = Ui("FailObject", ui.Levelcomplete_multiplayerset, false);
			ui.Loadingset = Ui("Loadingset", canvas, false);
			ui.Loadingtext = Text("Loadingtext", ui.Loadingset);
			ui.RandomLoadingtexts = new[] { "Loading the menu...", "Counting your coins...", "Packing the parachute..." };
			ui.Aliveenemieslesstext = Ui("Aliveenemieslesstext", canvas, false);
			ui.Headshotobj = Ui("Headshotobj", canvas, false);
			// Indexed by level minus one. Level 1 has health 60, reward 600 and 3 enemies; level
			// 30 has 350, 3500 and 3 + 29/5 = 8. Integer division gives 3 enemies on levels 1 to 5
			// and 4 on levels 6 to 10, which is how many skydivers CreateAIfromchopper drops.
			ui.LevelHealthvalues = Enumerable.Range(0, Levels).Select(i => 60 + 10 * i).ToArray();
			ui.LevelRewardvalues = Enumerable.Range(0, Levels).Select(i => 600 + 100 * i).ToArray();
			ui.LevelEnemycountvalues = Enumerable.Range(0, Levels).Select(i => 3 + i / 5).ToArray();
			// The target count equals the enemy count, but as a separate array.
			ui.LevelTargetValues = ui.LevelEnemycountvalues.ToArray();
			// One scope sprite per gun.
			ui.Allsniperscopes = Assets<Sprite>("Scope", Guns);
			ui.Othersoundclips = Assets<AudioClip>("Othersound", 7);

			var tutorialnewGo = Ui("Tutorialnew", canvas);
			var tutorialnew = tutorialnewGo.Add<Tutorialnew>();
			tutorialnew.Flycontrolset = Ui("Flytutorial", tutorialnewGo, false);
			tutorialnew.Shootcontrolset = Ui("Shoottutorial", tutorialnewGo);
			tutorialnew.Bgobj = Ui("Tutorialbg", tutorialnewGo, false);
			var tutorial = tutorialnew.Shootcontrolset.Add<Tutorial>();
			// Nine step texts, Step0 to Step8.
			tutorial.Alltutorialtexts = Enumerable.Range(0, 9).Select(i => Text("Step" + i, tutorialnew.Shootcontrolset, "Tutorial step " + i).gameObject).ToArray();
			tutorial.Pausebtn = pause;
			tutorial.Joystickbtn = groundStick.GetComponent<Image>();
			tutorial.Shootbtn = shoot;
			tutorial.Zoombtn = zoom;
			tutorial.Crouchbtn = crouch;
			tutorial.Jumpbtn = jump;
			// The first step waits for the joystick.
			tutorial.count = 1;

			// The level's ground enemies on level 1, shown when the tutorial ends.
			var level1 = Obj("Level1players", null, false);
			ui.AllAIagents = new List<AIproperties>();
			// Level 1's two enemies: LevelPosition(0) is (-200, 400, 300), so they stand at (-210,
			// 1, 240) and (-185, 1, 240). At height 1 their 2-high boxes rest on the ground.
			for (int i = 0; i < 2; i++) ui.AllAIagents.Add(Enemy("Level1enemy" + i, level1, LevelPosition(0) + new Vector3(25 * i - 10, 1f - 400f, -60), true).GetComponent<AIproperties>());

			// The helicopter, shown when the flight begins, with the skydiving player and cameras.
			var chopper = Obj("Chopper", null, false);
			// Turned 180 degrees, so CreateAIfromchopper, which moves along forward, flies it
			// toward -z.
			chopper.transform.rotation = Quaternion.Euler(0, 180, 0);
			chopper.Add<CreateAIfromchopper>().AIskydiver = skydiver;
			var flyGo = Box("Flyplayer", chopper, Vector3.zero, new Vector3(1, 2, 1));
			// The player hangs 2 units below the chopper.
			flyGo.transform.localPosition = new Vector3(0, -2, 0);
			var fly = flyGo.Add<Playerflycontroller>();
			fly.Playeranim = flyGo.Add<Animator>();
			fly.Playerrigidbody = flyGo.Add<Rigidbody>();
			fly.MPlayerRenderer = Obj("Body", flyGo).Add<SkinnedMeshRenderer>();
			fly.MPlayerImages = Assets<Texture>("Dress", Characters);
			fly.prachuteobj = Obj("Parachute", flyGo, new Vector3(0, 3, 0));
			// A zero scale keeps the parachute out of sight until it is scaled up.
			fly.prachuteobj.transform.localScale = Vector3.zero;
			fly.Parachuterenderobj = Obj("Canopy", fly.prachuteobj).Add<MeshRenderer>();
			fly.Allparachutemats = Assets<Material>("Parachutemat", 3);
			fly.Camfollowobj = Obj("Camfollow", flyGo, new Vector3(0, 3, -8));
			fly.Targetobj = Obj("Targetobj", flyGo);
			fly.Windobj = Obj("Windobj", flyGo);
			fly.Clips = Assets<AudioClip>("Flysound", 2);
			fly.Jumpsounds = Assets<AudioClip>("Jumpsound", 2);
			fly._Joystick = flyStick;
			fly._Autodivetext = autodive;
			fly.Chopper = chopper;
			// Three cameras ride with the chopper: an orbiting one behind, a follow camera on
			// Camfollow, and the map camera.
			var flycam = Obj("Flycamera", chopper, new Vector3(0, 0, -10));
			flycam.Add<Camera>();
			fly.Cameraanimator = flycam.Add<Animator>();
			fly.Camerobj = flycam;
			var orbit = flycam.Add<MouseOrbitImproved>();
			orbit.target = flyGo.transform;
			orbit._PlayerObject = flyGo;
			orbit._Playerrigidbody = fly.Playerrigidbody;
			orbit._Playerflycontroller = fly;
			var followcam = Obj("Followcamera", chopper, new Vector3(0, 3, -8));
			followcam.Add<Camera>();
			var follow = followcam.Add<Followplayercharacter>();
			follow.Followobj = fly.Camfollowobj;
			follow.Lookobj = flyGo;
			follow.Playerrigidbody = fly.Playerrigidbody;
			follow._playerflycontroller = fly;
			fly.Mapcamera = Obj("Mapcamera", chopper, true, typeof(Camera));

			// The ground player, shown on landing.
			var playerGo = Obj("Player", null, new Vector3(0, 1, 0));
			var view = playerGo.Add<PhotonView>();
			var controller = playerGo.Add<CharacterController>();
			var player = playerGo.Add<playercontroller>();
			player.jumpHeight = 8f;
			player.TargeScript_obj = playerGo.Add<TargetScript>();
			player.MyPlayerRenderer = Obj("Body", playerGo).Add<SkinnedMeshRenderer>();
			player.PlayerImages = Assets<Texture>("Dress", Characters);
			// The eye sits 0.6 above the player's origin.
			var cam = Obj("PlayerCamera", playerGo, new Vector3(0, 0.6f, 0));
			var camera = cam.Add<Camera>();
			player.mycamera = cam.transform;
			// One Animator serves both camera animation fields.
			player.Playercamanim = player.Cameranim = cam.Add<Animator>();
			var look = cam.Add<CameraControllesAssaults>();
			look._Camera = camera;
			var fire = cam.Add<raycastfire>();
			var weaponRoot = Obj("WeaponRoot", cam);
			var rootAnim = weaponRoot.Add<Animator>();
			weaponRoot.Add<WeaponSway>();
			player.weaponRoot = weaponRoot.transform;
			player.Allguns = new List<GameObject>();
			// 35 inactive guns under the weapon root. Gun 15 is Launchergun, with its script on
			// its Model child. Others carry the script on the gun: even indices
			// GenericShooter_Assault, odd genericShooter. Gun3, for example, gets genericShooter
			// with Animtype 3.
			for (int i = 0; i < Guns; i++)
			{
				var gun = Obj(i == 15 ? "Launchergun" : "Gun" + i, weaponRoot, false);
				var model = Obj("Model", gun);
				var shooter = i == 15 ? model.Add<GenericShooter_Assault>() : i % 2 == 0 ? gun.Add<GenericShooter_Assault>() : gun.Add<genericShooter>();
				shooter.Weaponrootanim = rootAnim;
				shooter.Animtype = i;
				player.Allguns.Add(gun);
			}
			// Child 0 is the launcher's Model, since Barrel is added after it.
			var launcher = player.Allguns[15].transform.GetChild(0).gameObject.Add<Projectile>();
			launcher.barrelEnd = Obj("Barrel", player.Allguns[15], new Vector3(0, 0, 0.9f)).transform;
			launcher.Force = 3000f;
			// raycastfire fires this Projectile when the launcher is out.
			fire.Launcher = launcher;
			// Only gun 0 gets a shell ejector, muzzle flashes and a flash light.
			var gun0 = player.Allguns[0];
			var shell = Obj("Shell", gun0).Add<ShellEject>();
			shell.bulletCasing = casing.Add<Rigidbody>();
			var flash1 = Obj("Muzzleflash1", gun0, new Vector3(0, 0, 0.8f));
			flash1.Add<MeshRenderer>();
			flash1.Add<MuzzzleFlash1>();
			var flash2 = Obj("Muzzleflash2", gun0, new Vector3(0, 0, 0.8f));
			flash2.Add<MeshRenderer>();
			flash2.Add<MuzzzleFlash2>();
			var light = Obj("Flashlight", gun0, new Vector3(0, 0, 0.8f), false);
			light.Add<Light>();
			var flicker = light.Add<LightFlickering>();
			flicker.minWaitTime = 0.05f;
			flicker.maxWaitTime = 0.1f;
			// raycastfire turns all three on while shooting, the light included.
			fire.Muzzleflashes = new[] { flash1, flash2, light };
			// Damage is 20 plus 2 per index: gun 0 deals 20, gun 34 deals 88.
			player.WeaponDamagevalues = Enumerable.Range(0, Guns).Select(i => 20 + 2 * i).ToArray();
			player.Grenadeset = Obj("Grenadeset", cam, false);
			var thrower = Obj("Grenadescriptref", cam, false);
			var throwGrenade = thrower.Add<ThrowGrenade>();
			throwGrenade.startPoint = Obj("Throwpoint", cam, new Vector3(0, 0, 1)).transform;
			// A negative x turn tilts the throw 30 degrees upward.
			throwGrenade.startPoint.localRotation = Quaternion.Euler(-30, 0, 0);
			player.Grenadescriptref = thrower;
			player.Grenadeclips = Assets<AudioClip>("Grenadesound", 2);
			player.Hurtsounds = Assets<AudioClip>("Hurtsound", 2);
			player.Jumpsounds = Assets<AudioClip>("Jumpsound", 1);
			// Both fields share one array of steps.
			player.footSounds = player.Normalfootsounds = Assets<AudioClip>("Footstep", 2);
			player.Waterfootsounds = Assets<AudioClip>("Waterstep", 2);
			player.TPS_Char = Obj("TPS_Char", playerGo);
			var body = player.TPS_Char.Add<BlockController>();
			// The third-person body shares the player's PhotonView, whose isMine BlockController
			// checks in Awake.
			body.PV = view;
			body.MAnimator = player.TPS_Char.Add<Animator>();
			player.Mapset = Obj("Mapicon", playerGo);
			player.Mapset.Add<SpriteRenderer>();
			Obj("Arrow", player.Mapset).Add<SpriteRenderer>();
			player.MapCamera = Obj("MapCamera", playerGo, true, typeof(Camera));
			// In a campaign the field stays null. Fill's leaveEmpty list keeps it so rather than
			// giving it a joystick.
			player._Joystickinput = multiplayer ? waitStick : null;
			fly._playercontroller = player;

			// The final shot: a bullet followed by its own camera.
			player.Finalset = Obj("Finalset", cam, false);
			var bulletGo = Box("Finalbullet", player.Finalset, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f));
			bulletGo.transform.localPosition = Vector3.zero;
			// A trigger, so the bullet passes through colliders.
			bulletGo.GetComponent<BoxCollider>().isTrigger = true;
			var bullet = bulletGo.Add<Finalbullet>();
			bullet.Bulletobj = bulletGo.Add<Rigidbody>();
			bullet.Bulletobj.useGravity = false;
			bullet.Maincamera = camera;
			bullet.Weaponcamera = Obj("WeaponCamera", cam).Add<Camera>();
			bullet.Followcamera = Obj("Bulletcamera", player.Finalset, new Vector3(1, 0.3f, -1.5f)).Add<Camera>();
			bullet.Bullettransform = Obj("Bulletmesh", bulletGo).transform;
			bullet.Allanimators = new[] { rootAnim };
			bullet.Clips = Assets<AudioClip>("Bulletsound", 2);
			// One final-shot weapon per gun, Finalweapon0 to Finalweapon34, all inactive.
			bullet.Allweapons = Many("Finalweapon", bulletGo, Guns, false);
			// The waiting area, out of the bots' range.
			Obj("Playerposition", null, new Vector3(600, 1, 10)).Add<Setplayerposition>();

			var levels = Obj("Levelshandler").Add<Levelshandler>();
			// Level1 to Level30, along the row that LevelPosition gives.
			levels.Alllevels = Enumerable.Range(0, Levels).Select(i => Obj("Level" + (i + 1), null, LevelPosition(i))).ToList();
			levels.Level1players = level1;
			levels.Chopperobj = chopper;
			levels.MainPlayerChar = playerGo;
			ui.ChoperObj = chopper;

			match.MyPlayer_Ref = player;
			match.Player_Mobj = playerGo;
			match.M_joyStick = new[] { waitStick, groundStick };
			match.AllplayersCountTxt = Text("AllplayersCountTxt", ui.Allcontrols);
			match.Botprefab = bot;
			// The master starts the match by itself 20 s after joining.
			match.Waitingtime = 20f;
			// Four points at (-200, 1, 150), (-200, 1, 175), (-200, 1, 200) and (-200, 1, 225).
			// ForceStart picks point i % 4, so a fifth bot shares point 0.
			match.Botpoints = Enumerable.Range(0, 4).Select(i => Obj("Botpoint" + i, null, LevelPosition(0) + new Vector3(0, 1f - 400f, 25 * i - 150)).transform).ToArray();

			// Editor tools: a small tree of LOD groups and the theme list.
			var lods = Obj("Lods");
			for (int i = 0; i < 2; i++)
			{
				var g = Obj("Lodgroup" + i, lods);
				g.Add<LODGroup>();
				Obj("House" + i + "_High", g);
				Obj("House" + i + "_Low", g);
			}
			// Two LOD groups, each with a High and a Low child.
			lods.Add<Lodhandler>();
			lods.Add<Lodstatus>();
			lods.Add<Enablethemeobjects>();
			// Show prints the gizmo this object draws.
			Obj("Dropzone").Add<Gizmoscolor>().Gizmoscolornew = new Color(1, 0, 0);
			// Each entry is the declaring class and the field; these stay unset.
			Fill("Virtualjoystick.M_BlockController", "playercontroller._Joystickinput", "ProjectileDestoy.explosionEffect", "ProjectileDestoy.rocket", "ProjectileDestoy.Explosionobj");
		}

		static T Joystick<T>(string name, GameObject parent) where T : Component
		{
			var go = Image(name, parent).gameObject;
			((RectTransform)go.transform).sizeDelta = new Vector2(200, 200);
			var stick = go.Add<T>();
			// T must declare a public field named Joystickimage, or GetField returns null and
			// SetValue throws. The knob image fills that field.
			typeof(T).GetField("Joystickimage").SetValue(stick, Image("Knob", go));
			return stick;
		}
	}
}
