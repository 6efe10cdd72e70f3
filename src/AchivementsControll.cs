/*
 * Keeps one surviving instance of a list of achievement entries across scenes. At startup it loads
 * each entry's progress and done flag from saved preferences. Event then adds to an entry's
 * progress, saves it, and marks and reports the entry once progress reaches its count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
[System.Serializable]
public class AchivementsControll : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself.
    /// </summary>
    public static AchivementsControll instance;
    [System.Serializable]
    public class Achivements
    {
        public string key;
        public string title;
        public string description;
        public Sprite icon;
        public float value;
        public float count;
        public bool Bool;
        public bool Done;
    }
    public Image icon;
    public Text title;
    public Text disctiption;
    public GameObject massageObject;
    public Achivements[] achivements;
    void Awake()
    {
        if (!instance)
        {
            instance = this;
            // Kept across scene loads so Event and CleraAchivement stay reachable from any scene.
            DontDestroyOnLoad(gameObject);
            Init();
        }
        else
            Destroy(gameObject);
    }
    void Init()
    {
        for (int i = 0; i < achivements.Length; i++)
        {
            achivements[i].value = PlayerPrefsHelper.GetFloat(achivements[i].key);
            // The done flag is saved under the key joined with count, e.g. key "kills" and count
            // 10 give "kills10", so changing count reads a different flag.
            achivements[i].Done = PlayerPrefsHelper.GetBool(achivements[i].key + achivements[i].count);
        }
    }
    public void Event(string id, int value)
    {
        for (int i = 0; i < achivements.Length; i++)
        {

            if (id == achivements[i].key)
            {
                // Progress only grows while below count and not done; a value of 7 with count 10
                // and an Event of 5 becomes 12 and is saved.
                if (achivements[i].value < achivements[i].count && !achivements[i].Done)
                {
                    achivements[i].value += value;
                    PlayerPrefsHelper.SetFloat(achivements[i].key, achivements[i].value);
                }
                // This is checked after adding, so the same call that crosses count marks the
                // entry done, saves the flag and reports it by title.
                if (achivements[i].value >= achivements[i].count && !achivements[i].Done)
                {
                    achivements[i].Done = true;
                    PlayerPrefsHelper.SetBool(achivements[i].key + achivements[i].count, achivements[i].Done);
                    SteamStatsAndAchievements.UnlockAchievement(achivements[i].title);
                }

            }
        }
    }
    public void CleraAchivement(string id)
    {
        for (int i = 0; i < achivements.Length; i++)
        {
            // Resets saved progress to zero for unfinished entries only; done entries keep their
            // value.
            if (id == achivements[i].key && achivements[i].value < achivements[i].count && !achivements[i].Done)
            {
                achivements[i].value = 0;
                PlayerPrefsHelper.SetFloat(achivements[i].key, achivements[i].value);
            }
        }
    }
}
