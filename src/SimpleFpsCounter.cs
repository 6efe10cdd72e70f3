/*
 * Shows a frame-rate label together with the lowest and highest rates seen. A coroutine started
 * from Start refreshes the label, and OnGUI draws it. InfoRect is given in fractions of the
 * shorter screen side and is converted to pixels once, in Awake.
 */
using UnityEngine;
using System.Collections;



public class SimpleFpsCounter : MonoBehaviour
{
	/*
	 * Converter public member from relative to actual measurements when changing aspect ratios
	 */
	public Rect InfoRect = new Rect(0.01f, 0.01f, 0.25f, 0.1f);
	public int Depth = -100;

	/*
	 * Calculate rect to match user specified sizes
	 */
	private Rect infoRect;

	public float RefreshRate = 0.1f;
	
	private string label = "";
	private int count;
	public float FontSize = 32;
	public Color FontColor = Color.red;	


	void Awake()
	{
		infoRect = ConvertRect(InfoRect);

		style.fontSize = (int)FontSize;     
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = FontColor;
	}

	Rect ConvertRect(Rect relativeRect)
	{
		return new Rect(
			Convert(relativeRect.x),
			Convert(relativeRect.y),
			Convert(relativeRect.width),
			Convert(relativeRect.height));
	}

	float Convert(float relative)
	{
		// A fraction of 0.25 on a 1920x1080 screen gives 0.25 * 1080 = 270 pixels.
		return relative * Mathf.Min(Screen.width, Screen.height);
	}

	IEnumerator Start()
	{
		while (true)
		{
			// While timeScale is not 1, the label reads Pause and min and max are left unchanged.
			if (Time.timeScale == 1)
			{
				// With this wait and the one at the end of the loop, a sample is taken every 2 *
				// RefreshRate while running.
				yield return new WaitForSeconds(RefreshRate);
				// Uses only the last frame's delta: 0.02 s gives 50.
				count = Mathf.RoundToInt(1 / Time.deltaTime);
				min = (count < min) ? count : min;
				max = (count > max) ? count : max;
				label = "FPS: " + count + " (" + min + "-" + max + ")";
			}
			else
			{
				label = "Pause";
			}
			yield return new WaitForSeconds(RefreshRate);
			
		}
	}
	/// <summary>
	/// Starting at the int extremes makes the first sample set both min and max.
	/// </summary>
	private int min = int.MaxValue;
	private int max = int.MinValue ;
	
	// font for drawing information
    GUIStyle style = new GUIStyle();


	void OnGUI()
	{
		// Lower depth draws on top, so -100 puts the label above OnGUI content with higher depth.
		GUI.depth = Depth;

		GUI.Label(infoRect, label, style);
	}
}
