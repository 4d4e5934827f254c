using UnityEngine;

/// <summary>
/// Drives the ad listeners beside it on the object tagged "UI". The first instance stays across
/// scenes; a later copy destroys its whole object in Awake.
/// </summary>
public class AdController : MonoBehaviour {

	static AdController mInstance = null;
	IronSourceAdListener ironSource;
	UnityAdListener unityAds;

	void Awake () {
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
		ironSource = GetComponent<IronSourceAdListener> ();
		unityAds = GetComponent<UnityAdListener> ();
	}

	/// <summary>
	/// Acts on AdConstants.currentState: a rewarded video, the cross-promotion ad, or an interstitial
	/// while ads are on.
	/// </summary>
	public void ChangeState () {
		if (AdConstants.currentState == AdConstants.States.OnRewarded) {
			AdConstants.isRewardedAd = true;
			if (IronSource.Agent.isRewardedVideoAvailable ()) {
				ironSource.ShowRewardedAd ();
			} else {
				unityAds.ShowRewardedVideoAd ();
			}
		} else if (AdConstants.currentState == AdConstants.States.OnMoreGames) {
			ironSource.ShowInterstital ();
		} else if (AdConstants.shouldDisplayAds ()) {
			ironSource.ShowInterstital ();
		}
	}

	/// <summary>
	/// Ad types of the test panel: 6 Unity video, 9 Unity rewarded video, 8, 10 and 12 an ironSource
	/// rewarded video, the rest the ad that AdConstants.currentState asks for.
	/// </summary>
	public void ShowAd (int type) {
		if (type == 6) {
			unityAds.ShowVideoAd ();
		} else if (type == 9) {
			AdConstants.isRewardedAd = true;
			unityAds.ShowRewardedVideoAd ();
		} else if (type == 8 || type == 10 || type == 12) {
			AdConstants.isRewardedAd = true;
			ironSource.ShowRewardedAd ();
		} else {
			ChangeState ();
		}
	}

	/// <summary>
	/// Pays a finished rewarded video and refreshes the header's coins when a header is there.
	/// </summary>
	public void GaveReward () {
		GameConstants.updateCoins (GameConstants.getCoins () + AdConstants.rewardedVideoCoins);
		GameObject header = GameObject.FindGameObjectWithTag ("Header");
		if (header != null) {
			header.GetComponent<HeaderMenuListener> ().updateCoins ();
		}
	}

	public void LoadOtherBannerAd () {
		ironSource.loadBanner ();
	}

	public void ShowOtherBannerAd () {
		ironSource.showBanner ();
	}

	public void ShowBannerAd () {
		ironSource.showBanner ();
	}

	public void HideOtherBannerAd () {
		ironSource.hideBanner ();
	}

	public void HideBannerAd () {
		ironSource.hideBanner ();
	}
}
