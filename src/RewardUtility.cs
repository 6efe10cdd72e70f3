/*
 * Fires the inspector-assigned onEnable event each time the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class RewardUtility : MonoBehaviour {

    public UnityEvent onEnable;

    private void OnEnable()
    {
        onEnable.Invoke();        
    }
}
