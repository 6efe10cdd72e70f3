/*
 * Plays a bullet-camera effect for a shot. FlightBullets gets the raycast hit, speed, muzzle and
 * hit target. If the hit distance falls within the current bullet's range, it picks a camera mode
 * at random, lowers the time scale, detaches the bullet and sets fly. Update then moves the bullet
 * toward the hit point at bulletSpeed and runs the chosen mode. Each mode drives the bullet
 * camera, the field of view and Time.timeScale. When a mode finishes it restores time scale 1,
 * hides the effect, returns the weapon state to normal and puts the bullet back under its parent.
 * Start gathers the weapon and normal cameras and hides this object until a shot needs it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BH_Bullet : MonoBehaviour {

    public TypeAcktion typeAcktion;
    public enum TypeAcktion
    {
        FlyingPastTheCamera,
        CameraTracking,
        SlowMotion
    }

    [Serializable]
    public class Bullets
    {
        public GameObject bulletObj;
        public float speedRotBulletToFly;
        public float minimumDistanceOfDefeat;
        public float maximumDistanceOfDefeat;
    }
    public Bullets[] bullets;

    public List<GameObject> camera = new List<GameObject>();
    public GameObject bulletCamera;
    public float CameraFieldMin;
    public float CameraFieldMax;
    /// <summary>
    /// Picks the entry in bullets used for the range check, the visible bullet model and its spin
    /// speed.
    /// </summary>
    public int identifiBuletIndex;
    private float timeDirection;
    private float timeFly;
    private float bulletSpeed;
    private bool fly;
    private RaycastHit hitedBullet;
    private Transform targetCam;
    private Vector3 randomCam;
    private Vector3 smooth;
    private Transform parent;

    void Start()
    {
        camera.Clear();
        // Both cameras come from a WeaponController in a parent. They are hidden while the bullet
        // camera shows and shown again afterwards.
        camera.Add(GetComponentInParent<WeaponController>().WeaponCamera.gameObject);
        camera.Add(GetComponentInParent<WeaponController>().NormalCamera.gameObject);

        if (gameObject.activeSelf)
            gameObject.SetActive(false);

        parent = transform.parent;
    }

    void SetBulletIndex(int index)
    {        
        identifiBuletIndex = index;
    }



    void Update()
    {
        if (fly)
        {
            // Moves at bulletSpeed units per scaled second, so lowering timeScale slows the
            // visible flight.
            transform.position = Vector3.MoveTowards(transform.position, hitedBullet.point, bulletSpeed * Time.deltaTime);
            // MoveTowards returns the target point itself once it is within one step, so exact
            // equality means the bullet has arrived, and the model is hidden there.
            if (transform.position == hitedBullet.point && bullets[identifiBuletIndex].bulletObj.activeSelf)
            {
                bullets[identifiBuletIndex].bulletObj.SetActive(false);
            }
            
            if (typeAcktion == TypeAcktion.FlyingPastTheCamera)
            {
                FlyingPastTheCamera();
            }

            if (typeAcktion == TypeAcktion.CameraTracking)
            {
                CameraTracking();
            }
            if(typeAcktion == TypeAcktion.SlowMotion)
            {
                SlowMotion();
            }
            // Runs after the mode has set its own time scale, so a paused game menu freezes time.
            if (NGameMenu.Instance != null && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause)
            {
                SetTimeScale(0);
            }
        }
    }

   

    public void FlightBullets(RaycastHit hited, float speed, Transform muzzle, Transform hitTarget)
    {
               
        // Only a distance strictly between the two bounds plays the effect. With 50 and 300, a
        // 40-unit shot does nothing.
        if (hited.distance > bullets[identifiBuletIndex].minimumDistanceOfDefeat && hited.distance < bullets[identifiBuletIndex].maximumDistanceOfDefeat)
        {
            transform.position = muzzle.transform.position;
            transform.rotation = muzzle.transform.rotation;
            targetCam = hitTarget;
            hitedBullet = hited;
            bulletSpeed = speed;
            timeDirection = 0;
            timeFly = 0;

            // Int bounds leave out 2, so the cast gives FlyingPastTheCamera (0) or CameraTracking
            // (1).
            int rand = UnityEngine.Random.Range(0, 2);
            typeAcktion = (TypeAcktion)rand;
            if(typeAcktion == TypeAcktion.FlyingPastTheCamera)
            {
                SelectionActionCamera(0.2f);
            }        
            if(typeAcktion == TypeAcktion.CameraTracking )
            {
                SelectionActionCamera(muzzle);
                randomCam = RandomOffset();
            }
   
            // Every mode starts at 0.75 time scale. The mode's own code then changes it each
            // frame.
            SetTimeScale(0.75f);
            if (typeAcktion != TypeAcktion.SlowMotion)
            {
                EnabledObjects(true);
            }
            else
            {
                EnabledObjectsSlowMotion(true);
            }            

            fly = true;
            BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.action);
            // Detached so that nothing its parent does moves the bullet in flight. Each ending
            // puts the parent back.
            transform.parent = null;
        }
    }

    void SlowMotion()
    {
        if(transform.position == hitedBullet.point)
        {
            // MoveTowards by 0.75 per frame takes 0.1 to 0.85 and then to 1 at the hit. The next
            // frame ends the effect. Before the hit, 0.75 drops to 0.1 in one frame.
            if(Time.timeScale < 1)
            {
                Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1f, 0.75f);                             
            }
            else
            {                
                SetTimeScale(1);
                EnabledObjectsSlowMotion(false);
                fly = false;
                BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.normal);
                transform.parent = parent;
            }
        }
        else
        {
            if (Time.timeScale > 0.1f)
            {
                Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0.1f, 0.75f);
            }
        }
    }
    void CameraTracking()
    {
        // Farther than about 7 units from the hit (squared 50), the camera rides with the bullet
        // and time scale is the hit distance over 1000, so 0.2 for a 200-unit shot. Closer in, it
        // turns to the hit collider at 0.5 speed.
        if((hitedBullet.point - transform.position).sqrMagnitude > 50 )
        {
            MoveCamera(transform);
            FollowCamera(transform, 100f);
            SetTimeScale(hitedBullet.distance/1000);
            if (bulletCamera.GetComponent<Camera>().fieldOfView != CameraFieldMin)
            {
                // Each frame closes 1% of the gap to the target field of view, so the zoom eases
                // in slowly.
                bulletCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(bulletCamera.GetComponent<Camera>().fieldOfView, CameraFieldMin, 0.01f);
            }
        }
        else
        {
            FollowCamera(hitedBullet.collider.transform, 3f);
            SetTimeScale(0.5f);
            if (bulletCamera.GetComponent<Camera>().fieldOfView != CameraFieldMax)
            {
                bulletCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(bulletCamera.GetComponent<Camera>().fieldOfView, CameraFieldMax, 0.01f);
            }
        }

        if(transform.position == hitedBullet.point)
        {
            // Counts scaled seconds at the hit point. At time scale 0.5, the limit of 2 takes
            // about 4 real seconds.
            timeFly += Time.deltaTime;
            if(timeFly > 2)
            {
                SetTimeScale(1);
                EnabledObjects(false);
                fly = false;
                BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.normal);
                transform.parent = parent;
            }            
        }
        
        BulletRotation();
    }
    

    void FlyingPastTheCamera()
    {
       
        var dir = bulletCamera.transform.position - transform.position;
        var distance = dir.sqrMagnitude;
        // True within 1 unit of the bullet camera (squared distance under 1). Time then eases
        // toward almost a standstill; otherwise, unless it is already 1, it eases toward 0.1, so
        // 0.75 becomes about 0.26 in one frame.
        if (distance < 1*1 && distance > -1*1)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, 0.00075f, 0.75f);
        }
        else if(Time.timeScale != 1)
        {
            Time.timeScale = Mathf.Lerp(Time.timeScale, 0.1f, 0.75f);
        }
       

        if(transform.position == hitedBullet.point)
        {           
            FollowCamera(targetCam, 0.5f);
            if (bulletCamera.GetComponent<Camera>().fieldOfView != CameraFieldMax)
            {
                bulletCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(bulletCamera.GetComponent<Camera>().fieldOfView, CameraFieldMax, 0.01f);
            }

            SetTimeScale(0.5f);
            timeFly += Time.deltaTime;
            if (timeFly > 2f)
            {
                SetTimeScale(1);
                EnabledObjects(false);
                fly = false;
                BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.normal);
                transform.parent = parent;
            }
        }
        else
        {
          
            FollowCamera(transform, 0.5f);
            if (bulletCamera.GetComponent<Camera>().fieldOfView != CameraFieldMin)
            {
                bulletCamera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(bulletCamera.GetComponent<Camera>().fieldOfView, CameraFieldMin, 0.01f);
            }
        }

        BulletRotation();
    }

    void BulletRotation()
    {
       
        // Spins by unscaled time, so the bullet turns at speedRotBulletToFly degrees per real
        // second however slowly time runs.
        bullets[identifiBuletIndex].bulletObj.transform.Rotate((Vector3.forward * Time.unscaledDeltaTime) * bullets[identifiBuletIndex].speedRotBulletToFly);
    }
    void MoveCamera(Transform target)
    {         
        // Lerp with t 1 returns the end point, so the camera snaps each frame to the bullet plus
        // the randomCam offset.
        bulletCamera.transform.position = Vector3.Lerp(bulletCamera.transform.position, new Vector3(target.position.x + randomCam.x, target.position.y + randomCam.y, target.position.z + randomCam.z) , 1f );
    }

    Vector3 RandomOffset()
    {
        return new Vector3(UnityEngine.Random.Range(-0.25f, 0.25f), UnityEngine.Random.Range(-0.25f, 0.25f), UnityEngine.Random.Range(-0.25f, 0.25f));
    }

    void SelectionActionCamera(float position)
    {         
        // Places the camera along the line from the hit point back to the bullet at the given
        // fraction. With 0.2 and a muzzle 100 units away, that is 20 units from the hit, then
        // moved up to 0.25 on each axis.
        bulletCamera.transform.position = ((transform.position - hitedBullet.point) * position) +hitedBullet.point;
        bulletCamera.transform.position = new Vector3(bulletCamera.transform.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), bulletCamera.transform.position.y + UnityEngine.Random.Range(-0.25f, 0.25f), bulletCamera.transform.position.z + UnityEngine.Random.Range(-0.25f, 0.25f));

    }

    void SelectionActionCamera(Transform position)
    {
        bulletCamera.transform.position = position.position;
        bulletCamera.transform.rotation = transform.rotation;
}

    /// <summary>
    /// Enabling shows this object, the bullet camera and the model and hides the player cameras;
    /// disabling does the reverse. Turning this object off also stops its Update until the next
    /// shot turns it on.
    /// </summary>
    void EnabledObjects(bool enabled)
    {
        if(enabled)
            gameObject.transform.SetParent(null);
        gameObject.SetActive(enabled);
        bulletCamera.SetActive(enabled);
        bullets[identifiBuletIndex].bulletObj.SetActive(enabled);
        for (int i = 0; i < camera.Count; i++)
        {
            camera[i].SetActive( !enabled );
        }     

    }
    /// <summary>
    /// Slow motion keeps the player cameras on and leaves the bullet camera as it is.
    /// </summary>
    void EnabledObjectsSlowMotion(bool enabled)
    {
        gameObject.SetActive(enabled);
        bullets[identifiBuletIndex].bulletObj.SetActive(enabled);
    }

    void FollowCamera(Transform target, float step)
    {
        smooth = Vector3.MoveTowards(smooth, target.position, step);
        bulletCamera.transform.LookAt(target);
    }

    void SetTimeScale(float value)
    {
        Time.timeScale = value;
    }
}
