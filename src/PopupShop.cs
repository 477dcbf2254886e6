/*
 * Shop popup whose ShopItem rows are bound by ID to the StoreBase entries in UserData. Start gives
 * each row its rate and time, wires the buy, restore and cloud-load buttons, and subscribes to
 * purchase results. Item 1 is earned by watching a video. Items 2 to 7 are requested through the
 * purchase event, and the result event applies their effect to UserData. Update refreshes the buy
 * and wait buttons of every row each frame from the stored flags and reward time.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupShop : APopup {

    public GameObject btn_close;
    public GameObject btn_restore;
    public GameObject btn_cloudload;

    public List<ShopItem> itemList = new List<ShopItem>();

    private void Start()
    {
        UIEventListener.Get(btn_close).onClick = ClickClose;
        UIEventListener.Get(btn_restore).onClick = ClickRestore;
        UIEventListener.Get(btn_cloudload).onClick = ClickCloudLoad;

        // On Android the cloud-load button is shown only while the Google Play connection is up;
        // on other platforms it keeps its scene state.
        if (Application.platform == RuntimePlatform.Android)
            btn_cloudload.SetActive(SA_Singleton<GooglePlayConnection>.instance.IsConnected);

        for (int index = 0; index < itemList.Count; index++)
        {
            // Find runs immediately inside the loop, so the captured index still refers to the
            // current row.
            StoreBase item = UserData.Instance.storeBaseList.Find
                                   (
                                    delegate(StoreBase store) 
                                    { 
                                        return store.ID == itemList[index].itemNo;
                                    }
                                   );

            itemList[index].SetItem(item.rate, item.time);
        }

        SetButton();
        EventManager.AddListener<StoreBase>(KiwiCommon.EVENT.PurchaseItemResult, PurchaseResult);
    }

    private void ClickCloudLoad(GameObject go)
    {
        EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.CLOUD_STORAGE);
    }

    private void ClickRestore(GameObject go)
    {
        EventManager.Broadcast(KiwiCommon.EVENT.RestoreItem);
    }

    private void PurchaseResult(StoreBase store)
    {
        Defines.PlaySFX("Buff");
        UserData.Instance.isPurchase = true;

        // IDs 1 to 5 grant a timed reward with the store's time and rate and broadcast a save to
        // both platforms. ID 6 removes banners and ID 7 sets is10x, and each of these broadcasts
        // only the Android save. Any other ID gets only the sound and the isPurchase flag.
        switch (store.ID)
        { 
            case 1 :
            case 2 :
            case 3 :
            case 4 :
            case 5 :
            {
                UserData.Instance.reward_time = store.time;
                UserData.Instance.reward_rate = store.rate;
                UserData.Instance.Save(true);
                EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.SaveGame);
                EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.SaveGame);
            }; break;

            case 6 :
            {
                UserData.Instance.isNoBanner = true;
                UserData.Instance.Save(true);
                EventManager.Broadcast(KiwiCommon.EVENT.RemoveBanner);
                EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.SaveGame);
            }; break;

            case 7:
            {
                UserData.Instance.is10x = true;
                UserData.Instance.Save(true);
                EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.SaveGame);
            }; break;
        }
    }
   
    private void SetButton()
    {
        for (int index = 0; index < itemList.Count; index++ )
            UIEventListener.Get(itemList[index].btn_buy).onClick = ClickBuy;
    }

    
    private void ClickBuy(GameObject go)
    {
        // If no row owns the clicked button, itemNo stays 1 and the click takes the video path.
        int itemNo = 1;
        for (int index = 0; index < itemList.Count; index++ )
        {
            if (itemList[index].btn_buy == go)
            {
                itemNo = itemList[index].itemNo;
                break;
            }
        }

        switch (itemNo)
        { 
            case 1:
            {
                if (KiwiCommon.Instance.IsAVailVideo())
                    KiwiCommon.Instance.PlayVideo(PlayVideo);
                else
                    Defines.Popup(NoticePopup.TYPE.Confirm, Defines.CSVFormat(Defines.CSV.Game_Shop_NoVideo));

            }; break;

            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            {
                StoreBase store = UserData.Instance.storeBaseList.Find(
                    delegate(StoreBase item) { return item.ID == itemNo; });
                
                // This only requests the purchase; its effect is applied later, when
                // PurchaseResult receives the result event.
                EventManager.Broadcast(KiwiCommon.EVENT.PurchaseItem, store);
            }; break;
        }
    }

    private void PlayVideo(bool isFinish)
    {
        // The reward from StoreBase ID 1 is granted only when the callback reports a finished
        // video.
        if (isFinish)
        {
            Defines.PlaySFX("Buff");
            StoreBase store = UserData.Instance.storeBaseList.Find(
                    delegate(StoreBase item) { return item.ID == 1; });

            UserData.Instance.reward_time = store.time;
            UserData.Instance.reward_rate = store.rate;
        }
    }

    private void UpdateButton()
    {
        for (int index = 0; index < itemList.Count; index++)
        { 
            // Items 7 and 6 switch to the wait button once their flag is set; every other row
            // shows the wait button while reward_time is above zero.
            if (itemList[index].itemNo == 7)
            {
                itemList[index].btn_buy.SetActive(!UserData.Instance.is10x);
                itemList[index].btn_wait.SetActive(UserData.Instance.is10x);
            }
            else if (itemList[index].itemNo == 6)
            {
                itemList[index].btn_buy.SetActive(!UserData.Instance.isNoBanner);
                itemList[index].btn_wait.SetActive(UserData.Instance.isNoBanner);
            }
            else
            { 
                itemList[index].btn_buy.SetActive(UserData.Instance.reward_time <= 0);
                itemList[index].btn_wait.SetActive(UserData.Instance.reward_time > 0);
            }
        }
    }

    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");

        ClosePopup();
    }

    void Update()
    {
        UpdateButton();
    }
}
