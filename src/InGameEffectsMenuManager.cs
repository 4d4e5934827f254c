/*
 * Drives screen overlays for damage and low power during a fight. Each display call waits 0.2
 * seconds, turns its overlay on, and uses iTween to fade it to half alpha over 0.7 seconds. When
 * the fade finishes, iTween calls the matching hide method by name on this object, which sets
 * alpha to zero at once and turns the overlay off. The low-power sprite has no fade and is only
 * switched on or off.
 */
using UnityEngine;

public class InGameEffectsMenuManager : MonoBehaviour {
	
	/// <summary>
	/// Stays null until the first Awake runs, so instance returns null if it is read before that.
	/// </summary>
	private static InGameEffectsMenuManager mInstance = null;	
	
	public static InGameEffectsMenuManager instance {
		get {
			return mInstance;
		}
	}
	public GameObject ownPlayerBlood;
	public GameObject opponentPlayerBlood;

	public GameObject ownPlayerLowPowerBlood;

	public void Awake() {	
		// if the singleton hasn't been initialized yet
		if(mInstance == null)	
		{
			mInstance = this;		
		}
		else {	
			// A second copy destroys its whole GameObject, which leaves the first instance in
			// place.
			Debug.Log ("DESTROY");
			Destroy(this.gameObject);	
		}
	}

	// Use this for initialization
	void Start () {
	}

	public void displayOwnPlayerBoold(){
		Invoke ("showOwnPlayerBoold", 0.2f);
	}


	void showOwnPlayerBoold(){
		ownPlayerBlood.SetActive (true);
		// The oncomplete name must match a method on this object exactly, because iTween finds the
		// callback by name on oncompletetarget.
		iTween.FadeTo (ownPlayerBlood, iTween.Hash ("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", gameObject, "oncomplete", "hideOwnPlayerBoold"));
	}

	void hideOwnPlayerBoold(){
		iTween.FadeTo (ownPlayerBlood, iTween.Hash ("alpha", 0, "Time",0f));
		ownPlayerBlood.SetActive (false);
	}


	public void displayOpponentPlayerBoold(){
		Invoke ("showOpponentPlayerBoold", 0.2f);
	}

	
	void showOpponentPlayerBoold(){
		opponentPlayerBlood.SetActive (true);
		iTween.FadeTo (opponentPlayerBlood, iTween.Hash ("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", gameObject, "oncomplete", "hideOpponentPlayerBoold"));
	}
	
	void hideOpponentPlayerBoold(){
		iTween.FadeTo (opponentPlayerBlood, iTween.Hash ("alpha", 0, "Time",0f));
		opponentPlayerBlood.SetActive (false);
	}

	public void displayOwnLowPowerSprite(){
		ownPlayerLowPowerBlood.SetActive (true);
	}

	public void hideOwnLowPowerSprite(){
		ownPlayerLowPowerBlood.SetActive (false);
	}

}
