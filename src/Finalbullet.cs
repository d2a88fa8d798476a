/*
 * Runs the final bullet shot, seen through a follow camera that tracks the bullet and then
 * whatever it hits. OnEnable blanks the main and weapon cameras, shows only the selected gun and
 * plays the first clip. After 0.15 s it sets Movenow, and FixedUpdate then drives the bullet
 * forward at a rising speed. The first hit ends the shot: a short forward raycast or a trigger
 * contact with a HitBox. That hit pushes and death-checks the target, freezes the bullet, turns
 * the camera to the hit object, places a pooled effect and plays the second clip. It also shows
 * level complete 3 s later, and Lookcharacternow stops any later hit from repeating this.
 */
using TacticalAI;
using UnityEngine;

public class Finalbullet : MonoBehaviour
{
	public Rigidbody Bulletobj;

	public Camera Maincamera;

	public Camera Weaponcamera;

	public Camera Followcamera;

	public Transform Followobj;

	public Transform Bullettransform;

	public Animator[] Allanimators;

	public Animation[] Allanimationsref;

	public Vector3 pos;

	public Vector3 rot;

	public bool Lookcharacternow;

	public bool Movenow;

	public static Vector3 Finalcharacterpos;

	public static Vector3 Finalcampos;

	public static Vector3 Finalcamrot;

	private float distance;

	public AudioClip[] Clips;

	public AudioSource Source;

	public Vector3[] Allgunspos;

	public Vector3[] Allgunsrot;

	public GameObject[] Allweapons;

	private RaycastHit hit;

	private GameObject Characterobj;

	private float speed = 0.5f;

	private void OnEnable()
	{
		// A culling mask of 0 renders no layers, so only the follow camera shows the shot.
		Maincamera.cullingMask = 0;
		Weaponcamera.cullingMask = 0;
		for (int i = 0; i < Allweapons.Length; i++)
		{
			Allweapons[i].SetActive(false);
		}
		// Upgradepage.Gunindexvalue must be a valid index into Allweapons.
		Allweapons[Upgradepage.Gunindexvalue].SetActive(true);
		Allanimators[0].transform.localScale = Vector3.zero;
		Followcamera.fieldOfView = 15f;
		Bulletobj.isKinematic = false;
		Invoke("Enablemovenow", 0.15f);
		// Read once per enable; half of it is the top speed in FixedUpdate.
		distance = Vector3.Distance(playercontroller.Obj.transform.position, Finalcharacterpos);
		if (Source)
		{
			Source.clip = Clips[0];
			Source.loop = false;
			Source.Play();
		}
	}

	private void Enablemovenow()
	{
		Movenow = true;
	}

	private void Enabletimescalenow()
	{
		Time.timeScale = 1f;
	}

	private void FixedUpdate()
	{
		if (!Movenow)
		{
			return;
		}
		Bulletobj.velocity = transform.forward * speed;
		speed += 0.5f;
		// Speed rises 0.5 per physics step from 0.5 up to distance / 2; with distance 40 it
		// reaches 20 after 39 steps.
		speed = Mathf.Clamp(speed, 0.5f, distance / 2f);
		Followcamera.fieldOfView += 0.5f;
		// The view widens 0.5 per step from 15 to 80, which takes 130 steps.
		Followcamera.fieldOfView = Mathf.Clamp(Followcamera.fieldOfView, 15f, 80f);
		Bullettransform.transform.Rotate(0f, 0f, 50f);
		// The 0.5 ray length means a hit counts only just in front of the bullet.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 0.5f))
		{
			if (Lookcharacternow)
			{
				return;
			}
			if (hit.transform.GetComponent<HitBox>())
			{
				StartCoroutine(hit.transform.GetComponent<HitBox>().AddForceVector(transform.forward * 50f));
				hit.transform.GetComponent<HitBox>().myScript.DeathCheck(IsGrenadeBlast: false);
			}
			// Kinematic stops physics from moving the bullet further once it has hit.
			Bulletobj.isKinematic = true;
			Lookcharacternow = true;
			Characterobj = hit.transform.gameObject;
			Bullettransform.gameObject.SetActive(false);
			if (Poolmanager.Obj)
			{
				GameObject poolobject = Poolmanager.Obj.GetPoolobject(0);
				if (poolobject != null)
				{
					poolobject.transform.position = hit.point;
				}
				if (Source)
				{
					Source.clip = Clips[1];
					Source.loop = false;
					Source.Play();
				}
			}
			if (UIcontrol.Obj)
			{
				UIcontrol.Obj.Invoke("ShowLevelComplete", 3f);
			}
		}
	}

	private void LateUpdate()
	{
		if (!Lookcharacternow)
		{
			// LateUpdate runs after movement, so the camera aims at this frame's final bullet or
			// target position.
			Followcamera.transform.LookAt(Bulletobj.transform);
		}
		else
		{
			Followcamera.transform.LookAt(Characterobj.transform);
		}
	}

	public void Enablefinalbullet()
	{
	}

	/// <summary>
	/// Same hit handling as the raycast path; the effect goes to the bullet's own position because
	/// a trigger gives no hit point.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		if (col.transform.GetComponent<HitBox>())
		{
			if (Lookcharacternow)
			{
				return;
			}
			if (col.transform.GetComponent<HitBox>())
			{
				StartCoroutine(col.transform.GetComponent<HitBox>().AddForceVector(transform.forward * 50f));
				col.transform.GetComponent<HitBox>().myScript.DeathCheck(IsGrenadeBlast: false);
			}
			Bulletobj.isKinematic = true;
			Lookcharacternow = true;
			Characterobj = col.transform.gameObject;
			Bullettransform.gameObject.SetActive(false);
			if (Poolmanager.Obj)
			{
				GameObject poolobject = Poolmanager.Obj.GetPoolobject(0);
				if (poolobject != null)
				{
					poolobject.transform.position = transform.position;
				}
				if (Source)
				{
					Source.clip = Clips[1];
					Source.loop = false;
					Source.Play();
				}
			}
			if (UIcontrol.Obj)
			{
				UIcontrol.Obj.Invoke("ShowLevelComplete", 3f);
			}
		}
	}
}
