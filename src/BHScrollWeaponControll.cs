/*
 * Works the same snapping strip for five weapon panels, tied to the saved weapon choice. OnEnable
 * places Content at the slot for BHGameSetting.Gun and resets the panel scales. When button 0 is
 * not held, Update pulls Content toward the center of the band its x lies in, by 5 units a frame.
 * It also highlights that panel and sets ChooseIndex. Whenever ChooseIndex differs from
 * BHGameSetting.Gun, it is saved through SetGun and a click plays, so the choice is stored as the
 * strip settles.
 */
using UnityEngine;

using UnityEngine.UI;

public class BHScrollWeaponControll : MonoBehaviour
{
    public RectTransform Content;
    public Transform panel_1;
    public Transform panel_2;
    public Transform panel_3;
    public Transform panel_4;
    public Transform panel_5;

    public int ChooseIndex;
    public float offsetY;
    private bool touch;
    public float strength = 0.1f;

    private void OnEnable()
    {
        // Gun 0 to 4 maps to x 1000, 600, 200, -200 and -600. Any other value leaves Content where
        // it was.
        if (BHGameSetting.Gun == 0)
        {
            Content.anchoredPosition = new Vector2(1000, offsetY);
        }
        if (BHGameSetting.Gun == 1)
        {
            Content.anchoredPosition = new Vector2(600, offsetY);
        }
        if (BHGameSetting.Gun == 2)
        {
            Content.anchoredPosition = new Vector2(200, offsetY);
        }
        if (BHGameSetting.Gun == 3)
        {
            Content.anchoredPosition = new Vector2(-200, offsetY);
        }
        if (BHGameSetting.Gun == 4)
        {
            Content.anchoredPosition = new Vector2(-600, offsetY);
        }

        panel_1.localScale = new Vector3(1f, 1f, 1f);
        panel_2.localScale = new Vector3(1f, 1f, 1f);
        panel_3.localScale = new Vector3(1f, 1f, 1f);
        panel_4.localScale = new Vector3(1f, 1f, 1f);
        panel_5.localScale = new Vector3(1f, 1f, 1f);
    }

    void Update()
    {
        touch = Input.GetMouseButton(0);

        if (!touch)
        {
            // This band is 800 wide, so any x from -1200 to -400, exclusive, snaps to -600. For
            // example, x = -1000 reaches -600 after 80 frames at 5 units each.
            if (Content.anchoredPosition.x < -400 && Content.anchoredPosition.x > -1200)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-600, offsetY), 5);
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 4;
                // Constant result: 1 + (0.55 - 1) * 0.01 = 0.9955 for the selected panel.
                // Unselected panels get 0.55 + 0.45 * 0.01 = 0.5545.
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                // The target z is 0 here, while OnEnable sets z to 1, so z also eases down by 25%
                // of the gap each frame.
                panel_5.localScale = Vector3.Lerp(panel_5.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_5.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 0 && Content.anchoredPosition.x > -400)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(-200, offsetY), 5);
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 3;
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_4.localScale = Vector3.Lerp(panel_4.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_4.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 400 && Content.anchoredPosition.x > 0)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(200, offsetY), 5);
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 2;
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_3.localScale = Vector3.Lerp(panel_3.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_3.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 800 && Content.anchoredPosition.x > 400)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(600, offsetY), 5);
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 1;
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_2.localScale = Vector3.Lerp(panel_2.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_2.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }

            if (Content.anchoredPosition.x < 1200 && Content.anchoredPosition.x > 800)
            {
                Content.anchoredPosition = Vector2.MoveTowards(Content.anchoredPosition, new Vector2(1000, offsetY), 5);
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(1f, 1f, 0f), 0.25f);
                ChooseIndex = 0;
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0.55f, 0.01f);
            }
            else
            {
                panel_1.localScale = Vector3.Lerp(panel_1.localScale, new Vector3(0.5f, 0.5f, 0f), 0.25f);
                panel_1.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.55f, 1f, 0.01f);
            }
        }

        // When OnEnable has placed Content at the saved slot, the first snap gives the same index
        // and nothing is written. For example, Gun 2 puts x at 200, which lies in (0, 400) and
        // gives ChooseIndex 2.
        if (BHGameSetting.Gun != ChooseIndex)
        {
            BHGameSetting.SetGun(ChooseIndex);
            SoundPlayer.Instance.PlayClick();
        }
    }
}
