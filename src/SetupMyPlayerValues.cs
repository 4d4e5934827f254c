/*
 * Switches on this object's Animator 0.5 seconds after Start.
 */
using UnityEngine;

public class SetupMyPlayerValues : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("Updater", 0.5f);
	
	}

	void Updater(){
		this.GetComponent<Animator> ().enabled = true;
		
	}

}
