/*
 * Drives a boar that wanders between random points, flees from the player, and switches to a
 * ragdoll on death. Each frame Update runs Master, which moves the boar according to the inherited
 * state, then Flair, which calls Danger when the player is near. Danger turns Normal or Damage
 * into Escape, and reaching the escape point returns the boar to Normal.
 */
using UnityEngine;
using Pathfinding;

public class BHBoar : BHAnimalsLogic {

    public float seeDistance;

    private GameObject player;

    private float timeOfStation;
    private float timer = 0;
    Vector3 offset;
    Vector3 vect;

    [Header("Ragdoll")]
    public GameObject body;
    public GameObject deadbody;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;

    void Start() {
        if (!player)
            player = GameObject.FindWithTag("Player");

        // The boar starts in Escape, so it first runs to a random point.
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
        if (agent.speed != SpeedWalk) agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
        if (target) {
            // Arrival means being within about 14.1 units; target is cleared so the next frame
            // picks a new point.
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
            // If the player is still in sight when the point is reached, the state is Normal only
            // until Flair's next Danger call puts it back into Escape with a fresh point.
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }
    public override void Flair() {
        // seeDistance is a squared radius after scaling: seeDistance 4 gives 400, so the player is
        // noticed within 20 units.
        if ((player.transform.position - agent.transform.position).sqrMagnitude < seeDistance * 100) {
            Danger();
        }
        base.Flair();
    }
    public override void Danger() {
        if (state == State.Normal || state == State.Damage) {
            OnEscape();
        }
        base.Danger();
    }

    public override void OnDamage() {
        state = State.Damage;
        // After 2 seconds Danger runs, and if the boar is still in Damage it moves into Escape.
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
