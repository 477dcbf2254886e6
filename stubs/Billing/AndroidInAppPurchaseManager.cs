// Stand-in for Stan's Assets' Android in-app billing (AndroidInAppPurchaseManager, BillingResult, GooglePurchaseTemplate): nothing is paid; a purchase fails and the inventory is empty, unless a test calls SetNextPurchasePaid().
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU, originalJson, signature;
}

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}

public class BillingResult
{
	public bool isSuccess;
	public string message;
	public GooglePurchaseTemplate purchase;
	public BillingResult(bool success, string message, GooglePurchaseTemplate purchase = null) { isSuccess = success; this.message = message; this.purchase = purchase; }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished, ActionRetrieveProducsFinished, ActionProductPurchased, ActionProductConsumed;

	static bool nextPaid;
	static readonly AndroidInventory inventory = new AndroidInventory();

	// For tests only: makes the next Purchase (and only that one) succeed.
	public static void SetNextPurchasePaid() { nextPaid = true; }

	public AndroidInventory Inventory { get { return inventory; } }

	// The signature this stand-in gives a purchase's originalJson; the game server stand-in checks it.
	internal static string Sign(string originalJson) { return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(originalJson ?? ""))); }

	static void Raise(Action<BillingResult> a, BillingResult r) { if (a != null) a(r); }

	public void LoadStore() { Raise(ActionBillingSetupFinished, new BillingResult(true, "billing set up")); }

	public void RetrieveProducDetails() { Raise(ActionRetrieveProducsFinished, new BillingResult(true, "inventory: " + inventory.Purchases.Count)); }

	public void Purchase(string sku, string developerPayload)
	{
		if (!nextPaid)
		{
			Debug.Log("[Billing] purchase of " + sku + " not paid");
			Raise(ActionProductPurchased, new BillingResult(false, "not paid"));
			return;
		}
		nextPaid = false;
		string orderId = "GPA." + Guid.NewGuid().ToString("N");
		var p = new GooglePurchaseTemplate { SKU = sku };
		p.originalJson = JsonConvert.SerializeObject(new { productId = sku, orderId, purchaseToken = Guid.NewGuid().ToString("N"), developerPayload, purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
		p.signature = Sign(p.originalJson);
		inventory.Purchases.Add(p);
		Debug.Log("[Billing] purchased " + sku + " (" + orderId + ")");
		Raise(ActionProductPurchased, new BillingResult(true, "paid", p));
	}

	public void Consume(string sku)
	{
		var p = inventory.Purchases.Find(x => x.SKU == sku);
		if (p != null) inventory.Purchases.Remove(p);
		Debug.Log("[Billing] consume " + sku + (p != null ? "" : ": not owned"));
		Raise(ActionProductConsumed, new BillingResult(p != null, p != null ? "consumed" : "not owned", p));
	}
}
