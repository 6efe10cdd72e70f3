/*
 * Toggles the attached Light with F and, while it is on, makes its intensity flicker and its
 * direction sway using Perlin noise over time. Random offsets picked at Start keep each
 * flashlight's noise different from another's.
 */
using System;
using UnityEngine;

public class flashlight : MonoBehaviour
{
	private void Start()
	{
		this.m_Rnd = UnityEngine.Random.value * 100f;
		this.L_Rnd = UnityEngine.Random.value * 100f;
		this.myflashlight = base.GetComponent<Light>();
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.F))
		{
			this.myflashlight.enabled = !this.myflashlight.enabled;
		}
		if (!this.myflashlight.enabled)
		{
			return;
		}
		// PerlinNoise gives roughly 0 to 1, so intensity stays about within minIntensity to
		// maxIntensity.
		float t = Mathf.PerlinNoise(this.L_Rnd, Time.time);
		this.myflashlight.intensity = Mathf.Lerp(this.minIntensity, this.maxIntensity, t);
		// Subtracting 0.5 centres the angle on zero: with amplitude 10, x and y fall roughly
		// between -5 and 5 degrees; the offsets 0 to 3 keep the axes from moving together.
		float x = (Mathf.PerlinNoise(this.m_Rnd + 0f + Time.time * this.intesity, this.m_Rnd + 1f + Time.time * this.intesity) - 0.5f) * this.amplitude;
		float y = (Mathf.PerlinNoise(this.m_Rnd + 2f + Time.time * this.intesity, this.m_Rnd + 3f + Time.time * this.intesity) - 0.5f) * this.amplitude;
		// Easing toward the target each frame smooths the sway; lerp 1 snaps to it, 0 freezes.
		this.q = Quaternion.Lerp(this.q, Quaternion.Euler(x, y, 0f), this.lerp);
		base.transform.localRotation = this.q;
	}

	private Light myflashlight;

	private float m_Rnd;

	private float L_Rnd;

	public float lerp;

	public float minIntensity;

	public float maxIntensity;

	public float intesity;

	public float amplitude;

	private Quaternion q = Quaternion.identity;
}
