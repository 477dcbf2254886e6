using UnityEngine;
using Xunit;

namespace WK.Tests
{
	// Jobs 2, 5 and 7, played in the lobby: restoring progress, upgrading, repair and recovery.
	public class LobbyTests
	{
		/// <summary>
		/// Paths shared by several tests: the upgrade popup's chance label and the result popup's
		/// root.
		/// </summary>
		const string Chance = "popupUpgradeEquipment/lb_chance", Result = "popupUpgradeEquipmentResult";

		[Fact]
		public void LobbyRestoresSavedProgressAndTakesOfflineTimeOffTheTimers()
		{
			string folder;
			using (Game g = new Game().ToLobby())
			{
				folder = g.folder;
				UserData u = Game.User;
				u.coin = 1234;
				u.power = 5;
				u.ringList.Find(r => r.ID == 2).isBuy = true;
				u.recoveryTime = 1000;
				u.repairTime = 200;
				u.durability = 0;
				g.Quit();
				// Quitting stamps quitTime with the current time.
				Assert.InRange(Defines.GetTimeNow() - u.quitTime, 0, 5);
				// The player left 100 s ago.
				u.quitTime -= 100;
				// Saved after the shift, so the second game reads the older quit time.
				u.Save(true);
			}
			using (Game g = new Game(folder).ToLobby())
			{
				UserData u = Game.User;
				g.Wait(1);
				Assert.Equal("1,234", g.Text("LobbyTopUI/coinN/label"));
				Assert.Equal("+5", g.Text("WeaponInfo/lb_power"));
				Assert.Equal("2%", g.Text("Buff2/lb_rate"));
				// 1000 s less the 100 s away is 900. The second waited and the start-up bring it
				// to 895 to 900. The repair (200 - 100) falls the same way.
				Assert.InRange(u.recoveryTime, 895, 900);
				Assert.InRange(u.repairTime, 95, 100);
				// Below 900 s the label reads 14:5x; for example, 895 s is 14:55.
				Assert.StartsWith("14:5", g.Text("menuLobby/btn_recovery/lb_recoveryTime"));
				Assert.True(g.Shown("menuLobby/btn_recovery"));
				Assert.False(g.Shown("menuLobby/btn_play"));
				// The gap is counted once.
				Assert.Equal(0, u.quitTime);
			}
		}

