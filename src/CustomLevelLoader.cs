using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene straight away.
/// </summary>
public static class CustomLevelLoader
{
    public static void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }
}
