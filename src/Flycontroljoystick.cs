/*
 * Turns drags on a UI joystick into a direction in x and z. Horizontal and Vertical return that
 * direction, or the keyboard axes while it is zero. A press runs the drag math, sets the static
 * isJoystickmoving and stores the touch id. Release clears both input and knob, and the tutorial
 * can lock the joystick at zero.
 */
using TacticalAI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Flycontroljoystick : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerUpHandler, IPointerDownHandler
{
	private Image Bgimage;

	public Image Joystickimage;

	private Vector3 inputvector;

	public static int Fingerid = -1;

	public static int Fingerid1 = -1;

	public static bool isJoystickmoving;

	private Tutorial _Tutorialref;

	private void Start()
	{
		Bgimage = GetComponent<Image>();
		if (Tutorial.Obj)
		{
			_Tutorialref = Tutorial.Obj;
		}
	}

	public virtual void OnDrag(PointerEventData ped)
	{
		if (_Tutorialref != null && _Tutorialref.Disablejoystick)
		{
			inputvector = Vector3.zero;
			Joystickimage.rectTransform.anchoredPosition = Vector3.zero;
			return;
		}
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(Bgimage.rectTransform, ped.position, ped.pressEventCamera, out var localPoint))
		{
			localPoint.x /= Bgimage.rectTransform.sizeDelta.x;
			localPoint.y /= Bgimage.rectTransform.sizeDelta.y;
			// Local points are scaled to fractions of the size; the +1 and -1 offsets map a rect
			// pivoted at its bottom-right corner to -1..1, so the centre, local (-w/2, h/2), gives
			// (0, 0, 0).
			inputvector = new Vector3(localPoint.x * 2f + 1f, 0f, localPoint.y * 2f - 1f);
			// Keeps the vector within the unit circle; a corner press (1, 1) becomes about (0.71,
			// 0.71).
			inputvector = ((!(inputvector.magnitude > 1f)) ? inputvector : inputvector.normalized);
			// The knob moves by the vector times half the background size, so full input puts it
			// on the edge.
			Joystickimage.rectTransform.anchoredPosition = new Vector3(inputvector.x * (Bgimage.rectTransform.sizeDelta.x / 2f), inputvector.z * (Bgimage.rectTransform.sizeDelta.y / 2f));
		}
	}

	public virtual void OnPointerDown(PointerEventData ped)
	{
		OnDrag(ped);
		isJoystickmoving = true;
		StoreFingerId();
		// At tutorial step 1 the tutorial's Enableshootnow is scheduled for 3 s later.
		if (_Tutorialref != null && _Tutorialref.count == 1)
		{
			_Tutorialref.Invoke("Enableshootnow", 3f);
		}
	}

	public virtual void OnPointerUp(PointerEventData ped)
	{
		inputvector = Vector3.zero;
		Joystickimage.rectTransform.anchoredPosition = Vector3.zero;
		isJoystickmoving = false;
		// Only Fingerid is cleared here; Fingerid1 keeps its value.
		Fingerid = -1;
	}

	public static void StoreFingerId()
	{
		// Stores the id of the touch that has just begun, the one that started this press.
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
				Fingerid = Input.GetTouch(i).fingerId;
		}
	}

	public static void StoreFingerId1()
	{
		// Ends holding the fingerId of the last touch in the list, and stays unchanged when there
		// are no touches.
		for (int i = 0; i < Input.touchCount; i++)
		{
			Fingerid1 = Input.GetTouch(i).fingerId;
		}
	}

	public static void StoreTouchId()
	{
	}

	public float Horizontal()
	{
		if (inputvector.x != 0f)
		{
			return inputvector.x;
		}
		return Input.GetAxis("Horizontal");
	}

	public float Vertical()
	{
		if (inputvector.z != 0f)
		{
			return inputvector.z;
		}
		return Input.GetAxis("Vertical");
	}
}
