/*
 * Runs a six-second countdown when enabled, then moves to the next scene in build order unless the
 * privacy or rewarded-coins dialog is still due. The handlers of those dialogs set the static
 * flags here to signal that they were answered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    private int waitCalls ;

    

    public static bool CoinsRewardReceivedok = false;
    public static bool privacyok = false; 
    
  
       


    public GameObject uipanel;
   
    public bool countdownRunning;
    // Use this for initialization
    void OnEnable()
    {
      
        StartCoroutine(CountDown(6.0f));
    }
    IEnumerator CountDown(float time)
    {
        countdownRunning = true;
        StartCoroutine("CountDownAnimation", time);
        yield return new WaitForSeconds(time);
    }
    IEnumerator CountDownAnimation(float time)
    {
        float t = 0;
        // Counts scaled frame time, so while Time.timeScale is 0 this loop never finishes.
        while (t < time)
        {

            t += Time.deltaTime;
            yield return null;
        }
        // While the privacy dialog is due and unanswered, its answer changes scene instead.
        if (AdConstants.shoudDisplayPolicies() && privacyok == false)
            {
                yield break;
            }

        // CoinsRewardReceivedok becomes true once a dialog has finalized, and finalizing has
        // already loaded the next scene, so this skips a second load.
        if (!AdConstants.shoudDisplayRewardedCoinsDialog() && CoinsRewardReceivedok == false)
        {
            Invoke("SceneSwitch", .0f);
            Invoke("offpanel", .1f);
        }


        
    }

    void SceneSwitch()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    void offpanel()
    {
        uipanel.SetActive(false);
    }
    void wait()
    {

        if (waitCalls == 0)
        {
            if (GameObject.FindGameObjectWithTag("UI"))
            {
              
            }
            
            waitCalls++;
        }
    }



}
