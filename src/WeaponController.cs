/*
 * Drives a first-person gun through the inherited idle, shot, bolt and reload states. Assigning a
 * state runs its hook once; Update then polls the animator every frame and moves on when the
 * current clip has run its length. OnShot, OnReload, Zoom and ZoomDelta only request changes. The
 * shot coroutine spends a round, fires at the hit that Update caches from a centre-screen raycast,
 * and applies damage after a travel delay. FixedUpdate bobs and sways the weapon and moves the
 * weapon camera between its normal and zoom mounts. The magazine count is saved per GameObject
 * name, and spare rounds come from the Inventory count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// A concrete UnityEvent&lt;bool&gt;. For example, upArmsEvent passes true when the arms go up and
/// false when they come down.
/// </summary>
public class GunEvent : UnityEngine.Events.UnityEvent<bool> { 

}
public class WeaponController : Weapon
{
    public static WeaponController Instance;
    public static GunEvent shotEvent = new GunEvent();
    public static GunEvent zoomEvent = new GunEvent();
    public static GunEvent upArmsEvent = new GunEvent();

    /// <summary>
    /// WeaponCam is moved toward ZoomPos or StartPos. Start overwrites StartPos and WeaponCam with
    /// scene objects found by name, so only ZoomPos comes from the inspector.
    /// </summary>
    [System.Serializable]
    public class Position
    {
        public Transform StartPos;
        Quaternion StartRot;
        public Transform WeaponCam;
        public Transform ZoomPos;
    }

    public bool Active = true;


    public bool bolt;
    public bool scope;
    public bool chargeNumberCartridges;
    public FPSController FPSmotor;
    public Camera WeaponCamera;
    public Camera NormalCamera;
    public Camera FPSCamera;
    public Animator animator;


    /// <summary>
    /// While zoomed, MouseSensitiveZoom is copied into the motor's sensitivity multipliers every
    /// Update; otherwise MouseSensitive is copied.
    /// </summary>
    public float MouseSensitive = 2;
    public float MouseSensitiveZoom = 0.25f;
    /// <summary>
    /// These values are copied to FPSmotor on every FixedUpdate while the gun is active.
    /// </summary>
    public float noiseX;
    public float noiseY;


    public BH_Bullet Bullet;
    public float LifeTimeBullet = 5;

    public Vector2 Offset = Vector2.zero;

    /// <summary>
    /// fovTemp is the unzoomed field of view (Start sets it to 60). ZoomFOVLists holds the zoomed
    /// fields of view, indexed by IndexZoom.
    /// </summary>
    public float fovTemp;
    public List<int> ZoomFOVLists = new List<int>();

    private int IndexZoom;

    /// <summary>
    /// A hit on an AS_BulletHiter within the autoshot distance for the current zoom mode raises the
    /// arms. MaxShotDistance limits the aiming raycast itself.
    /// </summary>
    public float AutoshotDistance;
    public float AutoShotDistanceZoom;
    public float MaxShotDistance;
    public int Spread;
    public bool shotToAnimations;

    public float firingRate;
    /// <summary>
    /// Each timer adds Time.deltaTime in Update and is compared with the current animator clip
    /// length. The hooks reset them: Shot resets shotTime, Bolt resets boltTime and Reload resets
    /// reloadTime.
    /// </summary>
    float shotTime;
    float reloadTime;
    float reloadEndTime;
    float boltTime;
    /// <summary>
    /// numberAmmo is the number of rounds the last Reload moved into the magazine. iteratorAmmo
    /// counts reload_one loops reported through OnLoopAnimation.
    /// </summary>
    int numberAmmo;
    int iteratorAmmo;
    bool upArms;
    /// <summary>
    /// These two flags mark the phases of the round-by-round reload: the opening clip has finished,
    /// and all loops are done.
    /// </summary>
    bool startreload;
    bool endreload;
    bool plaingreload;
    /// <summary>
    /// The rest pose to which the bob and sway offsets are added.
    /// </summary>
    Quaternion rotationTemp;
    Vector3 positionTemp;

    public LayerMask layerMask;
    Ray ray;
    RaycastHit hit;

    public Position position;

    [System.Serializable]
    public class Animation
    {
        public string idle;
        public string shot;
        public string reload;
        public string bolt;
    }
    /// <summary>
    /// SoundPlay plays each clip after its paired delay.
    /// </summary>
    [System.Serializable]
    public class Audio
    {
        public AudioSource audioSource;
        public AudioClip shot;
        public AudioClip shotTimeScale;
        public float shotDelay;
        public AudioClip reload;
        public float reloadDelay;
        public AudioClip bolt;
        public float boltDelay;
        public AudioClip shell;
        public float shellDelay;
    }
    /// <summary>
    /// A shell is ejected shellTime seconds after a bolt, and also after a reload when shellReload
    /// is set.
    /// </summary>
    [System.Serializable]
    public class Effect
    {
        public GameObject particleSystem;
        public Transform muzzleTransform;
        public GameObject shell;
        public Transform shellTransform;
        public float shellTime;
        public bool shellReload;
        public GameObject ParticleHit;
    
    }
    /// <summary>
    /// ammo is the number of rounds in the magazine and ammoPack is its capacity. ClipSize is the
    /// spare rounds, refreshed from the Inventory count of ammoItem. hideAmmoPack makes the label
    /// show one total.
    /// </summary>
    [System.Serializable]
    public class Ammo
    {
        public Item ammoItem;
        public float Damage;
        public int Clip;
        public int ClipSize;
        public int ammo;
        public int ammoPack;
        public int returnAmmo;
        public bool hideAmmoPack;
    }


    public float shotDelay;
    public float KickPower;
    public Animation animation;
    public Audio audio;
    public Effect effect;
    public Ammo ammo;
    
    void Awake()
    {
        // The last instance to wake wins, until GunHanddle.SetWeapon puts another gun in hand.
        Instance = this;
    }

    /// <summary>
    /// Resets zoom and the timers and drops the weapon one unit below its rest pose, so
    /// FixedUpdate's lerp raises it into view. The current state is left unchanged.
    /// </summary>
    public override void SetActive(bool active)
    {
        Active = active;
        gameObject.SetActive(active);

        Zooming = false;
        IndexZoom = 0;

        transform.localPosition = positionTemp - Vector3.up;

        shotTime = 0;
        reloadTime = 0;
        boltTime = 0;
    }



    /// <summary>
    /// The scene must contain objects named WeaponCamera, FPSCamera and NormalWeaponPosition;
    /// NormalCamera and FPSCamera end up as the same camera. The magazine count is restored from
    /// "&lt;name&gt;_ammo" with a default of 0. For example, a saved 3 leads to idle, while 0 with
    /// spares in stock leads to reload.
    /// </summary>
    void Start()
    {
        FPSmotor = GetComponentInParent<FPSController>();
        animator = GetComponentInChildren<Animator>();
        WeaponCamera = GameObject.Find("WeaponCamera").GetComponent<Camera>();
        FPSCamera = GameObject.Find("FPSCamera").GetComponent<Camera>();
        NormalCamera = GameObject.Find("FPSCamera").GetComponent<Camera>();
        position.StartPos = GameObject.Find("NormalWeaponPosition").transform;
        position.WeaponCam = GameObject.Find("WeaponCamera").transform;

        BHAmmoControll.Instance.SetImageAmmo(ammo.ammoPack);

        ammo.ammo = PlayerPrefsHelper.GetInt(gameObject.name + "_ammo",0);
        // Spares must be read before OnReload, because Reload takes its rounds out of ClipSize.
        ammo.ClipSize = Inventory.Instance.GetCountItem(ammo.ammoItem);

        if (ammo.ammo ==0)
        {
            OnReload();
        }
        else
        {
            OnIdle();
        }

        ChangeClipSize();

        if (NormalCamera)
        {
            NormalCamera.fieldOfView = 60;
            fovTemp = NormalCamera.fieldOfView;
        }

        // Decides whether a shot on a target launches a flying bullet in the shot coroutine.
        isSlowMotion = PlayerPrefsHelper.GetBool("IsSlowMotion", false);
    }


    /// <summary>
    /// Re-reads the spare count from the inventory, then builds the HUD label. With 3 in the
    /// magazine and 20 spares the label is "3 / 20", or "23" when hideAmmoPack is set.
    /// </summary>
    public void ChangeClipSize()
    {
        ammo.ClipSize = Inventory.Instance.GetCountItem(ammo.ammoItem);

        if (!ammo.hideAmmoPack)
        {
            ammoLabel = ammo.ammo + " / " + ammo.ClipSize;
        }
        else
        {
            ammoLabel = (ammo.ClipSize + ammo.ammo).ToString();
        }


        BHAmmoControll.Instance.SetGunAmmo(ammoLabel);
        BHAmmoControll.Instance.ChangeBulletSprite(ammo.ammo);
    }

    public void NullClipSize()
    {
        ammoLabel = "";
        BHAmmoControll.Instance.SetGunAmmo(ammoLabel);
        BHAmmoControll.Instance.DestroyAllWeapons();
    }
    void FixedUpdate()
    {
        if (FPSmotor && Active)
        {
            // Half the controller speed, clamped to 0–10, picks one of three bob bands. For
            // example, at speed 3, vel is 1.5, which falls in the middle band: x swings by 0.03
            // and y by 0.02. Below 1 the bob speed is 0, so x holds at 0.015 and y at 0.
            float vel = FPSmotor.motor.controller.velocity.magnitude*0.5f;
            vel = Mathf.Clamp(vel, 0, 10);
            float weaponBobSpeed = 0;
            float amount = 0.1f;
            float smooth = 0.1f;
            if (vel> 2)
            {
                weaponBobSpeed = 1.4f;
                amount = 0.2f;
                smooth = 0.2f;
            }else if(vel < 1)
            {
                weaponBobSpeed = 0;
                amount = 0.05f;
                smooth = 0.05f;
            }else
            {
                weaponBobSpeed = 1;
                amount = 0.1f;
                smooth = 0.1f;
            }

            float x = Mathf.Cos(Time.time * 10 * weaponBobSpeed) * 0.3f * amount;
            float y = Mathf.Sin(Time.time * 5 * weaponBobSpeed) * 0.2f * smooth;

           
                if (!Zooming)
                {
                    // Note that y shifts the X axis and x shifts the Y axis. Look movement from
                    // rotationDif adds pitch and yaw, and sideways movement adds a roll of seven
                    // times direction.x.
                    transform.localPosition = Vector3.Lerp(transform.localPosition, positionTemp + (new Vector3(y, x / 2, 0)), Time.fixedDeltaTime * 4);
                    transform.localRotation = Quaternion.Lerp(transform.localRotation,
                      Quaternion.Euler(rotationTemp.eulerAngles.x + FPSmotor.rotationDif.x,
                      rotationTemp.eulerAngles.y + FPSmotor.rotationDif.y,
                      rotationTemp.eulerAngles.z + (FPSmotor.direction.x * 7)),
                      Time.fixedDeltaTime * 3);
                }
                else
                {
                    // When zoomed, the bob is a fifth as large, pitch is held at 0 and the roll
                    // factor drops to 2.
                    transform.localPosition = Vector3.Lerp(transform.localPosition, positionTemp + (new Vector3(y / 5, x / 5, 0)), Time.fixedDeltaTime * 4);
                    transform.localRotation = Quaternion.Lerp(transform.localRotation,
                     Quaternion.Euler(0,
                     rotationTemp.eulerAngles.y + FPSmotor.rotationDif.y,
                     rotationTemp.eulerAngles.z + (FPSmotor.direction.x * 2)),
                     Time.fixedDeltaTime * 3);
                }
            


            FPSmotor.noiseX = noiseX;
            FPSmotor.noiseY = noiseY;



            // iszoom remembers the last value broadcast, so the zoom event fires only when Zooming
            // changes.
            if (iszoom != Zooming)
            {
                BHWeaponEventAggregator.weaponZoomEvent.Invoke(Zooming);
                iszoom = Zooming;
            }

            // Bolting or reloading sends the camera back to StartPos even while Zooming is set. It
            // moves 0.025 units per fixed step. Its rotation returns at 0.15 per step but
            // approaches the zoom mount at only 0.025.
            if (Zooming == true && state != GunState.bolt && state != GunState.reload)
            {
                if (position.WeaponCam.position != position.ZoomPos.position)
                {
                    position.WeaponCam.position = Vector3.MoveTowards(position.WeaponCam.position, position.ZoomPos.position, 0.025f);
                    position.WeaponCam.rotation = Quaternion.Lerp(position.WeaponCam.rotation, position.ZoomPos.rotation, 0.025f);

                    if (position.WeaponCam.position== position.ZoomPos.position)
                    {
                        position.WeaponCam.position = position.ZoomPos.position;
                    }

                }

            }
            else
            {
                if (position.WeaponCam.position != position.StartPos.position)
                {
                    position.WeaponCam.position = Vector3.MoveTowards(position.WeaponCam.position, position.StartPos.position, 0.025f);
                    position.WeaponCam.rotation = Quaternion.Lerp(position.WeaponCam.rotation, position.StartPos.rotation, 0.15f);
                }
            }
        }
    }

    bool iszoom;
    internal bool isSlowMotion;
    void Update()
    {

        if (Zooming)
        {
            if (ZoomFOVLists.Count>0 )
            {
                // Closes a tenth of the remaining field-of-view gap each frame. For example, going
                // from 60 toward 20 gives 56, then 52.4, and so on. ZoomFOVLists[IndexZoom] must
                // be a valid index.
                NormalCamera.fieldOfView += (ZoomFOVLists[IndexZoom] - NormalCamera.fieldOfView) / 10;
            }
        }
        else
        {
                NormalCamera.fieldOfView += (fovTemp - NormalCamera.fieldOfView) / 10;
        }


        if (FPSmotor)
        {
            if (Zooming)
            {
                FPSmotor.sensitivityXMult = MouseSensitiveZoom;
                FPSmotor.sensitivityYMult = MouseSensitiveZoom;
                FPSmotor.Noise = true;
            }
            else
            {
                FPSmotor.sensitivityXMult = MouseSensitive;
                FPSmotor.sensitivityYMult = MouseSensitive;
                FPSmotor.Noise = false;
            }
        }

        // Reloading is offered whenever the magazine is not full, whatever the spare count, and
        // the result is broadcast every frame.
        bool canReload = ammo.ammo != ammo.ammoPack;
        BHWeaponEventAggregator.weaponReloadEvent.Invoke(canReload);

        if (state == GunState.shot)
        {
            // Waits the length of whichever clip is current. Then, with rounds left, the gun goes
            // to idle, or to bolt for a bolt-action gun. An empty magazine with spares goes to
            // reload. With neither, no transition happens here.
            AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);
            float animtime = animstate.length;
            shotTime += Time.deltaTime;

            if (shotTime >= animtime)
            {
                if (ammo.ammo > 0)
                {
                        if (!bolt)
                        {
                            OnIdle();
                        }
                        else
                        {
                            OnBolt();
                        }
                }
                else if (ammo.ClipSize > 0)
                {
                    OnReload();
                }

                ChangeClipSize();
            }
        }

        if (state == GunState.idle)
        {
            if (!Zooming)
            {
                // While zoomed, this crossfades to an animator state named "none" instead of the
                // idle clip.
                animator.CrossFade(animation.idle, 0.01f);
            }else
            {
                animator.CrossFade("none", 0.01f);
            }
        }

        if (state == GunState.bolt)
        {
                // The crossfade is repeated every frame. Time counts only in frames where the
                // animator already reports the bolt state.
                animator.CrossFade(animation.bolt, 0);
            AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);


            if (animstate.IsName(animation.bolt))
            {
                float animtime = animstate.length;
                boltTime += Time.deltaTime;

                if (boltTime >= animtime)
                {
                    OnIdle();
                }
            }
        }

        if (state == GunState.reload)
        {
            // Magazine reload: the reload clip plays once, then the gun goes to idle, following
            // the bolt pattern.
            if (!chargeNumberCartridges)
            {

                animator.CrossFade(animation.reload, 0);
                AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);


                if (animstate.IsName(animation.reload))
                {

                    float animtime = animstate.length;
                    reloadTime += Time.deltaTime;

                    if (reloadTime >= animtime)
                    {
                        OnIdle();
                    }
                }
            }
            else
            {

                // Round-by-round reload, first phase: the opening clip plays until it is 90% done.
                if (startreload==false)
                {
                    animator.CrossFade(animation.reload, 0);
                    AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);

                    if (animstate.normalizedTime > 0.9f)
                    {
                        startreload = true;
                    }
                }

                if (startreload && endreload==false)
                {

                    // Second phase: reload_one loops until one OnLoopAnimation call has been
                    // received for each round loaded. For example, 3 rounds need three calls. The
                    // rounds were already added to the magazine by Reload.
                    if (iteratorAmmo< numberAmmo)
                    {
                        animator.CrossFade("reload_one", 0);
                    }
                    else
                    {
                        endreload = true;
                    }
                }

                if (endreload)
                {

                    // Final phase: reload_bolt plays to its length, then the gun returns to idle
                    // and every reload counter is cleared for the next reload.
                    animator.Play("reload_bolt");
                    AnimatorStateInfo animstate = animator.GetCurrentAnimatorStateInfo(0);
                    if (animstate.IsName("reload_bolt"))
                    {
                        float animtime = animstate.length;
                        reloadEndTime += Time.deltaTime;


                        if (reloadEndTime >= animtime)
                        {
                            OnIdle();

                            startreload = false;
                            endreload = false;
                            plaingreload = false;
                            reloadEndTime = 0;
                            numberAmmo = 0;
                            iteratorAmmo = 0;
                            reloadTime = 0;

                        }
                    }
                }
            }
        }

        // The centre-screen hit is cached every frame and reused by the shot coroutine, so shots
        // land on what was under the crosshair on the last Update. A miss leaves hit empty, and
        // with the arms up the block still runs so that they are lowered below.
        ray = FPSCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (Physics.Raycast(ray, out hit, MaxShotDistance, layerMask) || upArms)
        {
            float distance = hit.distance;
            if (hit.collider)
            {
                // The arms go up when the hit carries an AS_BulletHiter within the autoshot range
                // for the current zoom mode.
                if (distance <= AutoshotDistance && !Zooming || distance <= AutoShotDistanceZoom && Zooming)
                {

                    if (hit.collider.gameObject.GetComponent<AS_BulletHiter>())
                    {
                        if (upArms == false)
                        {
                            upArms = true;
                            upArmsEvent.Invoke(upArms);
                        }
                    }

                }
            }

            // The arms come down when nothing was hit, the hit is beyond that range, or the hit
            // has no AS_BulletHiter.
            if (!hit.collider || (distance >= AutoshotDistance && !Zooming || distance >= AutoShotDistanceZoom && Zooming || !hit.collider.gameObject.GetComponent<AS_BulletHiter>()))
            {
                if (upArms == true)
                {
                    upArms = false;
                    upArmsEvent.Invoke(upArms);
                }
            }
        }


    }
    /// <summary>
    /// Counts one finished cartridge loop, which advances the second reload phase.
    /// </summary>
    public void OnLoopAnimation()
    {
        iteratorAmmo+=1;
    }
    /// <summary>
    /// Entering idle while still zoomed reapplies the zoomed setup: noise goes on, and a scoped gun
    /// switches its weapon camera off after 0.1 s.
    /// </summary>
    public override void Idle()
    {
        if (Zooming)
        {
            FPSmotor.Noise = Zooming;

            if (scope)
            {
                if (Zooming)
                {
                    StartCoroutine(Scope(0.1f, false));
                }
                else
                {
                    StartCoroutine(Scope(0, true));
                }
            }
        }
      
    }
    /// <summary>
    /// Leaves zoom first, which turns a scoped gun's weapon camera back on at once. It then queues
    /// the bolt sound and, after shellTime, a shell.
    /// </summary>
    public override void Bolt()
    {
        boltTime = 0;
        if (Zooming)
        {
            Zooming = !Zooming;
            FPSmotor.Noise = Zooming;


            if (scope)
            {
                if (Zooming)
                {
                    StartCoroutine(Scope(0.1f, false));
                }
                else
                {
                    StartCoroutine(Scope(0, true));
                }
            }
        }

        if (audio.bolt)
        {
            StartCoroutine(SoundPlay(audio.boltDelay,audio.bolt));
        }

        StartCoroutine(ShellPlay(effect.shellTime));
    }
    public override void Reload()
    {
        reloadTime = 0;

        if (Zooming)
        {
            Zooming = !Zooming;
            FPSmotor.Noise = Zooming;


            if (scope)
            {
                if (Zooming)
                {
                    StartCoroutine(Scope(0.1f, false));
                }
                else
                {
                    StartCoroutine(Scope(0, true));
                }
            }
        }



        // Rounds move when the reload starts, not when the clip ends. For example, with capacity
        // 5, 2 loaded and 10 spares, 3 move in, leaving 5 loaded and 7 spare. With only 2 spares,
        // both move, leaving 4 loaded and 0 spare.
        if (ammo.ClipSize > ammo.ammoPack)
        {
            int takeInMag = ammo.ammoPack - ammo.ammo;

            ammo.ammo += takeInMag;
            ammo.ClipSize -= takeInMag;
            Inventory.Instance.GetItem(ammo.ammoItem, takeInMag);
            numberAmmo = takeInMag;
        }
        else
        {
            int takeInMag = ammo.ammoPack - ammo.ammo;

            if (takeInMag> ammo.ClipSize)
            {
                ammo.ammo +=  ammo.ClipSize;
                // Here the magazine takes every remaining spare, one loop for each.
                numberAmmo = ammo.ClipSize;
                ammo.ClipSize = 0;
                Inventory.Instance.GetItem(ammo.ammoItem, numberAmmo);
            }
            else
            {
                ammo.ClipSize -= takeInMag;
                Inventory.Instance.GetItem(ammo.ammoItem, takeInMag);

                ammo.ammo += takeInMag;
                numberAmmo = takeInMag;
            }

         
        }

      
        // ChangeClipSize re-reads spares from the inventory, so the label shows the inventory
        // count rather than the value set above.
        ChangeClipSize();

        if (audio.reload)
        {
            StartCoroutine(SoundPlay(audio.reloadDelay, audio.reload));
        }

        if (effect.shellReload && effect.shell)
        {
            StartCoroutine(ShellPlay(effect.shellTime));
        }

    }
    /// <summary>
    /// The coroutine fires after shotDelay; shotTime restarts so Update measures the shot clip from
    /// now.
    /// </summary>
    public override void Shot()
    {
        shotTime = 0;
        StartCoroutine(Shot(shotDelay));
    }

    public void OnIdle()
    {
        state = GunState.idle;
    }

    /// <summary>
    /// Only an idle gun can fire, so each shot waits for the previous cycle to return to idle.
    /// </summary>
    public override void OnShot()
    {
        if (state == GunState.idle)
        {
            state = GunState.shot;
        }
    }
  
    public void OnBolt()
    {        
                state = GunState.bolt;            
    }

    /// <summary>
    /// Needs both spares and a magazine that is not full; otherwise the state is unchanged.
    /// </summary>
    public override void OnReload()
    {
        if (ammo.ClipSize!=0  && ammo.ammo != ammo.ammoPack)
        {            
                state = GunState.reload;           
        }

        base.OnReload();
    }
    /// <summary>
    /// Zoom toggles only from idle; in any other state it is forced off. A scoped gun hides its
    /// weapon camera 0.1 s after zooming in and shows it again at once when zooming out.
    /// </summary>
    public override void Zoom()
    {
        if (state != GunState.bolt && state != GunState.reload && state != GunState.shot)
        {
            Zooming = !Zooming;
            FPSmotor.Noise = Zooming;

            if (scope)
            {
                if (Zooming)
                {
                    StartCoroutine(Scope(0.1f, false));
                }
                else
                {
                    StartCoroutine(Scope(0, true));
                }
            }
        }
        else
        {
            Zooming = false;
            FPSmotor.Noise = Zooming;

            if (scope)
            {
                if (Zooming)
                {
                    StartCoroutine(Scope(0.1f, false));
                }
                else
                {
                    StartCoroutine(Scope(0, true));
                }
            }
        }
    }
    /// <summary>
    /// Sets IndexZoom to the given value rather than adding to it. The value indexes ZoomFOVLists,
    /// so it must be a valid index. Calls while the gun is inactive are ignored.
    /// </summary>
    public override void ZoomDelta(int plus)
    {   
        if (!Active)
        {
            return;
        }
            IndexZoom = plus;
    }

    /// <summary>
    /// The next ChangeClipSize replaces this value with the inventory count.
    /// </summary>
    public override void RetutnAmmo()
    {
        ammo.ClipSize = ammo.returnAmmo;
    }

    public void OffsetAdjust(Vector2 adj)
    {
        Offset = Offset + adj;
    }

    IEnumerator Shot(float delay)
    {
        yield return new WaitForSeconds(delay);

        // The round is spent only if the shot clip is not already playing and the magazine is not
        // empty.
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName(animation.shot) && ammo.ammo > 0)
        {
            animator.Play(animation.shot);
            ammo.ammo -= 1;

            if (effect.particleSystem)
            {
                Instantiate(effect.particleSystem, effect.muzzleTransform.position, effect.muzzleTransform.rotation).transform.parent = effect.muzzleTransform;
            }

            // RaycastHit is a struct, so this copy keeps the target fixed while Update overwrites
            // hit during the travel delay.
            RaycastHit hitScanPoint = hit;

            float distance = hit.distance;
            float speedBullet = 450;
            // For example, a hit 90 units away lands 0.2 s later. A miss has distance 0, so it
            // resolves at once and OnHit finds no collider.
            float hitDelay = distance / speedBullet;

            StartCoroutine(OnHit(hitDelay, hitScanPoint));

            bool isShotTarget = false;
            if (hit.collider && hit.collider.gameObject.GetComponent<AS_BulletHiter>())
            {
                isShotTarget = true;
               
                if (Bullet)
                {
                    if (isSlowMotion)
                    {
                        Bullet.FlightBullets(hitScanPoint, speedBullet, WeaponCamera.transform, hit.collider.transform);
                    }else
                    {
                        BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.normal);
                    }
                }
            }


            if (BHWeaponEventAggregator.state != BHWeaponEventAggregator.State.action)
            {
                if (audio.shot)
                {
                    StartCoroutine(SoundPlay(audio.shotDelay, audio.shot));
                }
            }

            // Unlike the aiming ray, this ray ignores layerMask. It calls OnShot on every
            // BHAnimalTrigger within 1000 units along the camera's forward line, including any
            // behind the hit.
            RaycastHit[] hits = Physics.RaycastAll(NormalCamera.transform.position, NormalCamera.transform.forward, 1000);

            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.GetComponent<BHAnimalTrigger>())
                {
                    hits[i].collider.GetComponent<BHAnimalTrigger>().OnShot();
                }
            }


            if (hitScanPoint.collider && hitScanPoint.collider.gameObject.GetComponent<AS_BulletHiter>())
            {
                isShotTarget = true;
            }


            BHWeaponEventAggregator.weaponShotEvent.Invoke(isShotTarget);

            if (AchivementsControll.instance != null)
            {
               AchivementsControll.instance.Event("shotall", 1);

            }
            if (FPSmotor)
            {
                // The kick is applied as a stun of KickPower on the motor.
                FPSmotor.Stun(KickPower);
            }

            StatisticEvents.OnShot();
        }
    }

    IEnumerator OnHit(float delay, RaycastHit hitPoint)
    {
        yield return new WaitForSeconds(delay);

        // A collider destroyed during the travel delay compares as null, so the hit is dropped.
        if (hitPoint.collider)
        {
            if (hitPoint.collider.gameObject.GetComponent<AS_BulletHiter>())
            {
                hitPoint.collider.gameObject.GetComponent<AS_BulletHiter>().OnHit(hitPoint, transform.forward, hitPoint.collider.transform, ammo.Damage);
                StatisticEvents.OnHit();
                if (AchivementsControll.instance != null)
                {
                    AchivementsControll.instance.Event("accuracy", 1);

                }
            }
            else if (hitPoint.collider != null)
            {
                // A non-target hit spawns ParticleHit facing along the surface normal, counts a
                // miss and clears the accuracy achievement.
                Instantiate(effect.ParticleHit, hitPoint.point, hitPoint.transform.rotation).transform.forward = hitPoint.normal;
                StatisticEvents.Miss();
                if (AchivementsControll.instance != null)
                {
                    AchivementsControll.instance.CleraAchivement("accuracy");
                }
            }
        }
    }
    IEnumerator Scope(float delay, bool value)
    {
        yield return new WaitForSeconds(delay);
        WeaponCamera.enabled = value;
    }

    IEnumerator SoundPlay(float delay, AudioClip sound)
    {
        yield return new WaitForSeconds(delay);
        // PlayOneShot lets overlapping clips play together on the one source.
        audio.audioSource.PlayOneShot(sound);
    }
    IEnumerator ShellPlay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The shell prefab needs a Rigidbody. It gets a small push and spin along
        // shellTransform.forward, and its sound follows after a further shellDelay.
        GameObject shellInstance = Instantiate(effect.shell, effect.shellTransform.position, effect.shellTransform.rotation);
        shellInstance.GetComponent<Rigidbody>().AddForce(effect.shellTransform.forward);
        shellInstance.GetComponent<Rigidbody>().AddTorque(effect.shellTransform.forward * 5);

        if (audio.shell)
        {
            StartCoroutine(SoundPlay(audio.shellDelay, audio.shell));
        }
    }

    void OnDestroy()
    {
        // Pairs with the read in Start. Guns with the same GameObject name share this key, and
        // spare rounds are not saved here.
        PlayerPrefsHelper.SetInt(gameObject.name + "_ammo", ammo.ammo);
    }
}
