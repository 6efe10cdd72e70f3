/*
 * Shows either a buy button or the start buttons for the gun selected in BHGameSetting, and
 * handles buying that gun. A gun counts as owned when the value stored under its keyPlefsGun key
 * equals its keyBuyGun value. Buying writes that pair and subtracts the price from
 * BHGameSetting.Money. The panel refreshes on enable, on each GunChanged event while enabled,
 * after a purchase and every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class BHWeaponSelectionPanel : MonoBehaviour
{
    [Serializable]
    public class WeaponSelect
    {
        public string name;
        public int price;
        public string keyPlefsGun;
        public string keyBuyGun;
        public float pawer;
        public float capacity;
        public float accuracy;
        public bool unlockItem;
    }
    public WeaponSelect[] weaponSelect;
    public GameObject buyButton;
    public GameObject[] startButton;
    public GameObject[] startButtonEnergy;
    public Text priceLabel;
    private void OnEnable()
    {
        SwichStartButton();
        ShowButton();
        BHGameSetting.GunChanged += ShowButton;
    }
    private void Start()
    {
        buyButton.GetComponent<Button>().onClick.AddListener(OnBuyGunButton_Click);     
    }
    void SwichStartButton() {
        for (int i = 0; i < startButton.Length; i++)
        {
            startButton[i].SetActive(false);
        }
    }
    private void OnBuyGunButton_Click()
    {
        // Money equal to the price is enough: with 500 money and a price of 500, the purchase goes
        // through and money becomes 0.
        if (BHGameSetting.Money >= weaponSelect[BHGameSetting.Gun].price)
        {
            BHGameSetting.SetBuyWeapons(weaponSelect[BHGameSetting.Gun].keyPlefsGun, weaponSelect[BHGameSetting.Gun].keyBuyGun);
            BHGameSetting.SetMoney(BHGameSetting.Money - weaponSelect[BHGameSetting.Gun].price);
            UnlockWeapon();
        }
        else FailEvent();
    }
    void FailEvent() {
        SoundPlayer.Instance.Play("no", 1f);
        BHCoinLabel.instance.PlayTween();
    }
    void UnlockWeapon()
    {
        ShowButton();
        SoundPlayer.Instance.Play("reload_rifle", 1f);
    }
    void Update()
    {
        // ShowButton runs every frame, so the buttons follow the gun the carousel settles on.
        ShowButton();
    }
    void ShowButton()
    {
        // Clearing first also hides every energy button, and nothing in this class turns those
        // back on.
        DisableAllButton();
        // A gun owned offers the start buttons; one not owned offers the buy button.
        bool bought = BHGameSetting.GetBuyWeapons(weaponSelect[BHGameSetting.Gun].keyPlefsGun) == weaponSelect[BHGameSetting.Gun].keyBuyGun;
        for (int i = 0; i < startButton.Length; i++)
        {
            startButton[i].SetActive(bought);
        }
        buyButton.SetActive(!bought);
    }
    void DisableAllButton()
    {
        for (int i = 0; i < startButton.Length; i++)
        {
            startButton[i].SetActive(false);
            startButtonEnergy[i].SetActive(false);

        }
    }
    private void OnDisable()
    {
        // Removing the handler here pairs with the subscription in OnEnable, so disabling and
        // re-enabling the panel does not stack handlers.
        BHGameSetting.GunChanged -= ShowButton;
    }
}
