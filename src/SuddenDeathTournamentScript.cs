/*
 * Runs the knockout ladder screen. On Start, it reads the knockout match number n from
 * UFEGameConstants, hides header stage icons, removes lock icons, fills names, ranks and statuses,
 * and picks a message. Next opens combo selection while n is below 8. Otherwise it registers a
 * confirm handler and shows an alert; confirming resets n to 0 and returns to the main menu
 * through UFEBridgeScript. OnDisable removes that handler.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class SuddenDeathTournamentScript : MonoBehaviour {

	public GameObject[] locks;
	public Text[] playerNames;
	public Text[] playerRank;
	public Text[] playerstatus;
	public Text message;
	public Text totalKOTeamsLabel;
	public Text[] numbers;
	public Font bloodyFonts;
	public GameObject[] Players;
	public GameObject nextBtn;
	// Use this for initialization
	void Start ()
	{	
			// Needs at least five entries in HeaderMenuListener.Share.stages.
			for (int i=0; i<5; i++) {
			HeaderMenuListener.Share.stages [i].SetActive (false);
		}
		UFEBridgeScript.instance.enemyIndex = UFEGameConstants.getKnockoutMatchNumber()+1;
		
		Debug.Log ("asd:"+UFEBridgeScript.instance.enemyIndex);
		
		totalKOTeamsLabel.text = ""+UFEGameConstants.getKnockoutMatchNumber();
		
		// Below 8, locks 0 through n are hidden, which also opens the match being played. From 8
		// up, only n locks are hidden. For example, n=3 hides locks 0–3, and n=8 hides locks 0–7.
		// locks must have enough entries for that range.
		if (UFEGameConstants.getKnockoutMatchNumber() < 8) {
			for (int i=0; i<=UFEGameConstants.getKnockoutMatchNumber(); i++) {
				locks [i].SetActive (false);
			}
		}
		else {
			for (int i=0; i<UFEGameConstants.getKnockoutMatchNumber(); i++) {
				locks [i].SetActive (false);
			}
		}
		
		// Rows are filled only while n does not exceed the number of player slots. Row i takes
		// character i+1 from UFE.config, so character entry 0 is never listed here.
		if (UFEGameConstants.getKnockoutMatchNumber() <= Players.Length) {
			Debug.Log (Players.Length);
			for (int i=0; i<=Players.Length-1; i++) {
				playerNames [i].text = UFE.config.characters [i+1].characterName;
				// Ranks count down. With 8 slots, row 0 shows 8 and the last row shows 1.
				playerRank [i].text = "" + (Players.Length - i);
				
			}
			
			for (int i=0; i<=Players.Length-1; i++) {
				if (UFEGameConstants.getKnockoutMatchNumber()>= 0) {
					// For example, with n=3, rows 0–2 read KO, row 3 reads PLAY and the rest read
					// locked.
					if (i < UFEGameConstants.getKnockoutMatchNumber()) {
						playerstatus [i].text = "KO";
					} else if (i == UFEGameConstants.getKnockoutMatchNumber()) {
						playerstatus [i].text = "PLAY";
					} else {
						playerstatus [i].text = "locked";
					}
				}
			}
			
		}
		
		// enemyIndex is the match number plus one, so 9 means all eight rivals beaten.
		if (UFEBridgeScript.instance.enemyIndex == 9)
			message.text = "Congratulations!!!\n You knocked out all rivals.";
		else if (UFEBridgeScript.instance.enemyIndex < 9)
			message.text = "Knockout all enemies.";
		else
			message.text = "You are knocked out !!!";
		
		UFEBridgeScript.instance.HeaderMenu.SetActive(true);
		if(GameObject.FindGameObjectWithTag ("GameController") !=null)
		{
			// The reference is kept in GameConstants.CFButtons before the object is deactivated,
			// because FindGameObjectWithTag does not return inactive objects and could not find it
			// again.
			GameConstants.CFButtons=GameObject.FindGameObjectWithTag ("GameController");
			GameConstants.CFButtons.SetActive(false);
		}
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Removes the handler that nextButtonClicked adds, so the static event stops calling into
		// this component once it is gone.
		AlertDialogManager.AlertDialogConfirmButtonClicked-=new  AlertDialogManager.OnClickEvent(AlertDialogConfirmButtonClicked);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void backButtonClicked()
	{
		UFEBridgeScript.state = UFEBridgeScript.MenuState.MAIN_MENU;
		Instantiate(Resources.Load ("Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}

	public void nextButtonClicked ()
	{
		Debug.Log ("////nextButtonClicked");
		
		if (UFEGameConstants.getKnockoutMatchNumber () < 8) {
			Debug.Log ("////nextButtonClicked1");
			Instantiate (Resources.Load ("Menus/ComboSelectionMenu"));
			Destroy (transform.root.gameObject);
			// This still runs after Destroy on the line above, because Unity destroys objects at
			// the end of the frame.
			UnityEngine.Analytics.Analytics.CustomEvent ("KnockOutLevelNumber",new Dictionary<string, object> { { "knockoutlevelnumber", UFEGameConstants.getKnockoutMatchNumber () } });
		} else {
			Debug.Log ("////nextButtonClicked2");
			AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
			AlertDialogManager.descriptionText = "you knockout all enemies, want to play again?";
			AlertDialogManager.enableCloseButton = true;
			AlertDialogManager.shouldShowCoinWidget = false;
			Instantiate (Resources.Load ("SubMenus/AlertDialog"));
		}
	}
	
	void AlertDialogConfirmButtonClicked ()
	{
		// The counter is reset before leaving, so the next visit to the ladder starts again from
		// the first match.
		UFEGameConstants.setKnockoutMatchNumber (0);
		restartSuddenDeathTournament ();
	}
	void restartSuddenDeathTournament(){
			UFEBridgeScript.instance.mainMenuCalled ();
			Destroy (transform.root.gameObject);
	}

	public void ButtonSound (AudioClip ButtonSound)
	{
		BackgroundMusicController.instance.playButtonSound (ButtonSound);
	}
}
