using UnityEngine;
using UnityEngine.UI;

public class Storepage : MonoBehaviour {
	public static Storepage Obj;
	/// <summary>
	/// Where the store was opened from, so that back returns there.
	/// </summary>
	public static bool IsFromCharacter,IsFrommultiplayer;
	public Animator Setanim;
	public Text Availablecashtext;

	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive (false);
	}

	public void Storeup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		CheckCash ();
	}

	public void CheckCash()
	{
		Availablecashtext.text = Upgradepage.CheckCash ().ToString ();
	}

	/// <summary>
	/// Index 0 is the coin pack, the only consumable; the others name the unlocks of the
	/// non-consumable list, and one past its last entry (7) names its first, no ads.
	/// </summary>
	public void Buyitem(int index)
	{
		AdManager.instance.BuyItem (index % InAppController.instance.NonConsumableProducts.Length, index != 0, null);
		Menupage.Playbuttonsound ();
	}

	public void Backbtn()
	{
		Setanim.SetTrigger ("Setout");
		Invoke ("Disablenow", 0.15f);
		if (IsFromCharacter) {
			IsFromCharacter = false;
			Characterselection.mee.Invoke ("Characterup", 0.15f);
		} else if (IsFrommultiplayer) {
			IsFrommultiplayer = false;
			Dallelix_RoomSelection.mee.blackobj.SetActive (false);
			Dallelix_RoomSelection.mee.CheckCashfunc ();
		} else {
			Menupage.Obj.Invoke ("Menupageup", 0.15f);
		}
		Menupage.Playbuttonsound ();
	}
	void Disablenow()
	{
		this.gameObject.SetActive (false);
	}
}
