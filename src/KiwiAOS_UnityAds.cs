/*
 * Shows a rewarded Unity Ads video when its ShowAD event is broadcast and reports through
 * KiwiCommon.FinishVideo whether the video was watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class KiwiAOS_UnityAds : MonoBehaviour
{
    public enum EVENT
    {
        ShowAD
    }

    public static bool IsAvail()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Start()
    {
        EventManager.AddListener(KiwiAOS_UnityAds.EVENT.ShowAD, ShowAD);
    }

    /// <summary>
    /// 광고보기
    /// </summary>
    public void ShowAD()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = RequestReward;

        // When no ad is ready nothing is shown and FinishVideo stays pending; KiwiCommon.PlayVideo
        // broadcasts ShowAD only after its own readiness check.
        if (IsAvail())
            Advertisement.Show("rewardedVideoZone", options);
    }

    /// <summary>
    /// 광고 끝났는지 체크
    /// </summary>
    void RequestReward(ShowResult result)
    {
        if (KiwiCommon.Instance.FinishVideo != null)
        {
            // Skipped and Failed both report false; the callback is cleared so it runs once.
            KiwiCommon.Instance.FinishVideo(result == ShowResult.Finished);
            KiwiCommon.Instance.FinishVideo = null;
        }
    }
}
