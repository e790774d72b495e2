using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Answers the store's callbacks for the add-on dialogs.
/// </summary>
public class AddOnDialog : MonoBehaviour {
	public void OnInitialized() { }
	public void OnFailedInitialization(InitializationFailureReason reason) { }
	public void OnFailedPurchase(string productId, PurchaseFailureReason reason) { }
	public void OnSuccessfulPurchase(string productId) { }
	public void RestorePurchases() { }
	public void DisableExpansionSelectionButtons() { }
}
