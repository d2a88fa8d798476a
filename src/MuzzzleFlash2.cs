/*
 * Works like the first muzzle flash. The object hides itself at start, and each time it is enabled
 * it turns by a random yaw and blinks its renderer at random intervals between minWaitTime and
 * maxWaitTime.
 */
using UnityEngine;
using System.Collections;

public class MuzzzleFlash2 : MonoBehaviour 
{
	public float minWaitTime = 0;
	public float maxWaitTime = 0;

	public Renderer muzzleflash;
	void Start () 
	{

		gameObject.SetActive(false);

	}

	void OnEnable ()
	{
		muzzleflash = GetComponent<Renderer>();
		muzzleflash.enabled = true;
		transform.Rotate(0, Random.Range(359, 0), 0);

		StartCoroutine(Flashing());
	}

	IEnumerator Flashing ()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));

			muzzleflash.enabled = !muzzleflash.enabled;
		}
	}
}
