/*
 * Debug panel of buttons that drive the AdController on the object tagged UI. Most of them set
 * AdConstants.currentState and then call ShowAd with a numeric code, or call ChangeState; others
 * show or hide banners. It also sends level start and end analytics with a counter that rises
 * after each end. Every frame it mirrors LogDebugger.myLog into a text field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class TESTING : MonoBehaviour {

    public Text logs;
    int analyticsLevel = 1;


    public void nextScene()
    {
        // Moves by build order, so the scene list in build settings decides the target; backScene
        // below steps the other way.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void backScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    void OnEnable()
    {
        // Runs on each enable and needs an object tagged UI with an AdController in the scene,
        // since the result of the lookup is used without a check.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().LoadOtherBannerAd();
    }

    public void TapjoyVideoAd()
    {
        // The state is set first so that it is already in place when ShowAd runs with the given
        // code.
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(1);
     }
    public void TapjoyRewardedAd()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(10);
    }
    public void MoreGames()
    {
        AdConstants.currentState = AdConstants.States.OnMoreGames;
        // ChangeState takes no argument, so the new state reaches it only through the static
        // AdConstants.currentState.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
    }
	
    public void FacebookVideo()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        // Same state and code as the first video handler in this class.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(1);
    }
    public void FacebookInterstitial()
    {
        AdConstants.currentState = AdConstants.States.OnMainMenu;
        // Code 1 again, but under the main menu state.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(1);
    }
    public void FacebookRewardedAd()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        // Pairs the rewarded state with code 1, while the earlier rewarded handler pairs it with
        // 10.
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(1);
    }

    public void CrossPromotionAd()
    {
        AdConstants.currentState = AdConstants.States.OnMainMenu;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(50);
    }

    /// <summary>
    /// The banner buttons set no state and call the controller directly.
    /// </summary>
    public void FacebookBannerShow()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowOtherBannerAd();
    }
    public void FacebookBannerHide()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideOtherBannerAd();
    }
    public void AdmobBannerShow()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
    }
    public void AdmobBannerHide()
    {
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
    }
    public void UnityVideo()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(6);
    }
    public void UnityRewardedAd()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(9);
    }
    public void ChartboostRewardedAd()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(8);
    }
    public void ChartboostVideoAd()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(7);
    }

    public void ChartboostStatic()
    {
        AdConstants.currentState = AdConstants.States.OnBecomeActive;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(3);
    }
    /// <summary>
    /// State-only buttons: each sets currentState and then leaves it to ChangeState to act on.
    /// </summary>
    public void OnGameOverState()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
    }
    
    public void OnPauseState()
    {
        AdConstants.currentState = AdConstants.States.OnPause;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
    }
    
    public void OnRewardedState()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
    }
    
    public void AdmobStatic()
    {
        AdConstants.currentState = AdConstants.States.OnMainMenu;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(2);
    }
    
    public void AdmobVideo()
    {
        AdConstants.currentState = AdConstants.States.OnGameOver;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(5);
    }
    
    public void AdmobRewarded()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowAd(12);

    }
    public void sendLevelAnalyticsOnStart()
    {
        // analyticsLevel starts at 1 and rises only in sendLevelAnalyticsOnEnd, so the sequence
        // start, end, start reports levels 1, 1, 2.
        AnalyticsManager.Instance.LevelStatus(AnalyticsManager.levelState.LEVEL_STARTED, analyticsLevel);
    }
    public void sendLevelAnalyticsOnEnd()
    {
        AnalyticsManager.Instance.LevelStatus(AnalyticsManager.levelState.LEVEL_ENDED, analyticsLevel);
        // Incremented after the end event, so an end is reported with the same level as the start
        // before it.
        addLevel();
    }

    void addLevel()
    {
        analyticsLevel++;
    }
    public void inAppPurchaseForRemoveAds()
    {
    }
    void removeAds()
    {
        Debug.Log("remove Ads");
        AdConstants.disableAds();
    }
    public void OnMainMenuState()
    {
        GameObject obj =  GameObject.FindGameObjectWithTag("UI");
        // Unlike the other handlers, these two check for the object tagged UI first and do nothing
        // without it; the second lookup repeats the same search.
        if(obj!=null)
        {
            AdConstants.currentState = AdConstants.States.OnMainMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
        
    }
    public void HalfSummaryState()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("UI");
        if (obj != null)
        {
            AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }
    void Updater()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame, so new lines from LogDebugger appear without any event; logs
        // must be assigned in the inspector.
        logs.text = LogDebugger.myLog;
     }
}
