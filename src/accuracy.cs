/*
 * When started, shows the saved hits as a whole-number percentage of the saved shots, or 0 if no
 * shots are saved.
 */
using UnityEngine;
using UnityEngine.UI;
public class accuracy : MonoBehaviour
{
    public Text text;
    int onhit;
    int shot;

    private void Start()
    {
   
           
            shot = PlayerPrefs.GetInt("shot");
            onhit = PlayerPrefs.GetInt("onhit");
        if (shot > 0)
        {
            // Integer division runs before the float conversion, so 7 hits of 9 shots gives 77.
            float ac = ((onhit * 100) / shot);
            text.text = (ac.ToString());
        }
        else
            text.text = "0";
    }
}
