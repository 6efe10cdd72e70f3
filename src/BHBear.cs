/*
 * Drives a bear that wanders between random points, flees, turns on the player when close or hurt,
 * and switches to a ragdoll on death. Each frame Update runs Master, which acts on the state
 * inherited from BHAnimalsLogic, then Flair, which may call Danger to move the state to Attack.
 * Walk and Escape steer the agent toward target. Attack retargets the agent to the player and
 * starts AttackCoroutine when in range. OnDeath swaps the live body for the physics body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class BHBear : BHAnimalsLogic {

    private GameObject player;
    Vector3 offset;
    Vector3 vect;
    /// <summary>
    /// Compared against a squared distance, so this is a squared range: 9 means the player must be
    /// within 3 units.
    /// </summary>
    public float attackDistance;
    public float attackDamage;
    public float seeDistance;
    Quaternion rotate;

    [Header("Ragdoll")]
    public GameObject body;
    public GameObject deadbody;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;

    /// <summary>
    /// True from the moment an attack lands until its 2 second wait ends, which stops Attack from
    /// starting another coroutine.
    /// </summary>
    private bool attackFlag;
    private Coroutine attackCoroutine;
    /// <summary>
    /// The bear starts in Escape, so its first action is a run to a random point; the player is
    /// looked up by tag only when not already set.
    /// </summary>
    void Start() {
        if (!player)
            player = GameObject.FindWithTag("Player");

        OnEscape();
        Init();
    }
    void Update() {
        // Nothing runs unless NGameMenu.Instance.State equals game_menu, and a dead bear never
        // runs Master or Flair.
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.game_menu && state != State.Death) {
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
            // This is refreshed every frame while attacking, and OnDeath clears it.
            if (BH_Danger.instance)
                BH_Danger.instance.SetDanger(true, agent.transform);
        }
        if (state == State.Normal) {
            Walk();
        }
    }
    public override void Danger() {
        // Attack and AttackAnimals are left as they are, so repeated calls from Flair do not
        // disturb an ongoing attack; clearing target lets Attack pick up the player next frame.
        if (state == State.Normal || state == State.Damage || state == State.Escape) {
            state = State.Attack;
            target = null;
        }
        base.Danger();
    }
    public override void OnDamage() {
        state = State.Damage;
        // After 2 seconds Danger runs, and if the state is still Damage the bear turns to attack.
        Invoke("Danger", 2);
        base.OnDamage();
    }
    public override void Flair() {
        // seeDistance is scaled into a squared radius: seeDistance 5 gives 500, so the player is
        // noticed within about 22.4 units.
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
        // Speed eases by 0.1 per frame, so going from 2 to 6 takes 40 frames.
        if (agent.speed != SpeedWalk) agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
        if (target) {
            // Arrival means being within about 14.1 units; target is cleared so the next frame
            // draws a new random point.
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }
    private void Escape() {
        // Coming out of Attack, target still holds the player's transform, so it is swapped for a
        // point and the bear runs away from the player rather than toward it.
        if (target == null || target.tag == "Player") {
            target = BHPoints.instance.GetRandomPoint();
        }
        if (target != null) {
            SetAgentPosition(target.position);
        }
        if (agent.speed != SpeedRun) agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun, 0.1f);
        if (target) {
            // Within 10 units the run ends and the bear goes back to wandering.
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
        // While in range the agent gets no new destination; outside that range the bear chases the
        // player's current position.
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
        // Damage lands at the start of the swing, so with the 2 second wait the player takes at
        // most one hit every 2 seconds from this bear.
        BHDamage.Instance.TakeDamage(attackDamage);
        yield return new WaitForSeconds(2);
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
        if (BH_Danger.instance)
            BH_Danger.instance.SetDanger(false, null);
        // Bones are paired by index, so the dead body must hold its transforms in the same order
        // and have at least as many as the live body.
        hips = body.GetComponentsInChildren<Transform>();
        deadHips = deadbody.GetComponentsInChildren<Transform>(true);
        deadRigs = deadbody.GetComponentsInChildren<Rigidbody>(true);
        for (int i = 0; i < hips.Length; i++) {
            deadHips[i].position = hips[i].position;
            deadHips[i].rotation = hips[i].rotation;
        }
        foreach (Rigidbody r in deadRigs) {
            // Any velocity the ragdoll bodies already carry is zeroed so the corpse starts at rest
            // from the copied pose.
            r.velocity *= 0;
        }
        body.SetActive(false);
        deadbody.SetActive(true);
    }
}
