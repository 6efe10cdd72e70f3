// Stand-in for the Steam achievements service: it logs the achievement it is told to unlock, and no more.
using UnityEngine;

public static class SteamStatsAndAchievements
{
    public static void UnlockAchievement(string name) => Debug.Log("steam achievement unlocked: " + name);
}
