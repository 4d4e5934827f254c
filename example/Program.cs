// The start. Unity can't be had here, so this program does the engine's part and no more: it lays out
// scene 0 and scene 1 and the prefabs their flow instantiates from blank placeholders, with the
// components and inspector references the scripts look up, then runs frames and clicks as a user would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lays out the engine's content for Host, then plays one session in Main. Setup only registers
/// builders: the scene and prefab lambdas run later, when Host loads a scene or instantiates a
/// prefab path.
/// </summary>
public static class Game
{
	/// <summary>
	/// The scene builders store here the objects Main clicks through. After scene 1 loads, the
	/// fields for scene 0 objects that DontDestroyOnLoad did not keep point to destroyed objects,
	/// which compare equal to null.
	/// </summary>
	public static GameObject Ui, Splash, Dialogs, LanguagePanel, PrivacyDialog, CoinsDialog, MainCamera, Header;

	/// <summary>The engine's setup: build settings, the fighting engine's characters and the prefabs.</summary>
	public static void Setup()
	{
		// AddScene only records the builder. SceneManager.LoadScene accepts a build index only
		// after it has been registered here.
		Host.AddScene(0, StartupScene);
		Host.AddScene(1, MenuScene);
		// The opponents come first; the player's fighters are 27 to 38. Prefab names are numbers.
		UFE.config.characters = Enumerable.Range(0, 39).Select(i => new CharacterInfoEditor.CharacterInfo
		{
			name = "Character" + i,
			characterName = i < 27 ? "Rival " + i : "Fighter " + (i - 26),
			characterPrefab = Resources.Load("Characters/" + i) as GameObject,
			selectionAnimation = new AnimationClip { name = "Versus" + i },
		}).ToArray();
		// Each Instantiate of this path runs the lambda again, so every copy gets its own bridge
		// object. The character selection screen gets the array stored in UFE.config.characters
		// itself, not a copy.
		Host.RegisterPrefab("Prefabs/UFE Bridge", () =>
		{
			GameObject bridge = Make("UFE Bridge");
			bridge.AddComponent<CharacterSelectionScreen>().selectableCharacters = UFE.config.characters;
			bridge.AddComponent<StageSelectionScreen>();
			return bridge;
		});
		Host.RegisterPrefab("Menus/SuddenDeathTournament", Ladder);
		// The dialog's fields are filled while its root is still inactive. Instantiate then
		// activates it, and Start, which copies the static text and flags, runs on the next
		// Host.Step.
		Host.RegisterPrefab("SubMenus/AlertDialog", () =>
		{
			GameObject root = Make("AlertDialog");
			AlertDialogManager alert = root.AddComponent<AlertDialogManager>();
			alert.description = Child<Text>(root, "Description");
			alert.closeButton = Child(root, "CloseButton");
			alert.coinWidget = Child(root, "CoinWidget");
			return root;
		});
		Host.RegisterPrefab("SubMenus/KnockoutEndSummary", () =>
		{
			GameObject root = Make("KnockoutEndSummary");
			root.AddComponent<KnockoutSummaryManager>().description = Child<Text>(root, "Description");
			return root;
		});
		Host.RegisterPrefab("Screens/VersusModeAfterBattle", ResultsScreen);
	}

