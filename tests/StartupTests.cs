/*
 * Tests the startup flow under a stepped host. The splash scene (0) moves to scene 1 after about
 * six seconds unless a dialog is due or one has finished. Finishing the language panel opens the
 * privacy dialog, then the coins dialog, or routes straight on. The privacy buttons save consent,
 * log analytics and open links. State comes from PlayerPrefs keys; Host.Reset plus Game.Setup
 * starts a fresh case inside one test.
 */
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void SplashLoadsTheNextSceneAfterSixSecondsAndSwitchesItsPanelOff()
	{
		DialogsDone();
		Load(0);
		// Keeps the splash object across the scene load so its panel can still be checked
		// afterwards.
		Object.DontDestroyOnLoad(Game.Splash);
		// 5.8 s and then 0.3 s bracket the six-second mark: still scene 0 at 5.8 s, scene 1 at 6.1
		// s.
		Host.Run(5.8f);
		Assert.Equal(0, Scene);
		Host.Run(0.3f);
		Assert.Equal(1, Scene);
		Assert.False(Game.Splash.GetComponent<LoadingScreen>().uipanel.activeSelf);
	}

	[Fact]
	public void SplashStaysWhileAConsentDialogIsDueOrADialogFinished()
	{
		Load(0);
		// Without DialogsDone, seven seconds pass the delay and the scene still stays 0.
		Host.Run(7);
		Assert.Equal(0, Scene);

		Host.Reset();
		Game.Setup();
		// Marking only the coins dialog as done still keeps the splash from routing.
		PlayerPrefs.SetInt("Rewarded_CoinsDialog", 0);
		Load(0);
		Host.Run(7);
		Assert.Equal(0, Scene);

		Host.Reset();
		Game.Setup();
		DialogsDone();
		// The scene also stays 0 when this static flag is set, even with every dialog done.
		LoadingScreen.CoinsRewardReceivedok = true;
		Load(0);
		Host.Run(7);
		Assert.Equal(0, Scene);
	}

	[Fact]
	public void LanguageDoneWithNoDialogDueSavesConsentAndLoadsTheNextScene()
	{
		DialogsDone();
		Load(0);
		Game.LanguagePanel.GetComponent<LanguagePanelManager>().onClickDone();
		Assert.False(Game.LanguagePanel.activeSelf);
		// The scene change only shows after a host step, not during the click.
		Host.Step();
		Assert.Equal(1, Scene);
		Assert.True(PlayerPrefs.HasKey("userConsent"));
		// The -1 default tells an unset key apart from a stored 0.
		Assert.Equal(0, PlayerPrefs.GetInt("userConsent", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Privacy_Policy", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("Rewarded_CoinsDialog", -1));
	}

	[Fact]
	public void LanguageDoneOpensThePrivacyDialogFirstThenTheCoinsDialog()
	{
		Load(0);
		Game.LanguagePanel.GetComponent<LanguagePanelManager>().onClickDone();
		Assert.True(Game.PrivacyDialog.activeSelf);
		Assert.False(Game.CoinsDialog.activeSelf);

		Host.Reset();
		Game.Setup();
		// Marking privacy done makes the same click open the coins dialog instead.
		PlayerPrefs.SetInt("Privacy_Policy", 0);
		Load(0);
		Game.LanguagePanel.GetComponent<LanguagePanelManager>().onClickDone();
		Assert.False(Game.PrivacyDialog.activeSelf);
		Assert.True(Game.CoinsDialog.activeSelf);
	}

	static PrivacyPolicyManager OpenPrivacy()
	{
		// The coins dialog counts as done, so leaving privacy routes straight to scene 1.
		PlayerPrefs.SetInt("Rewarded_CoinsDialog", 0);
		Load(0);
		Game.LanguagePanel.GetComponent<LanguagePanelManager>().onClickDone();
		return Game.PrivacyDialog.GetComponent<PrivacyPolicyManager>();
	}

	[Fact]
	public void PrivacyOkStoresConsentAndRoutesOn()
	{
		OpenPrivacy().okButtonClicked();
		Assert.False(Game.PrivacyDialog.activeSelf);
		Host.Step();
		Assert.Equal(1, Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("userConsent"));
		Assert.False(AdConstants.shoudDisplayPolicies());
		Assert.Contains("PrivacyPolicyConsent {consent: yes}", Output);
		Assert.Contains("OkButtonClickedPrivacyPolicy", Output);
	}

	[Fact]
	public void PrivacyNoKeepsConsentZero()
	{
		OpenPrivacy().noButtonClicked();
		Host.Step();
		Assert.Equal(1, Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("userConsent", -1));
		Assert.Contains("PrivacyPolicyConsent {consent: no}", Output);
	}

	[Fact]
	public void PrivacyDialogHidesItselfOncePoliciesWereAccepted()
	{
		PlayerPrefs.SetInt("Privacy_Policy", 0);
		// Builds the dialog tree by hand; activating the root runs the manager's startup.
		GameObject root = Game.Make("Dialogs");
		root.AddComponent<AdloadPlistJsonData>();
		GameObject dialog = Game.Child(root, "Privacy");
		dialog.AddComponent<PrivacyPolicyManager>();
		root.SetActive(true);
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void PrivacyButtonOpensTheLinkItsFlagsChoose()
	{
		PrivacyPolicyManager privacy = OpenPrivacy();
		AdloadPlistJsonData flags = Game.Dialogs.GetComponent<AdloadPlistJsonData>();
		privacy.privacyButtonClicked();
		flags.FightingArenaPP = true;
		privacy.privacyButtonClicked();
		flags.FinalPunchPP = true;
		privacy.privacyButtonClicked();
		// The first click opens link 3. The second, with FightingArenaPP, logs the reading event
		// and opens link 2. The third, with both flags, ends on link 1.
		Assert.Contains("privacy-policy-3\n[Analytics] PrivacyPolicyDocumentReading {reading: 1}\n[OpenURL] https://docs.example/privacy-policy-2\n", Output);
		Assert.EndsWith("privacy-policy-1\n", Output);
	}
}
