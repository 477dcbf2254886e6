/*
 * Drives the game through a Game harness by tapping named UI paths, picking items and advancing
 * time, then checks the UI and the saved user record. Round is the shared setup for the play
 * tests, and the last test builds its own Game. Game.User is static, so each test sets the fields
 * it relies on before the lobby or round starts. Each Game is disposed by its using block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace WK.Tests
{
	// A round (job 3) and the grade (job 12), as the player plays them.
	public class PlayTests
	{
		/// <summary>
		/// Power is set before the play tap so that the round starts with it. The method returns
		/// only once the game scene root is shown and KiwiManager reports loaded.
		/// </summary>
		static Game Round(int power = 1)
		{
			Game g = new Game().ToLobby();
			Game.User.power = power;
			Game.User.bestscore = 5; // not a first play, so no guide; kept in memory only
			g.Tap("menuLobby/btn_play");
			g.WaitFor(() => g.Shown("SceneGame/root") && KiwiManager.Instance.isLoaded);
			return g;
		}

		[Fact]
		public void HitsScoreSleepBlocksAndPoisonEndsTheRoundWithTheSavedResult()
		{
			using (Game g = Round(10))
			{
				Assert.True(SoundPlay.isPlay); // mend 6: sound is back on after the effect preload
				GameTopUI top = g.Find<GameTopUI>();
				ComboUI combo = g.Find<ComboUI>();
				long coins = Game.User.coin;
				Assert.False(g.Shown("sleepUI/goUI"));
				g.Pick(ItemSeed.TYPE.NORMAL);
				g.Wait(1);
				float time = top.time;
				Assert.InRange(time, 0.6f, 0.75f);
				g.Pick(ItemSeed.TYPE.CRITICAL);
				// After one normal pick and one critical pick, hitCount 3 means a critical counts
				// as two hits and combo 2 counts the two picks. A later normal adds 10 to the
				// score, so the critical scored 20.
				Assert.Equal(30L, (long)top.score);
				Assert.Equal(3, top.hitCount);
				Assert.Equal(2, combo.combo);
				Assert.InRange(top.time, time + 0.09f, time + 0.1f);

				SleepUI sleep = g.Find<SleepUI>();
				System.Action finish = sleep.FinishAction;
				int finished = 0;
				// Wraps the finish callback so its calls are counted while the original still
				// runs.
				sleep.FinishAction = () => { finished++; finish(); };
				g.Pick(ItemSeed.TYPE.SLEEP);
				Assert.Equal(0, combo.combo);
				Assert.True(g.Shown("sleepUI/goUI"));
				// While asleep a hit scores nothing, so the score stays at 30.
				g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.Equal(30L, (long)top.score);
				g.Wait(0.5f);
				Assert.False(g.Shown("sleepUI/goUI"));
				Assert.Equal(1, finished);
				g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.Equal(40L, (long)top.score);

				g.Pick(ItemSeed.TYPE.POISON);
				Assert.Equal(120f, Game.User.recoveryTime);
				// After poison, hits no longer score, and the result appears within three seconds.
				g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.Equal(40L, (long)top.score);
				g.Wait(3);
				Assert.True(g.Shown("popupResult/goPoison"));
				Assert.Equal("40", g.Text("popupResult/scoreN/label"));
				// The coins earned equal the score of 40.
				Assert.Equal("40", g.Text("popupResult/coinN/label"));

				g.Tap("popupResult/btn_close");
				g.ToLobby();
				// The lobby reloads the save, so these hold only if the round saved them.
				Assert.Equal(40, Game.User.bestscore);
				Assert.Equal(coins + 40, Game.User.coin);
				Assert.True(g.Shown("menuLobby/btn_recovery"));
				Assert.False(g.Shown("menuLobby/btn_play"));
				Assert.False(g.Shown("popupGradeUp"));
			}
		}

		[Fact]
		public void ComboHundredStartsFeverTimeoutEndsTheRoundAndTheLobbyShowsTheGradeUp()
		{
			using (Game g = Round())
			{
				GameTopUI top = g.Find<GameTopUI>();
				for (int i = 0; i < 49; i++)
					g.Pick(ItemSeed.TYPE.NORMAL);
				// A critical from 49 to 51 hits passes the 50 threshold: the timer drains faster.
				g.Pick(ItemSeed.TYPE.CRITICAL);
				Assert.Equal(2, top.level);
				// 49 normals, a critical and 49 more normals make 99 picks, so the next pick
				// reaches combo 100. That pick turns every item in both lists into a gem and holds
				// the timer.
				for (int i = 0; i < 49; i++)
					g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.DoesNotContain(g.Items("list2"), item => item.type == ItemSeed.TYPE.GEM);
				g.Pick(ItemSeed.TYPE.NORMAL);
				Assert.All(g.Items("list1").Concat(g.Items("list2")), item => Assert.Equal(ItemSeed.TYPE.GEM, item.type));
				float time = top.time;
				g.Wait(2);
				Assert.Equal(time, top.time);

				// Once the timer runs out, the result shows the timeout and bestcombo keeps 100.
				g.WaitFor(() => g.Shown("popupResult/goTimeOut"), 10);
				Assert.Equal(0f, top.time);
				Assert.Equal(100, Game.User.bestcombo);
				g.Wait(1);
				g.Tap("popupResult/btn_close");
				g.ToLobby();
				Assert.Equal("[FFA300]Bronze4[-]", g.Text("popupGradeUp/lb_grade"));
				Assert.Equal(2, Game.User.combo_grade);
			}
		}

		[Fact]
		public void PauseStopsTheTimerAndQuitFromPauseEndsTheRound()
		{
			using (Game g = Round())
			{
				GameTopUI top = g.Find<GameTopUI>();
				g.Pick(ItemSeed.TYPE.NORMAL);
				g.Tap("GameManager/btn_pause");
				Assert.True(g.Shown("popupPause"));
				float time = top.time;
				g.Wait(1);
				Assert.Equal(time, top.time);
				g.Tap("popupPause/btn_quit");
				Assert.False(g.Shown("popupPause"));
				// Quitting does not show the result at once; it appears within 1.1 seconds.
				g.Wait(1.1f);
				Assert.True(g.Shown("popupResult/goGameOver"));
			}
		}

		[Fact]
		public void GradeUpIsLockedForThreeSecondsAndTheGradeGuideOpens()
		{
			using (Game g = new Game())
			{
				Game.User.bestcombo = 950; // grade 10, saved before the lobby opens
				Game.User.Save(true);
				g.ToLobby();
				Assert.Equal(10, Game.User.combo_grade);
				Assert.Equal("[C8C8C8]Silver1[-]", g.Text("popupGradeUp/lb_grade"));
				Assert.Equal("ico_grade_10", g.Find<PopupGradeUp>().icon_grade.spriteName);
				Assert.Equal("[C8C8C8]950[-]", g.Text("GradeUI/lb_combo")); // mend 3: Silver, not gold
				// The popup that the lobby opens as it starts takes the back key: no quit question.
				g.Key(KeyCode.Escape);
				Assert.False(g.Shown("noticePopup"));
				// At 2.4 seconds the close button is still hidden, and after 2.9 seconds it can be
				// tapped.
				g.Wait(2.4f);
				Assert.True(g.Shown("popupGradeUp"));
				Assert.False(g.Shown("popupGradeUp/btn_close"));
				g.Wait(0.5f);
				g.Tap("popupGradeUp/btn_close");
				Assert.False(g.Shown("popupGradeUp"));

				g.Tap("GradeUI/btn_grade");
				Assert.True(g.Shown("popupGradeGuide"));
				g.Tap("popupGradeGuide/btn_close");
				Assert.False(g.Shown("popupGradeGuide"));
			}
		}
	}
}
