/*
 * Builds a grid of ground points at startup. Empty GameObjects are placed every step units across
 * a square scale units wide, centred on the origin at height y. A downward raycast keeps only
 * those above a collider tagged ground and moves each one down to the hit height. Kept objects
 * stay under objToSpawn and go into points; the rest are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BHCreaterPoints : MonoBehaviour
{
    public GameObject objToSpawn;
    public List<Transform> points = new List<Transform>();
    public int step;
    public int scale;
    public float y;
    public bool gizmos;
    int x;
    int z;

    Ray ray;
    RaycastHit hit;


    bool generate;
    void Start()
    {

        x = -scale / 2;
        // x starts one step left of the edge because the loop adds step before placing. With scale
        // 100 and step 10, x starts at -60 and the first point sits at -50.
        x -= step;

        z = -scale / 2;

        int endScale = scale / 2;
        generate = true;
        while (generate)
        {
            Debug.Log("1");
            GameObject ins = new GameObject("Cool GameObject made from Code");
            ins.transform.parent = objToSpawn.transform;
            if (x < endScale)
            {
                x += step;

            }
            else
            {
                if (z < endScale)
                {
                    z += step;
                    x = -scale / 2;

                }
                else
                {
                    // Every point is placed, so the object made on this last pass is dropped.
                    generate = false;
                    Destroy(ins);
                    break;
                }
            }
            ins.transform.position = new Vector3(x, y, z);

            ray.direction = -ins.transform.up;
            ray.origin = ins.transform.position;

            // Only a hit on a collider tagged ground keeps the object, so points over other
            // colliders or empty space are dropped.
            if (Physics.Raycast(ins.transform.position, -ins.transform.up, out hit))
            {
                if (hit.collider.tag == "ground")
                {
                    points.Add(ins.transform);
                    ins.transform.position = new Vector3(ins.transform.position.x, hit.point.y,  ins.transform.position.z);
                }

                else
                {
                    Destroy(ins);
                }
            }
            else
            {
                Destroy(ins);
            }
        }
    }

   


}
