/*
 * Cycles an Image through the sprite list on a repeating timer and wraps back to the first sprite
 * after the last one. The first frame shows at once, and after that a new frame comes every timer
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimateTrick : MonoBehaviour
{
    public List<Sprite> texture = new List<Sprite>();
    private Image uitex;
    private int count;
    public float timer;
    void Start()
    {
        uitex = gameObject.GetComponent<Image>();
        count = 0;

        InvokeRepeating("Animate", 0f, timer);

    }

    private void Animate()
    { 
        uitex.sprite = texture[count];
        count++;
        if (count >= texture.Count)
        {

            count = 0;
        }
    }

}
