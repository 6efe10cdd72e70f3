/*
 * Static store of key bindings with a default set and an alternative set, each a
 * KeySettingsDictionary. The static constructor runs Init before first use, which loads both sets
 * as JSON through PlayerPrefsHelper or, with nothing saved, fills the default set with built-in
 * keys. SetKeyCodes changes one binding, clears any other action already holding that key, and
 * saves both sets back under the same prefs key. GetKey and GetType read the bindings.
 */
using System;
using UnityEngine;

public class KeyboardSettings
{
	static KeyboardSettings()
	{
		KeyboardSettings.Init();
	}

	public static void Init()
	{
		if (PlayerPrefsHelper.HasKey("KeyboardSettingsPrefsKey"))
		{
			// Saved JSON replaces everything; the built-in defaults below are not merged in, so an
			// action absent from the saved data has no entry and lookups for it throw.
			KeyboardSettings.m_KeyCodes = JsonUtility.FromJson<KeyboardSettings.KeyCodes>(PlayerPrefsHelper.GetString("KeyboardSettingsPrefsKey", ""));
			return;
		}
		// With no saved data only the default set is filled; the alternative set starts empty.
		KeyboardSettings.m_KeyCodes = new KeyboardSettings.KeyCodes();
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Use, KeyCode.E);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Sprint, KeyCode.LeftShift);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.FirstWeapon, KeyCode.Alpha1);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.SecondWeapon, KeyCode.Alpha2);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.UseHeal, KeyCode.H);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Jump, KeyCode.Space);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Inventory, KeyCode.I);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Dog, KeyCode.Q);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.NightVision, KeyCode.N);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Reload, KeyCode.R);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Shoot, KeyCode.Mouse0);
		KeyboardSettings.m_KeyCodes.KeyCodesDefault.Add(KeyType.Aim, KeyCode.Mouse1);
	}

	public static KeyCode GetKey(KeyType keyType, KeyboardSettingsType settingsType = KeyboardSettingsType.Default)
	{
		// Any settings type other than Default reads the alternative set.
		if (settingsType != KeyboardSettingsType.Default)
		{
			return KeyboardSettings.m_KeyCodes.KeyCodesAlternative[keyType];
		}
		return KeyboardSettings.m_KeyCodes.KeyCodesDefault[keyType];
	}

	public static KeyType GetType(KeyCode keyCode, KeyboardSettingsType settingsType = KeyboardSettingsType.Default)
	{
		// Reads the default set whatever settingsType is, and gives KeyType.Null for a code bound
		// to no action.
		return KeyboardSettings.m_KeyCodes.KeyCodesDefault[keyCode];
	}

	public static void SetKeyCodes(KeyType keyType, KeyCode keyCode, KeyboardSettingsType settingsType = KeyboardSettingsType.Default)
	{
		if (settingsType == KeyboardSettingsType.Default)
		{
			// Keeps each key on one action: binding Jump to E while Use holds E first sets Use to
			// None, then sets Jump to E.
			if (KeyboardSettings.m_KeyCodes.KeyCodesDefault.Contains(keyCode))
			{
				KeyboardSettings.m_KeyCodes.KeyCodesDefault[KeyboardSettings.m_KeyCodes.KeyCodesDefault.IndexOf(keyCode)] = KeyCode.None;
			}
			KeyboardSettings.m_KeyCodes.KeyCodesDefault[keyType] = keyCode;
		}
		else
		{
			if (KeyboardSettings.m_KeyCodes.KeyCodesAlternative.Contains(keyCode))
			{
				KeyboardSettings.m_KeyCodes.KeyCodesAlternative[KeyboardSettings.m_KeyCodes.KeyCodesAlternative.IndexOf(keyCode)] = KeyCode.None;
			}
			KeyboardSettings.m_KeyCodes.KeyCodesAlternative[keyType] = keyCode;
		}
		// Every change is written at once, both sets together as one JSON string.
		PlayerPrefsHelper.SetString("KeyboardSettingsPrefsKey", JsonUtility.ToJson(KeyboardSettings.m_KeyCodes));
	}

	/// <summary>
	/// Holds both binding sets; Init replaces it, so a reset swaps in a fresh object.
	/// </summary>
	private static KeyboardSettings.KeyCodes m_KeyCodes;

	/// <summary>
	/// Wraps both sets in one object because JsonUtility works on object instances, not static
	/// fields.
	/// </summary>
	[Serializable]
	private class KeyCodes
	{
		public KeyCodes()
		{
			this.KeyCodesDefault = new KeySettingsDictionary();
			this.KeyCodesAlternative = new KeySettingsDictionary();
		}

		public KeySettingsDictionary KeyCodesDefault;

		public KeySettingsDictionary KeyCodesAlternative;
	}
}
