using System.Collections.Generic;

namespace Managers
{
	/*!
	 * \brief Loads the in-app purchase products from the app store and buys them
	 */
	public class IAPManager
	{
		public delegate void ProductsLoadHandler(List<BPSIAPInfo> products, string error);
		public delegate void PurchaseHandler(string productId, string error);

		public event ProductsLoadHandler ProductsLoadSuccessfulEventHandler;
		public event PurchaseHandler PurchaseSuccessfulEventHandler;
		public event PurchaseHandler PurchaseFailedEventHandler;
		public event PurchaseHandler PurchaseCancelledEventHandler;

		/*!
		 * \brief Asks the store for the products; the answer comes through ProductsLoadSuccessfulEventHandler,
		 * with the products found and the store's error (null when the load worked)
		 */
		public void LoadProducts(string[] productIds)
		{
			// Each store product is copied into a BPSIAPInfo. The event fires with the error
			// whether or not the load worked.
			AppStore.RequestProducts(productIds, (storeProducts, error) =>
			{
				List<BPSIAPInfo> products = new List<BPSIAPInfo>();
				foreach (AppStoreProduct storeProduct in storeProducts)
				{
					BPSIAPInfo product = new BPSIAPInfo();
					product.productIdentifier = storeProduct.productIdentifier;
					product.price = storeProduct.price;
					product.currencySymbol = storeProduct.currencySymbol;
					products.Add(product);
				}

				// Without a subscriber the loaded products are dropped.
				if (ProductsLoadSuccessfulEventHandler != null)
				{
					ProductsLoadSuccessfulEventHandler(products, error);
				}
			});
		}

		/*!
		 * \brief Buys the product; the answer comes through PurchaseSuccessful/Failed/CancelledEventHandler
		 */
		public void PurchaseIAP(string productId, int quantity)
		{
			// The store's three callbacks map one to one onto the three purchase events.
			AppStore.Purchase(productId, quantity, PurchaseSuccessful, PurchaseFailed, PurchaseCancelled);
		}

		protected void PurchaseSuccessful(string productId)
		{
			if (PurchaseSuccessfulEventHandler != null)
			{
				// Success always passes a null error.
				PurchaseSuccessfulEventHandler(productId, null);
			}
		}

		protected void PurchaseFailed(string productId, string error)
		{
			if (PurchaseFailedEventHandler != null)
			{
				PurchaseFailedEventHandler(productId, error);
			}
		}

		protected void PurchaseCancelled(string productId, string error)
		{
			if (PurchaseCancelledEventHandler != null)
			{
				PurchaseCancelledEventHandler(productId, error);
			}
		}
	}
}
