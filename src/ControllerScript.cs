using UnityEngine;

/// <summary>
/// Match settings shared through statics.
/// </summary>
public class ControllerScript {
	/// <summary>
	/// The opponent number that EnemyInstantiationScript spawns.
	/// </summary>
	public static int team2 = 1;

	public static bool hasUserRatedApp() { return PlayerPrefs.GetInt("UserRatedApp", 0) == 1; }
}
