/*
 * Picks normal or blizzard weather once at scene start, with equal odds. It then sets the fog
 * density and shows or hides the blizzard effect object to match.
 */
using UnityEngine;
public class BHweather : MonoBehaviour
{
    public Camera mainCamera;
    public enum WeatherSetting
    {
        normal,
        blizzard
    }
    public float blizzardFogIntensity;
    public float normalFogIntensity;
    public GameObject blizzardPart;
    public WeatherSetting weatherSetting;
    private void Start()
    {
        // Range with int arguments excludes the upper bound, so rnd is 0 or 1, and 1 selects
        // blizzard.
        int rnd = UnityEngine.Random.Range(0, 2);
      
        if (rnd > 0)
        {
            weatherSetting = WeatherSetting.blizzard;
            
        }
        else
        {
            weatherSetting = WeatherSetting.normal;
            
        }

        if (weatherSetting == WeatherSetting.normal)
        {
            RenderSettings.fogDensity = normalFogIntensity;
            blizzardPart.SetActive(false);
        }
        if (weatherSetting == WeatherSetting.blizzard)
        {
            RenderSettings.fogDensity = blizzardFogIntensity;
            blizzardPart.SetActive(true);
        }
    }
    void Update()
    {
    }
}
