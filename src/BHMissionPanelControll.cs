/*
 * Runs a mission-selection panel. Initialization works out a star total, turns on the earned star
 * images and locks missions whose star price is above the total. It also fills the money and time
 * labels from BHLevelInfo and wires each button to ChooseMission. ChooseMission sets
 * chooseMissionTransform, which Update reads to scale the chosen button toward full size and the
 * others toward 0.9. It also shows the next button only if the total covers the price, and shows
 * only that mission's info button. Initialization runs in both Awake and OnEnable, and OnEnable
 * then selects mission[0]. BHLevelInfo.instance must already exist.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BHMissionPanelControll : MonoBehaviour
{
    public int stars;
    /// <summary>
    /// When nonzero, this value replaces the summed total; zero means the missions' own stars are
    /// added up.
    /// </summary>
    public int setstar;
    public int locationNumber;
    public Mission[] mission;

    public GameObject nextButton;
    Transform chooseMissionTransform;
    private bool Init;

    [System.Serializable]
    public class Mission
    {
        public int missionNumber;
        [Header("Panel")]
        public GameObject lockPanel;
        public GameObject button;
        [Header("Stars")]
        public GameObject[] starsImage;
        public Text starPriceLabel;
        /// <summary>
        /// starsPrice is the total needed to unlock the mission. stars is how many of its
        /// starsImage entries get activated, so it must not exceed that array's length.
        /// </summary>
        public int starsPrice;
        public int stars;
        [Header("Prefs")]
        public string playerPref;
        public string key;

        public Text money;
        public Text time;
        public GameObject infoButton;

    }

    void Awake()
    {
        Initialization();
    }

    private void OnEnable()
    {
        Initialization();
        string prefs = mission[0].playerPref;
        int number = mission[0].missionNumber;
        ChooseMission(prefs, number);
    }

    private void Start()
    {
       
    }

    private void Update()
    {
        Vector3 lerp;
        // Animation runs only while a selection is pending; the field is cleared once the chosen
        // button reaches (1,1,0).
        if (chooseMissionTransform != null)
        {
            for (int j = 0; j < mission.Length; j++)
            {
                if (chooseMissionTransform == mission[j].button.transform)
                {
                    // MoveTowards moves the whole vector at most 0.05 per frame. Initialization
                    // sets z to 1, so going from (1,1,1) to (1,1,0) takes 20 frames.
                    lerp = Vector3.MoveTowards(mission[j].button.transform.localScale, new Vector3(1f, 1f, 0), 0.05f);
                    mission[j].button.transform.localScale = lerp;
                    // Exact equality works here because MoveTowards returns the target itself once
                    // it is within one step.
                    if (mission[j].button.transform.localScale == new Vector3(1f, 1f, 0))
                    {
                        // After this the other buttons stop shrinking at whatever scale they
                        // reached in this frame.
                        chooseMissionTransform = null;
                    }
                }
                else
                {
                    lerp = Vector3.MoveTowards(mission[j].button.transform.localScale, new Vector3(0.9f, 0.9f, 0), 0.05f);
                    mission[j].button.transform.localScale = lerp;
                }
            }
        }
    }

    void Initialization()
    {
        // For example, missions with 3, 2 and 0 stars give stars = 5.
        if (setstar == 0)
        {
            stars = 0;
            for (int i = 0; i < mission.Length; i++)
            {
                stars = stars + mission[i].stars;
            }
        }
        else
        {
            stars = setstar;
        }

        for (int i = 0; i < mission.Length; i++)
        {
            mission[i].button.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        for (int i = 0; i < mission.Length; i++)
        {
            // The labels are optional; Unity's null test skips a missing Text. Entry i reads
            // BHLevelInfo mission i of this locationNumber.
            if (mission[i].money)
                mission[i].money.text = "" + BHLevelInfo.instance.location[locationNumber].mission[i].parametersLevel.money;

            if (mission[i].time)
                mission[i].time.text = "" + BHLevelInfo.instance.location[locationNumber].mission[i].parametersLevel.time;
        }
  
        // Pre-selecting the first button makes Update start animating straight away.
        chooseMissionTransform = mission[0].button.transform;
        CheckStars();
        ButtonFunction();
    }

    void CheckStars()
    {             
        for (int j = 0; j < mission.Length; j++)
        {
            // Only turns images on; it never turns any off.
            for (int i = 0; i < mission[j].stars; i++)
            {          
                mission[j].starsImage[i].SetActive(true);
            }
        }

        LockedMission();
    }

    void LockedMission()
    {
        for (int i = 0; i < mission.Length; i++)
        {
            // For example, with stars 5 and starsPrice 6 the lock panel shows and the label reads
            // 6. Nothing here hides a lock panel again.
            if (stars < mission[i].starsPrice)
            {
                if(mission[i].lockPanel)
                    mission[i].lockPanel.SetActive(true);
                if(mission[i].starPriceLabel)
                    mission[i].starPriceLabel.text = "" + mission[i].starsPrice;
            }
        }
    }

    void ButtonFunction()
    {
        for (int i = 0; i < mission.Length; i++)
        {
            // The values are copied into locals so each lambda captures this iteration's prefs and
            // number rather than the shared loop variable.
            string tmpPrefs = mission[i].playerPref;
            int number = mission[i].missionNumber;
            mission[i].button.GetComponent<Button>().onClick.AddListener(() => ChooseMission(tmpPrefs, number));
        }
    }

    void ShowInfoButton(int value)
    {
        for (int i = 0; i < mission.Length; i++)
        {
            // value is a missionNumber but is compared with the array index, so missionNumber must
            // equal the mission's position for the right info button to appear.
            if(value == i)
            {
                mission[i].infoButton.SetActive(true);
            }
            else
            {
                mission[i].infoButton.SetActive(false);
            }
        }
    }

    void ChooseMission(string value, int number)
    {
        for (int i = 0; i < mission.Length; i++)
        {
            if (mission[i].playerPref == value)
            {
                chooseMissionTransform = mission[i].button.transform;
                // For example, a total of 5 against a price of 4 enables the next button, and a
                // price of 6 disables it.
                if (stars >= mission[i].starsPrice)
                {
                    if(nextButton)
                        nextButton.SetActive(true);
                }
                else
                {
                    if(nextButton)
                        nextButton.SetActive(false);
                }
            }
        }

        ShowInfoButton(number);
    }
}
