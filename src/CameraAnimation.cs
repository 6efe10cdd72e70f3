/*
 * Plays camera sequences in response to the weapon state event. On addToBackpack, it plays the
 * backpack animation with a delayed sound while walking the player toward pickUpPoint and back. On
 * death, it plays the death animation, detaches this object, hides the player and reports the loss
 * to BHGameLogics. The animator stays disabled between sequences and is turned on only while one
 * plays.
 */
using UnityEngine;
using System.Collections;

public class CameraAnimation : MonoBehaviour {
    public Animator animator;
    public Transform player;
    public float speedMove;
    public static Transform pickUpPoint;
    [System.Serializable]
    public class Animation
    {
        public string backpack;
        public string death;
    }
    public Animation animation;
    public AudioSource source;
    public AudioClip clip;
    public float delay;
    private void Awake() 
    {
        // Subscribing in Awake and removing in OnDestroy keeps the listener active even while this
        // object is disabled.
        BHWeaponEventAggregator.stateEvent.AddListener(SwichAnimation);
        if (animator.enabled)
            animator.enabled = false;
    }
    private void OnDestroy()
    {
        BHWeaponEventAggregator.stateEvent.RemoveListener(SwichAnimation);
    }
    public void SwichAnimation(BHWeaponEventAggregator.State state) 
    {
        if (state == BHWeaponEventAggregator.State.addToBackpack)
        {
            StartCoroutine(PlayAnimation(animation.backpack));
            StartCoroutine(MovePosition());
        }
        if (state == BHWeaponEventAggregator.State.death)
            StartCoroutine(PlayDeath());
    }
    IEnumerator MovePosition()
    {
        Vector3 startPosition = player.transform.position;
        Quaternion startRotation = player.transform.rotation;
        // pickUpPoint must be assigned before an addToBackpack state arrives. Its x and z are taken
        // at the player's height.
        Vector3 pointLook = new Vector3(pickUpPoint.position.x, player.position.y, pickUpPoint.position.z);
        Vector3 dirLook = pointLook - startPosition;
        // With the player at (0,y,0) and pickUpPoint at (10,y,0), the stop point is (7,y,0).
        Vector3 point = pointLook - dirLook.normalized * 3f;

        // The loop compares only x and z and keeps the player's current height; each step also
        // levels pitch and roll toward an upright rotation with the same yaw.
        while (player.transform.position != new Vector3(point.x, player.transform.position.y, point.z))
        {
            yield return null;
            player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(point.x, player.transform.position.y, point.z), speedMove * Time.deltaTime);
            player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, Quaternion.Euler(0, player.transform.rotation.eulerAngles.y, 0), speedMove * Time.deltaTime);
        }
        // The player waits 1.5 seconds at the stop point, then walks back to where it started and
        // turns back to its starting rotation.
        yield return new WaitForSeconds(1.5f);

        while (player.transform.position != new Vector3(startPosition.x, player.transform.position.y, startPosition.z))
        {
            yield return null;
            player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(startPosition.x, player.transform.position.y, startPosition.z), speedMove * Time.deltaTime);
            player.transform.rotation = Quaternion.RotateTowards(player.transform.rotation, startRotation, speedMove * Time.deltaTime);
        }
    }
    IEnumerator PlayAnimation(string animationName)
    {
        animator.enabled = true;
        yield return new WaitForSeconds(0.5f);
        animator.Play(animationName);
        StartCoroutine(SoundPlay());
        // The wait uses the length reported for layer 0's current state; the animator is switched
        // off by the Animator method two seconds after that.
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
        Invoke("Animator", 2f);
    }
    void Animator()
    {
        animator.enabled = false;
    }
    IEnumerator PlayDeath()
    {
        animator.enabled = true;
        animator.CrossFade(animation.death, 0);
        yield return new WaitForSeconds(1f);
        // Clearing the parent takes this object out of the player's hierarchy before the player is
        // deactivated.
        transform.parent = null;
        player.gameObject.SetActive(false);
        // OnLost runs by name two seconds later, so about three seconds after the death state
        // arrived.
        Invoke("OnLost", 2f);
    }
    IEnumerator SoundPlay() 
    {
        yield return new WaitForSeconds(delay);
        source.PlayOneShot(clip);
    }
    void OnLost() 
    {
        BHGameLogics.instance.OnLost();
    }
}
