/*
 * Drives a lynx that wanders, flees, and when alarmed either attacks the player or enters
 * AttackAnimals, switching to a ragdoll on death. Update runs Master according to the inherited
 * state, then Flair, which calls Danger when the player is near. Attack chases the player and
 * starts AttackCoroutine when in range, and attackFlag keeps only one swing going at a time.
 * Master has no branch for AttackAnimals, so this class gives no movement in that state. BH_Danger
 * is told about the attack every frame and is cleared on death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class BHLynx : BHAnimalsLogic {


    private GameObject player;
    Vector3 offset;
    Vector3 vect;
    /// <summary>
    /// This is compared with a squared distance, so 4 means within 2 units.
    /// </summary>
    public float attackDistance;
    public float attackDamage;
    public float seeDistance;
    Quaternion rotate;

    [Header("Ragdoll")]
    public GameObject deadbody;
    public GameObject body;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;

    /// <summary>
    /// Stays set through the 1 second swing so Attack starts no second coroutine.
    /// </summary>
    private bool attackFlag;
    private Coroutine attackCoroutine;
    void Start() {
        if (!player)
            player = GameObject.FindWithTag("Player");

        // The lynx starts in Escape, so it first runs to a random point.
        OnEscape();
        Init();
    }
    void Update() {
        if (state != State.Death) {
            Master();
            Flair();
        }
    }
    private void Master() {
        if (state == State.Escape) {
            Escape();
        }
        if (state == State.Attack) {
            Attack();
            // There is no null check here, so BH_Danger.instance must exist whenever the lynx
            // attacks or dies.
            BH_Danger.instance.SetDanger(true, agent.transform);
        }
        if (state == State.Normal) {
            Walk();
        }
    }
    public override void Danger() {
        if (state == State.Normal || state == State.Damage || state == State.Escape) {
            // Random.Range with int arguments leaves out the upper bound, so rand is 0 or 1, an
            // even split between Attack and AttackAnimals.
            int rand = Random.Range(0, 2);
            state = rand == 0 ? State.Attack : State.AttackAnimals;
            target = null;
        }
        base.Danger();
    }
    public override void OnDamage() {
        state = State.Damage;
        // After 2 seconds Danger runs, and if the state is still Damage it rolls again between the
        // two attack states.
        Invoke("Danger", 2);
        base.OnDamage();
    }
    public override void Flair() {
        // seeDistance 5 gives a squared radius of 500, about 22.4 units.
        if ((player.transform.position - agent.transform.position).sqrMagnitude < seeDistance * 100) {
            Danger();
        }
        base.Flair();
    }
    private void Walk() {
        if (target == null) {
            target = BHPoints.instance.GetRandomPoint();
        } else {
            SetAgentPosition(target.position);
        }
        if (agent.speed != SpeedWalk) agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
        if (target) {
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }
    private void Escape() {
        // Coming out of Attack, target still holds the player's transform, so it is replaced by a
        // point and the lynx runs away.
        if (target == null || target.tag == "Player") {
            target = BHPoints.instance.GetRandomPoint();
        }
        if (target != null) {
            SetAgentPosition(target.position);
        }
        if (agent.speed != SpeedRun) agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun, 0.1f);
        if (target) {
            // Within 10 units the run ends and the lynx returns to wandering.
            if ((target.position - agent.transform.position).sqrMagnitude < 100) {
                target = null;
                OnNormal();
            }
        }
    }

    private void Attack() {

        float dist = (player.transform.position - agent.transform.position).sqrMagnitude;
        if (target != player.transform) target = player.transform;
        if (agent.speed != SpeedRun) agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun, 0.1f);
        // In range the agent keeps its last destination; outside that range the lynx chases the
        // player.
        if ((dist < attackDistance)) {
            if (!attackFlag) {
                if (attackCoroutine != null) StopCoroutine(attackCoroutine);
                attackCoroutine = StartCoroutine(AttackCoroutine());
            }
        } else {
            SetAgentPosition(target.transform.position);
        }

    }
    IEnumerator AttackCoroutine() {
        attackFlag = true;
        Invoke("AttackAudioPlay", 0.25f);
        anim.SetBool("Attack", true);
        agent.transform.LookAt(player.transform.position);
        // Damage lands when the swing starts, so with the 1 second wait the player takes at most
        // one hit per second.
        BHDamage.Instance.TakeDamage(attackDamage);
        yield return new WaitForSeconds(1);
        anim.SetBool("Attack", false);
        attackFlag = false;
        StopCoroutine(attackCoroutine);
    }


    public void OnNormal() {
        state = State.Normal;
    }
    public override void OnEscape() {
        state = State.Escape;
        base.OnEscape();
    }
    public void OnAttack() {
        state = State.Attack;
    }
    public void OnAttackAnimals() {
        state = State.AttackAnimals;
    }
    public override void OnDeath() {
        base.OnDeath();
        BH_Danger.instance.SetDanger(false, null);
        hips = body.GetComponentsInChildren<Transform>();
        deadHips = deadbody.GetComponentsInChildren<Transform>(true);
        deadRigs = deadbody.GetComponentsInChildren<Rigidbody>(true);
        // Bones are paired by index, so the dead body needs its transforms in the same order and
        // at least as many as the live body.
        for (int i = 0; i < hips.Length; i++) {
            deadHips[i].position = hips[i].position;
            deadHips[i].rotation = hips[i].rotation;
        }
        foreach (Rigidbody r in deadRigs) {
            r.velocity *= 0;
        }
        body.SetActive(false);
        deadbody.SetActive(true);
    }
}
