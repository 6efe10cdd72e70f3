/*
 * Makes room for a banner when SetBanner(true) is called, and undoes it on SetBanner(false). It
 * raises the menu and user widget bottoms, offsets the banner top, and rescales and offsets the
 * listed RectTransforms vertically.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour {

	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;

	public UIRoot uiRoot;

    public float min;
    public float max;
    public float scale;
    public RectTransform[] rt;

	void Awake () {
		menuWidget.gameObject.SetActive (true);
	}

	void ShowBanner()
	{
		// The banner height is 16% of the smaller of manualHeight and manualHeight*width/height,
		// with the product and division done in integers. For example, manualHeight 720 on a
		// 1280x720 screen gives min(720, 1280) * 0.16 = 115.2, truncated to 115.
		int manual = (int)(Mathf.Min (uiRoot.manualHeight, uiRoot.manualHeight * Screen.width / Screen.height) * 0.16f);

		if (bannerWidget) {
			bannerWidget.gameObject.SetActive (true);
		}

		menuWidget.bottomAnchor.absolute = manual;
		if (userWidget)
			userWidget.bottomAnchor.absolute = manual;
		
		bannerWidget.topAnchor.absolute = manual;

        // Each listed RectTransform takes the configured vertical scale and bottom/top offsets,
        // and its horizontal offsets are kept.
        for (int i = 0; i < rt.Length; i++)
        {
            rt[i].localScale = new Vector3(1, scale, 1);
            rt[i].offsetMin = new Vector2(rt[i].offsetMin.x, min);
            rt[i].offsetMax = new Vector2(rt[i].offsetMax.x, max);
        }
    }

	void HideBanner()
	{
		menuWidget.bottomAnchor.absolute = 0;
		if (userWidget)
			userWidget.bottomAnchor.absolute = 0;
		
		bannerWidget.topAnchor.absolute = 0;

		bannerWidget.gameObject.SetActive (false);

        // Restores each listed RectTransform to unit scale and zero vertical offsets, and leaves
        // horizontal offsets untouched.
        for (int i = 0; i < rt.Length; i++)
        {
            rt[i].localScale = new Vector3(1, 1, 1);
            rt[i].offsetMin = new Vector2(rt[i].offsetMin.x, 0);
            rt[i].offsetMax = new Vector2(rt[i].offsetMax.x, 0);
        }
    }

	public void SetBanner()
	{
	}

	public void SetBanner(bool value)
	{
		if (value) {
			ShowBanner ();
		} else {
			HideBanner ();
		}
	}
}
