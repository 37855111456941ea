// Stand-in for the Google Play billing plug-in. It keeps the SKUs this account owns (none at
// first) and raises the plug-in's events at once. A purchase is answered unpaid unless a test's
// own call to SetTestPays has set it to pay.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
	public string developerPayload;
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	static List<string> s_owned = new List<string>();
	static bool s_testPays;

	/// <summary>
	/// Stand-in only, for a test's own call: purchases are paid from now on
	/// </summary>
	public static void SetTestPays(bool a_pays)
	{
		s_testPays = a_pays;
	}

	/// <summary>
	/// Stand-in only: a new account that owns nothing and does not pay
	/// </summary>
	public static void ClearAccount()
	{
		s_owned.Clear();
		s_testPays = false;
	}

	public static void init(string a_publicKey)
	{
		if(GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	public static void queryInventory(string[] a_skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();

		foreach(string sku in a_skus)
		{
			if(s_owned.Contains(sku))
			{
				purchases.Add(new GooglePurchase { productId = sku, developerPayload = "" });
				skus.Add(new GoogleSkuInfo { productId = sku });
			}
		}

		if(GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(purchases, skus);
	}

	public static void purchaseProduct(string a_sku, string a_developerPayload = "")
	{
		string error = null;

		if(s_owned.Contains(a_sku))
			error = a_sku + " has already been purchased";
		else if(!s_testPays)
			error = a_sku + " was not paid for";

		if(error != null)
		{
			if(GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent(error);

			return;
		}

		s_owned.Add(a_sku);

		if(GoogleIABManager.purchaseSucceededEvent != null)
			GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = a_sku, developerPayload = a_developerPayload });
	}

	public static void consumeProduct(string a_sku)
	{
		if(!s_owned.Remove(a_sku))
		{
			if(GoogleIABManager.consumePurchaseFailedEvent != null)
				GoogleIABManager.consumePurchaseFailedEvent(a_sku + " is not owned");

			return;
		}

		if(GoogleIABManager.consumePurchaseSucceededEvent != null)
			GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = a_sku, developerPayload = "" });
	}

	public static void unbindService()
	{
	}
}
