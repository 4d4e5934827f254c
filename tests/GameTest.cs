using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game anew on the engine stand-in, with the example's layouts.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Host.Reset();
		Console.SetOut(output);
		Game.Setup();
		LoadingScreen.CoinsRewardReceivedok = LoadingScreen.privacyok = false;
		PrivacyPolicyManager.userConsent = PrivacyPolicyManager.PrivacyPolicy = 0;
		AdConstants.isRewardedAd = AdConstants.sawRewardedAd = false;
		AdConstants.shouldBannerShowInMatch = 1;
		LogDebugger.myLog = null;
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Output { get { return output.ToString(); } }
	protected static int Count(string text, string part) { return text.Split(part).Length - 1; }
	protected static GameObject Named(string name) { return Host.world.FirstOrDefault(g => g.name == name); }
	protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

	/// <summary>A second start: the startup dialogs were done.</summary>
	protected static void DialogsDone()
	{
		PlayerPrefs.SetInt("Privacy_Policy", 0);
		PlayerPrefs.SetInt("Rewarded_CoinsDialog", 0);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Host.Step();
		Host.Step();
	}

	/// <summary>Scene 1: the bridge on the main camera has opened the main menu.</summary>
	protected static UFEBridgeScript Menu()
	{
		Load(1);
		return UFEBridgeScript.instance;
	}

	/// <summary>Scene 0's ad object, its listeners initialised.</summary>
	protected static AdController Ads()
	{
		Load(0);
		return Game.Ui.GetComponent<AdController>();
	}

	protected static T Make<T>(string name) where T : Component { return Game.Make(name).AddComponent<T>(); }
}
