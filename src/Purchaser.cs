using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BballGlobalsAndUtils;

/// <summary>
/// Wraps Unity IAP for the two add-ons and reports every result to the AddOnDialog on addOnDialog.
/// addOnDialog must be assigned before any callback arrives.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
    
    /// <summary>
    /// These IDs must match the products set up in the store and the PlayerPrefs keys read by the
    /// expansion panels.
    /// </summary>
    public static string expansion1 = "bball2045_expansion1_4";
    public static string expansion2 = "bball2045_expansion2_3";

	// Use this for initialization
	void Start () {
		Debug.Log ("Purchaser.Start() - calling InitializePurchasing()");
		InitializePurchasing ();
	}

	private IStoreController m_StoreController;          // The Unity Purchasing system.
	private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public GameObject addOnDialog;

	/// <summary>
	/// Guarded so repeated calls don't start a second initialization. Both products are
	/// non-consumable, so they stay owned once bought.
	/// </summary>
	public void InitializePurchasing() {
		if (IsInitialized()){
			return;
		}
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		builder.AddProduct (expansion1, ProductType.NonConsumable);
		builder.AddProduct (expansion2, ProductType.NonConsumable);
		Debug.Log ("Purchaser.InitializePurchasing() - calling UnityPurchasing.Initialize()");
		UnityPurchasing.Initialize (this, builder);
	}


	/// <summary>
	/// Both references are set together in OnInitialized, so either one being null means setup
	/// hasn't finished or has failed.
	/// </summary>
	public bool IsInitialized(){
		return (m_StoreController != null && m_StoreExtensionProvider != null);
	}

	/// <summary>
	/// Precondition: IsInitialized() must be true, because m_StoreController is dereferenced
	/// unchecked. It returns an empty string for an unknown ID or a "Fake description" product, and
	/// callers then show their own price text.
	/// </summary>
	public string GetLocalizedPriceString(string productId) {
		string priceString = string.Empty;
		Product product = m_StoreController.products.WithID(productId);
		if (product != null) {
			if (product.metadata.localizedDescription != "Fake description") {
				// For example, "$2.99" and "USD" give "$2.99 USD".
				priceString = product.metadata.localizedPriceString + " " + product.metadata.isoCurrencyCode;
			}
		} 
		return priceString;
	}

	/// <summary>
	/// Every outcome is reported. Success and store failures arrive later through ProcessPurchase
	/// or OnPurchaseFailed, while lookup and initialization failures are reported to the dialog
	/// here.
	/// </summary>
	public void BuyProductID(string productId){
		Debug.Log ("BuyProductID() - Attempting to purchase product: " + productId);
		if (IsInitialized ()) {
			Debug.Log ("BuyProductID() - Recognized - Product Count = " + m_StoreController.products.all.Length);
			for (int i = 0; i < m_StoreController.products.all.Length; i++) {
				Debug.Log ("BuyProductID() - product[" + i + "].id = " + m_StoreController.products.all [i].definition.id);
				Debug.Log ("BuyProductID() - product[" + i + "].storeSpecificId = " + m_StoreController.products.all [i].definition.storeSpecificId);
				Debug.Log ("BuyProductID() - product[" + i + "].availableToPurchase = " + m_StoreController.products.all [i].availableToPurchase);
			}
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);
			if (product != null) {
				Debug.Log ("BuyProductID() - Product found");
				Debug.Log ("BuyProductID() - Product.toString() = " + product.ToString());
			}
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through OnPurchaseComplete or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
				// Otherwise ...
			else {
				// ... report the product look-up failure situation  
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(productId, UnityEngine.Purchasing.PurchaseFailureReason.ProductUnavailable);
			}
		}
			// Otherwise ...
		else {
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
			Debug.Log ("BuyProductID FAIL. Not initialized.");
			addOnDialog.GetComponent<AddOnDialog>().OnFailedInitialization(UnityEngine.Purchasing.InitializationFailureReason.PurchasingUnavailable);
		}
	}

	/// <summary>
	/// Apple platforms only. Restored products come back through ProcessPurchase, not through the
	/// callback below.
	/// </summary>
	public void RestorePurchases(){
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {

			// ... begin restoring purchases
			Debug.Log ("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on Apple5 Mobile, OSX while
				// loading Inventory, then no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} 
		// Otherwise ...
		else {
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log ("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// The fields are set before the dialog is notified, so any IsInitialized() check it makes
		// returns true.
		addOnDialog.GetComponent<AddOnDialog>().OnInitialized();
	}

	/// <summary>
	/// Reported to the dialog so the UI can leave its waiting state.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error) {
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
		addOnDialog.GetComponent<AddOnDialog>().OnFailedInitialization(error);
	}

	/// <summary>
	/// Returning Complete tells the store the purchase is delivered, so it is not re-sent at the
	/// next launch.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		Debug.Log (string.Format ("Entering ProcessPurchase(). Product: '{0}'", args.purchasedProduct.definition.id));
		// A non-consumable product has been purchased by this user.
		if (String.Equals (args.purchasedProduct.definition.id, expansion1, StringComparison.Ordinal) ||
		    String.Equals (args.purchasedProduct.definition.id, expansion2, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Reward player appropriately -- e.g. unlock items, refresh UI, etc.
			addOnDialog.GetComponent<AddOnDialog>().OnSuccessfulPurchase(args.purchasedProduct.definition.id);
		}
		// Otherwise ... 
		else {
			// ... report the unrecognized Product ID in Unity Console.
			Debug.Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			// Pauses the Editor when an unknown product arrives.
			Debug.Break();
			addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(args.purchasedProduct.definition.id, PurchaseFailureReason.DuplicateTransaction);
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Reports the store-specific ID rather than the general product ID.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// A product purchase attempt did not succeed. Check failureReason for more detail. 
		// Consider sharing this reason with the user to guide their troubleshooting actions.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		addOnDialog.GetComponent<AddOnDialog>().OnFailedPurchase(product.definition.storeSpecificId, failureReason);
	}
} // end class
