using UnityEngine;

/// <summary>
/// The hunt's game state: Escape pauses and resumes (pause panel, time scale, cursor), and a loss
/// ends the game.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    /// <summary>
    /// Play, Game and game_menu name the same running state.
    /// </summary>
    public enum NGameMenuState
    {
        Play,
        Pause,
        Loss,
        Game = Play,
        game_menu = Play
    }

    public static NGameMenu Instance;
    /// <summary>
    /// Raised when the game pauses, runs again and ends; the music fades out, comes back and stops by them.
    /// </summary>
    public static event System.Action PauseEvent;
    public static event System.Action ResumeEvent;
    public static event System.Action EndEvent;

    public NGameMenuState State;
    public GameObject pausePanel;

    void Awake()
    {
        Instance = this;
        SetState(NGameMenuState.Play);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (State == NGameMenuState.Play)
                SetState(NGameMenuState.Pause);
            else if (State == NGameMenuState.Pause)
                SetState(NGameMenuState.Play);
        }
    }

    public void OnResumeButton_Click()
    {
        if (State == NGameMenuState.Pause)
            SetState(NGameMenuState.Play);
    }

    public void OnLoss()
    {
        SetState(NGameMenuState.Loss);
    }

    void SetState(NGameMenuState state)
    {
        State = state;
        bool pause = state == NGameMenuState.Pause;
        if (pausePanel)
            pausePanel.SetActive(pause);
        Time.timeScale = pause ? 0f : 1f;
        MouseLock.MouseLocked = state == NGameMenuState.Play;
        BHEventAggregator.gameState.Invoke(state.ToString());
        if (pause)
            PauseEvent?.Invoke();
        else if (state == NGameMenuState.Play)
            ResumeEvent?.Invoke();
        else
            EndEvent?.Invoke();
    }
}
