using UnityEngine;

/// <summary>
/// Background music; the first instance stays across scenes and a later copy removes itself.
/// </summary>
public class BackgroundMusicController : MonoBehaviour {

	public static BackgroundMusicController instance;

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void playButtonSound (AudioClip clip) {
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}
}
