using UnityEngine;

/// <summary>
/// The level's scoring: kills and headshots pay the coins and experience their reward names, the
/// level's animal is tallied until the level is won, and a loss ends the game.
/// </summary>
public class BHGameLogics : MonoBehaviour
{
    public static BHGameLogics instance;

    [System.Serializable]
    public class Reward
    {
        public string key;
        public int coins;
        public int exp;
    }

    public Reward[] rewards;
    int tally;
    bool win;

    void Awake()
    {
        instance = this;
    }

    public void Scoring(string key, int count)
    {
        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i].key != key)
                continue;
            BHGameSetting.SetMoney(BHGameSetting.Money + rewards[i].coins * count);
            BHEventAggregator.coin.Invoke(rewards[i].coins * count);
            BHEventAggregator.exp.Invoke(rewards[i].exp * count);
        }

        // The level is the Levels entry whose map is the loaded scene; its index is the pref key the
        // store's MissionCompleted reads.
        if (win || Levels.instance == null)
            return;
        for (int i = 0; i < Levels.instance.level.Length; i++)
        {
            Levels.Level level = Levels.instance.level[i];
            if (level.map != Application.loadedLevelName || level.infoAnimals.Name != key)
                continue;
            tally += count;
            if (tally >= level.infoAnimals.size)
            {
                win = true;
                PlayerPrefsHelper.SetString(i.ToString(), "unlock");
            }
            return;
        }
    }

    public void OnLost()
    {
        NGameMenu.Instance.OnLoss();
        BHTemplateUI.instance.LossEnabled();
    }
}
