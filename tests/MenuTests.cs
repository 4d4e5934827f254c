/*
 * Covers the main menu scene through UFEBridgeScript: start-up, the camera pose, mode entry, the
 * opponent preview and fight start, the knockout ladder and the versus screen. Menu() loads scene
 * 1 and returns the bridge's static instance, so each test starts from an opened main menu.
 * Ladder() first saves a match number, then opens the knockout screen and steps once so the screen
 * fills its rows. Statuses and Locks turn the ladder's rows into strings, and spawned screens are
 * looked up by their (Clone) names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuStartKeepsOneBridgeOpensTheMainMenuAndPosesTheCamera()
	{
		UFEBridgeScript bridge = Menu();
		Assert.NotNull(bridge);
		Assert.NotNull(Named("UFE Bridge(Clone)"));
		Assert.NotNull(Named("MainMenu(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
		Assert.True(PlayerPrefs.HasKey("ContinentLevel"));

		// The pose starts at height 8 with a field of view of 16 and eases to height 10 within
		// 1.1.
		bridge.setCameraToInitialPosition();
		Assert.Equal(8f, bridge.transform.position.y);
		Assert.Equal(16f, Camera.main.fieldOfView);
		Host.Run(1.1f);
		Assert.Equal(10f, bridge.transform.position.y, 3);

		// Loading scene 1 again keeps the first bridge, leaving one bridge component, one bridge
		// clone and one main menu.
		Load(1);
		Assert.Same(bridge, UFEBridgeScript.instance);
		Assert.Single(Host.world, g => g.GetComponent<UFEBridgeScript>() != null);
		Assert.Single(Host.world, g => g.name == "UFE Bridge(Clone)");
		Assert.Single(Host.world, g => g.name == "MainMenu(Clone)");
	}

	[Fact]
	public void MenuStartWithATempNameLeavesFirstPlayUnset()
	{
		// With a stored tempPlayerName, start-up leaves FirstPlay unset.
		PlayerPrefs.SetString("tempPlayerName", "Kai");
		Menu();
		Assert.False(PlayerPrefs.HasKey("FirstPlay"));
		Assert.NotNull(Named("MainMenu(Clone)"));
	}

	[Fact]
	public void ModeEntrySetsTheEngineModeAndOpensItsMenu()
	{
		UFEBridgeScript bridge = Menu();
		// Each entry sets UFE.gameMode before opening its menu. Knockout entry also logs player 1
		// as human and player 2 as the CPU.
		bridge.GoToKnockoutModeScreen();
		Assert.Equal(GameMode.KnockoutMode, UFE.gameMode);
		Assert.NotNull(Named("SuddenDeathTournament(Clone)"));
		Assert.Contains("[UFE] player 1 is human\n[UFE] player 2 is the CPU", Output);
		bridge.GoToRankLevelMode();
		Assert.Equal(GameMode.RankMode, UFE.gameMode);
		Assert.NotNull(Named("RankLevelMenu(Clone)"));
		bridge.versusMenuCalled();
		Assert.Equal(GameMode.VersusMode, UFE.gameMode);
		Assert.Equal(UFEBridgeScript.MenuState.VERSUS_MENU, UFEBridgeScript.state);
		bridge.knockOutMenuCalled();
		Assert.NotNull(Named("KnockoutDialog(Clone)"));
	}

	[Fact]
	public void MapModeOpensTheWorldMapAtRegionEndsElseTheContinentMenu()
	{
		UFEBridgeScript bridge = Menu();
		// With 15 unlocked items, map entry opens the world map. With 10 unlocked and the nested
		// mode at WORLDMAP_LEVEL2, it opens the Europe levels menu instead.
		GameConstants.setUnlockedItems(15);
		bridge.GoToMapModeScreen();
		Assert.Equal(GameMode.MapMode, UFE.gameMode);
		Assert.NotNull(Named("WorldMapMenu(Clone)"));
		Assert.Null(Named("LevelsMenuEurope(Clone)"));
		GameConstants.setUnlockedItems(10);
		GameConstants.NestedgameMode = GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL2;
		bridge.GoToMapModeScreen();
		Assert.NotNull(Named("LevelsMenuEurope(Clone)"));
	}

	[Fact]
	public void OpponentPreviewAndFightStartThroughTheBridge()
	{
		UFEBridgeScript bridge = Menu();
		bridge.enemyIndex = 2;
		// selectEnemy deactivates the bridge clone, so enableUFEBridge is called before the fight
		// starts.
		bridge.selectMyPlayer();
		bridge.InstantiateEnemy();
		bridge.selectEnemy();
		Assert.False(Named("UFE Bridge(Clone)").activeSelf);
		bridge.enableUFEBridge();
		// The test expects player one to be characters[27] and player two characters[enemyIndex].
		// It also expects the preview's versus1 clip to be overridden by the rival's selection
		// animation, the preview tag to be Player2 and the battle GUI to exist.
		bridge.fightMenuCalled();
		Assert.Same(UFE.config.characters[27], UFE.config.player1Character);
		Assert.Same(UFE.config.characters[2], UFE.config.player2Character);
		Assert.Equal("Rival 2", bridge.enemyName);
		Animator preview = bridge.enemyPrefab.GetComponent<Animator>();
		Assert.Same(UFE.config.characters[2].selectionAnimation, ((AnimatorOverrideController)preview.runtimeAnimatorController)["versus1"]);
		Assert.Equal("Player2", bridge.enemyPrefab.tag);
		Assert.Contains("[UFE] fight: Fighter 1 vs Rival 2", Output);
		Assert.NotNull(DefaultBattleGUI.Share);
	}

	[Fact]
	public void OpponentIndexWrapsBothWaysAndKeepsOnePreview()
	{
		UFEBridgeScript bridge = Menu();
		bridge.enemyIndex = 4;
		// Here the index runs 0 to 4: 4 up wraps to 0 and 0 down wraps to 4. Each change replaces
		// the preview, so one animated clone remains after the step.
		bridge.enemyChangeIndexUp();
		Assert.Equal(0, bridge.enemyIndex);
		bridge.enemyChangeIndexDown();
		Assert.Equal(4, bridge.enemyIndex);
		Host.Step();
		Assert.Single(Host.world, g => g.name.EndsWith("(Clone)") && g.GetComponent<Animator>() != null);
		Assert.Equal("4(Clone)", bridge.enemyPrefab.name);
	}

	[Fact]
	public void OpponentWithThePlayersPrefabBecomesFourteenAndLegacyPreviewsLoopIdle()
	{
		UFEBridgeScript bridge = Menu();
		// Giving rival 3 the player's prefab makes InstantiateEnemy move on to index 14. Because
		// 14 is set to Legacy, its preview uses Animation looping Idle.
		UFE.config.characters[3].characterPrefab = UFE.config.characters[27].characterPrefab;
		UFE.config.characters[14].animationType = MecanimControl.AnimationType.Legacy;
		bridge.enemyIndex = 3;
		bridge.InstantiateEnemy();
		Assert.Equal(14, bridge.enemyIndex);
		Animation legacy = bridge.enemyPrefab.GetComponent<Animation>();
		Assert.Equal(WrapMode.Loop, legacy.wrapMode);
		Assert.Contains("[Animation] 14(Clone) plays Idle (Versus14, Loop)", Output);
	}

	static SuddenDeathTournamentScript Ladder(int matchNumber)
	{
		// The match number is saved before the screen opens, since the ladder's rows are checked
		// right after its first step.
		UFEGameConstants.setKnockoutMatchNumber(matchNumber);
		Menu().GoToKnockoutModeScreen();
		Host.Step();
		return Named("SuddenDeathTournament(Clone)").GetComponent<SuddenDeathTournamentScript>();
	}

	static string Statuses(SuddenDeathTournamentScript ladder) { return string.Join(" ", ladder.playerstatus.Select(t => t.text)); }
	static string Locks(SuddenDeathTournamentScript ladder) { return string.Concat(ladder.locks.Select(l => l.activeSelf ? "L" : "-")); }

	[Fact]
	public void KnockoutLadderShowsProgressAndNextOpensTheComboMenu()
	{
		// At match 0 the enemy index is 1, the first row says PLAY and the others are locked, and
		// the first rival's rank label is 8.
		SuddenDeathTournamentScript ladder = Ladder(0);
		Assert.Equal(1, UFEBridgeScript.instance.enemyIndex);
		Assert.Equal("PLAY locked locked locked locked locked locked locked", Statuses(ladder));
		Assert.Equal("-LLLLLLL", Locks(ladder));
		Assert.Equal("Rival 1", ladder.playerNames[0].text);
		Assert.Equal("8", ladder.playerRank[0].text);
		Assert.Equal("Knockout all enemies.", ladder.message.text);
		Assert.False(HeaderMenuListener.Share.stages[0].activeSelf);
		// Next logs the level number, closes the ladder and opens combo selection.
		ladder.nextButtonClicked();
		Host.Step();
		Assert.NotNull(Named("ComboSelectionMenu(Clone)"));
		Assert.Null(Named("SuddenDeathTournament(Clone)"));
		Assert.Contains("KnockOutLevelNumber {knockoutlevelnumber: 0}", Output);
	}

	[Fact]
	public void KnockoutLadderStatusesLocksAndMessageBelowAndAtEight()
	{
		// Match 3 marks three rows KO and the fourth PLAY, with the first four unlocked. At 6 the
		// message is unchanged, and at 8 every row is KO and the message congratulates.
		SuddenDeathTournamentScript ladder = Ladder(3);
		Assert.Equal("KO KO KO PLAY locked locked locked locked", Statuses(ladder));
		Assert.Equal("----LLLL", Locks(ladder));
		Assert.Equal("3", ladder.totalKOTeamsLabel.text);
		Assert.Equal("Knockout all enemies.", Ladder(6).message.text);
		ladder = Ladder(8);
		Assert.Equal("KO KO KO KO KO KO KO KO", Statuses(ladder));
		Assert.Equal("--------", Locks(ladder));
		Assert.Equal("Congratulations!!!\n You knocked out all rivals.", ladder.message.text);
	}

	[Fact]
	public void KnockoutLadderAtEightOffersAResetThatTheAlertConfirms()
	{
		SuddenDeathTournamentScript ladder = Ladder(8);
		// At 8, Next raises an alert with a close button and no coin widget. Confirming resets the
		// match number to 0 and returns to the main menu.
		ladder.nextButtonClicked();
		Host.Step();
		AlertDialogManager alert = Named("AlertDialog(Clone)").GetComponent<AlertDialogManager>();
		Assert.Equal("you knockout all enemies, want to play again?", alert.description.text);
		Assert.True(alert.closeButton.activeSelf);
		Assert.False(alert.coinWidget.activeSelf);
		alert.confirmButtonClicked();
		Host.Step();
		Assert.Equal(0, UFEGameConstants.getKnockoutMatchNumber());
		Assert.Null(Named("SuddenDeathTournament(Clone)"));
		Assert.Null(Named("AlertDialog(Clone)"));
		Assert.NotNull(Named("MainMenu(Clone)"));
	}

	[Fact]
	public void VersusScreenHighlightsTheFirstOptionAndPlaysAfterTheDelay()
	{
		DefaultVersusModeScreen screen = Make<DefaultVersusModeScreen>("VersusScreen");
		GameObject first = Game.Child(screen.gameObject, "Fight");
		Game.Child(screen.gameObject, "Back");
		screen.music = new AudioClip { name = "Theme" };
		screen.onLoadSound = new AudioClip { name = "Gong" };
		screen.stopPreviousSoundEffectsOnLoad = true;
		screen.gameObject.SetActive(true);
		// OnShow delays the sounds: no music plays right away, and by 0.12 the earlier sounds are
		// stopped before the music and load sound start.
		screen.OnShow();
		screen.DoFixedUpdate();
		Assert.Same(first, screen.highlightedOption);
		Assert.DoesNotContain("[UFE] music", Output);
		Host.Run(0.12f);
		Assert.Contains("[UFE] sounds stopped\n[UFE] music Theme\n[UFE] sound Gong", Output);
	}
}
