/*
 * Drives a falling AI character through free-fall, parachute and landing phases with a small state
 * machine that is read on every physics step. Start sets the first state and schedules timed flips
 * between Fly and Downlean through Invoke. FixedUpdate runs the handler for the current state,
 * then uses downward raycasts to move the state on to Parachute and then to Createplayer. Each
 * Check handler compares _Playeranimatestate with _Prevstate, so its animator trigger and
 * rigidbody setup run once per change. A qualifying collision hands off to a CreateAIplayer
 * component and destroys the object, and CheckHealth applies damage and reports kills to
 * UIcontrol.
 */
using UnityEngine;
public class AIplayerflycontroller : MonoBehaviour {
	public enum AIanimstate{
		Fly=0,
		Downlean=1,
		Parachute=2,
		None=3,
		Createplayer=4,
	}
		
	public Animator _AIplayeranim;
	public Rigidbody _Playerrigidbody;
	public GameObject Parachuteobj,Leftpoint,Rightpoint;
	LayerMask _Layermaskval;
	/// <summary>
	/// _Prevstate is the last state whose setup has run. Both fields start at Fly (value 0), so
	/// CheckFly does nothing on the first step, which is why Start fires the "Fly" trigger itself.
	/// </summary>
	public AIanimstate _Playeranimatestate,_Prevstate;
	public Rigidbody[] _Allbodyparts;
	[HideInInspector]
	public bool Assignvaluesnow;
	public Material[] Allparachutemats;
	public MeshRenderer Parchutematobj;
	public int Health = 100;
	Vector3 pos;
	Vector3 currentpos;
	/// <summary>
	/// Set to 1 after the first qualifying collision, so the handoff to CreateAIplayer and the
	/// destroy happen only once.
	/// </summary>
	public int Created;
	RaycastHit hit;
	public bool IsDead;

