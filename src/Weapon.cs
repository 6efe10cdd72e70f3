/*
 * Base class for guns. Assigning state stores the value and runs the matching hook (Idle, Shot,
 * Bolt or Reload), so subclasses react to transitions by overriding those hooks. Every virtual
 * member here is empty, and State is a read-only view of state.
 */
using UnityEngine;


public class Weapon : MonoBehaviour {
    public bool Zooming;

    public string ammoLabel;


    GunState st;
    public GunState state
    {
        get {
            return st;
        }
        // Assigning the same value again runs its hook again, because the setter never compares
        // against the old state.
        set
        {
            st = value;
            switch (st)
            {
                case GunState.idle:
                        Idle();
                    break;
                case GunState.shot:
                    Shot();
                    break;
                case GunState.bolt:
                    Bolt();
                    break;
                case GunState.reload:
                    Reload();
                    break;
                default:
                    break;
            }
        }
    }
    public GunState State {
        get {
            return state;
        }
    }
    /// <summary>
    /// idle is 0, the default value of a field, so a new gun reads as idle before any hook has run.
    /// </summary>
    public enum GunState
    {
        idle = 0,
        shot = 1,
        bolt = 2,
        reload = 3,
    }
    public virtual void SetActive(bool active)
    {

    }

    public virtual void ZoomDelta(int plus)
    {

    }

    public virtual void Zoom()
    {

    }

    public virtual void OnShot()
    {

    }

    public virtual void OnReload()
    {

    }

    public virtual void Idle()
    {

    }

    public virtual void Bolt()
    {

    }

    public virtual void Reload()
    {

    }

    public virtual void Shot()
    {

    }

    public virtual void RetutnAmmo()
    {

    }


}
