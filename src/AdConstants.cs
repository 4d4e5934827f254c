using UnityEngine;

/// <summary>
/// Ad state and settings. The ids are placeholders, not real keys.
/// </summary>
public class AdConstants {
	public enum States{OnRewarded, OnGameOver, OnMoreGames, OnMainMenu, OnBecomeActive, OnPause, OnHalfSummaryMenu}
	public static States currentState;

	public static bool showAd = false;
	public static bool isRewardedAd = false;
	public static bool sawRewardedAd = false;
	public static int shouldBannerShowInMatch = 1;
	/// <summary>
	/// Coins paid for a finished rewarded video.
	/// </summary>
	public static int rewardedVideoCoins = 50;

	public static string packageName = "com.example.karatefighter";
	public static string ironSourceAppID = "ironsource-app-key";
	public static string unityAppID = "unity-game-id";
	public static string unityVideoID = "video";
	public static string unityRewardedVideoID = "rewardedVideo";

	/// <summary>
	/// True until the startup dialogs have saved "Privacy_Policy" as 0.
	/// </summary>
	public static bool shoudDisplayPolicies() { return PlayerPrefs.GetInt("Privacy_Policy", 1) != 0; }
	public static bool shoudDisplayRewardedCoinsDialog() { return PlayerPrefs.GetInt("Rewarded_CoinsDialog", 1) != 0; }

	/// <summary>
	/// Ads are on until the remove-ads purchase calls disableAds.
	/// </summary>
	public static bool shouldDisplayAds() { return PlayerPrefs.GetInt("AdsRemoved", 0) == 0; }
	public static void disableAds()
	{
		PlayerPrefs.SetInt("AdsRemoved", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The unlock-all offer is shown while any fighter is still locked.
	/// </summary>
	public static bool UnlockAllCharacter()
	{
		for (int i = 27; i <= 38; i++)
			if (!GameConstants.isItemUnlocked("Player" + i))
				return true;
		return false;
	}
}
