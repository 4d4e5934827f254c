using UnityEngine;

/// <summary>
/// The game's saved progress and shared flags. Progress lives in PlayerPrefs and each setter saves,
/// so it survives a restart.
/// </summary>
public class GameConstants {
	public enum WorldLevelGameMode{WORLDMAP_LEVEL1, WORLDMAP_LEVEL2, WORLDMAP_LEVEL3, WORLDMAP_LEVEL4, WORLDMAP_LEVEL5}
	public enum GameMode{WORLDMAP}

	public static WorldLevelGameMode NestedgameMode = WorldLevelGameMode.WORLDMAP_LEVEL1;
	public static GameMode mode;
	public static GameObject CFButtons;
	public static bool isEveryPlayVideoSupported = false;
	public static int MapLevelNo = 1;
	public static int RankMapLevelNo = 1;
	public static int LostMatchTutorial = 0;
	public static int MaximumLevelPlayed;
	public static int initialMaximumLevelPlayed;

	/// <summary>
	/// Prices of fighters 1 to 12 ("Player27" to "Player38"); the first one is free.
	/// </summary>
	public static int[] itemPrice=new int[]{0,100,150,200,250,300,350,400,450,500,550,600};
	/// <summary>
	/// One colour for each belt value: 0, one more at map levels 4, 8, ..., 28 and one at 30.
	/// </summary>
	public static Color[] BeltColor=new Color[]{
		new Color(1,1,1), new Color(1,1,0), new Color(1,0.5f,0), new Color(0,0.6f,0), new Color(0,0,1),
		new Color(0.5f,0,0.5f), new Color(0.45f,0.25f,0.1f), new Color(1,0,0), new Color(0,0,0)};

	static void save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static int getCoins() { return PlayerPrefs.GetInt("Coins", 0); }
	public static void updateCoins(int coins) { save("Coins", coins); }

	public static int getUnlockedItems() { return PlayerPrefs.GetInt("UnlockedItems", 1); }
	public static void setUnlockedItems(int level) { save("UnlockedItems", level); }
	public static int getMaximumLevelPlayed() { return PlayerPrefs.GetInt("MaximumLevelPlayed", 1); }
	public static int getinitialMaximumLevelPlayed() { return PlayerPrefs.GetInt("initialMaximumLevelPlayed", 1); }
	public static void SetStarsCount(string prefix, int level, int stars) { save(prefix + level, stars); }

	public static int getUnlockedRankLevel() { return PlayerPrefs.GetInt("UnlockedRankLevel", 1); }
	public static void setUnlockedRankLevel(int level) { save("UnlockedRankLevel", level); }

	/// <summary>
	/// The saved fighter, 27 to 38.
	/// </summary>
	public static int getCurrentPlayer() { return PlayerPrefs.GetInt("CurrentPlayer", 27); }
	public static void saveCurrentPlayer(int player) { save("CurrentPlayer", player); }
	public static bool isItemUnlocked(string item) { return PlayerPrefs.GetInt(item, 0) == 1; }
	public static void unlockItem(string item) { save(item, 1); }
	/// <summary>
	/// Unlocks every fighter whose price is 0, so the first fighter is always playable.
	/// </summary>
	public static void unlockLimitedItems()
	{
		for (int i = 0; i < itemPrice.Length; i++)
			if (itemPrice[i] == 0)
				unlockItem("Player" + (i + 27));
	}
	public static int getBelt(int slot) { return PlayerPrefs.GetInt("Belt" + slot, 0); }
	public static void setBelt(int slot, int belt) { save("Belt" + slot, belt); }

	public static string getPlayerName() { return PlayerPrefs.GetString("playerName", string.Empty); }
	public static string getTempPlayerName() { return PlayerPrefs.GetString("tempPlayerName", string.Empty); }
	public static void saveCurrentItem(string item, int value) { save(item, value); }
}
