// Stand-in for Unity IAP (billing): every purchase answers unpaid, unless a test's own call
// (UnityPurchasing.PayNextPurchase) makes the next one pay; restore restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> mProducts = new List<string>();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			mProducts.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool sPayNext;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { mListener = listener, mProducts = builder.mProducts };
			if (builder.mProducts.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			listener.OnInitialized(store, store);
		}

		// test control: the next purchase is paid
		public static void PayNextPurchase()
		{
			sPayNext = true;
		}

		class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
		{
			internal IStoreListener mListener;
			internal List<string> mProducts;

			public void InitiatePurchase(string productId)
			{
				Product product = new Product { definition = new ProductDefinition { id = productId } };
				bool paid = sPayNext;
				sPayNext = false;
				Console.WriteLine("IAP: purchase " + productId + (paid ? " paid" : " not paid"));
				if (!mProducts.Contains(productId))
				{
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				}
				else if (paid)
				{
					mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				Console.WriteLine("IAP: restore, nothing to restore");
				callback(true);
			}
		}
	}
}
