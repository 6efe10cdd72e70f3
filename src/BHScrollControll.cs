/*
 * Snaps a horizontally scrolled Content rect to one of six panel stops once the primary mouse
 * button or touch is released, and records which panel is chosen. On each frame without a press,
 * the Content x position is tested against six 300-unit bands in turn. The band it falls in pulls
 * Content toward that band's centre, grows its panel toward full size, sets ChooseIndex and sets
 * its alpha, while every other panel shrinks toward half size.
 */
using UnityEngine;

public class BHScrollControll : MonoBehaviour
{
    public RectTransform Content;
    public Transform panel_1;
    public Transform panel_2;
    public Transform panel_3;
    public Transform panel_4;
    public Transform panel_5;
    public Transform panel_6;
    /// <summary>
    /// Index 0–5 of the last band Content was found in. It keeps its value while the button is
    /// held, or when x lies outside every band, for example x ≥ 1550 or x exactly on a boundary
    /// such as 1250.
    /// </summary>
    public int ChooseIndex;
    /// <summary>
    /// Target y used by every snap, so snapping also moves Content vertically toward this value.
    /// </summary>
    public float offsetY;
    private bool touch;
    public Sprite[] locSprite;
    public UnityEngine.UI.Image background;

    /// <summary>
    /// Only the first three panels are reset to full size here; Update shrinks any of them outside
    /// the current band back toward 0.5.
    /// </summary>
    private void OnEnable()
    {
        panel_1.localScale = new Vector3(1f, 1f, 1f);
        panel_2.localScale = new Vector3(1f, 1f, 1f);
        panel_3.localScale = new Vector3(1f, 1f, 1f);
    }

    private void Update()
    {
        // While the button is held nothing below runs, so Content is not snapped and scales and
        // alphas keep their values.
        touch = Input.GetMouseButton(0);

        if (!touch)
        {
            #region panel_1
            // The bands are open intervals, so at most one matches per frame. MoveTowards steps at
            // most 5 units per frame toward the centre, which keeps Content inside the same band;
            // for example x = 1300 reaches 1400 after 20 unpressed frames.
            if (Content.anchoredPosition.x < 1550 && Content.anchoredPosition.x > 1250)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(1400f, offsetY), 5.0f);
                // A Lerp factor of 0.25 closes a quarter of the remaining gap each frame, so a
                // scale of 0.5 goes to 0.625, then 0.71875, approaching 1.
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 0;
                // Both ends and the factor are constants, so this sets alpha to 0.9955 every
                // frame; the else branch sets 0.5545.
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion

            #region panel_2
            if (Content.anchoredPosition.x < 1250 && Content.anchoredPosition.x > 950)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(1100f, offsetY), 5.0f);
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 1;
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion

            #region panel_3
            if (Content.anchoredPosition.x < 950 && Content.anchoredPosition.x > 650)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(800f, offsetY), 5.0f);
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 2;
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion

            #region panel_4
            if (Content.anchoredPosition.x < 650 && Content.anchoredPosition.x > 350)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(500f, offsetY), 5.0f);
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 3;
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion

            #region panel_5
            if (Content.anchoredPosition.x < 350 && Content.anchoredPosition.x > 50)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(200f, offsetY), 5.0f);
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 4;
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion

            #region panel_6
            // The last band has no lower bound, so any x below 50, however far, snaps toward −100.
            if (Content.anchoredPosition.x < 50)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-100f, offsetY), 5.0f);
                panel_6.localScale = Vector3.Lerp(panel_6.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 5;
                panel_6.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_6.localScale = Vector3.Lerp(panel_6.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_6.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
            #endregion
        }
    }
}
