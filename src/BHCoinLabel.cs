/*
 * Writes the stored money amount into every linked Text label and refreshes them each time
 * BHGameSetting raises MoneyChanged. Awake reads the saved prefs before Start fills the labels.
 * The handler is added in OnEnable and removed in OnDisable, so a disabled label gets no updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHCoinLabel : MonoBehaviour
{
    public static BHCoinLabel instance;
    public TweenScale scale;

    [Header("Money")]
    public int SetPlayerPrefsMoney;

    public Text[] moneyLabel;
    public int money
    {
        get
        {
            return BHGameSetting.Money;
        }
    }
    private void OnEnable()
    {
        BHGameSetting.MoneyChanged += MoneyLabels;
    }

    private void Awake()
    {
        instance = this;
        BHGameSetting.ReadPrefs();
    }

    void Start()
    {

        MoneyLabels();
    }

    public void MoneyLabels()
    {
        for (int i = 0; i < moneyLabel.Length; i++)
        {
            moneyLabel[i].text = money.ToString();
        }
    }

    public void PlayTween()
    {
        scale.PlayForward();
    }

    private void OnDisable()
    {
        BHGameSetting.MoneyChanged -= MoneyLabels;
    }
}
