/*
 * Plays AdColony video ads for one zone when the ShowAD event fires. Awake subscribes to the
 * event, and Start configures the SDK and wires its callbacks. When a video finishes, its outcome
 * goes to the one-shot KiwiCommon.Instance.FinishVideo delegate set by whoever asked for the ad.
 */
using UnityEngine;

public class KiwiAOS_AdColony : MonoBehaviour
{
    /// <summary>
    /// Configure and every availability check use these values; the zone array passed to Configure
    /// holds only zoneID.
    /// </summary>
    public static string appID = "YOUR_ADCOLONY_APP_ID";
    public static string zoneID = "YOUR_ADCOLONY_ZONE_ID";

    public enum EVENT
    {
        ShowAD,
    }

    public static bool IsAvail()
    {
        return AdColony.IsVideoAvailable(zoneID);
    }

    void Awake()
    {
        EventManager.AddListener(EVENT.ShowAD, ShowAD);
    }

    void Start()
    {
        SetConfigue();
    }

    private void SetConfigue()
    {
        // The client version from UserData is sent as the app version string.
        AdColony.Configure(UserData.Instance.clientVersion.ToString(), appID, new string[] { zoneID });

        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
        AdColony.OnVideoFinishedWithInfo = OnVideoFinishedWithInfo;
        AdColony.OnV4VCResult = OnV4VCResult;
    }

    private void CheckZone()
    {
    }

    private void ShowAD()
    {
        // With no video ready the request is dropped silently, so any pending FinishVideo delegate
        // stays set until a later video finishes.
        if (!IsAvail())
            return;

        AdColony.ShowVideoAd(zoneID);
    }

    private void OnV4VCResult(bool success, string name, int amount)
    {

    }


    private void OnVideoFinishedWithInfo(AdColonyAd ad)
    {

    }

    private void OnVideoStarted()
    {
    }

    private void OnAdAvailabilityChange(bool available, string zone_id)
    {
    }

    private void OnVideoFinished(bool isFinish)
    {
        // The callback is cleared after one use, so each request gets exactly one reward call;
        // only a finished video counts.
        if (KiwiCommon.Instance.FinishVideo != null)
        {
            KiwiCommon.Instance.FinishVideo(isFinish);
            KiwiCommon.Instance.FinishVideo = null;
        }
    }

}
