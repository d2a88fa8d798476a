/*
 * Toggles the attached Light on and off at random intervals between minWaitTime and maxWaitTime.
 * The flicker loop starts each time the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class LightFlickering : MonoBehaviour 
{
	public float minWaitTime = 0;
	public float maxWaitTime = 0;

	public Light MuzzleFlashLight;   

	void Start () 
	{
	}

	void OnEnable ()
	{
		MuzzleFlashLight = GetComponent<Light>();

		StartCoroutine(Flashing());
	}

	IEnumerator Flashing ()
	{
		while(true)
		{
			// Random.Range with two floats includes both ends. With both fields left at 0, the
			// light toggles once every frame.
			yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));

			MuzzleFlashLight.enabled = !MuzzleFlashLight.enabled; 
		}
	}
}
