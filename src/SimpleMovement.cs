/*
 * On each physics step, moves the object in its local X-Z plane from the raw horizontal and
 * vertical input, at speed units per second.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    [SerializeField] private int speed = 10;

    public void FixedUpdate()
    {
        Vector3 direction = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
        transform.Translate(direction * speed * Time.fixedDeltaTime, Space.Self);
    }
}
