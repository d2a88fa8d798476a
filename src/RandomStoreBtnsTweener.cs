/*
 * Each time the object is enabled, it pulses the next of the first five objects in obj with a
 * looping iTween scale named "mytween". The loop stops on disable.
 */
using UnityEngine;

public class RandomStoreBtnsTweener : MonoBehaviour {
	public GameObject[] obj;
	public float scalVal, timeToScale;
	public iTween.LoopType looptype;
	
	int i;
	void OnEnable()
	{
		// The first enable uses obj[0], and the fifth uses obj[4] and resets i, so obj needs at
		// least five entries.
		i++;
		Debug.Log (i + " randomnum");
		RandomObjTween ();
	}
	void RandomObjTween()
	{
		
		iTween.ScaleTo(obj[i - 1].gameObject,iTween.Hash("x",scalVal,"y",scalVal,"z",scalVal,"name","mytween","time",timeToScale,"looptype",looptype));
		
		if (i == 5) {
			i = 0;
		}
		Debug.Log (i+" randomnum++");
		
		
	}
	void OnDisable()
	{
		iTween.StopByName("mytween");
	}
}
