using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match state of the game scene. In multiplayer the scene joins a room when it starts; the master
/// fills the empty seats with bots and starts the match.
/// </summary>
public class M_IngameHandler : MonoBehaviour
{
	public static M_IngameHandler mee;
	/// <summary>
	/// Index into Levelshandler.Alllevels of the chopper's start, read in Levelshandler's Awake.
	/// </summary>
	public static int ChopperPos;
	public static bool GameStarted;

	public PhotonView _photonview;
	public Text AllplayersCountTxt;
	public List<GameObject> allAIs;
	public playercontroller MyPlayer_Ref;
	/// <summary>
	/// 0 the joystick of the waiting area, 1 the ground joystick after landing.
	/// </summary>
	public Virtualjoystick[] M_joyStick;
	public GameObject Player_Mobj;
	public GameObject Botprefab;
	public Transform[] Botpoints;
	/// <summary>
	/// Seconds the master waits for players after joining before the match starts by itself.
	/// </summary>
	public float Waitingtime;

	void Awake()
	{
		mee = this;
		// Rooms are numbered from 1; each room starts the chopper over its own world.
		ChopperPos = Dallelix_RoomSelection.Mworld - 1;
	}

	void Start()
	{
		if (Menupage.IsMultiplayer)
		{
			Photonmanager.mee.getSomeNames();
			// RoomManager.mee is set in RoomManager's Start.
			Invoke("Joinroomnow", 0.1f);
		}
	}

	void Joinroomnow()
	{
		RoomManager.mee.JoinRoom();
	}

	public void Start_Joined()
	{
		Debug.Log("Joined " + PhotonNetwork.room.Name + " as " + PhotonNetwork.player.NickName);
		CommonLoading.hideLoading();
		// Counts the multiplayer games, which Tutorialnew reads.
		PlayerPrefs.SetInt("MplayCount", PlayerPrefs.GetInt("MplayCount") + 1);
		if (PhotonNetwork.isMasterClient)
			Invoke("ForceStart", Waitingtime);
	}

	/// <summary>
	/// Master only: a bot for every empty seat, the room closes, and the chopper flight begins.
	/// </summary>
	public void ForceStart()
	{
		if (GameStarted)
			return;
		GameStarted = true;
		int seats = RoomManager.MaxplayersInRoom - PhotonNetwork.room.PlayerCount;
		for (int i = 0; i < seats; i++)
		{
			GameObject bot = Instantiate(Botprefab, Botpoints[i % Botpoints.Length].position, Quaternion.identity);
			bot.name = Photonmanager.roboNamesForAI[Random.Range(0, Photonmanager.roboNamesForAI.Count)];
			bot.SetActive(true);
			allAIs.Add(bot);
			UIcontrol.Obj.AllAIagents.Add(bot.GetComponent<AIproperties>());
		}
		AIproperties.AICount = seats;
		Debug.Log("Match started with " + seats + " bots");
		RoomManager.mee.roomOpenCloseCheck();
		UIcontrol.Obj.WaitingControls.SetActive(false);
		UIcontrol.Obj.ShowFlycontrolsnow();
	}

	[PunRPC]
	void UpdateArrayPlayers()
	{
		AllplayersCountTxt.text = "Alive : " + RoomManager.CurrentPlayersInRoom + " / " + RoomManager.MaxplayersInRoom;
	}
}
