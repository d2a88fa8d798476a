/*
 * Starts hidden. Settingsup shows the page and fires Setin, and Closesettings fires Setout and
 * hides the page half a second later.
 */
using UnityEngine;

public class Settingspage : MonoBehaviour {
	public static Settingspage Obj;
	public Animator Setanim;

	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive (false);
	}

	public void Settingsup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
	}

	public void Closesettings()
	{
		Setanim.SetTrigger ("Setout");
		Invoke ("Disablenow", 0.5f);
		Menupage.Playbuttonsound ();
	}
	void Disablenow()
	{
		this.gameObject.SetActive (false);
	}
}
