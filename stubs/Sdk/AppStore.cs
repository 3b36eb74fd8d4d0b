// Stand-in for the app store (StoreKit / Google billing): answers unpaid on a later frame unless a test sets it otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppStoreProduct
{
	public string productIdentifier;
	public string price;
	public string currencySymbol;
}

public static class AppStore
{
	// Test hook: the store sells (loads and purchases succeed).
	public static bool Paid;
	// Every product id asked for in a purchase, in order.
	public static List<string> Purchases = new List<string>();

	// Answers on a later frame: all the products at "$0.99" when Paid, else an empty list and an error.
	public static void RequestProducts(string[] productIds, Action<List<AppStoreProduct>, string> done)
	{
		List<AppStoreProduct> products = new List<AppStoreProduct>();
		foreach(string id in productIds)
		{
			if(Paid)
			{
				AppStoreProduct product = new AppStoreProduct();
				product.productIdentifier = id;
				product.price = "$0.99";
				product.currencySymbol = "$";
				products.Add(product);
			}
		}
		string error = products.Count > 0 ? null : "store unavailable (unpaid)";
		Debug.Log("AppStore: request products " + string.Join(", ", productIds) + ": " + (error ?? products.Count + " loaded"));
		Engine.NextFrame(() => done(products, error));
	}

	// Answers on a later frame: success(id) when Paid, failed(id, "unpaid") otherwise.
	public static void Purchase(string productId, int quantity, Action<string> success, Action<string, string> failed, Action<string, string> cancelled)
	{
		Purchases.Add(productId);
		Debug.Log("AppStore: purchase " + productId + ": " + (Paid ? "paid" : "failed, unpaid"));
		if(Paid)
		{
			Engine.NextFrame(() => success(productId));
		}
		else
		{
			Engine.NextFrame(() => failed(productId, "unpaid"));
		}
	}

	public static void Reset()
	{
		Paid = false;
		Purchases.Clear();
	}
}
