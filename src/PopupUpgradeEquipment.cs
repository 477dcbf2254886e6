/*
 * Shows the upgrade popup for the selected equipment kind, with its description, chance, price and
 * current coins. Once the level reaches GetMaxPower, a max-level button is shown instead.
 * Upgrading deducts the price, broadcasts the coin change and hands over to the result popup,
 * which rolls the outcome. With auto upgrade on, opening this popup starts the next attempt
 * whenever it is affordable. Auto runs therefore loop until success, the max level, too few coins,
 * or the toggle being cleared.
 */
using UnityEngine;

public class PopupUpgradeEquipment : APopup
{
	public GameObject btn_close;
	public UITexture tex_equipment;
	public GameObject btn_upgrade;
	public GameObject btn_upgradeMax;
	public GameObject goGem;
	public GameObject goToggle;
	public UIToggle tg_success;

	public UILabel lb_discription;
	public UILabel lb_power;
	public UILabel lb_chance; 
	public UILabel lb_price;
	public UILabel lb_gem;

	Defines.EQUIP_KIND currentKind = Defines.EQUIP_KIND.WEAPON;
	/// <summary>
	/// Is true only while closing to show the result, so ClosePopup keeps auto upgrade on for that
	/// handover; any other close turns auto upgrade off.
	/// </summary>
	bool IsUpgradeResult;

	void Start ()
	{
		UIEventListener.Get(btn_close).onClick = ClickClose;
		UIEventListener.Get(btn_upgrade).onClick = ClickUpgrade;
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
		switch (currentKind) 
		{
		case Defines.EQUIP_KIND.HELMET:
			Defines.LocalizeLabel(lb_discription, Defines.CSV.Game_Equipment_Critical_Upgrade);
			break;
		case Defines.EQUIP_KIND.SHIELD:
			Defines.LocalizeLabel(lb_discription, Defines.CSV.Game_Equipment_Durability_Upgrade);
			break;
		case Defines.EQUIP_KIND.ARMOR:
			Defines.LocalizeLabel(lb_discription, Defines.CSV.Game_Equipment_Health_Upgrade);
			break;
		case Defines.EQUIP_KIND.WEAPON:
			Defines.LocalizeLabel(lb_discription, Defines.CSV.Game_Equipment_Power_Upgrade);
			break;
		case Defines.EQUIP_KIND.BOOTS:
			Defines.LocalizeLabel(lb_discription, Defines.CSV.Game_Equipment_Lifesteal_Upgrade);
			break;
		}
				
		// For example, a helmet at level 10 with a maximum of 10 hides the upgrade button, the
		// price and the auto toggle.
		if(CheckUpgradeMax())
		{
			btn_upgradeMax.SetActive(true);
			btn_upgrade.SetActive(false);
			goGem.SetActive(false);
			goToggle.gameObject.SetActive(false);
		}
		else
		{
			btn_upgradeMax.SetActive(false);
			btn_upgrade.SetActive(true);
			goGem.SetActive(true);
			goToggle.gameObject.SetActive(true);
		}

		lb_gem.text = Defines.ReplacePrice(UserData.Instance.coin);
		
		float chance = UserData.Instance.GetUpgradeChance(currentKind);
		string chance_text = Defines.GetLocalization (Defines.CSV.Game_UpgradePopup_Chance);
		lb_chance.text = string.Format("{0} : {1:F3}%",chance_text, chance);
		lb_price.text = Defines.ReplacePrice(UserData.Instance.GetUpgradePrice(currentKind));
		UserData.Instance.LoadEquipment(currentKind, tex_equipment,lb_power);

		if(UserData.Instance.isAutoUpgrade)
		{
			tg_success.value = true;
			if(CheckUpgrade())
			{
				// Calls the click handler with a null sender, so the paid attempt starts without a
				// tap.
				ClickUpgrade(null);
			}
		}
		else
		{
			tg_success.value = false;
		}
	}

	void ClickClose(GameObject go)
	{
		Defines.PlaySFX("Click");
		ClosePopup();
	}

	public override void ClosePopup ()
	{
		base.ClosePopup();
		
		if(!IsUpgradeResult)
		{
			UserData.Instance.isAutoUpgrade = false;
			tg_success.value = false;
		}
		
		IsUpgradeResult = false;
	}

	void ClickUpgrade(GameObject go)
	{
		Defines.PlaySFX("Click");
		if(!CheckUpgrade()) return;

		// The coins are taken here, before the roll; the result popup only saves.
		UserData.Instance.coin -= UserData.Instance.GetUpgradePrice(currentKind);
		EventManager.Broadcast(LobbyTopUI.EVENT.COIN);

		IsUpgradeResult = true;

		// ClosePopup sees IsUpgradeResult as true and then resets it to false.
		ClosePopup();
		EventManager.Broadcast(LobbyManager.EVENT.POPUP_OPEN,LobbyManager.POPUP_LIST.UPGRADE_EQUIPMENT_RESULT);
	}

	bool CheckUpgrade()
	{

		if(CheckUpgradeMax()) return false;

		if(UserData.Instance.coin < UserData.Instance.GetUpgradePrice(currentKind)) 
			return false;
		return true;
	}

	/// <summary>
	/// Each kind compares its own UserData level field with GetMaxPower; a kind outside these five
	/// cases never counts as max.
	/// </summary>
	bool CheckUpgradeMax()
	{
		switch(currentKind)
		{
		case Defines.EQUIP_KIND.HELMET: // 투구
			if(UserData.Instance.helmet >= UserData.Instance.GetMaxPower(currentKind)) return true;
			break;
		case Defines.EQUIP_KIND.SHIELD: // 방패
			if(UserData.Instance.shield >= UserData.Instance.GetMaxPower(currentKind)) return true;
			break;
		case Defines.EQUIP_KIND.ARMOR: // 갑옷
			if(UserData.Instance.armor >= UserData.Instance.GetMaxPower(currentKind)) return true;
			break;
		case Defines.EQUIP_KIND.WEAPON: // 무기 
			if(UserData.Instance.power >= UserData.Instance.GetMaxPower(currentKind)) return true;
			break;
		case Defines.EQUIP_KIND.BOOTS: // 신발
			if(UserData.Instance.boots >= UserData.Instance.GetMaxPower(currentKind)) return true;
			break;
		}

		return false;
	}
}
