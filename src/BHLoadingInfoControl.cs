/*
 * Drives the loading screen. In Awake it loads saved settings through BHGameSetting.ReadPrefs, and
 * in Start it sets the start-button caption through Localizator. The remaining fields are
 * Inspector references to texts, images and sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BHLoadingInfoControl : MonoBehaviour
{
    [Header("Cap")]
    public Text capTitle;
    [Header("Награда")]
    public Text award;
    [Header("Logo")]
    public Image logoImg;
    public Sprite[] logoSprite;
    public Text nextButtonText;
    [Header("Backgrounds")]
    public Image background;
    public Sprite[] locSprite;
    [Header("Quest")]
    public GameObject[] animalsQuest;
    public Text[] animalsText;

    public GameObject skinQuest;
    public Text skinText;

    public GameObject headshotQuest;
    public Text headshotText;

    public GameObject missQuest;

    public GameObject trophyQuest;

    public Image gunQuest;
    public Sprite[] gunSprite;

    private void Awake()
    {
        // Settings are read in Awake so they are loaded before this component's Start runs
        // ChangeView.
        BHGameSetting.ReadPrefs();
    }

    private void Start()
    {
        ChangeView();
    }

    private void ChangeView()
    {       
        // The English sentence is the lookup key passed to Localizator, so it must match the key
        // in the localization data.
        nextButtonText.text = Localizator.GetString("Press Enter to start the game");
    }
}
