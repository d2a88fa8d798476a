/*
 * Lets the player pick solo or team mode. Either choice sets Menupage.IsSolomode, closes this page
 * and invokes Upgradepage's "Upgradeup" 0.15 seconds later. Closing waits 0.5 seconds before
 * deactivating, and unlike the other pages it does not show the fade object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Modeselectionpage : MonoBehaviour {
	public static Modeselectionpage Obj;
	public Animator Setanim;
	public Text Storetext;
	void Awake()
	{
		Obj = this;
		// The page starts hidden and Modeselectionup reveals it.
		this.gameObject.SetActive (false);
	}

	public void Modeselectionup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		Menupage.Obj.Bgimage.gameObject.SetActive (true);

		Menupage.Obj.Bgimage.sprite = Menupage.Obj.Teamselecitonbg;
		Storetext.text = Upgradepage.CheckCash ().ToString ();
	}
	public void ModeselectionDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
	}

	public void Closepopup()
	{
		// The half-second delay lets the "Setout" animation play before the object turns off.
		Invoke ("Disablenow",0.5f);
	}
	void Disablenow()
	{
		this.gameObject.SetActive (false);
		
	}
	public void Singmodesleected()
	{
		Menupage.IsSolomode = true;
		ShowUpgrade();
		Menupage.Playbuttonsound ();
	}
	public void ShowTeammode()
	{
		Menupage.IsSolomode = false;
		ShowUpgrade();
		Menupage.Playbuttonsound ();
	}
	public void ShowUpgrade()
	{
		Debug.Log("upgrade e");
		ModeselectionDown ();
		Upgradepage.Obj.Invoke ("Upgradeup", 0.15f);
	}
	public void ShowMenunow()
	{
		ModeselectionDown ();
		Menupage.Obj.Invoke ("Menupageup", 0.15f);
		Menupage.Playbuttonsound ();
	}
}
