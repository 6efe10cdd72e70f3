/// <summary>
/// Counts shots, hits and misses in prefs ("shot", "onhit", "miss"), and marks a trophy taken.
/// </summary>
public static class StatisticEvents
{
    public static void OnShot()
    {
        Add("shot");
    }

    public static void OnHit()
    {
        Add("onhit");
    }

    public static void Miss()
    {
        Add("miss");
    }

    /// <summary>
    /// A trophy animal put in the backpack marks its trophy pref "taken", which the trophy room
    /// reads.
    /// </summary>
    public static void SetSkins(BHAnimalsLogic animal)
    {
        if (animal.trophy)
            PlayerPrefsHelper.SetString(animal.trophySetting.SetPrefs, "taken");
    }

    internal static void Add(string key)
    {
        PlayerPrefsHelper.SetInt(key, PlayerPrefsHelper.GetInt(key, 0) + 1);
    }
}
