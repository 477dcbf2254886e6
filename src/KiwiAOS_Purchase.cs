/*
 * Handles Android in-app purchases from the billing call through to the game server's verdict. A
 * PurchaseItem or RestoreItem event starts a billing call, and the billing callback hands the
 * resulting purchase to RequestPurchaseItem. RequestPurchaseItem queues the purchase's JSON and
 * signature for the server and sends it. ResponsePurchaseItem then reads the reply, matching the
 * stored purchase's SKU against the store list. On R0100 it grants the item once per signature and
 * consumes it; a signature already recorded only shows an "already purchased" popup.
 */
using UnityEngine;

public class KiwiAOS_Purchase : MonoBehaviour
{
    /// <summary>
    /// Last purchase sent to the server; ResponsePurchaseItem reads its SKU and signature, so it
    /// must be set before a purchase reply arrives.
    /// </summary>
    GooglePurchaseTemplate purchase = null;

    /// <summary>
    /// 초기화
    /// </summary>
    void Start()
    {
        EventManager.AddListener<StoreBase>(KiwiCommon.EVENT.PurchaseItem, PurchaseItem);
        EventManager.AddListener(KiwiCommon.EVENT.RestoreItem, RestoreItem);
        
        // Removing first leaves exactly one subscription even if this handler was attached before;
        // Response fires for every server reply, not only purchases.
        Kiwi_WWW.Instance.Response -= ResponsePurchaseItem;
        Kiwi_WWW.Instance.Response += ResponsePurchaseItem;

        AndroidInAppPurchaseManager.ActionBillingSetupFinished += ActionBillingSetupFinished;
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();

    }
    void ActionBillingSetupFinished(BillingResult result)
    {
        // Detaches after the first setup callback; the result itself is not inspected.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= ActionBillingSetupFinished;
    }
    void RestoreItem()
    {
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        // Attached on each restore call and detached in the handler only when a non-null result
        // arrives.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += ActionRetrieveProducsFinished;
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
    }
    void ActionRetrieveProducsFinished(BillingResult result)
    {
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
        
        if (result == null)
            return;
        
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= ActionRetrieveProducsFinished;
        
        if (result.isSuccess)
        {
            // Only the first owned purchase in the inventory is sent to the server by this call.
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Purchases.Count > 0)
                RequestPurchaseItem(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Purchases[0]);
        }
    }

    void PurchaseItem(StoreBase store)
    {
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        AndroidInAppPurchaseManager.ActionProductPurchased += ActionProductPurchased;
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(store.Android_ID, "studiopayload");
    }
    void ActionProductPurchased(BillingResult result)
    {
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);

        // Detached before the null checks, so each purchase call is handled at most once.
        AndroidInAppPurchaseManager.ActionProductPurchased -= ActionProductPurchased;
        
        if (result == null)          
            return;
        if (result.purchase == null)
            return;

        if (result.isSuccess && result != null && result.purchase != null)
            RequestPurchaseItem(result.purchase);
    }

    public void RequestPurchaseItem(GooglePurchaseTemplate result)
    {
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        purchase = result;

        // RequestPurchaseAndroid only adds the request to Kiwi_WWW.sendData; RequestData(false)
        // batches it and starts the send.
        SP.REQUEST.RequestPurchaseAndroid(purchase.originalJson, purchase.signature);
        Kiwi_WWW.Instance.RequestData(false);
    }
    void ResponsePurchaseItem(SP.RESPONSE data)
    {
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);

        // Timeouts, network errors and replies to other requests carry no RESPONSE_PURCHASE
        // section and stop here, after the loading UI is hidden.
        if (data == null || data.RESPONSE_PURCHASE == null)
            return;

        StoreBase store = UserData.Instance.storeBaseList.Find(delegate (StoreBase item) {
            // A SKU with no matching store entry grants nothing.
            return item.Android_ID == purchase.SKU;
        });
        if (store == null)
            return;

        if (data.RESPONSE_PURCHASE.result == SP.RESPONSE.RESULT.R0100)
        {
            // The purchase signature, stored as a key in obscured prefs, marks a purchase already
            // granted, so a repeated server success does not grant it twice.
            if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(purchase.signature))
            {
                string message = Defines.GetLocalization(Defines.CSVFormat(Defines.CSV.Base_Purchase_Already));
                Defines.Popup(NoticePopup.TYPE.Confirm, message);
            }
            else
            {
                EventManager.Broadcast(KiwiCommon.EVENT.PurchaseItemResult, store);
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(purchase.signature, "ok");
            
                // Consuming by SKU lets the same product be bought again.
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(purchase.SKU);
            }
        }
    }
}
