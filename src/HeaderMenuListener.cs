using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The header bar on the object tagged "Header": coins, the fighter's avatar and the stage markers.
/// </summary>
public class HeaderMenuListener : MonoBehaviour {

	public static HeaderMenuListener Share;
	public GameObject[] stages;
	public int prevCoins;
	public Text coinsLabel;
	public Image avatar;
	/// <summary>
	/// One avatar for each fighter, 27 to 38.
	/// </summary>
	public Sprite[] avatars;

	void Awake () {
		Share = this;
	}

	public void updateCoins () {
		coinsLabel.text = "" + GameConstants.getCoins ();
	}

	public void ChangeAvatar () {
		avatar.sprite = avatars [GameConstants.getCurrentPlayer () - 27];
	}
}
