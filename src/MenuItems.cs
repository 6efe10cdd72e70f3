/*
 * Serializable menu page entry pairing a panel with a start event, a last-page flag and its Exit
 * buttons.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class MenuItems
{
	public string Name;
	public GameObject panel;
	public UnityEvent OnStart;
	public bool last;
	public Exit[] exits;
}
