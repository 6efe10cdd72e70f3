/*
 * Drives a deer that flees from the player to random points and switches to a ragdoll on death.
 * Update calls Master, which acts only in Escape, and Flair, which calls Danger when the player is
 * near and so turns Normal or Damage into Escape. Reaching the escape point sets Normal, and in
 * that state this Master gives no new destination. Half a second after Start, the dead body takes
 * on the live mesh's materials.
 */
using UnityEngine;
using Pathfinding;

public class BHDeer : BHAnimalsLogic {

    public float seeDistance;

    private GameObject player;

    private float timeOfStation;
    private float timer = 0;
    Vector3 offset;
    Vector3 vect;

    [Header("Ragdoll")]
    public GameObject body;
    public GameObject deadbody;
    public SkinnedMeshRenderer deerMesh;
    public SkinnedMeshRenderer deadbodyMesh;
    private Transform[] hips;
    private Transform[] deadHips;
    private Rigidbody[] deadRigs;

    void Start() {
        if (!player)
            player = GameObject.FindWithTag("Player");
        OnEscape();
        Init();
        // The call is delayed by 0.5 seconds, so it runs after Init has already run in this same
        // Start.
        Invoke("DeadSkin", 0.5f);
    }
    
    void DeadSkin()
    {
       // The dead mesh takes the live mesh's material array, so both bodies look the same.
       deadbodyMesh.materials = deerMesh.materials;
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
    }
    private void Slave() {
        if (state == State.Normal) {
            if (agent.speed != SpeedWalk) agent.speed = Mathf.MoveTowards(agent.speed, SpeedWalk, 0.1f);
            timer += Time.deltaTime;
            if (timer > timeOfStation) {
                timer = 0;
                timeOfStation = Random.Range(0, 20);
                SetPositionAgent();
            }
            return;
        }
        if (target != null)
            SetAgentPosition(target.transform.position);
        else
            SetAgentPosition(agent.transform.position);

        if (agent.speed != SpeedRun - 1) agent.speed = Mathf.MoveTowards(agent.speed, SpeedRun - 1, 0.1f);
    }
    void SetPositionAgent() {

        if (agent.enabled && state == State.Normal) {
            SetAgentPosition(agent.transform.position + BHPoints.instance.GetRandomPoint(agent.transform.position, 15));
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
            // Arrival within about 14.1 units ends the run and sets Normal.
            if ((target.position - agent.transform.position).sqrMagnitude < 200) {
                target = null;
                OnNormal();
            }
        }
    }

    public override void Flair() {
        // Without a player the deer never senses danger from being close.
        if (player == null) return;
        // seeDistance is a squared radius after scaling: seeDistance 3 gives 300, about 17.3
        // units.
        if ((player.transform.position - agent.transform.position).sqrMagnitude < seeDistance * 100) {
            Danger();
        }
        base.Flair();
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

    public override void Danger() {
        if (state == State.Normal || state == State.Damage) {
            OnEscape();
        }
        base.Danger();
    }

    public override void OnDamage() {
        state = State.Damage;
        // After 2 seconds Danger runs, and if the state is still Damage the deer starts to flee.
        Invoke("Danger", 2);
        base.OnDamage();
    }

    public void OnNormal() {
        state = State.Normal;
    }
    public void OnEscape() {
        state = State.Escape;
    }
}
