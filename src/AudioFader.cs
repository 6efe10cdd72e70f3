/*
 * Fades the sibling AudioSource volume linearly from From to To over FadeTime seconds. At the end
 * it sets To exactly, may stop the source, and then either removes this component or disables it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioFader : MonoBehaviour {
	
	public float FadeTime = 1.5f;
	public bool DestroyOnEnd = true;
	public bool StopOnEnd;

	public float From;
	public float To;
	
	AudioSource s;
	float timer;

	// Use this for initialization
	void Start () {
		s = GetComponent<AudioSource> ();
		s.volume = From;

		enabled = true;
	}

	// Update is called once per frame
	void Update () {

		// If a frame reports zero deltaTime, the fixed step is used instead so the fade still
		// advances.
		Process (Time.deltaTime == 0 ? Time.fixedDeltaTime : Time.deltaTime);
	}

	void Process(float delta)
	{
		if (timer > FadeTime) {
			s.volume = To;

			if (StopOnEnd)
				s.Stop ();
			
			if (DestroyOnEnd)
				Destroy (this);
			else
				enabled = false;
			
		} else {
			// With FadeTime 1.5 and timer 0.75, the volume sits halfway between From and To.
			s.volume = Mathf.Lerp(From, To, timer/FadeTime);
			timer += delta;
		}
	}
}
