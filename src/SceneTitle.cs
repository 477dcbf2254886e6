/*
 * Title scene that loads game data, then signs the player in to Google Play Games before moving to
 * the lobby. Login starts on its own one second after Start and can be retried from the button.
 * tryConnecting blocks overlapping attempts, and after the third failed connection the scene moves
 * on anyway. Off Android the sign-in is skipped.
 */
using UnityEngine;
using System.Collections;

public class SceneTitle : SceneBase
{
    public GameObject btn_go;

    private bool tryConnecting;
    private int tryCount;

    /// <summary>
    /// CSV data and the saved volume settings are applied before anything else runs in this scene.
    /// </summary>
    void Awake()
    {
        CSVData.LoadDataAll();
        UserData.Instance.SetVolumeMusic(UserData.Instance.isBGM);
        UserData.Instance.SetVolumeSFX(UserData.Instance.isSFX);
    }

    void Start()
    {
        UIEventListener.Get(btn_go).onClick = ClickButton;

        StartCoroutine(IE_Start());
    }

    IEnumerator IE_Start()
    {
        // Auto-press after one second; it goes through ClickButton, so the tryConnecting guard
        // still applies.
        yield return new WaitForSeconds(1f);

        ClickButton(null);
    }

    private void ClickButton(GameObject go)
    {
        if (tryConnecting)
            return;
        Login_GooglePlay();
    }

    private void GoNextScene()
    {
        // Handlers are removed before leaving, so a later connection result no longer reaches this
        // scene.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        // Without a connected player, the user id is left as it was.
        if (GooglePlayManager.Instance.player != null)
        {
            UserData.Instance.userID = GooglePlayManager.Instance.player.playerId;
        }

        if (KiwiManager.Instance == null)
            return;

        KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
    }

    private void Login_GooglePlay()
    {
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        if (Application.platform == RuntimePlatform.Android)
        {
            tryConnecting = true;

            if (!GooglePlayConnection.Instance.IsConnected)
            {
                // A retry after a failure removes the earlier handlers first, so each result
                // arrives once.
                GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
                GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
                GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
                GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
                GooglePlayConnection.Instance.Connect();
            }
            else
            {
                OnPlayerConnected();
            }
        }
        else
        {
            GoNextScene();
        }
    }

    private void OnPlayerConnected()
    {
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
        GoNextScene();
    }
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
        if (result.IsSuccess)
        {
        }
        else
        {
            tryCount++;
            // Failures 1 and 2 clear tryConnecting so the button can try again; the third failure
            // (tryCount 3) moves on without a connection.
            if (tryCount > 2)
            {
                GoNextScene();
            }
            else
            {
                tryConnecting = false;
            }
        }

    }
}
