// Stand-ins for the ad services (not rebuilt): the ironSource mediation SDK and Unity Ads, with only
// the members the game's scripts call. A plain fill: after init every ad unit has an ad; each show
// prints the network and the kind of ad and raises the events a real show raises.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo", INTERSTITIAL = "interstitial", BANNER = "banner";
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize SMART = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { TOP = 1, BOTTOM = 2 }

public class IronSourcePlacement
{
	public readonly string placementName;
	public IronSourcePlacement(string placementName) { this.placementName = placementName; }
}

public class IronSourceError { }

public class IronSourceConfig
{
	public static readonly IronSourceConfig Instance = new IronSourceConfig();
	public void setClientSideCallbacks(bool status) { }
}

public class IronSource
{
	public static IronSource Agent { get; private set; } = new IronSource();
	readonly HashSet<string> units = new HashSet<string>();
	bool interstitialReady, bannerLoaded;

	internal static void Clear()
	{
		Agent = new IronSource();
		foreach (FieldInfo f in typeof(IronSourceEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
	}

	/// <summary>
	/// Always an empty string here; ironSource returns the device's advertising id.
	/// </summary>
	public string getAdvertiserId() { return ""; }
	public void validateIntegration() { }
	public void setUserId(string userId) { }
	public void onApplicationPause(bool isPaused) { }

	/// <summary>Each initialised ad unit has an ad from then on.</summary>
	public void init(string appKey, string adUnit)
	{
		units.Add(adUnit);
		if (adUnit == IronSourceAdUnits.REWARDED_VIDEO) IronSourceEvents.Raise("onRewardedVideoAvailabilityChangedEvent", true);
		if (adUnit == IronSourceAdUnits.INTERSTITIAL) interstitialReady = true;
	}

	/// <summary>
	/// Availability here depends only on init having been called for the unit. With ironSource it
	/// changes as videos load and are shown.
	/// </summary>
	public bool isRewardedVideoAvailable() { return units.Contains(IronSourceAdUnits.REWARDED_VIDEO); }
	public void showRewardedVideo()
	{
		if (!isRewardedVideoAvailable()) return;
		Console.WriteLine("[ironSource] rewarded video");
		IronSourceEvents.Raise("onRewardedVideoAdOpenedEvent");
		IronSourceEvents.Raise("onRewardedVideoAdStartedEvent");
		IronSourceEvents.Raise("onRewardedVideoAdEndedEvent");
		IronSourceEvents.Raise("onRewardedVideoAdRewardedEvent", new IronSourcePlacement("DefaultRewardedVideo"));
		IronSourceEvents.Raise("onRewardedVideoAdClosedEvent");
	}

	/// <summary>An interstitial is ready after a load and used up by a show.</summary>
	public void loadInterstitial()
	{
		if (!units.Contains(IronSourceAdUnits.INTERSTITIAL)) return;
		interstitialReady = true;
		IronSourceEvents.Raise("onInterstitialAdReadyEvent");
	}
	public bool isInterstitialReady() { return interstitialReady; }
	public void showInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Console.WriteLine("[ironSource] interstitial");
		IronSourceEvents.Raise("onInterstitialAdOpenedEvent");
		IronSourceEvents.Raise("onInterstitialAdShowSucceededEvent");
		IronSourceEvents.Raise("onInterstitialAdClosedEvent");
	}

	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
	{
		if (!units.Contains(IronSourceAdUnits.BANNER)) return;
		bannerLoaded = true;
		IronSourceEvents.Raise("onBannerAdLoadedEvent");
	}
	public void displayBanner() { if (bannerLoaded) Console.WriteLine("[ironSource] banner shown"); }
	public void hideBanner() { if (bannerLoaded) Console.WriteLine("[ironSource] banner hidden"); }
}

public static class IronSourceEvents
{
	public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent,
		onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent,
		onBannerAdLoadFailedEvent, onRewardedVideoAdShowFailedEvent;
	public static event Action onBannerAdLoadedEvent, onBannerAdClickedEvent, onBannerAdScreenPresentedEvent,
		onBannerAdScreenDismissedEvent, onBannerAdLeftApplicationEvent;
	public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent,
		onRewardedVideoAdEndedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

	internal static void Raise(string eventName, params object[] args)
	{
		FieldInfo f = typeof(IronSourceEvents).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic);
		(f.GetValue(null) as Delegate)?.DynamicInvoke(args);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// Always true here, on every platform; Unity Ads reports false where ads are not
		/// supported.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		internal static void Clear() { isInitialized = false; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		/// <summary>After init every placement has an ad.</summary>
		public static bool IsReady(string placementId = null) { return isInitialized; }
		/// <summary>The video plays to its end.</summary>
		public static void Show(string placementId, ShowOptions options = null)
		{
			Console.WriteLine("[Unity Ads] video, placement " + placementId);
			// The callback always gets Finished here; with Unity Ads a viewer can skip the video
			// and a show can fail.
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
