/*
 * Drives a fox that wanders between random points, flees when the player comes near or it is hurt,
 * and swaps to a ragdoll on death. Update runs Master, which picks Walk or Escape by the inherited
 * state, then Flair, which calls Danger when the player is in range. Walk and Escape share one
 * pattern: pick a point when target is empty, steer toward it, ease the speed, and clear target on
 * arrival.
 */
using UnityEngine;
using Pathfinding;

public class BHFox : BHAnimalsLogic {

    public float seeDistance;

    private GameObject player;

    private float timeOfStation;
    private float timer = 0;
    Vector3 offset;
    Vector3 vect;

    [Header("Ragdoll")]
    public GameObject deadbody;
    public GameObject body;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;

    void Start() {
        if (!player)
            player = GameObject.FindWithTag("Player");
        // The fox starts in Escape, so its first move is a run to a random point.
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
        if (state == State.Normal) {
            Walk();
        }
        if (state == State.Escape) {
            Escape();
        }
    }
    private void Walk() {
        if (target == null) {
            target = BHPoints.instance.GetRandomPoint();
        } else {
            SetAgentPosition(target.position);
        }
        // Speed moves toward SpeedWalk by 0.1 per frame, so dropping from 6 to 2 takes 40 frames.
        if (agent.speed != SpeedWalk) agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
        if (target) {
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }
    private void Escape() {
        if (target == null) {
            target = BHPoints.instance.GetRandomPoint();
        }
        if (target != null) {
            SetAgentPosition(target.position);
        }
        if (agent.speed != SpeedRun) agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun, 0.1f);
        if (target) {
            // 200 is a squared distance, about 14.1 units.
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }
    public override void Flair() {
        // seeDistance 6 gives a squared radius of 600, about 24.5 units.
        if ((player.transform.position - agent.transform.position).sqrMagnitude < seeDistance * 100) {
            Danger();
        }
        base.Flair();
    }
    public override void Danger() {
        // Escape is not listed, so a run already under way keeps its target.
        if (state == State.Normal || state == State.Damage) {
            OnEscape();
        }
        base.Danger();
    }

    public override void OnDamage() {
        state = State.Damage;
        Invoke("Danger", 2);
        base.OnDamage();
    }

    public void OnNormal() {
        state = State.Normal;
    }
    public void OnEscape() {
        state = State.Escape;
    }
    public override void OnDeath() {
        base.OnDeath();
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
