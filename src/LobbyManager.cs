/*
 * Runs the lobby scene: Awake loads the user data, and Start registers EventManager listeners so
 * the menus and popups can switch menus or open and close popups through broadcasts. OpenMenu
 * keeps exactly one of the three menus active and sets Defines.backspaceMenu. Open popups are kept
 * as a stack in OpenPopupList: OpenPopup pushes onto it, and CloseLastPopup pops the top unless
 * that popup is locked. Escape closes the top popup before it ever leaves a menu. Music drops to
 * 0.7 while popups are open and returns to 1.0 when the stack empties, and cloud results and app
 * pause or quit write progress through UserData.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class LobbyManager : MonoBehaviour
{
    /// <summary>
    /// Event keys for EventManager; Start binds POPUP_OPEN, POPUP_CLOSE and MENU_OPEN to OpenPopup,
    /// ClosePopup and OpenMenu.
    /// </summary>
    public enum EVENT
    {
        POPUP_OPEN,
        POPUP_CLOSE,
        MENU_OPEN,
		GAME_RESET,
    }

    /// <summary>
    /// Also stored as UserData.lastMenu, so Start can reopen the menu that was showing when the
    /// lobby was last left.
    /// </summary>
    public enum MENU_LIST
    {
        LOBBY,
        EQUIPMENT,
		BOSS,
    }

    /// <summary>
    /// OpenPopup maps each value to one popup field below; if that field is unassigned, the request
    /// opens nothing.
    /// </summary>
    public enum POPUP_LIST
    {
        BLANK,
        OPTION,
        SHOP,
        REPAIR,
        RECOVERY,
        CLOUD_STORAGE,
        LANGUAGE,
        UPGRADE_EQUIPMENT,
        UPGRADE_EQUIPMENT_RESULT,
        EQUIPMENT_GUIDE,
        TREASURE,
        GRADE_GUIDE,
        GRADE_UP,
    }

	public PopupOption          popupOption;
    public PopupShop            popupShop;
    public PopupRepair          popupRepair;
    public PopupRecovery        popupRecovery;
    public PopupLanguage        popupLangauge;
    public PopupCloudStorage    popupCloudStorage;
    public PopupTreasure        popupTreasure;
    public PopupUpgradeEquipment            popupUpgradeEquipment;
    public PopupUgradeEquipmentResult       popupUpgradeEquipmentResult;
    public PopupEquipmentGuide  popupEquipmentGuide;
    public PopupGradeGuide      popupGradeGuide;
    public PopupGradeUp         popupGradeUp;
    public PopupBlank           popupBlank;

    public LobbyMenu            menuLobby;
    public MenuEquipment        menuEquipment;
    public MenuBoss             menuBoss;

    MENU_LIST   currentMenu;

    /// <summary>
    /// Stack of open popups with the top as the last element; Escape and ClosePopup only ever act
    /// on the top.
    /// </summary>
    private List<APopup> OpenPopupList = new List<APopup>();

	/// <summary>
	/// Unity runs every Awake before any Start in the scene, so UserData is loaded before
	/// LobbyMenu.Start and the menus read it.
	/// </summary>
	void Awake()
	{
        // Raises the UI camera's click and drag thresholds to 40 only when the manager instance
        // exists; the data still loads without it.
        if (KiwiManager.Instance != null)
        {
            KiwiManager.Instance.uiCamera.touchClickThreshold = 40;
            KiwiManager.Instance.uiCamera.touchDragThreshold = 40;
        }

        UserData.Instance.Load();
	}

    void Start()
    {
        if (UserData.Instance.isNoBanner)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.RemoveBanner);
        }
        else
        {
            EventManager.Broadcast(KiwiCommon.EVENT.ShowBanner);
        }

		// Starts at full music volume; OpenPopup lowers it to 0.7 and CloseLastPopup restores 1.0.
		UserData.Instance.SetVolumeMusic(1.0f);

        Defines.PlayMusic("LOBBY");

        EventManager.AddListener<POPUP_LIST>(EVENT.POPUP_OPEN, OpenPopup);
        EventManager.AddListener<APopup>(EVENT.POPUP_CLOSE, ClosePopup);
        EventManager.AddListener<MENU_LIST>(EVENT.MENU_OPEN, OpenMenu);

        OpenPopupList.Clear();

        EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.LoadAchievements);

        // The Android and iOS result events share these handlers, so a cloud save or load on
        // either platform ends in the same code.
        EventManager.AddListener<bool, string>(KiwiAOS_GooglePlay.EVENT.SaveGameResult, SaveGameResult);
        EventManager.AddListener<bool, string, string>(KiwiAOS_GooglePlay.EVENT.LoadGameResult, LoadGameResult);

        EventManager.AddListener<bool, string>(KiwiIOS_GameCenter.EVENT.SaveGameResult, SaveGameResult);
        EventManager.AddListener<bool, string, string>(KiwiIOS_GameCenter.EVENT.LoadGameResult, LoadGameResult);

        // Overlapping popups do not close others when they open, and a non-overlapping popup
        // opening later leaves them open.
        popupLangauge.isOverlap = true;
        popupCloudStorage.isOverlap = true;

        // Only players who have not purchased and whose best score is over 1000 can get the
        // interstitial, and then with chance 1 in 10: the int overload of Random.Range(0, 10)
        // returns 0 through 9.
        if (!UserData.Instance.isPurchase && UserData.Instance.bestscore > 1000 && Random.Range(0, 10) == 0)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.ShowInterstisialsBanner);
        }

        // Restores the last menu; for LOBBY this calls menuLobby.Open, which writes lastMenu
        // again.
        OpenMenu(UserData.Instance.lastMenu);

        // Only on the lobby menu: with stored combo_grade 2 and a current grade of 3, combo_grade
        // becomes 3 before the grade-up popup opens.
        if (UserData.Instance.lastMenu == MENU_LIST.LOBBY && UserData.Instance.GetGrade() != UserData.Instance.combo_grade)
        {
            UserData.Instance.combo_grade = UserData.Instance.GetGrade();
            OpenPopup(POPUP_LIST.GRADE_UP);
        }
    }

    /// <summary>
    /// A loaded json is saved, then the lobby scene is reloaded so every component reads the new
    /// data; a failed load leaves the progress as it was.
    /// </summary>
    void LoadGameResult(bool isSuccess, string json, string description)
    {
        if (!isSuccess)
            return;
        UserData.Instance.Save(json, true);
        KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
    }

    /// <summary>
    /// On success the description is kept as lastSave and saved locally before the confirm notice;
    /// on failure only the fail notice shows and nothing is written.
    /// </summary>
    void SaveGameResult(bool isSuccess, string description)
    {
        if (isSuccess)
        {
            UserData.Instance.lastSave = description;
            UserData.Instance.Save(true);
            Defines.Popup(NoticePopup.TYPE.Confirm, Defines.CSVFormat(Defines.CSV.Base_CloudSave_Complete));
        }
        else
        {
            Defines.Popup(NoticePopup.TYPE.Confirm, Defines.CSVFormat(Defines.CSV.Base_CloudSave_Fail));
        }
    }

    /// <summary>
    /// Stamps quitTime so that LobbyMenu.Start can subtract the time spent away from the recovery
    /// and repair timers.
    /// </summary>
    void OnApplicationQuit()
    {
        UserData.Instance.quitTime = Defines.GetTimeNow();
        UserData.Instance.Save(true);
    }

    /// <summary>
    /// Only the pausing call stamps and saves; a resume (false) does nothing here.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            UserData.Instance.quitTime = Defines.GetTimeNow();
            UserData.Instance.Save(true);
        }
    }

    void Update()
    {
        PlayTime();
        CheckQuit();

        // reward_time goes down by Defines.timeScale each frame while it is positive; it is not
        // clamped, so it can end a little below zero.
        if (UserData.Instance.reward_time > 0)
        {
            UserData.Instance.reward_time -= Defines.timeScale;
        }
    }

    /// <summary>
    /// Escape does nothing until the manager exists and has loaded, or while the loading UI, an
    /// effect or a notice popup is active. Otherwise it closes the top popup, or, with no popups
    /// open and backspaceMenu set, leaves the current menu.
    /// </summary>
    void CheckQuit()
    {
        if (!Defines.HaveManager())
            return;

        if (!KiwiManager.Instance.isLoaded)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (LoadingUI.isActive)
            {
                return;
            }

            if (Defines.isEffect)
            {
                return;
            }

            if (KiwiManager.Instance.noticePopup.isActive)
            {
                return;
            }

            if (OpenPopupList.Count > 0)
            {
                CloseLastPopup();
            }
            else
            {
                if (Defines.backspaceMenu)
                {
                    Defines.backspaceMenu = false;
                    // The equipment menu never writes lastMenu, so leaving it returns to whichever
                    // of the lobby or boss menu last recorded itself; leaving the boss menu always
                    // goes to the lobby.
                    if (menuEquipment.gameObject.activeInHierarchy)
                    {
                        OpenMenu(UserData.Instance.lastMenu);
                    }
                    else
                    {
                        OpenMenu(MENU_LIST.LOBBY);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds Defines.timeUnScale every frame, so playtime keeps counting while popups or menus are
    /// open.
    /// </summary>
    void PlayTime()
    {
        UserData.Instance.playTime += Defines.timeUnScale;
    }

    /// <summary>
    /// Sets the chosen menu's GameObject active before its Open runs. backspaceMenu is false only
    /// for the lobby, so Escape with no popup does nothing there.
    /// </summary>
    void OpenMenu(MENU_LIST menu)
    {
        menuLobby.gameObject.SetActive(menu == MENU_LIST.LOBBY);
        menuEquipment.gameObject.SetActive(menu == MENU_LIST.EQUIPMENT);
        menuBoss.gameObject.SetActive(menu == MENU_LIST.BOSS);

        switch (menu)
        {
            case MENU_LIST.LOBBY:
                menuLobby.Open();
                Defines.backspaceMenu = false;
                break;

            case MENU_LIST.EQUIPMENT:
                menuEquipment.Open();
                Defines.backspaceMenu = true;
                break;

            case MENU_LIST.BOSS:
                menuBoss.Open();
                Defines.backspaceMenu = true;
                break;
        }
    }

    public void OpenPopup(POPUP_LIST popup)
    {
        // The click sound plays even when the selected field is null and nothing opens.
        Defines.PlaySFX("Click");

        APopup sel = null;
        switch (popup)
        {
            case POPUP_LIST.OPTION:
                sel = popupOption;
                break;

            case POPUP_LIST.SHOP:
                sel = popupShop;
                break;
            case POPUP_LIST.REPAIR:
                sel = popupRepair;
                break;
            case POPUP_LIST.RECOVERY:
                sel = popupRecovery;
                break;
            case POPUP_LIST.LANGUAGE:
                sel = popupLangauge;
                break;
            case POPUP_LIST.CLOUD_STORAGE:
                sel = popupCloudStorage;
                break;
            case POPUP_LIST.UPGRADE_EQUIPMENT:
                sel = popupUpgradeEquipment;
                break;
            case POPUP_LIST.UPGRADE_EQUIPMENT_RESULT:
                sel = popupUpgradeEquipmentResult;
                break;
            case POPUP_LIST.TREASURE:
                sel = popupTreasure;
                break;

            case POPUP_LIST.BLANK:
                sel = popupBlank;
                break;

            case POPUP_LIST.EQUIPMENT_GUIDE:
                sel = popupEquipmentGuide;
                break;

            case POPUP_LIST.GRADE_GUIDE:
                sel = popupGradeGuide;
                break;

            case POPUP_LIST.GRADE_UP:
                sel = popupGradeUp;
                break;
        }

        if (sel == null)
            return;

        // Set on every successful open; CloseLastPopup clears it once the stack is empty.
        Defines.backspacePopup = true;

        // A non-overlapping popup closes the other non-overlapping, unlocked popups underneath it,
        // and they leave OpenPopupList.
        if (!sel.isOverlap)
        {
            // Locked popups survive, such as the blank popup while it holds its lock. FindAll
            // returns a separate list, so removing from OpenPopupList inside the loop does not
            // shift the indices being walked.
            var findList = OpenPopupList.FindAll (other => other.isOverlap == false && other.isLock == false);
            if (findList != null)
            {
                for (int i = 0; i < findList.Count; i++)
                {
                    findList[i].Close();
                    OpenPopupList.Remove(findList[i]);
                }
            }
        }

        // On the list before its Open runs, so a popup that closes itself from Open is the one
        // closed.
        OpenPopupList.Add(sel);

        sel.Open();

        // Every open lowers the music, even when other popups were already open.
        UserData.Instance.SetVolumeMusic(0.7f);
    }

    /// <summary>
    /// A locked top popup stays open and stays on the stack, so Escape and ClosePopup do nothing
    /// until it unlocks; the popups beneath it are not reached.
    /// </summary>
    void CloseLastPopup()
    {
        if (OpenPopupList.Count == 0)
            return;

        int lastIndex = OpenPopupList.Count - 1;
        if (!OpenPopupList[lastIndex].isLock)
        {
            OpenPopupList[lastIndex].Close();
            OpenPopupList.RemoveAt(lastIndex);
        }

        // Checked after the pop, so closing the last popup clears backspacePopup and restores full
        // volume; a locked top never reaches this with an empty stack.
        if (OpenPopupList.Count == 0)
        {
            Defines.backspacePopup = false;
            UserData.Instance.SetVolumeMusic(1.0f);
        }
    }

    /// <summary>
    /// The argument is ignored and the top of the stack is closed: the popup that asked, since a
    /// popup is on the list from its Open on.
    /// </summary>
    public void ClosePopup(APopup popup)
    {
        CloseLastPopup();
    }
}
