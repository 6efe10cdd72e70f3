/*
 * On each enable, puts every fragment back at its parent's origin and gives it a random drift of
 * up to 0.001 units per axis per frame, which Update applies and OnDisable discards.
 */
using System.Collections.Generic;
using UnityEngine;

public class BHFraction : MonoBehaviour
{
    public Transform[] fraction;

    public List<Vector3> randomOffset = new List<Vector3>();

    private void OnEnable()
    {
        for (int i = 0; i < fraction.Length; i++)
        {
            fraction[i].localPosition = Vector3.zero;

            randomOffset.Add(new Vector3(Random.Range(-0.001f, 0.001f),

                Random.Range(-0.001f, 0.001f),

                Random.Range(-0.001f, 0.001f)));
        }
    }

    private void Update()
    {
        for (int i = 0; i < fraction.Length; i++)
        {
            // The drift is per frame: at 60 fps that is up to 0.06 units per second on each axis.
            fraction[i].position += randomOffset[i];
        }
    }

    private void OnDisable()
    {
        randomOffset.Clear();
    }

}
