/*
 * Shows the five equipment slots, with their level labels and images and the derived stat lines,
 * and turns a slot click into the upgrade popup for that kind. UpdateEquipmentAll redraws
 * everything on Open and whenever EVENT.UPDATE_EQUIPMENT is broadcast. Going back returns to
 * UserData.lastMenu, which this menu never sets.
 */
using UnityEngine;

public class MenuEquipment : MonoBehaviour
{
    public enum EVENT
    {
        UPDATE_EQUIPMENT,
    }

    public GameObject btn_main;
    public GameObject btn_help;

    public GameObject btn_helmet;
    public GameObject btn_shield;
    public GameObject btn_armor;
    public GameObject btn_weapon;
	public GameObject btn_boots;


    public UITexture    tex_helmet;
    public UITexture    tex_shield;
    public UITexture    tex_armor;
    public UITexture    tex_weapon;
	public UITexture    tex_boots;

    public UILabel      lb_helmet;
    public UILabel      lb_shield;
    public UILabel      lb_armor;
    public UILabel      lb_weapon;
	public UILabel      lb_boots;

	public UILabel lb_score;

	public UILabel lb_weapon_power;
	public UILabel lb_critical_power;
	public UILabel lb_health_power;
	public UILabel lb_lifesteal_power;
	public UILabel lb_durability_power;

	void Start()
    {
        EventManager.AddListener(EVENT.UPDATE_EQUIPMENT, UpdateEquipmentAll);

        UIEventListener.Get(btn_helmet).onClick = ClickEquip;
        UIEventListener.Get(btn_shield).onClick = ClickEquip;
        UIEventListener.Get(btn_armor).onClick = ClickEquip;
		UIEventListener.Get(btn_weapon).onClick = ClickEquip;
		UIEventListener.Get(btn_boots).onClick = ClickEquip;
        UIEventListener.Get(btn_main).onClick = ClickMain;
        UIEventListener.Get(btn_help).onClick = ClickHelp;
    }

    public void Open()
    {
        UpdateEquipmentAll();
    }

    /// <summary>
    /// Sets the shared kind before broadcasting; a GameObject matching no slot keeps the previous
    /// kind and still opens the popup.
    /// </summary>
    void ClickEquip(GameObject go)
    {
        if (go == btn_helmet)
        {
            Defines.select_equipment_kind = Defines.EQUIP_KIND.HELMET;
        }
        else if (go == btn_shield)
        {
            Defines.select_equipment_kind = Defines.EQUIP_KIND.SHIELD;
        }
        else if (go == btn_armor)
        {
            Defines.select_equipment_kind = Defines.EQUIP_KIND.ARMOR;
        }
        else if (go == btn_weapon)
        {
            Defines.select_equipment_kind = Defines.EQUIP_KIND.WEAPON;
        }
        else if (go == btn_boots)
        {
            Defines.select_equipment_kind = Defines.EQUIP_KIND.BOOTS;
        }
        EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.UPGRADE_EQUIPMENT);
    }

    void ClickMain(GameObject go)
    {
		Defines.PlaySFX ("Click");
        EventManager.Broadcast<LobbyManager.MENU_LIST>(LobbyManager.EVENT.MENU_OPEN, UserData.Instance.lastMenu);
    }

    void ClickHelp(GameObject go)
    {
        EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.EQUIPMENT_GUIDE);
    }

    public void UpdateEquipmentAll()
    {
		// Score adds power, power_beyond and the four other slot levels: 120 + 0 + 5 + 3 + 4 + 2
		// gives 134.
		var score = UserData.Instance.power + UserData.Instance.power_beyond + UserData.Instance.helmet + UserData.Instance.shield + UserData.Instance.armor + UserData.Instance.boots;
		lb_score.text = string.Format ("{0}", score);

        UpdateEquipment(Defines.EQUIP_KIND.HELMET, UserData.Instance.helmet);
        UpdateEquipment(Defines.EQUIP_KIND.SHIELD, UserData.Instance.shield);
        UpdateEquipment(Defines.EQUIP_KIND.ARMOR, UserData.Instance.armor);
        // The weapon slot shows power itself as its level.
        UpdateEquipment(Defines.EQUIP_KIND.WEAPON, UserData.Instance.power);
		UpdateEquipment(Defines.EQUIP_KIND.BOOTS, UserData.Instance.boots);
    }

    /// <summary>
    /// Each case picks the slot's texture, label and image path prefix, and also refreshes the one
    /// stat line tied to that kind.
    /// </summary>
    public void UpdateEquipment(Defines.EQUIP_KIND kind, int power)
    {
        string src = string.Empty; 
        UITexture tex = null;
        UILabel label = null;
        switch (kind)
        {
            case Defines.EQUIP_KIND.HELMET:
                tex = tex_helmet;
                label = lb_helmet;
                src = "Image/Helmets/hm__";
			lb_critical_power.text = string.Format ("{0}%", UserData.Instance.GetPower (Defines.EQUIP_KIND.HELMET));
                break;

            case Defines.EQUIP_KIND.SHIELD:
                tex = tex_shield;
                label = lb_shield;
                src = "Image/Shields/sh_";
			// The shield line pairs current durability with the shield's power value, as in "7 /
			// 10".
			lb_durability_power.text = string.Format ("{0} / {1}", UserData.Instance.durability, UserData.Instance.GetPower (Defines.EQUIP_KIND.SHIELD));
                break;

            case Defines.EQUIP_KIND.ARMOR:
                tex = tex_armor;
                label = lb_armor;
                src = "Image/Armors/ar__";
			lb_health_power.text = string.Format ("{0}", UserData.Instance.GetPower (Defines.EQUIP_KIND.ARMOR));
                break;

            case Defines.EQUIP_KIND.WEAPON:
                tex = tex_weapon;
                label = lb_weapon;
                src = "Image/Weapons/w_";
			lb_weapon_power.text = string.Format ("{0}", UserData.Instance.GetPower (Defines.EQUIP_KIND.WEAPON));
                break;

			case Defines.EQUIP_KIND.BOOTS:
				tex = tex_boots;
				label = lb_boots;
				src = "Image/Boots/bt__";
			lb_lifesteal_power.text = string.Format ("{0}", UserData.Instance.GetPower (Defines.EQUIP_KIND.BOOTS));
				break;
        }

        // The level is padded to three digits: SHIELD at 12 loads Image/Shields/sh_012 and labels
        // the slot +12.
        tex.mainTexture = Resources.Load<Texture2D>(string.Format("{0}{1:D3}", src, power));
        label.text = string.Format("+{0}", power);
    }
}
