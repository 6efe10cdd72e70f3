/*
 * Snaps a horizontal strip of six panels to the nearest slot once mouse button 0 is released, and
 * highlights the centered panel. In each frame without the button held, it finds which 400-wide
 * band Content's x lies in. It moves Content toward that band's center by 15 units, grows that
 * panel toward full size and stores its index in ChooseIndex. Every other panel shrinks toward
 * half size. Any change of ChooseIndex plays one click through SoundPlayer. OnEnable resets all
 * panels to full scale, so they shrink from there.
 */
using UnityEngine;

using UnityEngine.UI;

public class BHScrollHeadControll : MonoBehaviour
{
    public RectTransform Content;

    public Transform panel_1;
    public Transform panel_2;
    public Transform panel_3;
    public Transform panel_4;
    public Transform panel_5;
    public Transform panel_6;

    public int ChooseIndex;
    /// <summary>
    /// Holds the ChooseIndex value for which the last click played; both start at 0, so settling on
    /// panel_1 first plays no click.
    /// </summary>
    int index;

    public float offsetY;
    private bool touch;
    public float strength = 0.1f;

    private void OnEnable()
    {
        panel_1.localScale = new Vector3(1f, 1f, 1f);
        panel_2.localScale = new Vector3(1f, 1f, 1f);
        panel_3.localScale = new Vector3(1f, 1f, 1f);
        panel_4.localScale = new Vector3(1f, 1f, 1f);
        panel_5.localScale = new Vector3(1f, 1f, 1f);
        panel_6.localScale = new Vector3(1f, 1f, 1f);
    }

    void Update()
    {
        // While button 0 is held, no snapping or scaling happens and the strip is left to the
        // user's drag.
        touch = Input.GetMouseButton(0);

        if (!touch)
        {
            // Bands are open intervals, so an x of exactly -1200, -800, -400, 0, 400, 800 or 1200,
            // or one beyond ±1200, matches no band: nothing snaps and every panel shrinks. For
            // example, x = -950 lies in this band and moves to -965 next frame.
            if (Content.anchoredPosition.x < -800 && Content.anchoredPosition.x > -1200)
            {
                // Moving toward the band center keeps Content inside the same band, so the later
                // band checks in this frame cannot match too. y is also pulled toward offsetY.
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-1000, offsetY), 15);
                panel_6.localScale = Vector3.Lerp(panel_6.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 5;
                // Lerp between two constants gives a constant: 1 + (0.25 - 1) * 0.01 = 0.9925 for
                // the selected panel.
                panel_6.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                // Each frame closes 25% of the remaining gap, e.g. scale x goes 1, 0.875, 0.78125
                // toward 0.5. z heads to 0.1.
                panel_6.localScale = Vector3.Lerp(panel_6.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                // This works out to a constant 0.25 + 0.75 * 0.01 = 0.2575 for unselected panels.
                panel_6.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < -400 && Content.anchoredPosition.x > -800)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-600, offsetY), 15);
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 4;
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 0 && Content.anchoredPosition.x > -400)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-200, offsetY), 15);
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 3;
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 400 && Content.anchoredPosition.x > 0)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(200, offsetY), 15);
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 2;
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 800 && Content.anchoredPosition.x > 400)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(600, offsetY), 15);
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 1;
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 1200 && Content.anchoredPosition.x > 800)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(1000, offsetY), 15);
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(1f, 1f, 1f), 0.25f);
                ChooseIndex = 0;
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.25f, 0.01f);
            }
            else
            {
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(0.5f, 0.5f, 0.1f), 0.25f);
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.25f, 1f, 0.01f);
            }
        }

        // Fires on any change of ChooseIndex, including one made from outside, since the field is
        // public.
        if(index != ChooseIndex)
        {
            index = ChooseIndex;
            SoundPlayer.Instance.PlayClick();
        }
    }
}
