/*
 * Empty MonoBehaviour: its Start and Update do nothing.
 */
using UnityEngine;

public class BHSelectionLocation : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
