/*
 * Reacts to a bullet hitting this collider by spawning optional decay and particle effects at the
 * hit point, playing a hit sound, and passing scaled damage to a parent BHAnimalsLogic if one
 * exists and is not dead. OnHit is the entry point. HitAnimalsLogic checks the parent state again,
 * also requires the parent to be enabled, and then forwards the damage.
 */
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour
{


    public GameObject ParticleHit;
    public GameObject Text;
    /// <summary>
    /// If left unset, Awake fills this with the root of the transform hierarchy.
    /// </summary>
    internal GameObject RootObject;
    public GameObject DecayFX;
    public AudioClip[] Sounds;
    public UnityEngine.Audio.AudioMixerGroup MG;
    public float ParticleLifeTime = 5;
    public float ParticleParticleFlowLifeTime = 5;
    public float DecayDuration = 10;
    private bool headshot;

    public enum DamageMultiplication
    {
        X1 = 1,
        X2 = 2,
        X5 = 5
    }

    public DamageMultiplication damageMultiplication;

    private Vector3 hitPoint;
    private Rigidbody rb;
    void Awake()
    {
        if (!RootObject)
        {
            RootObject = transform.root.gameObject;
        }
    }

    public virtual void OnHit(RaycastHit hit, Vector3 direction, Transform bullet, float Damage)
    {

        if (DecayFX)
        {
            GameObject decayObj = Instantiate(DecayFX, hit.point, Quaternion.identity);
            // Parenting the decay effect to this part makes it follow the part as it moves.
            decayObj.transform.parent = transform;
            decayObj.transform.forward = bullet.position - (Vector3.up * 0.2f);
        }
        if (ParticleHit) Instantiate(ParticleHit, hit.point, hit.transform.rotation);
        AddAudio(hit.point);

        if (GetComponentInParent<BHAnimalsLogic>() && GetComponentInParent<BHAnimalsLogic>().state != BHAnimalsLogic.State.Death) { HitAnimalsLogic(hit, direction, bullet, Damage); }

    }

    void HitAnimalsLogic(RaycastHit hit, Vector3 direction, Transform bullet, float Damage)
    {
        if (GetComponentInParent<BHAnimalsLogic>() && GetComponentInParent<BHAnimalsLogic>().enabled && GetComponentInParent<BHAnimalsLogic>().state != BHAnimalsLogic.State.Death)
        {
            // An assigned Text prefab marks this collider as a headshot zone. The headshot flag is
            // never reset, so it stays true for every later hit.
            if (Text)
            {
                Instantiate(Text, transform.position, transform.rotation);
                BHGameLogics.instance.Scoring("headshot", 1);
                headshot = true;
            }
            hitPoint = hit.point;
            rb = hit.collider.gameObject.GetComponent<Rigidbody>();
            // The enum value is the factor: with X5 and Damage 20, the animal receives 100.
            int multiplication = (int)damageMultiplication;
            GetComponentInParent<BHAnimalsLogic>().OnHit(hit, direction, Damage * multiplication, headshot);
        }
    }


    public void AddAudio(Vector3 point)
    {
        // The sound settings are assigned to the instantiated copy, not to this template.
        GameObject SoundObj = new GameObject("SoundHit");
        SoundObj.AddComponent<AS_SoundOnHit>();
        GameObject sObj = Instantiate(SoundObj, point, Quaternion.identity);
        sObj.GetComponent<AS_SoundOnHit>().Sounds = Sounds;
        sObj.GetComponent<AS_SoundOnHit>().MG = MG;
        // The spawned sound copy is removed after three seconds, the object it was copied from at
        // once.
        Destroy(sObj, 3);
        Destroy(SoundObj);

    }
}
