using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Forwards restore requests to AddOnDialog.
/// </summary>
public class RestorePurchasesButton : MonoBehaviour {

	public GameObject addOnsPanel;

	public void ButtonPressed() {
		addOnsPanel.GetComponent<AddOnDialog> ().RestorePurchases ();
	}

	// Use this for initialization
	void Start () {
		// Starts non-interactable. It must be enabled elsewhere before ButtonPressed can fire.
		GetComponent<Button> ().interactable = false;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