		[Fact]
		public void TimersRunDownAndTheVideoButtonsClearThem()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				u.recoveryTime = 125.5f;
				u.repairTime = 65.5f;
				u.durability = 0;
				g.Wait(1);
				// 125.5 s less the second waited leaves about 124.5 s, shown whole as 02:04.
				Assert.Equal("02:04", g.Text("menuLobby/btn_recovery/lb_recoveryTime"));
				// While recovery runs, the repair countdown is not shown.
				Assert.False(g.Shown("menuLobby/btn_repair/lb_repairTime"));
				Assert.False(g.Shown("menuLobby/btn_play"));
				g.Tap("menuLobby/btn_recovery");
				g.Tap("popupRecovery/btn_video");
				Assert.Equal(0, u.recoveryTime);
				Assert.False(g.Shown("popupRecovery"));
				// Recovery came first; the repair is still running.
				g.Tap("menuLobby/btn_repair");
				// 65.5 - 1 leaves about 64.5 s: 01:04.
				Assert.Equal("01:04", g.Text("popupRepair/lb_time"));
				g.Tap("popupRepair/btn_video");
				Assert.Equal(0, u.repairTime);
				Assert.Equal(100, u.durability);
				Assert.True(g.Shown("menuLobby/btn_play"));
				// A repair that runs out by itself refills durability too.
				u.durability = 0;
				u.repairTime = 1;
				g.Wait(0.5f);
				Assert.True(g.Shown("menuLobby/btn_repair"));
				g.Wait(0.6f);
				Assert.Equal(100, u.durability);
				Assert.True(g.Shown("menuLobby/btn_play"));
			}
		}

		[Fact]
		public void UpgradeShowsChanceAndPriceTakesCoinsRollsAndRaisesTheLevel()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				u.coin = 1000;
				g.Tap("menuLobby/btn_upgrade");
				// Level 1 never fails here. A try costs 100 coins per current level: 100 now, 200
				// at level 2, 19,900 at level 199.
				Assert.Equal("Success chance : 100.000%", g.Text(Chance));
				Assert.Equal("100", g.Text("popupUpgradeEquipment/lb_price"));
				g.Tap("popupUpgradeEquipment/btn_upgrade");
				Assert.Equal(900, u.coin);
				Assert.True(g.Shown(Result));
				// No close button while the roll runs.
				Assert.False(g.Shown("btn_close1") || g.Shown("btn_close2"));
				// The level rises only at the roll's end, between 2.8 and 3.1 s.
				g.Wait(2.8f);
				Assert.Equal(1, u.power);
				g.Wait(0.3f);
				Assert.Equal(2, u.power);
				Assert.True(g.Shown(Result + "/goSuccess"));
				Assert.Equal("+2", g.Text("WeaponInfo/lb_power"));
				// Closing the result brings back the upgrade for the next level.
				g.Tap(Result + "/goSuccess/btn_close1");
				Assert.Equal("Success chance : 98.500%", g.Text(Chance));
				Assert.Equal("200", g.Text("popupUpgradeEquipment/lb_price"));
				g.Tap("popupUpgradeEquipment/btn_close");
				// Other kinds are upgraded from the equipment menu.
				u.power = 100;
				g.Tap("menuLobby/btn_equipment");
				u.shield = 2;
				g.Tap("menuEquipment/btn_shield");
				Assert.Equal("Success chance : 97.500%", g.Text(Chance));
				g.Tap("popupUpgradeEquipment/btn_close");
				g.Tap("menuEquipment/btn_helmet");
				Assert.Equal("Success chance : 100.000%", g.Text(Chance));
				g.Tap("popupUpgradeEquipment/btn_upgrade");
				g.Wait(3.1f);
				Assert.Equal(2, u.helmet);
				// The helmet's first try also costs 100: 900 - 100 = 800.
				Assert.Equal(800, u.coin);
				Assert.Equal("+2", g.Text("menuEquipment/lb_helmet"));
			}
		}

		[Fact]
		public void AutoUpgradeFromTheResultBuysTheNextTryAndTheBackKeyClosesThePopupOnTop()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				u.coin = 300;
				g.Tap("menuLobby/btn_upgrade");
				g.Tap("popupUpgradeEquipment/btn_upgrade");
				g.Wait(3.1f);
				// The result's close reopens the upgrade, which buys the next try as it opens.
				g.Tap(Result + "/tg_success");
				g.Tap(Result + "/goSuccess/btn_close1");
				// 300 - 100 for the first try left 200, exactly the level 2 price.
				Assert.Equal(0, u.coin);
				Assert.True(g.Shown(Result));
				Assert.False(g.Shown("popupUpgradeEquipment"));
				g.Wait(3.1f);
				// The back key closes the result, and the last music volume logged is 1 again.
				g.Key(KeyCode.Escape);
				Assert.False(g.Shown(Result));
				Assert.Equal("[Audio] volume Music: 1", g.Last("[Audio] volume Music"));
				// With no popup left, the back key asks to quit.
				g.Key(KeyCode.Escape);
				Assert.Equal(Localization.Get("Game_SaveQuit"), g.Text("noticePopup/lb_text"));
			}
		}

		[Fact]
		public void AutoUpgradeRepeatsUntilSuccessOrNoCoinsAndTheBoughtSpeedRollsTenTimesFaster()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				const string speed = "popupUpgradeEquipment/UpgradeSpeed/";
				int rolls = 0;
				// Each opening of the result popup counts as one roll.
				EventManager.AddListener<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, p => { if (p == LobbyManager.POPUP_LIST.UPGRADE_EQUIPMENT_RESULT) rolls++; });
				g.Tap("menuLobby/btn_upgrade");
				// The speed button stays hidden until the 10x speed is bought.
				Assert.False(g.Shown(speed + "button"));
				g.Tap("popupUpgradeEquipment/btn_close");
				u.is10x = true;
				// 5.02% a try: three tries' worth of coins.
				u.power = 199;
				u.coin = 3 * 19900;
				g.Tap("menuLobby/btn_upgrade");
				g.Tap(speed + "button");
				Assert.True(g.Shown(speed + "speed10x"));
				g.Tap("popupUpgradeEquipment/goToggle/tg_success");
				g.Tap("popupUpgradeEquipment/btn_upgrade");
				// The first try is paid at once; the level waits for the roll.
				g.Wait(0.25f);
				Assert.Equal(2 * 19900, u.coin);
				Assert.Equal(199, u.power);
				// Three rolls take 9 s at normal speed.
				g.Wait(1.2f);
				// Each roll paid one price. At ten times the speed, the three rolls fit in 0.9 s.
				Assert.Equal((3 - rolls) * 19900, u.coin);
				// Either a roll succeeded, or all three failed and the toggle shows again with no
				// coins left.
				Assert.True(u.power == 200 ? g.Shown(Result + "/goSuccess") : rolls == 3 && g.Shown("popupUpgradeEquipment/goToggle/tg_success"));
				// The time scale is 1 again once the rolls stop.
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void UpgradeNeedsTheCoinsStopsAtTheTopLevelAndClosingEndsAutoUpgrade()
		{
			using (Game g = new Game().ToLobby())
			{
				UserData u = Game.User;
				// One coin short of the 100 price, so the try is refused.
				u.coin = 99;
				g.Tap("menuLobby/btn_upgrade");
				g.Tap("popupUpgradeEquipment/goToggle/tg_success");
				Assert.True(u.isAutoUpgrade);
				g.Tap("popupUpgradeEquipment/btn_upgrade");
				Assert.Equal(99, u.coin);
				Assert.False(g.Shown(Result));
				g.Tap("popupUpgradeEquipment/btn_close");
				Assert.False(u.isAutoUpgrade);
				// 200 is the weapon's top level: only the max button shows.
				u.power = 200;
				u.coin = 100000;
				g.Tap("menuLobby/btn_upgrade");
				Assert.True(g.Shown("popupUpgradeEquipment/btn_upgradeMax"));
				Assert.False(g.Shown("popupUpgradeEquipment/btn_upgrade"));
				Assert.False(g.Shown("popupUpgradeEquipment/goToggle"));
			}
		}
	}
}
