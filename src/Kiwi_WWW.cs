/*
 * Provides a single HTTP channel to the game server. Callers put request objects into sendData
 * under a key, and RequestData snapshots that as one batch into the sendDataList queue. If no
 * request is in flight, it serializes the head batch, wraps it with userId, osType and
 * clientVersion, and posts it. The coroutine polls until the request is done, errors or hits the
 * Update-driven timeout. Only success removes the head batch, parses the reply and sends the next.
 * Every outcome goes through Response, so subscribers must check which sections are present.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Kiwi_WWW : MonoBehaviour
{

    private static Kiwi_WWW instance = null;
    public static Kiwi_WWW Instance { get { return Kiwi_WWW.instance; } }
    
    /// <summary>
    /// The one request in flight; isSendData prevents a second.
    /// </summary>
    WWW www;
    float timeOutTimer;
    bool isTimeOut;

    public enum SERVER { ALPHA, REAL }

    public SERVER server;
    public Defines.BUILD_LEVEL buildLevel;


    public Dictionary<string, object> sendData = new Dictionary<string, object>();        // 요청용 데이터
    public List<Dictionary<string, object>> sendDataList = new List<Dictionary<string, object>>();        // 실제 보낼 요청용 데이터

    /// <summary>
    /// True from send until the coroutine finishes; while true, RequestData queues but does not
    /// send.
    /// </summary>
    public bool isSendData { get; set; }

    /// <summary>
    /// Seconds, compared against the frame-time total in UpdateCheckTimeOut.
    /// </summary>
    public ObscuredFloat timeOut = 5; // 네트워크 타임 아웃
    public ObscuredString testID = "test"; // 테스트 아이디
    public OSType osType = OSType.Android;

    public enum OSType { PC, Android, IOS}

    public float serverVersion { get; set; }
    public int serverTime { get; set; }
    public ObscuredFloat clientVersion { get; set; }
    public ObscuredString serverUrl { get; set; }
    public ObscuredString userId { get; set; }

    public List<ServerInfo> serverList = new List<ServerInfo>();

    void Awake()
    {
        if (Kiwi_WWW.instance == null)
            Kiwi_WWW.instance = this;

        Defines.buildLevel = this.buildLevel;

        // Picks the first inspector entry matching server and OS; with no match, URLs and version
        // stay unset and the buffers are not cleared.
        ServerInfo info = serverList.Find(delegate (ServerInfo entry) {
            return entry.server == server && entry.osType == osType;
        });
        if (info == null)
            return;

        // On a device, the entry's OS type is overwritten with the real platform; in the editor
        // the inspector value stays.
        if(Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
                info.osType = OSType.Android;
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                info.osType = OSType.IOS;
        }

        Defines.serverURL = info.serverURL;
        Defines.webURL = info.webURL;
        this.clientVersion = info.version;
        this.serverUrl = info.serverURL;
        this.osType = info.osType;
       
        sendData.Clear();
        sendDataList.Clear();
    }

    /// <summary>
    /// With isAll false only the batch still being collected is dropped; queued batches are still
    /// sent.
    /// </summary>
    public void ClearData(bool isAll = false)
    {
        sendData.Clear();       // 보낼(수집되고 있는중)
        if (isAll == true)
            sendDataList.Clear();   // 실제 보냈음(실제운년중)    ( 이렇게 둘로 나눈 이유는 수집되고 있는 중에 보내는 중에 혹시나 겹치면 충돌이 나지 않기 때문 )
    }
    public void RequestData(bool isRetry = false)
    {
        if (sendData.Count > 0)
        {
            Dictionary<string, object> nSendData = new Dictionary<string, object>();
            // Copied so later writes to sendData cannot change a queued batch.
            foreach (KeyValuePair<string, object> item in sendData) nSendData[item.Key] = item.Value;
            sendDataList.Add(nSendData);
            sendData.Clear();
        }
        if (sendDataList.Count == 0) return;
        // A batch queued while another is in flight is sent by the success branch's follow-up
        // call.
        if (isSendData) return;
        
        isSendData = true;

        if (Request != null)
            Request();

        // The head batch stays in the list until success, so after a timeout or error the next
        // RequestData call sends it again.
        Dictionary<string, object> jsonDic = sendDataList[0];

        string jstr = JsonWriter.Serialize(jsonDic);

        StartCoroutine(IE_RequestData(jstr));
    }
    public System.Action<SP.RESPONSE> Response;
    public System.Action Request;

    IEnumerator IE_RequestData(string jstr)
    {
        string receiveData = string.Empty;
        timeOutTimer = 0;
        isTimeOut = false;

        // In the editor, an empty userId becomes testID.
        if ( string.IsNullOrEmpty(userId) && Application.isEditor)
            userId = testID;

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["userId"] = userId;
        dic["osType"] = osType.ToString();
        dic["clientVersion"] = clientVersion.ToString();
        dic["sendData"] = jstr;

        // The batch is already a JSON string, so it travels as an escaped string inside the outer
        // JSON.
        string data = JsonWriter.Serialize( dic );

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "text/json";
        // The length counts the UTF-8 bytes that are sent.
        header["Content-Length"] = System.Text.Encoding.UTF8.GetByteCount(data).ToString();

        www = new WWW( serverUrl, System.Text.Encoding.UTF8.GetBytes(data), header );

        // Polls every 0.1 seconds until done, error or the timeout flag.
        while (!www.isDone && www.error == null && !isTimeOut)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Cleared before Response runs, so handlers can start a new request.
        isSendData = false;

        SP.RESPONSE response = new SP.RESPONSE();
        response.RESPONSE_COMMON = new SP.RESPONSE_COMMON();
        if (isTimeOut)
        {
            www.Dispose();

            // Timeouts and network errors yield a reply whose only section is RESPONSE_COMMON with
            // R0010.
            response.RESPONSE_COMMON.result = SP.RESPONSE.RESULT.R0010;
            if (Response != null)
                Response(response);
        }
        else if (www.error != null)
        {
            www.Dispose();

            response.RESPONSE_COMMON.result = SP.RESPONSE.RESULT.R0010;
            if (Response != null)
                Response(response);
        }
        else if (www.isDone)
        {
            receiveData = www.text;
            www.Dispose();

            // Removed before ReceiveData so a handler calling RequestData does not resend this
            // batch.
            if (sendDataList.Count > 0)
                sendDataList.RemoveAt(0);
            ReceiveData(receiveData);

            if (sendDataList.Count > 0)
                RequestData(false);
        }
    }
    /// <summary>
    /// Counts frame time only while sending, e.g. with a timeOut of 5 at 60 fps, about 300 frames.
    /// IE_RequestData resets the timer and flag for each request.
    /// </summary>
    void UpdateCheckTimeOut()
    {
        if (isTimeOut) return;

        if (isSendData)
        {
            if (timeOutTimer >= timeOut)
            {
                isTimeOut = true;
            }
            else
            {
                timeOutTimer += Time.deltaTime;
            }
        }
    }

    void Update()
    {
        UpdateCheckTimeOut();
    }

    void ReceiveData(string jstr)
    {
        SP.RESPONSE data = null;
        // Malformed JSON leaves data null, and Response receives null.
        try { data = JsonReader.Deserialize<SP.RESPONSE>(jstr); }
        catch (System.Exception) { }

        if (Response != null)
            Response(data);

    }

}

/// <summary>
/// Serializable so the server list can be edited in the inspector.
/// </summary>
[System.Serializable]
public class ServerInfo
{
    public Kiwi_WWW.SERVER server;
    public Kiwi_WWW.OSType osType;
    public float version;
    public string serverURL;
    public string webURL;
}
