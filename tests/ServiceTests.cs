using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace WK.Tests
{
	// Jobs 10, 11, 13 and 14: cloud saves, Play Games, the back key, ads and the cheat check.
	public class ServiceTests
	{
		/// <summary>
		/// Loads the lobby scene again and waits for it, as a fresh visit.
		/// </summary>
		static void Reload(Game g)
		{
			KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
			g.ToLobby();
		}

		[Fact]
		public void CloudUploadThenDownloadRestoresTheSnapshot()
		{
			using (Game g = new Game().ToLobby())
			{
				Game.User.coin = 777;
				g.Tap("menuLobby/btn_shop");
				g.Tap("popupShop/btn_cloudload");
				// With no cloud save yet, a download fails and leaves the progress as it was.
				g.Tap("popupCloudStorage/btn_download");
				g.Tap("noticePopup/buttonYes");
				g.Wait(0.5f);
				Assert.Equal(777, Game.User.coin);
				g.Tap("popupCloudStorage/btn_upload");
				Assert.Equal(Localization.Get("Base_CloudSave_SaveConfirm"), g.Text("noticePopup/lb_text"));
				g.Tap("noticePopup/buttonYes");
				g.Wait(0.1f);
				Assert.Equal(Localization.Get("Base_CloudSave_Complete"), g.Text("noticePopup/lb_text"));
				g.Tap("noticePopup/buttonOk");
				// The upload stamps lastSave, which the popup shows.
				Assert.NotEmpty(Game.User.lastSave);
				Assert.Equal(Game.User.lastSave, g.Text("popupCloudStorage/lb_lastSave"));
				Game.User.coin = 5;
				Game.User.power = 9;
				g.Tap("popupCloudStorage/btn_download");
				g.Tap("noticePopup/buttonYes");
				// The download reloads the game into the lobby.
				g.ToLobby();
				Assert.Equal(777, Game.User.coin);
				// The snapshot held the default level 1, so the level 9 set afterwards is gone.
				Assert.Equal(1, Game.User.power);
				Assert.False(g.Shown("popupCloudStorage"));
			}
		}

		[Fact]
		public void PlayGamesShowsAchievementsAndLeaderboardsAndUnlocksWhenEarned()
		{
			using (Game g = new Game().ToLobby())
			{
				GooglePlayManager play = GooglePlayManager.Instance;
				// A player caught cheating submits no scores.
				Game.User.isHacking = true;
				g.Tap("menuLobby/btn_leaderboard");
				Assert.Empty(play.scores);
				Game.User.isHacking = false;
				Game.User.bestscore = 1234;
				Game.User.coin = 999;
				g.Tap("menuLobby/btn_treasure");
				g.Tap("popupTreasure/goRing/ring1");
				// 999 coins are one short of the ring's 1000: no purchase and no achievement.
				g.Tap("popupTreasure/goBuy/btn_buy");
				Assert.Empty(play.achievements);
				Game.User.coin = 1000;
				g.Tap("popupTreasure/goBuy/btn_buy");
				Assert.Equal(0, Game.User.coin);
				// Buying ring 1 unlocks its achievement.
				Assert.Equal(new[] { "YOUR_ACHIEVEMENT_RING_1_ID" }, play.achievements);
				g.Tap("popupTreasure/btn_close");
				g.Tap("menuLobby/btn_achievement");
				Assert.Contains("[GooglePlay] achievements UI: YOUR_ACHIEVEMENT_RING_1_ID", g.Log);
				g.Tap("menuLobby/btn_leaderboard");
				Assert.Equal(1234, play.scores["YOUR_LEADERBOARD_SCORE_ID"]);
				// Scores are submitted when the leaderboards open.
				Assert.Equal(5, play.scores["YOUR_LEADERBOARD_EQUIPMENT_ID"]);
				Assert.Contains("[GooglePlay] leaderboards UI: ", g.Log);
			}
		}

		[Fact]
		public void BackKeyClosesPopupsLeavesMenusThenAsksToQuit()
		{
			using (Game g = new Game().ToLobby())
			{
				Game.User.power = 100;
				Game.User.repairTime = 600;
				// A notice opened with a prepared NoticeInfo runs its yes function.
				bool yes = false;
				KiwiManager.Instance.noticePopup.Open(new NoticeInfo { type = NoticePopup.TYPE.YesOrNo, msg = "Game_SaveQuit", YesFunction = () => yes = true });
				g.Tap("noticePopup/buttonYes");
				Assert.True(yes);
				// A popup opened over another closes it, and the back key then closes the new one.
				g.Tap("menuLobby/btn_option");
				g.Tap("menuLobby/btn_shop");
				Assert.False(g.Shown("popupOption"));
				// The back key closes the shop and asks nothing.
				g.Key(KeyCode.Escape);
				Assert.False(g.Shown("popupShop"));
				Assert.False(g.Shown("noticePopup"));
				g.Tap("menuLobby/btn_equipment");
				Assert.True(g.Shown("menuEquipment"));
				// From a menu, the back key returns to the lobby.
				g.Key(KeyCode.Escape);
				Assert.True(g.Shown("menuLobby"));
				Assert.False(g.Shown("noticePopup"));
				g.Key(KeyCode.Escape);
				Assert.Equal(Localization.Get("Game_SaveQuit"), g.Text("noticePopup/lb_text"));
				// On the quit question, the back key closes it without quitting.
				g.Key(KeyCode.Escape);
				Assert.False(g.Shown("noticePopup"));
				Assert.False(EngineHost.quitRequested);
				g.Key(KeyCode.Escape);
				g.Tap("noticePopup/buttonYes");
				g.Wait(0.1f);
				// Yes quits after a short delay.
				Assert.True(EngineHost.quitRequested);
				UserData saved = new UserData();
				saved.Load();
				// Quitting saved the quit time, read back here from the save.
				Assert.InRange(Defines.GetTimeNow() - saved.quitTime, 0, 5);
				var ids = AndroidNotificationManager.instance.scheduled.ConvertAll(n => n.Id);
				// Notifications are on by default, so quitting schedules four, with ids 1 to 4.
				Assert.Equal(new[] { 1, 2, 3, 4 }, ids);
			}
		}

		[Fact]
		public void LobbyShowsABannerUntilNoBannerIsOwnedAndRecoveryFallsBackToAnInterstitial()
		{
			using (Game g = new Game().ToLobby())
			{
				// The latest banner is the lobby's.
				GoogleMobileAdBanner banner = GoogleMobileAd.banners[GoogleMobileAd.banners.Count - 1];
				Assert.True(banner.IsOnScreen);
				Game.User.recoveryTime = 300;
				g.Wait(0.1f);
				g.Tap("menuLobby/btn_recovery");
				// With Unity Ads not ready, the recovery video falls back to an interstitial.
				Advertisement.isReady = false;
				int shown = GoogleMobileAd.interstitialsShown;
				g.Tap("popupRecovery/btn_video");
				Assert.Equal(shown + 1, GoogleMobileAd.interstitialsShown);
				Assert.Equal(0, Game.User.recoveryTime);
				Assert.False(g.Shown("popupRecovery"));
				Assert.True(g.Shown("menuLobby/btn_play"));
				Game.User.isNoBanner = true;
				// Saved, so the reloaded lobby reads isNoBanner.
				Game.User.Save(true);
				Reload(g);
				Assert.False(banner.IsOnScreen);
				Assert.DoesNotContain(banner, GoogleMobileAd.banners);
			}
		}

		[Fact]
		public void DauPingsTheCounterEachMinuteOutsideRoundsOnly()
		{
			using (Game g = new Game().ToLobby())
			{
				GameServer server = g.host.server;
				// One ping as the lobby opens, the next within 60 s.
				Assert.Equal(1, server.dauPings);
				Assert.Contains("[GameServer] DAU ping 1 from wk", g.Log);
				g.WaitFor(() => server.dauPings == 2, 60);
				// Waits 59 s more, leaving about a second before the third ping.
				g.Wait(59);
				// A round that starts a second before the next ping holds it back until the lobby.
				Game.User.bestscore = 5;
				g.Tap("menuLobby/btn_play");
				g.WaitFor(() => g.Shown("SceneGame/root") && KiwiManager.Instance.isLoaded);
				g.Pick(ItemSeed.TYPE.NORMAL);
				g.WaitFor(() => g.Shown("popupResult/goTimeOut"));
				g.Wait(1);
				// No ping during the round.
				Assert.Equal(2, server.dauPings);
				g.Tap("popupResult/btn_close");
				g.ToLobby();
				// The held ping arrives within 2 s of reaching the lobby.
				g.WaitFor(() => server.dauPings == 3, 2);
			}
		}

		[Fact]
		public void AnEditedSaveIsDetectedAndSendsTheGameBackToTheTitle()
		{
			string folder;
			using (Game g = new Game().ToLobby())
			{
				folder = g.folder;
				Game.User.coin = 10;
				g.Quit();
			}
			string prefs = Path.Combine(folder, "playerprefs.json");
			// The save sits as escaped JSON inside the prefs file, hence the escaped quotes. This
			// changes coin 10 to 99999 outside the game.
			File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\\\"coin\\\":10,", "\\\"coin\\\":99999,"));
			using (Game g = new Game(folder))
			{
				// The lobby loads first; the check then sends the game back to the title.
				g.WaitFor(() => g.Shown("SceneLobby"));
				g.WaitFor(() => g.Shown("SceneTitle"));
				Assert.True(Game.User.isHacking);
				Assert.Contains("[ObscuredPrefs] altered value for key SaveData", g.Log);
			}
		}

		// Mend 4: an AdColony video closed before its end pays no reward.
		[Fact]
		public void AnUnfinishedAdColonyVideoPaysNoReward()
		{
			using (Game g = new Game().ToLobby())
			{
				// With Unity Ads not ready, the shop uses AdColony. The flag is static, so it is
				// cleared in finally.
				Advertisement.isReady = false;
				AdColony.videoAvailable = true;
				try
				{
					g.Tap("menuLobby/btn_shop");
					g.Tap("popupShop/item1/btn_buy");
					Assert.Contains("[AdColony] show", g.Log);
					// Closed early: no boost time, and the rate stays 1.
					AdColony.OnVideoFinished(false);
					Assert.Equal(0, Game.User.reward_time);
					Assert.Equal(1, Game.User.reward_rate);
					g.Tap("popupShop/item1/btn_buy");
					// Watched to the end: rate 2.
					AdColony.OnVideoFinished(true);
					Assert.Equal(2, Game.User.reward_rate);
				}
				finally { AdColony.videoAvailable = false; }
			}
		}

		// Mend 5: a new player is no buyer, so past 1000 points the lobby rolls its interstitial.
		[Fact]
		public void ANewPlayerIsNoBuyerAndGetsTheLobbyInterstitial()
		{
			using (Game g = new Game().ToLobby())
			{
				Assert.False(Game.User.isPurchase);
				// Past the 1000-point mark, and saved so each reload reads it.
				Game.User.bestscore = 2000;
				Game.User.Save(true);
				int shown = GoogleMobileAd.interstitialsShown;
				// One roll in ten per visit: 300 visits all missing has a chance of 0.9^300 (2e-14).
				for (int i = 0; i < 300 && GoogleMobileAd.interstitialsShown == shown; i++)
					Reload(g);
				Assert.True(GoogleMobileAd.interstitialsShown > shown);
			}
		}
	}
}
