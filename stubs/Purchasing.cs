// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Security): a billing service that is not
// rebuilt. Initialize answers on the next frame with the products that were added; every purchase is answered
// unpaid (OnPurchaseFailed, PaymentDeclined) and restoring finds nothing. Only a test's own call to
// StoreTestHooks.ApproveNextPurchase() lets exactly one purchase through; nothing else can approve one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		/// <summary>
		/// The purchasing modules are ignored. In Unity IAP they decide which store implementation
		/// is used.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public string localizedTitle { get; }
		public string localizedDescription { get; }
		public string isoCurrencyCode { get; }

		internal ProductMetadata(string price, string title, string description, string currency)
		{
			localizedPriceString = price; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currency;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		/// <summary>
		/// This is always true here. In Unity IAP it reflects whether the store actually returned
		/// the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// The price, title and currency are fixed values. Unity IAP fills this metadata from
			// the store's own product data.
			metadata = new ProductMetadata("0.99", definition.id, "Stand-in store product " + definition.id, "USD");
		}

		public override string ToString() { return "Product " + definition.id; }
	}

	public class ProductCollection
	{
		readonly Product[] products;

		internal ProductCollection(Product[] products) { this.products = products; }

		public Product[] all { get { return products; } }

		public Product WithID(string id)
		{
			foreach (Product p in products) if (p.definition.id == id) return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition d in builder.products) products.Add(new Product(d));
			StandInStore store = new StandInStore(listener, new ProductCollection(products.ToArray()));
			Engine.Later(() =>
			{
				if (!StandInStore.Alive(listener)) return;
				if (products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else listener.OnInitialized(store, store);
			});
		}
	}

	// Test hook: lets the next single purchase through. Only tests call this; the game, the host and any
	// setting or option cannot.
	public static class StoreTestHooks
	{
		static bool approveNext;

		public static void ApproveNextPurchase() { approveNext = true; }

		internal static bool TakeApproval()
		{
			bool a = approveNext;
			approveNext = false;
			return a;
		}

		internal static void Clear() { approveNext = false; }
	}

	sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly ProductCollection collection;

		internal StandInStore(IStoreListener listener, ProductCollection collection) { this.listener = listener; this.collection = collection; }

		internal static bool Alive(IStoreListener l) { return !(l is Object o) || o; }

		public ProductCollection products { get { return collection; } }

		public void InitiatePurchase(Product product)
		{
			if (product == null) { Debug.LogError("InitiatePurchase: no product"); return; }
			bool approved = StoreTestHooks.TakeApproval();
			Debug.Log("[store] purchase of " + product.definition.id + (approved ? ": approved by a test hook" : ": declined, the stand-in store takes no payment"));
			Engine.Later(() =>
			{
				if (!Alive(listener)) return;
				// The PurchaseProcessingResult returned by the listener is discarded, so Pending
				// has no effect. In Unity IAP a Pending purchase stays open and is delivered again
				// until ConfirmPendingPurchase is called, a method this controller lacks.
				if (approved) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			});
		}

		public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

		public void RestoreTransactions(Action<bool> callback)
		{
			Engine.Later(() => { if (callback != null) callback(false); });
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception { }
}
