/*
 * Orbit camera that circles a target at angles x (yaw) and y (pitch) and at a set distance. Every
 * physics step Follownow computes the pose from these and eases the camera toward it. Speed
 * follows the player's rigidbody, and Flycount changes both speed and distance. Touch drags rotate
 * the view, except for touches that start over the fly joystick, and tutorial mode blocks
 * rotation. Start seeds the angles from the current rotation and fixes distance limits at 10.
 */
using System;
using System.Collections.Generic;
using TacticalAI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour
{
	public Transform target;

	private Rigidbody rigidbody;

	public float distance = 5f;

	public float xSpeed = 120f;

	public float ySpeed = 120f;

	public float yMinLimit = -20f;

	public float yMaxLimit = 80f;

	private float distanceMin = 0.5f;

	private float distanceMax = 15f;

	[HideInInspector]
	public float x;

	[HideInInspector]
	public float y;

	[HideInInspector]
	public float Speedofcam = 5f;

	public float Desiredcamspeed = 8f;

	private int Ignorevalue = -1;

	private LayerMask _Layermaskval;

	public bool IsTutorial;

	public bool IsRestrictCamera;

	private Tutorial _Tutorialobj;

	private float Diff;

	public GraphicRaycaster _Raycaster;

	public EventSystem _Eventsystemref;

	private PointerEventData _pointereventdata;

	public GameObject _PlayerObject;

	public Rigidbody _Playerrigidbody;

	public Playerflycontroller _Playerflycontroller;

	public AudioListener MAudioListner;

	private float Xdiff;

	private float Ydiff;

	private float Xdiff1;

	private float Ydiff1;

	private RaycastHit hit;

	private Ray ray;

	private Vector3 negDistance;

	private Vector3 position;

	private Quaternion rotation;

	public GameObject RefObj;

	public GameObject RefObjLook;

	public static bool isRotatenow = false;

	public float Lerp_Roation = 15f;

	public float Lerp_Position = 10f;

	private void Start()
	{
		IsTutorial = IsRestrictCamera = false;
		Vector3 eulerAngles = transform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		_Layermaskval = 15;
		// 15 sets the bits for layers 0 to 3; the inversion selects every layer except those four.
		_Layermaskval = ~(int)_Layermaskval;
		Speedofcam = 0f;
		Input.multiTouchEnabled = true;
		if (Tutorial.Obj)
		{
			_Tutorialobj = Tutorial.Obj;
			IsTutorial = true;
			IsRestrictCamera = true;
		}
		yMinLimit = 5f;
		// Equal limits pin the zoom: the clamp in Follownow keeps distance at 10 whatever the
		// scroll wheel does.
		distanceMin = distanceMax = 10f;
		isRotatenow = false;
		// With no touch index this only clamps the pitch read from the starting rotation.
		Rotatenow();
		_pointereventdata = new PointerEventData(_Eventsystemref);
	}

	private void FixedUpdate()
	{
		Follownow();
		if (Input.touchCount < 0)
		{
			return;
		}
		for (int i = 0; i < Input.touches.Length; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				// A new touch stores its first delta as a baseline in Xdiff and Ydiff.
				isRotatenow = true;
				Xdiff = Input.GetTouch(i).deltaPosition.x;
				Ydiff = Input.GetTouch(i).deltaPosition.y;
			}
			if (isRotatenow)
			{
				Xdiff1 = Input.GetTouch(i).deltaPosition.x;
				Ydiff1 = Input.GetTouch(i).deltaPosition.y;
				Xdiff1 -= Xdiff;
				Ydiff1 -= Ydiff;
				if (IsTutorial && IsRestrictCamera)
				{
					// This return ends the whole step, so later touches are not handled either.
					return;
				}
				_pointereventdata.position = Input.GetTouch(i).position;
				List<RaycastResult> list = new List<RaycastResult>();
				_Raycaster.Raycast(_pointereventdata, list);
				for (int j = 0; j < list.Count; j++)
				{
					// A touch over a UI object named Flyjoystick or Joystickcircle is marked as
					// ignored, so steering does not also turn the camera.
					if (list[j].gameObject.transform.name.Contains("Flyjoystick") || list[j].gameObject.transform.name.Contains("Joystickcircle"))
					{
						Ignorevalue = i;
					}
				}
				if (i != Ignorevalue)
				{
					Rotatenow(i);
				}
			}
			if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
			{
				// Ending or cancelling any touch clears the flag and the ignored index.
				isRotatenow = false;
				Ignorevalue = -1;
			}
		}
	}

	private void Rotatenow(int i = -1)
	{
		if (!target)
		{
			return;
		}
		if (Input.touchCount < 0)
		{
			return;
		}
		if (i >= 0)
		{
			// Yaw grows with distance: with xSpeed 120 and distance 10, a 10-pixel drag turns 9.6
			// degrees, while pitch with ySpeed 120 moves 7.2.
			x += Input.GetTouch(i).deltaPosition.x * xSpeed * distance * 0.0008f;
			y -= Input.GetTouch(i).deltaPosition.y * ySpeed * 0.006f;
		}
		y = ClampAngle(y, yMinLimit, yMaxLimit);
	}

	private void Follownow()
	{
		// Follow speed is player speed / 6 with a floor of 2, so 30 m/s gives 5; Flycount 1 fixes
		// it at 4 and the distance at 15.
		Desiredcamspeed = _Playerrigidbody.velocity.magnitude / 6f;
		if (Desiredcamspeed < 2f)
		{
			Desiredcamspeed = 2f;
		}
		if (_Playerflycontroller.Flycount == 1)
		{
			Desiredcamspeed = 4f;
			distanceMin = distanceMax = 15f;
		}
		// Speedofcam starts at 0 and eases toward the goal, so the camera lags at first and
		// catches up.
		Speedofcam = Mathf.Lerp(Speedofcam, Desiredcamspeed, 1f * Time.deltaTime);
		rotation = Quaternion.Euler(y, x, 0f);
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5f, distanceMin, distanceMax);
		negDistance = new Vector3(0f, 0f, -distance);
		// Places the camera distance units behind the target along the view direction.
		position = rotation * negDistance + target.position;
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Lerp_Roation * Time.deltaTime);
		transform.position = Vector3.Lerp(transform.position, position, 2f * Speedofcam * Time.deltaTime);
	}

	/// <summary>
	/// Wraps only once by 360 when beyond ±360, then clamps; 370 with limits 5 and 80 becomes 10.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
