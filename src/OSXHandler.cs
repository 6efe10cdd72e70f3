/*
 * On the macOS player only, keeps a single persistent instance that draws a fully transparent
 * label each GUI pass. On other platforms, and for any extra instance, the object destroys itself.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour {

	static public OSXHandler Instance;

	string text = "OS X Build";
	Rect rect = new Rect(0,0,100,100);
	Color color = new Color(0,0,0,0);

	GUIStyle style;

	void Awake()
	{
		if (Application.platform == RuntimePlatform.OSXPlayer) {
			if (Instance == null) {
				Instance = this;
				DontDestroyOnLoad (gameObject);
				// Detached from its parent because DontDestroyOnLoad only applies to root objects.
				this.transform.parent = null;
				
				style = new GUIStyle ();
				style.normal.textColor = color;
			} else {
				Destroy (gameObject);
			}
		} else
			Destroy (gameObject);
	}

	void OnGUI()
	{
		GUI.Label (rect, text, style);
	}
}
