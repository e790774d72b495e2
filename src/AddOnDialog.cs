/*
 * Relays the store's callbacks to the two expansion panels and keeps the dialog's buttons in step
 * with the store. DisableExpansionSelectionButtons shuts them while a purchase runs, and every
 * store answer turns them back on through EnableExpansionSelectionButtons. Both panels and the
 * Purchaser are fetched from this same GameObject, so they must sit on it. A purchase is recorded
 * as the PlayerPrefs value 1 under the product id, which later decides whether a buy button may
 * come back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Answers the store's callbacks for the add-on dialogs.
/// </summary>
public class AddOnDialog : MonoBehaviour {

	public GameObject restorePurchasesButton;

	public void OnInitialized() {
		GetComponent<Expansion1Panel> ().OnInitialized ();
		GetComponent<Expansion2Panel> ().OnInitialized ();
		// Restore becomes usable only once the store has initialized.
		restorePurchasesButton.GetComponent<Button> ().interactable = true;
	}

	public void OnFailedInitialization(InitializationFailureReason reason) {
		// The same failure text goes to both panels.
		GetComponent<Expansion1Panel> ().expansionPurchasedText.GetComponent<Text> ().text = "The store is not available. Err: " + reason.ToString();
		GetComponent<Expansion2Panel> ().expansionPurchasedText.GetComponent<Text> ().text = "The store is not available. Err: " + reason.ToString();
		EnableExpansionSelectionButtons ();
	}

	public void OnFailedPurchase(string productId, PurchaseFailureReason reason) {
		// An id matching neither expansion reaches no panel, but the buttons are still turned back
		// on.
		if (productId == Purchaser.expansion1) {
			GetComponent<Expansion1Panel> ().OnFailedPurchase (productId, reason);
		} else if (productId == Purchaser.expansion2) {
			GetComponent<Expansion2Panel> ().OnFailedPurchase (productId, reason);
		}
		EnableExpansionSelectionButtons ();
	}

	public void OnSuccessfulPurchase(string productId) {
		// The saved value 1 is what marks an expansion as purchased everywhere else.
		PlayerPrefs.SetInt (productId, 1);
		// Writes the flag to storage at once rather than on quit.
		PlayerPrefs.Save ();
		if (productId == Purchaser.expansion1) {
			GetComponent<Expansion1Panel> ().OnSuccessfulPurchase (productId);
		} else if (productId == Purchaser.expansion2) {
			GetComponent<Expansion2Panel> ().OnSuccessfulPurchase (productId);
		}
		EnableExpansionSelectionButtons ();
	}

	public void RestorePurchases() {
		GetComponent<Purchaser> ().RestorePurchases ();
	}

	/// <summary>
	/// While a purchase is under way no other purchase, preview or restore may start.
	/// </summary>
	public void DisableExpansionSelectionButtons() {
		Expansion1Panel expansion1Panel = GetComponent<Expansion1Panel> ();
		Expansion2Panel expansion2Panel = GetComponent<Expansion2Panel> ();
		expansion1Panel.expansionBuyButton.GetComponent<Button> ().interactable = false;
		expansion1Panel.previewCardsButton.GetComponent<Button> ().interactable = false;
		expansion2Panel.expansionBuyButton.GetComponent<Button> ().interactable = false;
		expansion2Panel.previewCardsButton.GetComponent<Button> ().interactable = false;
		restorePurchasesButton.GetComponent<Button> ().interactable = false;
	}

	/// <summary>
	/// Once the store has answered: a purchased expansion keeps its buy button off.
	/// </summary>
	private void EnableExpansionSelectionButtons() {
		Expansion1Panel expansion1Panel = GetComponent<Expansion1Panel> ();
		Expansion2Panel expansion2Panel = GetComponent<Expansion2Panel> ();
		bool storeReady = GetComponent<Purchaser> ().IsInitialized ();
		expansion1Panel.returnToMainButton.GetComponent<Button> ().interactable = true;
		expansion2Panel.returnToMainButton.GetComponent<Button> ().interactable = true;
		// Preview and return come back even when the store is not ready.
		expansion1Panel.previewCardsButton.GetComponent<Button> ().interactable = true;
		expansion2Panel.previewCardsButton.GetComponent<Button> ().interactable = true;
		// GetInt gives 0 for a product never saved, so an unbought expansion's buy button is on
		// whenever the store is ready.
		expansion1Panel.expansionBuyButton.GetComponent<Button> ().interactable = storeReady && PlayerPrefs.GetInt (Purchaser.expansion1) != 1;
		expansion2Panel.expansionBuyButton.GetComponent<Button> ().interactable = storeReady && PlayerPrefs.GetInt (Purchaser.expansion2) != 1;
		restorePurchasesButton.GetComponent<Button> ().interactable = storeReady;
	}
}
