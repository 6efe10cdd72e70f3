/*
 * Animates trailing dots on the sibling Text. Every Interval seconds it adds one dot until MaxDots
 * is reached, then wraps back to none, so with 3 the cycle is "", ".", "..", "...".
 */
using UnityEngine;
using UnityEngine.UI;

public class NULoadingLabel : MonoBehaviour {

	public float MaxDots = 3;
	public float Interval = 0.33f;

	Text text;
	int dots;
	string original_value;

	float timer;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		timer = Interval;
	}
	
	// Update is called once per frame
	void Update () {

		if (text.enabled) {
			if(timer > Interval)
			{
				timer = 0f;

				if(dots == 0)
				{
					// The base text is captured only at zero dots, so any text set mid-cycle is
					// overwritten by the captured value until the next wrap.
					original_value = text.text;
				}

				if(dots == MaxDots)
				{
					dots = 0;
					text.text = original_value;
				}
				else
				{
					dots++;
				}

				text.text = original_value;
				for(int i = 0; i < dots; i++)
				{
					text.text += ".";
				}
			}
			else
			{
				timer += Time.deltaTime;
			}
		}
	}
}
