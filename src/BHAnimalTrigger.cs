/*
 * Passes a shot on to the BHAnimalsLogic in a parent. One second later it calls Danger, but only
 * if that component is enabled then.
 */
using UnityEngine;

public class BHAnimalTrigger : MonoBehaviour {
    public BHAnimalsLogic animalsLogic;

    private void Start()
    {
        animalsLogic = GetComponentInParent<BHAnimalsLogic>();
    }
    public void OnShot()
    {        
        Invoke("OnDanger", 1.0f);
    }
    void OnDanger()
    {
        if (animalsLogic.enabled)
            animalsLogic.Danger();
    }

}
