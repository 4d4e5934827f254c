using UnityEngine;

/// <summary>
/// Saved knockout progress: the number of rivals beaten in the current run.
/// </summary>
public class UFEGameConstants {
	public static int getKnockoutMatchNumber() { return PlayerPrefs.GetInt("KnockoutMatchNumber", 0); }
	public static void setKnockoutMatchNumber(int number)
	{
		PlayerPrefs.SetInt("KnockoutMatchNumber", number);
		PlayerPrefs.Save();
	}
}
