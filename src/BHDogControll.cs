/*
 * Drives a companion dog on a NavMeshAgent through four states. In Normal it follows the
 * "DogPoint" object at an offset. In Search it hunts the nearest animal. In Attack it holds on
 * anything in targetsAttack that comes within range. In End it goes to carTransform once no
 * animals remain. Update runs the current state's routine only while the game menu is in its Game
 * state, and CheckDistance, repeated every second, switches into Attack and picks search targets.
 * Each state change fires the static dogevent, and the changes to Normal and Search also hide or
 * show the attached bl_Hud.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BHDogControll : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners subscribe without a reference to the dog and must remove themselves
    /// when destroyed.
    /// </summary>
    public static StateEvent dogevent = new StateEvent();

    public static BHDogControll instance;
    public NavMeshAgent agent;
    public Animator anim;
    public Transform player;
    public Vector3 offset;
    public float normalSpeed;
    public float searchSpeed;
    /// <summary>
    /// Compared against squared distances times 100 and 200: with waitDistance 1 the dog stops
    /// beyond 10 units from the player and gives up the search beyond about 14.1 units.
    /// </summary>
    public float waitDistance;
    /// <summary>
    /// Also scaled by 100 against a squared distance, so attackDistance 1 means a range of 10
    /// units.
    /// </summary>
    public float attackDistance;
    /// <summary>
    /// Inspector toggle: when set, Update calls SwichState once and clears it again.
    /// </summary>
    public bool ActiveTest;

    /// <summary>
    /// Raised on every frame spent in Search, not once per state change.
    /// </summary>
    public static event Action OnDogRun;

    private Vector3 target;

    /// <summary>
    /// Scratch list that GetTarget clears and refills from the scene on each call.
    /// </summary>
    public List<BHAnimalsLogic> targets = new List<BHAnimalsLogic>();
    public List<Transform> targetsAttack = new List<Transform>();

    public Transform animalsTarget;
    public Transform attackAnimalsTarget;

    public bl_Hud hud;

    public State state;
    private State previousState;

    public Transform carTransform;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Starts at once and repeats every second, and it is not gated by the menu state, so
        // Attack can begin while the game is paused.
        InvokeRepeating("CheckDistance", 0, 1);

        player = GameObject.Find("DogPoint").transform;

        hud = GetComponent<bl_Hud>();

        state = State.Normal;
    }

    void Update()
    {
        // Outside the Game menu state, no movement, speed or animator updates happen.
        if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Game)
        {
            return;
        }
        switch (state)
        {
            case State.Normal:

                Normal(player);

                if (previousState != state)
                {
                    previousState = state;
                }

                break;
            case State.Search:

                Search();

                if (previousState != state)
                {
                    previousState = state;
                }

                OnDogRun?.Invoke();
                break;

            case State.Attack:

                Attack();

                break;
            case State.End:

                // End reuses the follow logic with the car as the anchor.
                Normal(carTransform);

                if (previousState != state)
                {
                    previousState = state;
                }

                break;
        }

        if (ActiveTest)
        {
            SwichState();

            ActiveTest = false;
        }
    }

    private void Normal(Transform targetDog)
    {
        // The follow point is the anchor's position plus offset: anchor (5,0,2) with offset
        // (1,0,-1) gives (6,0,1).
        target = new Vector3(targetDog.position.x + offset.x, targetDog.position.y + offset.y, targetDog.position.z + offset.z);

        // steeringTarget is the agent's next path corner, so the body keeps running until the
        // dog's next corner is the follow point itself.
        if (agent.steeringTarget != target)
        {
            agent.SetDestination(target);

            // With no desired velocity left, the dog turns 5% per frame toward the anchor's
            // facing.
            if (agent.desiredVelocity.magnitude == 0)
            {
                agent.transform.rotation = Quaternion.Lerp(agent.transform.rotation, targetDog.rotation, 0.05f);
            }

            if (agent.speed != normalSpeed)
            {
                // Speed changes by 0.5 per frame: from 0 to a normalSpeed of 3 takes six frames.
                agent.speed = Mathf.MoveTowards(agent.speed, normalSpeed, 0.5f);
            }

            if (!anim.GetBool("Normal"))
            {
                anim.SetBool("Normal", true);
            }


            if (anim.GetBool("Search"))
            {
                anim.SetBool("Search", false);
            }


            if (anim.GetBool("Attack"))
            {
                anim.SetBool("Attack", false);
            }
        }
    }
    private void Search()
    {
        float distance = (player.transform.position - agent.transform.position).sqrMagnitude;
        // On a frame where no target is held, a target is only picked; the destination is set on
        // the next frame.
        if (animalsTarget == null)
        {
            animalsTarget = GetTarget();
        }
        else
        {
            agent.SetDestination(animalsTarget.transform.position);
        }

        // Leash: too far from the player, the dog slows to a stop and waits.
        if (distance > waitDistance * 100)
        {
            if (agent.speed != 0)
            {
                agent.speed = Mathf.MoveTowards(agent.speed, 0, 0.5f);
            }
        }
        else
        {
            if (agent.speed != searchSpeed)
            {
                agent.speed = Mathf.MoveTowards(agent.speed, searchSpeed, 0.5f);
            }
        }


        // Even farther away, the search is abandoned and the dog returns to Normal.
        if (distance > waitDistance * 200)
        {
            OnNormal();
        }


        if (!anim.GetBool("Search"))
        {
            anim.SetBool("Search", true);
        }


        if (anim.GetBool("Normal"))
        {
            anim.SetBool("Normal", false);
        }


        if (anim.GetBool("Attack"))
        {
            anim.SetBool("Attack", false);
        }
    }
    private void Attack()
    {
        // The search target is dropped, so a fresh nearest animal is chosen the next time Search
        // picks one.
        if (animalsTarget)
        {
            animalsTarget = null;
        }

        if (attackAnimalsTarget)
        {
            agent.SetDestination(attackAnimalsTarget.position);
            agent.transform.LookAt(attackAnimalsTarget);
        }

        if (agent.speed != 0)
        {
            agent.speed = Mathf.MoveTowards(agent.speed, 0, 0.5f);
        }

        if (attackAnimalsTarget == null)
        {
            OnNormal();
        }

        // Attack ends when the target is gone or leaves attackDistance range; the Attack bool set
        // below stays on until Normal or Search clears it.
        if (attackAnimalsTarget != null)
        {
            if ((attackAnimalsTarget.position - agent.transform.position).sqrMagnitude > attackDistance * 100)
            {
                OnNormal();
            }
        }
        else
        {
            OnNormal();
        }


        if (!anim.GetBool("Attack"))
        {
            anim.SetBool("Attack", true);
        }
    }

    void CheckDistance()
    {
        // When several targets are in range, the last one in list order becomes
        // attackAnimalsTarget.
        for (int i = 0; i < targetsAttack.Count; i++)
        {
            if ((targetsAttack[i].position - agent.transform.position).sqrMagnitude < attackDistance * 100)
            {
                if (state != State.Attack)
                {
                    OnAttack();

                }

                if (attackAnimalsTarget != targetsAttack[i])
                {
                    attackAnimalsTarget = targetsAttack[i];
                }
            }
        }

        // In Search, a missing target is retried once a second.
        if (state == State.Search)
        {
            if (animalsTarget == null && targets != null)
            {

                animalsTarget = GetTarget();

            }
        }
    }

    /// <summary>
    /// Rebuilds targets from every BHAnimalsLogic in the scene and keeps the nearest one by squared
    /// distance from the dog. Starting minDistance at 1000000 ignores animals more than 1000 units
    /// away. With none found, it switches to End and returns null.
    /// </summary>
    private Transform GetTarget()
    {
        targets.Clear();
        targets.AddRange(FindObjectsOfType<BHAnimalsLogic>());

        if (targets.Count == 0)
        {
            OnEnd();
        }

        float minDistance = 1000000;
        Transform target = null;

        for (int i = 0; i < targets.Count; i++)
        {
            float distance = (transform.position - targets[i].transform.position).sqrMagnitude;

            if(minDistance > distance)
            {
                minDistance = distance;

                target = targets[i].transform;
            }
        }

        if(target != null)
        {
            // The returned transform is that of the animal's NavMeshAgent object, found on the
            // animal or its children.
            return target.GetComponentInChildren<NavMeshAgent>().transform;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Normal goes to Search, and any other state, including Attack and End, goes to Normal.
    /// Listeners are notified before the hud changes.
    /// </summary>
    public void SwichState()
    {
        state = state == State.Normal ? State.Search : State.Normal;

        dogevent.Invoke();

        if (state == State.Normal)
        {
            hud.Hide();

        }
        if (state == State.Search)
        {
            hud.Show();
        }
    }

    private void OnNormal()
    {
        state = State.Normal;

        hud.Hide();

        dogevent.Invoke();
    }

    private void OnEnd()
    {
        state = State.End;
        dogevent.Invoke();
    }

    private void OnSearch()
    {
        state = State.Search;
        hud.Show();
        dogevent.Invoke();
    }

    void OnAttack()
    {
        state = State.Attack;
        dogevent.Invoke();
    }
    public enum State
    {
        Normal,
        Search,
        Attack,
        End,
    }
}
