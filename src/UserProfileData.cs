/*
 * Runs the fighter selection screen. A 3D preview of one of twelve fighters spins in place, the
 * left and right buttons cycle through them with wraparound, and a locked fighter swaps the OK
 * button for a buy button with its price. Fighter n maps to prefab "Players/n", lock icon
 * locks[n-1], price GameConstants.itemPrice[n-1] and unlock key "Player"+(n+26). Coins, an ad
 * reward or the all-characters purchase mark fighters unlocked through GameConstants. OK stores
 * the choice and opens the next menu according to UFE.gameMode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UserProfileData : MonoBehaviour
{
	public Text nameLabel;
	public Text ageLabel;
	public Text status;
	public Text itemCost;
	public GameObject okButton;
	public GameObject buyButton;
	public GameObject PlayerPostion;
	public GameObject Player;
	public GameObject DummyButtonColor;
	public GameObject PlayerCustomizationMenu;
	public GameObject UnLockAllCharacterButton;
	private String itemName;
	/// <summary>
	/// Stays 0 until an arrow is clicked. okBtnClicked saves a fighter only when this is not 0, so
	/// pressing OK without browsing keeps the stored fighter.
	/// </summary>
	public int buttonNumber;
	public Material bg;
	public Material ground;
	public enum customPlayerMenuState{NONE=0, SKIN_MENU = 1, SHIRT_MENU = 2, BAND_MENU = 3, TROUSER_MENU = 4, BELT_MENU = 5, HAIR_MENU = 6}
	public Image TutorialImage;
	public Image PlayerImage;
	public Image PointArrow;
	public GameObject[] locks;
	string playerName;
	int age;
	public GameObject Canvas;
	public GameObject NewUnlockScreen;
	public GameObject SelectPlayerButtons;
	public int currentPlayer;
	/// <summary>
	/// One value from this enum is shared by all instances through the static field. It is not set
	/// in this class.
	/// </summary>
	public static customPlayerMenuState  customMenuState;
	public GameObject closeBtn;
	string[] arrayOfTeamLogo;
	int indexOfTeam1 = 1;


	Transform mainCamera;
	Vector3 camInit;
	Vector3 camFace;
	Vector3 camShirt;
	Vector3 camLegs;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static UserProfileData Share;
	void Awake()
	{
		Share = this;
	}

	void Start ()
	{
		NewUnlockScreen.SetActive (false);
		SelectPlayerButtons.SetActive (true);
		if (!AdConstants.UnlockAllCharacter ()) {
			UnLockAllCharacterButton.SetActive (false);
		}
	
		// FirstPlay values 2 or 3 move the preview image and OK button out of the tutorial overlay
		// onto the canvas and hide the overlay. Value 1, checked below, moves them into the
		// overlay and shows it.
		if (PlayerPrefs.GetInt ("FirstPlay") == 2 || PlayerPrefs.GetInt ("FirstPlay") == 3) {
		
			PlayerImage.transform.SetParent (Canvas.transform);
			okButton.transform.SetParent (Canvas.transform);
			PointArrow.enabled = false;
			TutorialImage.enabled = false;
		}

		HeaderMenuListener.Share.ChangeAvatar ();
	
		if (PlayerPrefs.GetInt ("FirstPlay") == 1) {
			TutorialImage.enabled = true;
			PointArrow.enabled = true;
			PlayerImage.transform.SetParent (TutorialImage.transform);
			okButton.transform.SetParent (TutorialImage.transform);
		}

		// Needs an active object tagged MainCamera in the scene.
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
	
	
		camInit = mainCamera.position;
		camFace = new Vector3(-1.5f, 8, -15);
		camShirt = new Vector3(-1.5f, 7, -15);
		camLegs = new Vector3(-1.5f, 4, -15);

		nameLabel.text = GameConstants.getPlayerName ();
		status.text = string.Empty;
		buyButton.SetActive (false);
		okButton.SetActive (true);
		GameConstants.unlockLimitedItems ();

		// Lock i pairs with key "Player"+(i+27). For example, i=0 checks Player27, which is
		// fighter 1.
		for (int i=0; i<locks.Length; i++)
			if (GameConstants.isItemUnlocked ("Player" + (i + 27))) {
				locks [i].gameObject.SetActive (false);
			}
		
		// The stored fighter carries a +26 offset. For example, stored 30 gives fighter 4, prefab
		// "Players/4" and lock index 3.
		currentPlayer = GameConstants.getCurrentPlayer() - 26;
		int requiredIndex=GameConstants.getCurrentPlayer() - 26;
		Player = Instantiate(Resources.Load("Players/"+(requiredIndex))) as GameObject;
		Player.transform.parent = PlayerPostion.transform;
		Player.transform.localPosition = new Vector3 (0,0,0);
		Player.transform.localScale = new Vector3 (2800f,2800f, 2800f);
		
		Animator anim = Player.GetComponent<Animator> ();
		anim.runtimeAnimatorController = Resources.Load ("Players/Karatte") as RuntimeAnimatorController;
		// Blend takes the 0-based fighter index.
		anim.SetFloat ("Blend", requiredIndex-1);
		anim.Play ("PlayAction");
		
		Player.transform.localRotation = Quaternion.Euler (0, 140, 0);
		// Turns on the Animator of the current fighter's lock grandparent and keeps that object in
		// DummyButtonColor. This needs a stored fighter of at least 1, because index
		// requiredIndex-1 must be valid.
		locks[requiredIndex-1].transform.parent.parent.GetComponent<Animator>().enabled = true;
		DummyButtonColor=locks[requiredIndex-1].transform.parent.parent.gameObject;
	}

	public int RotatePlayer=5;

	void Update()
	{
		// Adds one degree per frame, so the spin speed depends on frame rate. Quaternion.Euler
		// accepts any angle, so the value never needs wrapping to 360.
		RotatePlayer = RotatePlayer + 1;
		Player.transform.localRotation = Quaternion.Euler (0, RotatePlayer, 0);
	}

	public void backButtonClicked()
	{
		Instantiate(Resources.Load ("Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	public void okBtnClicked ()
	{
		playerName = nameLabel.text;
	
		// An empty label leaves the saved playerName as it was.
		if (nameLabel.text != string.Empty) {
			PlayerPrefs.SetString ("playerName", playerName);
		} else {
		
		}
		
		PlayerPrefs.SetString ("tempPlayerName", GameConstants.getPlayerName ());
	
		PlayerPrefs.Save ();
		// prevCoins is set to the current balance before the header refreshes its coin display.
		HeaderMenuListener.Share.prevCoins = GameConstants.getCoins ();
	
		if (GameObject.FindGameObjectWithTag ("Header") != null) {
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		}
		
		// The OK button is shown only for unlocked fighters, so through the UI this saves only
		// owned fighters, stored as buttonNumber+26. Both branches then navigate the same way.
		if ( buttonNumber != 0) { 
			Debug.Log("///////////////////// "+ buttonNumber);
			GameConstants.saveCurrentPlayer (buttonNumber+26);
			HeaderMenuListener.Share.ChangeAvatar();
		
			if (UFE.gameMode == GameMode.WorldMapMode) {
				UFEBridgeScript.state = UFEBridgeScript.MenuState.WORLDMAP_MENU;
				GameConstants.mode = GameConstants.GameMode.WORLDMAP;
				UFE.gameMode = GameMode.WorldMapMode;
				// Player 1 is set to human and player 2 to CPU before the world map opens.
				UFE.SetCPU(1, false); UFE.SetCPU(2, true);
				Instantiate (Resources.Load ("Menus/WorldMapMenu"));
				Destroy (transform.root.gameObject); 
			} else if (UFE.gameMode == GameMode.ModesMenu) {
				Instantiate (Resources.Load ("Menus/GameModesMenu"));
				Destroy (transform.root.gameObject);
			} else {
				// Any other mode goes back to the main menu after one second, through Invoke.
				Invoke ("backButtonClicked", 1);
			}
		} else if (buttonNumber == 0) {
			if (UFE.gameMode == GameMode.WorldMapMode) {
				UFEBridgeScript.state = UFEBridgeScript.MenuState.WORLDMAP_MENU;
				GameConstants.mode = GameConstants.GameMode.WORLDMAP;
				UFE.gameMode = GameMode.WorldMapMode;
				UFE.SetCPU(1, false); UFE.SetCPU(2, true);
				Instantiate (Resources.Load ("Menus/WorldMapMenu"));
				Destroy (transform.root.gameObject); 
				
			} else if (UFE.gameMode == GameMode.ModesMenu) {
				Instantiate (Resources.Load ("Menus/GameModesMenu"));
				Destroy (transform.root.gameObject);
			} else {
				Invoke ("backButtonClicked", 1);
			}
		}
	}
	
	public void ItemButtonClicked (GameObject buttonClicked)
	{
		Debug.Log ("hello...current player"+currentPlayer);
		
		// Left wraps from 1 to 12. For example, currentPlayer 1 gives 0, which is below 1, so 12.
		// Right wraps from 12 to 1. Any other button name leaves buttonNumber unchanged.
		if (buttonClicked.name == "leftButton") {
			buttonNumber=currentPlayer-1;
			if (buttonNumber < 1) {
				buttonNumber = 12;
			} 
			Debug.Log ("hello1..."+buttonNumber);
			currentPlayer=buttonNumber;
			
		}
		if (buttonClicked.name == "rightButton") {
			buttonNumber=currentPlayer+1;
			if (buttonNumber > 12) {
				buttonNumber = 1;
			}
			Debug.Log ("hello2..."+buttonNumber);
			currentPlayer=buttonNumber;
		}
		Debug.Log ("hello3..."+buttonNumber);

		if (GameConstants.isItemUnlocked ("Player" + (buttonNumber + 26))) {
			buyButton.SetActive (false);
			okButton.SetActive (true);
		} else {
			okButton.SetActive (false);
			buyButton.SetActive (true);
			// itemPrice is read at buttonNumber-1, so it must hold at least twelve entries.
			itemCost.text = ""+GameConstants.itemPrice [buttonNumber - 1];
		
		}
		// Destroy is deferred to the end of the frame, but Player is replaced at once, so later
		// calls only touch the new preview.
		Destroy(Player);
		Player = Instantiate(Resources.Load("Players/"+buttonNumber)) as GameObject;
		Player.transform.parent = PlayerPostion.transform;
		Player.transform.localPosition = new Vector3 (0,0,0);
		Player.transform.localScale = new Vector3 (2800f,2800f, 2800f);
		
		Animator anim = Player.GetComponent<Animator> ();
		anim.runtimeAnimatorController = Resources.Load ("Players/Karatte") as RuntimeAnimatorController;
		anim.SetFloat ("Blend", buttonNumber - 1);
		anim.Play ("PlayAction");
		if (DummyButtonColor != null) {
		}
		// From here on, DummyButtonColor refers to the clicked button's parent and no longer to
		// the lock row set in Start.
		DummyButtonColor=buttonClicked.transform.parent.gameObject;
		
		Player.transform.localRotation = Quaternion.Euler (0, 140, 0);
	}
	
	void InstantiatePlayer ()
	{
		GameObject playerInstance = Instantiate(Resources.Load ("Menus/PlayerMenu")) as GameObject;
		// Parents the PlayerMenu prefab to this hierarchy's root, then places it at a fixed world
		// position with scale 300.
		playerInstance.transform.parent = transform.root;
		playerInstance.transform.position = new Vector3 (-268.6f, -161.28f, -65.28f);
		playerInstance.transform.localScale = new Vector3 (300, 300, 300);
	}
	
	public void unlockItem ()
	{ 
		// The unlock is logged before the coin check, so failed attempts are recorded too.
		AnalyticsManager.Instance.characterUnlock (buttonNumber);
		if (GameConstants.getCoins () >= GameConstants.itemPrice [buttonNumber - 1]) {
			Debug.Log (".............PLayer_ID_Coins"+buttonNumber);
			// Deducts the price. For example, 500 coins with a 150 price leaves 350. The header
			// refresh that follows shows the new balance.
			GameConstants.updateCoins (GameConstants.getCoins () - GameConstants.itemPrice [buttonNumber - 1]);
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
			GameConstants.unlockItem ("Player" + (buttonNumber + 26));
			// The lock icon is destroyed here, not just hidden like in Start.
			Destroy (locks [buttonNumber - 1].gameObject);
			buyButton.SetActive (false);
			SelectPlayerButtons.SetActive (false);
			NewUnlockScreen.SetActive (true);
			okButton.SetActive (true);
			status.text = "bought successfully";
		} else {
			status.text = "not enough Coins";
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		}
		
		// Clears the success or failure text half a second later in both cases.
		Invoke ("hideCoinStatusLabel", 0.5f);
	}

	void hideCoinStatusLabel(){
		status.text = string.Empty;
	}
	
	public void selectPlayer ()
	{
	}

	public void unlockItemThroughAdd ()
	{ 
		AnalyticsManager.Instance.characterUnlock (buttonNumber);
		Debug.Log (".............PLayer_ID_ADDs"+buttonNumber);
		// Unlocks without a coin check. Then every lock whose fighter is now unlocked is
		// destroyed, not only the current one.
		GameConstants.unlockItem ("Player" + (buttonNumber + 26));
		for (int i=0; i<locks.Length; i++)
			if (GameConstants.isItemUnlocked ("Player" + (i + 27))) {
				Destroy (locks [i].gameObject);
			}
		// If the unlock did not take effect, the price and buy button are shown again.
		if (GameConstants.isItemUnlocked ("Player" + (buttonNumber + 26))) {
			buyButton.SetActive (false);
			SelectPlayerButtons.SetActive (false);
			NewUnlockScreen.SetActive (true);
			okButton.SetActive (true);
		} else {
			okButton.SetActive (false);
			buyButton.SetActive (true);
			itemCost.text = ""+GameConstants.itemPrice [buttonNumber - 1];
		}
	}
	
	public void WatchAddAlertDialog ()
	{
		Instantiate(Resources.Load ("SubMenus/UnlockCharacterDialog"));
	}
	
	public void PlayerCustomization ()
	{
	
		Instantiate (Resources.Load ("Menus/PlayerCustomization"));
		Destroy (transform.root.gameObject);
	
	}

	public void ButtonSound (AudioClip ButtonSound)
	{
		BackgroundMusicController.instance.playButtonSound (ButtonSound);
	}

	public void UnlockAllCharactersInApp ()
	{
	
		// Covers fighters 1–12 by key, Player27 to Player38, so locks needs at least twelve
		// entries.
		for (int i = 0; i<12; i++) {
		
			GameConstants.unlockItem ("Player" + (i + 27));
			locks [i].gameObject.SetActive (false);
		}
		okButton.SetActive (true);
		buyButton.SetActive (false);
		UnLockAllCharacterButton.SetActive (false);
	
	}

	public void UnlockAllCharacters()
	{
		IAPGameConstants.IAP_UnlockCharacters();
	}

	public void restorepurchases()
	{
		IAPGameConstants.IAP_RestorePurchases();
	}
}
