/*
 * End-of-round popup showing which of three endings occurred, followed by the score and the coin
 * reward. SetType stores the values, shows the banner that matches the kind, and starts a
 * coroutine that reveals the score after half a second and the coin after another half second.
 * Both close buttons and the share button are wired in Start, which also shows the equipped weapon
 * and its power.
 */
using UnityEngine;
using System.Collections;

public class PopupResult : APopup
{
	public enum KIND
	{
		GAME_OVER,
		TIME_OUT,
		POISON,
	}

	public GameObject btn_close;
	public GameObject btn_close2;
	public GameObject goGameOver;
	public GameObject goTimeOut;
	public GameObject goPoison;
	public GameObject btnShare;
	public NumberUI scoreN;
	public NumberLongUI coinN;
	public UITexture tex_weapon;
	public UILabel lb_power;

	private long score;
	private long coin;

	public void Start()
	{
		UIEventListener.Get(btn_close).onClick = ClickClose;
		UIEventListener.Get(btn_close2).onClick = ClickClose;
		UIEventListener.Get(btnShare).onClick = ClickShare;
		// Both counters are initialised before SetType can assign them values.
		scoreN.Initialize();
		coinN.Initialize();

		lb_power.text = string.Format("+{0}", UserData.Instance.power);
		
		UserData.Instance.LoadEquipment(Defines.EQUIP_KIND.WEAPON, tex_weapon, lb_power);
	}

	void ClickShare(GameObject go)
	{
		KiwiCommon.Instance.SharePhoto();
	}
	
	void ClickClose(GameObject go)
	{
		Defines.PlaySFX("Click");
		KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
	}

	public void SetType(KIND kind, long score, long coin)
	{
		this.score = score;
		this.coin = coin;
		// Exactly one of the three banners is active, matching the kind passed in.
		goGameOver.SetActive(kind == KIND.GAME_OVER);
		goTimeOut.SetActive(kind == KIND.TIME_OUT);
		goPoison.SetActive(kind == KIND.POISON);

		StartCoroutine(IE_React());		
	}

	/// <summary>
	/// Values are held in fields so the coroutine can reveal them after its delays.
	/// </summary>
	IEnumerator IE_React()
	{
		yield return new WaitForSeconds(0.5f);
		scoreN.value = score;

		yield return new WaitForSeconds(0.5f);
		coinN.value = coin;
	}
}
