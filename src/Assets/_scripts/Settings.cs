/*
 * Binds four UI sliders to stored preferences and applies them. Start reads each saved value into
 * its slider and registers a change listener. Each listener writes the new value back to
 * PlayerPrefs and applies it to the music source, the effects source or the vibration flag. Start
 * must run first, since it finds the tagged Music and AudioSpeaker objects the Change methods use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

	public Slider[] slider;
	int audioTrack;
	AudioSource musicSource;
	Music music;
	AudioSource audioEffect;

	void Start () {
		// A missing key reads as 0, so the first track is the default.
		audioTrack = PlayerPrefs.GetInt ("audioTrack");
		music = GameObject.FindGameObjectWithTag ("Music").GetComponent<Music>();
		musicSource = music.GetComponent<AudioSource> ();

		// Each value is set before its listener is added, so loading does not write it straight
		// back.
		slider [0].value = PlayerPrefs.GetFloat ("music");
		slider [0].onValueChanged.AddListener (delegate {
			ChangeMusicVolume ();
		});
		audioEffect = GameObject.FindGameObjectWithTag ("AudioSpeaker").GetComponent<AudioSource>();
		slider [1].value = PlayerPrefs.GetFloat ("audioEffect");
		slider [1].onValueChanged.AddListener (delegate {
			ChangeAudioVolume ();
		});
		slider [2].value = PlayerPrefs.GetInt ("screenEffect");
		slider [2].onValueChanged.AddListener (delegate {
			ChangeScreenEffect ();
		});
		slider [3].value = PlayerPrefs.GetInt ("vibEffect");
		slider [3].onValueChanged.AddListener (delegate {
			ChangeVibrationEffect ();
		});
	}

	public void ChangeTrack(){
		audioTrack++;
		// Cycles 0, 1, 2 and wraps, e.g. 2 becomes 3 then 0; each wrap reports the achievement at
		// full progress when the user is signed in.
		if (audioTrack > 2) {
			audioTrack = 0;
			if (Social.localUser.authenticated) {
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {
				});
			}
		}
		PlayerPrefs.SetInt ("audioTrack", audioTrack);
		music.track = audioTrack;
		music.TrackChanged ();
	}

	public void ChangeMusicVolume(){
		PlayerPrefs.SetFloat ("music", slider [0].value);
		musicSource.volume = slider [0].value;
	}

	public void ChangeAudioVolume(){
		PlayerPrefs.SetFloat ("audioEffect", slider [1].value);
		audioEffect.volume = slider [1].value;
	}

	public void ChangeScreenEffect(){
		// FloorToInt truncates, e.g. 0.9 stores 0.
		PlayerPrefs.SetInt ("screenEffect", Mathf.FloorToInt(slider [2].value));
	}

	public void ChangeVibrationEffect(){
		PlayerPrefs.SetInt ("vibEffect", Mathf.FloorToInt(slider [3].value));
		// Only a stored 1 enables vibration; any other value disables it.
		Vibration.allowVibration = PlayerPrefs.GetInt ("vibEffect") == 1 ? true : false;
		Debug.Log (Vibration.allowVibration);
	}
}
