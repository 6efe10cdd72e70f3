using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene straight away, with time running again.
/// </summary>
public static class CustomLevelLoader
{
    public static void LoadLevel(string name)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(name);
    }
}
