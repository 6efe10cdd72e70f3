/*
 * Shows or hides a reload button in response to static weapon events. weaponReloadEvent sets the
 * button's visibility, but only for weapons whose enableScope entry is true; otherwise the button
 * is hidden. chooseWeaponEvent stores the new weapon index and hides the button. Listeners are
 * added in OnEnable and removed in OnDisable, so an inactive object gets no events.
 */
using UnityEngine;

public class BHShowReloadedButton : MonoBehaviour
{
    public Scope enable;
    public GameObject reloadedButton;
    public int weaponIndex;

    private void OnEnable()
    {
        BHWeaponEventAggregator.weaponReloadEvent.AddListener(ShowReloadButton);
        BHWeaponEventAggregator.chooseWeaponEvent.AddListener(SetWeaponIndex);
    }
    private void OnDisable()
    {
        BHWeaponEventAggregator.weaponReloadEvent.RemoveListener(ShowReloadButton);
        BHWeaponEventAggregator.chooseWeaponEvent.RemoveListener(SetWeaponIndex);
    }

    public void SetWeaponIndex(int index)
    {
        weaponIndex = index;
        ShowReloadButton(false);
    }

    void ShowReloadButton(bool value)
    {
        // weaponIndex indexes enableScope directly, so the array needs an entry for every index
        // chooseWeaponEvent can send.
        if (enable.enableScope[weaponIndex])
        {
            reloadedButton.SetActive(value);
        }
        else
        {
            value = false;
            reloadedButton.SetActive(value);
        }
    }

    [System.Serializable]
    public class Scope
    {
        public bool[] enableScope;
    }
}