	/// <summary>
	/// Transform.Find returns null for a missing name, so children named Leftpoint, Rightpoint and
	/// Pelvis/parachute must exist, or reading .gameObject throws.
	/// </summary>
	void AssignAllComponents()
	{
		
		_AIplayeranim = GetComponent<Animator> ();
		_Playerrigidbody = GetComponent<Rigidbody> ();
		Leftpoint = transform.Find ("Leftpoint").gameObject;
		Rightpoint = transform.Find ("Rightpoint").gameObject;
		_Allbodyparts = new Rigidbody[11];
		// GetComponentsInChildren also returns the root's own Rigidbody, so the array holds the
		// main body as well as every child part.
		_Allbodyparts = transform.GetComponentsInChildren<Rigidbody> ();
		Parachuteobj = transform.Find ("Pelvis").transform.Find ("parachute").gameObject;
	}
	void UpdateMe()
	{
		if(Assignvaluesnow)
		{
			Assignvaluesnow = false;
			AssignAllComponents();
		}
	}
	void Start () {
		_Playeranimatestate = AIanimstate.Fly;
		_AIplayeranim.SetTrigger ("Fly");
		// The integer Random.Range excludes its upper bound, so the first Downlean comes after 2
		// to 5 seconds.
		Invoke ("MakeDownlean", Random.Range (2, 6));
		Parachuteobj.transform.localScale = Vector3.zero;
		_Layermaskval = 1 << 27;
		// 1 << 27 selects layer 27 alone. Inverting it makes every raycast below hit all layers
		// except 27.
		_Layermaskval = ~_Layermaskval;
		Ragdollstatus (true);
		if(UIcontrol.Obj)
		{
			// Levelselected is 1-based, so level 1 reads index 0.
			Health = UIcontrol.Obj.LevelHealthvalues[UIcontrol.Levelselected-1];
		}
		Parchutematobj.material =Allparachutemats[Random.Range(0,Allparachutemats.Length)];
	}
	void MakeDownlean()
	{
		_Playeranimatestate = AIanimstate.Downlean;
		// This yields 1 to 99, and values 51 to 99 (49 of 99) schedule a return to Fly after 4 or
		// 5 seconds. Otherwise the character stays in Downlean until a raycast or the altitude
		// check ends free-fall.
		int _value = Random.Range (1, 100);
		if(_value>50)
		{
			Invoke ("MakeFly", Random.Range (4, 6));
		}
	}
	void MakeFly()
	{
		_Playeranimatestate = AIanimstate.Fly;
		// Fly lasts 3 or 4 seconds before the next MakeDownlean, so the two methods keep cycling
		// until CancelInvoke stops them.
		Invoke ("MakeDownlean", Random.Range (3, 5));
	}
	void FixedUpdate () {

		// CheckHealth destroys the Rigidbody on death, and the code below uses _Playerrigidbody.
		// Dead characters are also no longer held inside the position clamp.
		if(IsDead)
		{
			return;
		}

		switch (_Playeranimatestate) {

		
		case AIanimstate.Fly:
			CheckFly();
			break;		
		case AIanimstate.Downlean:
			CheckDownlean();
			break;
		case AIanimstate.Parachute:
			CheckParachute();
			break;
		case AIanimstate.Createplayer:
			CreateplayerNow("_raycast");
			break;

		}

		// Free-fall ends when the height drops below 100, or when the downward ray hits anything
		// within 100 units.
		if (_Playeranimatestate == AIanimstate.Fly || _Playeranimatestate == AIanimstate.Downlean) {
			pos = transform.position;
			if(pos.y<100)
			{
				_Playeranimatestate = AIanimstate.Parachute;
			}
			// transform.up * -1 is "down" for the character itself, so a tilted character casts at
			// an angle, not straight down.
			if (Physics.Raycast (transform.position, transform.up * -1, out hit, 100f, _Layermaskval)) {
				if (hit.transform!=null) {
					_Playeranimatestate = AIanimstate.Parachute;
				}
			}
			// With a layer-31 surface within 150 units below, the character is pushed along its
			// right axis with acceleration 1 on each step while it falls.
			if (Physics.Raycast (transform.position, transform.up * -1, out hit,150f, _Layermaskval)) {
				if (hit.transform.gameObject.layer == 31) 
				{
					_Playerrigidbody.AddForce (transform.right * 1, ForceMode.Acceleration);
				} 
			
			} 

		}
		// The switch above has already run this step, so CheckParachute's one-time setup runs on
		// the next FixedUpdate after this block enters Parachute.
		if (_Playeranimatestate == AIanimstate.Parachute) {
			// A hit within 1 unit on any layer other than 31 counts as landing and moves the state
			// to Createplayer.
			if (Physics.Raycast (transform.position, transform.up * -1, out hit,1f, _Layermaskval)) {
				if (hit.transform!=null) 
				{
					if(hit.transform.gameObject.layer != 31)
					{
						_Playeranimatestate = AIanimstate.Createplayer;
					}
				}
			} 
			else if (Physics.Raycast (transform.position, transform.up * -1, out hit,100f, _Layermaskval)) {
				// Between 1 and 100 units above layer 31, the side probes steer. A left hit pushes
				// right, otherwise a right hit pushes left, and if neither hits it pushes right.
				if( hit.transform.gameObject.layer == 31)
				{	 
					if(Physics.Raycast(Leftpoint.transform.position,Leftpoint.transform.forward,out hit,15f,_Layermaskval))
					{
						_Playerrigidbody.AddForce (transform.right * 1, ForceMode.Acceleration);
					}
					else if(Physics.Raycast(Rightpoint.transform.position,Rightpoint.transform.forward,out hit,15f,_Layermaskval))
					{
						_Playerrigidbody.AddForce (transform.right * -1, ForceMode.Acceleration);
					}
					else
					{
						_Playerrigidbody.AddForce (transform.right * 1, ForceMode.Acceleration);
					}
				}
				else
				{
					// Over other surfaces, fast motion is cut: at a speed of 12 both velocities
					// are zeroed, while at 8 they are kept.
					if(_Playerrigidbody.velocity.magnitude>10)
					{
						_Playerrigidbody.angularVelocity = Vector3.zero;
						_Playerrigidbody.velocity = Vector3.zero;
					}
					_Playerrigidbody.position = transform.position;
				}
				
			} 
		}

				currentpos = this.transform.position;
				// The clamp runs on every live physics step after the state logic, and y is
				// untouched. For example, x = 2100 becomes 2000 and z = -1000 becomes -940.
				currentpos.x = Mathf.Clamp(currentpos.x,-1100.0f,2000.0f);
				currentpos.z = Mathf.Clamp(currentpos.z,-940.0f,650.0f);
				this.transform.position = currentpos;
			
	
	}
	void CheckFly()
	{
		if (_Prevstate != _Playeranimatestate) {
			_Prevstate = _Playeranimatestate;
			_AIplayeranim.SetTrigger ("Fly");
			// Fly uses drag 0.5 and Downlean uses drag 0, so the lean pose falls faster.
			_Playerrigidbody.drag = 0.5f;
		}
	}
	void CheckDownlean()
	{
		if (_Prevstate != _Playeranimatestate) {
			_Prevstate = _Playeranimatestate;
			_AIplayeranim.SetTrigger ("Downlean");
			_Playerrigidbody.drag = 0f;
		}
	}
	
