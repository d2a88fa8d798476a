/*
 * Hides its object at start. Each time it is enabled, it shows the renderer, turns the object by a
 * random yaw, and starts blinking the renderer at random intervals.
 */
using UnityEngine;
using System.Collections;

public class MuzzzleFlash1 : MonoBehaviour 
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
		// The integer Random.Range excludes its upper bound, so this adds 0 to 358 degrees.
		transform.Rotate(0, Random.Range(0, 359), 0);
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
