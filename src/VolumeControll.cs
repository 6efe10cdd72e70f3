/*
 * Turns user sound and music settings into levels on an AudioMixer and adjusts them every frame.
 * The adjustments follow the game menu state, the time scale, the weapon event state and the
 * danger flag. Settings events recompute soundVolume and musicVolume, and Update writes the
 * exposed mixer parameters and fades the music and ambient sources. On each menu state change,
 * Update also mutes the child AudioSources or restores the volumes captured at Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class VolumeControll : MonoBehaviour {

	public static VolumeControll instance;
	public AudioMixer Mixer;
	/// <summary>
	/// Ranges from -40 (setting 0) to 0 (setting 1), and is set by SoundVolume.
	/// </summary>
	public float soundVolume; //OUR own volume
	public float musicVolume;
	[Range(0f, 1f)]public float soundPitch;
	public AudioSource musicSource;
	public AudioSource ambientSource;
	public float actionValue;
	AudioSource[] source;

	NGameMenu.NGameMenuState state;
	List<float> startVolumes = new List<float>();
	/// <summary>
	/// The current music level, eased toward its target by Lerp each frame.
	/// </summary>
	float musicValue;

    void Awake ()
    {
        // Points to the most recently awakened instance.
        instance = this;
    }

	void Start () {
        UserSettings.SoundVolumeChanged += SoundVolume;
		UserSettings.MusicVolumeChanged += MusicVolume;

		SoundVolume();
		MusicVolume();

		// Start volumes are captured in the same order as the source array, so startVolumes[i]
		// always belongs to source[i].
		source = GetComponentsInChildren<AudioSource>();

		for (int i = 0; i < source.Length; i++) {
			startVolumes.Add (source [i].volume);
		}
	}

	void OnDestroy () {
		UserSettings.SoundVolumeChanged -= SoundVolume;
		UserSettings.MusicVolumeChanged -= MusicVolume;
	}
	
	void Update () {
        if (NGameMenu.Instance != null) { //if game menu egsist 
			if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Play) { //if state !=play
				// A step of 1 takes any volume in 0..1 to 0 in a single frame.
				if (musicSource.volume != 0) {
					musicSource.volume = Mathf.MoveTowards (musicSource.volume, 0f, 1f);
				}
			} else {
				// In Play the music is set to 0.5. Because the check compares against 1,
				// MoveTowards still runs every frame and simply holds 0.5.
				if (musicSource.volume != 1) { 
					musicSource.volume = Mathf.MoveTowards (musicSource.volume, 0.5f, 1f);
				}
			}

			if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Play) { //if state !=play
				if (ambientSource.volume != 0) {
					// Ambient moves by 0.05 per frame, so it goes from 0.5 to 0 in 10 frames.
					ambientSource.volume = Mathf.MoveTowards (ambientSource.volume, 0f, 0.05f);
				}
			} else {
				if (ambientSource.volume != 1) { 
					ambientSource.volume = Mathf.MoveTowards (ambientSource.volume, 0.5f, 0.05f);
				}
			}

			if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Play) { //if state !=play
				Mixer.SetFloat ("PitchSound", 0);
			} else { 
				Mixer.SetFloat ("PitchSound", 1);
			}

			// state holds the last menu state seen, so child volumes only change on transitions.
			if (NGameMenu.Instance.State != state) {
				if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Play) {
					for (int i = 0; i < source.Length; i++) {
						source [i].volume = 0;
					}
				} else {
					for (int i = 0; i < source.Length; i++) {
						source [i].volume = startVolumes[i];
					}
				}

				state = NGameMenu.Instance.State;
			}
		}

		// Weapon and forest pitch follow timeScale, so a timeScale of 0.5 gives pitch 0.5.
		soundPitch = Time.timeScale;
		Mixer.SetFloat ("PitchWeapon", soundPitch); //PitchWeapon
		Mixer.SetFloat ("PitchForest", soundPitch); //PitchForest

		if (BHWeaponEventAggregator.state != BHWeaponEventAggregator.State.action) {
			Mixer.SetFloat ("WeaponValue", soundVolume);
		} else { 
			Mixer.SetFloat ("WeaponValue", -40);
		}

		if (BHWeaponEventAggregator.state == BHWeaponEventAggregator.State.action) {
			if (UserSettings.MusicVolume != 0f) {
				// During action the music target is halfway between -20 and musicVolume:
				// musicVolume 0 gives -10, and -40 gives -30.
				musicValue = Mathf.Lerp (musicValue, -20 + (musicVolume + 20) / 2, 0.1f);
				Mixer.SetFloat ("MusicValue", musicValue);
			} else { 
				// -80 is used only when the music setting is exactly zero.
				Mixer.SetFloat ("MusicValue", -80f);
			}
		} else { 
			if (UserSettings.MusicVolume != 0f) {
				// Each frame closes a tenth of the remaining gap: from -40 toward 0, the first
				// step gives -36.
				musicValue = Mathf.Lerp (musicValue, musicVolume, 0.1f);
				Mixer.SetFloat ("MusicValue", musicValue);
			} else { 
				Mixer.SetFloat ("MusicValue", -80f);
			}
		}

		if (BH_Danger.instance) {
			if (BH_Danger.instance.Danger == false) {
				// MoveTowards starts from the constant -80 each frame, so actionValue is -79.9
				// without danger and -0.1 with danger.
				actionValue = Mathf.MoveTowards (-80, 0, 0.1f);
				Mixer.SetFloat ("ActionValue", actionValue);
			} else { 
				actionValue = Mathf.MoveTowards (0, -80, 0.1f);
				Mixer.SetFloat ("ActionValue", actionValue);
			}
		}

		// This runs last in Update, so these values are what WeaponValue and SoundValue hold at
		// the end of the frame; in action the weapons keep the -40 set above.
		if (UserSettings.SoundVolume == 0) {
			Mixer.SetFloat ("SoundValue", -80);
			Mixer.SetFloat ("WeaponValue", -80);
		} else {
			Mixer.SetFloat ("SoundValue", soundVolume);
			Mixer.SetFloat ("WeaponValue", BHWeaponEventAggregator.state != BHWeaponEventAggregator.State.action ? soundVolume : -40);
		}
	}

	void SoundVolume()
    {
		// A setting from 0 to 1 maps linearly to -40 to 0, so 0.5 gives -20.
		soundVolume = (UserSettings.SoundVolume * 40) - 40;
		Mixer.SetFloat("SoundValue", soundVolume);
		Mixer.SetFloat("WeaponValue", soundVolume);
    }

	void MusicVolume()
	{
		// Uses the same mapping as SoundVolume: 0.25 gives -30.
		musicVolume = (UserSettings.MusicVolume * 40) - 40;
	}
}
