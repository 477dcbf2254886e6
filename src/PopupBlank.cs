/*
 * A popup that locks itself on open and unlocks and closes only on a CLOSE broadcast.
 */
using UnityEngine;

public class PopupBlank : APopup
{
	public enum EVENT
	{
		CLOSE,
	}

	void Start()
	{
		EventManager.AddListener(EVENT.CLOSE, CloseForce);
	}

	public override void Open()
	{
		base.Open ();
		isLock = true;
	}

	void CloseForce()
	{
		isLock = false;
		ClosePopup ();
	}
}
