/*
 * Each time this object is enabled, it takes a pooled grenade, places it at startPoint and throws
 * it forward with an impulse. The object then deactivates itself after 0.15 s, so enabling it
 * again throws another grenade.
 */
using UnityEngine;

public class ThrowGrenade : MonoBehaviour
{
	public GameObject grenade;
	public Transform startPoint;
	public float throwForce = 15;
	private GameObject gren;
	void OnEnable () 
	{
		Debug.Log("No of times in grenade now...");
		if(Poolmanager.Obj)
		{
			gren = Poolmanager.Obj.GetPoolobject(18);
		}
		if(gren != null)
		{
			gren.transform.position = startPoint.position;
			gren.transform.rotation = startPoint.rotation;
			gren.GetComponent<Rigidbody>().AddForce(startPoint.forward * throwForce, ForceMode.Impulse);
		}

		// Clears any pending disable first, so a quick re-enable leaves only one scheduled
		// disable.
		CancelInvoke ("Disablethisobjnow");
		Invoke("Disablethisobjnow",0.15f);

	}


	void Disablethisobjnow()
	{
		gameObject.SetActive(false);
	}
}
