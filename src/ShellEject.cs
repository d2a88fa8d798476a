using UnityEngine;

public class ShellEject : MonoBehaviour 
{
	public int ejectSpeed = 20;
	public Rigidbody bulletCasing;
	public float fireRate = 0.1f; 
	private float nextFire;

	void Update () 
	{
		// Fires at most once per fireRate seconds while held; fireRate 0.1 gives up to 10 casings
		// per second.
		if(Input.GetMouseButton(0) && Time.time > nextFire)// Left mouse button
		{
			nextFire = Time.time + fireRate;
			Rigidbody casingInstance;
			
			//Creates instance of shell
			casingInstance = Instantiate(bulletCasing, transform.position, transform.rotation) as Rigidbody;

			//Sets the velocity of the ejected shell
			casingInstance.velocity = transform.TransformDirection(-3, Random.Range(4, 6), Random.Range(0,-2));
		}
	}
}
