/*
 * Runs the weapon shop screen. Start wires each weapon button to ChooseWeapon, which shows only
 * that entry's model and marker and stores the index through BHGameSetting.SetGun. Update moves
 * the stat bars toward the current gun's values. The buy button charges the current gun's price
 * when enough money is available. ShowButton refreshes the buy and start buttons, the bought
 * markers and the name label; it runs on enable and whenever BHGameSetting.GunChanged fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelectionPanel : MonoBehaviour {

    /// <summary>
    /// One shop entry. Its array index is the gun index that BHGameSetting stores and that Update
    /// and the buy handler read.
    /// </summary>
    [System.Serializable]
    public class WeaponSelect
    {
		public string name;
        public int price;
        public string keyPlefsGun;
        public string keyBuyGun;
        /// <summary>
        /// pawer drives its bar on a 0..100 scale, and capacity on a 0..10 scale.
        /// </summary>
        public float pawer; 
		public float capacity; 
		public float accuracy;
        public bool unlockItem; //false
        public GameObject weapon;
        public GameObject chooser;
        public GameObject bought;
        public Button weaponButton;
        public Text priceText;
        public Text nameText;
    }
    public WeaponSelect[] weaponSelect;

    [System.Serializable]
    public class Parameters
    {
        public Image Ipawer;
        public Image Icapacity; 
		public Image Iaccuracy; 
		public Text Tpawer; 
        public Text Tcapacity;
        public Text Taccuracy;
    }
    public Parameters parameters;

	public GameObject buyButton, startButton;
	public Text priceLabel;
    public Text name;
	public float speedUpdateParameter;
	// Use this for initialization
	void OnEnable () {
		ShowButton();
        BHGameSetting.GunChanged += ShowButton;
    }
	void Start () {
		buyButton.GetComponent<Button>().onClick.AddListener(OnBuyGunButton_Click);

        for (int i = 0; i < weaponSelect.Length; i++)
        {
            // Copies the loop index so that each lambda captures its own value instead of the
            // shared loop variable.
            int index = i;
            weaponSelect[i].weaponButton.onClick.AddListener(() => ChooseWeapon(index));
            weaponSelect[i].nameText.text = weaponSelect[i].name;
            weaponSelect[i].priceText.text = "" + weaponSelect[i].price;
        }

        // Selects the stored gun at startup, which also writes it back through SetGun.
        ChooseWeapon(BHGameSetting.Gun);
	}
	
	// Update is called once per frame
	void Update () {
        // Each bar moves by speedUpdateParameter per frame, so 0.01 takes 50 frames to go from 0
        // to a pawer of 50.
        if (parameters.Ipawer.fillAmount != weaponSelect[BHGameSetting.Gun].pawer / 100)
        { 
			parameters.Ipawer.fillAmount = Mathf.MoveTowards(parameters.Ipawer.fillAmount, weaponSelect[BHGameSetting.Gun].pawer / 100, speedUpdateParameter); 
			// The label shows the bar as a whole number from 0 to 100.
			parameters.Tpawer.text = "" + (int)(parameters.Ipawer.fillAmount * 100f);
		}
        if (parameters.Iaccuracy.fillAmount != weaponSelect[BHGameSetting.Gun].accuracy / 10) {
			parameters.Iaccuracy.fillAmount = Mathf.MoveTowards (parameters.Iaccuracy.fillAmount, weaponSelect[BHGameSetting.Gun].accuracy / 100, speedUpdateParameter); 
			parameters.Taccuracy.text = "" + (int)(parameters.Iaccuracy.fillAmount * 100f);
		}
        if (parameters.Icapacity.fillAmount != weaponSelect[BHGameSetting.Gun].capacity / 10) {
			// Capacity 7 gives a fill target of 0.7, and the label below shows 7.
			parameters.Icapacity.fillAmount = Mathf.MoveTowards (parameters.Icapacity.fillAmount, weaponSelect[BHGameSetting.Gun].capacity / 10, speedUpdateParameter);
			parameters.Tcapacity.text = "" + (int)(parameters.Icapacity.fillAmount * 10f);
		}
	}
	void OnBuyGunButton_Click()
    {
        // The price check and deduction both use the gun ChooseWeapon last set.
        if (BHGameSetting.Money >= weaponSelect[BHGameSetting.Gun].price)
        {
            BHGameSetting.SetBuyWeapons(weaponSelect[BHGameSetting.Gun].keyPlefsGun, weaponSelect[BHGameSetting.Gun].keyBuyGun);
            // Money becomes the difference, so 500 minus a price of 300 leaves 200.
            BHGameSetting.SetMoney(BHGameSetting.Money - weaponSelect[BHGameSetting.Gun].price);
            UnlockWeapon();
        }
        else
        {
            // Plays the "no" sound and the coin label tween.
            FailEvent();
        }
	}

	void FailEvent()
	{
		SoundPlayer.Instance.Play("no", 1f);
		BHCoinLabel.instance.PlayTween ();
	}

	void UnlockWeapon()
	{
		ShowButton ();

		SoundPlayer.Instance.Play("reload_rifle", 1f);

	}

	void ShowButton()
	{
		// Hides the buy button and shows the start button, then marks every entry as bought with
		// its price hidden.
		buyButton.SetActive (false);
		startButton.SetActive (true);

        for (int i = 0; i < weaponSelect.Length; i++)
        {
            weaponSelect[i].priceText.gameObject.SetActive(false);
            weaponSelect[i].bought.SetActive(true);
        }

        name.text = weaponSelect[BHGameSetting.Gun].name;
	}

	/// <summary>
	/// An index outside the array turns every entry off and still passes the index to SetGun.
	/// </summary>
	void ChooseWeapon(int index)
	{
        for (int i = 0; i < weaponSelect.Length; i++)
        {
            if (i == index)
            {
                weaponSelect[i].weapon.SetActive(true);
                weaponSelect[i].chooser.SetActive(true);
            }
            else
            {
                weaponSelect[i].weapon.SetActive(false);
                weaponSelect[i].chooser.SetActive(false);
            }
        }

        // Stored only after the visuals have been switched.
        BHGameSetting.SetGun(index);
	}

	void OnDisable()
    {
        BHGameSetting.GunChanged -= ShowButton;
    }
}
