/*
 * Base behaviour for a huntable animal. Init adds the agent's transform to the dog controller's
 * attack targets and hides the child HUD, setting trophy icons when flagged. Weapon code calls
 * OnHit, which subtracts damage and then either schedules a hurt sound and calls the overridable
 * OnDamage, or calls OnDeath. OnDeath's teardown runs once, guarded by state: it disables IK,
 * animation and navigation, reports the score, enables interaction, shows the HUD, plays a sound
 * and records statistics. Its achievement events sit outside that guard and are sent on every
 * call.
 */
using UnityEngine;
using RootMotion.FinalIK;
using UnityEngine.AI;

public class BHAnimalsLogic : MonoBehaviour
{

    public string key;                  //Key used by the Scoring Controller
    public bool trophy;                 //Is this a trophy animal
    public UnityEngine.AI.NavMeshAgent agent;
    public Animator anim;
    public GrounderQuadruped GQ;                    //IK script to adapt the animal to the terrain
    public float Health;
    public float SpeedRun;
    public float SpeedWalk;
    public bool fear;                                                            //Does the animal run from the player ?
    protected bool death;                                                        //Was the animal killed ?
    /// <summary>
    /// Holds the flag from the latest hit, so SetStatistic counts a headshot only when the killing
    /// shot was one.
    /// </summary>
    private bool Headshot;

    public Transform target;                                                      //Target of the animal (The player)
    public BHAnimalsAnimatorController animController;

    [System.Serializable]
    public class Trophy
    {
        public string SetPrefs;
        public string key;
        public Texture2D icon;
        public Texture2D arrow;
    }

    [System.Serializable]
    public class Audio
    {
        public AudioSource audio;
        public AudioClip[] clips;
        public AudioClip[] attackClips;
    }

    public enum State { Normal, Escape, Attack, AttackAnimals, Damage, Death }
    public State state;
    internal bl_Hud hud;


    public Trophy trophySetting;
    public Audio audio;


    /// <summary>
    /// The agent must be assigned before this runs, because its transform is read here.
    /// </summary>
    public void Init()
    {
        if (BHDogControll.instance != null)
        {
            BHDogControll.instance.targetsAttack.Add(agent.transform);
        }
        if (this.GetComponentInChildren<bl_Hud>() != null)
        {
            hud = this.GetComponentInChildren<bl_Hud>();
            hud.Hide();
            if (trophy)
            {
                hud.HudInfo.m_Icon = trophySetting.icon;
                hud.HudInfo.Arrow.ArrowIcon = trophySetting.arrow;
            }
        }
    }

    /// <summary>
    /// Set the target destination to the NavMeshAgent
    /// </summary>
    /// <param name="target">The position target</param>
    public void SetAgentPosition(Vector3 target)
    {
        // OnDeath disables the agent, so destination requests after death are ignored.
        if (agent.enabled)
        {
            agent.SetDestination(target);
        }
    }

    public void GenerationRandomPoint()
    {

    }

    public virtual void Danger()
    {
    }

    public virtual void Flair()
    {
    }

    public virtual void OnEscape()
    {
    }

    public virtual void OnDamage()
    {
    }

    /// <summary>
    /// This function is called by the weapon controller (when the Raycast hits the animal)
    /// </summary>
    /// <param name="hit">Raycast hit of the hit</param>
    /// <param name="direction">Direction of the Raycast</param>
    /// <param name="Damage">The damage value of the weapon</param>
    /// <param name="headshot">Was the shot a headshot</param>
    public virtual void OnHit(RaycastHit hit, Vector3 direction, float Damage, bool headshot)
    {

        // Example: Health 50 and Damage 60 leave -10, so the animal dies; Health 100 and Damage 30
        // leave 70, so a sound plays after 0.5 s and OnDamage runs.
        Health -= Damage;
        Headshot = headshot;


        if (Health <= 0)
        {
            // Further shots on a dead animal neither repeat the teardown nor play the hurt sound.
            if (state != State.Death)
                OnDeath();
        }
        else
        {
            // Invoke looks the method up by its name string, so renaming AudioPlay stops this call
            // from working.
            Invoke("AudioPlay", 0.5f);
            OnDamage();
        }
    }

    /// <summary>
    /// Kills the animal
    /// </summary>
    public virtual void OnDeath()
    {
        if (state != State.Death)
        {
            state = State.Death;
            // Deactivating the IK object stops the body from being fitted to the terrain.
            GQ.gameObject.SetActive(false);
            anim.enabled = false;
            Destroy(animController);
            Destroy(anim);
            Destroy(animController);



            // This second flag keeps the score and the dog-target removal to a single run per
            // animal.
            if (!death)
            {
                if (BHDogControll.instance != null)
                {
                    BHDogControll.instance.targetsAttack.Remove(agent.transform);
                }
                if (BHGameLogics.instance != null)
                {
                    BHGameLogics.instance.Scoring(key, 1);
                }


                death = true;
            }

            agent.enabled = false;





            // The Useable component is switched on only here, once the animal is dead.
            if (GetComponentInChildren<Useable>())
            {
                GetComponentInChildren<Useable>().enabled = true;
            }
            if (GetComponentInChildren<bl_Hud>())
            {
                GetComponentInChildren<bl_Hud>().Show();
            }

            Invoke("AudioPlay", 0.5f);
            SetStatistic();
        }

        // The "danger" achievement counts only when BH_Danger reports no danger.
        if (BH_Danger.instance != null && !BH_Danger.instance.Danger && AchivementsControll.instance != null)
        {
            AchivementsControll.instance.Event("danger", 1);
        }

        if (AchivementsControll.instance != null)
        {
            // The achievement key is the GameObject name.
            AchivementsControll.instance.Event(gameObject.name, 1);
        }
    }

    void AudioPlay()
    {
        // Pitch is reset to 1 only in the weapon's action state; otherwise the current pitch is
        // kept.
        if (BHWeaponEventAggregator.state == BHWeaponEventAggregator.State.action) audio.audio.pitch = 1f;
        // With int arguments, Random.Range excludes the upper bound, so the index stays within
        // 0..Length-1.
        int AudioInt = Random.Range(0, audio.clips.Length);
        audio.audio.PlayOneShot(audio.clips[AudioInt]);
    }
    void AttackAudioPlay()
    {
        if (BHWeaponEventAggregator.state == BHWeaponEventAggregator.State.action) audio.audio.pitch = 1f;
        // Picks from attackClips in the same way AudioPlay picks from clips.
        int AudioInt = Random.Range(0, audio.attackClips.Length);
        audio.audio.PlayOneShot(audio.attackClips[AudioInt]);
    }


    protected void SetStatistic()
    {
        // Keys are built from the GameObject name, for example "DeathDeer" for an object named
        // Deer, alongside the global "AllDeath" key.
        StatisticEvents.Add("Death" + gameObject.name);

        StatisticEvents.Add("AllDeath");

        if (Headshot)
        {
            StatisticEvents.Add("Headshot" + gameObject.name);

            StatisticEvents.Add("AllHeadshot");
        }

    }
}
