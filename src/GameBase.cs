/*
 * Shared base for game scenes. Start wires the item manager, controller and sleep UI callbacks and
 * registers popup, quit and fever listeners; derived scenes override ResultItem, GameOver and
 * OpenPopup. Touches reach the item manager only after the first touch sets isStart and while no
 * sleep is active, and the item manager reports each result back through ResultItem, which updates
 * combo, sleep and poison state. Update counts down fever, adds play time and handles Escape
 * against OpenPopupList, the stack of open popups.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBase : MonoBehaviour
{
    public enum EVENT
    {
        POPUP_OPEN, POPUP_CLOSE, POPUP_CLOSED,
        QUICK_QUIT
    }

    public enum POPUP_LIST
    {
        GUIDE, RESULT, PAUSE,
        BOSS_WIN, BOSS_LOSE
    }

    protected bool isSleep;

    public GameObject btn_guide;
    public GameObject btn_pause;
    public SleepUI sleepUI;
    public GameItemManagerBase itemManager;
    public GameController controller;
    public ComboUI comboUI;
    public GameObject icon_weapon;
    public UITexture tex_weapon;
    public UILabel lb_power;
    public PopupPause popupPause;
    public PopupGuide popupGuide;
	public AnimatedColor background;
	public EffectObject effectFever;

    protected List<APopup> OpenPopupList = new List<APopup>();
	
	protected float feverTimeFull = 5.0f;
    protected float feverTime = 0;

    protected int power_beyond = 0;
    
    /// <summary>
    /// Static, so other components such as BossWeaponUI read it directly. Start sets it to true and
    /// game-over paths set it to false.
    /// </summary>
    public static bool isPlaying = false;
    /// <summary>
    /// Stays false until the first touch, and subclasses such as BossManager hold back their Update
    /// logic until then.
    /// </summary>
    protected bool isStart = false;

	protected PopupResult.KIND OverKind;

    void Awake()
    {
        // Forces a garbage collection when the scene loads. When the shared manager exists, it
        // also raises that manager's UI camera touch click and drag thresholds to 100.
        System.GC.Collect();
        if (KiwiManager.Instance != null)
        {
            KiwiManager.Instance.uiCamera.touchClickThreshold = 100.0f;
            KiwiManager.Instance.uiCamera.touchDragThreshold = 100.0f;
        }
    }

    public virtual void Start()
    {
        OpenPopupList.Clear();

        UserData.Instance.SetVolumeMusic(1.0f);

        UserData.Instance.LoadEquipment(Defines.EQUIP_KIND.WEAPON, tex_weapon, lb_power);

        UIEventListener.Get(btn_guide).onClick = ClickGuide;
        UIEventListener.Get(btn_pause).onClick = ClickPause;

        EventManager.AddListener<POPUP_LIST>(EVENT.POPUP_OPEN, OpenPopup);
        EventManager.AddListener<APopup>(EVENT.POPUP_CLOSE, ClosePopup);

        EventManager.AddListener(EVENT.QUICK_QUIT, QuickQuit);
		
        itemManager.ResultAction = ResultItem;
        controller.TouchAction = TouchAction;
        sleepUI.FinishAction = FinishSleep;

        isStart = false;
        isPlaying = true;
        isSleep = false;

        power_beyond = UserData.Instance.power_beyond;

        // A bestscore of 0 is taken to mean a first play, so the guide popup opens automatically.
        if (UserData.Instance.bestscore == 0)
        {
			OpenPopup(POPUP_LIST.GUIDE);
        }
		
		EventManager.AddListener(ComboUI.EVENT.FEVER, StartFever);
    }

    void ClickGuide(GameObject go)
    {
        if (!isPlaying)
        {
            return;
        }

        OpenPopup(POPUP_LIST.GUIDE);
    }

    void ClickPause(GameObject go)
    {
        if (!isPlaying)
        {
            return;
        }

        OpenPopup(POPUP_LIST.PAUSE);
    }

	protected virtual void StartFever()
    {
        if (!isPlaying)
        {
            return;
        }

        // Fills the fever timer; CheckFeverTime drains it and shows the remaining fraction on the
        // combo slider.
        feverTime = feverTimeFull;
		
        comboUI.slder_fever.gameObject.SetActive(true);
		// Visual effects run only when the isEffect setting is on, and StopFever checks the same
		// flag before undoing them.
		if(UserData.Instance.isEffect == true)
		{
			effectFever.gameObject.SetActive(true);
			background.color = Color.black;
			effectFever.PlayEmit();
		}

        itemManager.StartFever();

        Defines.PlaySFX("FEVER_START");
    }

    protected virtual void StopFever()
    {
        Defines.PlaySFX("FEVER_END");
		if(UserData.Instance.isEffect == true)
		{
			background.color = Color.white;
			effectFever.StopEmit();
		}

        itemManager.StopFever();
    }

    void CheckFeverTime()
    {
        if (feverTime > 0)
        {
            comboUI.slder_fever.value = feverTime / feverTimeFull;
            // For example, with feverTimeFull at 5, the slider shows 0.5 when 2.5 remains. When
            // the timer reaches zero, StopFever runs once and the next frame hides the slider.
            feverTime -= Defines.timeScale;

            if (feverTime <= 0)
            {
                StopFever();
            }           
        }
        else
        {
            comboUI.slder_fever.gameObject.SetActive(false);
        }
    }

    void FinishSleep()
    {
        isSleep = false;
    }

    public virtual void Update()
    {
		CheckFeverTime();
        PlayTime();
        CheckQuit();
    }

    void PlayTime()
    {
        UserData.Instance.playTime += Defines.timeUnScale;
    }

    void CheckQuit()
    {
        if (!Defines.HaveManager())
        {
            return;
        }

        if (!KiwiManager.Instance.isLoaded)
        {
            return;
        }

        // Escape closes only the last popup. It does nothing while loading is shown, while
        // Defines.isEffect is set or while the notice popup is active.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            if (LoadingUI.isActive)
            {
                return;
            }
			
            if (Defines.isEffect)
            {
                return;
            }

            if (KiwiManager.Instance.noticePopup.isActive)
            {
                return;
            }

            if (OpenPopupList.Count > 0)
            {
                CloseLastPopup();
            }
        }
    }

    void OnApplicationQuit()
    {
        UserData.Instance.quitTime = Defines.GetTimeNow();
        UserData.Instance.Save(true);
    }

    protected virtual void TouchAction(GameController.CONTROL control)
    {
        if (!isPlaying)
        {
            return;
        }
        
        if (!isStart)
        {
            // The first touch both starts the round and is passed on to the item manager, unless a
            // sleep is active.
            isStart = true;
        }

        if (isSleep)
        {
            return;
        }

        if (control == GameController.CONTROL.LEFT)
        {
            itemManager.LeftButton();
        }
        else
        {
            itemManager.RightButton();
        }
    }

    protected virtual void ResultItem(ItemSeed.TYPE type)
    {
        if (!isPlaying)
        {
            return;
        }

        switch (type)
        {
            case ItemSeed.TYPE.NORMAL:
            case ItemSeed.TYPE.GEM:
            case ItemSeed.TYPE.CRITICAL:
                {
                    Defines.PlaySFX("ItemSuccess");
                    comboUI.OnCombo(true);
                }
                break;
            case ItemSeed.TYPE.POSION:
                {
                    Defines.PlaySFX("ItemPosion");
                    comboUI.OnCombo(true);
                }
                break;
            case ItemSeed.TYPE.SLEEP:
			{
				// A sleep item breaks the combo and blocks touches until sleepUI calls
				// FinishSleep.
				if(UserData.Instance.isVibration)
				{
					Handheld.Vibrate();
				}

                Defines.PlaySFX("SleepBlock");
                comboUI.OnCombo(false);
                isSleep = true;
                sleepUI.PlayTimer();
			}
            break;

    		case ItemSeed.TYPE.POISON:
    		{
				if(UserData.Instance.isVibration)
				{
					Handheld.Vibrate();
				}

				// POISON, a type separate from POSION, sets a recovery time of 120, records the
				// end kind for the result popup and ends the round.
				UserData.Instance.recoveryTime = 120.0f;
				OverKind = PopupResult.KIND.POISON;
    			GameOver();
    		}
    		break;
        }
    }

    protected virtual void GameOver()
    {
    }

    protected virtual void QuickQuit()
    {
        GameOver();
    }
    
    public virtual void OpenPopup(POPUP_LIST popup)
    {
    }

    void CloseLastPopup()
    {
        if (OpenPopupList.Count == 0)
        {
            return;
        }

        int lastCount = OpenPopupList.Count - 1;

        // A locked top popup stays open and stays in the list. POPUP_CLOSED is broadcast before
        // removal, while the popup is still the last entry.
        if (!OpenPopupList[lastCount].isLock)
        {
            OpenPopupList[lastCount].Close();
            EventManager.Broadcast(EVENT.POPUP_CLOSED, OpenPopupList[lastCount]);
            OpenPopupList.RemoveAt(lastCount);
        }

        // Music returns to full volume and the backspace flag is cleared only when no popup
        // remains.
        if (OpenPopupList.Count == 0)
        {
            Defines.backspacePopup = false;

            UserData.Instance.SetVolumeMusic(1.0f);
        }
    }

    public void ClosePopup(APopup popup)
    {
        // Ignores its argument and closes the topmost popup.
        CloseLastPopup();
    }
}
