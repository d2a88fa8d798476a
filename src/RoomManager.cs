/*************

RoomManager is a link between the gameplay and the Photon API
for joining or creating a room and tracking room players.
*/
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;

using UnityEngine.SceneManagement;

/// <summary>
/// Joins a random room of the requested size, or creates one when none exists. The room closes once
/// humans plus AI players reach the limit. Joins and departures are relayed by RPC through the
/// required PhotonView. Any connection or room-creation failure raises connectionFailedEvent, whose
/// handler shows an error and loads the Menu scene.
/// </summary>
[RequireComponent(typeof(PhotonView))]           
public class RoomManager : Photon.PunBehaviour
{
    public static RoomManager mee;

    [HideInInspector]
    public PhotonView PV;
    /// <summary>
    /// Set by JoinRoom and used as the capacity for joining, creating and closing rooms.
    /// </summary>
    public static int MaxplayersInRoom;
    private static int currentPlayersInRoom;

    public static bool comingFrom_NotMaster;
    public static int CurrentPlayerNum;
    public static int connectingCount;
    
    /// <summary>
    /// Raised by the three failure callbacks. Each instance subscribes in OnEnable and unsubscribes
    /// in OnDisable, so a disabled manager adds no handler.
    /// </summary>
    public static event System.Action connectionFailedEvent;

    /// <summary>
    /// Human players plus AIproperties.AICount, or 0 outside a room. Three humans and two AIs give
    /// 5.
    /// </summary>
    public static int CurrentPlayersInRoom
    {
        get
        {
            int playerC = 0;
           

            if (PhotonNetwork.room != null)
            {
                playerC = PhotonNetwork.room.PlayerCount + AIproperties.AICount;
            }

            return playerC;
        }
    }

    void OnEnable()
    {
        connectionFailedEvent += NetworkManagerCustom_connectionFailedEvent;
    }

    void OnDisable()
    {
        connectionFailedEvent -= NetworkManagerCustom_connectionFailedEvent;
    }

    #region UnityMethods

    void Awake()        
    {
        // Cached in Awake so it is set before OnJoinedRoom sends its RPC.
        PV = GetComponent<PhotonView>();                  
    }

    void Start()
    {
        mee = this;
    }

    

    public void NewJoinRoom()
    {

        Debug.Log("Dallelix Additive Multiplayer_scene");
        SceneManager.LoadScene("Multiplayer_scene", LoadSceneMode.Single);
    }

    // Joining a free and open room or creating a new one
    public void JoinRoom(int MaxPlayers = 5)
    {

        PhotonNetwork.playerName = Photonmanager.PlayerName;

        // When the client is not ready on the master server, it reconnects instead of joining and
        // marks comingFrom_NotMaster. In this class OnConnectedToMaster only logs that flag, so
        // the join is not retried from here.
        if (!(PhotonNetwork.Server == ServerConnection.MasterServer) || !PhotonNetwork.connectedAndReady)
        {
            comingFrom_NotMaster = true;
            Debug.LogError("reconnecting To MasterServer..!");
            PhotonNetwork.ConnectUsingSettings(Photonmanager.versionNum);
            return;
        }
        comingFrom_NotMaster = false;

        // An empty name shows a toast instead of joining.
        if (Photonmanager.PlayerName != string.Empty)
        {
            MaxplayersInRoom = MaxPlayers;
            RoomOptions opce = new RoomOptions();
            opce.MaxPlayers = (byte)MaxplayersInRoom;
            
            // Matches any open room with this player limit. When none is found,
            // OnPhotonRandomJoinFailed creates one.
            PhotonNetwork.JoinRandomRoom(null,(byte)MaxplayersInRoom);
        }
        else
        {

            CommonLoading.showToastMsg("Player Name Error..!");
        } 

    }

