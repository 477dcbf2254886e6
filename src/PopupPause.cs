/*
 * Pause popup that sets Defines.timeScale to 0 when opened, which freezes the timers driven by it,
 * and sets it back to 1 when closed.
 */
using UnityEngine;

public class PopupPause : APopup
{
	public GameObject btn_close;
	public GameObject btn_quit;

	public void Start()
	{
		UIEventListener.Get(btn_close).onClick = ClickClose;
		UIEventListener.Get(btn_quit).onClick = ClickQuit;
	}
	
	public override void Open()
	{
		base.Open();
		
		Defines.timeScale = 0f;
	}
	
	void ClickClose(GameObject go)
	{
		ClosePopup();
	}

	public override void Close()
	{
		// The click sound plays here, so ClickClose does not play one itself.
		Defines.PlaySFX("Click");
		Defines.timeScale = 1;
		base.Close();
	}

	void ClickQuit(GameObject go)
	{
		// Quit closes the popup and then broadcasts QUICK_QUIT for the game to handle.
		ClosePopup();
		EventManager.Broadcast(GameBase.EVENT.QUICK_QUIT);
	}
}
