/*
 * Drives a first-person player on a CharacterController in both single-player and Photon
 * multiplayer. The locally owned copy reads the virtual joystick each physics step, moves relative
 * to the camera's yaw, feeds the weapon and camera animators and plays footstep audio, and keeps a
 * top-down map camera and icon over itself. Remote copies skip input, show a third-person body and
 * pin their map icon near the local player. Damage goes from DamagePlayer through the DamageRpc
 * broadcast, which writes absolute hitpoints on every copy and handles death. Weapons are hidden
 * by scaling them to zero and shown again by Showguns, and grenade throws and the launcher are
 * built on that pair.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Photon;

public class playercontroller : Photon.PunBehaviour
{
    public float jumpHeight = 2.0f;
    public float jumpinterval = 1.5f;

    /// <summary>
    /// Earliest Time.time at which a jump may start; FixedUpdate pushes it forward on every
    /// airborne step, so the wait is measured from landing.
    /// </summary>
    private float nextjump = 1.2f;

    /// <summary>
    /// Treated as out of 100 by the health bar, which fills to hitpoints / 100.
    /// </summary>
    public float hitpoints = 100.0f;
    /// <summary>
    /// Earliest Time.time for the next footstep clip, spaced by stepinterval.
    /// </summary>
    private float nextstep = 0.5f;

    public float gravity = 20.0f;
    public float rotatespeed = 4f;
    public float speed = 4.0f;
    public float runspeed = 8.0f;
    public float dampTime = 2f;
    public float smoothSpeed = 2f;

    /// <summary>
    /// Camera yaw turned into a flat direction each physics step; only x and z are used to steer.
    /// </summary>
    private Vector3 forward = Vector3.forward;
    /// <summary>
    /// Carries vertical speed across physics steps (jump impulse, then gravity), while x and z are
    /// overwritten every step from the joystick.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    public bool canrun = true;
    public bool isenabled = true;

    [Header("MULTIPLAYER OBJECTS")]
    public PhotonView _photonview;
    public TacticalAI.TargetScript TargeScript_obj;

    [Space]
    [Header("Singleplayer Objects")]
    public SkinnedMeshRenderer MyPlayerRenderer;
    public Material PlayerHandMat;
    public Texture[] PlayerImages;
    public Transform mycamera;
    public GameObject TPS_Char;

    /// <summary>
    /// Helper transform made in Awake and owned by this player; it holds only the camera's yaw so
    /// that its forward vector stays flat.
    /// </summary>
    Transform reference;
    float stepinterval;

    public AudioClip[] footSounds;
    public AudioClip[] Waterfootsounds;
    public AudioClip[] Normalfootsounds;
    public AudioClip[] Jumpsounds;
    public AudioClip[] Hurtsounds;


    /// <summary>
    /// Animator speed used while auto-moving; it ramps up from 6 toward 8.
    /// </summary>
    private float _walkspeed = 6f;
    private float moveAmount;
    private Vector3 right;


    public Transform weaponRoot;
    float movespeed;
    public bool running = false;

    public AudioSource myAudioSource;
    public AudioSource Hurtsoundsource;
    public AudioSource Grenadesource;

    public bool mb_AutoMove;
    public Virtualjoystick _Joystickinput;

    public bool Finalbulletnow;
    public bool IsDead;
    public GameObject Lookobj;
    public Animator Playercamanim;
    private UIcontrol _UIcontrolref;

    public List<GameObject> Allguns;

    public GameObject MapCamera;
    public GameObject Mapset;

    public int[] WeaponDamagevalues;
    public int Assignweapondamagevalue;

    public GameObject Grenadeset;
    public GameObject Grenadescriptref;
    public GameObject Launcherobj;
    public AudioClip[] Grenadeclips;

    Vector3 playerpos;
    Vector3 newpos;
    Vector3 currentpos;
    public GameObject Playerobj;

    public bool CheckMapPoint;
    private Vector3 rot;
    private Vector3 pos;
    private Vector3 Mapiconpos;
    private Vector3 Mapiconrot;

    /// <summary>
    /// Points at the locally controlled player: the owned copy in multiplayer, or the single
    /// instance in single-player.
    /// </summary>
    public static playercontroller Obj = null;
    private Animator animator;
    private Vector3 targetDirection;
    public CharacterController controller;
    public Animator Cameranim;
    /// <summary>
    /// Read in FixedUpdate, where it forces the camera animator's Shoot flag off.
    /// </summary>
    public static bool IsReloading;
    public static bool Isshootingstopped;

    float hor, ver;


    PhotonPlayer KickPlayer;

    public GameObject Finalset;
    public bool IsThrowingGrenade;
    private Vector3 scalevalue;
    public bool IsLauncherenabled;

    /// <summary>
    /// In multiplayer, tells the other clients to run UpdateArrayPlayers and sets this player's
    /// targetPriority to 2 when the object is disabled.
    /// </summary>
    void OnDisable()
    {
        Debug.Log("Disableddd--------------" + name);
        if (Menupage.IsMultiplayer)
        {
            M_IngameHandler.mee._photonview.RPC("UpdateArrayPlayers", PhotonTargets.Others);
            TargeScript_obj.targetPriority = 2.0f;
        }


    }

    void OnDestroy()
    {
        // The helper made in Awake goes with the player; on a scene unload it may be gone first.
        if (reference)
            Destroy(reference.gameObject);
    }

    void Awake()
    {
        // Needs no parent; FixedUpdate only writes its rotation and reads its forward vector.
        reference = new GameObject().transform;
        controller = GetComponent<CharacterController>();

        // Only the copy this client owns becomes Obj, so remote copies never take over the static
        // reference.
        if (Menupage.IsMultiplayer && _photonview.isMine)
        {
            Obj = this;
        }
        else
        {
           if (!Menupage.IsMultiplayer)
             Obj = this;
        }


        // Each pass activates the gun at the selected index, so that gun is the one switched on.
        for (int a = 0; a < Allguns.Count; a++)
        {
            Allguns[Upgradepage.Gunindexvalue].SetActive(true);

        }


        // In single-player the player starts inactive, so Start and the update methods do not run
        // until the object is activated.
        if (!Menupage.IsMultiplayer)
        {
            gameObject.SetActive(false);
        }

        // The damage value is looked up by the same gun index, so the two arrays must line up with
        // Allguns.
        Assignweapondamagevalue = WeaponDamagevalues[Upgradepage.Gunindexvalue];
        if (UIcontrol.Obj)
        {
            _UIcontrolref = UIcontrol.Obj;

        }





    }

    /// <summary>
    /// Hides every gun and activates only the selected one. The index is clamped before use:
    /// pressing N at index 0 gives -1, which clamps back to 0, and pressing M at 15 gives 16, which
    /// clamps to 15.
    /// </summary>
    public void ChangeWeapon_Test()
    {
        Upgradepage.Gunindexvalue=Mathf.Clamp(Upgradepage.Gunindexvalue,0,15);


        for (int a = 0; a < Allguns.Count; a++)
        {
            Allguns[a].SetActive(false);
        }
        Debug.Log("Gun "+Upgradepage.Gunindexvalue);
        Allguns[Upgradepage.Gunindexvalue].SetActive(true);
    }
    void Start()
    {
        // The same character index picks both the body texture and the hand material texture.
        int Randdress = Characterselection.Charindexvalue;
        Debug.Log("P dress "+Randdress);

        MyPlayerRenderer.materials[0].mainTexture = PlayerImages[Randdress];
        PlayerHandMat.mainTexture = PlayerImages[Randdress];

        if (Menupage.IsMultiplayer && _photonview.isMine)//is MultiPlayer
        {
            _Joystickinput.M_BlockController = TPS_Char.GetComponent<BlockController>();


            // Buffered, so players who join later still receive this dress; this is only sent when
            // the view carries no instantiation data.
            if (_photonview.instantiationData == null)
            {
                _photonview.RPC("SetTextureDress", PhotonTargets.OthersBuffered, Randdress);
            }

        }
        // Remote copies show the third-person body and switch off their own camera, while the
        // local copy hides that body and registers itself as the level's main player.
        if (Menupage.IsMultiplayer && !_photonview.isMine)
        {
            TPS_Char.SetActive(true);
            mycamera.gameObject.SetActive(false);


        }
        else
        {
            TPS_Char.SetActive(false);
            Levelshandler.Obj.MainPlayerChar = gameObject;

        }


        if (Menupage.IsMultiplayer)
        {
            // Obj is the local player here, so every copy measures its map icon against the local
            // player.
            Playerobj = Obj.gameObject;
            if (_photonview.isMine)
            {
            }
            else
            {
                // A remote player's own map camera and sprite are switched off, and its child
                // sprite becomes its icon. That icon is placed each LateUpdate through
                // CheckMapPoint.
                MapCamera.gameObject.SetActive(false);
                Mapset.GetComponent<SpriteRenderer>().enabled = false;
                Mapset.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                this.CheckMapPoint = true;

            }
        }
        else
        {
            // In single-player the map camera and icon are unparented; LateUpdate then sets their
            // world position and rotation directly.
            MapCamera.transform.parent=null;
            Mapset.transform.parent=null;
        }
    }

    /// <summary>
    /// Places a remote player's map icon on the flattened line toward the local player, at most 38
    /// units from the local player. Example: local player at (0,0,0) and remote at (50,0,0) gives
    /// playerpos (-50,0,0), clamped to (-38,0,0), so the icon sits at (38,0,0), the edge of the
    /// map. A remote player within 38 units lands at its own x and z.
    /// </summary>
    public void Multiplayer_mapPointHandler()
    {
        currentpos = transform.position;
        currentpos.y = 0;

        playerpos = Playerobj.transform.position - currentpos;
        newpos = Vector3.ClampMagnitude(playerpos, 38.0f);

        Mapset.transform.position = Playerobj.transform.position - newpos;
        
    }

    /// <summary>
    /// Runs on other clients to apply the owner's dress index, which is sent from Start.
    /// </summary>
    [PunRPC]
    void SetTextureDress(int numm)
    {
        Debug.Log("dress Pun "+numm);
        MyPlayerRenderer.materials[0].mainTexture = PlayerImages[numm];

    }
    void Update()
    {

      
        // Keys N and M step the gun index down or up, and P lets the master client call
        // ForceStart.
        if (Input.GetKeyUp(KeyCode.N))
        {
            Upgradepage.Gunindexvalue--;
            ChangeWeapon_Test();
        }

        if (Input.GetKeyUp(KeyCode.M))
        {
            Upgradepage.Gunindexvalue++;
            ChangeWeapon_Test();
        }
        if (Input.GetKeyUp(KeyCode.P))
        {
            if (PhotonNetwork.isMasterClient)
            {
                M_IngameHandler.mee.ForceStart();

            }
           
        }

    }


    void LateUpdate()
    {
        // Runs before the ownership check because only remote copies set CheckMapPoint.
        if (CheckMapPoint)
        {
            Multiplayer_mapPointHandler();
        }



        if (Menupage.IsMultiplayer && !_photonview.isMine)//is MultiPlayer
        {
            return;
        }

        // Keeps the map camera 70 units up, looking straight down (pitch 90) and turned with the
        // player camera's yaw, so the map turns as the player turns.
        pos = transform.position;
        pos.y = 70;
        MapCamera.transform.position = pos;

        rot = mycamera.eulerAngles;
        rot.x = 90;
        rot.z = 0;

        MapCamera.transform.eulerAngles = rot;

        // The player's map icon follows the same position and yaw.
        Mapiconpos = transform.position;

        Mapset.transform.position = Mapiconpos;

        Mapiconrot = mycamera.eulerAngles;
        Mapiconrot.x = 90;
        Mapiconrot.z = 0;
        Mapset.transform.eulerAngles = Mapiconrot;

    }

    void FixedUpdate()
    {

        if (Menupage.IsMultiplayer && !_photonview.isMine)//is MultiPlayer
        {

            return;

        }

        // Without a joystick no input is read and nothing moves in this step.
        if (_Joystickinput == null) { return; }
        // Only the camera's yaw is copied, so looking up or down does not tilt movement.
        reference.eulerAngles = new Vector3(0, mycamera.eulerAngles.y, 0);
        forward = reference.forward;
        // Forward turned 90 degrees clockwise about y. Example: forward (0,0,1) gives right
        // (1,0,0); forward (1,0,0), camera yawed 90, gives right (0,0,-1).
        right = new Vector3(forward.z, 0, -forward.x);


        hor = _Joystickinput.Horizontal();
        ver = _Joystickinput.Vertical();

        // Fetched before the isenabled check because the auto-move branch below also uses it.
        animator = weaponRoot.GetComponent<Animator>();



        // Stick input mapped onto camera axes: hor 0 and ver 1 moves straight along the camera's
        // flat forward.
        targetDirection = hor * right + ver * forward;

        if (isenabled)
        {
            controller.enabled = true;

            Vector3 velocity = controller.velocity;
            Vector3 velocityXZ = new Vector3(velocity.x, 0, velocity.z);
            float forwardSpeed = velocityXZ.magnitude;
            animator.SetBool("grounded", controller.isGrounded);
            stepinterval = 0.3f;
            // Full speed only when the player is not shooting, zoomed or crouched; otherwise speed
            // drops to 4 and the walk animation is damped toward 0.
            if (!raycastfire.IsShooting && !UIcontrol.Enablezoom && !UIcontrol.CheckCrouch)
            {
                animator.SetFloat("speed", (forwardSpeed), dampTime, 0.2f);
                speed = runspeed;

                if (Cameranim)
                {
                    Cameranim.SetFloat("Speed", forwardSpeed);
                    Cameranim.SetBool("Shoot", false);
                }
            }
            else
            {

                animator.SetFloat("speed", 0, dampTime, 1f);
                speed = 4;

                if (Cameranim)
                {
                    if (raycastfire.IsShooting)
                    {
                        Cameranim.SetFloat("Speed", 0);
                        if (!Isshootingstopped)
                        {
                            Cameranim.SetBool("Shoot", true);
                        }
                        else
                        {
                            Cameranim.SetBool("Shoot", false);
                        }
                    }
                    else
                    {
                        Cameranim.SetFloat("Speed", forwardSpeed);
                    }
                }
            }

            // Reloading or stopped shooting turns Shoot off, overriding the branches above.
            if (IsReloading || Isshootingstopped)
            {
                if (Cameranim)
                {
                    Cameranim.SetBool("Shoot", false);
                }
            
            }
            Vector3 goPos = targetDirection;
            if (controller.isGrounded)
            {
                // A jump needs the jump button or the UI jump flag, a grounded controller and
                // Time.time past nextjump.
                if ((Input.GetButton("Jump")||UIcontrol.CheckJump) && Time.time > nextjump)
                {
                    nextjump = Time.time + jumpinterval;
                    moveDirection.y = jumpHeight;
                    animator.SetBool("jump", true);

                }
                else
                {
                     
                    // The jump flag is still set from an earlier jump, so the landing clip plays
                    // once before the flag is cleared.
                    if (animator.GetBool("jump"))
                    {
                        Hurtsoundsource.clip = Jumpsounds[0];
                        Hurtsoundsource.Play();
                    }

                    animator.SetBool("jump", false);
                }
                // Footsteps play at least 0.3 s apart, only while moving at 0.25 or faster and
                // after the last clip has finished. Pitch varies from 0.98 to 1.08.
                if (forwardSpeed >= 0.25f && !myAudioSource.isPlaying && Time.time > nextstep)
                {

                    nextstep = Time.time + stepinterval;
                    myAudioSource.clip = footSounds[UnityEngine.Random.Range(0, footSounds.Length)];
                    myAudioSource.pitch = 0.98f + 0.1f * UnityEngine.Random.value;
                    // The clip is still chosen, but nothing plays while Playerflycontroller
                    // reports flight.
                    if (!Playerflycontroller.IsinFlight)
                    {
                        myAudioSource.Play();
                    }

                }
            }
            else
            {
                // Gravity lowers vertical speed on each airborne step; resetting nextjump here
                // means a jump is possible only jumpinterval after landing.
                moveDirection.y -= gravity * Time.deltaTime;
                nextjump = Time.time + jumpinterval;
            }






            goPos *= speed;


            running = false;
            // Horizontal motion is replaced each step, while vertical motion keeps building in
            // moveDirection.y.
            moveDirection.z = goPos.z;
            moveDirection.x = goPos.x;
            if (controller.enabled)
            {
                controller.Move(moveDirection * Time.deltaTime);
            }
            // running means the controller's actual speed is above 2, whether from input or from
            // falling.
            if (controller.velocity.magnitude > 2)
            {
                running = true;
            }
        }
        // Auto-move runs whether or not isenabled is set. It drives the animator and footsteps but
        // does not call controller.Move here.
        if (mb_AutoMove)
        {
            controller.enabled = true;

            // Rises by 4.5 per second from 6, reaching 8 after about 0.45 s and stopping there.
            if (_walkspeed < 8)
            {
                _walkspeed += 4.5f * Time.deltaTime;

            }
            animator.SetFloat("speed", _walkspeed, dampTime, 0.4f);


            if (_walkspeed >= 0.5f && !myAudioSource.isPlaying && Time.time > nextstep)
            {
                // Steps come closer together as speed rises: at 8 the gap is 3 / 8 = 0.375 s.
                stepinterval = (3f / _walkspeed);
                nextstep = Time.time + stepinterval;
                myAudioSource.clip = footSounds[UnityEngine.Random.Range(0, footSounds.Length)];
                myAudioSource.pitch = 0.98f + 0.1f * UnityEngine.Random.value;
                myAudioSource.Play();

            }
        }
        else if (!isenabled)
        {
            // Reached only when neither input movement nor auto-move is active.
            controller.enabled = false;
        }

    }

    /// <summary>
    /// Damage is ignored once dead or after Enablefinalbulletnow. In multiplayer the new total, not
    /// the damage amount, is sent to every client, so each copy ends up with the same hitpoints.
    /// </summary>
    public void DamagePlayer(float damage = 1.0f)
    {
        if (IsDead || Finalbulletnow)
            return;

        hitpoints = hitpoints - damage;





        if (Menupage.IsMultiplayer)
        {
            _photonview.RPC("DamageRpc", PhotonTargets.All, hitpoints);

            // Non-owners play the death animation on the third-person body and skip the health UI
            // and hurt sound, which belong to the owner.
            if (!_photonview.isMine)//is MultiPlayer
            {
                if (hitpoints <= 0)
                {
                    TPS_Char.GetComponent<BlockController>().MAnimator.SetBool("deadanim", true);

                }

                return;

            }


        }

        //single player..
        if (!Menupage.IsMultiplayer)
        {
            if (hitpoints <= 0.0f)
            {
                IsDead = true;

                Debug.Log("Dead now..." + name);
                // Each death counts: the first two deaths show the resume page, and the third
                // shows level fail.
                _UIcontrolref.Resumecount++;
                if (_UIcontrolref.Resumecount < 3)
                {
                    _UIcontrolref.ShowResuemPage();
                }
                else
                {
                    _UIcontrolref.ShowLevelFail();
                }


            }

        }

        if (_UIcontrolref)
        {
            // Blood overlay by remaining health: above 60 is level 1, above 30 up to 60 is level
            // 2, and 30 or less is level 3. Example: 45 shows level 2.
            _UIcontrolref.Healthvalue.fillAmount = (hitpoints / 100);

            if (hitpoints > 60)
            {
                //level1
                _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel1;
            }
            else if (hitpoints > 30)
            {
                //level2
                _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel2;
            }
            else
            {
                //level3
                _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel3;
            }


            _UIcontrolref.Hiteffect.gameObject.SetActive(true);
        }

        // hit sounds..
        if (!Hurtsoundsource.isPlaying)
        {
            Hurtsoundsource.clip = Hurtsounds[UnityEngine.Random.Range(0, Hurtsounds.Length)];
            Hurtsoundsource.Play();
        }
    }

    /// <summary>
    /// Runs on every client with the sender's absolute hitpoints. Once a copy is dead, later calls
    /// are ignored, so the death handling runs only once per copy.
    /// </summary>
    [PunRPC]
    void DamageRpc(float M_hitpoints)
    {
        if (IsDead)
        { return; }
        hitpoints = M_hitpoints;


        if (M_hitpoints <= 0.0f)
        {
            IsDead = true;
            Debug.Log(name + " == " + TPS_Char.name);
            // On death the third-person body is shown with its death animation, and the
            // first-person weapons are hidden.
            TPS_Char.SetActive(true);
            TPS_Char.GetComponent<BlockController>().MAnimator.SetBool("deadanim", true);

            weaponRoot.gameObject.SetActive(false);
            // Only the owner stores itself in KickPlayer and, when the view carries no
            // instantiation data, opens the multiplayer result screen.
            if (Menupage.IsMultiplayer && _photonview.isMine)
            {
                KickPlayer = PhotonNetwork.player;
                Debug.Log("Player Rank :  " + RoomManager.CurrentPlayersInRoom + " >> "+KickPlayer);


                if (_photonview.instantiationData == null)
                {
                    _UIcontrolref.ShowLevelComplete_Multiplayer();
                }


              
            }
            else
            {
                Debug.Log("Kill other Player :  " + name);
            }
        }
        // Only the owner's health bar and blood overlay are updated here, with the same thresholds
        // as DamagePlayer.
        if (Menupage.IsMultiplayer && _photonview.isMine)
        {
            if (_UIcontrolref)
            {
                _UIcontrolref.Healthvalue.fillAmount = (hitpoints / 100);

                if (hitpoints > 60)
                {
                    //level1
                    _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel1;
                }
                else if (hitpoints > 30)
                {
                    //level2
                    _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel2;
                }
                else
                {
                    //level3
                    _UIcontrolref.Hiteffect.sprite = _UIcontrolref.Bloodlevel3;
                }


                _UIcontrolref.Hiteffect.gameObject.SetActive(true);
            }
        }
    }
    [PunRPC]
    void DisconnectPlayer(PhotonPlayer M_KickPlayer, PhotonMessageInfo info)
    {
        // Only the player named, or the master itself, may ask to close that player's connection.
        if (info.sender == M_KickPlayer || info.sender.IsMasterClient)
            PhotonNetwork.CloseConnection(M_KickPlayer);

    }
    /// <summary>
    /// Runs once, and only on the local copy. It stops the assault camera controller, hides the
    /// on-screen controls and map, and shows Finalset. Setting Finalbulletnow also makes
    /// DamagePlayer ignore any further damage.
    /// </summary>
    public void Enablefinalbulletnow()
    {
        if (Menupage.IsMultiplayer && !_photonview.isMine)
        {

            return;

        }

        if (Finalbulletnow)
            return;

        if (CameraControllesAssaults.myScript)
        {
            CameraControllesAssaults.myScript.Ignorenow = true;

        }
        if (mycamera.GetComponent<CameraControllesAssaults>())
        {
            mycamera.GetComponent<CameraControllesAssaults>().enabled = false;
        }
        if (UIcontrol.Obj)
        {
            UIcontrol.Obj.Allcontrols.transform.localScale = Vector3.zero;
            UIcontrol.Obj.Mapset.SetActive(false);
        }

        Finalbulletnow = true;
        Finalset.SetActive(true);


    }
    /// <summary>
    /// Throw timeline: at 0 s the guns hide and the grenade set appears with clip 0; at 0.5 s clip
    /// 1 plays; at 1 s Thrownow activates the grenade object; at 1.5 s the guns return and the zoom
    /// is restored. IsThrowingGrenade blocks a second throw until then.
    /// </summary>
    public void EnableGrenadeset()
    {
        if (IsThrowingGrenade)
            return;

        IsThrowingGrenade = true;

        Hidegun();
        Grenadeset.SetActive(true);

        Invoke("Showguns", 1.5f);
        Invoke("ResetcamerFieldofview", 1.5f);

        // When zoomed, the field of view is saved and set to 60 and the scope is hidden.
        // ResetcamerFieldofview undoes this through the IsThrowinggrenade flag.
        if (UIcontrol.Enablezoom)
        {
            CameraControllesAssaults.IsThrowinggrenade = true;
            prevfovvalue = CameraControllesAssaults.myScript._Camera.fieldOfView;
            CameraControllesAssaults.myScript._Camera.fieldOfView = 60f;
            _UIcontrolref.Sniperscope.gameObject.SetActive(false);

        }

        Grenadesource.clip = Grenadeclips[0];
        Grenadesource.Play();
        Invoke("PlayThrowsound", 0.5f);
        // Clears any throw that is still waiting, so that only one Thrownow fires.
        CancelInvoke("Thrownow");
        Invoke("Thrownow", 1f);
       
    }
    void Thrownow()
    {
        Grenadescriptref.SetActive(true);
    }
    void PlayThrowsound()
    {
        Grenadesource.clip = Grenadeclips[1];
        Grenadesource.Play();
    }


    /// <summary>
    /// Field of view saved when a throw starts while zoomed, restored at 1.5 s.
    /// </summary>
    float prevfovvalue;
    void ResetcamerFieldofview()
    {
        // Undoes what the throw changed, even if the zoom was toggled during it.
        if (CameraControllesAssaults.IsThrowinggrenade)
        {
            CameraControllesAssaults.IsThrowinggrenade = false;
            CameraControllesAssaults.myScript._Camera.fieldOfView = prevfovvalue;
            _UIcontrolref.Sniperscope.gameObject.SetActive(true);
        }
        IsThrowingGrenade = false;
    }

    /// <summary>
    /// Guns stay active but are scaled to zero, marked deselected and muted. The shooter script is
    /// looked for on the gun, on its first child and as genericShooter. Every gun needs at least
    /// one child for GetChild(0).
    /// </summary>
    public void Hidegun()
    {
        for (int a = 0; a < Allguns.Count; a++)
        {

            Allguns[a].transform.localScale = Vector3.zero;
            if (Allguns[a].GetComponent<GenericShooter_Assault>())
            {
                Allguns[a].GetComponent<GenericShooter_Assault>().Weapondeselected = true;
                Allguns[a].GetComponent<GenericShooter_Assault>().Muteallsounds(true);

            }
            if (Allguns[a].transform.GetChild(0).GetComponent<GenericShooter_Assault>())
            {
                Allguns[a].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Weapondeselected = true;
                Allguns[a].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Muteallsounds(true);


            }

            if (Allguns[a].GetComponent<genericShooter>())
            {
                Allguns[a].GetComponent<genericShooter>().Weapondeselected = true;
                Allguns[a].GetComponent<genericShooter>().Muteallsounds(true);


            }

        }


        // Index 15 is the launcher slot, the gun that EnableLauncher shows.
        if (Allguns[15].transform.GetChild(0).
            GetComponent<GenericShooter_Assault>())
        {
            Allguns[15].transform.GetChild(0).
            GetComponent<GenericShooter_Assault>().Weapondeselected = true;
            
            Allguns[15].transform.GetChild(0).
            GetComponent<GenericShooter_Assault>().Muteallsounds(true);
            if (UIcontrol.Enablezoom)
            {

            }
        }
    }

    /// <summary>
    /// Restores the current gun from its shooter's own scale values; when more than one shooter is
    /// found, the last one checked sets the scale. In launcher mode only slot 15 is restored, at
    /// scale one. Either way the grenade set is hidden.
    /// </summary>
    public void Showguns()
    {
        if (!IsLauncherenabled)
        {
            if (Allguns[Upgradepage.Gunindexvalue].GetComponent<GenericShooter_Assault>())
            {
                Allguns[Upgradepage.Gunindexvalue].GetComponent<GenericShooter_Assault>().Weapondeselected = false;
                Allguns[Upgradepage.Gunindexvalue].GetComponent<GenericShooter_Assault>().Muteallsounds(false);
                Allguns[Upgradepage.Gunindexvalue].GetComponent<GenericShooter_Assault>().Checkweaponrootanimtype();
                scalevalue = Allguns[Upgradepage.Gunindexvalue].GetComponent<GenericShooter_Assault>().Scalevalues;
                if (UIcontrol.Enablezoom)
                {

                }

            }
            if (Allguns[Upgradepage.Gunindexvalue].transform.GetChild(0).GetComponent<GenericShooter_Assault>())
            {
                Allguns[Upgradepage.Gunindexvalue].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Weapondeselected = false;
                Allguns[Upgradepage.Gunindexvalue].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Muteallsounds(false);
                Allguns[Upgradepage.Gunindexvalue].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Checkweaponrootanimtype();
                scalevalue = Allguns[Upgradepage.Gunindexvalue].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Scalevalues;

            }

            if (Allguns[Upgradepage.Gunindexvalue].GetComponent<genericShooter>())
            {
                Allguns[Upgradepage.Gunindexvalue].GetComponent<genericShooter>().Weapondeselected = false;
                Allguns[Upgradepage.Gunindexvalue].GetComponent<genericShooter>().Muteallsounds(false);
                Allguns[Upgradepage.Gunindexvalue].GetComponent<genericShooter>().Checkweaponrootanimtype();
                scalevalue = Allguns[Upgradepage.Gunindexvalue].GetComponent<genericShooter>().scalevalues;
                Debug.Log("222222222222............");

                if (UIcontrol.Enablezoom)
                {

                }


            }





            Allguns[Upgradepage.Gunindexvalue].transform.localScale = scalevalue;

            if (UIcontrol.Obj)
            {
                // The scope sprite list is indexed by the same gun index as Allguns.
                UIcontrol.Obj.Sniperscope.sprite = UIcontrol.Obj.Allsniperscopes[Upgradepage.Gunindexvalue];
                UIcontrol.Obj.Sniperscope.SetNativeSize();

            }
        }
        else
        {
            Allguns[15].transform.localScale = Vector3.one;
            if (Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>())
            {
                Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Weapondeselected = false;
                Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Muteallsounds(false);
                Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Checkweaponrootanimtype();


            }
        }


        Grenadeset.SetActive(false);
    }

    /// <summary>
    /// Hides all guns, then shows slot 15 at scale one. It tells the camera's raycastfire that the
    /// launcher is active and switches to scope sprite 22.
    /// </summary>
    public void EnableLauncher()
    {
        Hidegun();
        Allguns[15].SetActive(true);
        Allguns[15].transform.localScale = Vector3.one;
        if (Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>())
        {
            Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Weapondeselected = false;
            Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Muteallsounds(false);
            Allguns[15].transform.GetChild(0).GetComponent<GenericShooter_Assault>().Checkweaponrootanimtype();


        }

        IsLauncherenabled = true;
        if (mycamera.GetComponent<raycastfire>())
        {
            mycamera.GetComponent<raycastfire>().CheckIsLauncher = true;

        }
        UIcontrol.Obj.Sniperscope.sprite = UIcontrol.Obj.Allsniperscopes[22];

        UIcontrol.Obj.Sniperscope.SetNativeSize();

    }
    /// <summary>
    /// Clears the launcher flags, then runs Hidegun and Showguns, which brings back the gun at the
    /// current index.
    /// </summary>
    public void DisableLauncher()
    {
        IsLauncherenabled = false;
        if (mycamera.GetComponent<raycastfire>())
        {
            mycamera.GetComponent<raycastfire>().CheckIsLauncher = false;

        }
        Hidegun();
        Showguns();
    }

    /// <summary>
    /// The footstep set changes only when the surface type changes: a non-Water hit selects normal
    /// steps, and a Water hit selects water steps.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit col)
    {

        if (col.transform.tag != "Water")
        {
            if (!OnGround)
            {
                OnGround = true;
                footSounds = new AudioClip[Normalfootsounds.Length];
                footSounds = Normalfootsounds;


            }

        }
        if (col.transform.tag == "Water")
        {
            if (OnGround)
            {
                OnGround = false;
                footSounds = new AudioClip[Waterfootsounds.Length];
                footSounds = Waterfootsounds;

            }
        }
        
    }

    /// <summary>
    /// True after the last hit was on non-Water ground, false after touching Water.
    /// </summary>
    public bool OnGround;

    /// <summary>
    /// Integer entry point that passes the value straight to DamagePlayer as a float.
    /// </summary>
    public void CheckHealth(int Damagevalue)
    {
        DamagePlayer(Damagevalue);
        
    }
}
