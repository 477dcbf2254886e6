/*
 * Keeps the coin counter in step with UserData.coin and redraws it on each COIN broadcast. A drop
 * in coins plays the purchase sound, and coinOld keeps the last total shown.
 */
using UnityEngine;

public class LobbyTopUI : MonoBehaviour 
{
	public enum EVENT
	{
		COIN,
	}

	public NumberLongUI coinN;
	public UILabel lb_totalAttack;

	// Use this for initialization
	void Start ()
	{
		EventManager.AddListener(EVENT.COIN, UpdateCoin);
		coinN.holdvalue = UserData.Instance.coinOld;

		UpdateCoin();
	}

	void UpdateCoin()
	{
		if(coinN.value > UserData.Instance.coin)
		{
			Defines.PlaySFX("BuyCash");
		}
		else if(coinN.value < UserData.Instance.coin)
		{
		}

		coinN.value = UserData.Instance.coin;
		UserData.Instance.coinOld = UserData.Instance.coin;
	}
}
