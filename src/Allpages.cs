/*
 * Holds three menu page objects and exposes the instance statically.
 */
using UnityEngine;

public class Allpages : MonoBehaviour {
	public GameObject MenuPage,MultiplayerPage,Missionselectionpage;
	public static Allpages mee;
	void Start () {
		mee = this;
	}
	

	void Update () {
		
	}
}
