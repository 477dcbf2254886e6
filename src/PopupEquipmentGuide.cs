/*
 * A guide popup whose only behaviour is closing when its close button is clicked.
 */
using UnityEngine;

public class PopupEquipmentGuide : APopup {

    public GameObject btn_close;

    public void Start()
    {
        UIEventListener.Get(btn_close).onClick = ClickClose;
    }

    private void ClickClose(GameObject go)
    {
        ClosePopup();
    }
}
