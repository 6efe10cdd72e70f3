/*
 * Flickers the canvas group's alpha between 0 and 1, each ramp lasting 0.01 seconds.
 */
using UnityEngine;

public class Alpha : MonoBehaviour
{
	private void Update()
	{
		this.canvasGroup.alpha = Mathf.PingPong(Time.time * 100f, 1f);
	}

	public CanvasGroup canvasGroup;
}