	/// <summary>A new object, inactive when it is a root so that its references are set before Awake.</summary>
	public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		// A root stays inactive, so Awake waits until the caller switches it on after wiring
		// references. A child is attached with worldPositionStays false and stays active, so it
		// wakes together with its root.
		if (parent == null) go.SetActive(false);
		else go.transform.SetParent(parent.transform, false);
		return go;
	}
	public static GameObject Child(GameObject parent, string name) { return Make(name, parent); }
	public static T Child<T>(GameObject parent, string name) where T : Component { return Make(name, parent).AddComponent<T>(); }
	/// <summary>
	/// Creates count children of parent named name plus an index, each holding a new T. For
	/// example, "Rank" with 8 gives Rank0 to Rank7.
	/// </summary>
	static T[] Children<T>(GameObject parent, string name, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Child<T>(parent, name + i)).ToArray();
	}

	/// <summary>
	/// Every root is wired while inactive and switched on only at the end, so each Awake finds its
	/// references already set.
	/// </summary>
	static void StartupScene()
	{
		Ui = Make("UI", null, "UI");
		Ui.AddComponent<IronSourceAdListener>();
		Ui.AddComponent<UnityAdListener>();
		Ui.AddComponent<AdController>();
		GameObject music = Make("BackgroundMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundMusicController>();
		Splash = Make("Splash");
		Splash.AddComponent<LoadingScreen>().uipanel = Child(Splash, "Panel");
		Dialogs = Make("Dialogs");
		AdloadPlistJsonData data = Dialogs.AddComponent<AdloadPlistJsonData>();
		LanguagePanel = Child(Dialogs, "LanguagePanel");
		LanguagePanel.AddComponent<LanguagePanelManager>().loadingScreen = Splash;
		PrivacyDialog = Child(Dialogs, "PrivacyDialog");
		// Turned off before its script is added, so it stays hidden and does not wake when Dialogs
		// is switched on.
		PrivacyDialog.SetActive(false);
		PrivacyPolicyManager privacy = PrivacyDialog.AddComponent<PrivacyPolicyManager>();
		CoinsDialog = Child(Dialogs, "RewardedCoinsDialog");
		CoinsDialog.SetActive(false);
		privacy.loadingScreen = Splash;
		privacy.rewardedCoinsDialog = data.rewardedCoinsDialog = CoinsDialog;
		data.privacypolicyDialog = PrivacyDialog;
		// Roots switch on in the order Ui, music, Splash, Dialogs, and each root's behaviours run
		// Awake as it does. AdController's DontDestroyOnLoad there keeps Ui through the move to
		// scene 1.
		foreach (GameObject root in new[] { Ui, music, Splash, Dialogs }) root.SetActive(true);
	}

	static void MenuScene()
	{
		// The "Header" tag lets AdController.GaveReward find this object and refresh its coin
		// label.
		Header = Make("Header", null, "Header");
		HeaderMenuListener header = Header.AddComponent<HeaderMenuListener>();
		header.stages = Enumerable.Range(1, 5).Select(i => Child(Header, "Stage" + i)).ToArray();
		header.coinsLabel = Child<Text>(Header, "Coins");
		header.avatar = Child<Image>(Header, "Avatar");
		// Twelve sprites, one for each fighter 27 to 38. ChangeAvatar indexes them by the saved
		// fighter minus 27, so fighter 27 gets Avatar27 at index 0.
		header.avatars = Enumerable.Range(27, 12).Select(i => new Sprite { name = "Avatar" + i }).ToArray();
		MainCamera = Make("Main Camera", null, "MainCamera");
		MainCamera.transform.position = new Vector3(0, 10, -40);
		MainCamera.AddComponent<Camera>();
		MainCamera.AddComponent<UFEBridgeScript>().HeaderMenu = Header;
		// Header is switched on before the camera, so HeaderMenuListener.Share is already set when
		// the camera's behaviours run Awake.
		Header.SetActive(true);
		MainCamera.SetActive(true);
	}

	static GameObject Ladder()
	{
		GameObject root = Make("SuddenDeathTournament");
		SuddenDeathTournamentScript ladder = root.AddComponent<SuddenDeathTournamentScript>();
		// Eight ladder slots. Locks, players, names, ranks and statuses share the same index, 0 to
		// 7.
		ladder.locks = Enumerable.Range(0, 8).Select(i => Child(root, "Lock" + i)).ToArray();
		ladder.Players = Enumerable.Range(0, 8).Select(i => Child(root, "Player" + i)).ToArray();
		ladder.playerNames = Children<Text>(root, "Name", 8);
		ladder.playerRank = Children<Text>(root, "Rank", 8);
		ladder.playerstatus = Children<Text>(root, "Status", 8);
		ladder.message = Child<Text>(root, "Message");
		ladder.totalKOTeamsLabel = Child<Text>(root, "TotalKO");
		ladder.nextBtn = Child(root, "NextButton");
		return root;
	}

	static GameObject ResultsScreen()
	{
		GameObject root = Make("VersusModeAfterBattle");
		DefaultVersusModeAfterBattleScreen s = root.AddComponent<DefaultVersusModeAfterBattleScreen>();
		s.MainButtons = Child(root, "MainButtons");
		// The three battle buttons sit under MainButtons, so turning MainButtons off hides all of
		// them together.
		s.nextBattleButton = Child(s.MainButtons, "NextBattle");
		s.repeatBattleButton = Child(s.MainButtons, "RepeatBattle");
		s.mainMenuButton = Child(s.MainButtons, "MainMenu");
		s.replayButton = Child(root, "Replay");
		s.SliderBar = Child<Slider>(root, "Slider");
		s.instruction = Child<Text>(root, "Instruction");
		s.coinLabel = Child<Text>(root, "Coins");
		s.WatchWonDialogue = Child(root, "WatchWonDialogue");
		s.Congrats = Child<Text>(s.WatchWonDialogue, "Congrats");
		s.star1 = Child(root, "Star1");
		s.star2 = Child(root, "Star2");
		s.star3 = Child(root, "Star3");
		s.CoinsImage = Enumerable.Range(1, 3).Select(i => Child(root, "CoinsImage" + i)).ToArray();
		s.BeltMaterial = Enumerable.Range(1, 12).Select(i => new Material { name = "Belt" + i }).ToArray();
		s.music = new AudioClip { name = "ResultsMusic" };
		s.onLoadSound = new AudioClip { name = "ResultsSound" };
		return root;
	}

	/// <summary>
	/// Checks done before each frame, so it returns at once when done is already true. Otherwise it
	/// steps until done or the time runs out; 10 seconds is about 600 frames of 1/60 s.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float end = Host.time + seconds; !done() && Host.time < end;) Host.Step();
	}

	public static void Main()
	{
		PlayerPrefs.path = "PlayerPrefs.txt";
		Setup();
		// The load only becomes pending. The first Step builds scene 0 at the end of its frame,
		// where the roots switch on and run Awake, and the second Step runs Start.
		SceneManager.LoadScene(0);
		Host.Step();
		Host.Step();
		// Its Awake read both flags from PlayerPrefs, so they tell whether this start still has to
		// show the consent dialogs.
		AdloadPlistJsonData dialogs = Dialogs.GetComponent<AdloadPlistJsonData>();
		Console.WriteLine("== Scene 0: " + (dialogs.showprivacypolicyDialog || dialogs.showrewardedCoinsDialog ? "first start, consent dialogs due" : "dialogs done, the splash moves on"));
		if (dialogs.showprivacypolicyDialog || dialogs.showrewardedCoinsDialog)
		{
			LanguagePanel.GetComponent<LanguagePanelManager>().onClickDone();
			// The privacy and coins dialogs are clicked only if the previous step left them shown.
			if (PrivacyDialog.activeInHierarchy) PrivacyDialog.GetComponent<PrivacyPolicyManager>().okButtonClicked();
			if (CoinsDialog.activeInHierarchy)
			{
				// With OnRewarded, ChangeState marks the ad as rewarded. It then shows an
				// ironSource rewarded video when one is available, and a Unity Ads rewarded video
				// otherwise.
				AdConstants.currentState = AdConstants.States.OnRewarded;
				Ui.GetComponent<AdController>().ChangeState();
				LanguagePanel.GetComponent<LanguagePanelManager>().onClickLoadingStatusFinalize();
			}
		}
		// Waits up to 10 seconds of Host time for build index 1 to become the active scene.
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 10);
		Console.WriteLine("== Scene 1 at " + Host.time.ToString("0.00") + " s");
		Host.Run(1.5f);
		UFEBridgeScript bridge = UFEBridgeScript.instance;
		bridge.setCameraToInitialPosition();
		Host.Run(1.5f);
		Console.WriteLine("camera " + bridge.transform.position + ", field of view " + Camera.main.fieldOfView);

		Console.WriteLine("== Knockout");
		bridge.GoToKnockoutModeScreen();
		Host.Step();
		// Takes the first active SuddenDeathTournamentScript in the world, after one Step has run.
		SuddenDeathTournamentScript ladder = UnityEngine.Object.FindObjectOfType<SuddenDeathTournamentScript>();
		Console.WriteLine(ladder.message.text.Replace("\n", " ") + " | " + string.Join(" ", ladder.playerstatus.Select(t => t.text)));
		// At a saved knockout match number of 8 or more, Main presses next and confirms the alert
		// dialog, then opens the ladder again. Confirming raises AlertDialogConfirmButtonClicked
		// and destroys the dialog's root at the end of that frame.
		if (UFEGameConstants.getKnockoutMatchNumber() >= 8)
		{
			ladder.nextButtonClicked();
			Host.Step();
			UnityEngine.Object.FindObjectOfType<AlertDialogManager>().confirmButtonClicked();
			Host.Step();
			bridge.GoToKnockoutModeScreen();
			Host.Step();
		}
		// Looked up again, because the ladder found above may have been replaced by the reopened
		// one.
		UnityEngine.Object.FindObjectOfType<SuddenDeathTournamentScript>().nextButtonClicked();
		bridge.selectMyPlayer();
		bridge.InstantiateEnemy();
		bridge.selectEnemy();
		bridge.enableUFEBridge();
		bridge.fightMenuCalled();
		Host.Step();

		Console.WriteLine("== The fight ends: the player wins");
		// Fills the bridge's result fields by hand, as if player 1 had beaten the chosen enemy.
		bridge.Category = "me";
		bridge.winnerName = UFE.config.player1Character.characterName;
		bridge.looserName = bridge.enemyName;
		DefaultBattleGUI.Share.bar = 3;
		// Coins before the results screen, so the wait below ends as soon as a changed total is
		// saved.
		int coins = GameConstants.getCoins();
		// Resources.Load returns the registered placeholder. Instantiate runs ResultsScreen, adds
		// "(Clone)" to the copy's name and activates it.
		GameObject results = UnityEngine.Object.Instantiate(Resources.Load("Screens/VersusModeAfterBattle")) as GameObject;
		DefaultVersusModeAfterBattleScreen screen = results.GetComponent<DefaultVersusModeAfterBattleScreen>();
		screen.OnShow();
		RunUntil(() => GameConstants.getCoins() != coins, 5);
		Host.Run(5.5f);
		Console.WriteLine(screen.instruction.text + " | coins +" + screen.coinLabel.text);
		PlayerPrefs.Save();
		Console.WriteLine("== Saved: coins " + GameConstants.getCoins() + ", unlocked map level " + GameConstants.getUnlockedItems()
			+ ", knockout match number " + UFEGameConstants.getKnockoutMatchNumber());
	}
}
