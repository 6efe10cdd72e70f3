using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a level through the Loading scene: the loading screen shows first, and Enter loads the
/// level.
/// </summary>
public class CustomInfoLevelLoader : MonoBehaviour
{
    static string levelToLoad;

    public static void LoadLevel(string name)
    {
        levelToLoad = name;
        Time.timeScale = 1;
        SceneManager.LoadScene("Loading");
    }

    void Update()
    {
        if (levelToLoad != null && Input.GetKeyDown(KeyCode.Return))
        {
            string level = levelToLoad;
            levelToLoad = null;
            SceneManager.LoadScene(level);
        }
    }
}
