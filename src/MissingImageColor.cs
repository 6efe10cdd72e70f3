/*
 * Tints the sibling Image with color at Awake, but only when the Image has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissingImageColor : MonoBehaviour {

	public Color color = Color.black;

	void Awake () 
	{
		var imgThis = this.GetComponent<Image> ();

		if (imgThis && !imgThis.sprite) {
			imgThis.color = color;
		}
	}
}
