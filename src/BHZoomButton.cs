/*
 * Keeps the zoom button in step with weapon events. It hides the button for guns whose enableScope
 * entry is false and swaps its sprite when zoom is toggled. SetWeaponIndex stores the chosen
 * index, which the parameterless SwichButton then reads.
 */
using UnityEngine;
using UnityEngine.UI;
public class BHZoomButton : MonoBehaviour
{
    public static BHZoomButton instance;
    [System.Serializable]
    public class Scope
    {
        public bool[] enableScope;
    }
    public Scope enable;
    public Image zoomButton;
    public Sprite active;
    public Sprite inActive;
    int weaponIndex;
    private void OnEnable()
    {
        BHWeaponEventAggregator.weaponZoomEvent.AddListener(SwichButton);
        BHWeaponEventAggregator.chooseWeaponEvent.AddListener(SetWeaponIndex);
       
    }
    private void OnDisable()
    {
        BHWeaponEventAggregator.weaponZoomEvent.RemoveListener(SwichButton);
        BHWeaponEventAggregator.chooseWeaponEvent.RemoveListener(SetWeaponIndex);
    }
    private void Awake()
    {
        // The last instance to wake becomes the static instance.
        instance = this;
    }
    void Start()
    {
      
    }
    public void SwichButton(bool value) {

        // Zoomed shows the "active" sprite, unzoomed "inActive".
        zoomButton.sprite = value ? active : inActive;
    }
    public void SwichButton() {
        // enableScope needs an entry for every index that chooseWeaponEvent can send.
        bool enabled = enable.enableScope[weaponIndex];
        zoomButton.gameObject.SetActive(enabled);
    }
    public void SetWeaponIndex(int index) {
        weaponIndex = index;
        SwichButton();
    }
}
