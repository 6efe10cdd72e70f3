/*
 * Runs a store menu where weapons and maps are bought with in-game money kept by BHGameSetting.
 * Start reads saved settings, may overwrite the money and unlocks the first weapon, then builds
 * the UI. PurchaseCompleted shows each item as owned or priced by whether its key holds "unlock"
 * and rewires its button: owned weapons go to WeaponSelection, owned maps to PlayStore, the rest
 * to PurchaseRequest. A purchase runs PurchaseRequest then Purchase, and PurchaseCompleted
 * rebuilds the buttons 0.1 s later. Money labels follow BHGameSetting.MoneyChanged between
 * OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyGameCurrencyEvent : UnityEvent { }

/// <summary>
/// Lists are matched by index with other arrays: animalSprite[i] takes its icons from
/// level.level[i], complete[i] reads the saved key i, and infoLabel[j] belongs to map[j]. Each of
/// those other arrays must therefore be at least as long.
/// </summary>
[System.Serializable]
public class Animal
{
    public List<Image> animalSprite = new List<Image>();
    public List<Image> ChaseAnimalSprite = new List<Image>();
    public Transform LevelSelectionSprite;
    public Transform levelSelektionTransform;
    public List<GameObject> complete = new List<GameObject>();
    public List<Text> infoLabel = new List<Text>();
}
[System.Serializable]
public class GameCurrency
{
    /// <summary>
    /// A non-zero SetPlayerPrefsMoney replaces the saved money in Start; 0 leaves it unchanged.
    /// </summary>
    [Header("Money")]
    public int SetPlayerPrefsMoney;
    public Text[] moneyLabel;

    /// <summary>
    /// Read from BHGameSetting on every access, so a change is seen at once.
    /// </summary>
    public int money { get { return BHGameSetting.Money; } }

    public void MoneyLabels()
    {
        for (int i = 0; i < moneyLabel.Length; i++)
        {
            moneyLabel[i].text = money + "";
        }
    }
}
public class BHStoreManager : MonoBehaviour
{
    public static BHStoreManager instance;
    /// <summary>
    /// Free subscribes BuyInAddButton to gun changes and lets it show the in-app buttons; Paid does
    /// neither.
    /// </summary>
    public Type type;

    /// <summary>
    /// Static, so listeners attach without a store reference: PlayStore raises buyEvent, and
    /// PlayLevel and PlayNext raise nextEvent.
    /// </summary>
    public static BuyGameCurrencyEvent buyEvent = new BuyGameCurrencyEvent();
    public static BuyGameCurrencyEvent nextEvent = new BuyGameCurrencyEvent();

    [System.Serializable]
    public class Map
    {
        public GameObject button, unlock;
        public Text price;
        /// <summary>
        /// Saved key that holds "unlock" once the item is bought; maps are read and written through
        /// the same GetBuyWeapons and SetBuyWeapons calls as weapons.
        /// </summary>
        public string keyPlayerPrefs;
        public int priceMap;
    }
    [System.Serializable]
    public class Weapons
    {
        public GameObject button, unlock, Active, NoActive, Done;
        public Text price;
        public string keyPlayerPrefs;
        public int priceGun;
    }

    public enum Type
    {
        Paid = 0,
        Free = 1
    }


    public Map[] map;
    public Weapons[] weapons;
    public GameCurrency gameCurrency;

    public Animal animal;
    public Levels level;

    public GameObject InAppButtonMap;
    public GameObject InAppButtonWeapons;

    private int m;

    void OnEnable()
    {
        BHGameSetting.MoneyChanged += gameCurrency.MoneyLabels;

        // This handler is added on every enable and removed in OnDisable.
        if (type == Type.Free)
        {
            BHGameSetting.GunChanged += BuyInAddButton;
        }
    }

    void Awake()
    {
        // The store that arrives with a scene load replaces the one kept from an earlier scene, so
        // the store of the menu now shown acts and there is one store at a time.
        if (instance)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Saved values are loaded before anything below reads money, gun or purchases.
        BHGameSetting.ReadPrefs();

        if (level == null)
        {
            if (GameObject.Find("Levels") == null)
            {
                CDebug.LogError("I can not find the level controller");
            }
            else
            {
                level = GameObject.Find("Levels").GetComponent<Levels>();
            }
        }


        if (gameCurrency.SetPlayerPrefsMoney != 0)
        {
            BHGameSetting.SetMoney(gameCurrency.SetPlayerPrefsMoney);
        }

       
        // Runs on every Start, so the first weapon is always owned and selectable.
        BHGameSetting.SetBuyWeapons(weapons[0].keyPlayerPrefs, "unlock");

        gameCurrency.MoneyLabels();

        PurchaseCompleted();
        MissionControll();
        MissionCompleted();
        WeaponSelection(BHGameSetting.Gun);
    }

    void Update()
    {
        // Moves the selection frame half the remaining way toward the chosen icon each frame, so a
        // 100-unit gap becomes 50, then 25. Nothing moves until LevelSelection sets a target.
        if (animal.levelSelektionTransform != null)
            animal.LevelSelectionSprite.position = Vector3.Lerp(animal.LevelSelectionSprite.position, animal.levelSelektionTransform.position, 0.5f);
    }
    private void BuyInAddButton()
    {
        if (InAppButtonMap != null && type == Type.Free)
        {
            InAppButtonMap.SetActive(true);
        }
        // The weapons in-app button shows only when gun 1 is selected, weapon 1 is not owned and
        // the store is Free; otherwise it is hidden.
        if (BHGameSetting.Gun == 1 && BHGameSetting.GetBuyWeapons(weapons[1].keyPlayerPrefs) != "unlock")
        {
            if (InAppButtonWeapons != null && type == Type.Free)
            {
                InAppButtonWeapons.SetActive(true);
            }
        }
        else
        {
            if (InAppButtonWeapons != null)
            {
                InAppButtonWeapons.SetActive(false);
            }
        }
    }
    void MissionControll()
    {
        for (int i = 0; i < animal.animalSprite.Count; i++)
        {
            animal.animalSprite[i].sprite = level.level[i].infoAnimals.icon;
            Button _button = animal.animalSprite[i].GetComponent<Button>();
            // Clearing first stops repeated calls from stacking handlers on the same button; it
            // removes only listeners added from code.
            _button.onClick.RemoveAllListeners();
            // A fresh copy per iteration is needed because the lambda would otherwise capture the
            // shared loop variable and see its final value.
            int index = i;
            _button.onClick.AddListener(() => { LevelSelection(index); });
        }
    }
    public void MissionCompleted()
    {
        for (int i = 0; i < animal.complete.Count; i++)
        {
            // Completion flags are saved under the level index as text: "0", "1" and so on.
            if (PlayerPrefsHelper.GetString(i.ToString(), "") == "unlock")
            {
                animal.complete[i].SetActive(true);
            }
            else
            {
                animal.complete[i].SetActive(false);
            }
        }
    }
    public void AwtoLevelSelection()
    {
        for (int i = 0; i < animal.animalSprite.Count; i++)
        {
            animal.animalSprite[i].sprite = level.level[i].infoAnimals.icon;
        }
    }
    void LevelSelection(int index)
    {
        for (int i = 0; i < animal.animalSprite.Count; i++)
        {
            animal.animalSprite[i].sprite = level.level[i].infoAnimals.icon;
        }
        // The chosen icon shows its chosen look and the selection frame moves to it in Update.
        animal.animalSprite[index].sprite = level.level[index].infoAnimals.ChooseIcon;
        animal.levelSelektionTransform = animal.animalSprite[index].transform;
    }
    void WeaponSelection(int index)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            // All weapons are reset to the unselected look before the chosen one's Active is
            // switched on; the chosen one's NoActive object stays on as well.
            weapons[i].Active.SetActive(false);
            weapons[i].NoActive.SetActive(true);
        }
        weapons[index].Active.SetActive(true);

        // A locked weapon is only highlighted; the saved gun changes only for an owned one.
        if (BHGameSetting.GetBuyWeapons(weapons[index].keyPlayerPrefs) == "unlock")
        {
            BHGameSetting.SetGun(index);
        }
    }
    void PurchaseRequest(string key, int id)
    {
        for (int j = 0; j < weapons.Length; j++)
        {
            // Both the key and the index must match.
            if (weapons[j].keyPlayerPrefs == key && j == id)
            {
                Purchase(weapons[j].keyPlayerPrefs, weapons[j].priceGun);
            }
        }
        // Map buttons pass id 0; a map is matched by its key.
        for (int j = 0; j < map.Length; j++)
        {
            if (map[j].keyPlayerPrefs == key)
            {
                Purchase(map[j].keyPlayerPrefs, map[j].priceMap);
            }
        }

        // Rebuilds buttons and labels after the purchase is saved. The method is named by string,
        // so renaming PurchaseCompleted breaks this call.
        Invoke("PurchaseCompleted", 0.1f);
    }
    void Purchase(string key, int price)
    {
        // Money equal to the price is enough: 300 against a price of 300 leaves 0. The unlock is
        // saved before the money is taken.
        if (gameCurrency.money >= price)
        {
            BHGameSetting.SetBuyWeapons(key, "unlock");
            BHGameSetting.SetMoney(gameCurrency.money - price);
            SoundPlayer.Instance.Play("reload_sniper");
        }
        else
        {
            for (int d = 0; d < gameCurrency.moneyLabel.Length; d++)
            {
                gameCurrency.moneyLabel[d].GetComponent<TweenScale>().PlayForward();
            }
            SoundPlayer.Instance.Play("no");
        }
    }
    void PurchaseCompleted()
    {
        for (int j = 0; j < weapons.Length; j++)
        {
            if (BHGameSetting.GetBuyWeapons(weapons[j].keyPlayerPrefs) == "unlock")
            {
                weapons[j].unlock.SetActive(false);
                weapons[j].price.transform.parent.gameObject.SetActive(false);
                weapons[j].Done.SetActive(true);
                Button _button = weapons[j].button.GetComponent<Button>();
                _button.onClick.RemoveAllListeners();
                int index = j;
                _button.onClick.AddListener(() => { WeaponSelection(index); });
            }
            else
            {
                weapons[j].unlock.SetActive(true);
                weapons[j].price.text = "" + weapons[j].priceGun;
                weapons[j].Done.SetActive(false);
                Button _button = weapons[j].button.GetComponent<Button>();
                _button.onClick.RemoveAllListeners();
                int index = j;
                _button.onClick.AddListener(() => { PurchaseRequest(weapons[index].keyPlayerPrefs, index); });
            }
        }

        for (int j = 0; j < map.Length; j++)
        {
            if (BHGameSetting.GetBuyWeapons(map[j].keyPlayerPrefs) == "unlock")
            {
                map[j].unlock.SetActive(false);
                map[j].price.transform.parent.gameObject.SetActive(false);
                // A map's info label is shown only once that map is owned.
                animal.infoLabel[j].GetComponent<Text>().enabled = true;
                Button _button = map[j].button.GetComponent<Button>();
                _button.onClick.RemoveAllListeners();
                int index = j;
                _button.onClick.AddListener(() => { PlayStore(index); });
            }
            else
            {
                map[j].unlock.SetActive(true);
                map[j].price.text = "" + map[j].priceMap;
                animal.infoLabel[j].GetComponent<Text>().enabled = false;
                Button _button = map[j].button.GetComponent<Button>();
                _button.onClick.RemoveAllListeners();
                int index = j;
                _button.onClick.AddListener(() => { PurchaseRequest(map[index].keyPlayerPrefs, 0); });
            }
        }
    }
    /// <summary>
    /// The index is not used; any owned map raises the same buyEvent.
    /// </summary>
    void PlayStore(int i)
    {
        buyEvent.Invoke();
    }
    void PlayNext(int i)
    {
        if (i == BHGameSetting.Gun)
        {
            nextEvent.Invoke();
        }
    }
    public void PlayLevel()
    {
        nextEvent.Invoke();
    }
    void CheckPurchase()
    {
        SoundPlayer.Instance.Play("reload_sniper");
    }
    void OnDisable()
    {
        BHGameSetting.MoneyChanged -= gameCurrency.MoneyLabels;
        // Removing a handler that was never added, as in Paid mode, does nothing.
        BHGameSetting.GunChanged -= BuyInAddButton;
    }
}
