/*
 * Button handler that restores default bindings: it deletes the saved prefs key, rebuilds
 * KeyboardSettings from the built-in defaults, then re-runs Init on each RFKeyboardSettings found
 * at Start so every label shows its default key.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetDefaultKeysBtn : MonoBehaviour
{
	private void Start()
	{
		this.keys = UnityEngine.Object.FindObjectsOfType<RFKeyboardSettings>();
		Button component = base.GetComponent<Button>();
		// Without a Button there is nothing to listen to, so the component removes itself.
		if (!component)
		{
			Debug.LogError("SetDefaultKeysBtn not contain a Button.");
			UnityEngine.Object.Destroy(this);
			return;
		}
		component.onClick.AddListener(delegate()
		{
			this.SetDefault();
		});
	}

	private void SetDefault()
	{
		PlayerPrefsHelper.DeleteKey("KeyboardSettingsPrefsKey");
		KeyboardSettings.Init();
		for (int i = 0; i < this.keys.Length; i++)
		{
			this.keys[i].Init();
		}
	}

	public RFKeyboardSettings[] keys;
}
