/*
 * Destroys its own GameObject TimeBeforeCleanup seconds after waking, using a coroutine started in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class Cleanup : MonoBehaviour 
{
	public float TimeBeforeCleanup=0;
        void Awake()
        {
            StartCoroutine(CleanupObject());
        }
	public IEnumerator CleanupObject()
	{
		yield return new WaitForSeconds(TimeBeforeCleanup);
		DestroyObject(gameObject);
	}
}
