/*
 * Shows an on-screen danger indicator for one threatening transform. SetDanger sets or clears the
 * threat. Only in the Game menu state, Update fades the indicator in and, once it is fully
 * visible, runs a ten-second countdown shown in two fill images. It also turns the arrow toward
 * the threat's screen position. When the countdown ends, the threat's BHAnimalsLogic gets OnEscape
 * and the indicator fades out. Awake stores the component in the static instance for callers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ContainerFloat : UnityEvent<float>
{
}

public class BH_Danger : MonoBehaviour
{

    public static ContainerFloat DangerEvent = new ContainerFloat();
    public static BH_Danger instance;
    public bool Danger;
    public CanvasGroup dangerIndicator;
    public float speedExtinction;
    public Transform Tdanger;
    public Transform target;
    public Transform Ticone;
    public Camera camera;
    public float ang;   

    public Image inidicator01;
    public Image inidicator02;

    /// <summary>
    /// Seconds left before the threat escapes. Reset to 10 on timeout and when the threat is
    /// cleared.
    /// </summary>
    private float timeDanger = 10;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        camera = Camera.main;
    }

    void Update()
    {
        if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Game)
        {
            if (Danger)
            {
                if (dangerIndicator.alpha < 1)
                {
                    // speedExtinction is an alpha step per frame, not per second.
                    dangerIndicator.alpha = Mathf.MoveTowards(dangerIndicator.alpha, 1f, speedExtinction);
                }
                if (dangerIndicator.alpha == 1)
                {
                    timeDanger -= Time.deltaTime;
                    // The fill drops from 1 to 0 over the ten seconds; 2.5 seconds left shows
                    // 0.25.
                    inidicator01.fillAmount = timeDanger / 10;
                    inidicator02.fillAmount = timeDanger / 10;

                    if (timeDanger < 0)
                    {
                        Danger = false;
                        if (target != null)
                        {
                            target.GetComponentInParent<BHAnimalsLogic>().OnEscape();
                        }
                        target = null;
                        timeDanger = 10;
                    }

                }


                if (target)
                {
                    Vector3 targetPos = target.transform.position;
                    if (camera.enabled)
                    {
                        Vector3 point = camera.WorldToScreenPoint(targetPos);
                        // Taken from the screen's centre, so the arrow points from the crosshair.
                        point -= new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                        // A negative z means the target is behind the camera, where the projected
                        // x and y come out mirrored. Negating the point keeps the arrow pointing
                        // the right way.
                        if (point.z < 0)
                        {
                            point = point * -1;
                        }
                        float angle = Mathf.Atan2(point.y, point.x);
                        // ang is an offset in radians, since it is subtracted before the Rad2Deg
                        // conversion.
                        angle = angle - ang;
                        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg), 0.1f);

                        // Keeps the icon upright in the world while its parent arrow turns.
                        Ticone.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }

            }
            else if (dangerIndicator.alpha > 0)
            {
                dangerIndicator.alpha = Mathf.MoveTowards(dangerIndicator.alpha, 0f, speedExtinction);
            }
        }
    }

    public void SetDanger(bool value, Transform threat)
    {
        // Repeated calls with the same transform do nothing, so the timer and state are not reset
        // by per-frame calls. A cleared threat restarts the countdown for the next one, as a
        // timeout does.
        if (threat != target)
        {
            Danger = value;
            target = threat;
            if (!value)
                timeDanger = 10;
        }        
    }
}
