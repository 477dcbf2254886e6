using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace WK.Tests
{
	// The rules that every job rests on: the player's data, the balance tables and the event hub.
	public class RuleTests
	{
		/// <summary>
		/// Two enums with equal values, to check that the event hub keys on the type as well as the
		/// value.
		/// </summary>
		enum First { A, B }
		enum Second { A, B }

		/// <summary>
		/// A fresh engine and an empty temporary save folder, so no earlier test's save is read,
		/// then every table.
		/// </summary>
		static void Tables()
		{
			EngineHost.Reset();
			EngineHost.SetPersistentDataPath(Directory.CreateTempSubdirectory("wk").FullName);
			CSVData.LoadDataAll();
		}

		[Fact]
		public void CsvDataLoadsEveryTableFromItsFileWhateverTheMachinesNumberFormat()
		{
			Tables();
			// Row counts: 200 weapon levels, 100 for other equipment and shields, 12 rings and 12
			// necklaces.
			Assert.Equal(200, CSVData.GetListCount(CSVData.KEY.Chance));
			Assert.Equal(100, CSVData.GetListCount(CSVData.KEY.ChanceEquipment));
			Assert.Equal(100, CSVData.GetListCount(CSVData.KEY.ChanceShield));
			Assert.Equal(12, CSVData.GetListCount(CSVData.KEY.Ring));
			Assert.Equal(12, CSVData.GetListCount(CSVData.KEY.Neck));
			BossBase boss = CSVData.GetBossData(1);
			Assert.Equal(new[] { 2000, 10, 10000 }, new[] { boss.HP, boss.Attack, boss.Reward });
			// A machine that writes decimals with a comma reads the tables' "97.5" as 97.5 too.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// French writes 97,5. The culture is restored in finally so other tests keep theirs.
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			try { Assert.Equal(97.5f, CSVData.GetChanceShieldData(2).Chance); }
			finally { CultureInfo.CurrentCulture = culture; }
		}

		[Fact]
		public void SaveThenLoadKeepsProgressAndANewPlayerGetsTheDefaults()
		{
			Tables();
			UserData user = new UserData();
			// With no save yet, Load gives the defaults.
			user.Load();
			SaveData defaults = new SaveData();
			Assert.Equal(defaults.power, user.power);
			Assert.Equal(defaults.boss_stage, user.boss_stage);
			Assert.Equal(defaults.isEffect, user.isEffect);
			Assert.Equal(12, user.ringList.Count);
			Assert.DoesNotContain(user.ringList, r => r.isBuy);

			user.coin = 12345;
			user.power = 42;
			user.lastSave = "yesterday";
			user.ringList.Find(r => r.ID == 3).isBuy = true;
			user.neckList.Find(n => n.ID == 5).isBuy = true;
			user.Save(true);

			EngineHost.Reset();
			UserData loaded = new UserData();
			loaded.Load();
			Assert.Equal(12345, loaded.coin);
			Assert.Equal(42, loaded.power);
			Assert.Equal("yesterday", loaded.lastSave);
			Assert.True(loaded.ringList.Find(r => r.ID == 3).isBuy);
			Assert.True(loaded.neckList.Find(n => n.ID == 5).isBuy);
			// Only ring 3 was bought.
			Assert.Single(loaded.ringList, r => r.isBuy);

			// Reset goes back to a new player: no coins, nothing bought.
			loaded.Reset();
			Assert.Equal(0, loaded.coin);
			Assert.DoesNotContain(loaded.neckList, n => n.isBuy);
		}

		[Fact]
		public void PowersChancesAndGradesReadTheTables()
		{
			Tables();
			UserData user = new UserData();
			user.Load();
			user.power = 3;
			user.shield = 2;
			user.helmet = 4;
			// Weapon level 3 reads the weapon chance table, shield level 2 the shield table,
			// helmet level 4 the equipment table.
			Assert.Equal(97.02f, user.GetUpgradeChance(Defines.EQUIP_KIND.WEAPON));
			Assert.Equal(97.5f, user.GetUpgradeChance(Defines.EQUIP_KIND.SHIELD));
			Assert.Equal(CSVData.GetChanceEquipmentData(4).Chance, user.GetUpgradeChance(Defines.EQUIP_KIND.HELMET));
			// The weapon tops out at 200, other kinds at 100.
			Assert.Equal(200, user.GetMaxPower(Defines.EQUIP_KIND.WEAPON));
			Assert.Equal(100, user.GetMaxPower(Defines.EQUIP_KIND.BOOTS));

			user.ringList.Find(r => r.ID == 1).isBuy = true;
			user.ringList.Find(r => r.ID == 3).isBuy = true;
			user.neckList.Find(n => n.ID == 2).isBuy = true;
			// Ring power is the sum of the bought rings' rates. Necklaces feed power_beyond
			// instead, which adds to the weapon level: 3 + power_beyond.
			Assert.Equal(CSVData.GetRingData(1).rate + CSVData.GetRingData(3).rate, user.GetRingPower());
			Assert.Equal(CSVData.GetNeckData(2).rate, user.power_beyond);
			Assert.Equal(3 + user.power_beyond, user.GetPower(Defines.EQUIP_KIND.WEAPON));

			user.bestcombo = 99;
			// Grade steps: 99 is grade 1, 1000 grade 11, 90000 grade 15.
			Assert.Equal(1, user.GetGrade());
			user.bestcombo = 1000;
			Assert.Equal(11, user.GetGrade());
			user.bestcombo = 90000;
			Assert.Equal(15, user.GetGrade());
		}

		/// <summary>
		/// A component, so destroying its object can be checked against the hub.
		/// </summary>
		class Listener : MonoBehaviour
		{
			public int calls;
			public void Hear() { calls++; }
		}

		[Fact]
		public void EventManagerKeepsEqualValuesOfTwoEnumsApartAndDropsADestroyedListener()
		{
			EngineHost.Reset();
			int first = 0, second = 0;
			string got = null;
			EventManager.AddListener(First.B, () => first++);
			EventManager.AddListener(Second.B, () => second++);
			EventManager.AddListener<string>(First.A, s => got = s);
			EventManager.Broadcast(First.B);
			EventManager.Broadcast(First.A, "x");
			// Broadcasting First.B reached only its own listener, not Second.B's.
			Assert.Equal(new[] { 1, 0 }, new[] { first, second });
			Assert.Equal("x", got);

			Listener listener = new GameObject("listener").AddComponent<Listener>();
			EventManager.AddListener("ping", listener.Hear);
			EventManager.Broadcast("ping");
			// A destroyed listener is dropped: the second ping is not heard.
			Object.Destroy(listener.gameObject);
			EventManager.Broadcast("ping");
			Assert.Equal(1, listener.calls);
		}
	}
}
