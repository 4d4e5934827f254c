using UnityEngine;

/// <summary>
/// Bridges ironSource ad callbacks into the game's shared ad flags, analytics and the AdController
/// found on the object tagged "UI".
/// </summary>
public class IronSourceAdListener : MonoBehaviour
{

    /// <summary>
    /// Mirrors the last availability callback from the SDK; ShowRewardedAd queries the SDK directly
    /// instead of reading this.
    /// </summary>
    public bool isRewardedVideoAvailable = false;
    /// <summary>
    /// Set once the first banner loads and never cleared, so showBanner counts an impression only
    /// after a load has been seen.
    /// </summary>
    private bool bannerAdLoaded = false;
    #region ironsource
    // Use this for initialization
    void OnEnable()
    {
        // Interstitial handlers are added on every enable but never removed, so disabling and
        // re-enabling the object adds a second set.
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

    }

    // Use this for initialization
    void Start()
    {
		// Client-side callbacks are turned on before init so rewarded grants arrive through the
		// callback in this class.
		IronSourceConfig.Instance.setClientSideCallbacks(true);

		IronSource.Agent.getAdvertiserId();

		IronSource.Agent.validateIntegration();

        // Banner and rewarded handlers are added in Start, which runs once, unlike the
        // interstitial handlers added in OnEnable.
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;

		// Every install reports this same fixed user id to the SDK.
		IronSource.Agent.setUserId("uniqueUserId");

		// Initialize the SDK with app key
		IronSource.Agent.init(AdConstants.ironSourceAppID, IronSourceAdUnits.REWARDED_VIDEO);
        // Each ad unit is initialised with its own call, all using the same app key.
        IronSource.Agent.init(AdConstants.ironSourceAppID, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.init(AdConstants.ironSourceAppID, IronSourceAdUnits.BANNER);

		// Rewarded handlers are attached after init, so an availability change fired during init
		// would not reach isRewardedVideoAvailable.
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
    }

	private void RewardedVideoAdOpenedEvent() { }
	private void RewardedVideoAdClosedEvent() { }

	private void RewardedVideoAvailabilityChangedEvent(bool available)
	{
        isRewardedVideoAvailable = available;
	}

	private void RewardedVideoAdStartedEvent() { }
	private void RewardedVideoAdEndedEvent() { }

	private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
        // Marks the reward as granted and clears the pending-rewarded flag before
        // AdController.GaveReward runs; the Unity Ads path sets the same pair.
        AdConstants.sawRewardedAd = true;
        AdConstants.isRewardedAd = false;
        Debug.Log("Iron source ad reward given");
        AnalyticsManager.Instance.adsServed("IS-REWARDED");
        // Throws if no object tagged "UI" or no AdController on it exists when the reward arrives.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();
	}

	private void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
	}
	/************* RewardedVideo API *************/
	public void LoadRewardedVideoAd()
	{
		
	}

    /// <summary>
    /// Does nothing when the SDK has no video ready; showAd is cleared only when a video is
    /// actually shown.
    /// </summary>
    public void ShowRewardedAd()
	{
		if (IronSource.Agent.isRewardedVideoAvailable())
		{
			IronSource.Agent.showRewardedVideo();
            AdConstants.showAd = false;

		}
	}

    private void RequestInterstital()
    {
        IronSource.Agent.loadInterstitial();
    }

	/************* Interstitial API *************/
	public void ShowInterstital()
	{
		// After a successful show, showAd is cleared and the impression is logged as "IS-STATIC".
		if (IronSource.Agent.isInterstitialReady()) {
            
			IronSource.Agent.showInterstitial();
            AnalyticsManager.Instance.adsServed("IS-STATIC");
            AdConstants.showAd = false;

		}
        // Runs whether or not an ad was shown, so a failed attempt still queues the next load.
        RequestInterstital();
    }

	// Invoked when the interstitial ad failed to load.
	void InterstitialAdLoadFailedEvent(IronSourceError error)
	{
	}

	//Invoked right after the Interstitial screen has been opened.
	void InterstitialAdShowSucceededEvent()
	{
		
	}

	// Invoked when the ad fails to show.
	void InterstitialAdShowFailedEvent(IronSourceError error)
	{
		
	}

	// Invoked when end user clicked on the interstitial ad
	void InterstitialAdClickedEvent(){}

	// Invoked when the interstitial ad closed and the user went back to the application screen.
	void InterstitialAdClosedEvent()
	{

	}

	// Invoked when the interstitial ad was loaded succesfully.
	void InterstitialAdReadyEvent(){
	}

	// Invoked when the Interstitial Ad Unit has opened, and user left the application screen.
	// This is the impression indication. 
	void InterstitialAdOpenedEvent()
	{

	}

	void OnApplicationPause(bool isPaused)
	{
		// The SDK must be told about pause and resume to keep its ad state in step with the app.
		IronSource.Agent.onApplicationPause(isPaused);
	}

	//##################### Ironsource Banner callbacks ######################//
	// Invoked when banner is loaded
	void BannerAdLoadedEvent()
	{
        bannerAdLoaded = true;
        // A freshly loaded banner is hidden at once; it becomes visible only through showBanner.
        hideBanner();
    }

	// Invoked when banner loading process has failed.
	void BannerAdLoadFailedEvent(IronSourceError error)
	{
    }

	// Invoked when end user clicks on the banner ad
	void BannerAdClickedEvent()
	{
	}

	// Notifies the presentation of a full screen content following user click
	void BannerAdScreenPresentedEvent()
	{
	}

	// Notifies the presented screen has been dismissed
	void BannerAdScreenDismissedEvent()
	{
	}

	// Invoked when the user leaves the app
	void BannerAdLeftApplicationEvent()
	{
	}

    public void loadBanner()
    {
        // The banner loads only when the match flag equals 1 and ads are enabled overall.
        if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shouldDisplayAds())
        {
            IronSource.Agent.loadBanner(IronSourceBannerSize.SMART, IronSourceBannerPosition.BOTTOM);
        }
    }

    public void showBanner()
    {
        if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shouldDisplayAds())
        {
            IronSource.Agent.displayBanner();
            // If no banner has loaded yet, display is still requested, but no impression is
            // logged.
            if (bannerAdLoaded)
            {
                AnalyticsManager.Instance.adsServed("IS-STATIC");
            }
        }
    }

    public void hideBanner()
    {
        IronSource.Agent.hideBanner();
    }
    #endregion
}
