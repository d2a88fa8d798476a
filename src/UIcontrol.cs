/*
 * Runs the in-game HUD and the end-of-level flow for both single-player and multiplayer rounds.
 * Awake clears the static counters and publishes the instance as Obj. Start then reads per-level
 * data by the 1-based Levelselected, sets up the scope, the grenade count and the control sets,
 * and schedules delayed steps with Invoke. Button handlers flip public static flags such as
 * Enableshoot, Enablezoom, CheckCrouch and CheckJump, and move the tutorial's count forward one
 * step at a time. A round ends through ShowLevelComplete, ShowLevelFail or
 * ShowLevelComplete_Multiplayer, and a timed resume page sits before a single-player fail, where a
 * rewarded video can revive the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;

public class UIcontrol : MonoBehaviour
{
    public PhotonView PV;
    public GameObject GraphicsMap;
    public GameObject MainEnvironment;
	/// <summary>
	/// Levelselected is 1-based, because Start and the end pages index the per-level arrays with
	/// Levelselected - 1, so level 1 reads element 0. Being static, it keeps its value across scene
	/// loads.
	/// </summary>
	public static int Levelselected = 1;
    public GameObject pauseset;
	public static bool Enableshoot;
    public static bool Enablezoom;
    public static bool CheckCrouch;
    public static bool CheckJump;
    public Image Crosshair;
	public Image Sniperscope;
	/// <summary>
	/// Assigned in Awake, so a newly loaded instance replaces the previous one.
	/// </summary>
	public static UIcontrol Obj;
	public static int Leveltarget;
	public static int Noofenemieskilled;
	public static int Noofheadshots;
	public static int MyKillCount;
	public static int Weaponselected = 11;
	[Header("Choppers")]
    public GameObject ChoperObj;
	[Header("Butons")]
	public GameObject Allcontrols;
	public GameObject TargetObj;
	public GameObject Levelcompleteset;
    public GameObject Levelcomplete_multiplayerset;
    public GameObject Pauseset;
	public GameObject Resumepageset;
	public GameObject Loadingset;
    public GameObject Mapset;
	public Text Totalkills;
	public Text Totalheadshots;
	public Text Totalreward;

    public Text M_Totalkills;
    public Text M_Totalheadshots;
    public Text M_Totalreward;
    public Text TotalCoinsTxt;
	public Text Nextbuttontext;
    public Text RankTxt;
    public GameObject WinObject;
    public GameObject FailObject;
    [Header("Each Level Details")]
	public int[] LevelHealthvalues;
	public int[] LevelRewardvalues;
	public int[] LevelEnemycountvalues;

	public int[] LevelTargetValues;

	[Header("End Page Icons")]
	public Image Levelstatustitle;
	public Sprite Levelcompletespr;
	public Sprite Levelfailspr;
	[Header("Target Enemy Counting Letiables")]
	public Image Healthvalue;
	public Text Targettext;
	public Text Alivetext;
	public Image Hiteffect;
	public Image Resumefillimg;
	[Header("Blood effetc")]
	public Sprite Bloodlevel1;
	public Sprite Bloodlevel2;
	public Sprite Bloodlevel3;
	[Header("All Sniper scopes")]
	public Sprite[] Allsniperscopes;
	[Header("All Wanderer Enemies")]
	public List<AIproperties> AllAIagents;
	[Header("Resume Letiables")]
	public int Resumecount;
	public bool Isresumepageopened;
	private Tutorial _Tutorialref;
	[Header("All Audio Sources ")]
	public AudioSource Ambiencesource;
    public AudioSource Othersoundsource;
    public AudioClip[] Othersoundclips;
    [Header("Other Objects Trigger On And") ]
    public GameObject Unlockallgunsbtn;
    public GameObject Unlockalllevelsbtn, Chopperalertmessageobj,Headshotobj;
    public Slider _slidervalue;

    public GameObject MainControls, Jumpbutton;
    public GameObject WaitingControls,Flycontrolset,Shootingcontrolset;

    public GameObject Levelfailstarset,Levelcompletstarset,Aliveenemieslesstext;

    public Text Availablegrenadestext;

    public GraphicRaycaster Canvas_Raycaster;
    public EventSystem Canvas_Eventsystemref;

    /// <summary>
    /// In multiplayer this counts players in the room. In single-player it starts from
    /// LevelEnemycountvalues and drops by one for each CheckAliveCountfunc call.
    /// </summary>
    public static int Numberofenemiesalive, Noofenemiesdead;


    /// <summary>
    /// Seconds left on the resume page. ShowResuemPage resets it to 5, and FixedUpdate counts it
    /// down.
    /// </summary>
    float timervalue = 5;
    /// <summary>
    /// Guards ShowLevelComplete, so the unlock and the cash reward are granted once per scene even
    /// if it runs again.
    /// </summary>
    bool RunOnce = true;

    public bool IsTouch;

    public GameObject Launcherobj, Weaponobj;

    public Text Loadingtext;
    public string[] RandomLoadingtexts;

    public Text Totalcoinstext;
    /// <summary>
    /// Static counters and flags outlive a scene reload, so Awake clears them each time the level
    /// loads.
    /// </summary>
    private void Awake()
    {
        Obj = this;
        Leveltarget = 0;
        Noofenemieskilled = 0;
        Noofheadshots = 0;
        Numberofenemiesalive = 0;
        Noofenemiesdead = 0;
        CheckCrouch = CheckJump = Enablezoom = Enableshoot = false;
    }
    void Start()
    {
        Sniperscope.enabled = false;
        // Fires after one second, by which time the lines below have set Leveltarget for this
        // level.
        Invoke("Settarget", 1.0f);
        // Upgradepage.Gunindexvalue picks the scope sprite and must be a valid index into
        // Allsniperscopes.
        Sniperscope.sprite = Allsniperscopes[Upgradepage.Gunindexvalue];
        Sniperscope.SetNativeSize();
        if (Tutorial.Obj)
        {
            _Tutorialref = Tutorial.Obj;
        }
        Ambiencesource.Play();

        Chopperalertmessageobj.SetActive(false);
        Launcherobj.SetActive(true);
        Weaponobj.SetActive(false);

        Levelfailstarset.SetActive(false);
        Levelcompletstarset.SetActive(false);
        // The grenade count lives in PlayerPrefs under the key in Upgradepage.Grenadesavailable,
        // the same key Throwgrenade decrements.
        Availablegrenadestext.text = PlayerPrefs.GetInt(Upgradepage.Grenadesavailable).ToString();
        WaitingControls.SetActive(false);
        Flycontrolset.SetActive(false);
        Shootingcontrolset.SetActive(false);
        // Multiplayer shows the waiting controls after three seconds, while single-player shows
        // the chopper fly controls after three seconds.
        if (Menupage.IsMultiplayer)
        {
            Invoke("ShowWaitingcontrolsnow", 3.0f);
            MainEnvironment.SetActive(true);
            pauseset.SetActive(false);
        }
        else
        {
            GraphicsMap.SetActive(true);
            Invoke("ShowFlycontrolsnow", 3.0f);
        }
        // For example, Levelselected 3 reads LevelTargetValues[2]. Multiplayer overwrites this
        // just below.
        Leveltarget = LevelTargetValues[Levelselected - 1];
        Alivetext.text = LevelEnemycountvalues[Levelselected - 1].ToString();
        if (Menupage.IsMultiplayer)
        {
            Alivetext.text = RoomManager.CurrentPlayersInRoom.ToString();
            Numberofenemiesalive = RoomManager.CurrentPlayersInRoom;
            // The multiplayer target is every other player: with 4 players in the room,
            // Leveltarget becomes 3.
            Leveltarget = RoomManager.CurrentPlayersInRoom - 1;
            
        }
        else
        {
            Numberofenemiesalive = LevelEnemycountvalues[Levelselected - 1];

        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, Levelselected);
        }
    }
   /// <summary>
   /// Swaps from the environment to the chopper map and its flight controls. In multiplayer it also
   /// hides the target panel and refreshes the alive count from the room.
   /// </summary>
   public  void ShowFlycontrolsnow()
    {
        GraphicsMap.SetActive(true);
        MainEnvironment.SetActive(false);
        MainControls.SetActive(true);
        ChoperObj.SetActive(true);
        Flycontrolset.SetActive(true);
        if (Menupage.IsMultiplayer)
        {
            TargetObj.SetActive(false);
                UpdateTxt();
            
        }
    }
    public void UpdateTxt()
    {
        if (Menupage.IsMultiplayer)
        {
            Alivetext.text = RoomManager.CurrentPlayersInRoom.ToString();
            Numberofenemiesalive = RoomManager.CurrentPlayersInRoom;
        }
    }

   void ShowWaitingcontrolsnow()
    {
        MainControls.SetActive(false);
        WaitingControls.SetActive(true);
    }

    /// <summary>
    /// Counts down the resume page. For example, with 2.5 seconds left the fill is 2.5 / 5 = 0.5,
    /// and at zero the page closes and the level fails. While timeScale is 0, FixedUpdate does not
    /// run, so pausing halts the countdown.
    /// </summary>
    void FixedUpdate()
    {
        if (Isresumepageopened)
        {
            timervalue -= Time.deltaTime;
            Resumefillimg.fillAmount = timervalue / 5.0f;
            if (timervalue <= 0)
            {
                timervalue = 5;
                HideResumepage();
                ShowLevelFail();
            }
        }
    }
	/// <summary>
	/// Single-player only, and the text reads like "2 / 5" (kills over target).
	/// </summary>
	public void Settarget()
	{
		if (!Menupage.IsMultiplayer)
		Targettext.text = Noofenemieskilled+" / "+Leveltarget;
	}
	/// <summary>A last single-player kill that no final bullet makes ends the level as that bullet does; the agents stop at once.</summary>
	public void CheckLastkill()
	{
		if (Menupage.IsMultiplayer || Noofenemieskilled != Leveltarget || playercontroller.Obj.Finalbulletnow)
			return;
		DisEngageallAgents();
		// The 3-second delay lets the last kill play out first, and RunOnce inside
		// ShowLevelComplete makes a repeated call harmless.
		Invoke("ShowLevelComplete", 3f);
	}
    /// <summary>
    /// Drops the local alive count and shows it. In multiplayer, a view created without
    /// instantiation data sends the new count to every client through the checkLives RPC. Then the
    /// dead object is destroyed over the network, and the room's open or closed state is rechecked.
    /// </summary>
    public void CheckAliveCountfunc(GameObject DeadObject=null)
    {
		Numberofenemiesalive -= 1;
        Alivetext.text = Numberofenemiesalive.ToString();
        if (Menupage.IsMultiplayer &&  PV.instantiationData == null)
        {
            PV.RPC("checkLives", PhotonTargets.All, Numberofenemiesalive);
        }
        if (Menupage.IsMultiplayer)
        {
            if(DeadObject!=null)
            PhotonNetwork.Destroy(DeadObject);
            RoomManager.mee.roomOpenCloseCheck();
        }
    }

    /// <summary>
    /// Receives the sender's count and overwrites the local one, so every client shows the same
    /// number.
    /// </summary>
    [PunRPC]
    void checkLives(int Numm)
    {
        Debug.Log(" Check Lives Pun "+Numm);
        Numberofenemiesalive = Numm;
        Alivetext.text = Numm.ToString();
    }
   
    /// <summary>
    /// This overload resyncs from RoomManager's player count instead. The log prints the value from
    /// before it is overwritten.
    /// </summary>
    public void checkLives()
    {
        Debug.Log(" Check Lives from room  "+Numberofenemiesalive);
        Numberofenemiesalive = RoomManager.CurrentPlayersInRoom;
        Alivetext.text = Numberofenemiesalive.ToString();
    }
    /// <summary>
    /// Sets the shooting flags that Stopshootnow clears again on release.
    /// </summary>
    public void Shootnow()
    {
		Enableshoot = true;
		// Records the finger of the touch that has just begun as the shooting finger; -1 means no
		// finger.
		Virtualjoystick.StoreFingerId1();
        playercontroller.Isshootingstopped = false;
	}
	public void Stopshootnow()
	{
        playercontroller.Isshootingstopped = true;
        Enableshoot=false;
		// -1 marks that no finger is shooting.
		Virtualjoystick.Fingerid1=-1;
		// At tutorial step 2, releasing fire moves to step 3 and locks the fire button.
		if(_Tutorialref && _Tutorialref.count==2)
		{
			_Tutorialref.count=3;
			_Tutorialref.Shootbtn.raycastTarget=false;
            _Tutorialref.Enabletexts(3);

        }
	}
	/// <summary>
	/// Each press toggles zoom. Zooming in hides the crosshair and plays clip 1, and zooming out
	/// shows it and plays clip 0.
	/// </summary>
	public void CheckZoomstatus()
	{
        Enablezoom = !Enablezoom;
		if(Enablezoom)
		{
		Crosshair.enabled=false;
        Playothersoundsource(1);

		}else{


            Playothersoundsource(0);
            Crosshair.enabled = true;


        }
		// The else-if keeps one press from advancing two steps: a zoom-in at step 3 moves to 4,
		// and only a later zoom-out moves 4 to 5.
		if(_Tutorialref && _Tutorialref.count==3)
		{	
			_Tutorialref.count=4;
			_Tutorialref.Zoombtn.raycastTarget=false;
			_Tutorialref.Disablealltexts();
			_Tutorialref.Invoke("Enablezoomoutbutton",2.0f);
		}else if(_Tutorialref && _Tutorialref.count==4)
		{	
			_Tutorialref.count=5;
			_Tutorialref.Zoombtn.raycastTarget=false;
			_Tutorialref.Jumpbtn.enabled=true;
			_Tutorialref.Jumpbtn.raycastTarget=true;
            _Tutorialref.Enabletexts(7);
        }
		
	}
    /// <summary>
    /// Toggles crouch and drives the camera animator and BlockController to match. Crouching plays
    /// clip 5 and moves the tutorial from 6 to 7, and standing plays clip 6 and moves it from 7 to
    /// 8, re-enabling all buttons.
    /// </summary>
    public void CheckCrouchStatus()
    {
        CheckCrouch = !CheckCrouch;
        if (CheckCrouch)
        {

            if (playercontroller.Obj)
            {
                playercontroller.Obj.Playercamanim.SetTrigger("Crouchmode");
            }
			if(BlockController.mee)
			{
				BlockController.mee.CrouchDown();
			}
			if(_Tutorialref && _Tutorialref.count==6)
			{	
				_Tutorialref.count=7;
				_Tutorialref.Enabletexts(6);
			}
            Playothersoundsource(5);

        }
        else
        {
            if (playercontroller.Obj)
            {
                playercontroller.Obj.Playercamanim.SetTrigger("Normalmode");
            }
            if (BlockController.mee)
            {
                BlockController.mee.CrouchUp();
            }
            if (_Tutorialref && _Tutorialref.count == 7)
            {
                _Tutorialref.count = 8;
                _Tutorialref.Enabletexts(8);
                _Tutorialref.Crouchbtn.raycastTarget = false;
                _Tutorialref.Jumpbtn.enabled = true;
                _Tutorialref.Jumpbtn.raycastTarget = true;
                _Tutorialref.Enabelallbuttons();
            }
            Playothersoundsource(6);
        }



    }
    /// <summary>
    /// Jumping while crouched only stands the player up and never sets CheckJump. Tutorial step 5
    /// moves to 6 and unlocks the crouch button.
    /// </summary>
    public void CheckJumpfunc()
    {
        if (_Tutorialref && _Tutorialref.count == 5)
        {
            _Tutorialref.Crouchbtn.raycastTarget = true;
            _Tutorialref.Crouchbtn.enabled = true;
            _Tutorialref.count = 6;
            _Tutorialref.Enabletexts(5);
        }
        if (CheckCrouch)
        {
            CheckCrouchStatus();
        }
        else
        {
            CheckJump = true;
        }
    }
    /// <summary>
    /// Clears the flag that CheckJumpfunc sets, since nothing in this class resets it otherwise.
    /// </summary>
    public void DisableJumpe()
    {
        CheckJump = false;
    }
    public void CheckTouchStart()
    {
        IsTouch = true;
    }

    public void CheckTouchEnd()
    {
        IsTouch = false;
    }
    /// <summary>
    /// Does nothing when the saved count is zero or less. Otherwise it arms the grenade, then
    /// decrements the saved count and redisplays it.
    /// </summary>
    public void Throwgrenade()
    {
        if (PlayerPrefs.GetInt(Upgradepage.Grenadesavailable) > 0)
        {

       playercontroller.Obj.EnableGrenadeset();
            
            PlayerPrefs.SetInt(Upgradepage.Grenadesavailable, PlayerPrefs.GetInt(Upgradepage.Grenadesavailable) - 1);
            Availablegrenadestext.text = PlayerPrefs.GetInt(Upgradepage.Grenadesavailable).ToString();
        }
    }
    /// <summary>
    /// The launcher and weapon buttons are always set opposite, so only the one that switches away
    /// from the current item shows.
    /// </summary>
    public void EnableLauncher()
    {
        playercontroller.Obj.EnableLauncher();
        Launcherobj.SetActive(false);
        Weaponobj.SetActive(true);

    }
    public void DisableLauncher()
    {
        playercontroller.Obj.DisableLauncher();
        Launcherobj.SetActive(true);
        Weaponobj.SetActive(false);

    }
    /// <summary>
    /// timeScale 0 also freezes the scaled Invoke timers and FixedUpdate until Hidepauseset
    /// restores it.
    /// </summary>
    public void Showpauseset()
    {
        Time.timeScale = 0;
        Pauseset.SetActive(true);
    }
    public void Jumpfromchopper()
    {
        if (Playerflycontroller.Obj)
        {
            Playerflycontroller.Obj.Jumpnow();
            Jumpbutton.SetActive(false);
        }
    }
    /// <summary>
    /// The end pages call this too, so time is running again whenever a result page shows.
    /// </summary>
    public void Hidepauseset()
    {
        Time.timeScale = 1;
        Pauseset.SetActive(false);
    }
	public void Gotohomenow()
	{
   
        // The pause page leads here, and the menu needs time running again.
        Hidepauseset();
		Resources.UnloadUnusedAssets();
        // The integer form of Random.Range excludes the upper bound, so the index stays inside the
        // array.
        Loadingtext.text = RandomLoadingtexts[UnityEngine.Random.Range(0, RandomLoadingtexts.Length)];
        Loadingset.SetActive(true);
        SceneManager.LoadSceneAsync("Menu");

	}
    /// <summary>
    /// Cash is paid only when the cleared level is the highest unlocked one. For example, with 3
    /// unlocked, clearing level 3 raises it to 4 and adds the reward, while replaying level 2 shows
    /// the reward text but adds nothing.
    /// </summary>
    public void ShowLevelComplete()
    {
        if (RunOnce)
        {
            RunOnce = false;

            Levelfailstarset.SetActive(false);
            Levelcompletstarset.SetActive(true);

            Hidepauseset();
         
            Unlockallgunsbtn.SetActive(true);
            Unlockalllevelsbtn.SetActive(false);

            Allcontrols.SetActive(false);
            Levelcompleteset.SetActive(true);
            Debug.Log("Show levelcomplete page...");
            Nextbuttontext.text = "NEXT";
            Totalkills.text = Noofenemieskilled.ToString();
            Totalheadshots.text = Noofheadshots.ToString();
            Totalreward.text = LevelRewardvalues[Levelselected - 1].ToString();
            if (Levelselected >= PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked))
            {
                PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked) + 1);

                Upgradepage.Addcash(LevelRewardvalues[Levelselected - 1]);
            }
        
           
         
            Playothersoundsource(2);
            Ambiencesource.Stop();
            CheckCash();

            if (AdManager.instance)
            {
                AdManager.instance.RunActions(AdManager.PageType.LC, Levelselected, Upgradepage.CheckCash());
            }

        }
    }

    /// <summary>
    /// Stops the agents and hides the controls, then shows the message about too few live players.
    /// </summary>
    public void ShowLiveplayersless()
    {
        Hidepauseset();
        DisEngageallAgents();
        Allcontrols.SetActive(false);
        Aliveenemieslesstext.SetActive(true);
    }

    public void Hidecontrols()
    {
        Allcontrols.SetActive(false);
    }


    /// <summary>
    /// Coins are kills × 200 plus headshots × 100. For example, 3 kills and 2 headshots give 800.
    /// The rank is the number of players still in the room, and when that is 1 this player has won
    /// and also gets the room reward. The player leaves the room one second later.
    /// </summary>
    public void ShowLevelComplete_Multiplayer()
    {
        Allcontrols.SetActive(false);
        RankTxt.text = "Rank #"+RoomManager.CurrentPlayersInRoom;
        Levelcomplete_multiplayerset.SetActive(true);
        M_Totalkills.text = Noofenemieskilled.ToString();
        M_Totalheadshots.text = Noofheadshots.ToString();
        M_Totalreward.text = "0";
        int penkills = Noofenemieskilled * 200;
        int penheadshots = Noofheadshots * 100;
        int tot = penkills + penheadshots;
        int amttoadd = 0;
		
        if (RoomManager.CurrentPlayersInRoom == 1)
        {
            WinObject.SetActive(true);
            amttoadd = Dallelix_RoomSelection.RoomReward+tot;
            M_Totalreward.text = Dallelix_RoomSelection.RoomReward+"+"+ tot;
            Upgradepage.Addcash(amttoadd);
        }
        else
        {
            amttoadd = tot;
            M_Totalreward.text = amttoadd.ToString();
            Upgradepage.Addcash(amttoadd);
            FailObject.SetActive(true);
        }
		
		

        Playothersoundsource(3);
        Ambiencesource.Stop();

        TotalCoinsTxt.text = Upgradepage.CheckCash().ToString();
        Invoke("DisconnectPlayerFromRoom", 1.0f);
        // The owner of a view without instantiation data detaches the camera from its player, so
        // the camera stays in the scene.
        if(PV.isMine && PV.instantiationData== null)
        {
            M_IngameHandler.mee.MyPlayer_Ref.Cameranim.transform.parent=null;
        }
	
    }

    void DisconnectPlayerFromRoom()
    {
        RoomManager.ResetGameAndLeaveRoom();
    }

    /// <summary>
    /// Uses the same result page as a completed level, but with RETRY, a zero reward and the
    /// unlock-levels button instead of unlock-guns.
    /// </summary>
    public void ShowLevelFail()
    {
        
        Levelfailstarset.SetActive(true);
        Levelcompletstarset.SetActive(false);

        Hidepauseset();
        DisEngageallAgents();
        Unlockallgunsbtn.SetActive(false);
        Unlockalllevelsbtn.SetActive(true);
        Allcontrols.SetActive(false);
        Levelcompleteset.SetActive(true);
        Nextbuttontext.text = "RETRY";
        Totalkills.text = Noofenemieskilled.ToString();
        Totalheadshots.text = Noofheadshots.ToString();
        Totalreward.text = "0";
        Playothersoundsource(3);
        Ambiencesource.Stop();
        CheckCash();

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.LF, Levelselected, 0);
        }


    }

    /// <summary>
    /// This class plays indices 0 to 6, so Othersoundclips needs at least seven clips.
    /// </summary>
    public void Playothersoundsource(int indexvalue)
    {
        Othersoundsource.clip = Othersoundclips[indexvalue];
        Othersoundsource.Play();
    }
    /// <summary>
    /// Freezes the agents and starts the five-second countdown that FixedUpdate turns into a fail
    /// unless the game resumes first.
    /// </summary>
    public void ShowResuemPage()
    {
        DisEngageallAgents();
        timervalue = 5;
        Resumepageset.SetActive(true);
        Isresumepageopened = true;
        Playothersoundsource(4);

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.PreLF, Levelselected, 0);
        }

    }
    public void Watchvideobuttonclicked()
    {
        if (AdManager.instance)
        {
            // The player is revived only when the callback reports a completed reward.
            AdManager.instance.ShowRewardVideoWithCallback(delegate (bool result) {
                if (result)
                {
                    Resumegame();
                }
            });
        }
    
   
    }

    /// <summary>
    /// A successful reward video adds 1000 cash and refreshes the coin text.
    /// </summary>
    public void WatchvideGetReward()
    {
        if (AdManager.instance)
        {
            AdManager.instance.ShowRewardVideoWithCallback(delegate (bool result) {
                if (result)
                {
                    Upgradepage.Addcash(1000);
                    CheckCash();
                }
            });
        }
    }
   
   public void HideResumepage()
    {
        Resumepageset.SetActive(false);
        Isresumepageopened = false;
    }
    /// <summary>
    /// Closes the resume page, restarts the agents and brings the player back to life with 50
    /// hitpoints.
    /// </summary>
    public void Resumegame()
    {
		HideResumepage();
        EnableEngageallAgents();
      playercontroller.Obj.IsDead=false;
      playercontroller.Obj.hitpoints = 50;
      Healthvalue.fillAmount=playercontroller.Obj.hitpoints / 100;

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, Levelselected);
        }


    }

    /// <summary>
    /// In multiplayer only the master client stops or starts the agents, and other clients return
    /// at once.
    /// </summary>
    public void DisEngageallAgents()
    {
        if (Menupage.IsMultiplayer && !PhotonNetwork.isMasterClient)
        {
            return;
        }
        for (int i = 0; i < AllAIagents.Count; i++)
        {
            AllAIagents[i].Disableallcomponents();
        }
    }

    public void EnableEngageallAgents()
    {
        if (Menupage.IsMultiplayer && !PhotonNetwork.isMasterClient)
        {
            return;
        }
        for (int i = 0; i < AllAIagents.Count; i++)
        {
            AllAIagents[i].Enableallcomponents();
        }
    }

    public void Showmoregamesfunc()
    {
        AdManager.instance.ShowMoreGames();
    }

    /// <summary>
    /// Redraws the coin total from Upgradepage's stored cash.
    /// </summary>
    void CheckCash()
    {
        Totalcoinstext.text = Upgradepage.CheckCash().ToString();
    }


    public static int Sensitivityvalue;
    public void CheckSlidervalue()
    {
        Debug.Log("Sensitivityvalue"+_slidervalue.value );
  

    }

}
