/*
 * Checks the after-battle results screen for the knockout, map, rank and versus modes. Results()
 * opens the menu and sets the game mode, the bridge's Category, the enemy index and the loser
 * name. It then activates a battle GUI whose bar sets the star count, optionally picks a map level
 * through LevelsMenuListener, and instantiates the results prefab before stepping once. Category
 * "me" plays out a win and "cpu" a loss. Coins, unlocks, belts and stars are read back from
 * GameConstants, UFEGameConstants and PlayerPrefs, and map and rank stars are paid about three
 * seconds after the screen opens.
 */
using UnityEngine;
using Xunit;

public class ResultsTests : GameTest
{
	/// <summary>The fight ends as the engine ends it, then the results screen comes up.</summary>
	static DefaultVersusModeAfterBattleScreen Results(GameMode mode, string category, int bar = 3, int level = 0, int enemy = 3)
	{
		UFEBridgeScript bridge = Menu();
		UFE.gameMode = mode;
		bridge.Category = category;
		bridge.enemyIndex = enemy;
		bridge.looserName = "Rival " + enemy;
		DefaultBattleGUI gui = Make<DefaultBattleGUI>("BattleGUI");
		gui.gameObject.SetActive(true);
		gui.bar = bar;
		// Level 0 skips the levels menu, as the knockout, rank and versus runs do.
		if (level > 0)
		{
			LevelsMenuListener levels = Make<LevelsMenuListener>("Levels");
			levels.gameObject.SetActive(true);
			levels.levelButtonClicked(level);
		}
		// The screen is created only after all the setup above, so its start sees the mode,
		// category and level.
		GameObject screen = Object.Instantiate(Resources.Load("Screens/VersusModeAfterBattle")) as GameObject;
		Host.Step();
		return screen.GetComponent<DefaultVersusModeAfterBattleScreen>();
	}

	static string Stars(DefaultVersusModeAfterBattleScreen s)
	{
		return (s.star1.activeSelf ? "*" : "-") + (s.star2.activeSelf ? "*" : "-") + (s.star3.activeSelf ? "*" : "-");
	}

