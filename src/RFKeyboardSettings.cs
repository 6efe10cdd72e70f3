/*
 * UI widget that rebinds one action's key. Selecting it blanks the label and starts a coroutine
 * that polls every KeyCode each frame until one goes down; OnChange then shows that key, stores it
 * through KeyboardSettings and raises a static event. Every widget listens to that event, so one
 * whose key was taken by another redraws as None. A static flag lets only one widget capture at a
 * time, and deselecting with the label still blank restores the previous text and stops the
 * capture.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class RFKeyboardSettings : MonoBehaviour, ISelectHandler, IEventSystemHandler, IDeselectHandler, IPointerDownHandler
{
	/// <summary>
	/// Subscribes to OnKeyChange and shows the current binding; Init is called again from the reset
	/// button, so it drops the subscription before adding it, to hold it once.
	/// </summary>
	private void Awake()
	{
		this.Init();
	}

	public void Init()
	{
		this.BindText = base.GetComponent<Text>();
		RFKeyboardSettings.OnKeyChange -= this.CleanKey;
		RFKeyboardSettings.OnKeyChange += this.CleanKey;
		this.pressedKey = KeyboardSettings.GetKey(this.m_KeyType, KeyboardSettingsType.Default);
		this.BindText.text = this.pressedKey.ToString();
	}

	private void OnDestroy()
	{
		RFKeyboardSettings.OnKeyChange -= this.CleanKey;
	}

	private void OnChange()
	{
		string text = this.pressedKey.ToString();
		// Pressing the key already shown saves nothing; deselecting lets OnDeselect restore
		// prevKey, since the label is still blank.
		if (text == this.prevKey)
		{
			EventSystem.current.SetSelectedGameObject(null);
			return;
		}
		// A single lowercase character is shown in upper case.
		if (text.Length == 1 && char.IsLower(text.ToCharArray()[0]))
		{
			this.BindText.text = text.ToUpper();
		}
		else
		{
			this.BindText.text = text;
		}
		if (!string.IsNullOrEmpty(text))
		{
			try
			{
				KeyboardSettings.SetKeyCodes(this.m_KeyType, this.pressedKey, KeyboardSettingsType.Default);
				EventSystem.current.SetSelectedGameObject(null);
				// Init subscribed this widget's CleanKey, so the event has at least one handler
				// here.
				RFKeyboardSettings.OnKeyChange();
			}
			catch (ArgumentException)
			{
				base.StartCoroutine(this.KeyDetect());
			}
		}
	}

	private void CleanKey()
	{
		// Only a binding cleared to None by another widget's change is redrawn; other labels stay
		// as they are.
		if (KeyboardSettings.GetKey(this.m_KeyType, KeyboardSettingsType.Default) == KeyCode.None)
		{
			this.BindText.text = KeyCode.None.ToString();
		}
	}

	public void OnSelect(BaseEventData eventData)
	{
		// The static flag stops a second widget from capturing while this one waits.
		if (!RFKeyboardSettings.isSelect)
		{
			RFKeyboardSettings.isSelect = true;
			this.prevKey = this.BindText.text;
			this.BindText.text = "";
			if (this.ActiveSprite)
			{
				this.Img.sprite = this.ActiveSprite;
			}
			if (this.ActiveObj)
			{
				this.ActiveObj.SetActive(true);
			}
			base.StartCoroutine(this.KeyDetect());
		}
	}
  
	public void OnDeselect(BaseEventData eventData)
	{
		// A blank label means capture was abandoned: restore the text, free the flag and stop the
		// polling coroutine.
		if (string.IsNullOrEmpty(this.BindText.text))
		{
			this.BindText.text = this.prevKey;
			RFKeyboardSettings.isSelect = false;
			base.StopAllCoroutines();
		}
		if (this.InactiveSprite)
		{
			this.Img.sprite = this.InactiveSprite;
		}
		if (this.ActiveObj)
		{
			this.ActiveObj.SetActive(false);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Selecting on pointer down lets a mouse click start capture through OnSelect.
		EventSystem.current.SetSelectedGameObject(base.gameObject, eventData);
	}

	private IEnumerator KeyDetect()
	{
		// Reset so the loop waits for a fresh press rather than the stored key.
		this.pressedKey = KeyCode.None;
		while (this.pressedKey == KeyCode.None)
		{
			// Yields before polling, so the press that selected the widget in this frame is not
			// taken as the new key.
			yield return null;
			// Every KeyCode is checked each frame; if several go down together the last in enum
			// order wins.
			foreach (KeyCode c in Enum.GetValues(typeof(KeyCode)))
			{
				if (Input.GetKeyDown(c))
				{
					// Escape gives up: the widget is deselected and keeps its key.
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						EventSystem.current.SetSelectedGameObject(null);
					}
					else if (Input.GetKeyDown(KeyCode.Mouse0))
					{
						this.pressedKey = c;
					}
					else
					{
						this.pressedKey = c;
					}
					// Any press frees the static flag so another widget can be selected.
					RFKeyboardSettings.isSelect = false;
				}
			}
		}
		this.OnChange();
		yield break;
	}

	private void OnDisable()
	{
		// Disabling runs the deselect path so a capture left open is rolled back and the flag
		// freed.
		this.OnDeselect(null);
	}

	[SerializeField]
	private KeyType m_KeyType;

	[Space(10f)]
	[SerializeField]
	private Image Img;

	[SerializeField]
	private Text BindText;

	[Space(10f)]
	[SerializeField]
	private Sprite ActiveSprite;

	[SerializeField]
	private GameObject ActiveObj;

	[SerializeField]
	private Sprite InactiveSprite;

	/// <summary>
	/// Shared by all widgets.
	/// </summary>
	private static bool isSelect;

	/// <summary>
	/// Label text from before capture, used to restore it or to detect an unchanged key.
	/// </summary>
	private string prevKey;

	private KeyCode pressedKey;

	/// <summary>
	/// Static, so one widget's rebinding notifies every widget.
	/// </summary>
	private static event Action OnKeyChange;
}
