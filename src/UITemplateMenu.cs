/*
 * Drives a menu as a small state machine: assigning the private state property resets the time
 * scale to 1 and runs one Show method for the new state. Each Show method that draws a screen
 * first deactivates every button and widget through DisableAllControls, then activates just the
 * ones that belong to that screen. Button handlers are public so UI events can call them, and the
 * play handler is the only one that changes state. Awake publishes the component through a static
 * Instance, and Start looks up a Levels component on a scene object named Levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UITemplateMenu : MonoBehaviour
{
    #region Enums & Structs

    public enum UITemplateMenuState
    {
        Normal,
        Settings,
        ChooseLevel,           
        ChooseMission,
        ChooseWeapon,
        InApp,
        Loading,
        Exit
    }

    public enum AssemblyType
    {
        paid,
        free
    }

    #endregion

    #region Public Variables

    /// <summary>
    /// Set in Awake to the most recent instance that woke, so a second menu in the scene would
    /// replace the first.
    /// </summary>
    public static UITemplateMenu Instance;

    /// <summary>
    /// Chosen in the Inspector; only free adds the in-app button to the Normal screen.
    /// </summary>
    public AssemblyType assemblyType;

    /// <summary>
    /// Backing field of state; it starts as Normal, the enum's first value, without any Show method
    /// having run.
    /// </summary>
    private UITemplateMenuState st;

    public TemplateButtons templateButtons;
    public TemplateWidgets templateWidgets;

    /// <summary>
    /// Filled in Start by searching the scene; it stays null if no object named Levels exists.
    /// </summary>
    private Levels levels;

    /// <summary>
    /// Every assignment, even one to the current value, runs the matching Show method; Exit falls
    /// to default and changes nothing on screen.
    /// </summary>
    UITemplateMenuState state
    {
        get
        {
            return st;
        }
        set
        {
            // Runs before the switch, so any state change resumes time; a timeScale of 0 becomes
            // 1.
            Time.timeScale = 1;

            st = value;
            switch (st)
            {
                case UITemplateMenuState.Normal:
                    ShowNormal();
                    break;
                case UITemplateMenuState.Settings:
                    ShowSettings();
                    break;
                case UITemplateMenuState.ChooseLevel:
                    ShowChooseLevel();
                    break;
                case UITemplateMenuState.ChooseMission:
                    ShowChooseMission();
                    break;
                case UITemplateMenuState.ChooseWeapon:
                    ShowChooseWeapon();
                    break;
                case UITemplateMenuState.InApp:
                    ShowInApp();
                    break;
                case UITemplateMenuState.Loading:
                    ShowLoading();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Read-only outside this class, so only this component's own methods can change the state.
    /// </summary>
    public UITemplateMenuState State { get => state; }

    #endregion

    #region Mono Methods

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // When the object exists, GameObject.Find runs twice; when it does not, only an error is
        // logged and levels stays null.
        if (levels == null)
            if (GameObject.Find("Levels") == null)
                CDebug.LogError("I can not find the level controller");
            else levels = GameObject.Find("Levels").GetComponent<Levels>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Main screen: the play and settings buttons and the logo, plus the in-app button in free
    /// builds.
    /// </summary>
    void ShowNormal()
    {
        // Each screen starts from a blank slate here, so no widget from the previous screen stays
        // visible.
        DisableAllControls();
        templateButtons.settingButton.SetActive(true);
        templateButtons.playButton.SetActive(true);
        templateWidgets.logo.SetActive(true);
        if (assemblyType == AssemblyType.free)
        {
            templateButtons.inAppButton.SetActive(true);
        }
    }

    /// <summary>
    /// Settings and the other sub-screens pair the back button with exactly one widget.
    /// </summary>
    void ShowSettings()
    {
        DisableAllControls();

        templateButtons.backButton.SetActive(true);

        templateWidgets.setting.SetActive(true);

    }

    void ShowChooseLevel()
    {
        DisableAllControls();

        templateButtons.backButton.SetActive(true);

        templateWidgets.level.SetActive(true);
    }

    void ShowChooseMission()
    {
        DisableAllControls();

        templateButtons.backButton.SetActive(true);

        templateWidgets.mission.SetActive(true);
    }

    void ShowChooseWeapon()
    {
        DisableAllControls();

        templateButtons.backButton.SetActive(true);

        templateWidgets.weapon.SetActive(true);
    }

    void ShowInApp()
    {
        DisableAllControls();

        templateButtons.backButton.SetActive(true);
        templateWidgets.inApp.SetActive(true);
    }

    /// <summary>
    /// Loading does not call DisableAllControls, so the controls already shown stay active.
    /// </summary>
    void ShowLoading()
    {
    }


    /// <summary>
    /// All ten references must be assigned in the Inspector, since each is dereferenced here.
    /// </summary>
    void DisableAllControls()
    {
        templateButtons.playButton.SetActive(false);
        templateButtons.settingButton.SetActive(false);
        templateButtons.backButton.SetActive(false);
        templateButtons.inAppButton.SetActive(false);

        templateWidgets.logo.SetActive(false);
        templateWidgets.setting.SetActive(false);
        templateWidgets.level.SetActive(false);
        templateWidgets.mission.SetActive(false);
        templateWidgets.weapon.SetActive(false);
        templateWidgets.inApp.SetActive(false);
    }

    public void OnPlayButton_Click()
    {
        // Goes through the state setter, so Time.timeScale is reset to 1 as part of this change.
        state = UITemplateMenuState.Loading;
    }

    public void OnBackButton_Click()
    {
    }

    public void OnSettingButton_Click()
    {
    }

    public void OnExitButton_Click()
    {
    }

    /// <summary>
    /// The button shown while sound is on: it switches sound off.
    /// </summary>
    public void OnSoundEnabledButton_Click()
    {
        // Only passes false to UserSettings; this handler activates or deactivates no GameObject.
        UserSettings.SetSoundEnabled(false);
    }

    /// <summary>
    /// The button shown while sound is off: it switches sound on.
    /// </summary>
    public void OnSoundDisabledButton_Click()
    {
        UserSettings.SetSoundEnabled(true);
    }

    #endregion
}
