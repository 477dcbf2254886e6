/*
 * Shows the result of a won boss stage: the stage number, the boss image chosen by stage, and the
 * gem reward on a counter. The reward is assigned once right away and again one second later.
 * Close plays a click and returns to the lobby; share takes a photo.
 */
using UnityEngine;
using System.Collections;

public class PopupBossWin : APopup
{
	public GameObject btn_close;
	public GameObject btnShare;

	public UITexture tex_boss;
	public UILabel lb_stage;
	public NumberLongUI gem_N;

	public void SetData(int stage, int reward_gem)
	{
		lb_stage.text = stage.ToString();
		// Uses the same three-digit path as the lose popup, so stage 12 loads
		// Image/Boss/enemy_012.
		tex_boss.mainTexture = Resources.Load<Texture2D>(string.Format("Image/Boss/enemy_{0:D3}", stage));
		tex_boss.MakePixelPerfect();
		gem_N.holdvalue = 0;
		gem_N.value = reward_gem;

		StartCoroutine(IE_React(reward_gem));
	}

	IEnumerator IE_React(int gem)
	{
		yield return new WaitForSeconds(1f);
		gem_N.value = gem;
	}

	public void Start()
	{
		UIEventListener.Get(btn_close).onClick = ClickClose;
		UIEventListener.Get(btnShare).onClick = ClickShare;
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
}
