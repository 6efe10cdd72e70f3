/*
 * Two-way map between key types and key codes, kept as two parallel lists that Unity can
 * serialize. Entry i of one list pairs with entry i of the other, and every lookup goes through
 * IndexOf, so with duplicates the first match wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KeySettingsDictionary
{
	public KeySettingsDictionary()
	{
		this.m_KeyTypes = new List<KeyType>();
		this.m_KeyCodes = new List<KeyCode>();
	}

	public void Add(KeyType keyType, KeyCode keyCode)
	{
		this.m_KeyTypes.Add(keyType);
		this.m_KeyCodes.Add(keyCode);
	}

	public bool Contains(KeyCode keyCode)
	{
		return this.m_KeyCodes.Contains(keyCode);
	}

	public KeyType IndexOf(KeyCode keyCode)
	{
		// When keyCode is absent, IndexOf returns -1 and the list index throws, so callers check
		// Contains first.
		return this.m_KeyTypes[this.m_KeyCodes.IndexOf(keyCode)];
	}

	public KeyCode this[KeyType keyType]
	{
		get
		{
			// An action with no entry gives index -1 here, so both get and set throw
			// ArgumentOutOfRangeException.
			return this.m_KeyCodes[this.m_KeyTypes.IndexOf(keyType)];
		}
		set
		{
			this.m_KeyCodes[this.m_KeyTypes.IndexOf(keyType)] = value;
		}
	}

	public KeyType this[KeyCode keyCode]
	{
		get
		{
			int index = this.m_KeyCodes.IndexOf(keyCode);
			if (index != -1)
			{
				return this.m_KeyTypes[index];
			}
			// Unlike the other lookups, an unknown code returns KeyType.Null instead of throwing.
			return KeyType.Null;
		}
		set
		{
			this.m_KeyTypes[this.m_KeyCodes.IndexOf(keyCode)] = value;
		}
	}

	[SerializeField]
	private List<KeyType> m_KeyTypes;

	[SerializeField]
	private List<KeyCode> m_KeyCodes;
}
