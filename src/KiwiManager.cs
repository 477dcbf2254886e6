/*
 * Runs as a persistent singleton that starts the first scene and switches scenes asynchronously
 * behind the loading UI. It also tracks the current scene and toggles UI touch input. On Android
 * it turns the Escape key into a save-and-quit prompt. Go is the entry point for scene changes;
 * LoadScene keeps isLoaded false until the new scene is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class KiwiManager : MonoBehaviour
{
    private static KiwiManager instance = null;
    public static KiwiManager Instance { get { return KiwiManager.instance; } }
  
    private AsyncOperation asyncScene = null;

    public SceneName startScene;
    public SceneName currentScene { get; set; }

    public bool isLoaded { get; set; }

    public enum SceneName { None, SceneTitle, SceneLobby, SceneGame, SceneBoss }

    public NoticePopup noticePopup;

    void Awake()
    {
        // A second instance does not replace the first but still marks itself DontDestroyOnLoad.
        if (KiwiManager.instance == null)
            KiwiManager.instance = this;

        DontDestroyOnLoad(this);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;  // 기본 슬립 시간을 영원함으로.
        isLoaded = true;
    }

    public UICamera uiCamera;

    public bool isTouch
    {
        get
        {
            // Without a UI camera, input reads as enabled and the setter does nothing.
            if(uiCamera == null)
                return true;
            return uiCamera.useTouch;
        }
        set
        {
            if(uiCamera == null)
                return;
            uiCamera.useTouch = value;
            uiCamera.useMouse = value;
        }
    }

    void Update()
    {
        CheckQuit();
    }

    void CheckQuit()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while loading, while a popup or back-button menu is open, or
            // during an effect.
            if (LoadingUI.isActive) return;
            if (noticePopup.isActive) return;
            if (Defines.backspaceMenu) return;
            if (Defines.backspacePopup) return;
            if (Defines.isEffect) return;

            noticePopup.Open(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Game_SaveQuit)).YesFunction = Quit;
        }
    }
    void Quit()
    {
        // Listeners such as KiwiCommon's notification scheduling run before the one-frame wait and
        // the quit.
        EventManager.Broadcast("OnApplicationQuit");
        StartCoroutine(IE_OnApplicationQuit());

    }
    IEnumerator IE_OnApplicationQuit()
    {
        yield return null;

        Application.Quit();
    }

    /// <summary>
    /// 시작 씬으로 이동
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 60;

        Go(startScene);
    }

    /// <summary>
    /// 씬을 바꿀 때 호출
    /// </summary>
    public void Go(SceneName sceneName)
    {
        EventManager.Broadcast(LoadingUI.EVENT.SHOW);
        StartCoroutine(LoadScene(sceneName));
    }

    /// <summary>
    /// 씬 비동기 호출
    /// </summary>
    IEnumerator LoadScene(SceneName sceneName)
    {
        isLoaded = false;
        // Loads by the enum member's name, so each SceneName must match a scene in the build.
        asyncScene = SceneManager.LoadSceneAsync(sceneName.ToString());
        yield return asyncScene;
        // currentScene changes only after the load finishes; KiwiDAU reads it.
        currentScene = sceneName;

        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
        asyncScene = null;

        // Resets the back-button popup flag so Escape works in the new scene.
        Defines.backspacePopup = false;
        isLoaded = true;
    }



}
