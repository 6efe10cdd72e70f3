/*
 * Holds Inspector references for a store screen: buttons and price labels for consumables,
 * non-consumables and subscriptions, a restore button and a special-offer panel. It also offers
 * small helpers: a timed no-connection notice, a static purchase-completed event, money crediting
 * and showing or hiding the offer panel.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class PurchaseCompletedEvent : UnityEvent
{
}

public class BHInAppStoreManager : MonoBehaviour
{
    /// <summary>
    /// Static, so any script can react to a completed purchase without a reference to the manager.
    /// </summary>
    public static PurchaseCompletedEvent purchaseCompletedEvent = new PurchaseCompletedEvent();

    public static BHInAppStoreManager instance;

    public consumables[] consumablesElements;

    [System.Serializable]
    public class consumables
    {
        public GameObject consumablesButtons;
        public Text price;
    }

    public nonconsumables[] nonconsumablesElements;

    [System.Serializable]
    public class nonconsumables
    {
        public int index;
        public GameObject nonconsumablesButtons;
        public GameObject additionalElementsDisable;
        public GameObject additionalElementsEnable;
        public Text price;
    }

    public subscriptions[] subscriptionsElement;

    [System.Serializable]
    public class subscriptions
    {
        public GameObject subscriptionsButtons;
        public GameObject additionalElementsDisable;
        public GameObject additionalElementsEnable;
        public Text price;
        public bool[] AddBought;
    }

    public GameObject restoreButton;

    public GameObject NoConnect;

    public GameObject[] energyCost;

    public GameObject[] needActivateAfterBuyInapp;

    [Header("SpecialOffer")]
    public GameObject specialOfferPanel;
    public GameObject specialOfferButton;
    public Text specialOfferPrice;

    public GameObject bannerController;

    public void ShowNoConnect()
    {
        NoConnect.SetActive(true);
        // A second call within two seconds is hidden early by the first call's pending hide.
        Invoke("HideNoConnect", 2f);
    }

    void HideNoConnect()
    {
        NoConnect.SetActive(false);
    }

    public void Event()
    {
        purchaseCompletedEvent.Invoke();
    }

    /// <summary>
    /// Passes the current Money plus value to SetMoney, so a negative value lowers the stored
    /// amount.
    /// </summary>
    void CoinsAccrued(int value)
    {
        BHGameSetting.SetMoney(BHGameSetting.Money + value);
    }
  

    public void OpenPanel()
    {
        specialOfferPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        specialOfferPanel.SetActive(false);
    }
}
