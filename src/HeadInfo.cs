using UnityEngine;
using UnityEngine.UI;

public class HeadInfo : MonoBehaviour
{
	private void Start()
	{
		// Starts hidden; the button toggles the panel.
		this.infoCanvasGroup.alpha = 0f;
		this.widthX = this.infoTransform.sizeDelta.x;
		this.infoButton = base.GetComponent<Button>();
		this.infoButton.onClick.AddListener(this.OnInfoButton_Click);
	}

	private void Update()
	{
		if (this.OnInfo)
		{
			this.infoTransform.localScale = new Vector3(1f, this.infoTransform.localScale.y, this.infoTransform.localScale.z);
			// Fades in by 0.1 per frame, about ten frames from hidden to full.
			if (this.infoCanvasGroup.alpha < 1f)
			{
				this.infoCanvasGroup.alpha = Mathf.MoveTowards(this.infoCanvasGroup.alpha, 1f, 0.1f);
			}
			// Any key but the mouse button that clicks closes the open panel (a click on the button
			// closes it itself); returning skips the fade-out for this frame.
			if (Input.anyKeyDown && !Input.GetMouseButton(0))
			{
				this.OnInfoButton_Click();
				return;
			}
		}
		else if (this.infoCanvasGroup.alpha > 0f)
		{
			// Fades out by 0.1 per frame until it reaches zero.
			this.infoCanvasGroup.alpha = Mathf.MoveTowards(this.infoCanvasGroup.alpha, 0f, 0.1f);
		}
	}

	private void OnInfoButton_Click()
	{
		this.OnInfo = !this.OnInfo;
	}

	public RectTransform infoTransform;

	public CanvasGroup infoCanvasGroup;

	private float scaleX;

	private float widthX;

	private bool OnInfo;

	private Button infoButton;
}
