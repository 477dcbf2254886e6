/*
 * Periodically requests a counter image built from id. It fires every updateTime seconds while the
 * current scene is neither the game nor the boss scene and time scale is exactly 1.
 */
using UnityEngine;

public class KiwiDAU : MonoBehaviour
{
    float time;
    public string id = string.Empty;
    public float updateTime = 60;
    // The counter's address; {0} takes the id.
    public string url = "http://whos.amung.us/cwidget/{0}/ffffff000000.png";

    void Update()
    {
        if (!IsCheck())
            return;
        
        if (Time.timeScale != 1.0f)
            return;

        // time starts at 0, so the first request goes out on the second eligible frame, then every
        // updateTime seconds.
        if(time < 0)
        {
            time = updateTime;
            SendPacket();
        }

        time -= Time.deltaTime;
    }

    void SendPacket()
    {
        // The reply is never read; the request alone registers the hit.
        WWW www = new WWW( string.Format(url, id) );
    }

    bool IsCheck()
    {
        if(KiwiManager.Instance.currentScene == KiwiManager.SceneName.SceneGame || KiwiManager.Instance.currentScene == KiwiManager.SceneName.SceneBoss)
            return false;
        return true;
    }
}
