/*
 * Keeps a volume slider and UserSettings in step both ways: moving the slider writes the volume,
 * and switching sound on or off moves the slider, remembering the last non-zero level.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHSoundValueBar : MonoBehaviour
{
    public Slider bar;
    /// <summary>
    /// Level restored when sound is switched back on with the slider at 0; it is 0.5 until a mute
    /// stores another value.
    /// </summary>
    float prevValue = 0.5f;

    void Awake()
    {
        UserSettings.ReadPrefs();
    }

    void Start()
    {
        bar.value = UserSettings.SoundVolume;
        bar.onValueChanged.AddListener(
            (value) =>
            {
                OnValueChange();

            });

        UserSettings.SoundChanged += HandleSoundChanged;
    }

    void OnDestroy()
    {
        UserSettings.SoundChanged -= HandleSoundChanged;
    }

    public void HandleSoundChanged()
    {
        if (UserSettings.SoundEnabled)
        {
            if (bar.value == 0)
            {

                UserSettings.SetSoundVolume(prevValue);
                bar.value = UserSettings.SoundVolume;
            }
        }
        else
        {
            // Setting bar.value raises onValueChanged, so OnValueChange also runs; with sound off,
            // it calls the menu only if the new value is above 0.
            if (bar.value > 0)
            {
                prevValue = bar.value;
                UserSettings.SetSoundVolume(0);
                bar.value = UserSettings.SoundVolume;
            }
        }
    }

    public void OnValueChange()
    {
        UserSettings.SetSoundVolume(bar.value);


        if (UserSettings.SoundEnabled)
        {
            if (bar.value == 0 && UITemplateMenu.Instance)
            {

                UITemplateMenu.Instance.OnSoundEnabledButton_Click();
            }
        }
        else
        {
            if (bar.value > 0 && UITemplateMenu.Instance)
            {
                UITemplateMenu.Instance.OnSoundDisabledButton_Click();
            }
        }
    }
}
