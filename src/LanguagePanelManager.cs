/*
 * Handles the done button of a language panel. It opens the next pending dialog held by the
 * parent's AdloadPlistJsonData, privacy first and then rewarded coins. If neither is due, it saves
 * the consent values to PlayerPrefs and loads the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LanguagePanelManager : MonoBehaviour {

    public AdloadPlistJsonData adplistData;
    public GameObject loadingScreen;

    // Use this for initialization
    void OnEnable()
    {
        // Fetched again on every enable, so the panel must sit under a parent that carries
        // AdloadPlistJsonData.
        adplistData = transform.parent.GetComponent<AdloadPlistJsonData>();
    } 

    public void onClickDone()
    {
        if (adplistData.showprivacypolicyDialog)
        {
            adplistData.privacypolicyDialog.SetActive(true);
        }

        else if (adplistData.showrewardedCoinsDialog)
        {
            adplistData.rewardedCoinsDialog.SetActive(true);
        }
        else
        {
            onClickLoadingStatusFinalize();
        }
        // The panel hides itself in every branch, after whichever dialog was chosen has been
        // shown.
        this.gameObject.SetActive(false);
    }
    void waitoff()
    {
        loadingScreen.SetActive(false);
    }

    public void onClickLoadingStatusFinalize()
    {
        LoadingScreen.CoinsRewardReceivedok = true;
        PlayerPrefs.SetInt("userConsent", PrivacyPolicyManager.userConsent);
        PlayerPrefs.SetInt("Privacy_Policy", PrivacyPolicyManager.PrivacyPolicy);
        PlayerPrefs.SetInt("Rewarded_CoinsDialog", 0);
        PlayerPrefs.Save();
        Invoke("waitoff", 1.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

}
