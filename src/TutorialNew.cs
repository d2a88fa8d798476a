/*
 * Shows level 1 control hints: flight hints from Playerflycontroller (or after 3 s in single
 * player), shooting hints after landing, with a shared background.
 */
using UnityEngine;

public class Tutorialnew : MonoBehaviour {

	public GameObject Flycontrolset,Shootcontrolset,Bgobj;

	public static Tutorialnew Obj;
	void Awake()
	{
		if(UIcontrol.Levelselected!=1)
		{
			gameObject.SetActive(false);
			return;
		}
		
		Obj=this;
	}

	void Start () 
	{
		if(!Menupage.IsMultiplayer)
		Invoke("ShowFlycontrolset",3f);

	}

	public void ShowFlycontrolset()
	{

		if(Menupage.IsMultiplayer)
		{
			Debug.Log(PlayerPrefs.GetInt("MplayCount")+"multiplayer");
			// In multiplayer, hints hide once MplayCount exceeds 1.
			if(PlayerPrefs.GetInt("MplayCount")>1)
			{
				gameObject.SetActive(false);
				Bgobj.SetActive(false);
			}
			
		}
		else
		Flycontrolset.SetActive(true);
	}

	public void Hideflycontrolset()
	{
		Flycontrolset.SetActive(false);
	}

	public void Showshootcontrolset()
	{
		Bgobj.SetActive(true);
		Shootcontrolset.SetActive(true);
		// The background ends up visible only while this object itself is active.
		Bgobj.SetActive(gameObject.activeSelf);

	}
	public void Hideshootcontrolset()
	{
		Shootcontrolset.SetActive(false);
		gameObject.SetActive(false);
	}
	void OnEnable()
	{

	}
	void OnDisable()
	{
		// Hiding the hints also hides their background.
		Bgobj.SetActive(false);

		
	}
}
