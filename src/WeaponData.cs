/*
 * Serializable weapon stats whose inspector sliders are bounded by their Range attributes.
 */
using System;
using UnityEngine;


[Serializable]
public class WeaponData
{
	[Range(1f, 100f)]
	public int power;
	[Range(1f, 10f)]
	public int capacity;
	[Range(1f, 100f)]
	public int accuracity;
	[Range(1f, 5f)]
	public int reload;
}
