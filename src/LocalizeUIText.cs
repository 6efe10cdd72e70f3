using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces the text of its object's Text with the Localizator's string for it.
/// </summary>
public class LocalizeUIText : MonoBehaviour
{
    void Start()
    {
        Text label = GetComponent<Text>();
        if (label)
            label.text = Localizator.GetString(label.text);
    }
}
