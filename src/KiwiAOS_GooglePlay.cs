/*
 * Connects the player to Google Play Games and serves achievements, leaderboards and cloud saves
 * through EventManager events. Start registers the listeners and connection callbacks, then builds
 * the kind-to-id achievement map. An action that needs a connection while offline stores itself in
 * KiwiCommon.LoginAction and calls Connect. Once the player connects, SendConnect runs that action
 * once, records the player id and broadcasts LOGIN_SUCCESS. Saves and loads use one snapshot named
 * SaveSlot, and each save and load handler unsubscribes itself, so one request yields one result
 * event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KiwiAOS_GooglePlay : MonoBehaviour {

    /// <summary>
    /// Mixes requests this component listens for with the result events it broadcasts:
    /// LoadAchievementsComplete, SaveGameResult and LoadGameResult.
    /// </summary>
    public enum EVENT
    {
        Login,
        ShowAchievementsUI,
        ShowLeaderBoardsUI,
        ShowSavedGamesUI,
        LoadAchievements,
        LoadAchievementsComplete,
        ResetAchievements,
        ResetScore,
        UpdateScore,
        SaveGame,
        LoadGame,
        SaveGameResult,
        LoadGameResult,
    }

    /// <summary>
    /// Built by SetAchievementList during Start; lookups go both ways through it.
    /// </summary>
    Dictionary<KiwiCommon.ACHIEVEMENT_KIND, string> achievementDic;
    /// <summary>
    /// Description of the most recent save, kept so ActionGameSaveResult can report the same text
    /// in SaveGameResult.
    /// </summary>
    string save_description = string.Empty;

    /// <summary>
    /// Kinds already sent to Google Play in this session; it lives only in memory, so it starts
    /// empty on every launch.
    /// </summary>
    List<KiwiCommon.ACHIEVEMENT_KIND> completeAchievementList = new List<KiwiCommon.ACHIEVEMENT_KIND>();

    /// <summary>
    /// Leaderboard ids: ShowLeaderBoardsUI submits a score to all six, and ResetScore resets all
    /// six.
    /// </summary>
    string leaderboard_score = "YOUR_LEADERBOARD_SCORE_ID";
    string leaderboard_combo = "YOUR_LEADERBOARD_COMBO_ID";
    string leaderboard_power = "YOUR_LEADERBOARD_POWER_ID";
    string leaderboard_stage = "YOUR_LEADERBOARD_STAGE_ID";
    string leaderboard_equipment = "YOUR_LEADERBOARD_EQUIPMENT_ID";
    string leaderboard_dps = "YOUR_LEADERBOARD_DPS_ID";

    /// <summary>
    /// Rebuilds the map from scratch, with five tiers in each of five groups: combo, power,
    /// upgrade, ring and necklace.
    /// </summary>
    void SetAchievementList()
    {
        achievementDic = new Dictionary<KiwiCommon.ACHIEVEMENT_KIND, string>();
        //max combo
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.COMBO_100] = "YOUR_ACHIEVEMENT_COMBO_100_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.COMBO_200] = "YOUR_ACHIEVEMENT_COMBO_200_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.COMBO_300] = "YOUR_ACHIEVEMENT_COMBO_300_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.COMBO_400] = "YOUR_ACHIEVEMENT_COMBO_400_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.COMBO_500] = "YOUR_ACHIEVEMENT_COMBO_500_ID";
        //power
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.POWER_1000] = "YOUR_ACHIEVEMENT_POWER_1000_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.POWER_5000] = "YOUR_ACHIEVEMENT_POWER_5000_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.POWER_10000] = "YOUR_ACHIEVEMENT_POWER_10000_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.POWER_50000] = "YOUR_ACHIEVEMENT_POWER_50000_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.POWER_100000] = "YOUR_ACHIEVEMENT_POWER_100000_ID";
        //upgrade
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_20] = "YOUR_ACHIEVEMENT_UPGRADE_20_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_40] = "YOUR_ACHIEVEMENT_UPGRADE_40_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_60] = "YOUR_ACHIEVEMENT_UPGRADE_60_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_80] = "YOUR_ACHIEVEMENT_UPGRADE_80_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.UPGRADE_100] = "YOUR_ACHIEVEMENT_UPGRADE_100_ID";
        //ring
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.RING_1] = "YOUR_ACHIEVEMENT_RING_1_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.RING_3] = "YOUR_ACHIEVEMENT_RING_3_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.RING_6] = "YOUR_ACHIEVEMENT_RING_6_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.RING_9] = "YOUR_ACHIEVEMENT_RING_9_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.RING_12] = "YOUR_ACHIEVEMENT_RING_12_ID";
        //neckless
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_1] = "YOUR_ACHIEVEMENT_NECKLACES_1_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_3] = "YOUR_ACHIEVEMENT_NECKLACES_3_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_6] = "YOUR_ACHIEVEMENT_NECKLACES_6_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_9] = "YOUR_ACHIEVEMENT_NECKLACES_9_ID";
        achievementDic[KiwiCommon.ACHIEVEMENT_KIND.NECKLACES_12] = "YOUR_ACHIEVEMENT_NECKLACES_12_ID";
    }

    string GetAchievementValue(KiwiCommon.ACHIEVEMENT_KIND kind)
    {
        // Indexer lookup: a kind with no entry throws KeyNotFoundException rather than returning
        // null.
        return achievementDic[kind];
    }

    /// <summary>
    /// Reverse lookup by a linear scan over the map; an id with no match yields POWER_1000.
    /// </summary>
    KiwiCommon.ACHIEVEMENT_KIND GetAchievementValue(string id)
    {
        foreach (var dic in achievementDic)
        {
            if (dic.Value == id)
                return dic.Key;
        }
        return KiwiCommon.ACHIEVEMENT_KIND.POWER_1000;
    }

    void UpdateAchievements(KiwiCommon.ACHIEVEMENT_KIND kind)
    {
        // Each kind is unlocked at most once per session; repeats are dropped here.
        if (completeAchievementList.Contains(kind))
            return;

        // While offline the kind is not recorded, so the same event can unlock it after the player
        // connects.
        if (GooglePlayConnection.Instance.IsConnected == false)
        {
            return;
        }

        // The kind is recorded before the unlock call, so a second event for it never reaches
        // Google Play, even if the first unlock request fails.
        completeAchievementList.Add(kind);

        GooglePlayManager.instance.UnlockAchievementById(GetAchievementValue(kind));
    }

    /// <summary>
    /// Registers every listener and callback, and registers the device with the cloud message
    /// service, before building the achievement map.
    /// </summary>
    void Start()
    {
        EventManager.AddListener(EVENT.Login, Login);
        EventManager.AddListener(EVENT.LoadGame, LoadGame);
        EventManager.AddListener(EVENT.SaveGame, SaveGame);
        // The generic overload carries which achievement kind to unlock.
        EventManager.AddListener<KiwiCommon.ACHIEVEMENT_KIND>(KiwiCommon.EVENT.UpdateAchievements, UpdateAchievements);
        EventManager.AddListener(EVENT.ShowLeaderBoardsUI, ShowLeaderBoardsUI);
        EventManager.AddListener(EVENT.ShowAchievementsUI, ShowAchievementsUI);
        EventManager.AddListener(EVENT.LoadAchievements, LoadAchievements);
        EventManager.AddListener(EVENT.ResetAchievements, ResetAchievements);
        EventManager.AddListener(EVENT.ResetScore, ResetScore);
        EventManager.AddListener(EVENT.ShowSavedGamesUI, ShowSavedGamesUI);

        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayManager.ActionAchievementsLoaded += ActionAchievementsLoaded;

        GoogleCloudMessageService.instance.RgisterDevice();

        SetAchievementList();
    }
    private void OnPlayerConnected()
    {
        SendConnect();
    }

    /// <summary>
    /// Shared end point of every successful login: the queued action runs first, then LoginAction
    /// is cleared so it cannot fire again on a later connect.
    /// </summary>
    void SendConnect()
    {
        if (KiwiCommon.LoginAction != null)
            KiwiCommon.LoginAction();

        KiwiCommon.LoginAction = null;

        // The player id becomes the user id in both UserData and Kiwi_WWW before LOGIN_SUCCESS is
        // broadcast, so listeners see the new id.
        UserData.Instance.userID = GooglePlayManager.Instance.player.playerId;
        Kiwi_WWW.Instance.userId = UserData.Instance.userID;
        EventManager.Broadcast(KiwiCommon.EVENT.LOGIN_SUCCESS);
    }
    private void OnPlayerDisconnected()
    {

    }
    /// <summary>
    /// Only failure is handled here; a successful connect reaches SendConnect through
    /// OnPlayerConnected.
    /// </summary>
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            
        }
        else
        {
            // A failed connect clears the user id before LOGIN_FAIL goes out.
            UserData.Instance.userID = string.Empty;
            EventManager.Broadcast(KiwiCommon.EVENT.LOGIN_FAIL);
        }

    }


    #region 로그인
    /// <summary>
    /// If already connected, SendConnect runs at once; otherwise Connect starts, and SendConnect
    /// follows through OnPlayerConnected.
    /// </summary>
    void Login()
    {
        if (GooglePlayConnection.Instance.IsConnected)
        {
            SendConnect();
        }
        else
        {
            GooglePlayConnection.Instance.Connect();
        }
    }

    /// <summary>
    /// Same as Login, but queues action in KiwiCommon.LoginAction first; a later call replaces any
    /// action still queued, so only the last one runs.
    /// </summary>
    void Login(Action action)
    {
        KiwiCommon.LoginAction = action;

        if (GooglePlayConnection.Instance.IsConnected)
        {
            SendConnect();
        }
        else
        {
            GooglePlayConnection.Instance.Connect();
        }
    }

    #endregion
    #region SaveLoad
    /// <summary>
    /// While offline, this queues itself as the login follow-up and returns; after the connect it
    /// runs again and opens the UI, titled from localization.
    /// </summary>
    private void ShowSavedGamesUI()
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(ShowSavedGamesUI);
            return;
        }

        GooglePlaySavedGamesManager.Instance.ShowSavedGamesUI(Defines.GetLocalization(Defines.CSV.Game_Title), 1, false, true);
    }
    private void LoadGame()
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(LoadGame);
            return;
        }

        // Subscribed just before the load, so the handler catches this request's result and then
        // removes itself.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;

        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName("SaveSlot");

    }

    /// <summary>
    /// Quiet variant of LoadGame: offline it does nothing instead of starting a login, and on a
    /// successful load it asks the player whether to load the cloud save.
    /// </summary>
    private void CheckSaveGame()
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            return;
        }

        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ResultCheckSaveGame;

        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName("SaveSlot");

    }

    private void ResultCheckSaveGame(GP_SpanshotLoadResult result)
    {
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ResultCheckSaveGame;
        if (result.IsSucceeded)
        {
            // Choosing Yes runs LoadGame, which fetches the snapshot again and broadcasts
            // LoadGameResult.
            NoticeInfo popup = Defines.Popup(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Base_CloudSave_AutoLoadConfirm));
            popup.YesFunction = LoadGame;
        }
    }

    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {
        // Unsubscribed first, so each load request produces at most one LoadGameResult.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;

        if (result.IsSucceeded)
        {
            // A successful load with empty data ends without any broadcast, so listeners hear
            // nothing for an empty slot.
            if (string.IsNullOrEmpty(result.Snapshot.stringData))
                return;

            // Payload order: success flag, the saved string data, then the snapshot description
            // written at save time.
            EventManager.Broadcast(EVENT.LoadGameResult, result.IsSucceeded, result.Snapshot.stringData, result.Snapshot.meta.Description);
        }
        else
        {
            // A failure still broadcasts, with empty data and an empty description.
            EventManager.Broadcast(EVENT.LoadGameResult, result.IsSucceeded, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Skipped in the Windows editor; while offline it queues itself behind the login.
    /// </summary>
    void SaveGame()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(SaveGame);
            return;
        }

        StartCoroutine(IE_SaveGame());

    }



    IEnumerator IE_SaveGame()
    {
        // The notification and loading overlay appear first; only ActionGameSaveResult hides the
        // overlay again.
        SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup(Localization.Get(Defines.CSVFormat(Defines.CSV.Base_Notification)), Localization.Get(Defines.CSVFormat(Defines.CSV.Base_CloudSave_Wait)));
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);
        // Waits for the end of the frame so the overlay is drawn before the save work begins.
        yield return new WaitForEndOfFrame();
        // Cover image for the snapshot, loaded from Resources; if the asset is missing, the
        // as-cast yields null.
        Texture2D Screenshot = Resources.Load("Image/1024x500") as Texture2D;

        // The description is local time as month/day/year, then an unpadded 24-hour hour with
        // minutes and seconds.
        save_description = DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        // UserData is saved locally before its save data is read for the snapshot.
        UserData.Instance.Save(true);

        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;

        // Play time is cast to long for the snapshot's played-time argument.
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot("SaveSlot", save_description, Screenshot, UserData.Instance.GetSaveData(), (long)UserData.Instance.playTime);
    }


    private void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        // Both handlers are removed on the result, so repeated saves do not pile up subscriptions.
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;

        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
        EventManager.Broadcast(EVENT.SaveGameResult, result.IsSucceeded, save_description);
    }

    /// <summary>
    /// Keeps whichever snapshot was modified later and removes only this handler, leaving
    /// ActionGameSaveResult attached.
    /// </summary>
    private void ActionConflict(GP_SnapshotConflict result)
    {
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;

        GP_Snapshot s1 = result.Snapshot;
        GP_Snapshot s2 = result.ConflictingSnapshot;

        GP_Snapshot ss = s1;

        // Example: timestamps 100 and 250 pick ConflictingSnapshot; 250 and 100, or equal values,
        // keep Snapshot.
        if (s1.meta.LastModifiedTimestamp < s2.meta.LastModifiedTimestamp)
            ss = s2;

        // The resolved save's result still reaches ActionGameSaveResult, which hides the loading UI
        // and broadcasts SaveGameResult.
        result.Resolve(ss);
    }
    #endregion

    /// <summary>
    /// Unlike the UI actions, this does nothing while offline instead of starting a login.
    /// </summary>
    void ResetScore()
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            return;
        }

        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_score);
        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_combo);
        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_power);
        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_stage);
        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_equipment);
        GooglePlayManager.Instance.ResetLeaderBoard(leaderboard_dps);
    }

    #region GPGames
    private void ShowLeaderBoardsUI()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(ShowLeaderBoardsUI);
            return;
        }

        // Current values are submitted before the board opens, so the shown ranks include this
        // session's bests.
        UpdateScore(leaderboard_score, UserData.Instance.bestscore);
        UpdateScore(leaderboard_combo, UserData.Instance.bestcombo);
        // The power board gets power plus power_beyond.
        UpdateScore(leaderboard_power, UserData.Instance.power + UserData.Instance.power_beyond);
        UpdateScore(leaderboard_stage, UserData.Instance.boss_stage);
        UpdateScore(leaderboard_dps, UserData.Instance.bestdps);

        // The equipment score sums six stats: power 10, power_beyond 5, armor 3, helmet 2, shield
        // 4 and boots 1 give 25, and the int sum widens to long for UpdateScore.
        int equipment = UserData.Instance.power + UserData.Instance.power_beyond
                            + UserData.Instance.armor + UserData.Instance.helmet
                            + UserData.Instance.shield + UserData.Instance.boots;
        UpdateScore(leaderboard_equipment, equipment);

        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }

    /// <summary>
    /// Each submission is skipped while offline or while UserData flags isHacking; skipped scores
    /// are not kept for later.
    /// </summary>
    void UpdateScore(string id, long score)
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            return;
        }

        if (UserData.Instance.isHacking)
            return;

        GooglePlayManager.Instance.SubmitScoreById(id, score);
    }

    /// <summary>
    /// Skipped in the editor and deferred behind a login while offline, then opens the achievements
    /// screen.
    /// </summary>
    private void ShowAchievementsUI()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(ShowAchievementsUI);
            return;
        }

        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// The result arrives through ActionAchievementsLoaded.
    /// </summary>
    private void LoadAchievements()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        if (!GooglePlayConnection.Instance.IsConnected)
        {
            Login(LoadAchievements);
            return;
        }

        GooglePlayManager.instance.LoadAchievements();
    }

    /// <summary>
    /// While offline nothing happens and no login is started.
    /// </summary>
    private void ResetAchievements()
    {
        if (!GooglePlayConnection.Instance.IsConnected)
        {
            return;
        }
        GooglePlayManager.Instance.ResetAllAchievements();
    }

    /// <summary>
    /// Only a successful load is broadcast; a failure produces no event.
    /// </summary>
    private void ActionAchievementsLoaded(GooglePlayResult result)
    {
        if (result.IsSucceeded)
        {
            EventManager.Broadcast(EVENT.LoadAchievementsComplete);
        }
        else
        {

        }
    }
    #endregion
}
