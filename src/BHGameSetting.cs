/*
 * Keeps money and the chosen gun in static properties mirrored to PlayerPrefsHelper, plus string
 * entries for bought weapons read straight from prefs. ReadPrefs loads the two values; until it
 * runs they stay 0.
 */
using System;

/// <summary>
/// The player's money, chosen gun and bought items, saved through PlayerPrefsHelper; each change
/// raises its event and ThisChanged.
/// </summary>
public static class BHGameSetting
{
    public static event Action MoneyChanged;
    public static event Action GunChanged;
    public static event Action ThisChanged;

    public static int Money { get; private set; }
    public static int Gun { get; private set; }

    public static void ReadPrefs()
    {
        Money = PlayerPrefsHelper.GetInt("Money", 0);
        Gun = PlayerPrefsHelper.GetInt("Gun", 0);
    }

    public static void SetMoney(int value)
    {
        // A value equal to the current one is neither saved nor announced, so listeners fire only
        // on a real change.
        if (Money == value)
            return;
        Money = value;
        PlayerPrefsHelper.SetInt("Money", value);
        MoneyChanged?.Invoke();
        ThisChanged?.Invoke();
    }

    public static void SetGun(int value)
    {
        if (Gun == value)
            return;
        Gun = value;
        PlayerPrefsHelper.SetInt("Gun", value);
        GunChanged?.Invoke();
        ThisChanged?.Invoke();
    }

    public static string GetBuyWeapons(string key)
    {
        return PlayerPrefsHelper.GetString(key, "");
    }

    public static void SetBuyWeapons(string key, string value)
    {
        // A key never saved reads as an empty string, so setting it to empty also changes nothing.
        if (GetBuyWeapons(key) == value)
            return;
        PlayerPrefsHelper.SetString(key, value);
        ThisChanged?.Invoke();
    }
}
