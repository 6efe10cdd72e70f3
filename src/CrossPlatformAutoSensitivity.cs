/*
 * Applies one sensitivity value to both look axes of the sibling FPSController and stores it in
 * player prefs under "Sensivity".
 */
using UnityEngine;

public class CrossPlatformAutoSensitivity : MonoBehaviour 
{
    private FPSController FPS;

	void Awake () 
	{
       FPS = GetComponent<FPSController>();
    }

    public void ChangeSliderInGame(float sens)
    {
        FPS.sensitivityX = sens;
        FPS.sensitivityY = sens;
        PlayerPrefsHelper.SetFloat("Sensivity", sens);
    }
}
