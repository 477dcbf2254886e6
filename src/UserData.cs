using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

/// <summary>
/// The player's live state. Saved fields mirror SaveData (its CopyTo/CopyFrom); the save is kept as
/// JSON through ObscuredPrefs, and the instance reads it when it is first used.
/// </summary>
public class UserData
{
	#region instance
	private static UserData instance = null;
	public static UserData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UserData();
				instance.Load();
			}
			return instance;
		}
	}
	#endregion instance

	const string SAVE_KEY = "SaveData";

	public long coin, coinOld, totalAttack, bestscore, bestscoreOld;
	public int bestspeed, bestcombo, bestdps;
	public float recoveryTime, repairTime;
	public int power, durability, durabilityOld, helmet, shield, armor, boots;
	public int combo_grade, reward_rate;
	public float reward_time;
	public int boss_stage_old, boss_stage;
	public float clientVersion;
	public double serverTime, quitTime, playTime;
	public string lastSave;
	public bool isReview, isNotification, isEffect, isVibration, isPurchase, isNoBanner, is10x;
	public int isBGM, isSFX;
	public List<RingData> ringList = new List<RingData>();
	public List<NeckData> neckList = new List<NeckData>();

	public bool isHacking;
	public string userID = string.Empty;
	public bool isPassTime;
	public LobbyManager.MENU_LIST lastMenu = LobbyManager.MENU_LIST.LOBBY;
	public bool isAutoUpgrade;
	public bool isUpgrade10;

	/// <summary>
	/// Shop items 1-7: 1 the video reward, 2-5 paid coin-rate boosts (rate x, time in seconds), 6 no
	/// banner, 7 the 10x upgrade speed.
	/// </summary>
	public List<StoreBase> storeBaseList = new List<StoreBase>
	{
		new StoreBase { ID = 1, Android_ID = "wk_video_2x", rate = 2, time = 600 },
		new StoreBase { ID = 2, Android_ID = "wk_boost_2x", rate = 2, time = 1800 },
		new StoreBase { ID = 3, Android_ID = "wk_boost_3x", rate = 3, time = 3600 },
		new StoreBase { ID = 4, Android_ID = "wk_boost_5x", rate = 5, time = 7200 },
		new StoreBase { ID = 5, Android_ID = "wk_boost_10x", rate = 10, time = 10800 },
		new StoreBase { ID = 6, Android_ID = "wk_no_banner", rate = 1, time = 0 },
		new StoreBase { ID = 7, Android_ID = "wk_upgrade_10x", rate = 10, time = 0 },
	};

	public UserData()
	{
		new SaveData().CopyTo(this);
	}

	/// <summary>Sum of the rates of the bought necklaces, added to the weapon's power.</summary>
	public int power_beyond
	{
		get
		{
			int sum = 0;
			foreach (NeckData data in neckList)
				if (data.isBuy)
					sum += CSVData.GetNeckData(data.ID).rate;
			return sum;
		}
	}

	/// <summary>Sum of the rates (percent) of the bought rings, the coin bonus.</summary>
	public int GetRingPower()
	{
		int sum = 0;
		foreach (RingData data in ringList)
			if (data.isBuy)
				sum += CSVData.GetRingData(data.ID).rate;
		return sum;
	}

	int GetLevel(Defines.EQUIP_KIND kind)
	{
		switch (kind)
		{
			case Defines.EQUIP_KIND.HELMET: return helmet;
			case Defines.EQUIP_KIND.SHIELD: return shield;
			case Defines.EQUIP_KIND.ARMOR: return armor;
			case Defines.EQUIP_KIND.BOOTS: return boots;
		}
		return power;
	}

	CSVData.KEY ChanceKey(Defines.EQUIP_KIND kind)
	{
		if (kind == Defines.EQUIP_KIND.WEAPON) return CSVData.KEY.Chance;
		if (kind == Defines.EQUIP_KIND.SHIELD) return CSVData.KEY.ChanceShield;
		return CSVData.KEY.ChanceEquipment;
	}

	/// <summary>
	/// HELMET: critical percent, SHIELD: durability max, ARMOR: weapon HP in boss battles, WEAPON:
	/// damage per hit, BOOTS: HP a potion heals.
	/// </summary>
	public int GetPower(Defines.EQUIP_KIND kind)
	{
		switch (kind)
		{
			case Defines.EQUIP_KIND.SHIELD: return GetDurabilityMax();
			case Defines.EQUIP_KIND.ARMOR: return 100 * armor;
			case Defines.EQUIP_KIND.WEAPON: return power + power_beyond;
		}
		return GetLevel(kind);
	}

	public int GetDurabilityMax()
	{
		return 100 * shield;
	}

	/// <summary>Percent chance that upgrading from the current level succeeds.</summary>
	public float GetUpgradeChance(Defines.EQUIP_KIND kind)
	{
		int level = GetLevel(kind);
		switch (ChanceKey(kind))
		{
			case CSVData.KEY.Chance: return CSVData.GetChanceData(level).Chance;
			case CSVData.KEY.ChanceShield: return CSVData.GetChanceShieldData(level).Chance;
		}
		return CSVData.GetChanceEquipmentData(level).Chance;
	}

	public int GetMaxPower(Defines.EQUIP_KIND kind)
	{
		return CSVData.GetListCount(ChanceKey(kind));
	}

	public int GetUpgradePrice(Defines.EQUIP_KIND kind)
	{
		return 100 * GetLevel(kind);
	}

	/// <summary>1 + best combo / 100, at most 15: 1-5 Bronze, 6-10 Silver, 11-15 Gold.</summary>
	public int GetGrade()
	{
		return Mathf.Min(15, 1 + bestcombo / 100);
	}

	public void LoadEquipment(Defines.EQUIP_KIND kind, UITexture texture, UILabel label)
	{
		string src = "Image/Weapons/w_";
		switch (kind)
		{
			case Defines.EQUIP_KIND.HELMET: src = "Image/Helmets/hm__"; break;
			case Defines.EQUIP_KIND.SHIELD: src = "Image/Shields/sh_"; break;
			case Defines.EQUIP_KIND.ARMOR: src = "Image/Armors/ar__"; break;
			case Defines.EQUIP_KIND.BOOTS: src = "Image/Boots/bt__"; break;
		}
		int level = GetLevel(kind);
		texture.mainTexture = Resources.Load<Texture2D>(string.Format("{0}{1:D3}", src, level));
		label.text = string.Format("+{0}", level);
	}

	public void SetVolumeMusic(float volume)
	{
		AudioController.SetCategoryVolume("Music", volume * isBGM);
	}

	public void SetVolumeSFX(float volume)
	{
		AudioController.SetCategoryVolume("SFX", volume);
	}

	public string GetSaveData()
	{
		SaveData data = new SaveData();
		data.CopyFrom(this);
		return JsonWriter.Serialize(data);
	}

	public void Save(bool flush)
	{
		Save(GetSaveData(), flush);
	}

	public void Save(string json, bool flush)
	{
		ObscuredPrefs.SetString(SAVE_KEY, json);
		if (flush)
			PlayerPrefs.Save();
	}

	public void Load()
	{
		SaveData data = null;
		try
		{
			data = JsonReader.Deserialize<SaveData>(ObscuredPrefs.GetString(SAVE_KEY));
		}
		catch (System.Exception) { }
		if (data == null)
			data = new SaveData();
		data.CopyTo(this);
	}

	public void Reset()
	{
		new SaveData().CopyTo(this);
		isUpgrade10 = false;
		Save(true);
	}
}
