using UnityEngine;

public class Projectile : MonoBehaviour {
	public Rigidbody projectilePrefab;
	public float Force = 1000.0f;
	public Transform barrelEnd;
	Rigidbody rocketInstance;

	void OnEnable () {

	}

	public void FireNow () 
	{
		// Take a rocket from the pool and launch it from the barrel end
		if(Poolmanager.Obj) 
		{
			rocketInstance = Poolmanager.Obj.GetPoolobject(19).GetComponent<Rigidbody>();
		}
		if(rocketInstance != null) 
		{
			rocketInstance.transform.position = barrelEnd.position;
			rocketInstance.transform.rotation = barrelEnd.rotation;
			// Applied once with the default ForceMode.Force, so the impulse is Force times the
			// fixed timestep, e.g. 1000 * 0.02 = 20.
			rocketInstance.AddForce(barrelEnd.forward * Force);
		}
	}

	void Update () 
	{

	}
}
