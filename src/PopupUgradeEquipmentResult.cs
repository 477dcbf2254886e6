/*
 * Plays the upgrade attempt that PopupUpgradeEquipment opens after it has charged the price. On
 * opening, it draws the chosen equipment and its chance, then runs a try animation for three
 * seconds and rolls against that chance. On success, that equipment's level rises; on failure, the
 * equipment shakes. Both outcomes save. With auto upgrade on, a failure closes this popup back to
 * the upgrade popup, which can start another attempt. isLock stays true until the roll is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PopupUgradeEquipmentResult : APopup
{
	public GameObject goSuccess;
	public GameObject goFail;
	public GameObject goEquipment;
	public GameObject btn_close1;
	public GameObject btn_close2;
	public GameObject btn_share;
	public GameObject lb_share;
	public EffectObject effTry;
	public EffectObject effSuccess;
	public Animation anim;

	public UITexture tex_equipment;
	public UILabel lb_power;
	public UILabel lb_chance; 
	public UILabel lb_gem;
	/// <summary>
	/// Mirrors UserData.isAutoUpgrade, so toggling it here decides whether the next failure loops.
	/// </summary>
	public UIToggle tg_success;

	Defines.EQUIP_KIND currentKind = Defines.EQUIP_KIND.WEAPON;

	void Start ()
	{
		lb_share.SetActive(false);
		UIEventListener.Get(btn_close1).onClick = ClickClose;
		UIEventListener.Get(btn_close2).onClick = ClickClose;
		UIEventListener.Get(btn_share).onClick = ClickShare;
		
		UIEventListener.Get(tg_success.gameObject).onClick = ClickAutoUpgrade;
	}

	void ClickAutoUpgrade(GameObject go)
	{
		if(tg_success.value)
		{
			UserData.Instance.isAutoUpgrade = true;
		}
		else
		{
			UserData.Instance.isAutoUpgrade = false;
		}
	}

	void ClickClose(GameObject go)
	{
		// Closing always asks LobbyManager to reopen the upgrade popup. With auto upgrade on, that
		// popup's SetUI starts another attempt if the coins cover the price.
		isLock = false;
		ClosePopup();
		EventManager.Broadcast(LobbyManager.EVENT.POPUP_OPEN,LobbyManager.POPUP_LIST.UPGRADE_EQUIPMENT);
	}

	void ClickShare(GameObject go)
	{
		lb_share.SetActive(true);
		KiwiCommon.Instance.SharePhoto();
	}

	public override void Open ()
	{
		base.Open();
		SetEquipmentKind(Defines.select_equipment_kind);
	}

	public void SetEquipmentKind(Defines.EQUIP_KIND kind)
	{
		currentKind = kind;
		SetUI();
	}

	void SetUI()
	{
		// Set before the try animation starts; IE_PlayTry clears it once the result has been
		// applied.
		isLock = true;
		UserData.Instance.LoadEquipment(currentKind, tex_equipment, lb_power);
		
		float chance = UserData.Instance.GetUpgradeChance(currentKind);
		string chance_text = Defines.GetLocalization (Defines.CSV.Game_UpgradePopup_Chance);
		lb_chance.text = string.Format("{0} : {1:F3}%",chance_text, chance);
		lb_gem.text = Defines.ReplacePrice(UserData.Instance.coin);

		goSuccess.SetActive(false);
		goFail.SetActive(false);
		effSuccess.gameObject.SetActive(false);
		
		PlayTry();

		tg_success.value = UserData.Instance.isAutoUpgrade;
	}

	public override void ClosePopup ()
	{
		goSuccess.SetActive(false);
		goFail.SetActive(false);
		effSuccess.gameObject.SetActive(false);
		
		base.ClosePopup();
	}

	void PlayTry()
	{
		// In 10x mode the global time scale becomes 10 and the sound is skipped. The 3 seconds
		// waited in IE_PlayTry use scaled time, so they pass in about 0.3 real seconds.
		if(UserData.Instance.isUpgrade10)
		{
			Time.timeScale = 10f;
		}
		else
		{
			Time.timeScale = 1f;
			Defines.PlaySFX("Upgrade");
		}

		anim.Play();
		effTry.gameObject.SetActive(true);
		effTry.PlayEmit();

		StartCoroutine(IE_PlayTry());	
	}

	IEnumerator IE_PlayTry()
	{
		yield return new WaitForSeconds(3f);
		anim.Stop();
		anim.Rewind();
		anim.Sample();

		effTry.StopEmit();
		effSuccess.gameObject.SetActive(true);
		// Normal speed is restored before the result effects and punch tweens play.
		Time.timeScale = 1f;

		// Float Random.Range includes both ends. For example, a chance of 12.5 succeeds on rolls
		// from 0 to 12.5, and a chance of 100 always succeeds.
		if(Random.Range(0f, 100f) <= UserData.Instance.GetUpgradeChance(currentKind))
		{
			OnSuccess();
		}
		else
		{
			OnFail();
		}

		// Saving after either outcome stores the new level and the coins that were charged before
		// this popup opened.
		UserData.Instance.Save(true);
		isLock = false;
	}

	void OnSuccess()
	{
		Defines.PlaySFX("UpgradeSuccess");
		// Success ends auto upgrade, so the following close does not start another paid attempt.
		UserData.Instance.isAutoUpgrade = false;

		switch(currentKind)
		{
		case Defines.EQUIP_KIND.HELMET: // 투구
			UserData.Instance.helmet ++;
			break;
		case Defines.EQUIP_KIND.SHIELD: // 방패
			UserData.Instance.shield ++;

			break;
		case Defines.EQUIP_KIND.ARMOR: // 갑옷
			UserData.Instance.armor ++;
			break;
		case Defines.EQUIP_KIND.WEAPON: // 무기 
			UserData.Instance.power ++;
			// A weapon level-up also clears the repair timer and refills durability to
			// GetDurabilityMax, which is read after power has risen.
			UserData.Instance.repairTime = 0;
			UserData.Instance.durability = UserData.Instance.GetDurabilityMax();
			
			EventManager.Broadcast(WeaponInfo.EVENT.UPDATE_WEAPON);
			break;
		case Defines.EQUIP_KIND.BOOTS: // 신발
			UserData.Instance.boots ++;
			break;
		}

		EventManager.Broadcast(MenuEquipment.EVENT.UPDATE_EQUIPMENT);
		UserData.Instance.LoadEquipment(currentKind, tex_equipment,lb_power);
		
		goSuccess.SetActive(true);
		goEquipment.transform.DOPunchScale(new Vector3(1f,1f,1f),0.2f,10,1f);
		
		if(currentKind == Defines.EQUIP_KIND.WEAPON)
		{
			// Each threshold reached is broadcast; for example, power 45 sends UPGRADE_20 and
			// UPGRADE_40.
			if(UserData.Instance.power >= 20)
				EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_20);
			
			if(UserData.Instance.power >= 40)
				EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_40);
			
			if(UserData.Instance.power >= 60)
				EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_60);
			
			if(UserData.Instance.power >= 80)
				EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_80);
			
			if(UserData.Instance.power >= 100)
				EventManager.Broadcast<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_100);
		}
	}

	void OnFail()
	{
		if(UserData.Instance.isUpgrade10)
		{		
		}
		else
		{
			Defines.PlaySFX("UpgradeFail");
		}

		goEquipment.transform.DOPunchPosition(new Vector3(100f,0f,0f),0.2f,10,1f);

		// With auto upgrade on, the fail panel is skipped and the popup closes itself to retry.
		if(UserData.Instance.isAutoUpgrade)
		{
			StartCoroutine(IE_DelayClose());
		}
		else
		{
			goFail.SetActive(true);
		}
	}

	IEnumerator IE_DelayClose()
	{
		// Waits one frame first; the extra one-second pause is skipped in 10x mode.
		yield return null;
		if(!UserData.Instance.isUpgrade10)
		{
			yield return new WaitForSeconds(1f);
		}
		ClickClose(null);
	}	
}
