// Stand-in for the fighting engine asset the code calls UFE (an engine, not rebuilt): its game modes,
// character list, selection screens, screen bases and battle GUI, with only the members the game's
// scripts call. The fight itself is the engine's: whoever plays it ends it with its result.
using System;
using System.Linq;
using UnityEngine;

public enum GameMode { VersusMode, KnockoutMode, MapMode, RankMode, WorldMapMode, ModesMenu }

public class MecanimControl
{
	public enum AnimationType { Legacy, Mecanim }
}

public class CharacterInfoEditor
{
	public class BasicMoveInfo { public AnimationClip clip1; }
	public class BasicMoves { public BasicMoveInfo idle = new BasicMoveInfo(); }
	public class MoveSetData { public BasicMoves basicMoves = new BasicMoves(); }

	public class CharacterInfo : ScriptableObject
	{
		public string characterName;
		public GameObject characterPrefab;
		public AnimationClip selectionAnimation;
		public MoveSetData[] moves = { new MoveSetData() };
		public MecanimControl.AnimationType animationType = MecanimControl.AnimationType.Mecanim;
		public Avatar avatar;
		public bool applyRootMotion;
	}
}

public class GlobalInfo
{
	public CharacterInfoEditor.CharacterInfo[] characters = new CharacterInfoEditor.CharacterInfo[0];
	public int currentRound = 1;
	public CharacterInfoEditor.CharacterInfo player1Character, player2Character;
}

public static class UFE
{
	public static GameMode gameMode;
	public static GlobalInfo config = new GlobalInfo();

	internal static void Clear() { config = new GlobalInfo(); gameMode = GameMode.VersusMode; }

	public static void SetCPU(int player, bool cpuToggle)
	{
		Console.WriteLine("[UFE] player " + player + (cpuToggle ? " is the CPU" : " is human"));
	}
	public static void StartPlayerVersusCpu()
	{
		gameMode = GameMode.VersusMode;
		SetCPU(1, false);
		SetCPU(2, true);
	}
	public static CharacterInfoEditor.CharacterInfo[] GetVersusModeSelectableCharacters() { return config.characters.ToArray(); }
	/// <summary>Runs the action after that many seconds of frames.</summary>
	public static void DelayLocalAction(Action action, float seconds) { Host.Schedule(seconds, action, null); }
	public static void PlayMusic(AudioClip music) { Console.WriteLine("[UFE] music " + music?.name); }
	public static void PlaySound(AudioClip sound) { Console.WriteLine("[UFE] sound " + sound?.name); }
	public static void StopSounds() { Console.WriteLine("[UFE] sounds stopped"); }
	public static void DisableCanvasScaler() { }
}

/// <summary>The engine's screen base. There is no input device, so navigation reads none.</summary>
public class UFEScreen : MonoBehaviour
{
	public GameObject highlightedOption;
	public virtual void DoFixedUpdate() { }
	public virtual void OnShow() { }
	public void DefaultNavigationSystem(AudioClip moveCursorSound, AudioClip selectSound, AudioClip cancelSound, Action cancelAction) { }
	public GameObject FindFirstSelectable() { return transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.activeSelf); }
	public void HighlightOption(GameObject option, object pointerEvent)
	{
		highlightedOption = option;
		Console.WriteLine("[UFE] highlight " + option?.name);
	}
	public void GoToMainMenu() { Console.WriteLine("[UFE] main menu"); }
}

public class VersusModeScreen : UFEScreen { }
public class VersusModeAfterBattleScreen : UFEScreen { }

public class CharacterSelectionScreen : MonoBehaviour
{
	public CharacterInfoEditor.CharacterInfo[] selectableCharacters = new CharacterInfoEditor.CharacterInfo[0];
	int picks;

	/// <summary>The first pick is player 1's, the next player 2's.</summary>
	public void TrySelectCharacter(int characterIndex)
	{
		CharacterInfoEditor.CharacterInfo picked = selectableCharacters[characterIndex];
		if (picks++ % 2 == 0) UFE.config.player1Character = picked;
		else UFE.config.player2Character = picked;
		Console.WriteLine("[UFE] player " + (picks % 2 == 1 ? 1 : 2) + " picks " + picked.characterName);
	}
}

public class StageSelectionScreen : MonoBehaviour
{
	/// <summary>Starts the fight between the two picks; the engine's battle GUI comes up.</summary>
	public void TrySelectStage()
	{
		Console.WriteLine("[UFE] fight: " + UFE.config.player1Character?.characterName + " vs " + UFE.config.player2Character?.characterName);
		new GameObject("BattleGUI").AddComponent<DefaultBattleGUI>();
	}
}

/// <summary>The battle GUI; bar is its star bar (1 to 3) at the end of a fight.</summary>
public class DefaultBattleGUI : MonoBehaviour
{
	public static DefaultBattleGUI Share;
	public int bar;
	void Awake() { Share = this; }
}
