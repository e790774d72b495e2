/*
 * Runs the store panel for the second add-on, in the same way as the first add-on's panel but with
 * its own product ID, card range and fallback price. The Purchaser on the same GameObject supplies
 * the price and performs the purchase. Start disables buying until the store is initialized and
 * marks the add-on as bought when PlayerPrefs says so. The three On methods take the store's
 * results and update the button and status text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BballGlobalsAndUtils;

public class Expansion2Panel : MonoBehaviour {

	public GameObject returnToMainButton;
	public GameObject previewCardsButton;
	public GameObject expansionBuyButton;
	public GameObject expansionPurchasedText;
	public GameObject expansionPriceText;
	public GameObject samplePhotoPanel;
	public GameObject oneLineDescPanel;
	public GameObject mainDescPanel;
	public GameObject cardViewer;

	/// <summary>
	/// Purchaser gives an empty string when the store is not ready, the product is missing, or its
	/// metadata is a placeholder; in each of those cases the fixed text is shown. Otherwise the
	/// text is the localized price followed by a space and the currency code.
	/// </summary>
	public void SetExpansionPriceText() {
		string priceString = string.Empty;
		if (GetComponent<Purchaser> ().IsInitialized ()) {
			priceString = GetComponent<Purchaser> ().GetLocalizedPriceString (Purchaser.expansion2);
		} 
		if (priceString.Length > 0) {
			expansionPriceText.GetComponent<Text> ().text = "Price: " + priceString;
		} else {
			expansionPriceText.GetComponent<Text> ().text = "Price: $1.49 USD";
		}
	}

	/// <summary>
	/// The viewer is emptied first so only this add-on's cards show: the 15 cards numbered 136
	/// through 150 inclusive.
	/// </summary>
	public void AddOnViewCardsClicked() {
		cardViewer.GetComponent<ZoomPanel> ().DeleteAllCards ();
		for (int i = 136; i <= 150; i++) {
			cardViewer.GetComponent<ZoomPanel> ().AddCard (i, true);
		}
		cardViewer.SetActive (true);
	}

	/// <summary>
	/// The status text and disabled buttons cover the gap until the store answers. Both buttons are
	/// disabled so the user can neither leave nor buy twice during the wait.
	/// </summary>
	public void OnPurchaseClicked() {
		expansionPurchasedText.GetComponent<Text> ().text = "Please wait...";
		returnToMainButton.GetComponent<Button> ().interactable = false;
		expansionBuyButton.GetComponent<Button> ().interactable = false;
		GetComponent<AddOnDialog> ().DisableExpansionSelectionButtons ();
		// Logs whether Purchaser's addOnDialog reference is assigned; Purchaser uses that
		// reference to report every purchase result.
		if (GetComponent<Purchaser> ().addOnDialog == null) {
			Debug.Log("OnPurchaseClicked() - AddOnDialog is null.");
			} else {
			Debug.Log("OnPurchaseClicked() - AddOnDialog is NOT null.");
		}

		GetComponent<Purchaser> ().BuyProductID (Purchaser.expansion2);
	}

	/// <summary>
	/// Enables buying and replaces the fallback price with the store's price, which now exists.
	/// </summary>
	public void OnInitialized() {
		expansionBuyButton.GetComponent<Button> ().interactable = true;
		SetExpansionPriceText ();
	}

	public void OnFailedPurchase(string productId, UnityEngine.Purchasing.PurchaseFailureReason err) {
		expansionPurchasedText.GetComponent<Text> ().text = "Purchase attempt has failed. Err: " + err.ToString();
	}

	public void OnSuccessfulPurchase(string productId) {
		expansionBuyButton.GetComponent<Button> ().interactable = false;
		expansionPurchasedText.GetComponent<Text> ().text = "You have purchased this add-on.";
	}

	// Use this for initialization
	void Start () {
		// Start state: buying is disabled and the status text is empty until ownership or store
		// readiness says otherwise.
		expansionBuyButton.GetComponent<Button> ().interactable = false;
		expansionPurchasedText.GetComponent<Text> ().text = string.Empty;
		// A missing key reads as 0, so the add-on counts as owned only when a 1 has been stored
		// under its product ID.
		if (PlayerPrefs.GetInt (Purchaser.expansion2) == 1) {
			expansionBuyButton.SetActive (false);
			expansionPurchasedText.GetComponent<Text> ().text = "You have purchased this add-on.";
		}
		// Covers the case where the store initialized before this panel's Start ran.
		if (GetComponent<Purchaser> ().IsInitialized ()) {
			OnInitialized ();
		}
		if (!MainMenu.isTablet ()) {
			expansionBuyButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			previewCardsButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			expansionPurchasedText.GetComponent<Text> ().resizeTextForBestFit = true;
			oneLineDescPanel.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			expansionPriceText.GetComponent<Text> ().resizeTextForBestFit = true;
			mainDescPanel.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			// On phone-sized screens the sample photo is dropped so the best-fit text has space.
			samplePhotoPanel.gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