    void OnJoinedRoom()     
    {
        Debug.Log("oN JoINED rOOM");
        if (Photonmanager.mee.Init_obj != null)
            Photonmanager.mee.Init_obj.SetActive(false);
      
        // The human count, including this client, at the moment of joining. The third human to
        // enter gets 3.
        CurrentPlayerNum = PhotonNetwork.playerList.Length;

        roomOpenCloseCheck();

        PhotonNetwork.player.NickName = PlayerPrefs.GetString("MyplayerName");

       M_IngameHandler.mee.Start_Joined();

        // Every client, this one included, gets the call, but UpdatePlayerCount acts only on
        // false.
        PV.RPC("UpdatePlayerCount", PhotonTargets.All, true);
    }

    public void roomOpenCloseCheck()
    {
        Debug.Log("Check Open Close");

        // Closes the room once the total reaches the limit, but does not reopen it here when
        // players leave. With a limit of 5, two humans and three AIs close it.
        if (PhotonNetwork.room != null && CurrentPlayersInRoom >= MaxplayersInRoom)
        {
            PhotonNetwork.room.IsOpen = false;
        }
        if (M_IngameHandler.mee)
            M_IngameHandler.mee._photonview.RPC("UpdateArrayPlayers", PhotonTargets.Others);

        if (M_IngameHandler.mee != null && M_IngameHandler.mee.AllplayersCountTxt != null)
        {
            M_IngameHandler.mee.AllplayersCountTxt.text = "Alive : " + CurrentPlayersInRoom + " / " + MaxplayersInRoom;
        }

        if (M_IngameHandler.GameStarted)
            UIcontrol.Obj.checkLives();

        // With exactly one enemy alive during a game, the multiplayer level-complete screen is
        // shown.
        if (M_IngameHandler.GameStarted && UIcontrol.Numberofenemiesalive == 1)
        {
            UIcontrol.Obj.ShowLevelComplete_Multiplayer();
        }
    }

    /// <summary>
    /// Appends 22 digits to the static MySpawnObjectVal, which only ResetGameAndLeaveRoom clears,
    /// so each call makes it longer. The master then publishes that string under Key_WeaponPoses
    /// and PlayerposIndex under Key_PlayerPoses.
    /// </summary>
    void SniperRoomProperties()
    {
   
        int randomSpots = 22;
        int totalSpotIndex = 3;
        string spotVal = string.Empty;
        for (int i = 0; i < randomSpots; i++)
        {
            // Integer Random.Range excludes the upper bound, so each digit is 0, 1 or 2.
            spotVal = string.Empty + Random.Range(0, totalSpotIndex);
            MySpawnObjectVal += spotVal;
        }

        Debug.Log("<<>>>>>> random pos : " + MySpawnObjectVal);


        if (PhotonNetwork.isMasterClient)
        {
            ExitGames.Client.Photon.Hashtable courseProperty = new ExitGames.Client.Photon.Hashtable();
            courseProperty.Add(Key_WeaponPoses, MySpawnObjectVal);
            PhotonNetwork.room.SetCustomProperties(courseProperty, null, false);
        }



        if (PhotonNetwork.isMasterClient)
        {
            SetPlayerPoses();
            ExitGames.Client.Photon.Hashtable courseProperty = new ExitGames.Client.Photon.Hashtable();
            courseProperty.Add(Key_PlayerPoses, PlayerposIndex);
            PhotonNetwork.room.SetCustomProperties(courseProperty, null, false);
        }
    }

    void SetPlayerPoses()
    {
        Debug.Log("RoomManager " + MaxplayersInRoom + " : ");
 
    }




    void OnLeftRoom()
    {
        Debug.Log("LEFT ROOM ");
        // Sends false so every client runs the alive-count check after a departure.
        PV.RPC("UpdatePlayerCount", PhotonTargets.All, false);
    }




    /* Update Count for all the players
    * calculating count */
    [PunRPC]
    void UpdatePlayerCount(bool AddToCount)
    {
        Debug.Log("update count " + AddToCount);
        // Only a departure reaches CheckAliveCountfunc, while a join only logs.
        if (!AddToCount)
        {
            UIcontrol.Obj.CheckAliveCountfunc(null);
        }

    }

    // When joining a room failed, try another random room
    void OnPhotonJoinRoomFailed()
    {


        Debug.LogError("OnPhotonJoinRoomFailed");

       

        // Retries with the same player limit.
        PhotonNetwork.JoinRandomRoom(null, (byte)MaxplayersInRoom);
       
         }





