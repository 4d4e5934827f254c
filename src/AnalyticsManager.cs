/*
 * Sends the game's analytics events. Each method packs its arguments into a new dictionary keyed
 * by argument name and passes it to Analytics.CustomEvent under a fixed event name, so one call
 * records one event. The shared instance comes from GenericSingletonClass. The two consent methods
 * use the same event name and differ only in the consent value, yes or no.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's analytics events; each method sends one custom event with its arguments.
/// </summary>
public class AnalyticsManager : GenericSingletonClass<AnalyticsManager> {

	public enum rewardedstate{FREE_COINS}
	public enum levelState{LEVEL_STARTED, LEVEL_ENDED, HIGH_LEVEL_ENDED}

	public void rewarded_watch (rewardedstate state, int level, int player) {
		Analytics.CustomEvent ("RewardedWatch", new Dictionary<string, object> { { "state", state }, { "level", level }, { "player", player } });
	}

	/// <summary>
	/// All three levelState values go under the one LevelStatus event; only the state entry tells
	/// them apart.
	/// </summary>
	public void LevelStatus (levelState state, int level) {
		Analytics.CustomEvent ("LevelStatus", new Dictionary<string, object> { { "state", state }, { "level", level } });
	}

	public void characterDeath (int level, int player) {
		Analytics.CustomEvent ("CharacterDeath", new Dictionary<string, object> { { "level", level }, { "player", player } });
	}

	public void characterUnlock (int player) {
		Analytics.CustomEvent ("CharacterUnlock", new Dictionary<string, object> { { "player", player } });
	}

	public void rateus () {
		Analytics.CustomEvent ("RateUs", new Dictionary<string, object> { { "rateus", 1 } });
	}

	public void adsServed (string adType) {
		Analytics.CustomEvent ("AdsServed", new Dictionary<string, object> { { "adType", adType } });
	}

	public void PrivacyPolicyConsentYes () {
		Analytics.CustomEvent ("PrivacyPolicyConsent", new Dictionary<string, object> { { "consent", "yes" } });
	}

	public void PrivacyPolicyConsentNo () {
		Analytics.CustomEvent ("PrivacyPolicyConsent", new Dictionary<string, object> { { "consent", "no" } });
	}

	public void PrivacyPolicyDocumentReading () {
		Analytics.CustomEvent ("PrivacyPolicyDocumentReading", new Dictionary<string, object> { { "reading", 1 } });
	}
}
