/*
 * Looks up the FPSController on this object or a parent in Awake.
 */
using UnityEngine;

public class GroundTrigger : MonoBehaviour
{
    FPSController FPSmotor;

    void Awake()
    {
        FPSmotor = transform.GetComponentInParent<FPSController>();
    }
}
