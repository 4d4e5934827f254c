using UnityEngine;

/// <summary>
/// The map levels menu; a level button passes its level number.
/// </summary>
public class LevelsMenuListener : MonoBehaviour {

	public static LevelsMenuListener Share;
	public int CurrentbuttonClicked;

	void Awake () {
		Share = this;
	}

	public void levelButtonClicked (int level) {
		CurrentbuttonClicked = level;
		GameConstants.MapLevelNo = level;
	}
}
