using UnityEngine;

/// <summary>
/// Base of every popup; ClosePopup asks the scene's manager (lobby or game) to close its top popup.
/// </summary>
public class APopup : MonoBehaviour
{
	public bool isOverlap;
	public bool isLock;

	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}

	public virtual void ClosePopup()
	{
		EventManager.Broadcast<APopup>(LobbyManager.EVENT.POPUP_CLOSE, this);
		EventManager.Broadcast<APopup>(GameBase.EVENT.POPUP_CLOSE, this);
	}
}
