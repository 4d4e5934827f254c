/*
 * Exercises small scene behaviours one at a time: log capture, the blood and low-power overlays,
 * opponent spawning, the camera follow, a delayed animator start, self-destruction, button sounds,
 * the stats reset and the generic singleton. Each test builds its objects inactive with Make or
 * Game.Make and wires their fields. It then activates them so that their start logic runs during
 * the next Host.Step or Host.Run. IdleReceiver records whether playIdleAnimation was received,
 * which lets the spawn test check that the holder was told to idle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IdleReceiver : MonoBehaviour
{
	public bool played;
	/// <summary>
	/// played turns true when playIdleAnimation runs, and the opponent spawn test reads it.
	/// </summary>
	void playIdleAnimation() { played = true; }
}

public class BehaviourTests : GameTest
{
	[Fact]
	public void LogCaptureAppendsEveryMessageAndOutlivesTheScene()
	{
		LogDebugger log = Make<LogDebugger>("Log");
		log.gameObject.SetActive(true);
		Debug.Log("first");
		Debug.LogWarning("second");
		// Loading scene 1 neither clears myLog nor destroys the capture object, so the third
		// message is added after the first two.
		Load(1);
		Debug.Log("third");
		// Each captured message, warnings included, is added with a leading newline.
		Assert.StartsWith("\nfirst\nsecond\n", LogDebugger.myLog);
		Assert.EndsWith("\nthird", LogDebugger.myLog);
		Assert.True(log);
	}

	[Fact]
	public void BloodShowsLaterFadesAndHidesAndOnlyOneManagerStays()
	{
		InGameEffectsMenuManager effects = Make<InGameEffectsMenuManager>("Effects");
		effects.ownPlayerBlood = Game.Child(effects.gameObject, "OwnBlood");
		effects.opponentPlayerBlood = Game.Child(effects.gameObject, "OpponentBlood");
		effects.ownPlayerLowPowerBlood = Game.Child(effects.gameObject, "LowPower");
		Image blood = effects.ownPlayerBlood.AddComponent<Image>();
		effects.ownPlayerBlood.SetActive(false);
		effects.opponentPlayerBlood.SetActive(false);
		effects.gameObject.SetActive(true);
		effects.displayOwnPlayerBoold();
		effects.displayOpponentPlayerBoold();
		// At 0.15 neither overlay is shown yet. By 0.25 both are shown and the own overlay is
		// fully opaque.
		Host.Run(0.15f);
		Assert.False(effects.ownPlayerBlood.activeSelf);
		Host.Run(0.1f);
		Assert.True(effects.ownPlayerBlood.activeSelf && effects.opponentPlayerBlood.activeSelf);
		Assert.Equal(1f, blood.color.a);
		// By 0.95 the own overlay has faded to alpha 0 and both overlays are hidden again.
		Host.Run(0.7f);
		Assert.False(effects.ownPlayerBlood.activeSelf || effects.opponentPlayerBlood.activeSelf);
		Assert.Equal(0f, blood.color.a);

		effects.displayOwnLowPowerSprite();
		Assert.True(effects.ownPlayerLowPowerBlood.activeSelf);
		effects.hideOwnLowPowerSprite();
		Assert.False(effects.ownPlayerLowPowerBlood.activeSelf);

		// A second manager removes its own object once started, so instance stays the first
		// manager.
		Make<InGameEffectsMenuManager>("Effects2").gameObject.SetActive(true);
		Host.Step();
		Assert.Null(Named("Effects2"));
		Assert.Same(effects, InGameEffectsMenuManager.instance);
	}

	[Fact]
	public void OpponentSpawnsUnderItsHolderAndIdles()
	{
		// team2 = 3 selects the prefab path Prefabs/Opponents/Opponent_3, which is registered on
		// the next line.
		ControllerScript.team2 = 3;
		Host.RegisterPrefab("Prefabs/Opponents/Opponent_3", () => Game.Make("Opponent"));
		IdleReceiver holder = Make<IdleReceiver>("Holder");
		holder.gameObject.AddComponent<EnemyInstantiationScript>();
		holder.gameObject.SetActive(true);
		// The spawned opponent is expected as the holder's first child, named mixamorig:Hips, with
		// x scale 0.8372937 and local height about 1.142179.
		Transform hips = holder.transform.children[0];
		Assert.Equal("mixamorig:Hips", hips.name);
		Assert.Equal(0.8372937f, hips.localScale.x);
		Assert.Same(holder.transform, hips.parent);
		Assert.Equal(1.142179f, hips.localPosition.y, 4);
		Assert.True(holder.played);
	}

	[Fact]
	public void CameraEasesBehindTheTargetAndLooksAtIt()
	{
		GameObject target = new GameObject("Target");
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		SmoothFollow follow = Make<SmoothFollow>("Camera");
		follow.target = target.transform;
		follow.transform.position = new Vector3(0, 0, -10);
		follow.gameObject.SetActive(true);
		// After one step the camera has turned 4.5 of the target's 90 degrees and risen 5/30.
		Host.Step();
		Assert.Equal(4.5f, follow.transform.eulerAngles.y, 2);
		Assert.Equal(5f / 30, follow.transform.position.y, 3);
		// Once settled, the camera sits 10 behind the turned target and 5 above it, at (-10, 5,
		// 0). Looking at the origin from there gives the direction (10, -5, 0) divided by its
		// length, √125 ≈ 11.1803.
		Host.Run(10);
		Vector3 p = follow.transform.position;
		Assert.Equal(-10f, p.x, 2);
		Assert.Equal(5f, p.y, 2);
		Assert.Equal(0f, p.z, 2);
		Vector3 look = follow.transform.rotation * Vector3.forward;
		Assert.Equal(10 / 11.1803f, look.x, 3);
		Assert.Equal(-5 / 11.1803f, look.y, 3);
	}

	[Fact]
	public void SmallBehavioursDoTheirOneThing()
	{
		GameObject fighter = Game.Make("Fighter");
		Animator animator = fighter.AddComponent<Animator>();
		animator.enabled = false;
		fighter.AddComponent<SetupMyPlayerValues>();
		GameObject once = Game.Make("Once");
		once.AddComponent<DestroySelf>();
		fighter.SetActive(true);
		once.SetActive(true);
		Host.Step();
		// DestroySelf removes its object within the first step.
		Assert.Null(Named("Once"));
		// The fighter's animator is still off at 0.4 and has been enabled by 0.6.
		Host.Run(0.4f);
		Assert.False(animator.enabled);
		Host.Run(0.2f);
		Assert.True(animator.enabled);

		BtnFX fx = Make<BtnFX>("Button");
		fx.myFx = fx.gameObject.AddComponent<AudioSource>();
		fx.clickFx = new AudioClip { name = "Click" };
		fx.ClickSound();
		Assert.EndsWith("[Sound] Click\n", Output);

		// resetStatsData sets both counters, each given 4 here, back to zero.
		GameStatsScript.ownTeamGoals = GameStatsScript.otherTeamPasses = 4;
		GameStatsScript.resetStatsData();
		Assert.Equal(0, GameStatsScript.ownTeamGoals + GameStatsScript.otherTeamPasses);

		// Reading Instance with no manager present creates one named AnalyticsManager. After
		// Host.Reset, a manager placed in the scene becomes Instance when activated.
		AnalyticsManager made = AnalyticsManager.Instance;
		Assert.Equal("AnalyticsManager", made.name);
		Assert.Same(made, GenericSingletonClass<AnalyticsManager>.Instance);
		Host.Reset();
		AnalyticsManager placed = Make<AnalyticsManager>("Placed");
		placed.gameObject.SetActive(true);
		Assert.Same(placed, AnalyticsManager.Instance);
	}
}
