using System;
using System.Collections.Generic;
using Xunit;

namespace WK.Tests
{
	// Jobs 6 and 8: the treasure popup's rings and necklaces, and the shop.
	public class ShopTests
	{
		/// <summary>
		/// Counts server requests carrying a purchase.
		/// </summary>
		static int Purchases(Game g)
		{
			return g.host.server.requests.FindAll(r => r.sendData["REQUEST_PURCHASE_ANDROID"] != null).Count;
		}

		[Fact]
		public void RingsRaiseTheCoinBonusNecklacesThePowerBeyondAndNeedTheCoins()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				u.coin = 3999;
				g.Tap("menuLobby/btn_treasure");
				g.Tap("popupTreasure/goRing/ring2");
				// On the ring tab the necklace slots are hidden: a tap reaches none.
				g.host.Tap("neck2");
				// Ring 2 gives +2% for 3,000 coins; 3,999 - 3,000 leaves 999.
				Assert.Equal("+2%", g.Text("popupTreasure/goBuy/lb_rate"));
				Assert.Equal("3,000", g.Text("popupTreasure/goBuy/lb_price"));
				g.Tap("popupTreasure/goBuy/btn_buy");
				Assert.Equal(999, u.coin);
				Assert.Equal(2, u.GetRingPower());
				Assert.Equal("2%", g.Text("Buff2/lb_rate"));
				Assert.True(g.Shown("popupTreasure/goBuy/btn_soldout"));
				g.Tap("popupTreasure/tg_neck");
				g.Tap("popupTreasure/goNeck/neck1");
				Assert.Equal("2,000", g.Text("popupTreasure/goBuy/lb_price"));
				// Necklace 1 costs 2,000, so 999 coins buy nothing.
				g.Tap("popupTreasure/goBuy/btn_buy");
				Assert.Equal(999, u.coin);
				Assert.Equal(0, u.power_beyond);
				Assert.False(g.Shown("PowerBeyond/goIcon"));
				u.coin = 2000;
				g.Tap("popupTreasure/goBuy/btn_buy");
				Assert.Equal(0, u.coin);
				Assert.Equal(1, u.power_beyond);
				Assert.Equal("1", g.Text("PowerBeyond/lb_power_beyond"));
				Assert.True(g.Shown("PowerBeyond/goIcon"));
				// One of 12 necklaces is collected, and the ring bonus stays 2.
				Assert.Equal("1/12", g.Text("popupTreasure/lb_collect"));
				Assert.Equal(2, u.GetRingPower());
			}
		}

		[Fact]
		public void VideoItemGrantsItsBoostWhichCountsDown()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				g.Tap("menuLobby/btn_shop");
				g.Tap("popupShop/item1/btn_buy");
				Assert.Equal(2, u.reward_rate);
				// A x2 boost for 600 s. A second later it shows 09:58, with the part second cut
				// off.
				Assert.InRange(u.reward_time, 599, 600);
				g.Wait(1);
				Assert.Equal("x2", g.Text("Buff/lb_rate"));
				Assert.Equal("09:58", g.Text("Buff/lb_time"));
				// One boost at a time.
				Assert.False(g.Shown("popupShop/item2/btn_buy"));
				Assert.True(g.Shown("popupShop/item1/btn_wait"));
			}
		}

		[Fact]
		public void PaidItemsGoThroughBillingAndTheServerAndAreGrantedOnce()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				g.Tap("menuLobby/btn_shop");
				// Billing answers unpaid: nothing is sent or granted.
				g.Tap("popupShop/item2/btn_buy");
				g.Wait(0.5f);
				Assert.Equal(0, Purchases(g));
				Assert.Equal(0, u.reward_time);
				Assert.False(u.isPurchase);

				GooglePurchaseTemplate paid = null;
				// Keeps the signed purchase to replay it later.
				Action<BillingResult> keep = r => paid = r.purchase;
				AndroidInAppPurchaseManager.ActionProductPurchased += keep;
				AndroidInAppPurchaseManager.SetNextPurchasePaid();
				g.Tap("popupShop/item7/btn_buy");
				AndroidInAppPurchaseManager.ActionProductPurchased -= keep;
				// Item 7 grants the 10x speed.
				g.WaitFor(() => u.is10x);
				Assert.Equal(1, Purchases(g));
				Assert.True(u.isPurchase);
				g.Wait(0.1f);
				Assert.True(g.Shown("popupShop/item7/btn_wait"));
				// The purchase was consumed, leaving the inventory empty.
				Assert.Empty(AndroidInAppPurchaseManager.Instance.Inventory.Purchases);
				Assert.Equal(Localization.Get("Base_CloudSave_Complete"), g.Text("noticePopup/lb_text"));
				g.Tap("noticePopup/buttonOk");

				// A purchase with a forged signature is refused by the server; the same signed purchase
				// again is granted once only.
				u.is10x = false;
				List<GooglePurchaseTemplate> owned = AndroidInAppPurchaseManager.Instance.Inventory.Purchases;
				try
				{
					// Same product and receipt, wrong signature.
					owned.Add(new GooglePurchaseTemplate { SKU = paid.SKU, originalJson = paid.originalJson, signature = "forged" });
					g.Tap("popupShop/btn_restore");
					g.WaitFor(() => Purchases(g) == 2);
					g.Wait(0.2f);
					Assert.False(u.is10x);
					Assert.False(g.Shown("noticePopup"));
					// The real signed purchase again.
					owned[0] = paid;
					g.Tap("popupShop/btn_restore");
					g.WaitFor(() => Purchases(g) == 3);
					g.Wait(0.2f);
				}
				finally { owned.Clear(); }
				// Already granted, so it is not granted again and the player is told.
				Assert.False(u.is10x);
				Assert.Equal(Localization.Get("Base_Purchase_Already"), g.Text("noticePopup/lb_text"));

				// A request holding Korean text arrives whole.
				Kiwi_WWW.Instance.userId = "플레이어";
				SP.REQUEST.RequestTime();
				Kiwi_WWW.Instance.RequestData();
				g.WaitFor(() => g.host.server.requests.Exists(r => r.userId == "플레이어"));
			}
		}
	}
}
