/*
 * Keeps a button image in step with the dog's state: it listens to the static dogevent, refreshes
 * once on Start and stops listening when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BHDogInterfaceControll : MonoBehaviour
{
    public BHDogControll DC;

    bl_Hud blhud;

    public Image dogImage;
    public Sprite ActiveButton;
    public Sprite InactiveButton;

    void Start()
    {
        // When DC is assigned in the Inspector, blhud stays unset.
        if (DC == null)
        {
            DC = FindObjectOfType<BHDogControll>();
            blhud = DC.GetComponent<bl_Hud>();
        }

        BHDogControll.dogevent.AddListener(SwichButton);

        SwichButton();

    }

    void OnDestroy()
    {
        BHDogControll.dogevent.RemoveListener(SwichButton);
    }

    /// <summary>
    /// Attack and End match neither branch, so the sprite keeps its last value.
    /// </summary>
    void SwichButton()
    {
        if(DC.state == BHDogControll.State.Normal)
        {
            dogImage.sprite = InactiveButton;
        }
        if (DC.state == BHDogControll.State.Search)
        {
            dogImage.sprite = ActiveButton;
        }
    }

}
