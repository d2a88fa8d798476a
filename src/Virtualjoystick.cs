/*
 * Turns presses and drags on a background image into a joystick vector and moves the knob image to
 * match. It also records which touch began a press in static finger ids. Horizontal and Vertical
 * return the joystick value and fall back to the named input axes while it is zero. When a
 * BlockController is assigned, dragging sends RunRpc to other clients and releasing sends IdleRpc.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Virtualjoystick : MonoBehaviour, IDragHandler,IPointerUpHandler, IPointerDownHandler {
  
    private Image Bgimage;
    public Image Joystickimage;
    private Vector3 inputvector;


    public static bool isJoystickmoving;


    public BlockController M_BlockController;

		private void Start () {
    
        Bgimage = GetComponent<Image>();
        if (Tutorial.Obj)
        {
            _Tutorialref = Tutorial.Obj;
        }
    }


    private Tutorial _Tutorialref;

    /// <summary>
    /// A tutorial that disables the joystick keeps it centred and ignores the drag.
    /// </summary>
    public virtual void OnDrag(PointerEventData ped)
    {
        if (_Tutorialref != null)
        {
            if (_Tutorialref.Disablejoystick)
            {
                inputvector = Vector3.zero;
                Joystickimage.rectTransform.anchoredPosition = Vector3.zero;
                return;
            }
        }
    
        Vector2 touchposition;
        if(  RectTransformUtility.ScreenPointToLocalPointInRectangle(Bgimage.rectTransform, ped.position, ped.pressEventCamera, out touchposition))
        {
            
            // The local point is divided by the image size and then offset. For a 200-unit square,
            // the point (-100, 100) maps to (0, 0), and (0, 100) maps to x = 1. A vector such as
            // (1, 0, 1), of length 1.414, is scaled back to (0.707, 0, 0.707) by the clamp.
            touchposition.x = touchposition.x / (Bgimage.rectTransform.sizeDelta.x);
            touchposition.y = touchposition.y / (Bgimage.rectTransform.sizeDelta.y);

            inputvector = new Vector3(touchposition.x * 2 + 1, 0, touchposition.y * 2 - 1);
            inputvector = (inputvector.magnitude > 1.0f) ? inputvector.normalized : inputvector;

            // The knob moves by half the image size per unit, so x = 1 on a 200-wide image places
            // it 100 units right.
            Joystickimage.rectTransform.anchoredPosition = new Vector3(inputvector.x * (Bgimage.rectTransform.sizeDelta.x / 2), inputvector.z * (Bgimage.rectTransform.sizeDelta.y / 2));

            
            if (M_BlockController)
            {
                M_BlockController.PV.RPC("RunRpc", PhotonTargets.Others);
            }
        }
    }

    

    /// <summary>
    /// A press counts as a first drag, so the knob jumps to the finger. At tutorial step 1 it
    /// schedules Enableshootnow three seconds later.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
        isJoystickmoving = true;
        StoreFingerId();
        if(_Tutorialref!=null)
        {
            if(_Tutorialref.count==1)
            {
                _Tutorialref.Invoke("Enableshootnow", 3.0f);
            }
        }
    }

    /// <summary>
    /// Release centres the knob, zeroes the input and clears the movement finger.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputvector = Vector3.zero;
        Joystickimage.rectTransform.anchoredPosition = Vector3.zero;
        isJoystickmoving = false;
        Fingerid = -1;
        if (M_BlockController)
        {
            M_BlockController.PV.RPC("IdleRpc", PhotonTargets.Others);
        }
    }

    /// <summary>
    /// -1 means that no finger is stored.
    /// </summary>
    public static int Fingerid = -1;
    public static int Fingerid1 = -1;
    public static void StoreFingerId()
    {
        // Keeps the finger id of the touch that has just begun; with none the stored id stays the
        // same.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
                Fingerid = Input.GetTouch(i).fingerId;
        }
    }

    public static void StoreFingerId1()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
                Fingerid1 = Input.GetTouch(i).fingerId;
        }
    }

    /// <summary>
    /// Every touch overwrites the values, so the last touch in the list sets the camera's finger id
    /// and starting point.
    /// </summary>
    public static void StoreTouchId()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            CameraControllesAssaults.CamerafingerId = Input.GetTouch(i).fingerId;

            CameraControllesAssaults.myScript.firstPoint = Input.GetTouch(i).position;
        }
    }

    /// <summary>
    /// A non-zero joystick value wins; otherwise the "Horizontal" axis is read, and Vertical does
    /// the same with z.
    /// </summary>
    public float Horizontal()
    {
        if (inputvector.x != 0)
        {
            return inputvector.x;
        }
        else
        {
            return Input.GetAxis("Horizontal");
        }
    }
    
    public float Vertical()
    {
        if (inputvector.z != 0)
        {
            return inputvector.z;
        }
        else
        {
            return Input.GetAxis("Vertical");
        }
    }
}
