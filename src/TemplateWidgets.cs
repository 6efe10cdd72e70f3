/*
 * Serializable group of six widget GameObjects that UITemplateMenu hides together, then shows per
 * state.
 */
using System;
using UnityEngine;

[Serializable]
public class TemplateWidgets
{
    [Header("Widgets")]
    public GameObject logo;
    public GameObject setting;
    public GameObject level;
    public GameObject mission;
    public GameObject weapon;
    public GameObject inApp;
}
