using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools per kind: 0 hit effect, 18 grenade, 19 rocket, 20 explosion.
/// </summary>
public class Poolmanager : MonoBehaviour {
	public static Poolmanager Obj;
	/// <summary>
	/// The template of each kind, indexed by kind; empty kinds stay null.
	/// </summary>
	public GameObject[] Poolprefabs;
	/// <summary>
	/// Seconds an object of the kind stays out before it returns; 0 leaves that to the object.
	/// </summary>
	public float[] Lifetimes;
	public int Poolsize = 5;
	List<GameObject>[] pools;

	void Awake()
	{
		Obj = this;
		pools = new List<GameObject>[Poolprefabs.Length];
		for (int i = 0; i < Poolprefabs.Length; i++) {
			pools[i] = new List<GameObject> ();
			for (int j = 0; Poolprefabs[i] != null && j < Poolsize; j++)
				Addone (i);
		}
	}

	/// <summary>
	/// A free (inactive) object of the kind, activated; when all are out, one more is made.
	/// </summary>
	public GameObject GetPoolobject(int kind)
	{
		GameObject free = pools[kind].Find (obj => !obj.activeSelf) ?? Addone (kind);
		free.SetActive (true);
		if (Lifetimes[kind] > 0)
			StartCoroutine (Returnlater (free, Lifetimes[kind]));
		return free;
	}

	GameObject Addone(int kind)
	{
		GameObject obj = Instantiate (Poolprefabs[kind]);
		obj.SetActive (false);
		obj.transform.parent = transform;
		pools[kind].Add (obj);
		return obj;
	}

	IEnumerator Returnlater(GameObject obj, float time)
	{
		yield return new WaitForSeconds (time);
		obj.SetActive (false);
	}
}
