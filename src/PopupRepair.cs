/*
 * Works like the recovery popup but for repairs. The label shows the remaining repair time every
 * frame. The video button plays a video or broadcasts the interstitial event, then zeroes
 * repairTime, refills durability and saves.
 */
using UnityEngine;

public class PopupRepair : APopup {

    public GameObject btn_close;
    public GameObject btn_video;

    public UILabel lb_time;

    public void Start()
    {
        UIEventListener.Get(btn_close).onClick = ClickClose;
        UIEventListener.Get(btn_video).onClick = ClickVideo;
    }

    private void ClickVideo(GameObject go)
    {
        if (KiwiCommon.Instance.IsAVailVideo()) 
            KiwiCommon.Instance.PlayVideo(null);
        else
            EventManager.Broadcast(KiwiCommon.EVENT.ShowInterstisialsBanner);

        UserData.Instance.repairTime = 0;
        // Durability is set to the current maximum rather than increased, so a repair always ends
        // at full.
        UserData.Instance.durability = UserData.Instance.GetDurabilityMax();

        UserData.Instance.Save(true);

        ClosePopup();
    }

    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");

        ClosePopup();
    }

    private void Update()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        System.TimeSpan ts = Defines.GetRemainTime(UserData.Instance.repairTime);
        lb_time.text = string.Format(Defines.TimeFormat[0], ts.Minutes, ts.Seconds);
    }
}
