/*
 * Runs two shop popups, one for grenades and one for launchers, both paid from the cash that
 * Upgradepage stores. A purchase checks that cash covers the price at the given index, deducts it
 * and adds the matching count to a PlayerPrefs counter. The text fields refresh even when the
 * purchase is refused, and Upgradepage's cash display is refreshed when that page exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Purchasegrenades : MonoBehaviour {
	//Grenades
	[Header("GRENADES")]
	public GameObject Granadepopup;
	/// <summary>
	/// Grenadesprices[i] is the cost of Assigngrenades[i] grenades. Every index a button passes
	/// must be valid in both arrays, and the same holds for the two launcher arrays.
	/// </summary>
	public int[] Grenadesprices;
	public int[] Assigngrenades;
	public Text Availabetext1;
	public Text Availabletext2;
	public Text Availablegrenadestext;
	public Text Availablelaunchertext;
	//Launcher
	[Header("LAUNCHERS")]
	public GameObject Launcherpopup;
	public int[] Launcherprices;
	public int[] AssignLauncher;
	void Awake()
	{
		// Closing both popups in Awake starts them hidden and fills their text fields.
		CloseGreandepoupup ();
		CloseLauncherpoupup ();
	}
	public void Purchasegrenadesnow(int indexvalue)
	{
		// With 300 cash and a price of 500, nothing is deducted or added, and only the text is
		// refreshed.
		if (Upgradepage.CheckCash () >= Grenadesprices [indexvalue]) {
			Upgradepage.Deductcash(Grenadesprices[indexvalue]);
			// GetInt returns 0 for a missing key, so the first purchase counts up from zero.
			PlayerPrefs.SetInt(Upgradepage.Grenadesavailable,PlayerPrefs.GetInt(Upgradepage.Grenadesavailable)+Assigngrenades[indexvalue]);
		}
		Availabetext1.text = Upgradepage.CheckCash ().ToString ();
		Availablegrenadestext.text =PlayerPrefs.GetInt(Upgradepage.Grenadesavailable).ToString ();
		if (Upgradepage.Obj) {
			Upgradepage.Obj.CheckCashfunc();
		}
	}
	public void OpenGreandepoupup()
	{
		Availabetext1.text = Upgradepage.CheckCash ().ToString ();
		Availablegrenadestext.text =PlayerPrefs.GetInt(Upgradepage.Grenadesavailable).ToString ();
		Granadepopup.SetActive (true);
	}
	public void CloseGreandepoupup()
	{
		Granadepopup.SetActive (false);
		Availabetext1.text = Upgradepage.CheckCash ().ToString ();
		Availablegrenadestext.text =PlayerPrefs.GetInt(Upgradepage.Grenadesavailable).ToString ();
	}

	public void PurchaseLaunchersnow(int indexvalue)
	{
		if (Upgradepage.CheckCash () >= Launcherprices [indexvalue]) {
			Upgradepage.Deductcash(Launcherprices[indexvalue]);
			PlayerPrefs.SetInt(Upgradepage.Launchersavailable,PlayerPrefs.GetInt(Upgradepage.Launchersavailable)+AssignLauncher[indexvalue]);
		}
		Availabletext2.text = Upgradepage.CheckCash ().ToString ();
		Availablelaunchertext.text = PlayerPrefs.GetInt(Upgradepage.Launchersavailable).ToString ();
		if (Upgradepage.Obj) {
			Upgradepage.Obj.CheckCashfunc();
		}
	}
	public void CloseLauncherpoupup()
	{
		Debug.Log ("Exists... in ...this...");
		Launcherpopup.SetActive (false);
		Availabletext2.text = Upgradepage.CheckCash ().ToString ();
		Availablelaunchertext.text = PlayerPrefs.GetInt(Upgradepage.Launchersavailable).ToString ();
	}
	public void OpenLauncherpoupup()
	{
		Availabletext2.text = Upgradepage.CheckCash ().ToString ();
		Availablelaunchertext.text = PlayerPrefs.GetInt(Upgradepage.Launchersavailable).ToString ();
		Launcherpopup.SetActive (true);
	}
}
