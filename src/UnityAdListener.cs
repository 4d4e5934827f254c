/*
 * Wraps Unity Ads. Start initializes the service when it is supported and not yet initialized. The
 * two show methods play the video or rewarded placement from AdConstants only if it is ready; each
 * then clears AdConstants.showAd and records the serve in analytics. For the rewarded placement,
 * HandleShowResult grants the reward through the AdController on the object tagged UI, only when
 * the ad finished and AdConstants.isRewardedAd is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class UnityAdListener : MonoBehaviour
{

    bool testMode = false;


    // Use this for initialization
    void Start()
    {
        // Initialize the Ads service:
        if (Advertisement.isSupported && !Advertisement.isInitialized) {
            // testMode is fixed at false, so real ads are requested.
            Advertisement.Initialize(AdConstants.unityAppID, testMode);
		}
    }

    void OnGUIss()
    {
        Rect buttonRect = new Rect(10, 10, 150, 50);
        string buttonText = Advertisement.IsReady() ? "Show Ad" : "Waiting...";
        if (GUI.Button(buttonRect, buttonText))
        {
            ShowVideoAd();
        }
    }

    public void ShowVideoAd()
    {
        if (Advertisement.IsReady(AdConstants.unityVideoID))
        {
            Advertisement.Show(AdConstants.unityVideoID);
            AdConstants.showAd = false;
            AnalyticsManager.Instance.adsServed("UNITY-VIDEO");
        }
        else
        {
            Debug.LogWarning("Unable to show ad. The ad placement zone {0} is not ready.");
        }
    }

    /////############ unity rewarded video ##################//

    /// <summary>
    /// THIS IS UNITY ADS
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (Advertisement.IsReady(AdConstants.unityRewardedVideoID))
        {
            // Only the rewarded show gets a result callback; the outcome of the plain video is not
            // tracked.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(AdConstants.unityRewardedVideoID, options);
            // showAd is cleared as soon as the show is requested, before any result arrives.
            AdConstants.showAd = false;
            AnalyticsManager.Instance.adsServed("UNITY-REWARDED");
        }
        else
        {
            Debug.LogWarning("unity Unable to show ad. The ad placement zone {0} is not ready.");
        }
    }

    private static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // The flag is cleared after granting, so a later Finished result grants nothing
                // unless the flag is set again.
                if (AdConstants.isRewardedAd == true)
                {
                    AdConstants.sawRewardedAd = true;
                    AdConstants.isRewardedAd = false;
                    GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().GaveReward();
                }
                break;
            // Skipped and Failed grant nothing and leave isRewardedAd set.
            case ShowResult.Skipped:
                Debug.LogWarning("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("unity failed");
                Debug.LogWarning("The ad was failed to load.");
                break;
        }
    }

}
