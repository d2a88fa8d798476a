/*
 * Editor tool with one-shot inspector checkboxes. These enable or disable every listed LODGroup,
 * refill the list from this object's children, or hand each LOD object to the Enablethemeobjects
 * list and hide it. Each checkbox clears itself before its work, so one tick runs once.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Lodstatus : MonoBehaviour
{
	public List<LODGroup> Alllodobjs;

	public bool Enablenow;

	public bool Disablenow;

	public bool Getnow;

	public bool Assignallobjectstoenabletheme;

	public Enablethemeobjects _Enablethemeref;

	private void Start()
	{
	}

	private void Update()
	{
		if (Enablenow)
		{
			Enablenow = false;
			for (int i = 0; i < Alllodobjs.Count; i++)
			{
				Alllodobjs[i].enabled = true;
			}
		}
		if (Disablenow)
		{
			Disablenow = false;
			for (int j = 0; j < Alllodobjs.Count; j++)
			{
				Alllodobjs[j].enabled = false;
			}
		}
		if (Getnow)
		{
			Getnow = false;
			Getobjs();
		}
		if (Assignallobjectstoenabletheme)
		{
			Assignallobjectstoenabletheme = false;
			for (int k = 0; k < Alllodobjs.Count; k++)
			{
				// _Enablethemeref must be assigned; each object is listed in Allthemeobjs and then
				// deactivated.
				_Enablethemeref.Allthemeobjs.Add(Alllodobjs[k].gameObject);
				Alllodobjs[k].gameObject.SetActive(false);
			}
		}
	}

	private void Getobjs()
	{
		// Cleared first so the list holds only the current children that have a LODGroup.
		Alllodobjs.Clear();
		Transform[] componentsInChildren = transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in componentsInChildren)
		{
			if (child.GetComponent<LODGroup>())
			{
				Alllodobjs.Add(child.GetComponent<LODGroup>());
			}
		}
	}
}
