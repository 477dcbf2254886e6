/*
 * Lets the player pick the display language. Start points every language button at ChangeLanguage,
 * which identifies the clicked button by reference, writes the matching GlobalOption.Language to
 * GlobalOption.Instance.selectLanguage and closes the popup. The close button only plays a click
 * sound and closes.
 */
using UnityEngine;

public class PopupLanguage : APopup {

    public GameObject btn_close;

    /// <summary>
    /// Each field is paired with one Language value in ChangeLanguage. Adding a language needs a
    /// new field, a listener line in Start and a branch there.
    /// </summary>
    public GameObject btn_korean;
    public GameObject btn_english;
    public GameObject btn_japanese;
    public GameObject btn_ChineseSimplified;
    public GameObject btn_ChineseTraditional;
    public GameObject btn_French;
    public GameObject btn_German;
    public GameObject btn_thai;
    public GameObject btn_Spanish;
    public GameObject btn_Italian;
    public GameObject btn_Portuguese;
    public GameObject btn_Polish;
    public GameObject btn_Russian;
    public GameObject btn_Arabic;

    void Start()
    {
        UIEventListener.Get(btn_close).onClick = ClickClose;

        // All language buttons share this handler, so it can tell them apart only by comparing the
        // sender with these fields.
        UIEventListener.Get(btn_korean).onClick = ChangeLanguage;
        UIEventListener.Get(btn_english).onClick = ChangeLanguage;
        UIEventListener.Get(btn_japanese).onClick = ChangeLanguage;
        UIEventListener.Get(btn_ChineseSimplified).onClick = ChangeLanguage;
        UIEventListener.Get(btn_ChineseTraditional).onClick = ChangeLanguage;
        UIEventListener.Get(btn_French).onClick = ChangeLanguage;
        UIEventListener.Get(btn_German).onClick = ChangeLanguage;
        UIEventListener.Get(btn_thai).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Spanish).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Italian).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Portuguese).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Polish).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Russian).onClick = ChangeLanguage;
        UIEventListener.Get(btn_Arabic).onClick = ChangeLanguage;
    }

    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");

        ClosePopup();
    }
    
    /// <summary>
    /// The click sound plays before the lookup, so feedback is given even for a sender that matches
    /// nothing.
    /// </summary>
    private void ChangeLanguage(GameObject go)
    {
        Defines.PlaySFX("Click");

        // The chain is checked in field order and stops at the first match; a sender that matches
        // no field leaves selectLanguage unchanged.
        if (go == btn_korean)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Korean;

        else if (go == btn_english)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.English;

        else if (go == btn_japanese)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Japanese;

        else if (go == btn_ChineseSimplified)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.ChineseSimplified;

        else if (go == btn_ChineseTraditional)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.ChineseTraditional;

        else if (go == btn_French)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.French;

        else if (go == btn_German)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.German;

        else if (go == btn_thai)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Thai;

        else if (go == btn_Spanish)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Spanish;

        else if (go == btn_Italian)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Italian;

        else if (go == btn_Portuguese)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Portuguese;

        else if (go == btn_Polish)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Polish;

        else if (go == btn_Russian)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Russian;

        else if (go == btn_Arabic)
            GlobalOption.Instance.selectLanguage = GlobalOption.Language.Arabic;

        
        // The popup closes after every click routed here, whether or not a branch matched.
        ClosePopup();
    }
}
