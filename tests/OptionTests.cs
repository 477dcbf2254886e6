using UnityEngine;
using Xunit;

namespace WK.Tests
{
	// Job 9: the options popup, played from the lobby.
	public class OptionTests
	{
		[Fact]
		public void EachToggleChangesItsSettingAndTheVolumes()
		{
			string folder;
			using (Game g = new Game().ToLobby())
			{
				folder = g.folder;
				UserData u = Game.User;
				g.Tap("menuLobby/btn_option");
				// One tap each flips every setting from its default.
				foreach (string b in new[] { "btn_music", "btn_sfx", "btn_notification", "btn_effect", "btn_vibration" })
					g.Tap("popupOption/" + b);
				// Music and sound are stored as 0 or 1, the others as flags. Vibration starts off.
				Assert.Equal(new object[] { 0, 0, false, false, true }, new object[] { u.isBGM, u.isSFX, u.isNotification, u.isEffect, u.isVibration });
				Assert.Equal("[Audio] volume SFX: 0", g.Last("[Audio] volume SFX"));
				Assert.Equal("[Audio] volume Music: 0", g.Last("[Audio] volume Music"));
				// Closing the popup restores the music volume, scaled by the setting: it stays off.
				g.Tap("popupOption/btn_close");
				Assert.False(g.Shown("popupOption"));
				Assert.Equal("[Audio] volume Music: 0", g.Last("[Audio] volume Music"));
				// With notifications off, leaving the game schedules none.
				EngineHost.Pause(true);
				Assert.Empty(AndroidNotificationManager.instance.scheduled);
				EngineHost.Pause(false);
				// Reopened, the toggles show the settings; music back on plays again.
				g.Tap("menuLobby/btn_option");
				Assert.False(g.host.Find("popupOption/btn_music").GetComponent<UIToggle>().value);
				Assert.True(g.host.Find("popupOption/btn_vibration").GetComponent<UIToggle>().value);
				g.Tap("popupOption/btn_music");
				Assert.Equal(1, u.isBGM);
				Assert.Equal("[Audio] volume Music: 1", g.Last("[Audio] volume Music"));
				// Quitting writes the settings for the next start.
				g.Quit();
			}
			// The title sets the volumes from the saved settings: effects stay off after a restart.
			using (Game g = new Game(folder))
			{
				g.WaitFor(() => g.Shown("SceneTitle/root"));
				Assert.Equal("[Audio] volume SFX: 0", g.Last("[Audio] volume SFX"));
			}
		}

		[Fact]
		public void LanguageSwitchesEveryLocalizedLabelAndIsRemembered()
		{
			string folder;
			using (Game g = new Game().ToLobby())
			{
				folder = g.folder;
				g.Tap("menuLobby/btn_upgrade");
				// The English text first, to compare against after the switch.
				Assert.Equal("Upgrade the weapon to increase its attack power.", g.Text("popupUpgradeEquipment/lb_discription"));
				g.Tap("popupUpgradeEquipment/btn_close");
				g.Tap("menuLobby/btn_option");
				g.Tap("popupOption/btn_language");
				Assert.True(g.Shown("popupLangauge"));
				g.Tap("popupLangauge/btn_korean");
				// Choosing a language closes its popup.
				Assert.False(g.Shown("popupLangauge"));
				// A second GlobalOption leaves the chosen language alone.
				new GameObject("GlobalOption").AddComponent<GlobalOption>();
				g.Wait(0.1f);
				Assert.Equal("Korean", Localization.language);
				g.Tap("popupOption/btn_reset");
				// Notices opened after the switch come up in Korean too.
				Assert.Equal("모든 게임 데이터를 초기화할까요? 되돌릴 수 없습니다.", g.Text("noticePopup/lb_text"));
				g.Tap("noticePopup/buttonNo");
				g.Tap("popupOption/btn_close");
				g.Tap("menuLobby/btn_upgrade");
				Assert.Equal("무기를 강화하면 공격력이 증가합니다.", g.Text("popupUpgradeEquipment/lb_discription"));
				g.Quit();
			}
			// The language is kept with the save and read again at start.
			using (Game g = new Game(folder).ToLobby())
			{
				Assert.Equal("Korean", Localization.language);
				g.Tap("menuLobby/btn_upgrade");
				Assert.Equal("무기를 강화하면 공격력이 증가합니다.", g.Text("popupUpgradeEquipment/lb_discription"));
			}
		}

		[Fact]
		public void ResetAfterConfirmingStartsANewPlayer()
		{
			using (Game g = new Game().ToLobby())
			{
				Game.User.coin = 5000;
				Game.User.power = 30;
				g.Tap("menuLobby/btn_option");
				g.Tap("popupOption/btn_reset");
				// Declining keeps the progress.
				g.Tap("noticePopup/buttonNo");
				Assert.Equal(5000, Game.User.coin);
				g.Tap("popupOption/btn_reset");
				g.Tap("noticePopup/buttonYes");
				// A reset reloads the lobby. The new player has 0 coins and level 1.
				g.ToLobby();
				Assert.Equal(0, Game.User.coin);
				Assert.Equal(1, Game.User.power);
				Assert.Equal("+1", g.Text("WeaponInfo/lb_power"));
				Assert.False(g.Shown("popupOption"));
			}
		}
	}
}
