/*
 * Runs the mission selection page, which is hidden in Awake until Missionselectionup activates it.
 * On opening, it swaps the shared background and music, marks each level slot as locked or
 * unlocked, scrolls to the player's progress and shows the cash. Choosing an unlocked mission
 * stores Levelselected and turns on Menupage's loading overlay. Choosing a locked one calls
 * AdManager.BuyItem(2, ...). Leaving uses the same Setout, fade and disable-after-1-second pattern
 * as Menupage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Missionselectionpage : MonoBehaviour {

	public static Missionselectionpage Obj;
	public Animator Setanim;
	public GameObject Levelscontainer,Unlockallchallenges;
	public List<GameObject> Totallocks,Totalunlocks;
	public Scrollbar _scrollrectref;
	public Color Colorvalue;
	public  GameObject[] Levelsetsnew;
	/// <summary>
	/// This is indexed by Levelselected % 3. Level 3 gives index 0 and "Theme3", level 1 gives
	/// "Theme1", and level 4 gives "Theme1" again.
	/// </summary>
	int[] themesnumbers = {3,1,2};
	public Text Availablecash;
	bool isLoaded;

	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive (false);
	}
	void Start () {
	}

	public void Openpage()
	{
		Invoke("Missionselectionup",0.15f);
	}

	public void Missionselectionup()
	{
		Menupage.Obj.Bgimage.gameObject.SetActive(true);
		Menupage.Obj.Bgimage.sprite =Menupage.Obj.Levelsbg;
		Menupage.Obj.BganimStatus(false,Colorvalue);
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		CheckAllLevels();
		Menupage.Obj.AudiosourceMenu.mute = true;
		Menupage.Obj.Selectionaudiosource.mute = false;
		if(PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)>3)
		{
			// Scrolling only happens past 3 unlocked missions, and it scales progress over 30. For
			// example, 15 unlocked gives a value of 0.5.
			_scrollrectref.value = PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)/30f;
		}

		Availablecash.text = Upgradepage.CheckCash ().ToString ();
		if (AdManager.instance) {
			AdManager.instance.RunActions(AdManager.PageType.LvlSelection,UIcontrol.Levelselected,0);
		}
	}
	public void CheckAllLevels()
	{

		// Totalunlocks is indexed in step with Totallocks, so it needs at least as many entries.
		// With 3 missions unlocked, slots 0, 1 and 2 show as unlocked.
		for (int i = 0; i < Totallocks.Count; i++) {
			Totallocks[i].SetActive(true);
			Totalunlocks[i].SetActive(false);
			if(i<PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked))
			{
				Totallocks[i].SetActive(false);
				Totalunlocks[i].SetActive(true);
			}
		}
	}

	public void MissionselectionDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
	}

	public void Challengeclicked(int Number)
	{
		// Number is 1-based. With 3 unlocked, missions 1 to 3 start play and mission 4 opens the
		// purchase instead.
		if (Number <= PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)) {
			Menupage.IsSolomode = true;
			UIcontrol.Levelselected = Number;
			Menupage.IsFromChallengespage = true;
			int _themenumber = UIcontrol.Levelselected % 3;
			GotoIngame("Theme"+themesnumbers[_themenumber]);
		}
		else
		{
			AdManager.instance.BuyItem(2,true, null);
		}
		Menupage.Playbuttonsound ();
	}
	void GotoIngame(string scenetoload)
	{
	  
		// The level name is stored for Loadinganim before the shared loading overlay is switched
		// on.
		Loadinganim.Levelname = "Multiplayer_scene";
		Menupage.Obj.Loadingset.SetActive (true);
	}
	 public void Loadinappnow()
	{
		AdManager.instance.BuyItem(2, true, null);
		Menupage.Playbuttonsound ();
	}
	public void ShowUpgradepage()
	{
		Debug.Log("upgrade C");
		MissionselectionDown ();
		Upgradepage.Obj.Invoke ("Upgradeup", 0.15f);
		Menupage.Playbuttonsound ();
	}
	public void ShowMenunow()
	{
		MissionselectionDown ();
		Menupage.Obj.Invoke ("Menupageup", 0.15f);
		Menupage.Playbuttonsound ();
	}
	public void Showmodenow()
	{
		MissionselectionDown ();
		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.15f);
		Menupage.Playbuttonsound ();
	}
	public void ShoTeamselectionnow()
	{
		MissionselectionDown ();
		Menupage.Playbuttonsound ();
	}
	public void Closepopup()
	{
		Menupage.Showfadeobj ();
		Invoke ("Disablenow",1);
	}
	void Disablenow()
	{
		this.gameObject.SetActive (false);
		
	}

}
