/*
 * Shows the last cloud-save description and lets the player request a cloud upload or download
 * after confirming a yes/no notice. Start wires the buttons, fills the label from
 * UserData.lastSave and subscribes to the save-result events of both the Android and iOS services.
 * Upload and download each broadcast to both services, and a later result event replaces the label
 * text with its description.
 */
using UnityEngine;

public class PopupCloudStorage : APopup {

    public GameObject btn_close;
    public GameObject btn_upload;
    public GameObject btn_download;

    public UILabel lb_lastSave;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(btn_close).onClick = ClickClose;
        UIEventListener.Get(btn_upload).onClick = ClickUpload;
        UIEventListener.Get(btn_download).onClick = ClickDownload;

        SetLastSave(UserData.Instance.lastSave);

        // Both platforms' result events go to one handler, so whichever service answers updates
        // the label.
        EventManager.AddListener<bool, string>(KiwiAOS_GooglePlay.EVENT.SaveGameResult, SaveGameResult);
        EventManager.AddListener<bool, string>(KiwiIOS_GameCenter.EVENT.SaveGameResult, SaveGameResult);
    }

    private void SaveGameResult(bool isSuccess, string description)
    {
        SetLastSave(description);
    }

    private void SetLastSave(string text)
    {
        lb_lastSave.text = text;
    }

    private void ClickClose(GameObject go)
    {
        Defines.PlaySFX("Click");

        ClosePopup();
    }

    private void ClickUpload(GameObject go)
    {
        Defines.Popup(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Base_CloudSave_SaveConfirm)).YesFunction = OnUpload;
    }

    private void OnUpload()
    {
        EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.SaveGame);
        EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.SaveGame);
    }

    private void ClickDownload(GameObject go)
    {
        Defines.Popup(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Base_CloudSave_LoadConfirm)).YesFunction = OnDownload;
    }

    private void OnDownload()
    {
        EventManager.Broadcast(KiwiAOS_GooglePlay.EVENT.LoadGame);
        EventManager.Broadcast(KiwiIOS_GameCenter.EVENT.LoadGame);
    }
}
