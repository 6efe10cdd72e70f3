/*
 * Lets the player use a scene object when close enough: each OnGUI pass measures the distance from
 * GunHanddle.instance and, inside Radius, either draws a clickable icon and watches the Use key
 * or, with auto pick-up, fires at once. Firing goes through OnIconClick to OnUse, which raises
 * onUse and may hide the object. The private used flag stops repeated firing until the player
 * leaves the radius, which clears both used and hidden.
 */
using UnityEngine;
using UnityEngine.Events;

public class Useable : MonoBehaviour
{
	protected bool hidden;
	private float minSize;
	private float maxSize;

	public float scale;
	public Texture2D iconMobile;
	public Texture2D iconStandalone;
	public float Radius;
	
	public bool HideWhenUsed;
	public bool UseAutoPickUp;
	public UnityEvent onUse;
	
	public bool isDisabled;
	private bool used;

	public Texture2D Icon
	{
		get
		{
			if (Application.isMobilePlatform) {
				return iconMobile;
			}
			return iconStandalone;
		}
	}

	void OnEnable()
	{
		// Keeps an object flagged isDisabled switched off every time it is enabled.
		if (isDisabled)
			enabled = false;
	}

	void Awake()
	{
		// The icon size range is fixed from the screen height at wake time; at 1080 pixels it
		// spans 54 to 162.
		minSize = Screen.height * 0.05f;
		maxSize = Screen.height * 0.15f;
	}

	void OnGUI()
	{
		// Nothing is drawn or fired while time is stopped or no GunHanddle instance exists.
		if (!isDisabled && GunHanddle.instance && Time.timeScale > 0)
		{
			float distance = Vector3.Distance (GunHanddle.instance.transform.position, transform.position);
			if (distance < Radius)
			{
       			 
				if (!hidden)
                {
                    if (!UseAutoPickUp)
                    {
                        Rect rect;
                        if (TryGetRectByPosition(transform.position, distance, out rect))
                        {
                            if (GUI.Button(rect, Icon, new GUIStyle()))
                            {
                                OnIconClick();
                            }
                        }

                        // Holding the key fires only once per visit, because it sets used;
                        // clicking the icon does not set used.
                        if (Input.GetKey(KeyboardSettings.GetKey(KeyType.Use, KeyboardSettingsType.Default)))
                        {
                            if (!used)
                            {
                                OnIconClick();
                                used = true;
                                return;
                            }
                           
                        }
                    }
                    else
                    {
                        if (!used)
                        {
                            OnIconClick();
                            used = true;
                            return;
                        }
                    }
                }
            }
			else if (used){
				// Leaving the radius re-arms use and shows a hidden icon again.
				used = false;
				hidden = false;
			}
		}
	}

	public virtual void OnIconClick()
	{
		OnUse ();
	}

	bool TryGetRectByPosition(Vector3 pos, float distance, out Rect r)
	{
        r = new Rect();

        if(Camera.main == null)
        {
            return false;
        }
		
        Vector3 p = Camera.main.WorldToScreenPoint (pos);

		// Points behind the camera have z of zero or less and get no icon.
		if (p.z > 0) 
    	{
			// Icons grow as the player nears: with scale 10, distance 5 gives t 0.5 and a size
			// halfway between min and max; Lerp clamps t, so distances beyond scale give minSize.
			float size = Mathf.Lerp(minSize, maxSize, 1 - distance / scale);
			// Screen y runs up from the bottom while GUI rects run down from the top, hence the
			// flip; the rect is centred on the projected point.
			r = new Rect(p.x - size / 2, Screen.height - (p.y + size / 2), size, size);

			return true;
    	}

		return false;
	}

	public virtual void OnUse ()
	{
		onUse.Invoke ();
		// Hiding suppresses the icon and auto pick-up until the player leaves the radius.
		if(HideWhenUsed) hidden = true;
	}
}
