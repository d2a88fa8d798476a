using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weapon page, and the home of the saved keys and the cash rules that every page uses.
/// </summary>
public class Upgradepage : MonoBehaviour {
	public static Upgradepage Obj;
	public static int Gunindexvalue = 0;
	public static string Totalcash = "Totalcash";
	public static string Gunsunlocked = "Gunsunlocked";
	public static string Charactersunlocked = "Charactersunlocked";
	public static string Totalmissionsunlocked = "Totalmissionsunlocked";
	public static string Grenadesavailable = "Grenadesavailable";
	public static string Launchersavailable = "Launchersavailable";
	public Animator Setanim;
	public GameObject Unlockallbutton,Lockobj;
	public Text Availablecahtext;

	void Awake()
	{
		Obj = this;
		// Starts hidden until another page invokes Upgradeup by name.
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// First launch only: gun 0 and character 0 unlocked, one mission open.
	/// </summary>
	public static void Initializedata()
	{
		if (PlayerPrefs.HasKey (Gunsunlocked))
			return;
		PlayerPrefs.SetString (Gunsunlocked, "1" + new string ('0', 34));
		PlayerPrefs.SetString (Charactersunlocked, "1" + new string ('0', 18));
		PlayerPrefs.SetInt (Totalmissionsunlocked, 1);
	}

	public void Upgradeup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		Menupage.Obj.Bgimage.gameObject.SetActive (true);
		Menupage.Obj.Bgimage.sprite = Menupage.Obj.Upgradebg;
		CheckGuns ();
		CheckCashfunc ();
	}
	public void UpgradeDown()
	{
		Setanim.SetTrigger ("Setout");
		Invoke ("Disablenow", 0.15f);
	}
	void Disablenow()
	{
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Multiplayer goes on to Photon, a campaign to the mission list. A locked gun is offered for
	/// sale instead, and the page stays.
	/// </summary>
	public void Playnow()
	{
		if (Gunlocked ()) {
			Loadinappnow ();
			return;
		}
		UpgradeDown ();
		if (Menupage.IsMultiplayer)
			Menupage.Obj.ConnectToPhoton ();
		else
			Missionselectionpage.Obj.Invoke ("Missionselectionup", 0.15f);
		Menupage.Playbuttonsound ();
	}

	/// <summary>
	/// Guns unlock only all together, through the purchase.
	/// </summary>
	public void Loadinappnow()
	{
		AdManager.instance.BuyItem (1, true, null);
		Menupage.Playbuttonsound ();
	}

	/// <summary>
	/// The arrows go through the guns of the saved unlock string, one a press.
	/// </summary>
	public void Nextbuttonclicked()
	{
		if (Gunindexvalue < PlayerPrefs.GetString (Gunsunlocked).Length - 1)
			Gunindexvalue++;
		CheckGuns ();
		Menupage.Playbuttonsound ();
	}
	public void Prevbuttonclicked()
	{
		if (Gunindexvalue > 0)
			Gunindexvalue--;
		CheckGuns ();
		Menupage.Playbuttonsound ();
	}

	public void CheckCashfunc()
	{
		Availablecahtext.text = CheckCash ().ToString ();
	}

	public void CheckGuns()
	{
		// The lock shows over a locked gun.
		Lockobj.SetActive (Gunlocked ());
	}

	/// <summary>
	/// One '0' or '1' per gun, as Checkunlockbutton reads it.
	/// </summary>
	static bool Gunlocked()
	{
		return PlayerPrefs.GetString (Gunsunlocked) [Gunindexvalue] != '1';
	}

	public static int CheckCash()
	{
		return Characterselection.CheckCash ();
	}
	public static void Addcash(int Cashvalue)
	{
		Characterselection.Addcash (Cashvalue);
	}
	public static void Deductcash(int Cashvalue)
	{
		Characterselection.Deductcash (Cashvalue);
	}
}
