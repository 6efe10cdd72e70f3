using UnityEngine;
using UnityEngine.UI;

public class NURotator : MonoBehaviour {

	public Vector3 SpeedVector;

	public float speedFillUp;
	public float speedFillDown;

	RectTransform rt;
	Image irt;

	bool value;

	void Start () {
		rt = GetComponent<RectTransform> ();
		irt = GetComponent<Image> ();
	}

	void Update () {
		rt.Rotate (SpeedVector * Time.deltaTime);

		(value ? (System.Action)LoadUp : LoadDown) ();
	}

	void LoadUp()
	{
		irt.fillAmount += speedFillUp * Time.deltaTime;
		value = irt.fillAmount >= 1 ? false : true;
	}

	void LoadDown()
	{
		irt.fillAmount -= speedFillDown * Time.deltaTime;
		value = irt.fillAmount <= 0 ? true : false;
	}
}
