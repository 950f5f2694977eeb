// Stand-in for the Google Play billing plug-in (IAP, IAPProduct, GoogleIABManager). Billing is
// reported supported, the store lists no products, and every purchase answers unpaid.
using System;
using System.Collections.Generic;

public class IAPProduct
{
	public string productId;
	public string title;
	public string price;
	public string currencySymbol;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;

	internal static void RaiseBillingSupported()
	{
		billingSupportedEvent?.Invoke();
	}
}

public static class IAP
{
	/// <summary>Set only by test code (internal, visible to the tests): purchases answer paid.</summary>
	internal static bool answerPaid;

	public static void init(string androidPublicKey)
	{
		Console.WriteLine("IAP: billing supported");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		completionHandler(new List<IAPProduct>());
	}

	public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		Console.WriteLine("IAP: purchase " + productId + (answerPaid ? " paid" : " unpaid"));
		completionHandler(answerPaid, productId);
	}
}
