/*
 * Wolf behaviour built on BHAnimalsLogic. While Normal it walks between random points. It switches
 * to Attack when it is damaged, warned through Danger, or when the player comes near. Then it
 * chases and bites the player, and on death it swaps to a ragdoll. Update runs Master and Flair
 * each frame until the state is Death. Master picks Attack or Walk by state, and Attack starts a
 * one-second bite coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BHWolf : BHAnimalsLogic
{
    private GameObject player;
    private Vector3 offset;
    private Vector3 vect;
    public float attackDistance;
    public float attackDamage;
    public float seeDistance;
    private Quaternion rotate;
    [Header("Ragdoll")]
    public GameObject deadbody;
    public GameObject body;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;
    
            
    void Start()
    {
        
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
        }       
        Walk();
        Init();
    }
    void Update()
    {
        if (state != State.Death)
        {
            Master();
            Flair();
        }
    }
    private void Master()
    {
        if (state == State.Attack)
        {
            Attack();
            BH_Danger.instance.SetDanger(true, agent.transform);
        }

        if (state == State.Normal)
        {
            Walk();
        }
    }
    void Walk()
    {
        if (target == null)
        {            
            target = BHPoints.instance.GetRandomPoint();
        }
        else
        {
            SetAgentPosition(target.position);
        }

        if(agent.speed != SpeedWalk)
        {
            // Speed moves 0.1 per frame toward SpeedWalk, so going from 6 to 3 takes 30 frames.
            agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
        }

        if (target)
        {
            // A squared distance under 200 means within about 14 units. The target is dropped, and
            // the next Walk picks a new random point.
            if ((target.position - agent.transform.position).sqrMagnitude < 200)
            {
                target = null;
                OnNormal();
            }
        }
    }

    private void SetPositionAgent()
    {
        if (agent.enabled && state == State.Normal)
        {
            SetAgentPosition(agent.transform.position + BHPoints.instance.GetRandomPoint(agent.transform.position, 15f));
        }
        
    }

    public override void Danger()
    {
        // Only Normal or Damage turn into Attack, but base.Danger runs in every state.
        if(state == State.Normal || state == State.Damage)
        {
            state = State.Attack;            
            target = null;
        }       
            base.Danger();
    }

    public override void OnDamage()
    {
        state = State.Damage;
        // After two seconds, Danger moves a wolf still in Damage into Attack.
        Invoke("Danger", 2f);
        base.OnDamage();
    }
    public override void Flair()
    {
        // The squared distance is compared with seeDistance times 100. A seeDistance of 4 spots
        // the player within 20 units.
        if((player.transform.position - agent.transform.position).sqrMagnitude < seeDistance * 100f)
        {
            if(state == State.Normal)
            {
                Danger();
            }
        }
        base.Flair();
    }
    void Attack()
    {       

        float magnitude = (player.transform.position - agent.transform.position).sqrMagnitude;
        if (target != player.transform)
        {
            target = player.transform;
        }
        if (agent.speed != SpeedRun)
        {
            agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun, 0.1f);
        }
       
        // attackDistance is compared with the squared distance, so a value of 9 bites within 3
        // units.
        if (magnitude < attackDistance )
        {
            
            // attackFlag blocks a new bite until the running one clears it, so a bite starts at
            // most once per second.
            if (!attackFlag)
            {               
                if (attackCoroutine != null)
                {
                    StopCoroutine(attackCoroutine);
                }
                attackCoroutine = StartCoroutine(AttackCoroutine());
            }
        }
        else
        {
            SetAgentPosition(target.transform.position);
        }
        
    }
 
    

    bool attackFlag;
    Coroutine attackCoroutine;
    IEnumerator AttackCoroutine()
    {
        attackFlag = true;
        Invoke("AttackAudioPlay", 0.25f);
        anim.SetBool("Attack",true);
        agent.transform.LookAt(player.transform.position);
        // Damage lands at the start of the bite, before the one-second wait.
        BHDamage.Instance.TakeDamage(attackDamage);
        yield return new WaitForSeconds(1f);
        anim.SetBool("Attack", false);
        attackFlag = false;
        StopCoroutine(attackCoroutine);  
        
    }

    public void OnNormal()
    {
        state = State.Normal;   
         
    }

    public void OnAttack()
    {
        state = State.Attack;        
       
    }

    public override void OnDeath()
    {
        base.OnDeath();
        BH_Danger.instance.SetDanger(false, null);
        // The living and dead bone lists are matched by index, so both hierarchies need the same
        // order. Copying each pose over starts the ragdoll in the wolf's current pose.
        hips = body.GetComponentsInChildren<Transform>();
        deadHips = deadbody.GetComponentsInChildren<Transform>(true);
        deadRigs = deadbody.GetComponentsInChildren<Rigidbody>(true);
        for (int i = 0; i < hips.Length; i++)
        {
            deadHips[i].position = hips[i].position;
            deadHips[i].rotation = hips[i].rotation;

        }
        foreach (var rg in deadRigs)
        {
            rg.velocity = Vector3.zero;
        }
        body.SetActive(false);
        deadbody.SetActive(true);

        
    }
}
