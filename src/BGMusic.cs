/*
 * Keeps a background music player alive across scenes and toggles it with the "BGM" PlayerPrefs
 * key, showing the stopped image while the music is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMusic : MonoBehaviour {
	public AudioSource bgm;
	public Image stopped;
	static BGMusic Instance = null;
	// Use this for initialization
	void Start () {
		if (!Instance) {
			Instance = this;
		} else {
			Destroy (this.gameObject);
		}
		DontDestroyOnLoad (this.gameObject);
		bgm = GetComponent<AudioSource> ();
		if (PlayerPrefs.GetInt ("BGM") != 2) {
			bgm.Play ();
			stopped.gameObject.SetActive (false);
		} else if (PlayerPrefs.GetInt ("BGM") != 1) {
			bgm.Stop ();
			stopped.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Flips the saved state: any value but 2 pauses the music and stores 2, and a stored 2 plays
	/// it and stores 1.
	/// </summary>
	public void PlayStop(){
		if (PlayerPrefs.GetInt ("BGM") != 2) {
			bgm.Pause ();
			stopped.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("BGM", 2);
		} else if (PlayerPrefs.GetInt ("BGM") != 1) {
			bgm.Play ();
			stopped.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("BGM", 1);
		}
	}
}
