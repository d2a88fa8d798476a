/*
 * Handles first-time login and the connection to the Photon lobby. Start_PhotonManger shows the
 * name-entry UI when the stored "freshUser" flag is missing or "true", and otherwise connects at
 * once. ConnectToPhoton retries every five seconds while offline. Once online, it either starts a
 * Photon connection or, if one already exists, goes straight to the lobby handling. The lobby
 * callback saves the typed name, clears the fresh-user flag and opens the multiplayer page on the
 * first pass from the start page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ExitGames.Client;



public class Photonmanager : MonoBehaviour           
{
    /// <summary>
    /// Set in Start, so other classes can reach Init_obj and these methods through it.
    /// </summary>
    public static Photonmanager mee;

    /// <summary>
    /// Static, so it survives scene loads. OnJoinedLobby opens the multiplayer page only while it
    /// is true and then clears it, and RoomManager.ResetGameAndLeaveRoom sets it back.
    /// </summary>
    public static bool FRomStartPage = true;
    /// <summary>
    /// Passed to ConnectUsingSettings as the game version both here and in RoomManager.JoinRoom.
    /// </summary>
    public static string versionNum = "1.1";


    public GameObject Init_obj;
 

    public bool IsMaster;
    /// <summary>
    /// Loaded from the "MyplayerName" preference in OnJoinedLobby, and RoomManager copies it into
    /// PhotonNetwork.playerName before joining.
    /// </summary>
    public static string PlayerName;
    public InputField NameInput;

    public Button ConectButton;
    public GameObject[] LoginObj;

    /// <summary>
    /// True only while the name-entry UI is up, so Update gates the connect button only in that
    /// state.
    /// </summary>
    bool IsFreshUser;

    bool FromNameEnter;

    public Material low_bodyParts;
    public Material low_bottom;
    public Material low_hair;
    public Material low_shoes;
    public Material low_tops;
    /// <summary>
    /// Names for AI players. getsomes replaces the whole list when a download succeeds.
    /// </summary>
    public static List<string> roboNamesForAI = new List<string>() {"Mira", "Kestrel", "Orin",
        "Jozef", "Ernest", "rover22" , "Raluca" , "Greece" ,
        "Bakos", "Paola" , "İsmet" , "Ábrahám" , "Ελισσώνας" , "Lorenzo" , "Sabuncu" , "Rinaldi"
    };

   


    // Use this for initialization
    void Start()
    {

        mee = this;
        // Keeps this object and its Photon callbacks alive across scene changes.
        DontDestroyOnLoad(transform);
    }
    public void Start_PhotonManger()
    {

        // A missing key counts as a fresh user. The flag turns "false" only in OnJoinedLobby, so a
        // user who quits before reaching the lobby sees the name screen again.
        if (!PlayerPrefs.HasKey("freshUser") || PlayerPrefs.GetString("freshUser") == "true")
        {

            Init_obj.SetActive(true);
            LoginObj[0].SetActive(true);
            LoginObj[1].SetActive(false);
            PlayerPrefs.SetString("freshUser", "true");

            IsFreshUser = true;
        }
        else
        {
            Debug.Log("Connect ");
            LoginObj[0].SetActive(false);
            LoginObj[1].SetActive(true);
            ConnectToPhoton();
        }
    }

    void Update()
    {

        if (IsFreshUser)
        {
            // Needs at least three characters: "ab" leaves the button disabled and "abc" enables
            // it.
            if (NameInput.text.Length > 2)
                ConectButton.interactable = true;
            else
                ConectButton.interactable = false;
        }

    }

    public void ConnectToPhoton()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            CommonLoading.showToastMsg("No Internet..!");
            AdManager.instance.ShowToast("Network Error! Please check your internet connection ");
            CommonLoading.showToastMsg("Please switch on Wifi or Mobile data..!");
            // Schedules this same method again, so an offline device retries every 5 seconds until
            // it is reachable.
            Invoke("ConnectToPhoton", 5);
            return;
        }

        if (Init_obj != null)
            Init_obj.SetActive(false);


        // The loading overlay appears only on the first-name path, and OnJoinedLobby hides it when
        // it opens the multiplayer page.
        if (PlayerPrefs.GetString("freshUser") == "true")
            CommonLoading.showLoading();

        Debug.Log("state : " + PhotonNetwork.connectionState);
        // Only a disconnected client starts a new connection. In any other state OnJoinedLobby
        // runs directly.
        if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
            PhotonNetwork.ConnectUsingSettings(versionNum);
        else
        {
            OnJoinedLobby();
        }
    }
    void OnConnectedToMaster()
    {
        // Runs after ConnectUsingSettings reaches the master server, and joining the lobby then
        // leads to OnJoinedLobby.
        PhotonNetwork.JoinLobby();
    }

    void OnJoinedLobby()
    {
        Debug.Log(Menupage.IsMultiplayer);
        // Outside multiplayer mode the method stops here, leaving the fresh-user flag and
        // FRomStartPage unchanged.
        if (!Menupage.IsMultiplayer)
            return;

        Debug.Log(SmoothSceneLoader.NeedTutorial + " joined lobby " + FRomStartPage);

        // The typed name is saved only while the flag is still "true", and later sessions reuse
        // the stored name.
        if (PlayerPrefs.GetString("freshUser") == "true")
        {
            FromNameEnter = true;
            PlayerPrefs.SetString("MyplayerName", NameInput.text);
        }

        PlayerName = PlayerPrefs.GetString("MyplayerName");

        IsFreshUser = false;
        PlayerPrefs.SetString("freshUser", "false");



        if (Init_obj != null)
            Init_obj.SetActive(false);

        if (FRomStartPage)
        {
            FRomStartPage = false;
            Allpages.mee.MultiplayerPage.SetActive(true);
            Allpages.mee.MultiplayerPage.SendMessage("Openpage");
            CommonLoading.hideLoading();
        }
    }
    /// <summary>
    /// True when the master client's nickname contains one of the listed substrings, or, when not
    /// in a room, the stored player name does.
    /// </summary>
    public static bool IsTesterInternal
    {
        get
        {
            if (PhotonNetwork.masterClient != null)
            {
                if (PhotonNetwork.masterClient.NickName.Contains("balutm") || PhotonNetwork.masterClient.NickName.Contains("Balutm") || PhotonNetwork.masterClient.NickName.Contains("timuztest"))
                {
                    return true;
                }
            }
            if (PhotonNetwork.room == null)
            {
                if (PlayerPrefs.GetString("MyplayerName", String.Empty).Contains("balutm") || PlayerPrefs.GetString("MyplayerName", String.Empty).Contains("Balutm") || PlayerPrefs.GetString("MyplayerName", String.Empty).Contains("timuztest"))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Checks only the master client's nickname and returns false when there is no master client.
    /// </summary>
    public static bool isTesterInternal2()
    {
        if (PhotonNetwork.masterClient != null)
        {
            if (PhotonNetwork.masterClient.NickName.Contains("pellato") || PhotonNetwork.masterClient.NickName.Contains("Pellato") || PhotonNetwork.masterClient.NickName.Contains("test"))
            {
                return true;
            }
        }
        return false;
    }

    public void OnDisconnectedFromPhoton()
    {
        Debug.Log(RoomManager.CurrentPlayersInRoom + " Player Disconnected #### ");

        // A client still marked as master hands the role to the player after the current master.
        if (PhotonNetwork.isMasterClient)
            PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        CommonLoading.showToastMsg(player.NickName + " Left");
        RoomManager.mee.roomOpenCloseCheck();

        Debug.Log("<color=red>" + PhotonNetwork.room.Name + "</color> , " + RoomManager.CurrentPlayersInRoom + " Player Disconnected " + player.name);
    }

    public void DisconnectFromPhoton()
    {
        Debug.LogError("Disconnect from photon");
        PhotonNetwork.Disconnect();

    }


    public void getSomeNames()
    {

        StartCoroutine(getsomes());
    }


    /// <summary>
    /// Splits the downloaded JSON array on "}," and puts the brace back on every piece but the
    /// last. For example, [{"name":"A"},{"name":"B"}] loses its outer brackets, splits into
    /// {"name":"A" and {"name":"B"}, and the first piece gets "}" again, which yields A and B.
    /// </summary>
    IEnumerator getsomes()
    {
        string namees = "https://uinames.com/api/?amount=20";

        WWW tempw = new WWW(namees);

        yield return tempw;


        // The list is cleared only when the response holds both brackets, so a failed request
        // keeps the current names.
        if (tempw.text.Contains("[") && tempw.text.Contains("]"))
        {
            roboNamesForAI.Clear();

            string jsonString = tempw.text;
            jsonString = jsonString.Remove(0, 1);
            jsonString = jsonString.Remove(jsonString.Length - 1);
            string[] tts = jsonString.Split(new string[] { "}," }, StringSplitOptions.None);
            for (int i = 0; i < tts.Length; i++)
            {

                SimpleJSON.JSONNode n;
                if (i == tts.Length - 1)
                    n = SimpleJSON.JSON.Parse(tts[i]);
                else
                    n = SimpleJSON.JSON.Parse(tts[i] + "}");

                roboNamesForAI.Add(n["name"].Value);
            }

            Debug.Log("New Namess added @@@@@@@@");
        }
    }

    /// <summary>
    /// Puts a JSON value under one named key: source "[1,2]" with topClass "a" gives { "a": [1,2]}.
    /// </summary>
    public static string WrapToClass(string source, string topClass)
    {
        return "{ \"" + topClass + "\": " + source + "}";
    }
}
