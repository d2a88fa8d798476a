/*
 * Runs the skydive from a hovering chopper down to a landing, then hands control to the ground
 * player. Start holds the body still with gravity off and starts a countdown. Jumpnow plays the
 * jump, and Flynow turns gravity on 1.5 s later. FixedUpdate then steers with the joystick through
 * Checkanimations while Flycount is 0 (free fall) or CheckParachuteanims once it is 1 (parachute).
 * A downward raycast opens the parachute and a shorter one marks the landing. On the first
 * collision outside layer 27 the object disables itself and activates playercontroller.Obj; the
 * static IsinFlight flag reports whether the flight is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Playerflycontroller : MonoBehaviour
{

	public SkinnedMeshRenderer MPlayerRenderer;
	public Texture[] MPlayerImages;
	/// <summary>
	/// Set true in Start and false on landing, as static state that other scripts can read.
	/// </summary>
	public static bool IsinFlight=false;
	public Animator Playeranim;
	public Animator Cameraanimator;
	public Rigidbody Playerrigidbody;
	public bool IsJumped;
	public GameObject prachuteobj;
	public GameObject Camfollowobj;
	public GameObject Camerobj;
	
	public bool Isreachedground;
	/// <summary>
	/// Last instance to run Awake, so other scripts reach it without a reference.
	/// </summary>
	public static Playerflycontroller Obj;
	public Flycontroljoystick _Joystick;
	
	/// <summary>
	/// Raycast mask set in Start; the same layer is skipped again in OnCollisionEnter.
	/// </summary>
	private LayerMask _layermaskval;
	
	public AudioSource _Thissource;
	public AudioSource _Jumpsoundsource;
	public AudioClip[] Clips;
    public AudioClip[] Jumpsounds;
	public AudioClip Parachuteopendclip;
	public AudioClip Landsound;
	
	public GameObject Mapcamera;
	
	public playercontroller _playercontroller;
	public Text _Autodivetext;
	public GameObject Targetobj;
	public GameObject[] Allguns;
	public Material[] Allparachutemats;
	public MeshRenderer Parachuterenderobj;
	public GameObject Windobj;
	
	
	
	void Awake()
	{	
		Obj=this;
	}
	void Start ()
	{
		IsinFlight=true;
		Playerrigidbody.useGravity=false;
		Playeranim.applyRootMotion=true;
		Movechopper=true;
		// 1<<27 selects only layer 27; inverting it makes both raycasts hit every layer except 27.
		_layermaskval=1<<27;
		_layermaskval=~_layermaskval;
		
		_Thissource.mute=true;
		
		if(playercontroller.Obj)
		_playercontroller=playercontroller.Obj;
		
		
		_Autodivetext.gameObject.SetActive(true);
		// Starts the countdown at once; CheckDivetext then schedules itself every second.
		Invoke("CheckDivetext",0f);
		
		if(Tutorialnew.Obj)
		Tutorialnew.Obj.ShowFlycontrolset();
		
		for(int i=0;i<Allguns.Length;i++)
		{
			Allguns[i].SetActive(false);
			
		}
		if(Allguns.Length>0)
		Allguns[Upgradepage.Gunindexvalue].SetActive(true);
		
		Parachuterenderobj.material=Allparachutemats[Random.Range(0,Allparachutemats.Length)];



		int Usedchardata=Characterselection.Charindexvalue;
            Debug.Log("player dress " + Usedchardata);
			// Characterselection.Charindexvalue picks the body texture and must be below
			// MPlayerImages.Length.
			MPlayerRenderer.materials[0].mainTexture=MPlayerImages[Usedchardata];
		
	}

    /// <summary>
    /// Reached from the countdown, from LateUpdate, or publicly; cancelling CheckDivetext stops a
    /// second automatic jump.
    /// </summary>
    public void Jumpnow()
    {
		Playeranim.SetBool("Jump",true);
		Playerrigidbody.AddForce(Vector3.forward*300f);
		Invoke("Flynow",1.5f);
		
		CancelInvoke("CheckDivetext");
		_Autodivetext.gameObject.SetActive(false);
		
		if(UIcontrol.Obj)
		UIcontrol.Obj.Jumpbutton.SetActive(false);
		
		if(Tutorialnew.Obj)
		Tutorialnew.Obj.Hideflycontrolset();

		_Jumpsoundsource.clip = Jumpsounds[Random.Range(0, Jumpsounds.Length)];
		_Jumpsoundsource.Play();
    }
	
	void Flynow()
	{
		Playeranim.SetBool("Jump",false);
		Playeranim.SetBool("Fly",true);
		Playeranim.applyRootMotion=false;
		Playerrigidbody.useGravity=true;
		IsJumped=true;
		Flycount=0;
		
		// The chained assignment detaches the player from its parent, then the camera, so both
		// move freely in world space.
		Camerobj.transform.parent=transform.parent=null;
		Mapcamera.transform.parent=null;
		
		Playerrigidbody.drag=0.5f;

		_Thissource.Play();
		_Thissource.mute=false;
		Playersound(0);
		// The chopper keeps its new speed of 8 for ten seconds and then stops.
		Invoke("Movechopperfalse",10f);
		
		if(Chopper.GetComponent<CreateAIfromchopper>())
		Chopper.GetComponent<CreateAIfromchopper>().Speed=8f;
		
		Windobj.SetActive(false);
	}
	
	void Movechopperfalse()
	{
		if(Chopper.GetComponent<CreateAIfromchopper>())
		Chopper.GetComponent<CreateAIfromchopper>().Movechopper=false;
	}
	
	
	Vector3 currentpos;
	Vector3 Mapcampos;
	Vector3 pos;
	
	bool IsEnabledgraphics=false;
	
	public Enableallgraphics _Enableallgraphicsref;
	
	void LateUpdate()
	{
		// Once grounded, the map camera and auto-jump checks stop updating.
		if(Isreachedground)
		return;
		
		currentpos=transform.position;
		
		Mapcampos=Mapcamera.transform.position;
		// Keeps the minimap camera 50 units straight above the player.
		Mapcampos.y=currentpos.y+50f;
		Mapcampos.x=currentpos.x;
		Mapcampos.z=currentpos.z;
		
		Mapcamera.transform.position=Mapcampos;
		
		
		pos=Chopper.transform.position;
		

		// If the chopper passes z = -800 before the player jumps, the jump is forced; the
		// IsInvoking check blocks repeats during the 1.5 s jump animation.
		if(pos.z<-800f && !IsJumped && !IsInvoking("Flynow"))
		Jumpnow();
		
		// Runs once, the first time the player drops below height 300.
		if(currentpos.y<300f && !IsEnabledgraphics)
		{
			if(_Enableallgraphicsref)
			_Enableallgraphicsref.Showgraphicsnow();
			IsEnabledgraphics=true;
		}
		
		if(IsJumped)
		{
			Vector3 tempeuler=transform.eulerAngles;
			// After the jump, the body's yaw follows the camera, so joystick forward means camera
			// forward.
			transform.eulerAngles=new Vector3(tempeuler.x,Camerobj.transform.eulerAngles.y,tempeuler.z);
		}
	}

	bool Movechopper;
		
	public GameObject Chopper;
	
	RaycastHit hit;
	
	void FixedUpdate()
	{
		if(Input.GetKeyDown(KeyCode.LeftControl))
		{
			Vector3 chopterpos=transform.position;
			// Left Control drops the body to height 15, keeping its x and z.
			chopterpos.y=15f;
			transform.position=chopterpos;
		}
		
		
		if(!IsJumped || Isreachedground)
		return;
		
		vertical=_Joystick.Vertical();
		horizontal=_Joystick.Horizontal();
		
		Checkanimations();
		CheckParachuteanims();
		
		if(Input.GetKeyDown(KeyCode.Space))
		OpenParachute();
		
		
		// Any non-Ground hit within 100 units below opens the parachute; OpenParachute ignores
		// repeat calls through Flycount.
		if((Physics.Raycast(transform.position,transform.up*-1f,out hit,100f,_layermaskval)&& hit.transform!=null && hit.transform.tag!="Ground")
		)
		{
			
			OpenParachute();
		}
		
		
		// A hit within 5 units counts as landing, and from then on FixedUpdate stops steering.
		if(Physics.Raycast(transform.position,transform.up*-1f,out hit,5,_layermaskval)
		&& hit.transform!=null)
		{
			CheckGroundreachedfunc();
		}
	}


	void CheckGroundreachedfunc()
	{
		Isreachedground=true;
		IsinFlight=false;
		prachuteobj.transform.localScale=Vector3.zero;
		Vector3 teulerangles=transform.eulerAngles;
		teulerangles.x=teulerangles.z=0f;
		transform.eulerAngles=teulerangles;
		
		Playerrigidbody.drag=0f;
		// Only yaw stays free, so the landed body cannot tip over.
		Playerrigidbody.constraints=RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

	}
	
	
    float vertical;
	float horizontal;
	void CheckParachuteanims()
	{
		if(Flycount==0)
		return;
		
		Vector3 teuler=transform.eulerAngles;
		// Targets are absolute, not added to the current angles: horizontal 1 with a 0.02 s step
		// gives roll -30° and yaw 40°, and vertical 1 gives pitch 30°.
		teuler.z=horizontal*-1500f*Time.deltaTime;
		teuler.y=horizontal*2000f*Time.deltaTime;
		teuler.x=vertical*1500*Time.deltaTime;
		// Each step rotates 2·deltaTime (0.04 at 0.02 s) of the way toward the target, so turns
		// ease in.
		transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(teuler),2f*Time.deltaTime);
		
		Playerrigidbody.AddForce(transform.right*horizontal*0.25f,ForceMode.Impulse);
		Playerrigidbody.AddForce(transform.forward*vertical*0.25f,ForceMode.Impulse);
	}
	
	
	
	/// <summary>
	/// Free-fall steering: only the stronger stick axis picks a lean, and only past diff (0.15), so
	/// small drift is ignored.
	/// </summary>
	void Checkanimations()
	{
		if(Flycount!=0)
		return;
		
		if(Mathf.Abs(horizontal)>Mathf.Abs(vertical))
		{
			if(horizontal<-diff && !Playeranim.GetBool("Leftlean"))
			{
				Resetall();
				Playeranim.SetBool("Leftlean",true);
			}
			if(horizontal>diff && !Playeranim.GetBool("Rightlean"))
			{
				Resetall();
				Playeranim.SetBool("Rightlean",true);
			}
			
		}
		
		if(Mathf.Abs(horizontal)<Mathf.Abs(vertical))
		{
			if(vertical<-diff && !Playeranim.GetBool("Uplean"))
			{
				Resetall();
				Playeranim.SetBool("Uplean",true);
				// Leaning up keeps drag at 0.5 with sound 0; leaning down below sets drag to 0
				// with sound 1 for a faster dive.
				Playerrigidbody.drag=0.5f;
				dragvalue=.5f;
				Playersound(0);
			}
			if(vertical>diff && !Playeranim.GetBool("Downlean"))
			{
				Resetall();
				Playeranim.SetBool("Downlean",true);
				Playerrigidbody.drag=0f;
				dragvalue=0f;
				Playersound(1);
			}
		}
		
		// With the stick centred, the fly pose returns with drag 0.5.
		if(vertical==0f && horizontal==0f && !Isbooster && !Playeranim.GetBool("Fly"))
		{
			Resetall();
			Playeranim.SetBool("Fly",true);
			Playerrigidbody.drag=0.5f;
			dragvalue=.5f;
            Playersound(0);
		}
		
		if(Playeranim.GetBool("Downlean"))
		{
			// val moves 0.5 per step, up toward 90 while diving and down toward 10 otherwise.
			if(val<90f)
			val+=0.5f;	
		Setdirectionobj(val);
		val1=val;
		}
		else
		{
			if(val>10f)
			val-=0.5f;	
		Setdirectionobj(val);
		
		}
		
		
		Playerrigidbody.AddForce(transform.right*horizontal*0.3f,ForceMode.Impulse);
		Playerrigidbody.AddForce(transform.forward*vertical*0.1f,ForceMode.Impulse);
		// Below speed 70 the pose's drag applies; above it drag rises by deltaTime each step,
		// capped at 1, which brakes the fall.
		if(Playerrigidbody.velocity.magnitude<70f)
		Playerrigidbody.drag=dragvalue;
		else
		{
			Playerrigidbody.drag+=Time.deltaTime;
			Playerrigidbody.drag=Mathf.Clamp(Playerrigidbody.drag,0f,1f);
		}
	}
	
	

	void Setdirectionobj(float value)
	{
	}

	/// <summary>
	/// Clears every pose flag so only the one set next is on.
	/// </summary>
	void Resetall()
	{
		
		Playeranim.SetBool("Fly",false);
		
		Playeranim.SetBool("Downlean",false);
		Playeranim.SetBool("Uplean",false);
		Playeranim.SetBool("Rightlean",false);
		Playeranim.SetBool("Leftlean",false);
		Playeranim.SetBool("Boostnow",false);
		Playeranim.SetBool("Continue",false);
		Iscontinuenow=false;
		
	}
	
	/// <summary>
	/// 0 means free fall and 1 means parachute or idle; it decides which of the two steering
	/// methods runs.
	/// </summary>
	public int Flycount=0;
	
	public void Makeidlenow()
	{
		// Setting 1 here also makes a later OpenParachute return early.
		Flycount=1;
		if(Playeranim.GetBool("Jump"))
		Playeranim.SetBool("Jump",false);
		Invoke("Makecamstable",1.5f);
	}
	
	bool Iscontinuenow=false;
	bool Isbooster;
	float rot;
	float dragvalue;
	
	void Makecontinuenow()
	{
		if(!Iscontinuenow)
		{
			Iscontinuenow=true;
			if(!Playeranim.GetBool("Continue"))
			Playeranim.SetBool("Continue",true);
		}
	}
	void Makecamstable()
	{
	}
	
	public void OpenParachute()
	{	
		if(Flycount==1)
		return;
		
		Flycount=1;
		Resetall();
		
		prachuteobj.transform.localScale=Vector3.one*2f;
		Playeranim.SetTrigger("Parachute");
		Cameraanimator.SetTrigger("Idle");
		
		Playerrigidbody.drag=1f;
		// Moves the camera follow point back and up to frame the open canopy.
		Camfollowobj.transform.localPosition=new Vector3(0f,14f,-12f);
		
		_Jumpsoundsource.clip=Parachuteopendclip;
		_Jumpsoundsource.Play();
		_Thissource.mute=true;
	}
	
	
	int _Prevsoundindex;
	int _Playersoundindex;
	void OnCollisionEnter(Collision col)
	{
		// Any contact not on layer 27 ends the flight; nothing changes if playercontroller.Obj is
		// missing.
		if(col.transform!=null && col.gameObject.layer!=27)
		{
			if(playercontroller.Obj)
			{
				playercontroller.Obj.gameObject.SetActive(true);
				Vector3 playerposition=transform.position;
				// The ground player appears 5 units above the landing point.
				playerposition.y+=5f;
				playercontroller.Obj.transform.position=playerposition;
				UIcontrol.Obj.Flycontrolset.SetActive(false);
				UIcontrol.Obj.Shootingcontrolset.SetActive(true);
				Camerobj.SetActive(false);
				if(Menupage.IsMultiplayer)
				{
					
					// Both branches give the local player the second joystick; only the owner of
					// the photon view in multiplayer also gets a BlockController.
					M_IngameHandler.mee.MyPlayer_Ref._Joystickinput = M_IngameHandler.mee.M_joyStick[1];
					M_IngameHandler.mee.Player_Mobj.transform.position = transform.position + new Vector3(0,10,0);
					
					if(Menupage.IsMultiplayer && M_IngameHandler.mee.MyPlayer_Ref._photonview.isMine)
					{
						
						M_IngameHandler.mee.MyPlayer_Ref._Joystickinput.M_BlockController=
							M_IngameHandler.mee.MyPlayer_Ref.TPS_Char.GetComponent<BlockController>();
					}
					
				}
				else
				M_IngameHandler.mee.MyPlayer_Ref._Joystickinput = M_IngameHandler.mee.M_joyStick[1];
				
				// Turns off this controller and its map camera; UIcontrol.Obj and
				// M_IngameHandler.mee must exist here.
				gameObject.SetActive(false);
				Mapcamera.SetActive(false);
				
				Destroy(Targetobj.gameObject);
				
				if(Tutorialnew.Obj)
				Tutorialnew.Obj.Showshootcontrolset();
				
				RenderSettings.fogStartDistance=150;
				RenderSettings.fogEndDistance=250;
				
				
			}
		}
	}
	
	public void Playersound(int Number)
	{
		
		if(_Thissource)
		{
			_Prevsoundindex = Number;
			if(_Playersoundindex!=_Prevsoundindex)
			{
				
				_Prevsoundindex=_Playersoundindex;
				
			}
			
			// Number indexes Clips (0 or 1 from this class); the loop restarts only when the
			// source has stopped.
			_Thissource.clip=Clips[Number];
			_Thissource.loop=true;
			
			if(!_Thissource.isPlaying)
			_Thissource.Play();
		}
	}
	public float Speedofchopper=2f;
	
	private float diff=0.15f;
	private float val=15f,val1=25f;
	
	private void CheckDivetext()
	{
		_Autodivetext.text=temptimercont.ToString();
		temptimercont--;
		Invoke("CheckDivetext",1f);
		
		// The text shows 15 down to 0, then the next call jumps, about 15 s after Start.
		if(temptimercont<0)
		{
			CancelInvoke("CheckDivetext");
			Jumpnow();
		}
	}
	private int temptimercont=15;
}
