/*
 * Moves the object's local position toward a target by a fixed step each frame. PlayTween sets the
 * target and step, and can first jump to a start position.
 */
using UnityEngine;

public class BHTweener : MonoBehaviour
{
    Vector3 tweenTo;
    float speed;

    void Start()
    {
        
    }

    void Update()
    {
        // Before any PlayTween, tweenTo is zero and speed is 0, so MoveTowards leaves the position
        // unchanged.
        if(transform.localPosition != tweenTo)
        {
            // speed is a distance per frame; for example, a gap of 10 at speed 2 closes in 5
            // frames.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, tweenTo, speed);
        }
    }

    public void PlayTween(Vector3 f, Vector3 t, float s)
    {
        transform.localPosition = f;
        tweenTo = t;
        speed = s;
    } 

    public void PlayTween(Vector3 t, float s)
    {
        tweenTo = t;
        speed = s;
    }
}
