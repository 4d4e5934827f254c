/*
 * Plays the assigned click clip once through the referenced audio source.
 */
using UnityEngine;

public class BtnFX : MonoBehaviour {

	public AudioSource myFx;
	public AudioClip clickFx;

	public void ClickSound(){
		myFx.PlayOneShot (clickFx);
	}

}
