/*
 * A guide popup whose close button plays a click and closes it.
 */
using UnityEngine;

public class PopupGuide : APopup
{
	public GameObject btn_close;

	public void Start()
	{
		UIEventListener.Get(btn_close).onClick = ClickClose;
	}

	void ClickClose(GameObject go)
	{
		Defines.PlaySFX("Click");
		ClosePopup();
	}
}
