/*
 * Keeps a scene-wide pool of transforms reached through the static instance. GetPoints hands out
 * the pool point nearest a probe ahead of a target and removes it, so it is not given out again
 * until AddPoint puts it back. GetRandomPoint returns any pool member without removing it. The
 * Vector3 overload returns a random offset on the XZ plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class BHPoints : MonoBehaviour
{
    public List<Transform> points = new List<Transform>();

    public static BHPoints instance;

    float DistancePoint;

    private void Awake()
    {
        // The last BHPoints to run Awake becomes the instance; earlier ones are simply
        // overwritten.
        instance = this;
    }

    public Transform GetPoints(Transform target, float distance)
    {
        // The probe is distance ahead of the target along its facing direction; for example a
        // target at the origin facing (0,0,1) with distance 10 probes at (0,0,10).
        Vector3 probe = target.position + target.forward * distance;
        Transform point = null;
        // Squared distances are compared, so this cutoff of 1,000,000 means only points within
        // 1000 units of the probe can be chosen.
        DistancePoint = 1000000;

        for (int i = 0; i < points.Count; i++)
        {                              
            float sqrDistance = (probe - points[i].position).sqrMagnitude;

            if (sqrDistance < DistancePoint)
            {
                DistancePoint = sqrDistance;
                point = points[i];
            }
        }

        if(point == null)
        {
            // With no point in range, a random pool point is returned and stays in the pool. On an
            // empty pool, Random.Range(0, 0) gives 0 and the list index throws
            // ArgumentOutOfRangeException.
            point = GetRandomPoint();
        }
        else
        {
            points.Remove(point);
        }

        return point;
    }

    public void AddPoint(Transform target)
    {
        points.Add(target);
    }

    public Transform GetRandomPoint()
    {
        // The integer Range excludes the upper bound, giving 0 to Count - 1.
        int randomPoint = Random.Range(0, points.Count);
        return points[randomPoint];
    }

    public Vector3 GetRandomPoint(Vector3 RandomPoint, float distance)
    {
        // The result is built from Vector3.zero, with x and z each drawn in [-distance, distance]
        // and y left at 0. For example, distance 5 gives x and z between -5 and 5.
        Vector3 point = Vector3.zero;
        point.x = point.x + Random.Range(-distance, distance);
        point.z = point.z + Random.Range(-distance, distance);
        return point;
    }
}
