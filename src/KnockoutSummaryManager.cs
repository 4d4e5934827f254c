using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Knockout summary; descriptionText must be set before it is created.
/// </summary>
public class KnockoutSummaryManager : MonoBehaviour {

	public static string descriptionText;
	public Text description;

	void Start () {
		description.text = descriptionText;
	}
}
