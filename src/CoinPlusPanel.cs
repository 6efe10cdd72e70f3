/*
 * An empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class CoinPlusPanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
