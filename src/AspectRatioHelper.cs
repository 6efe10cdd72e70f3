/*
 * Keeps the sibling AspectRatioFitter set to the width-to-height ratio of the sibling Image's
 * sprite. It does this once in Awake and then every frame while running in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AspectRatioHelper : MonoBehaviour
{
    AspectRatioFitter fitter;
    Image img;

    // Use this for initialization
    void Awake()
    {
        UpdateRatio();
    }


    void UpdateRatio()
    {
        fitter = GetComponent<AspectRatioFitter>();
        img = GetComponent<Image>();

        if (img.sprite != null)
        {
            // A 200x100 sprite gives 2. Without a sprite, the fitter keeps whatever ratio it
            // already had.
            float spriteRatio = img.sprite.rect.width / img.sprite.rect.height;
            fitter.aspectRatio = spriteRatio;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isEditor)
        {
            UpdateRatio();
        }
    }
}
