/*
 * Serializable group of four button GameObjects that UITemplateMenu switches on and off.
 */
using System;
using UnityEngine;

[Serializable]
public class TemplateButtons
{
    [Header("Button")]
    public GameObject playButton;
    public GameObject settingButton;
    public GameObject backButton;
    public GameObject inAppButton;
}
