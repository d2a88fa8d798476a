/*
 * Pooled projectile that explodes either when its countdown ends or on its first collision. An
 * explosion places a pooled effect at the projectile, damages the player if within 11 units, and
 * damages living HitBox colliders named "NeckHead" within 15 units. It then deactivates itself and
 * zeroes its velocity so the pool can reuse it. A direct hit also damages a tagged HitBox or AI
 * target.
 */
using UnityEngine;
using TacticalAI;

public class ProjectileDestoy : MonoBehaviour {

	public float delay = 2f;
	public float radius = 5f;
	public float force = 500f;
	public GameObject explosionEffect;
	public GameObject rocket;

	float countdown = 0.0f;

	bool hasExploded = false;
	private float dist;
	public GameObject Explosionobj;
	void OnEnable () 
	{
	
		// The timer and flag are reset on every enable, because pooled instances are reused rather
		// than created anew.
		countdown = delay;
		hasExploded = false;
	}

	void Update ()
	{

		countdown -= Time.deltaTime;

		if(countdown <= 0f && hasExploded == false)
		{
			Explode();

			hasExploded = true;
		}
	}

	void OnCollisionEnter (Collision col)
	{

		// Explode runs, and deactivates the object, before the direct-hit damage below. That
		// damage still applies within this same call.
		Explode();

		hasExploded = true;           
		if(col.transform.tag == "HitBox")
		{
			if(col.transform.GetComponent<HitBox>())
			{
				if(col.transform.GetComponent<HitBox>().myScript.health > 0)
				{
					if(col.transform.GetComponent<HitBox>())
					{
						col.transform.GetComponent<HitBox>().ApplyDamage(100, 40, transform.forward ,false,true);
						Debug.Log("No of times...");
					}
				}
			}
		}

		if(col.transform.tag == "AIhitbox")
		{
			if(col.transform.root.GetComponent<AIplayerflycontroller>())
			{
				col.transform.root.GetComponent<AIplayerflycontroller>().CheckHealth(100);
			}
		}


	}

	void Explode ()
	{
		if(Poolmanager.Obj)
		{
			Explosionobj = Poolmanager.Obj.GetPoolobject(20);
		}
		if(Explosionobj != null)
		{
			Explosionobj.transform.position = transform.position;
		}
		// Within 11 units the player loses 30 and the camera shakes, unless Finalbulletnow is set.
		dist = Vector3.Distance(transform.position,playercontroller.Obj.transform.position);
		if(dist < 11 )
		{
			if(!playercontroller.Obj.Finalbulletnow)
			{
				playercontroller.Obj.DamagePlayer(30);
				playercontroller.Obj.Playercamanim.SetTrigger("Shake");
			}
		}
		Collider[] colliders = Physics.OverlapSphere(transform.position, 15);

		for(int i=0; i< colliders.Length;i++)
		{

			if(colliders[i].name == "NeckHead")
			{
				if(colliders[i].GetComponent<HitBox>())
				{
					if(colliders[i].GetComponent<HitBox>().myScript.health > 0)
					{
						if(colliders[i].GetComponent<HitBox>())
						{

							colliders[i].GetComponent<HitBox>().ApplyDamage(100, 0, transform.forward ,false,true);
							Debug.Log("No of times...");
						}
					}
				}
			}
		}

		Disableit ();
	}	

	/// <summary>
	/// Zeroing both velocities keeps a reused instance from carrying over its old motion when it is
	/// next taken from the pool.
	/// </summary>
	void Disableit ()
	{
		hasExploded = false;
		gameObject.SetActive(false);

		if(GetComponent<Rigidbody>())
		{

			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}

	}
}
