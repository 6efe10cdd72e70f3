/*
 * Fires openDoor when a collider tagged collisionTagObj enters this trigger and closeDoor when it
 * leaves; what the door does is whatever is wired to those UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class BHDoorTrigger : MonoBehaviour
{
    public string collisionTagObj;

    public UnityEvent openDoor;
    public UnityEvent closeDoor;

    void Start()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // With two matching colliders inside, the first to exit fires closeDoor while the other
        // remains.
        if (other.GetComponent<Collider>().tag == collisionTagObj)
        {
            OpenDoor();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag == collisionTagObj)
        {
            CloseDoor();
        }
    }

    void OpenDoor()
    {
        openDoor.Invoke();
    }

    void CloseDoor()
    {
        closeDoor.Invoke();
    }
}