	void CheckParachute()
	{
		if (_Prevstate != _Playeranimatestate) {
			// CancelInvoke stops every pending Invoke on this behaviour, so a queued MakeFly or
			// MakeDownlean can't pull the state back out of Parachute.
			CancelInvoke();
			_Prevstate = _Playeranimatestate;
			_AIplayeranim.SetTrigger ("Parachute");
			_Playerrigidbody.angularVelocity = Vector3.zero;
			_Playerrigidbody.velocity = Vector3.zero;
			_Playerrigidbody.drag = 1f;
			Parachuteobj.transform.localScale = Vector3.one*2;
			// The X and Z angles are reset and yaw is kept, which levels the body before those two
			// rotation axes are frozen.
			Vector3 _rotationval = transform.eulerAngles;
			_rotationval.x = 0;
			_rotationval.z = 0;
			this.transform.eulerAngles = _rotationval;
			_Playerrigidbody.constraints = RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationZ;
			for(int i =0;i<_Allbodyparts.Length;i++)
			{
					// Every entry in _Allbodyparts, the root included, needs a Collider, or
					// GetComponent returns null here.
					_Allbodyparts[i].GetComponent<Collider>().enabled = true;
			}
		}
	}

	void CreateplayerNow(string aa="")
	{
		if (_Prevstate != _Playeranimatestate) {
			// Landing also cancels timers, removes drag and hides the parachute by scaling it to
			// zero, once per entry into Createplayer.
			CancelInvoke();
					
			_Prevstate = _Playeranimatestate;	
			_Playerrigidbody.drag = 0f;
			Parachuteobj.transform.localScale = Vector3.zero;
		}
		
	}


	void OnCollisionEnter(Collision col)
	{
		if(IsDead)
		{
			return;
		}
		if (col.transform != null) {
			// Contacts with layers 31 and 27, and with objects tagged HitBox, are ignored.
			// Anything else counts as a landing.
			if(col.transform.gameObject.layer != 31 && col.transform.gameObject.layer != 27 && !col.transform.CompareTag("HitBox"))
			{
				_Playeranimatestate = AIanimstate.Createplayer;
				if(Created != 1)
				{
				  if(GetComponent<CreateAIplayer>())
					{
				   GetComponent<CreateAIplayer>().Createplayernow("");
					}
				   Created = 1;
					// The object is destroyed 1 second after the handoff to CreateAIplayer.
					Destroy(this.gameObject , 1f);
					// Only one machine retargets the AI: the master client in multiplayer, or the
					// local game when multiplayer is off.
					if(Menupage.IsMultiplayer && PhotonNetwork.isMasterClient)
					{
						SetAIBehaviour();
					}
					else if(!Menupage.IsMultiplayer)
					{
						SetAIBehaviour();
					}
				}
			}
		}
	}

	void SetAIBehaviour()
	{
		// If UIcontrol.Obj is missing, no agent is told to search.
		if(UIcontrol.Obj)
		{
			for(int i =0;i<UIcontrol.Obj.AllAIagents.Count ;i++)
			{
				UIcontrol.Obj.AllAIagents[i].SetSearchbehaviournow();
			}
		}
	}

	/// <summary>
	/// Once IsDead is set, further hits are ignored. For example, four hits of 30 take Health from
	/// 100 to 70, 40, 10 and then -20, and only the fourth hit kills.
	/// </summary>
	public void CheckHealth(int Damagevalue)
	{
		if (IsDead) {
			return;		
				
		}


		Debug.Log(this.name+"  Damagevalue "+Damagevalue);
		Health -= Damagevalue;
		if(Health<=0)
		{
			Debug.Log("Ai Dead "+this.name);
			IsDead = true;
			Parachuteobj.SetActive(false);
			Ragdollstatus(false);
			// Constraints are released and drag removed before the Rigidbody itself is destroyed a
			// few lines below. The animator is also disabled, so nothing drives the pose
			// afterwards.
			_Playerrigidbody.constraints = RigidbodyConstraints.None;
			_Playerrigidbody.drag = 0f;
			_AIplayeranim.enabled = false;
			if(GetComponent<Collider>())
			{
				Destroy(GetComponent<Collider>());
			}
			if(GetComponent<Rigidbody>())
			{
				Destroy(GetComponent<Rigidbody>());
			}
			Debug.Log(" KILLED A");

			// Kill bookkeeping runs once per character because the IsDead guard returns early
			// after death.
			UIcontrol.Noofenemieskilled+=1;
			UIcontrol.Obj.Settarget();
			UIcontrol.Obj.CheckAliveCountfunc(null);
			UIcontrol.Obj.CheckLastkill();

		}
	}

	public void Resetcharacter()
	{
		IsDead = false;
		Parachuteobj.SetActive(false);
		Ragdollstatus (true);
	}

	public void Ragdollstatus(bool _status)
	{
	}
	/// <summary>
	/// Every part gets the tag "AIhitbox". Passing true makes the parts kinematic with their
	/// colliders off, and passing false makes them physics-driven with their colliders on.
	/// </summary>
	public void RagdollstatusA(bool _status)
	{
		for(int i =0;i<_Allbodyparts.Length;i++)
		{
			_Allbodyparts[i].transform.tag ="AIhitbox";
			_Allbodyparts[i].isKinematic = _status;
			_Allbodyparts[i].GetComponent<Collider>().enabled = !_status;
		}
	}
		
}
