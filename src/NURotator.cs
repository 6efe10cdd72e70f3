/*
 * Spins the RectTransform by SpeedVector degrees per second. It also drains the Image fill to
 * empty and then fills it back to full, repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class NURotator : MonoBehaviour {

	public Vector3 SpeedVector;

	public float speedFillUp;
	public float speedFillDown;

	RectTransform rt;
	Image image;

	bool filling;

	void Start () {
		rt = GetComponent<RectTransform> ();
		image = GetComponent<Image> ();
	}

	void Update () {
		rt.Rotate (SpeedVector * Time.deltaTime);

		(filling ? (System.Action)LoadUp : LoadDown) ();
	}

	void LoadUp()
	{
		image.fillAmount += speedFillUp * Time.deltaTime;
		filling = image.fillAmount < 1;
	}

	void LoadDown()
	{
		image.fillAmount -= speedFillDown * Time.deltaTime;
		// Image clamps fillAmount to 0..1, so the fill reaches exactly 0 here and filling switches
		// back on. filling starts false, so the first phase drains.
		filling = image.fillAmount <= 0;
	}
}
