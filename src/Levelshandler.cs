/*
 * Publishes itself in the static Obj during Awake and moves the chopper to the position of one
 * entry in Alllevels. Multiplayer picks the entry by M_IngameHandler.ChopperPos; otherwise the
 * selected level picks it.
 */
using System.Collections.Generic;
using TacticalAI;
using UnityEngine;

public class Levelshandler : MonoBehaviour
{
	public GameObject MainPlayerChar;

	public static Levelshandler Obj = null;

	public List<GameObject> Alllevels;

	public List<GameObject> Multiplayer_Alllevels;

	public GameObject Level1players;

	public GameObject Chopperobj;

	public static int ChopperRandPos;

	private void Awake()
	{
		Obj = this;
		if (Menupage.IsMultiplayer)
		{
			ChopperRandPos = M_IngameHandler.ChopperPos;
			Chopperobj.transform.position = Alllevels[ChopperRandPos].transform.position;
			Debug.Log(ChopperRandPos + " ####################################  Chopper Pos " + Chopperobj.transform.position);
		}
		else
		{
			Debug.Log("Level " + UIcontrol.Levelselected);
			// Levelselected counts from 1, so level 1 uses Alllevels[0].
			Chopperobj.transform.position = Alllevels[UIcontrol.Levelselected - 1].transform.position;
		}
	}
}
