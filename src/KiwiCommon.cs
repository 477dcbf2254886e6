/*
 * Groups shared services as a singleton: cheat detection, rewarded video dispatch, support mail,
 * screenshot sharing and local notifications. PlayVideo stores the caller's callback in
 * FinishVideo and broadcasts ShowAD to whichever ad network is ready; that component calls the
 * callback back. If no network is ready, the callback gets false at once. Pausing or quitting
 * schedules reminder and completion notifications, and resuming cancels all of them. Other
 * components reach it through the static Instance and the EVENT keys sent with EventManager.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public class KiwiCommon : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; a later instance returns early and registers no listeners or
    /// detectors.
    /// </summary>
    private static KiwiCommon instance = null;
    public static KiwiCommon Instance { get { return KiwiCommon.instance; } }
         
    /// <summary>
    /// Pending result callback for the current video; the ad component calls it with true only for
    /// a finished view and then clears it.
    /// </summary>
    public Action<bool> FinishVideo = null;
    public bool isPopup { get; set; }

    public enum EVENT
    {
        LOGIN_SUCCESS,
        LOGIN_FAIL,
        SendLocalNotification,
        CancelLocalNotification,
        CancelLocalNotificationAll,
        UpdateAchievements,
        ShowBanner,
        RemoveBanner,
        ShowInterstisialsBanner,
        PurchaseItem,
        RestoreItem,
        PurchaseItemResult,
    }

    public static Action LoginAction = null;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
            return;
        // KiwiManager.Quit broadcasts this event before calling Application.Quit, so notifications
        // are scheduled first.
        EventManager.AddListener("OnApplicationQuit", ReadyApplicationQuit);   // 게임 종료시 노티 걸기
        OnDetector(); // 스피드핵, 세이브파일 핵 체크
    }
    /// <summary>
    /// 스피드핵, 세이브파일 체크
    /// </summary>
    void OnDetector()
    {
        // One handler serves all three detectors: altered obscured prefs, tampered obscured values
        // and speed hacks.
        ObscuredPrefs.onAlterationDetected = OnCheatingDetected;
        ObscuredCheatingDetector.StartDetection(OnCheatingDetected);
        SpeedHackDetector.StartDetection(OnCheatingDetected);
    }
    void OnCheatingDetected()
    {
        UserData.Instance.isHacking = true;

        // The hacking flag is set before the title scene is reloaded.
        KiwiManager.Instance.Go(KiwiManager.SceneName.SceneTitle);
    }

    public enum VideoList { UnityAds, AdColony}

    /// <summary>
    /// 비디오 출력
    /// </summary>
    public void PlayVideo(Action<bool> result)
    {
        // Overwrites any pending callback, which is then never called.
        Instance.FinishVideo = result;
        bool isVideoPlay = false;
        if (Advertisement.IsReady())
        {
            isVideoPlay = true;
            // Broadcast under both the Android and the iOS Unity Ads event keys.
            EventManager.Broadcast(KiwiAOS_UnityAds.EVENT.ShowAD);
            EventManager.Broadcast(KiwiIOS_UnityAds.EVENT.ShowAD);
        }
        else if (KiwiAOS_AdColony.IsAvail())
        {
            isVideoPlay = true;
            EventManager.Broadcast(KiwiAOS_AdColony.EVENT.ShowAD);
        }

        // With no network ready the caller learns false synchronously, inside this call.
        if(!isVideoPlay)
        {
            if(result != null)
                result(false);
        }
    }
    /// <summary>
    /// 비디오 체크
    /// </summary>
    public bool IsAVailVideo()
    {
        // True when either network is ready; the order of the checks does not change the result.
        if (KiwiAOS_AdColony.IsAvail())
            return true;

        if (Advertisement.IsReady())
            return true;
        return false;
    }
    /// <summary>
    /// 메일 보내기
    /// </summary>
    public void SendMail()
    {
        string title = string.Format("[{0}]", Defines.GetLocalization(Defines.CSV.Game_Title));
        // Adds the client version and platform name to the mail body for support.
        string body = string.Format("[Version : {0}, OS : {1}]", Kiwi_WWW.Instance.clientVersion, Application.platform.ToString());
        UM_ShareUtility.SendMail(title, body, "support@studio.example");

    }
    /// <summary>
    /// 플랫폼에 따라 공유
    /// </summary>
    public void SharePhoto()
    {
        // UI input is disabled during the capture and restored after sharing.
        KiwiManager.Instance.isTouch = false;
        StartCoroutine(IE_SharePhoto());
    }
    IEnumerator IE_SharePhoto()
    {
        // Waiting for the end of the frame lets ReadPixels copy a fully rendered screen.
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();

        string caption = Defines.GetLocalization(Defines.CSV.Game_Title);
        string message = Defines.GetLocalization(Defines.CSV.Game_ShareText);
        UM_ShareUtility.ShareMedia(caption, message, tex);
        // The texture is destroyed right after ShareMedia returns.
        Destroy(tex);
        
        KiwiManager.Instance.isTouch = true;
    }



    #region 로컬노티피케이션 
    public enum NotificationKind { ClearAll, Default_Day, Default_2Day, Default_3Day, Repair_Complete, Recovery_Complete }

    /// <summary>
    /// 앱 켰을 때 호출
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        // Going to the background schedules notifications; coming back cancels all of them.
        if (isPause)
        {
            UpdateNotification(true);
        }
        else
        {
            UpdateNotification(false);
        }
    }

    /// <summary>
    /// 앱 종료 준비
    /// </summary>
    void ReadyApplicationQuit()
    {
        UpdateNotification(true);
    }
    /// <summary>
    /// 노티 활성, 비활성
    /// </summary>
    void UpdateNotification(bool isActive)
    {
        // Each kind is scheduled under its own id, so the five can coexist.
        if (isActive)
        {
            // 3일 미접속, 완료 알림
            SetNotification(NotificationKind.Default_Day);   //24시간
            SetNotification(NotificationKind.Default_2Day);   //48시간
            SetNotification(NotificationKind.Default_3Day);   //72시간
            SetNotification(NotificationKind.Repair_Complete);
            SetNotification(NotificationKind.Recovery_Complete);
        }
        else
        {
            CancelAllLocalNotifications();
        }
    }

    /// <summary>
    /// For every kind but ClearAll, the switch overwrites time, so the caller's time argument has
    /// no effect.
    /// </summary>
    public void SetNotification(NotificationKind kind, int time = 0, string arg = "")
    {
        // Turning notifications off cancels everything already scheduled, not just this kind.
        if (!UserData.Instance.isNotification || kind == NotificationKind.ClearAll)
        {
            CancelAllLocalNotifications();
            return;
        }

        string title = Defines.GetLocalization(Defines.CSV.Game_Title);
        string message = string.Empty;

        switch (kind)
        {
            case NotificationKind.Default_Day:
                message = Defines.GetLocalization(Defines.CSV.Game_Notification24hour);
                // 24 × 60 × 60 = 86400 seconds; the two- and three-day cases use 172800 and
                // 259600.
                time = 24 * 60 * 60;
                break;
            case NotificationKind.Default_2Day:
                message = Defines.GetLocalization(Defines.CSV.Game_Notification48hour);
                time = 24 * 60 * 60 * 2;
                break;
            case NotificationKind.Default_3Day:
                message = Defines.GetLocalization(Defines.CSV.Game_Notification72hour);
                time = 24 * 60 * 60 * 3;
                break;
            case NotificationKind.Repair_Complete:
                message = Defines.GetLocalization(Defines.CSV.Game_Repair_Complete);
                // Remaining time is truncated to whole seconds, e.g. 125.7 becomes 125.
                time = (int)UserData.Instance.repairTime;
                break;
            case NotificationKind.Recovery_Complete:
                message = Defines.GetLocalization(Defines.CSV.Game_Recovery_Complete);
                time = (int)UserData.Instance.recoveryTime;
                break;
        }

        // Skips anything under 10 seconds, including zero or negative remaining repair or recovery
        // time.
        if (time < 10) return; // 시간이 10초 미만이면 호출 안함

        // The enum value is the id, e.g. Default_2Day is 2, so CancelLocalNotification can find it
        // by kind.
        ScheduleLocalNotification((int)kind, title, message, time);
    }

    /// <summary>
    /// seconds counts from now; the two platform checks are separate, so any other platform
    /// schedules nothing.
    /// </summary>
    public void ScheduleLocalNotification(int id, string title, string message, int seconds)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidNotificationBuilder notif = new AndroidNotificationBuilder(id, title, message, seconds);
            notif.SetSoundName("s_box1");
            notif.SetVibration(true);
            notif.SetLargeIcon("sword_96");
            notif.SetIconName("sword_96");
            SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(notif);
        }
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS receives an absolute local fire time of now plus seconds.
            ISN_LocalNotification notification = new ISN_LocalNotification(System.DateTime.Now.AddSeconds(seconds), message, true);
            notification.SetId(id);
            notification.Schedule();
        }
    }
    public void CancelAllLocalNotifications()
    {
        if (Application.platform == RuntimePlatform.Android)
            SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
        if(Application.platform == RuntimePlatform.IPhonePlayer)
            ISN_Singleton<IOSNotificationController>.instance.CancelAllLocalNotifications();
    }
    public void CancelLocalNotification(NotificationKind kind)
    {
        int id = (int)kind;

        if (Application.platform == RuntimePlatform.Android)
            SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification(id, true);
        if(Application.platform == RuntimePlatform.IPhonePlayer)   
            ISN_Singleton<IOSNotificationController>.instance.CancelLocalNotificationById(id);
    }
    #endregion


    
    public enum ACHIEVEMENT_KIND { COMBO_100, COMBO_200, COMBO_300, COMBO_400, COMBO_500, POWER_1000, POWER_5000, POWER_10000, POWER_50000, POWER_100000, UPGRADE_20, UPGRADE_40, UPGRADE_60, UPGRADE_80, UPGRADE_100, RING_1, RING_3, RING_6, RING_9, RING_12, NECKLACES_1, NECKLACES_3, NECKLACES_6, NECKLACES_9, NECKLACES_12 }


}
