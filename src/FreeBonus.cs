/*
 * Runs a timed free-coin bonus whose next time is kept as a date string in PlayerPrefsHelper.
 * Start compares that time with the clock. It then either enables the prize button and opens the
 * panel, or shows the remaining time and starts a once-a-second Inited update. GetPrize pays value
 * coins, stores now plus waitingTime minutes as the next time and reruns Start to rebuild the
 * display. With no saved date the default is the current time, so the first bonus is ready at
 * once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FreeBonus : MonoBehaviour
{
    public GameObject bonusPanel;
    public Button prizeButton;
    public Text TimerText;
    public Text ButtonTimerText;
    [Header("Время ожидания бонуса в минутах")]
    public int waitingTime;
    [Header("Количество монеток даваемых за бонус")]
    public int value;

    private DateTime newBonusTime;
    private DateTime currTime;
    private string newBonusStr;

    void Start()
    {
        newBonusStr = GetNewBonusDate();
        newBonusTime = DateTime.Parse(newBonusStr);
        bonusPanel.SetActive(false);
        prizeButton.interactable = false;
        prizeButton.GetComponentInChildren<Text>().color = new Color32(141, 141, 141, 255);
        currTime = System.DateTime.Now;
        var deltaTime = newBonusTime.Subtract(currTime);
        // Whole days count too: a remaining time of 1 day 2 h waits and shows as "26:00:00".
        if (deltaTime.Days <= 0 && deltaTime.Hours <= 0 && deltaTime.Minutes <= 0 && deltaTime.Seconds <= 0)
        {
            bonusPanel.SetActive(true);
            TimerText.text = Localizator.GetString("Get a prize");
            ButtonTimerText.text = Localizator.GetString("Get a prize");
            prizeButton.interactable = true;
            prizeButton.GetComponentInChildren<Text>().color = Color.white;
            return;
        }
        else
        {
            // Hours are total hours, and minutes and seconds take two digits: 1 h 5 min 9 s
            // remaining shows as 01:05:09.
            TimerText.text = string.Format("{0}:{1}:{2}", ((int)deltaTime.TotalHours).ToString("00"), deltaTime.Minutes.ToString("00"), deltaTime.Seconds.ToString("00"));
            ButtonTimerText.text = string.Format("{0}:{1}:{2}", ((int)deltaTime.TotalHours).ToString("00"), deltaTime.Minutes.ToString("00"), deltaTime.Seconds.ToString("00"));
            prizeButton.interactable = false;
            prizeButton.GetComponentInChildren<Text>().color = new Color32(141, 141, 141, 255);
        }
        // Reached only while waiting; the ready branch returns first, so no timer runs in that
        // case.
        InvokeRepeating("Inited", 1f, 1f);
    }

    /// <summary>
    /// Once the time has passed it enables the button but keeps repeating until GetPrize cancels
    /// it.
    /// </summary>
    void Inited()
    {
        currTime = System.DateTime.Now;
        var deltaTime = newBonusTime.Subtract(currTime);
        // Same test as Start, whole days included.
        if (deltaTime.Days <= 0 && deltaTime.Hours <= 0 && deltaTime.Minutes <= 0 && deltaTime.Seconds <= 0)
        {
            TimerText.text = Localizator.GetString("Get a prize");
            ButtonTimerText.text = Localizator.GetString("Get a prize");
            prizeButton.interactable = true;
            prizeButton.GetComponentInChildren<Text>().color = Color.white;
        }
        else
        {
            TimerText.text = string.Format("{0}:{1}:{2}", ((int)deltaTime.TotalHours).ToString("00"), deltaTime.Minutes.ToString("00"), deltaTime.Seconds.ToString("00"));
            ButtonTimerText.text = string.Format("{0}:{1}:{2}", ((int)deltaTime.TotalHours).ToString("00"), deltaTime.Minutes.ToString("00"), deltaTime.Seconds.ToString("00"));
            prizeButton.interactable = false;
            prizeButton.GetComponentInChildren<Text>().color = new Color32(141, 141, 141, 255);
        }
    }

    public static string GetNewBonusDate()
    {
        return PlayerPrefsHelper.GetString("DateBonusNew", DateTime.Now.ToString());
    }

    public static void SetNewBonusDate(int min)
    {
        PlayerPrefsHelper.SetString("DateBonusNew", DateTime.Now.AddMinutes(min).ToString());
    }

    public void GetPrize()
    {
        BHGameSetting.SetMoney(BHGameSetting.Money + value);

        newBonusStr = GetNewBonusDate();
        newBonusTime = DateTime.Parse(newBonusStr);
        // Cancelled before Start reruns so that no second repeating Inited is added. With
        // waitingTime 60, the saved text drops fractions of a second, so Start finds just under an
        // hour left and shows about 00:59:59.
        CancelInvoke("Inited");
        SetNewBonusDate(waitingTime);
        Start();
    }

    public void OpenPanel()
    {
        bonusPanel.SetActive(true);
    }
    public void ClosePanel()
    {
        bonusPanel.SetActive(false);
    }
}