    public override void OnPhotonPlayerConnected(PhotonPlayer player)   
    {

        Debug.Log(player.NickName + " <b>Joined To <color=magenta>Room</color>...</b> ID=" + player.ID);

        roomOpenCloseCheck();
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log(player.NickName + "left ID=" + player.ID);
        mee.roomOpenCloseCheck();
    }
    #endregion
    /// <summary>
    /// Static, so the spawn string outlives scene loads until ResetGameAndLeaveRoom empties it.
    /// </summary>
    public static string MySpawnObjectVal =string.Empty;
    /// <summary>
    /// Other clients read the room properties through these same key strings.
    /// </summary>
    public const string Key_WeaponPoses = "weaponPos";
    public const string Key_PlayerPoses = "playerPos";


    public int[] PlayerposIndex;

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.LogError("connection failed");
        if (connectionFailedEvent != null)
        {
            connectionFailedEvent();
        }
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
        Debug.LogError("connection failed");
        if (connectionFailedEvent != null)
        {
            connectionFailedEvent();
        }
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Debug.LogError("connection room failed");
        if (connectionFailedEvent != null)
        {
            connectionFailedEvent();
        }
    }

    void NetworkManagerCustom_connectionFailedEvent()
    {
        CommonLoading.showToastMsg("Network Error..!");
        AdManager.instance.ShowToast("Network Error! Please check your internet connection ");

        Debug.LogError("Zenritro Photon, timeOutNGoback..!");

        // Returns to the menu only when no tutorial is pending.
        if (!SmoothSceneLoader.NeedTutorial)
            ExtensionsPellatoTM.LoadSceneZenritro("Menu");
    }

    /// <summary>
    /// Leaves the room and resets static match state. FRomStartPage set to true lets OnJoinedLobby
    /// open the multiplayer page again, and a zero AICount stops CurrentPlayersInRoom from counting
    /// old bots. M_IngameHandler.mee must exist.
    /// </summary>
    public static void ResetGameAndLeaveRoom()
    {
     

        PhotonNetwork.LeaveRoom(true);
        MySpawnObjectVal = string.Empty;
        Menupage.IsMultiplayer = false;
        Photonmanager.FRomStartPage = true;
        M_IngameHandler.mee.allAIs.Clear();
        M_IngameHandler.GameStarted = false;
        AIproperties.AICount = 0;
    }

    public override void OnConnectedToMaster()
    {
        Debug.LogError("OnConnectedToMaster  comingFrom_NotMaster="+comingFrom_NotMaster);
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {

        // The stored name, an underscore and two digits from 1 to 9, such as "name_47". If that
        // name is taken, creation fails, and OnPhotonCreateRoomFailed raises
        // connectionFailedEvent.
        string roomName =PlayerPrefs.GetString("MyplayerName") + "_" + (UnityEngine.Random.Range(1, 10)).ToStringZenritroFast() + "" + (UnityEngine.Random.Range(1, 10)).ToStringZenritroFast();
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = (byte)MaxplayersInRoom;
        // Makes each player's user id visible to the others in the room.
        roomOptions.PublishUserId = true;

        // Removes a leaving player's networked objects automatically.
        PhotonNetwork.autoCleanUpPlayerObjects = true;
        PhotonNetwork.CreateRoom(roomName, roomOptions, null);

    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        base.OnMasterClientSwitched(newMasterClient);

    

        // When this client is or becomes master, it resets every non-null AI through SetAiData.
        if (PhotonNetwork.player.IsMasterClient ||  newMasterClient == PhotonNetwork.player)
        {
            Debug.LogError("Master Left switch Control...Resetting AI's=");

            for (int i = 0; i < M_IngameHandler.mee.allAIs.Count; i++)
            {
                if (M_IngameHandler.mee.allAIs[i] != null)
                {
                    M_IngameHandler.mee.allAIs[i].GetComponent<CommonPlayerScript>().SetAiData();
                }
            }
        }
        

    }
}
