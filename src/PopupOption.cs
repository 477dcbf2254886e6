/*
 * Settings popup for the sound, vibration, notification and effect toggles, plus link, contact,
 * language, reset and share actions. Open copies the stored UserData settings into the toggles.
 * Start shows the client version and sends every button except close to ClickButton. ClickButton
 * identifies the sender by reference and either writes that toggle's state back to UserData or
 * starts the matching action. Reset goes through a yes/no notice before clearing user data and
 * loading the lobby scene.
 */
using UnityEngine;

public class PopupOption : APopup {

    public GameObject btn_close;

    public UIToggle btn_music;
    public UIToggle btn_sfx;
    public UIToggle btn_notification;
    public UIToggle btn_effect;
    public UIToggle btn_vibration;

    public GameObject btn_official;
    public GameObject btn_contact;
    public GameObject btn_language;
    public GameObject btn_moregame;
    public GameObject btn_reset;
    public GameObject btn_Share;
    public GameObject btn_facebookShare;

    public UILabel lb_version;
    
    public override void Open()
    {
        base.Open();

        // Music and sound effects are stored as ints, so their toggle is on only when the value is
        // exactly 1; the other three settings are stored as bools.
        btn_music.value = UserData.Instance.isBGM == 1;
        btn_sfx.value = UserData.Instance.isSFX == 1;
        btn_vibration.value = UserData.Instance.isVibration;
        btn_notification.value = UserData.Instance.isNotification;
        btn_effect.value = UserData.Instance.isEffect;
    }

    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");

        ClosePopup();
    }

	// Use this for initialization
	void Start () {
        // The version label is filled only when the Kiwi_WWW singleton exists; otherwise it keeps
        // its scene text.
        if (Kiwi_WWW.Instance != null)
            lb_version.text = string.Format("ver {0}", Kiwi_WWW.Instance.clientVersion);

        UIEventListener.Get(btn_close).onClick = ClickClose;
        UIEventListener.Get(btn_music.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_sfx.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_vibration.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_notification.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_effect.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_official.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_language.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_moregame.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_reset.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_contact.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_Share.gameObject).onClick = ClickButton;
        UIEventListener.Get(btn_facebookShare.gameObject).onClick = ClickButton;
    }

    private void ClickButton(GameObject go)
    {
        Defines.PlaySFX("Click");

        // Toggle branches read the toggle's value at click time and store it. Music and SFX are
        // stored as 1 or 0, and that stored value is then passed to the volume setter.
        if (go == btn_music.gameObject)
        {
            UserData.Instance.isBGM = btn_music.value ? 1 : 0;
            UserData.Instance.SetVolumeMusic(UserData.Instance.isBGM);
        }
        else if (go == btn_sfx.gameObject)
        {
            UserData.Instance.isSFX = btn_sfx.value ? 1 : 0;
            UserData.Instance.SetVolumeSFX(UserData.Instance.isSFX);
        }
        else if (go == btn_vibration.gameObject)
        {
            UserData.Instance.isVibration = btn_vibration.value;
        }
        else if (go == btn_notification.gameObject)
        {
            UserData.Instance.isNotification = btn_notification.value;
        }
        else if (go == btn_effect.gameObject)
        {
            UserData.Instance.isEffect = btn_effect.value;
        }
        else if (go == btn_official)
        {
            Application.OpenURL(Defines.facebookURL);
        }
        else if (go == btn_moregame)
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
        }
        else if (go == btn_reset)
        {
            Defines.Popup(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Game_ResetPopup)).YesFunction = GoReset;
        }
        else if (go == btn_contact)
        {
            KiwiCommon.Instance.SendMail();
        }
        else if (go == btn_language)
        {
            // The language picker is opened through the lobby's popup event, and this popup is not
            // closed here.
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.LANGUAGE);
        }
        else if (go == btn_facebookShare)
        {
            GoFacebookShare();
        }
        else if (go == btn_Share)
        {
            GoShare();
        }
    }

    private void GoReset()
    {
        // Runs only after the player confirms the reset notice; the data is cleared before the
        // lobby scene is loaded.
        UserData.Instance.Reset();
        KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
    }

    private void GoFacebookShare()
    {
        Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=me.dalralia.WK");
    }

    private void GoShare()
    {
        // Unlike the other actions, sharing closes this popup first.
        ClosePopup();
        KiwiCommon.Instance.SharePhoto();
    }
}
