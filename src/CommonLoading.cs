using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading cover and toast messages, kept from the boot scene through every scene load.
/// </summary>
public class CommonLoading : MonoBehaviour {
	public static CommonLoading mee;
	public GameObject Loadingobj,Toastobj;
	public Text Toasttext;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad (gameObject);
		Loadingobj.SetActive (false);
		Toastobj.SetActive (false);
	}

	public static void showLoading()
	{
		if (mee)
			mee.Loadingobj.SetActive (true);
	}

	public static void hideLoading()
	{
		if (mee)
			mee.Loadingobj.SetActive (false);
	}

	public static void showToastMsg(string msg)
	{
		Debug.Log ("Toast: " + msg);
		if (!mee)
			return;
		mee.Toasttext.text = msg;
		mee.Toastobj.SetActive (true);
		// A new toast restarts the two seconds.
		mee.CancelInvoke ("Hidetoast");
		mee.Invoke ("Hidetoast", 2f);
	}
	void Hidetoast()
	{
		Toastobj.SetActive (false);
	}
}
