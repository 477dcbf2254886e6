/*
 * Runs the treasure shop popup, where rings and necklaces are bought with coins. Two toggles pick
 * which grid is shown, and UpdateItem fills each slot from UserData's owned lists and counts
 * purchases toward collection achievements. Clicking a slot stores that slot's data as the
 * selection and fills the info panel. ClickBuy charges the CSV price, marks the shared data as
 * bought, saves, broadcasts coin and stat events and redraws. The ring and necklace selections are
 * kept apart, so switching tabs does not lose either one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class PopupTreasure : APopup
{
	public GameObject btn_close;
	public GameObject goBuy;
	public GameObject goHelp;

	public UISprite icon_ring;
	public UILabel lb_option;
	public UILabel lb_price;
	public UILabel lb_rate;
	public UILabel lb_collect;
	public GameObject btn_buy;
	public GameObject btn_soldout;
	public NumberLongUI coinN;

	public GameObject goRing;
	public GameObject goNeck;

	public UIToggle tg_ring;
	public UIToggle tg_neck;

	/// <summary>
	/// This is the same RingData object that is held in UserData.ringList, because it reaches the
	/// slot through UpdateItem. Setting isBuy on it therefore changes the data that is saved.
	/// </summary>
	public RingData selectRingData = null;
	public NeckData selectNeckData = null;

	public List<RingItem> ringList = new List<RingItem>();
	public List<NeckItem> neckList = new List<NeckItem>();

	void Awake()
	{
		// All slots of one kind share a single handler, which finds the clicked slot from the
		// GameObject it is given.
		for(int i=0;i<ringList.Count;i++)
		{
			UIEventListener.Get(ringList[i].gameObject).onClick = ClickRing;
		}

		for(int i=0;i<neckList.Count;i++)
		{
			UIEventListener.Get(neckList[i].gameObject).onClick = ClickNeck;
		}

		UIEventListener.Get(btn_buy).onClick = ClickBuy;

		UIEventListener.Get(tg_ring.gameObject).onClick = ClicToggle;
		UIEventListener.Get(tg_neck.gameObject).onClick = ClicToggle;
	}

	/// <summary>
	/// Switching tabs hides the buy panel and shows the help again, because the info panel still
	/// shows the other tab's item.
	/// </summary>
	void ClicToggle(GameObject go)
	{
		Defines.PlaySFX ("RingSelect");
		goBuy.SetActive(false);
		goHelp.SetActive(true);

		UpdateTab();
		UpdateItem();
	}

	// Use this for initialization
	void Start ()
	{
		goBuy.SetActive(false);
		goHelp.SetActive(true);
		
		UIEventListener.Get(btn_close).onClick = ClickClose;
	}

	public override void Open ()
	{
		base.Open();

		coinN.holdvalue = UserData.Instance.coin;

		UpdateTab();
		UpdateItem();
	}

	void UpdateTab()
	{
		goRing.SetActive(tg_ring.value);
		goNeck.SetActive(tg_neck.value);
	}

	void ClickClose(GameObject go)
	{
		Defines.PlaySFX ("Click");
		ClosePopup();
	}

	void ClickNeck(GameObject go)
	{
		Defines.PlaySFX ("RingSelect");
		goBuy.SetActive(true);
		goHelp.SetActive(false);
		NeckItem item = go.GetComponent<NeckItem>();
		selectNeckData = item.data;
		SetNeckInfoButton(item.data);
	}

	void ClickRing(GameObject go)
	{
		Defines.PlaySFX ("RingSelect");
		goBuy.SetActive(true);
		goHelp.SetActive(false);
		RingItem item = go.GetComponent<RingItem>();
		selectRingData = item.data;
		SetRingInfoButton(item.data);
	}

	void ClickBuy(GameObject go)
	{
		// The current tab, not the kind clicked last, decides which selection is bought.
		if(tg_ring.value)
		{
			if(selectRingData == null)
			return;

			RingBase csv = CSVData.GetRingData(selectRingData.ID);
			// For example, with 500 coins and a ring priced 800, only the click sound plays and
			// nothing changes; with 800 coins the ring is bought and 0 coins are left.
			if(UserData.Instance.coin < csv.price)
			{
				Defines.PlaySFX ("Click");
				return;
			}
			
			Defines.PlaySFX("BuyCash");
			Defines.PlaySFX("RingGet");
			UserData.Instance.coin -= csv.price;
			coinN.value = UserData.Instance.coin;
			
			// Writes through to the entry in UserData.ringList, so the Save below stores the
			// purchase.
			selectRingData.isBuy = true;
			EventManager.Broadcast(LobbyTopUI.EVENT.COIN);
			
			UserData.Instance.Save(true);
			// Buff2 listens for this event and redraws its ring-power percentage.
			EventManager.Broadcast(Buff2.EVENT.RATE_UPDATE);
			
			// UpdateItem removes the grey from the slot and recounts; SetRingInfoButton then swaps
			// the buy button for sold out.
			UpdateItem();
			SetRingInfoButton(selectRingData);
		}
		else
		{
			if(selectNeckData == null)
			return;
			
			NeckBase csv = CSVData.GetNeckData(selectNeckData.ID);
			if(UserData.Instance.coin < csv.price)
			{
				Defines.PlaySFX ("Click");
				return;
			}
			
			Defines.PlaySFX("BuyCash");
			Defines.PlaySFX("RingGet");
			UserData.Instance.coin -= csv.price;
			coinN.value = UserData.Instance.coin;
			
			selectNeckData.isBuy = true;
			EventManager.Broadcast(LobbyTopUI.EVENT.COIN);
			
			UserData.Instance.Save(true);
			// After a necklace purchase, listeners in WeaponInfo and PowerBeyond redraw.
			EventManager.Broadcast(WeaponInfo.EVENT.UPDATE_WEAPON);
			EventManager.Broadcast(PowerBeyond.EVENT.UPDATE_POWER_BEYOND);
			
			UpdateItem();
			SetNeckInfoButton(selectNeckData);
		}
	}

	void SetNeckInfoButton(NeckData data)
	{
		btn_buy.SetActive(!data.isBuy);
		btn_soldout.SetActive(data.isBuy);

		// Reads selectNeckData instead of data; each caller passes selectNeckData or sets it to
		// the same object first, so both refer to the same item. The necklace rate is shown as a
		// flat +N, while a ring rate is shown as +N%.
		icon_ring.spriteName = string.Format("nl_{0:D3}", selectNeckData.ID);
		NeckBase neck = CSVData.GetNeckData(selectNeckData.ID);
		lb_rate.text = string.Format("+{0}",neck.rate);
		lb_price.text = Defines.ReplacePrice(neck.price);

		lb_option.text = Defines.GetLocalization(Defines.CSV.Game_TreasureNeck_Effect);
	}
	
	void SetRingInfoButton(RingData data)
	{
		btn_buy.SetActive(!data.isBuy);
		btn_soldout.SetActive(data.isBuy);
		
		icon_ring.spriteName = string.Format("rg_{0:D3}", selectRingData.ID);
		RingBase ring = CSVData.GetRingData(selectRingData.ID);
		lb_rate.text = string.Format("+{0}%",ring.rate);
		lb_price.text = Defines.ReplacePrice(ring.price);
		
		lb_option.text = Defines.GetLocalization(Defines.CSV.Game_TreasureRing_Effect);
	}

	/// <summary>
	/// Slot i shows the owned entry whose ID is i+1, so slot 0 shows ID 1. Every collection
	/// threshold reached is broadcast again on each refresh; for example, 7 bought rings sends
	/// RING_1, RING_3 and RING_6.
	/// </summary>
	void UpdateItem()
	{
		int count = 0;

		if(tg_ring.value)
		{
			int csv_cnt = CSVData.GetListCount(CSVData.KEY.Ring);
			
			for(int i=0;i<ringList.Count;i++)
			{
				int listNo = i+1;
				RingData data = UserData.Instance.ringList.Find((RingData ring) => ring.ID == listNo);
				
				ringList[i].SetItem(data);
				
				if(data.isBuy)
				count++;
			}

			if(count >= 1) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.RING_1);
			if(count >= 3) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.RING_3);
			if(count >= 6) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.RING_6);
			if(count >= 9) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.RING_9);
			if(count >= 12) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.RING_12);
			// The total is the row count of the CSV table, not the slot count; for example, 4
			// bought out of 12 rows shows 4/12.
			lb_collect.text = string.Format("{0}/{1}",count, csv_cnt);
		}
		else
		{
			int csv_cnt = CSVData.GetListCount(CSVData.KEY.Neck);
			for(int i=0;i<neckList.Count;i++)
			{
				int listNo = i+1;
				NeckData data = UserData.Instance.neckList.Find((NeckData neck) => neck.ID == listNo);
				
				neckList[i].SetItem(data);
				
				if(data.isBuy)
				count++;
			}
			
			if(count >= 1) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_1);
			if(count >= 3) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_3);
			if(count >= 6) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_6);
			if(count >= 9) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_9);
			if(count >= 12) EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_12);
			lb_collect.text = string.Format("{0}/{1}",count, csv_cnt);
		}
	}
}
