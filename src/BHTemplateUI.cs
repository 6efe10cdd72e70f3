/*
 * Drives the in-game pause and loss panels and the restart, menu and quit buttons of a level
 * scene. In Start it hands its own pause panel to NGameMenu, hiding the one held before.
 */
using UnityEngine;

public class BHTemplateUI : MonoBehaviour
{
    public static BHTemplateUI instance;


    [Header("Panel")]
    public GameObject PausePanel;
    public GameObject LossPanel;
    public GameObject ammoBackGround;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (NGameMenu.Instance != null)
        {
            if (NGameMenu.Instance.pausePanel)
            {
                NGameMenu.Instance.pausePanel.SetActive(false);
            }

            NGameMenu.Instance.pausePanel = PausePanel;


        }
    }
    void PauseEnabled(string value)
    {
        // Only the exact state string "Pause" shows the panel; any other value hides it.
        bool enabled = value == "Pause";

        PausePanel.SetActive(enabled);
    }

    public void LossEnabled()
    {
        // Here enabled is this component's own enabled flag, so the loss panel is shown while the
        // component is enabled.
        LossPanel.SetActive(enabled);
        ammoBackGround.SetActive(false);
    }

    public void OnRestartButton_Click()
    {
        CustomInfoLevelLoader.LoadLevel(Application.loadedLevelName);
    }

    public void OnMenuButton_Click()
    {
        CustomLevelLoader.LoadLevel("MainMenu");
    }

    void OnDisable()
    {
        BHEventAggregator.gameState.RemoveListener(PauseEnabled);
    }

    public void OnExitButton_Click()
    {
        Application.Quit();
    }
}
