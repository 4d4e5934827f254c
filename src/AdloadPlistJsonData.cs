using UnityEngine;

/// <summary>
/// Root of the startup dialogs. Each dialog is offered only while it is due.
/// </summary>
public class AdloadPlistJsonData : MonoBehaviour {

	public GameObject privacypolicyDialog;
	public GameObject rewardedCoinsDialog;
	// Pick the privacy policy link; the first true one wins.
	public bool FinalPunchPP;
	public bool FightingArenaPP;
	public bool showprivacypolicyDialog;
	public bool showrewardedCoinsDialog;

	void Awake () {
		showprivacypolicyDialog = AdConstants.shoudDisplayPolicies ();
		showrewardedCoinsDialog = AdConstants.shoudDisplayRewardedCoinsDialog ();
	}
}
