using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks up display strings in the Localization table (Resources/Localization.txt, one "key=text"
/// a line); a key with no entry is shown as it is.
/// </summary>
public static class Localizator
{
    static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

    public static bool isInited { get; private set; }

    static Localizator()
    {
        TextAsset table = Resources.Load<TextAsset>("Localization");
        if (table == null)
            return;
        foreach (string line in table.text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
        }
        isInited = true;
    }

    public static string GetString(string key)
    {
        if (key == null)
            return "";
        string value;
        return strings.TryGetValue(key, out value) ? value : key;
    }
}
