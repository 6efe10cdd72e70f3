/*
 * Lets the player page through locations with the Left and Right buttons. Each click moves
 * indexLocation by one, and Update eases the panel and a marker dot toward that index's stored
 * positions. Each button is shown only where a further step exists. Valid indexes run from 0 to
 * mapCount, so position and dots need mapCount + 1 entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLocation : MonoBehaviour {
    public int indexLocation;
    public int mapCount;
    public float scrollSpeed;
    public Button Left;
    public Button Right;
    public Transform panel;
    public Transform dot;
    public Vector3[] position;
    public Transform[] dots;
    float timer;
    void Awake()
    {
        BHGameSetting.ReadPrefs();

        Left.onClick.AddListener(() =>
        {
            SetIndexMap(-1);
        });

        Right.onClick.AddListener(() =>
        {
            SetIndexMap(1);
        });

    }
    
	void Start () {
        SetMap(indexLocation);
	}
	
	void Update () {
        if (panel.transform.localPosition != position[indexLocation])
        {
            // Moves a fixed fraction, scrollSpeed, of the remaining gap each frame, so the glide
            // slows near the target and its speed depends on frame rate.
            panel.transform.localPosition = Vector2.Lerp(panel.transform.localPosition, position[indexLocation],scrollSpeed);
            dot.transform.position = Vector2.Lerp(dot.transform.position, dots[indexLocation].position, scrollSpeed);
        }

        bool left = indexLocation != 0;
        Left.gameObject.SetActive(left);

        bool right = indexLocation < mapCount;
        Right.gameObject.SetActive(right);
	}

    void SetIndexMap(int index)
    {
        if (index < 0 && indexLocation > 0 || index > 0 && indexLocation < mapCount)
        {
            indexLocation += index;
        }
    }

    void SetMap(int index)
    {
        dot.transform.position = dots[indexLocation].position;
        panel.transform.localPosition = position[indexLocation];
    }
}
