/*
 * Runs the character-selection screen, which browses the models in Characters one index at a time.
 * Unlock state is stored in the PlayerPrefs string under Upgradepage.Charactersunlocked, one
 * character per index, where '1' means owned. Cash is the PlayerPrefs int under
 * Upgradepage.Totalcash. Characterup opens the screen and CharacterDown closes it. The next and
 * previous buttons change the shared static Charindexvalue and then call CheckChars, which shows
 * either the buy button with a price or the gun-selection page. Other pages reach this instance
 * through the static mee and use the static cash and unlock helpers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Characterselection : MonoBehaviour 
{
	public static Characterselection mee = null;
	public List<GameObject> Characters;
	public GameObject Buytbutton,Gunselectionpage;
	public GameObject Allcharacters,UpgardeObj;
	public GameObject Unlockallbutton,unlockpopup;
	public GameObject Charactercam;
	public Animator Setanim;
	public Color Colorvalue;
	/// <summary>
	/// Static, so the selected index survives the page being closed and reopened.
	/// </summary>
	public static int Charindexvalue = 0;
	public int[] Charprices;
	public Text _Pricetext;
	public Text Availablecahtext;
	public Image Nextbutton,Previousbutton;
	private Color col;
	// Use this for initialization
	void Awake () 
	{
		// mee is set before the object deactivates itself, so other code can still reach this
		// instance while the page is hidden.
		mee = this;
		gameObject.SetActive(false);
		Charactercam.SetActive(false);
	}
	int countpage = 0;
	private Vector3 pos;

	public Vector3[] Characterpositions;

	public Transform Camparentobj;
	/// <summary>
	/// Stores the camera-parent position in pos so that Characterup can reuse it, then raises the
	/// selected character into view.
	/// </summary>
	void OnEnable () 
	{
		pos.y = 0.15f;
		pos.x = 0;
		pos.z = -15f;
		Debug.Log("this is character page----*****" + Charindexvalue + "index");
		Camparentobj.transform.position = pos ;
		Characters[Charindexvalue].SetActive(true);
		iTween.MoveTo(Characters[Charindexvalue].gameObject,iTween.Hash("y",-0.2f,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));

	}

	/// <summary>
	/// Enabling this object at gameObject.SetActive(true) runs OnEnable, which places the camera
	/// parent and the current character again.
	/// </summary>
	public void Characterup ()
	{
		Camparentobj.transform.position = pos ;
		if(Allcharacters)
		{
			Allcharacters.SetActive(true);
		}
		gameObject.SetActive(true);
		Setanim.SetTrigger("Setin");
		Charactercam.SetActive(true);
		CheckChars();
		CheckCashfunc();
		Menupage.Obj.Bgimage.gameObject.SetActive(false);
		Menupage.Obj.AudiosourceMenu.mute = true;
		Menupage.Obj.Selectionaudiosource.mute = false;		
		// Counts the times the page is opened. On the 3rd, 6th and later multiples of three, the
		// unlock popup appears 1.5 s later, unless the saved unlock string equals the all-'1'
		// string.
		countpage++;
		if(countpage % 3 == 0 && PlayerPrefs.GetString(Upgradepage.Charactersunlocked) != "1111111111111111111")
		{	
			Invoke("Callcharacterpopup", 1.5f);
		}
	}
	public void closeunlockpopup()
	{
		unlockpopup.SetActive(false);
	}
	void Callcharacterpopup()
	{
		unlockpopup.SetActive(true);
	}
	public void CharacterDown ()
	{
		if(Allcharacters)
		{
			Allcharacters.SetActive(false);
		}
		Setanim.SetTrigger("Setout");
		Closepopup();
	}
	/// <summary>
	/// The fade object is shown first, and the camera and page are hidden 0.15 s later in
	/// Disablenow.
	/// </summary>
	public void Closepopup ()
	{
		Menupage.Showfadeobj();
		Invoke("Disablenow",0.15f);
	}

	void Disablenow ()
	{
		Charactercam.SetActive(false);
		gameObject.SetActive(false);
		Menupage.Obj.Bgimage.gameObject.SetActive(true);
	}
	public void ShowStorenow ()
	{
		CharacterDown();
		Storepage.IsFromCharacter = true;
		Storepage.Obj.Invoke("Storeup",0.15f);
		Menupage.Playbuttonsound();
	}
	/// <summary>
	/// Requires Characters to have an entry for every index up to Charprices.Length-1.
	/// </summary>
	public void Nextbuttonclicked()
	{
		if(Charindexvalue < Charprices.Length-1)
		{
			Charindexvalue++;
		}
		Characters[Charindexvalue].SetActive(true);

		// The old character slides down to local y -5 over 1 s while the new one rises to -0.2 in
		// 0.5 s. The old one is deactivated after 1 s, once its slide is over.
		iTween.MoveTo(Characters[Charindexvalue-1].gameObject,iTween.Hash("y",-5f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Characters[Charindexvalue].gameObject,iTween.Hash("y",-0.2f,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		Invoke("Deactiveplayerprev", 1f);

		CheckChars();	
		Menupage.Playbuttonsound();
	}
	void Deactiveplayerprev ()
	{
		Characters[Charindexvalue-1].SetActive(false);
	}
	void Deactiveplayernext ()
	{
		Characters[Charindexvalue+1].SetActive(false);
	}
	public void ShowMenunow ()
	{
		CharacterDown();
		Menupage.Obj.Invoke("Menupageup",0.15f);
		Menupage.Playbuttonsound();
	}
	public void Prevbuttonclicked ()
	{
		if(Charindexvalue > 0)
		{
			Charindexvalue--;
			Characters[Charindexvalue].SetActive(true);
		}
		iTween.MoveTo(Characters[Charindexvalue+1].gameObject,iTween.Hash("y",-5f,"time",1f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Characters[Charindexvalue].gameObject,iTween.Hash("y",-0.2f,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
		Invoke("Deactiveplayernext", 1f);

		CheckChars();
		Menupage.Playbuttonsound();
	}
	void LateUpdate ()
	{

	}
	/// <summary>
	/// Reads the unlock char at Charindexvalue. For example, with index 2 and string "1100…", the
	/// char is '0', so the buy button shows Charprices[2]. The arrow images also fade to alpha 0.5
	/// at either end of the range.
	/// </summary>
	public void CheckChars ()
	{
		Buytbutton.SetActive(false);
		Gunselectionpage.SetActive(false);
		// The saved string must be at least as long as Charprices. Otherwise the index lookup
		// throws.
		char[] charUnlockedvalue = PlayerPrefs.GetString(Upgradepage.Charactersunlocked).ToCharArray();
		if(charUnlockedvalue[Charindexvalue] == '1' )
		{
			Gunselectionpage.SetActive(true);
		}
		else
		{
			Buytbutton.SetActive(true);
			_Pricetext.text = Charprices[Charindexvalue].ToString ();
		}
		col = Previousbutton.color;
		col.a = 1f;
		Previousbutton.color =  col;
		Nextbutton.color = col;
		if(Charindexvalue <= 0)
		{
			col.a = 0.5f;
			Previousbutton.color =  col;
		}
		if(Charindexvalue >= Charprices.Length-1)
		{
			col.a = 0.5f;
			Nextbutton.color = col;
		}
	}
	/// <summary>
	/// When cash is enough, the character is unlocked and its price is subtracted from the
	/// PlayerPrefs total. Otherwise the purchase goes through AdManager. The closing CheckChars and
	/// CheckCashfunc calls refresh the buttons and the cash label either way.
	/// </summary>
	public void PurchaseCharnow ()
	{
		if(CheckCash() >= Charprices[Charindexvalue])
		{
			Unlockcharnow(Charindexvalue);
			CheckChars();
			Deductcash(Charprices[Charindexvalue]);
		}
		else
		{
			Debug.Log("Load in app now " + Charindexvalue);
			AdManager.instance.BuyItem(6, true, null);
		}
		CheckChars();
		CheckCashfunc();
		Menupage.Playbuttonsound();
	}
	public void Gotoupgrade ()
	{
		Debug.Log(("upgrade A"));
		CharacterDown();
		UpgardeObj.SetActive(true);
		Upgradepage.Obj.Invoke("Upgradeup",0.15f);
	}
	public void CheckCashfunc ()
	{		
		Availablecahtext.text = CheckCash().ToString();
	}

	/// <summary>
	/// Replaces only the char at indexvalue with '1' and writes the whole string back, leaving the
	/// other characters' states as they were.
	/// </summary>
	public static void Unlockcharnow (int indexvalue)
	{
		char[] charUnlockedvalue = PlayerPrefs.GetString(Upgradepage.Charactersunlocked).ToCharArray();
		charUnlockedvalue[indexvalue] = '1';
		PlayerPrefs.SetString(Upgradepage.Charactersunlocked,new string(charUnlockedvalue));	
	}

	/// <summary>
	/// Reads, adds and writes back. A missing key reads as 0.
	/// </summary>
	public static void Addcash (int Cashvalue)
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash,PlayerPrefs.GetInt(Upgradepage.Totalcash) + Cashvalue);
	}

	public static void Deductcash (int Cashvalue)
	{
		PlayerPrefs.SetInt(Upgradepage.Totalcash,PlayerPrefs.GetInt(Upgradepage.Totalcash) - Cashvalue);
	}

	public static int CheckCash ()
	{
		return PlayerPrefs.GetInt(Upgradepage.Totalcash);
	}
}
