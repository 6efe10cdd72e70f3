/*
 * Spins this object about its own forward axis at speed degrees per second.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour
{
    public float speed;

    Transform tform;

    void Start()
    {
        tform = transform;
    }

    void Update()
    {
        tform.Rotate(tform.forward, Time.deltaTime * speed, Space.Self);
    }
}
