using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the theme's objects, which Lodstatus hands over inactive, and shows them when it starts.
/// </summary>
public class Enablethemeobjects : MonoBehaviour
{
	public List<GameObject> Allthemeobjs;

	void Start()
	{
		for (int i = 0; i < Allthemeobjs.Count; i++)
		{
			Allthemeobjs[i].SetActive(true);
		}
	}
}
