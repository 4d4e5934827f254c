/*
 * Shows the result screen after a battle and records its outcome. Start hides the leftover battle
 * HUD and controller, then branches on UFE.gameMode and the UFEBridgeScript outcome. Each branch
 * updates stored progress such as unlocked levels, knockout match number, belts and coins, and
 * sets the buttons and texts. A map or rank win starts StarShow, which three seconds later shows
 * the stars, coin icons and coin reward for the fight's bar value. Awake resets the dialogue,
 * stars and coin icons before Start, so later code only turns on what applies. Every Start also
 * schedules the rating prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DefaultVersusModeAfterBattleScreen : VersusModeAfterBattleScreen
{
	public  AudioClip	onLoadSound;			// Sound to play when this screen loads
	public  AudioClip	music;					// Music to play when this screen loads
	public  AudioClip	selectSound;			// Sound to play when a option is selected
	public  AudioClip	cancelSound;			// Sound to play when a option is canceled
	public 	AudioClip	moveCursorSound;		// Sound to play when the player navigates between the options which supports keyboard control
	public float delayBeforePlayingMusic = 0.1f; // Timer before the music starts playing after this screen loads
	/// <summary>
	/// Set only in Start's map-mode win branch: 3 normally, or Random.Range(1, 3) when the current
	/// round is 3, which yields 1 or 2 because the integer upper bound is exclusive.
	/// </summary>
	int stars;

	public Slider SliderBar;
	public Text instruction;
	public Text coinLabel;
	public Text Congrats;
	public GameObject replayButton;
	public GameObject MainButtons;
	// Prevents previous sound effects from keep playing when this screen is loaded
	public bool stopPreviousSoundEffectsOnLoad; 
	public GameObject nextBattleButton;
	public GameObject repeatBattleButton;
	public GameObject mainMenuButton; 
	public GameObject WatchWonDialogue;
	public GameObject star1,star2,star3;
	public GameObject StarEffects;
	/// <summary>
	/// Coin reward picked by StarShow from the star tier (30, 70 or 100), credited to the stored
	/// coins and shown on coinLabel; if no tier matches, the previous value is credited.
	/// </summary>
	public int randomCoins;
	/// <summary>
	/// Index 0, 1 and 2 are the coin icons for the one-, two- and three-star tiers; Awake and
	/// StarShow index up to 2, so at least three entries are required.
	/// </summary>
	public GameObject []CoinsImage;
	/// <summary>
	/// Indexed by getCurrentPlayer() - 27, one below the belt slot, and recoloured from
	/// GameConstants.BeltColor when a belt is earned.
	/// </summary>
	public Material[] BeltMaterial;
	public override void DoFixedUpdate ()
	{
		// The base update runs first, then navigation, whose cancel action is GoToMainMenu.
		base.DoFixedUpdate ();

		// Excutes the default navigation system that detects inputs that triggers the highlight function, 
		// controls the cursor movement and detects whether a option was selected
		this.DefaultNavigationSystem (this.moveCursorSound, this.selectSound, this.cancelSound, GoToMainMenu);
	}

	void Awake()
	{
		// The replay button is only visible when the video-support flag in GameConstants is set.
		if (GameConstants.isEveryPlayVideoSupported) {
			replayButton.SetActive (true);
		} else {
			replayButton.SetActive (false);
		}
		MainButtons.SetActive (true);
		WatchWonDialogue.SetActive (false);
		star1.SetActive (false);
		star2.SetActive (false);
		star3.SetActive (false);
		// Hides the three tier icons; fewer than three CoinsImage entries throws
		// IndexOutOfRangeException here.
		for (int i = 0; i < 3; i++) {
			CoinsImage [i].SetActive (false);
		}



	}

	public IEnumerator INITSliders()
	{
		yield return new WaitForSeconds (0f);
		// Steps the slider up by 0.01 per short wait; the 1.01 bound leaves room for rounding in
		// the repeated float additions, and once the value reaches 1 the main buttons appear and
		// the slider hides.
		for (float i = 0; i <= 1.01f; i += .01f) {
			SliderBar.value = i;

			yield return new WaitForSeconds (0.005f);
			if (SliderBar.value >= 1) {
				MainButtons.SetActive (true);
				SliderBar.gameObject.SetActive (false);
			}
		}


	
	}
	void Start ()
	{

		UFE.DisableCanvasScaler ();
		UFEBridgeScript.instance.HeaderMenu.SetActive (true);

		// FindGameObjectWithTag only returns active objects, so each tagged battle object is
		// hidden only if still active.
		if (GameObject.FindGameObjectWithTag ("HUD") != null) {

			
			GameObject.FindGameObjectWithTag ("HUD").SetActive (false);
		}
		if (GameObject.FindGameObjectWithTag ("GameController") != null) {

            GameObject.FindGameObjectWithTag("GameController").SetActive(false);
		}
		if (UFE.gameMode == GameMode.KnockoutMode) {
			// Any Category other than "me" is the loss: the match counter resets to 0, the end
			// summary opens, and only the main menu button stays, moved 159 units right in world
			// space.
			if (UFEBridgeScript.instance.Category != "me") {
				instruction.text = "you are knocked out !!! better luck next time";
			
				KnockoutSummaryManager.descriptionText = "KNOCKED OUT !!!";
				coinLabel.text = "0";
				Instantiate (Resources.Load ("SubMenus/KnockoutEndSummary"));
				nextBattleButton.SetActive (false);
				repeatBattleButton.SetActive (false);
				mainMenuButton.SetActive (true);
				mainMenuButton.SetActive (true);
				mainMenuButton.transform.position= new Vector2(mainMenuButton.transform.position.x+159,mainMenuButton.transform.position.y);
				UFEGameConstants.setKnockoutMatchNumber (0);
			} else if (UFEBridgeScript.instance.enemyIndex != 8) {
				instruction.text = "Great !!! you kick out " + UFEBridgeScript.instance.looserName;
				GameConstants.updateCoins (GameConstants.getCoins () + 20);
				coinLabel.text = string.Empty + 20;
				UFEGameConstants.setKnockoutMatchNumber (UFEGameConstants.getKnockoutMatchNumber () + 1);
				nextBattleButton.SetActive (true);
				mainMenuButton.SetActive (false);
			} else {
				// Beating enemyIndex 8 ends the run with the winner summary; this branch credits
				// no coins and hides the next battle button.
				instruction.text = "Congratulations, you knocked out all your enemies !!!";
				KnockoutSummaryManager.descriptionText = "WINNER !!!";
				Instantiate (Resources.Load ("SubMenus/KnockoutEndSummary"));
				UFEGameConstants.setKnockoutMatchNumber (UFEGameConstants.getKnockoutMatchNumber () + 1);
				nextBattleButton.SetActive (false);
			}
		} else if (UFE.gameMode == GameMode.MapMode) {
			// In map mode the next battle button is shown for both wins and losses.
			nextBattleButton.SetActive (true);
           GameConstants.MaximumLevelPlayed= GameConstants.getMaximumLevelPlayed();
            GameConstants.initialMaximumLevelPlayed = GameConstants.getinitialMaximumLevelPlayed();

            // Levels above 20 are reported to analytics as HIGH_LEVEL_ENDED, the rest as
            // LEVEL_ENDED.
            if (LevelsMenuListener.Share.CurrentbuttonClicked > 20)
            {
                GenericSingletonClass<AnalyticsManager>.Instance.LevelStatus(AnalyticsManager.levelState.HIGH_LEVEL_ENDED, LevelsMenuListener.Share.CurrentbuttonClicked);
            }
            else
            {
                GenericSingletonClass<AnalyticsManager>.Instance.LevelStatus(AnalyticsManager.levelState.LEVEL_ENDED, LevelsMenuListener.Share.CurrentbuttonClicked);
            }
            if (UFEBridgeScript.instance.Category == "me") {
			
				Debug.Log (LevelsMenuListener.Share.CurrentbuttonClicked);
				Debug.Log (GameConstants.getUnlockedItems ());
				// Progress advances only when the cleared level equals the unlocked count: with 5
				// unlocked, clearing level 5 unlocks 6, while clearing level 3 changes nothing.
				if (LevelsMenuListener.Share.CurrentbuttonClicked == GameConstants.getUnlockedItems ()) {
					GameConstants.setUnlockedItems (GameConstants.getUnlockedItems () + 1);
					// Levels 4, 8, …, 28 and level 30 award a belt: the slot is currentPlayer -
					// 26, so player 27 raises belt slot 1 and recolours BeltMaterial[0] to the new
					// level's colour.
					if (LevelsMenuListener.Share.CurrentbuttonClicked % 4 == 0 && LevelsMenuListener.Share.CurrentbuttonClicked != 1) {
						GameConstants.setBelt (GameConstants.getCurrentPlayer () - 26, GameConstants.getBelt (GameConstants.getCurrentPlayer () - 26) + 1);
						BeltMaterial [GameConstants.getCurrentPlayer () - 26 - 1].color = GameConstants.BeltColor [GameConstants.getBelt (GameConstants.getCurrentPlayer () - 26)];
						Instantiate (Resources.Load ("SubMenus/BeltWin"));
					} else if (LevelsMenuListener.Share.CurrentbuttonClicked == 30) {
						Debug.Log ("LAST LEVEL");
						GameConstants.setBelt (GameConstants.getCurrentPlayer () - 26, GameConstants.getBelt (GameConstants.getCurrentPlayer () - 26) + 1);
						BeltMaterial [GameConstants.getCurrentPlayer () - 26 - 1].color = GameConstants.BeltColor [GameConstants.getBelt (GameConstants.getCurrentPlayer () - 26)];
						Instantiate (Resources.Load ("SubMenus/BeltWin"));
					}

				}
				if (UFE.config.currentRound == 3) {
					stars = Random.Range (1, 3);
				} else {
					stars = 3;
				}
				instruction.text = "Level - " + GameConstants.MapLevelNo + " cleared";
				mainMenuButton.SetActive (false);
				WatchWonDialogue.SetActive (true);
	
				// StarShow runs after the three-second wait and needs WatchWonDialogue to be
				// active already, which the line above ensures.
				StartCoroutine ("StarShow", 0);
			} else {
				instruction.text = "Level-" + GameConstants.MapLevelNo + " failed";
				Debug.Log ("level is failedddddddddddddd.....");
				// A map loss bumps the tutorial loss counter and reports the death with the level
				// and the player slot (currentPlayer - 26).
				GameConstants.LostMatchTutorial++;
				mainMenuButton.SetActive (true);
               
                GenericSingletonClass<AnalyticsManager>.Instance.characterDeath(GameConstants.MapLevelNo, GameConstants.getCurrentPlayer()-26);
                coinLabel.text = "0";
			}
		} else if (UFE.gameMode == GameMode.RankMode) {
			Debug.Log (GameConstants.RankMapLevelNo+"....Rank Mode............... "+GameConstants.getUnlockedRankLevel());
			if (UFEBridgeScript.instance.Category == "me") {
               
				// As in map mode, the next rank level unlocks only when the highest unlocked one
				// is cleared.
				if (GameConstants.RankMapLevelNo == GameConstants.getUnlockedRankLevel ()) {
					GameConstants.setUnlockedRankLevel (GameConstants.getUnlockedRankLevel () + 1);
				}
				instruction.text = "Level - " + GameConstants.RankMapLevelNo + " cleared";
				mainMenuButton.SetActive (false);
				WatchWonDialogue.SetActive (true);
				StartCoroutine ("StarShow", 0);

			} else {
				instruction.text = "Level-" + GameConstants.RankMapLevelNo + " failed";
				Debug.Log ("level is failedddddddddddddd.....");
				mainMenuButton.SetActive (true);
				GenericSingletonClass<AnalyticsManager>.Instance.characterDeath(GameConstants.RankMapLevelNo, GameConstants.getCurrentPlayer() - 26);
                coinLabel.text = "0";
            }
		} else {
			nextBattleButton.SetActive (false);
			repeatBattleButton.SetActive (true);
			Debug.Log ("button is falseeeeeeee.....");
			// Outside the three modes only the repeat button stays; the text depends on whether
			// the winner's name matches the temporary player name.
			if (UFEBridgeScript.instance.winnerName == GameConstants.getTempPlayerName()) {
				instruction.text = "Weldone" + UFEBridgeScript.instance.looserName;
			} else {
				instruction.text = "Better luck next time";
			}
		}

        // Runs after every branch, so the rating check happens for wins and losses alike.
        StartCoroutine("Show5starMenu", 0);

	}

    public IEnumerator Show5starMenu()
    {
        Debug.Log("GameConstants.RankMapLevelNo   " + GameConstants.RankMapLevelNo);
        yield return new WaitForSeconds(5);
        // The rating dialog appears five seconds later only if the user has not rated and this
        // battle was won (Category "me").
        if (!ControllerScript.hasUserRatedApp () && UFEBridgeScript.instance.Category == "me")
        {
            Instantiate(Resources.Load("SubMenus/5StarRatingDialog"));
        }
    }
        /// <summary>
        /// Waits three seconds, then sets stars, coin icon and reward by tier. In map mode, levels
        /// 1 and 2 always give three stars and 100 coins; later levels use
        /// DefaultBattleGUI.Share.bar (1 gives 30, 2 gives 70, 3 gives 100). Stars are saved under
        /// "Stars" keyed by the clicked level button.
        /// </summary>
        public IEnumerator StarShow()
    {
       
        
        yield return new WaitForSeconds (3);
		if (UFE.gameMode == GameMode.MapMode) {
			if (GameConstants.MapLevelNo == 1) {
				star1.SetActive (true);
				star2.SetActive (true);
				star3.SetActive (true);
				CoinsImage [2].SetActive (true);
				randomCoins = 100;
				GameConstants.SetStarsCount ("Stars", LevelsMenuListener.Share.CurrentbuttonClicked, 3);
			} else if (GameConstants.MapLevelNo == 2) {
				star1.SetActive (true);
				star2.SetActive (true);
				star3.SetActive (true);
				CoinsImage [2].SetActive (true);
				randomCoins = 100;
				GameConstants.SetStarsCount ("Stars", LevelsMenuListener.Share.CurrentbuttonClicked, 3);
			} else {

				if (DefaultBattleGUI.Share.bar == 1) {
					star1.SetActive (true);
					CoinsImage [0].SetActive (true);
					randomCoins = 30;
					GameConstants.SetStarsCount ("Stars", LevelsMenuListener.Share.CurrentbuttonClicked, 1);
				}
				if (DefaultBattleGUI.Share.bar == 2) {
					star1.SetActive (true);
					star2.SetActive (true);
					CoinsImage [1].SetActive (true);
					randomCoins = 70;
					GameConstants.SetStarsCount ("Stars", LevelsMenuListener.Share.CurrentbuttonClicked, 2);
				}
				if (DefaultBattleGUI.Share.bar == 3) {
					star1.SetActive (true);
					star2.SetActive (true);
					star3.SetActive (true);
					CoinsImage [2].SetActive (true);
					randomCoins = 100;
					GameConstants.SetStarsCount ("Stars", LevelsMenuListener.Share.CurrentbuttonClicked, 3);
				}

			}
			Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());

			// getUnlockedItems was already raised in Start before this wait, so these counts (8,
			// 15, 22, 29, 31) are checked against the post-win value.
			if (GameConstants.getUnlockedItems () == 8) {
				Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());
				Congrats.text = "Congratulations! You have completed the North America.";
			} else if (GameConstants.getUnlockedItems () == 15) {
				Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());
				Congrats.text = "Congratulations! You have completed the Europe.";
			} else if (GameConstants.getUnlockedItems () == 22) {
				Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());
				Congrats.text = "Congratulations! You have completed the Asia.";
			} else if (GameConstants.getUnlockedItems () == 29) {
				Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());
				Congrats.text = "Congratulations! You have completed the Australia.";
			} else if (GameConstants.getUnlockedItems () == 31) {
				Debug.Log ("level unlocked is " + GameConstants.getUnlockedItems ());
				Congrats.text = "Congratulations! You have completed the All Continents.";
			} else {
				Congrats.text = "Cash earned";
			}
			GameConstants.updateCoins (GameConstants.getCoins () + randomCoins);
			coinLabel.text = string.Empty + randomCoins;
		}
		// rank mode stars shown here
		if (UFE.gameMode == GameMode.RankMode) {
			// Rank stars are saved under "RankStars" keyed by RankMapLevelNo; a bar outside 1–3
			// shows no star but still credits whatever randomCoins already holds.
			if (DefaultBattleGUI.Share.bar == 1) {
				star1.SetActive (true);
				CoinsImage [0].SetActive (true);
				randomCoins = 30;
				GameConstants.SetStarsCount ("RankStars", GameConstants.RankMapLevelNo, 1);
			} else if (DefaultBattleGUI.Share.bar == 2) {
				star1.SetActive (true);
				star2.SetActive (true);
				CoinsImage [1].SetActive (true);
				randomCoins = 70;
				GameConstants.SetStarsCount ("RankStars", GameConstants.RankMapLevelNo, 2);
			} else if (DefaultBattleGUI.Share.bar == 3) {
				star1.SetActive (true);
				star2.SetActive (true);
				star3.SetActive (true);
				CoinsImage [2].SetActive (true);
				randomCoins = 100;
				GameConstants.SetStarsCount ("RankStars", GameConstants.RankMapLevelNo, 3);
			}
			GameConstants.updateCoins (GameConstants.getCoins () + randomCoins);
			coinLabel.text = string.Empty + randomCoins;
		}
	}

	/// <summary>
	/// Called when this screen loads
	/// </summary>
	public override void OnShow ()
	{
		base.OnShow ();

		// Plays the music set for this screen, if any
		if (this.music != null) {
			// Music and the load sound both use delayBeforePlayingMusic, so they start together
			// after the same delay.
			UFE.DelayLocalAction (()=>{
				UFE.PlayMusic(this.music);
			}, this.delayBeforePlayingMusic);
		}

		// Stops previous sound effects, if enabled
		if (this.stopPreviousSoundEffectsOnLoad) {
			// StopSounds runs at once, before the delayed actions fire, so the new music and load
			// sound are not cut off.
			UFE.StopSounds();		
		}

		// Plays the sound this screen loads, if any
		if (this.onLoadSound != null) {
			UFE.DelayLocalAction (()=>{
				UFE.PlaySound(this.onLoadSound);
			}, this.delayBeforePlayingMusic);
		}

	}
	public void WatchVideoAdsClicked(){
		GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch (AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);
		Debug.Log ("Watch Video Ad");
		GameObject UI= GameObject.FindGameObjectWithTag ("UI");
		if (UI != null) {

			// The state must be set before ChangeState so the ad controller acts on the rewarded
			// state; without a UI-tagged object nothing happens.
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController>().ChangeState();
		
		}

	}
	public void viewLastRecording(){
	}
	public void OnCollectButtonClicked(){
		// Coins were already credited by StarShow, so the header is refreshed now, while the won
		// dialogue hides three seconds later.
		StartCoroutine ("waitForSometime", 0);
		if (GameObject.FindGameObjectWithTag ("Header") != null) {
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		}
	}
	IEnumerator waitForSometime(){
		yield return new WaitForSeconds (3);
		WatchWonDialogue.SetActive (false);
	}

	public void ButtonSound(AudioClip ButtonSound){
		// Sends the clip to the shared background music controller instead of playing it here.
		BackgroundMusicController.instance.playButtonSound (ButtonSound);
	}
	public void RateUsButtonClicked()
	{
		GenericSingletonClass<AnalyticsManager>.Instance.rateus ();
		// Opens the store page built from AdConstants.packageName after logging the rate-us event.
		Application.OpenURL ("https://play.google.com/store/apps/details?id="+AdConstants.packageName);

	}
}
