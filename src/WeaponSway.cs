/*
 * Makes the weapon sway against mouse movement. It offsets the rest position, clamped per axis,
 * and tilts the weapon, easing toward both targets every frame.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour 
{
	public float amount = 0.02f;
	public float maxAmount = 0.03f;
	public float Smooth = 3f;
	public float SmoothRotation = 2f;
	public float tiltAngle = 2;
	private Vector3 def;

	void Start()
	{
		def = transform.localPosition;
	}
	
	void Update () 
	{

		// The offset runs opposite to the mouse. For example, Mouse X of 2 gives -0.04, which is
		// clamped to -maxAmount, or -0.03.
		float factorX = -Input.GetAxis("Mouse X") * amount;
		float factorY = -Input.GetAxis("Mouse Y") * amount;
		if(factorX > maxAmount)
			factorX = maxAmount;
		if(factorX < -maxAmount)
			factorX = -maxAmount;

		if(factorY > maxAmount)
			factorY = maxAmount;		
		if(factorY < -maxAmount)
			factorY = -maxAmount;
		Vector3 final = new Vector3(def.x + factorX, def.y + factorY, def.z);
		// The lerp fraction depends on frame time. At 60 fps with Smooth 3, the weapon covers 5%
		// of the remaining gap per frame.
		transform.localPosition = Vector3.Lerp(transform.localPosition,final,Time.deltaTime * Smooth);
		
		// The tilt is not clamped. Vertical mouse movement pitches the weapon around X, and
		// horizontal movement rolls it around Z.
		float tiltY = Input.GetAxis("Mouse X") * tiltAngle;
		float tiltX = Input.GetAxis("Mouse Y") * tiltAngle;
		Quaternion finalTilt = Quaternion.Euler(tiltX, 0, tiltY);
		transform.localRotation = Quaternion.Slerp(transform.localRotation, finalTilt, Time.deltaTime * SmoothRotation); 
	}
}
