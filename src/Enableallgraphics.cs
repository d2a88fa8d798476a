/*
 * Activates every object of Allgraphics when Showgraphicsnow is called.
 */
using UnityEngine;

public class Enableallgraphics : MonoBehaviour
{
	public GameObject[] Allgraphics;

	public void Showgraphicsnow()
	{
		for (int i = 0; i < Allgraphics.Length; i++)
		{
			Allgraphics[i].SetActive(true);
		}
	}
}
