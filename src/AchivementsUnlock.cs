/*
 * Shows one achievement's saved progress as a percent and a fill bar whenever it is enabled or
 * Check is called. It also drives a prize button that pays money once and remembers the claim
 * under a saved flag.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AchivementsUnlock : MonoBehaviour
{
    public GameObject DesableObject;
    public Text Progress;
    public Image ProgressBar;
    public string key;
    public float count;//ограничение для ачивки
    public Color DoneColor;
    [Header("Награда за ачивки")]
    public Button getPrize;
    public int value = 100;
    /// <summary>
    /// Set to 1 when progress is full and the button is still shown, and to 0 when the prize is
    /// taken.
    /// </summary>
    internal int unclaimedPrize;
    public void Check()
    {
        OnEnable();
    }
    void OnEnable()
    {
        float _value = PlayerPrefsHelper.GetFloat(key);//получаем значиние ачивки
        // For example, 3 of a count of 8 gives 37.5.
        float percent = _value * 100 / count; // считает проценты выполнения

        // The claim flag key joins key, count and "istaken", e.g. "kills10istaken".
        if (PlayerPrefsHelper.GetBool(key + count + "istaken"))
        {
            if (getPrize.gameObject != null)
            {
                getPrize.gameObject.SetActive(false);
                unclaimedPrize = 0;
            }
        }
        else
        {
            if (getPrize.gameObject != null)
            {
                getPrize.gameObject.SetActive(true);
                // Labels the button's second child with the prize, e.g. 100 shows "100G".
                getPrize.gameObject.transform.GetChild(1).GetComponentInChildren<Text>().text = value.ToString() + "G";
            }
        }

        if (_value >= count)
        {
            DesableObject.SetActive(false);
            ProgressBar.fillAmount = 1;
            Progress.text = Localizator.isInited ? Localizator.GetString("done") : "Done";//Localization
            Progress.color = DoneColor;

            // Only a still-visible, unclaimed button becomes clickable.
            if (getPrize.gameObject != null && getPrize.gameObject.activeSelf)
            {
                getPrize.interactable = true;
                unclaimedPrize = 1;
            }
        }
        else
        {
            // The "0.#" format keeps at most one decimal, so 37.5 shows "37.5%" and 40 shows
            // "40%".
            Progress.text = string.Format("{0:0.#}", percent) + "%";
            ProgressBar.fillAmount = percent / 100;
            if (getPrize.gameObject != null)
            {
                getPrize.interactable = false;
            }
        }
    }
    public void GetPrize()
    {
        getPrize.gameObject.SetActive(false);

        BHGameSetting.SetMoney(BHGameSetting.Money + (value));
        // Saving the flag makes the next OnEnable hide the button.
        PlayerPrefsHelper.SetBool(key + count + "istaken", true);
        unclaimedPrize = 0;
    }
    
}
