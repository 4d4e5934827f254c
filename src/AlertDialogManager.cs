using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Alert dialog. The statics must be set before the dialog is created because Start reads them.
/// </summary>
public class AlertDialogManager : MonoBehaviour {

	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static string descriptionText;
	public static bool enableCloseButton;
	public static bool shouldShowCoinWidget;

	public Text description;
	public GameObject closeButton;
	public GameObject coinWidget;

	void Start () {
		description.text = descriptionText;
		closeButton.SetActive (enableCloseButton);
		coinWidget.SetActive (shouldShowCoinWidget);
	}

	public void confirmButtonClicked () {
		if (AlertDialogConfirmButtonClicked != null) {
			AlertDialogConfirmButtonClicked ();
		}
		Destroy (transform.root.gameObject);
	}

	public void closeButtonClicked () {
		Destroy (transform.root.gameObject);
	}
}
