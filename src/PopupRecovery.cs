/*
 * Shows the remaining recovery time every frame. The video button plays a video when one is
 * available, otherwise it broadcasts the interstitial event, then it clears the timer.
 */
using UnityEngine;

public class PopupRecovery : APopup {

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

        // The timer is cleared and saved right after the video or interstitial request is made,
        // then the popup closes.
        UserData.Instance.recoveryTime = 0;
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
        System.TimeSpan ts = Defines.GetRemainTime(UserData.Instance.recoveryTime);
        // Only the Minutes and Seconds parts of the TimeSpan are shown, so 1h 2m 5s remaining
        // displays as 2 and 5.
        lb_time.text = string.Format(Defines.TimeFormat[0], ts.Minutes, ts.Seconds);
    }
}
