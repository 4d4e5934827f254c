/*
 * Checks the ad flow of scene 0: the coins dialog, the AdController's state switch, direct ShowAd
 * calls, banner visibility and the test panel. Each test starts from Ads(), which loads scene 0
 * and takes the controller from Game.Ui. Results are read from coin totals in GameConstants, from
 * the static AdConstants flags and from the console text captured by GameTest, so assertions on
 * Output depend on the exact order of the logged lines. ChangeState acts on whatever state is
 * stored, so AdConstants.currentState is always set before the call.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void CoinsDialogShowsTheCoinsAndItsVideoPays()
	{
		Ads();
		// The static requiredCoins is set before the dialog is activated, so the label reads 120
		// after its first step.
		CoinsAlertDialog.requiredCoins = 120;
		CoinsAlertDialog dialog = Make<CoinsAlertDialog>("CoinsDialog");
		dialog.requiredCoinsLabel = Game.Child<Text>(dialog.gameObject, "Required");
		dialog.gameObject.SetActive(true);
		Host.Step();
		Assert.Equal("120", dialog.requiredCoinsLabel.text);
		// Watching the video pays AdConstants.rewardedVideoCoins onto a zero balance and destroys
		// the dialog by the next step, so the Unity bool check on it is false.
		dialog.WatchVideoAdsClicked();
		Host.Step();
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		Assert.False(dialog);

		dialog = Make<CoinsAlertDialog>("CoinsDialog");
		// Closing a second dialog destroys it too but leaves the balance at one reward.
		dialog.exitButton();
		Host.Step();
		Assert.False(dialog);
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
	}

	[Fact]
	public void BothNetworksStartAndARewardedVideoPaysThroughTheController()
	{
		AdController ads = Ads();
		Assert.True(IronSource.Agent.isRewardedVideoAvailable());
		Assert.True(Advertisement.isInitialized);
		GameConstants.updateCoins(10);
		// Starting from 10 coins, the OnRewarded state lifts the balance to 10 plus
		// rewardedVideoCoins, clears isRewardedAd and sets sawRewardedAd.
		AdConstants.currentState = AdConstants.States.OnRewarded;
		ads.ChangeState();
		Assert.Equal(10 + AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		Assert.True(AdConstants.sawRewardedAd);
		Assert.False(AdConstants.isRewardedAd);
		Assert.Contains("[ironSource] rewarded video\nIron source ad reward given\n[Analytics] AdsServed {adType: IS-REWARDED}", Output);
	}

	[Fact]
	public void AUnityRewardedVideoPaysOnceAndAPlainVideoNothing()
	{
		AdController ads = Ads();
		// The captured output shows 9 going to the rewardedVideo placement, which pays once, and 6
		// going to the plain video placement, which leaves the balance at one reward.
		ads.ShowAd(9);
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		ads.ShowAd(6);
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		Assert.Contains("[Unity Ads] video, placement rewardedVideo", Output);
		Assert.Contains("[Unity Ads] video, placement video\n[Analytics] AdsServed {adType: UNITY-VIDEO}", Output);
	}

	[Fact]
	public void InterstitialsShowOnlyWhileAdsAreOn()
	{
		AdController ads = Ads();
		AdConstants.currentState = AdConstants.States.OnGameOver;
		// Two ChangeState calls in OnGameOver log two interstitials. Count splits Output on the
		// text, so the number of pieces minus one is the number of hits.
		ads.ChangeState();
		ads.ChangeState();
		Assert.Equal(2, Count(Output, "[ironSource] interstitial"));
		AdConstants.disableAds();
		// After disableAds neither ChangeState nor ShowAd(3) adds an interstitial, but the
		// OnMoreGames state still shows one, bringing the count to three.
		ads.ChangeState();
		ads.ShowAd(3);
		Assert.Equal(2, Count(Output, "[ironSource] interstitial"));
		AdConstants.currentState = AdConstants.States.OnMoreGames;
		ads.ChangeState();
		Assert.Equal(3, Count(Output, "[ironSource] interstitial"));
	}

	[Fact]
	public void TheBannerShowsOnlyWithTheMatchFlag()
	{
		AdController ads = Ads();
		// Loading the banner logs a hide before the show, and the shown banner is reported to
		// analytics as IS-STATIC.
		ads.LoadOtherBannerAd();
		ads.ShowBannerAd();
		Assert.Contains("[ironSource] banner hidden\n[ironSource] banner shown\n[Analytics] AdsServed {adType: IS-STATIC}", Output);
		ads.HideOtherBannerAd();
		// With the match flag at 0, ShowOtherBannerAd shows nothing, so "banner shown" stays at
		// one hit and the log ends with the hide.
		AdConstants.shouldBannerShowInMatch = 0;
		ads.ShowOtherBannerAd();
		Assert.Equal(1, Count(Output, "banner shown"));
		Assert.EndsWith("[ironSource] banner hidden\n", Output);
	}

	[Fact]
	public void TestPanelButtonsSetTheStateAndAskTheControllerForTheirAd()
	{
		Ads();
		TESTING panel = Make<TESTING>("TestPanel");
		panel.logs = Game.Child<Text>(panel.gameObject, "Logs");
		panel.gameObject.SetActive(true);
		// Each panel button sets AdConstants.currentState first and then asks the controller for
		// that state's ad, so the rewarded button also pays the reward.
		panel.TapjoyRewardedAd();
		Assert.Equal(AdConstants.States.OnRewarded, AdConstants.currentState);
		Assert.Equal(AdConstants.rewardedVideoCoins, GameConstants.getCoins());
		panel.UnityVideo();
		Assert.Equal(AdConstants.States.OnGameOver, AdConstants.currentState);
		Assert.EndsWith("[Unity Ads] video, placement video\n[Analytics] AdsServed {adType: UNITY-VIDEO}\n", Output);
		panel.ChartboostStatic();
		Assert.Equal(AdConstants.States.OnBecomeActive, AdConstants.currentState);
		Assert.EndsWith("[ironSource] interstitial\n[Analytics] AdsServed {adType: IS-STATIC}\n", Output);
		panel.HalfSummaryState();
		Assert.Equal(AdConstants.States.OnHalfSummaryMenu, AdConstants.currentState);
		panel.AdmobBannerShow();
		Assert.EndsWith("[ironSource] banner shown\n[Analytics] AdsServed {adType: IS-STATIC}\n", Output);
		// The sequence start, end, start logs level 1 twice and then level 2, so the level number
		// rises when a level ends.
		panel.sendLevelAnalyticsOnStart();
		panel.sendLevelAnalyticsOnEnd();
		panel.sendLevelAnalyticsOnStart();
		Assert.Contains("{state: LEVEL_STARTED, level: 1}\n[Analytics] LevelStatus {state: LEVEL_ENDED, level: 1}\n[Analytics] LevelStatus {state: LEVEL_STARTED, level: 2}", Output);
		// On its next step the panel copies LogDebugger.myLog into its logs label.
		LogDebugger.myLog = "\nhello";
		Host.Step();
		Assert.Equal("\nhello", panel.logs.text);
	}
}
