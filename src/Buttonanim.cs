/*
 * Pops the object in from zero x and y scale with an overshooting ease each time it is enabled,
 * and restores its original scale when disabled.
 */
using UnityEngine;

public class Buttonanim : MonoBehaviour 
{
	Vector3 Initialscale = Vector3.zero;
	public float delayvalue = 1f;
	void Awake ()
	{
		Initialscale = transform.localScale;
	}

	void OnEnable ()
	{
		iTween.ScaleFrom(gameObject, iTween.Hash("x",0, "y", 0, "time", 0.5f, "delay", delayvalue, "easetype", "easeoutback"));
	}

	void OnDisable ()
	{
		transform.localScale = Initialscale;
		iTween.Stop (gameObject);
	}
}
