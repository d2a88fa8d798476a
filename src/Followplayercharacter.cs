/*
 * Eases this object toward Followobj at a rate taken from the player's speed, and keeps it facing
 * Lookobj.
 */
using TacticalAI;
using UnityEngine;

public class Followplayercharacter : MonoBehaviour
{
	public GameObject Followobj;

	public GameObject Lookobj;

	public Rigidbody Playerrigidbody;

	public Playerflycontroller _playerflycontroller;

	public float speed = 5f;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		// 10 m/s gives a rate of 2; Flycount 1 forces 5, and Flycount 0 at rest uses 0.5 so the
		// object still closes in.
		speed = Playerrigidbody.velocity.magnitude / 5f;
		if (_playerflycontroller.Flycount == 1)
		{
			speed = 5f;
		}
		if (_playerflycontroller.Flycount == 0 && speed == 0f)
		{
			speed = 0.5f;
		}
		transform.position = Vector3.Lerp(transform.position, Followobj.transform.position, speed * Time.deltaTime);
		transform.LookAt(Lookobj.transform);
	}
}
