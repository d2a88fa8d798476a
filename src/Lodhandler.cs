/*
 * Runs in the editor as well as in play. Start gathers every object under this one that has a
 * LODGroup. In Update, three inspector checkboxes act as one-shot buttons and each resets itself
 * when used. Disableobjects leaves only each object's "Low" children active. Disablelods and
 * Enablelods switch the LODGroup components off or on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Lodhandler : MonoBehaviour
{
	public List<GameObject> Alllodobjects;

	public bool Disableobjects;

	public bool Disablelods;

	public bool Enablelods;

	private void Start()
	{
		// Cleared first, so a run in the editor does not add the same LOD objects again.
		Alllodobjects.Clear();
		// Includes this object itself, and by default only active children.
		Transform[] componentsInChildren = GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].GetComponent<LODGroup>())
			{
				Alllodobjects.Add(componentsInChildren[i].gameObject);
			}
		}
	}

	private void Update()
	{
		if (Disableobjects)
		{
			// Cleared before the work so each tick of the box runs the action once.
			Disableobjects = false;
			for (int i = 0; i < Alllodobjects.Count; i++)
			{
				// Each LOD object needs at least two children; both are hidden, then any whose
				// name contains "Low" is shown again.
				if (Alllodobjects[i].transform.GetChild(0))
				{
					Alllodobjects[i].transform.GetChild(0).gameObject.SetActive(false);
				}
				if (Alllodobjects[i].transform.GetChild(1))
				{
					Alllodobjects[i].transform.GetChild(1).gameObject.SetActive(false);
				}
				if (Alllodobjects[i].transform.GetChild(0).name.Contains("Low"))
				{
					Alllodobjects[i].transform.GetChild(0).gameObject.SetActive(true);
				}
				if (Alllodobjects[i].transform.GetChild(1).name.Contains("Low"))
				{
					Alllodobjects[i].transform.GetChild(1).gameObject.SetActive(true);
				}
			}
		}
		if (Disablelods)
		{
			Disablelods = false;
			// Switching a LODGroup off stops Unity from picking a level by distance, so the
			// children keep their current active state.
			for (int j = 0; j < Alllodobjects.Count; j++)
			{
				if (Alllodobjects[j].GetComponent<LODGroup>())
				{
					Alllodobjects[j].GetComponent<LODGroup>().enabled = false;
				}
			}
		}
		if (Enablelods)
		{
			Enablelods = false;
			for (int k = 0; k < Alllodobjects.Count; k++)
			{
				if (Alllodobjects[k].GetComponent<LODGroup>())
				{
					Alllodobjects[k].GetComponent<LODGroup>().enabled = true;
				}
			}
		}
	}
}
