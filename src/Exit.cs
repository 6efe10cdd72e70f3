/*
 * Serializable data holding an exit's name, its button and a UnityEvent, editable in the
 * inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class Exit
{
	public string ExitName;
	public Button exitButton;

	public UnityEvent OnExit;
}
