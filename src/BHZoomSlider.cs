/*
 * Drives a row of zoom-level buttons with a marker that slides to the chosen button. Swich records
 * the level, points the marker at that button and passes the level to
 * FPSInputMobileController.ZoomAdjust. Update moves the marker and fades the chosen label toward
 * black and the others toward white. Choosing a weapon limits the visible buttons to that gun's
 * count entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class BHZoomSlider : MonoBehaviour
{
    public Transform Slider;
    public UnityEngine.UI.Button[] zoomButton;
    public int zoomList;
  
    Transform target;
    public int[] count;  //кол-во прицелов у каждого оружия

    List<Text> zoomText = new List<Text>();

    private void OnEnable()
    {
        BHWeaponEventAggregator.chooseWeaponEvent.AddListener(ShowZoomButton);
    }
    private void OnDisable()
    {
        BHWeaponEventAggregator.chooseWeaponEvent.RemoveListener(ShowZoomButton);
    }
    void Start()
    {
        for (int i = 0; i < zoomButton.Length; i++)
        {
            int j = i; //inline переменная для параметра в AddListener
            zoomButton[i].onClick.AddListener(() => { Swich(j); });

            zoomText.Add(zoomButton[i].GetComponentInChildren<Text>());
        }
        Swich(0);
    }
    void Update()
    {
        if (target && Slider.position != target.position)
        {
            // MoveTowards moves at most 7.5 units per frame, regardless of frame time, and stops
            // exactly on the target.
            Slider.position = Vector3.MoveTowards(Slider.position, target.position, 7.5f);
        }

        for (int i = 0; i < zoomButton.Length; i++)
        {
            // Each frame closes 10% of the remaining gap to the target colour, so the fade slows
            // as it gets close.
            if (zoomList != i)
                zoomText[i].color = Color.Lerp(zoomText[i].color, Color.white, 0.1f);
            else
                zoomText[i].color = Color.Lerp(zoomText[i].color, Color.black, 0.1f);
        }
    }
    public void ZoomDelta(int plus)
    {
        if (plus > 0)
        {
            // With a count of 3 for the current gun, levels stay within 0 to 2; at level 2, a
            // further step up does nothing.
            if (zoomList < count[BHGameSetting.Gun] - 1)
                Swich(zoomList += 1);
        }
        else
        {
            if (zoomList > 0)
                Swich(zoomList -= 1);
        }
    }
    public void Swich(int i)
    {
        zoomList = i;
        target = zoomButton[i].transform;
        FPSInputMobileController.ZoomAdjust(i);
    }
    public void ShowZoomButton(int index) {

        // Buttons with index >= count[index] are hidden, and the slider goes back to the first
        // zoom, as the gun taken in hand does.
        int maxZoom = count[index];
        for (int i = 0; i < zoomButton.Length; i++)
        {
            if (i < maxZoom)
                zoomButton[i].gameObject.SetActive(true);
            else if (zoomButton[i])
                zoomButton[i].gameObject.SetActive(false);
        }
        Swich(0);
    }
}
