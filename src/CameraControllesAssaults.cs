using UnityEngine;

/// <summary>
/// Ground camera look: a drag of the camera finger (or the mouse) turns the view; zoom narrows the
/// field of view and shows the scope.
/// </summary>
public class CameraControllesAssaults : MonoBehaviour
{
	public static CameraControllesAssaults myScript;
	public static int CamerafingerId = -1;
	public static bool IsThrowinggrenade;
	public Camera _Camera;
	public Vector2 firstPoint;
	public bool Ignorenow;
	public float Sensitivity = 0.2f;
	public float Normalfov = 60f, Zoomfov = 20f;
	float pitch;

	void Awake()
	{
		myScript = this;
	}

	void Update()
	{
		if (Ignorenow)
			return;
		float x = Input.GetAxis("Mouse X");
		float y = Input.GetAxis("Mouse Y");
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// A new finger that is not on the joystick or the shoot button takes a free camera.
			if (touch.phase == TouchPhase.Began && CamerafingerId == -1 && touch.fingerId != Virtualjoystick.Fingerid && touch.fingerId != Virtualjoystick.Fingerid1)
				Virtualjoystick.StoreTouchId();
			if (touch.fingerId == CamerafingerId)
			{
				x += (touch.position.x - firstPoint.x) * Sensitivity;
				y += (touch.position.y - firstPoint.y) * Sensitivity;
				firstPoint = touch.position;
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					CamerafingerId = -1;
			}
		}
		pitch = Mathf.Clamp(pitch - y, -60f, 60f);
		Vector3 rot = transform.eulerAngles;
		transform.eulerAngles = new Vector3(pitch, rot.y + x, 0f);
		// The grenade throw sets its own field of view while zoomed.
		if (!IsThrowinggrenade)
			_Camera.fieldOfView = UIcontrol.Enablezoom ? Zoomfov : Normalfov;
		if (UIcontrol.Obj)
			UIcontrol.Obj.Sniperscope.enabled = UIcontrol.Enablezoom;
	}
}