	[Fact]
	public void KnockoutWinPaysTwentyCoinsAndCountsTheMatch()
	{
		UFEGameConstants.setKnockoutMatchNumber(2);
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.KnockoutMode, "me");
		// A win at match 2 pays 20 and raises the count to 3, and Next shows in place of Main
		// Menu. The results music and sound follow within 0.2.
		s.OnShow();
		Assert.Equal("Great !!! you kick out Rival 3", s.instruction.text);
		Assert.Equal(20, GameConstants.getCoins());
		Assert.Equal("20", s.coinLabel.text);
		Assert.Equal(3, UFEGameConstants.getKnockoutMatchNumber());
		Assert.True(s.nextBattleButton.activeSelf);
		Assert.False(s.mainMenuButton.activeSelf);
		Assert.False(s.WatchWonDialogue.activeSelf);
		Host.Run(0.2f);
		Assert.Contains("[UFE] music ResultsMusic\n[UFE] sound ResultsSound", Output);
	}

	[Fact]
	public void KnockoutLossResetsTheRunAndTheLastRivalCrownsTheWinner()
	{
		UFEGameConstants.setKnockoutMatchNumber(5);
		// A loss at match 5 resets the count to 0 with no coins, and the next step opens a KNOCKED
		// OUT summary. Winning match 7 against rival 8 reaches 8 and shows WINNER.
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.KnockoutMode, "cpu");
		Assert.Equal("you are knocked out !!! better luck next time", s.instruction.text);
		Assert.Equal(0, UFEGameConstants.getKnockoutMatchNumber());
		Assert.Equal(0, GameConstants.getCoins());
		Assert.False(s.nextBattleButton.activeSelf);
		Host.Step();
		Assert.Equal("KNOCKED OUT !!!", Named("KnockoutEndSummary(Clone)").GetComponent<KnockoutSummaryManager>().description.text);

		UFEGameConstants.setKnockoutMatchNumber(7);
		s = Results(GameMode.KnockoutMode, "me", enemy: 8);
		Assert.Equal("Congratulations, you knocked out all your enemies !!!", s.instruction.text);
		Assert.Equal(8, UFEGameConstants.getKnockoutMatchNumber());
		Host.Step();
		Assert.Equal("WINNER !!!", Named("KnockoutEndSummary(Clone)").GetComponent<KnockoutSummaryManager>().description.text);
	}

	[Fact]
	public void MapWinOnTheHighestLevelUnlocksTheNextAndPaysStarsAfterThreeSeconds()
	{
		GameConstants.setUnlockedItems(5);
		// Winning level 5 with 5 unlocked raises the count to 6 at once. Bar 2 gives two stars,
		// CoinsImage[1], 70 coins and Stars5 = 2, all paid between 2.9 and 3.1.
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "me", bar: 2, level: 5);
		Assert.Equal(6, GameConstants.getUnlockedItems());
		Assert.Equal("Level - 5 cleared", s.instruction.text);
		Assert.True(s.WatchWonDialogue.activeSelf);
		Assert.Contains("LevelStatus {state: LEVEL_ENDED, level: 5}", Output);
		Host.Run(2.9f);
		Assert.Equal(0, GameConstants.getCoins());
		Host.Run(0.2f);
		Assert.Equal("**-", Stars(s));
		Assert.True(s.CoinsImage[1].activeSelf);
		Assert.Equal(70, GameConstants.getCoins());
		Assert.Equal(2, PlayerPrefs.GetInt("Stars5"));
		Assert.Equal("Cash earned", s.Congrats.text);
	}

	[Fact]
	public void MapWinRaisesTheBeltOnEveryFourthLevelAndTheThirtieth()
	{
		// Levels 8 and 30 each raise belt 1 by one, from 0 to 2, and the belt material takes the
		// new belt's colour.
		foreach (int level in new[] { 8, 30 })
		{
			GameConstants.setUnlockedItems(level);
			DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "me", level: level);
			Assert.NotNull(Named("BeltWin(Clone)"));
			Assert.Equal(GameConstants.BeltColor[GameConstants.getBelt(1)], s.BeltMaterial[0].color);
		}
		Assert.Equal(2, GameConstants.getBelt(1));
	}

	[Fact]
	public void MapWinOnAReplayedLevelUnlocksNothing()
	{
		GameConstants.setUnlockedItems(9);
		// Level 4 is below the 9 already unlocked, so the count, the belt and the belt screen stay
		// unchanged.
		Results(GameMode.MapMode, "me", level: 4);
		Assert.Equal(9, GameConstants.getUnlockedItems());
		Assert.Equal(0, GameConstants.getBelt(1));
		Assert.Null(Named("BeltWin(Clone)"));
	}

	[Fact]
	public void MapStarsAndCoinsFollowTheBarExceptOnTheFirstTwoLevels()
	{
		// From level 3 on, the stars follow the bar, with 1 star paying 30 and 3 stars paying 100.
		// Level 2 gives three stars and 100 even with bar 1. Coins are reset to 0 on each run, so
		// the label equals the amount earned.
		foreach ((int level, int bar, string stars, int coins) in new[] { (2, 1, "***", 100), (3, 1, "*--", 30), (3, 3, "***", 100) })
		{
			GameConstants.setUnlockedItems(9);
			GameConstants.updateCoins(0);
			DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "me", bar, level);
			Host.Run(3.1f);
			Assert.Equal(stars, Stars(s));
			Assert.Equal(coins, GameConstants.getCoins());
			Assert.Equal(coins, int.Parse(s.coinLabel.text));
		}
	}

	[Fact]
	public void MapWinThatCompletesARegionSaysSo()
	{
		GameConstants.setUnlockedItems(7);
		// Level 7 completes the North America region, so the congratulation names it.
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "me", level: 7);
		Host.Run(3.1f);
		Assert.Equal("Congratulations! You have completed the North America.", s.Congrats.text);
	}

	[Fact]
	public void MapLossCountsTheLossAndPaysNothing()
	{
		int losses = GameConstants.LostMatchTutorial;
		// A loss on level 1 adds one to LostMatchTutorial, pays 0, shows Main Menu, keeps 1
		// unlocked and logs CharacterDeath.
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "cpu", level: 1);
		Assert.Equal("Level-1 failed", s.instruction.text);
		Assert.Equal(losses + 1, GameConstants.LostMatchTutorial);
		Assert.Equal("0", s.coinLabel.text);
		Assert.True(s.mainMenuButton.activeSelf);
		Assert.Equal(1, GameConstants.getUnlockedItems());
		Assert.Contains("CharacterDeath {level: 1, player: 1}", Output);
	}

	[Fact]
	public void RankWinUnlocksTheNextRankLevelAndRankLossDoesNot()
	{
		GameConstants.RankMapLevelNo = 1;
		// Winning rank level 1 with bar 1 unlocks rank level 2 and stores 1 star and 30 coins.
		// Losing rank level 2 changes neither value.
		Results(GameMode.RankMode, "me", bar: 1);
		Host.Run(3.1f);
		Assert.Equal(2, GameConstants.getUnlockedRankLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("RankStars1"));
		Assert.Equal(30, GameConstants.getCoins());

		GameConstants.RankMapLevelNo = 2;
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.RankMode, "cpu");
		Host.Run(3.1f);
		Assert.Equal(2, GameConstants.getUnlockedRankLevel());
		Assert.Equal(30, GameConstants.getCoins());
		Assert.EndsWith("failed", s.instruction.text);
	}

	[Fact]
	public void VersusResultComparesTheWinnerWithThePlayerName()
	{
		PlayerPrefs.SetString("tempPlayerName", "Kai");
		// The bridge survives the scene reload inside Results, so the winnerName set here still
		// applies. The win text joins Weldone and the loser name with no space.
		Menu().winnerName = "Kai";
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.VersusMode, "me");
		Assert.Equal("WeldoneRival 3", s.instruction.text);
		Assert.True(s.repeatBattleButton.activeSelf);
		UFEBridgeScript.instance.winnerName = "Rival 3";
		s = Results(GameMode.VersusMode, "cpu");
		Assert.Equal("Better luck next time", s.instruction.text);
	}

	[Fact]
	public void RatingPromptComesFiveSecondsAfterAWinUnlessRated()
	{
		// After a win the rating dialog appears between 4.9 and 5.1. It does not appear after a
		// loss, or once UserRatedApp is 1.
		Results(GameMode.KnockoutMode, "me");
		Host.Run(4.9f);
		Assert.Null(Named("5StarRatingDialog(Clone)"));
		Host.Run(0.2f);
		Assert.NotNull(Named("5StarRatingDialog(Clone)"));

		Results(GameMode.KnockoutMode, "cpu");
		Host.Run(5.1f);
		Assert.Null(Named("5StarRatingDialog(Clone)"));

		PlayerPrefs.SetInt("UserRatedApp", 1);
		Results(GameMode.KnockoutMode, "me");
		Host.Run(5.1f);
		Assert.Null(Named("5StarRatingDialog(Clone)"));
	}

	[Fact]
	public void SliderFillsThenGivesWayToTheButtons()
	{
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.KnockoutMode, "me");
		// MainButtons is hidden first so INITSliders can be seen bringing it back. The slider is
		// partway filled at 1 and full and hidden by 2.5.
		s.MainButtons.SetActive(false);
		s.StartCoroutine(s.INITSliders());
		Host.Run(1);
		Assert.True(s.SliderBar.value > 0.3f && s.SliderBar.value < 1);
		Host.Run(1.5f);
		Assert.Equal(1f, s.SliderBar.value);
		Assert.False(s.SliderBar.gameObject.activeSelf);
		Assert.True(s.MainButtons.activeSelf);
	}

	[Fact]
	public void ResultsButtonsPayTheVideoCollectAndOpenTheStorePage()
	{
		Ads();
		GameConstants.setUnlockedItems(3);
		DefaultVersusModeAfterBattleScreen s = Results(GameMode.MapMode, "me", level: 3);
		// Ads() loads scene 0 first so the controller exists. The video then pays one reward and
		// logs FREE_COINS.
		s.WatchVideoAdsClicked();
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		Assert.Contains("RewardedWatch {state: FREE_COINS", Output);
		// Collect copies the balance to the header label. The won dialog still shows at 2.9 and is
		// gone by 3.1.
		s.OnCollectButtonClicked();
		Assert.Equal("" + GameConstants.getCoins(), HeaderMenuListener.Share.coinsLabel.text);
		Host.Run(2.9f);
		Assert.True(s.WatchWonDialogue.activeSelf);
		Host.Run(0.2f);
		Assert.False(s.WatchWonDialogue.activeSelf);
		// Rate Us opens the Google Play page built from AdConstants.packageName.
		s.RateUsButtonClicked();
		Assert.EndsWith("[OpenURL] https://play.google.com/store/apps/details?id=" + AdConstants.packageName + "\n", Output);
	}
}
