/*
 * Runs the main menu page and holds static flags, such as the multiplayer, solo, mission and night
 * switches, that other pages and scenes read. The static Obj lets other pages reach this instance
 * for the shared background image, music sources, loading overlay and button sound. Leaving the
 * menu calls MenupageDown, which plays "Setout", shows the fade object and disables the page 1
 * second later. The target page's own "up" method is invoked 0.15 seconds later. Menupageup
 * reverses this: it reactivates the page, restores the background and music, and slides the
 * character back in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class Menupage : MonoBehaviour {
	public static Menupage Obj;
	public GameObject MenuChar;
	public Animator Setanim,Bganim;
	public GameObject Fadeobj;
	public static  bool Isstarted;
	public AudioSource AudiosourceMenu;
	public AudioSource Selectionaudiosource;

	public static int Zoneselected=1;
	public static bool Checkistwoway;
	 public static bool IsSolomode = true;
	public static bool Missionmode;
	public static bool Nightmode;
	public static bool IsMultiplayer;
	public static bool IsFromChallengespage;
	public static bool IsFromDayNightmodepage;
	public Image Bgimage;
	public Sprite Normlabg,Levelsbg,Upgradebg,Teamselecitonbg;
	public GameObject Loadingset;
	public AudioSource Butttonsound;
	public Color Colorvalue;
	public GameObject UpgardeObj,Characterobj;

	void Awake()
	{
		// Obj is set in Awake so other pages can use Menupage.Obj from their own Start and button
		// handlers.
		Obj = this;
		Upgradepage.Initializedata ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Start()
	{
		Debug.Log ("Menu Page ");
		Bgimage.sprite = Normlabg;
		// Entering the menu always resets to single-player until Gotomultiplayer sets the flag
		// again.
		IsMultiplayer = false;
		AudiosourceMenu.Play ();
		Selectionaudiosource.Play ();
		Loadingset.SetActive (false);
		Obj.AudiosourceMenu.mute = false;
		// Both tracks keep playing, and pages switch music only by toggling mute.
		// Missionselectionup mutes this menu track and unmutes the selection track.
		Obj.Selectionaudiosource.mute = true;
		if (AdManager.instance) {
			AdManager.instance.RunActions(AdManager.PageType.Menu,1,0);
		}
	}
	public void Menupageup()
	{
		gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		Bgimage.gameObject.SetActive(true);
		Bgimage.sprite = Normlabg;
		BganimStatus(true,Colorvalue);
		Obj.AudiosourceMenu.mute = false;
		Obj.Selectionaudiosource.mute = true;
		// This slides the character to local x = -1.52 over 0.5 seconds. MenupageDown moves it out
		// to -15 without setting a time.
		iTween.MoveTo (MenuChar.gameObject, iTween.Hash ("x", -1.52, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.linear));

	}
	public void MenupageDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
		iTween.MoveTo (MenuChar.gameObject, iTween.Hash ("x",-15 , "islocal", true, "easetype", iTween.EaseType.linear));


	}

	public void ShowMissionsspage()
	{
		// The delayed Invoke lets this page's Setout begin before the next page starts to rise.
		Missionselectionpage.Obj.Invoke("Missionselectionup",0.15f);
		MenupageDown ();
		Playbuttonsound ();
	}
	public void ShowTeamselecionpage()
	{
	
		MenupageDown ();
		Playbuttonsound ();
	}
	public void ShowUpgradenow(bool campaignmodestatus)
	{

		MenupageDown ();
		IsSolomode = true;
		IsMultiplayer = false;
		// The character page object is activated before its "Characterup" is invoked on it.
		Characterobj.SetActive (true);
		Characterselection.mee.Invoke ("Characterup",0.15f);
		Debug.Log("character page------");
		Playbuttonsound ();
	}
	public void Gotomultiplayer()
	{
		// This mirrors ShowUpgradenow with the flags reversed: multiplayer on and solo off.
		IsMultiplayer = true;
		IsSolomode = false;
		MenupageDown ();
		Characterobj.SetActive (true);
		Characterselection.mee.Invoke ("Characterup",0.15f);
	}
																										
	public void ConnectToPhoton()
	{
		Debug.Log ("connect to photon");
		CommonLoading.showLoading ();
		MenupageDown ();
		Photonmanager.mee.Start_PhotonManger ();
		Playbuttonsound ();
	}

	public void ShowSettingsnow()
	{
		Settingspage.Obj.Invoke("Settingsup",0f);
		Playbuttonsound ();
	
	}
	public void Closepopup()
	{
		Showfadeobj ();
		// The fade shows at once and the page is disabled 1 second later, which gives the Setout
		// animation time to play.
		Invoke ("Disablenow",1);
	}
	void Disablenow()
	{
		gameObject.SetActive (false);

	}
	public static void Showfadeobj()
	{
		Obj.Fadeobj.SetActive (true);

	}


	public void Showachievements()
	{
		AdManager.instance.ShowAchievements ();

	}
	public void Showleaderboard()
	{

		AdManager.instance.ShowLeaderBoards ();
	}

	public void BganimStatus(bool status,Color colorvalue)
	{
		Obj.Bganim.enabled = status;
		Color _alphaval = Obj.Bganim.GetComponent<Image> ().color;
		// The incoming colour replaces the whole Image colour, alpha included.
		_alphaval = colorvalue;
		Obj.Bganim.GetComponent<Image> ().color = _alphaval;
	}

	public static void Playbuttonsound()
	{
		// The null check lets other pages call this static method even when no menu instance
		// exists.
		if(Obj!=null)
		{
			Obj.Butttonsound.Play ();
		}

	}
	public void ShowModeselectionpage()
	{
		MenupageDown ();
		Modeselectionpage.Obj.Invoke("Modeselectionup",0.15f);
		Playbuttonsound ();
	}
}
