/*
 * Drives the privacy-policy dialog, which hides itself on wake when policies need not be shown.
 * The yes and no buttons record consent in static fields. They then show the rewarded-coins dialog
 * if the parent data asks for it, or else save consent to PlayerPrefs and load the next scene.
 * Both buttons also set LoadingScreen.privacyok, hide the dialog and report the choice to
 * analytics. The policy button opens one of three documents, chosen by flags on the root's
 * AdloadPlistJsonData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class PrivacyPolicyManager : MonoBehaviour {

    public GameObject loadingScreen;
    /// <summary>
    /// Static so that LanguagePanelManager can read both values when it saves. The shown code sets
    /// userConsent to 1 only in the yes button.
    /// </summary>
    public static int userConsent = 0;
    public static int PrivacyPolicy = 0;

    void Awake()
    {
        if(!AdConstants.shoudDisplayPolicies())
        {
            this.gameObject.SetActive(false);
        }
    }

    void disablePolicies()
    { 
        PrivacyPolicy = 0;
    }
    public AdloadPlistJsonData adplistData;
    public GameObject rewardedCoinsDialog;

    string FinalPunchUrl = "https://docs.example/privacy-policy-1";
    string FightingArenaUrl = "https://docs.example/privacy-policy-2";
    string ZalbeVelUrl = "https://docs.example/privacy-policy-3";

    // Use this for initialization
    void OnEnable()
    {
        adplistData = transform.parent.GetComponent<AdloadPlistJsonData>();
    } 

    public void okButtonClicked()
    {
        userConsent = 1;
        if (adplistData.showrewardedCoinsDialog)
        {
            adplistData.rewardedCoinsDialog.SetActive(true);
        }
        else
        {
            // LoadScene takes effect at the end of the frame, so the lines below still run after
            // this call.
            onClickLoadingStatusFinalize();
        }
        
        LoadingScreen.privacyok = true;
        AnalyticsManager.Instance.PrivacyPolicyConsentYes();
        
        this.gameObject.SetActive(false);
        // Reset only after any save made above, so the stored value is the one PrivacyPolicy held
        // before the click.
        disablePolicies();
        string strEventName = "OkButtonClickedPrivacyPolicy";
        var parameters = new Dictionary<string, object>()
        {
           { "okButtonClickedprivacypolicy", 2}
        };
        Analytics.CustomEvent(strEventName, parameters);
    }
    void waitoff()
    {
        loadingScreen.SetActive(false);
    }
    public void onClickLoadingStatusFinalize()
    {
        LoadingScreen.CoinsRewardReceivedok = true;
        PlayerPrefs.SetInt("userConsent", userConsent);
        PlayerPrefs.SetInt("Privacy_Policy", PrivacyPolicy);
        PlayerPrefs.SetInt("Rewarded_CoinsDialog", 0);
        PlayerPrefs.Save();
        Invoke("waitoff", 1.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void noButtonClicked()
    {
        

        if (adplistData.showrewardedCoinsDialog)
        {
            adplistData.rewardedCoinsDialog.SetActive(true);
        }
        else
        {
            onClickLoadingStatusFinalize();
        }
        LoadingScreen.privacyok = true;
        AnalyticsManager.Instance.PrivacyPolicyConsentNo();
        
        this.gameObject.SetActive(false);
        disablePolicies();
    }

    public void privacyButtonClicked()
    {

        AnalyticsManager.Instance.PrivacyPolicyDocumentReading();


        // Read from the root object here, unlike adplistData, which comes from the parent.
        if (transform.root.GetComponent<AdloadPlistJsonData>().FinalPunchPP == true)
        {
            Application.OpenURL(FinalPunchUrl);
        }
        else if (transform.root.GetComponent<AdloadPlistJsonData>().FightingArenaPP == true)
        {
            Application.OpenURL(FightingArenaUrl);
        }
        else
        {
            Application.OpenURL(ZalbeVelUrl);

        }
    }

}
