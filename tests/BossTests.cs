using UnityEngine;
using Xunit;

namespace WK.Tests
{
	// The boss menu and battles (job 4), as the player plays them.
	public class BossTests
	{
		// From the lobby with the given weapon level and stage into the boss battle.
		static Game Battle(int power, int stage = 1)
		{
			Game g = new Game().ToLobby();
			Game.User.power = power;
			Game.User.bestscore = 1;
			Game.User.boss_stage = Game.User.boss_stage_old = stage;
			g.Tap("menuLobby/btn_boss");
			g.Tap("goBoss/btn_battle");
			// The helper returns only once the boss scene shows and its loading has finished, so
			// each test starts in a settled battle.
			g.WaitFor(() => g.Shown("SceneBoss/root") && KiwiManager.Instance.isLoaded);
			return g;
		}

		[Fact]
		public void BossMenuIsLockedBelowLevel100()
		{
			using (Game g = new Game().ToLobby())
			{
				Game.User.power = 99;
				g.Tap("menuLobby/btn_boss");
				Assert.Equal(Localization.Get("Game_Lock_100"), g.Text("noticePopup/lb_text"));
				Assert.False(g.Shown("menuBoss"));
				g.Tap("noticePopup/buttonOk");
				Game.User.power = 100;
				g.Tap("menuLobby/btn_boss");
				Assert.Equal("1", g.Text("menuBoss/lb_stage"));
				Assert.True(g.Shown("goBoss/btn_battle"));
			}
		}

		[Fact]
		public void HitsDamageTheBossTheBossHitsEachSecondAndALossShowsTheLosePopup()
		{
			using (Game g = Battle(100))
			{
				BossUI boss = g.Find<BossUI>();
				g.Pick(ItemSeed.TYPE.NORMAL);
				// A normal hit takes off the weapon level: 2000 - 100 = 1900.
				Assert.Equal(1900, boss.hp);
				Assert.Equal("100 / 100", g.Text("bossWeaponUI/lb_hp"));
				g.Wait(1);
				// The boss takes 10 off the weapon's 100 each second.
				Assert.Equal("90 / 100", g.Text("bossWeaponUI/lb_hp"));
				g.Pick(ItemSeed.TYPE.CRITICAL);
				// A critical hit does double: 1900 - 2 × 100 = 1700.
				Assert.Equal(1700, boss.hp);
				// At 10 a second, the 90 left run out within the 11 seconds allowed.
				g.WaitFor(() => g.Shown("popupBossLose"), 11);
				Assert.Equal("0 / 100", g.Text("bossWeaponUI/lb_hp"));
				Assert.Equal("1700 / 2000", g.Text("popupBossLose/lb_boss_hp"));
				// A loss leaves the stage unchanged.
				Assert.Equal(1, Game.User.boss_stage);
			}
		}

		[Fact]
		public void AWinPaysTheRewardAndTheNextBossComesInBehindTheLockedBlankPopup()
		{
			using (Game g = Battle(2000))
			{
				long coins = Game.User.coin;
				// At level 2000, one normal hit empties the 2000 the first boss has.
				g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.Equal(coins + 10000, Game.User.coin);
				Assert.Equal(2, Game.User.boss_stage);
				g.Wait(1.5f);
				g.Tap("popupBossWin/btn_close");
				g.WaitFor(() => g.Shown("SceneLobby") && KiwiManager.Instance.isLoaded);
				// Mend 1: the boss menu opens the blank popup while the new boss animates in.
				Assert.True(g.Shown("popupBlank"));
				// The menu keeps the old stage until the blank popup closes a second later.
				Assert.Equal("1", g.Text("menuBoss/lb_stage"));
				Assert.False(g.Shown("goBoss/btn_battle"));
				// Escape closes neither the blank popup nor the menu under it.
				g.Key(KeyCode.Escape);
				Assert.True(g.Shown("popupBlank"));
				Assert.True(g.Shown("menuBoss"));
				g.Wait(1);
				Assert.False(g.Shown("popupBlank"));
				Assert.Equal("2", g.Text("menuBoss/lb_stage"));
				Assert.Equal(2, Game.User.boss_stage_old);
				Assert.True(g.Shown("goBoss/btn_battle"));
			}
		}

		[Fact]
		public void BeatingTheLastBossShowsTheEnding()
		{
			using (Game g = Battle(70000, 20))
			{
				g.Pick(ItemSeed.TYPE.NORMAL);
				// Stage 20 is the last, so beating it leaves the stage at 21, which the menu shows
				// as END.
				Assert.Equal(21, Game.User.boss_stage);
				g.Wait(1.5f);
				g.Tap("popupBossWin/btn_close");
				g.ToLobby();
				Assert.Equal("END", g.Text("menuBoss/lb_stage"));
				Assert.True(g.Shown("menuBoss/goEnding"));
				Assert.False(g.Shown("goBoss/btn_battle"));
			}
		}
	}
}
