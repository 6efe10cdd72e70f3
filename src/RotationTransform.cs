/*
 * Rotates the object every frame by rotationVector times speed, in degrees per frame.
 */
using UnityEngine;

public class RotationTransform : MonoBehaviour
{
    [SerializeField] private Vector3 rotationVector;
    [SerializeField] private float speed;

    void Update()
    {
        transform.Rotate(rotationVector * speed);
    }
}
