/*
 * Drives a step-by-step level 1 tutorial: Start blocks touch on every control button, and
 * Enabletexts shows one text by index. The Enable methods then unlock buttons one at a time,
 * setting count and Disablejoystick. Enabelallbuttons unlocks everything and spawns the level 1
 * players.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {

    public static Tutorial Obj;

    public Image Pausebtn, Joystickbtn, Shootbtn, Zoombtn, Crouchbtn, Jumpbtn;

    public int count;
    public GameObject[] Alltutorialtexts;
    public bool Disablejoystick;

    void Awake()
    {

        // The object is deactivated on every level; Obj is assigned only when level 1 is selected,
        // so callers must check it for null.
        gameObject.SetActive(false);
        if (UIcontrol.Levelselected != 1)
        {
            gameObject.SetActive(false);
            return;
        }
        Obj = this;

    }
    void Start()
    {
        // With raycastTarget off the buttons stay visible but get no touches; Jump and Crouch are
        // also hidden.
        Pausebtn.raycastTarget = Joystickbtn.raycastTarget = Shootbtn.raycastTarget = Zoombtn.raycastTarget = Crouchbtn.raycastTarget = Jumpbtn.raycastTarget=false;
        Jumpbtn.enabled = false;
        Crouchbtn.enabled = false;
        Enabletexts(0);
    }

    public void Enabletexts(int Num)
    {
        Disablealltexts();
        // Num must be within Alltutorialtexts; step 3 also unlocks zoom.
        Alltutorialtexts[Num].SetActive(true);

        if (Num == 3)
            Zoombtn.raycastTarget = true;

    }
    public void Disablealltexts()
    {
        for (int i = 0; i < Alltutorialtexts.Length; i++)
        {
            Alltutorialtexts[i].SetActive(false);
        }
    }

    public void Enableshootnow()
    {
        Enabletexts(2);
        count = 2;
        Shootbtn.raycastTarget = true;
        // Disablejoystick stays set until Enabelallbuttons clears it.
        Disablejoystick=true;
    }

    public void Enablezoomoutbutton()
    {
        Enabletexts(4);
        count=4;
        Zoombtn.raycastTarget = true;
    }
    public void EnableCrouchbutton()
    {
		Crouchbtn.enabled = true;
		Crouchbtn.raycastTarget = true;
    }
	public void Enabelallbuttons()
	{
		Pausebtn.raycastTarget = Joystickbtn.raycastTarget = Shootbtn.raycastTarget = Zoombtn.raycastTarget = Crouchbtn.raycastTarget = Jumpbtn.raycastTarget=true;
		Jumpbtn.enabled = true;
		Crouchbtn.enabled = true;
		Disablejoystick=false;
		if(Levelshandler.Obj) {
			Levelshandler.Obj.Level1players.SetActive(true);
		}

	}
}
