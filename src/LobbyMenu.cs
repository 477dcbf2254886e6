/*
 * Drives the lobby menu. On Start it takes the time spent away off the recovery and repair
 * countdowns, and each frame it counts them down, refreshes their labels and shows exactly one of
 * the play, recovery and repair buttons. Clicks broadcast LobbyManager events to open popups or
 * menus, broadcast platform achievement and leaderboard events, or go to the game scene. The
 * equipment and boss menus need a power of at least 100.
 */
using UnityEngine;

public class LobbyMenu : MonoBehaviour
{
	public GameObject btn_treasure;
    public GameObject btn_achievement;
    public GameObject btn_leaderboard;
    public GameObject btn_option;
    public GameObject btn_upgrade;
    public GameObject btn_shop;
    public GameObject btn_equipment;
	public GameObject btn_boss;
    public GameObject btn_play;
    public GameObject btn_recovery;
    public GameObject btn_repair;

    public UILabel  lb_recoveryTime;
    public UILabel  lb_repairTime;

    /// <summary>
    /// Called by LobbyManager.OpenMenu; recording lastMenu here is what makes a later lobby load
    /// reopen this menu.
    /// </summary>
    public void Open()
    {
        UserData.Instance.lastMenu = LobbyManager.MENU_LIST.LOBBY;
    }

    void Start()
    {
        // isPassTime lets the offline time be subtracted only once. quitTime is zeroed after use,
        // so a later Start cannot take the same interval again.
        if (!UserData.Instance.isPassTime)
        {
            if (UserData.Instance.quitTime != 0)
            {
                // Example: quitTime 1000 and now 1300 give 300, taken off both recoveryTime and
                // repairTime.
                var offlineTime = Defines.GetTimeNow() - UserData.Instance.quitTime;

                UserData.Instance.quitTime = 0;
                UserData.Instance.recoveryTime -= (float)offlineTime;
                UserData.Instance.repairTime -= (float)offlineTime;
            }
        }

        UserData.Instance.isPassTime = true;

        // Clamps negatives left by the subtraction. A repair timer that ran out while away refills
        // durability to its max, but only if durability was 0.
        if (UserData.Instance.recoveryTime < 0)
        {
            UserData.Instance.recoveryTime = 0;
        }

        if (UserData.Instance.repairTime < 0)
        {
            UserData.Instance.repairTime = 0;
            if (UserData.Instance.durability == 0)
            {
                UserData.Instance.durability = UserData.Instance.GetDurabilityMax();
            }
        }

        UpdatePlayButton();

        UIEventListener.Get(btn_treasure).onClick = ClickButton;
        UIEventListener.Get(btn_achievement).onClick = ClickButton;
        UIEventListener.Get(btn_leaderboard).onClick = ClickButton;
        UIEventListener.Get(btn_option).onClick = ClickButton;
        UIEventListener.Get(btn_upgrade).onClick = ClickButton;
        UIEventListener.Get(btn_shop).onClick = ClickButton;
        UIEventListener.Get(btn_equipment).onClick = ClickButton;
		UIEventListener.Get(btn_boss).onClick = ClickButton;
        UIEventListener.Get(btn_play).onClick = ClickButton;
        UIEventListener.Get(btn_recovery).onClick = ClickButton;
        UIEventListener.Get(btn_repair).onClick = ClickButton;
    }

    /// <summary>
    /// One handler for all lobby buttons, dispatched by comparing the clicked GameObject.
    /// Achievements and leaderboards broadcast both the Android and iOS events.
    /// </summary>
    void ClickButton(GameObject go)
    {
        if (go == btn_achievement)
        {
            EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.ShowAchievementsUI);
            EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.ShowAchievementsUI);
        }
        else if (go == btn_leaderboard)
        {
            EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.ShowLeaderBoardsUI);
            EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.ShowLeaderBoardsUI);
        }
		else if (go == btn_treasure)
		{
			EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.TREASURE);
		}
		else if (go == btn_play)
		{
            KiwiManager.Instance.Go(KiwiManager.SceneName.SceneGame);
		}
		else if (go == btn_option)
		{
			EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.OPTION);
		}
        else if (go == btn_shop)
        {
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.SHOP);
        }
        else if (go == btn_recovery)
        {
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.RECOVERY);
        }
        else if (go == btn_repair)
        {
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.REPAIR);
        }
        else if (go == btn_upgrade)
        {
            // Sets the shared equipment kind to WEAPON before asking for the upgrade popup, the
            // same way the equipment menu sets it for each slot.
            Defines.select_equipment_kind = Defines.EQUIP_KIND.WEAPON;
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.UPGRADE_EQUIPMENT);
        }
        else if (go == btn_boss)
        {
            Defines.PlaySFX("Click");
            // Power below 100 shows the lock notice and stays in the lobby; at 100 or more the
            // menu opens through LobbyManager.
            if (UserData.Instance.power < 100)
            {
                Defines.Popup(NoticePopup.TYPE.Confirm, Defines.CSVFormat(Defines.CSV.Game_Lock_100));
                return;
            }
            EventManager.Broadcast<LobbyManager.MENU_LIST>(LobbyManager.EVENT.MENU_OPEN, LobbyManager.MENU_LIST.BOSS);
		}
        else if (go == btn_equipment)
        {
            Defines.PlaySFX("Click");
            if (UserData.Instance.power < 100)
            {
                Defines.Popup(NoticePopup.TYPE.Confirm, Defines.CSVFormat(Defines.CSV.Game_Lock_100));
                return;
            }
            EventManager.Broadcast<LobbyManager.MENU_LIST>(LobbyManager.EVENT.MENU_OPEN, LobbyManager.MENU_LIST.EQUIPMENT);
        }
    }

    /// <summary>
    /// Recovery takes priority: recoveryTime 5 and repairTime 10 give state 1, which shows only the
    /// recovery button. Play shows only when both timers are 0 or less.
    /// </summary>
    void UpdatePlayButton()
    {
        var state = 0;
        if (UserData.Instance.recoveryTime > 0)
            state = 1;
        else if (UserData.Instance.repairTime > 0)
            state = 2;

        btn_recovery.SetActive(state == 1);
        btn_repair.SetActive(state == 2);
        btn_play.SetActive(state == 0);
    }

    void Update()
    {
        UpdateTimer();
        UpdatePlayButton();
    }

    /// <summary>
    /// The recovery label updates only while time remains. The repair countdown runs only while
    /// durability is 0 or below: 0.01 minus a frame of 0.02 gives -0.01, which is reset to 0, and
    /// durability is refilled to its max.
    /// </summary>
    void UpdateTimer()
    {
        if (UserData.Instance.recoveryTime > 0)
        {
            UserData.Instance.recoveryTime -= Defines.timeUnScale;
            var t = Defines.GetRemainTime(UserData.Instance.recoveryTime);
            lb_recoveryTime.text = string.Format(Defines.TimeFormat[0], t.Minutes, t.Seconds);
        }

        if (UserData.Instance.durability <= 0)
        {
            UserData.Instance.repairTime -= Defines.timeUnScale;
            if (UserData.Instance.repairTime < 0)
            {
                UserData.Instance.repairTime = 0;
                UserData.Instance.durability = UserData.Instance.GetDurabilityMax();
            }
            if (UserData.Instance.repairTime < 0)
            {
                UserData.Instance.repairTime = 0;
            }
            var t = Defines.GetRemainTime(UserData.Instance.repairTime);
            lb_repairTime.text = string.Format(Defines.TimeFormat[0], t.Minutes, t.Seconds);
        }
    }
}
