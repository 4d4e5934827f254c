/*
 * Shows how many coins are needed and offers a rewarded video as another way to get coins. Set the
 * static requiredCoins before the dialog is created, because Start copies it into the label only
 * once. Both buttons destroy the whole dialog hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinsAlertDialog : MonoBehaviour
{
	public static int requiredCoins;
	public Text requiredCoinsLabel;

	void Start ()
	{
		requiredCoinsLabel.text = ""+requiredCoins;
	}
	
	void Update ()
	{
	}

	public void WatchVideoAdsClicked ()
	{
		AnalyticsManager.Instance.rewarded_watch (AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);

		GameObject ad = GameObject.FindGameObjectWithTag ("UI");
	
		// The ad state is switched only when a UI-tagged object exists, but the dialog is
		// destroyed in every case.
		if (ad != null) {
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}

		Destroy (transform.root.gameObject); 
	}
	
	public void exitButton ()
	{
		Destroy (transform.root.gameObject);
	}
	

	public void ButtonSound (AudioClip ButtonSound)
	{
		BackgroundMusicController.instance.playButtonSound (ButtonSound);
	}
}
