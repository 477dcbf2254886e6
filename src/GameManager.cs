/*
 * Extends GameBase to run a timed round. It connects the top UI's timeout to ending the game,
 * stops the countdown during fever and restarts it afterwards, and turns each chosen item type
 * into time, hits and score. On game over it stops play and music, and SaveGame records best
 * score, attack totals, durability, coin reward, best combo and achievement events. The result
 * popup opens one second later, and closing it sends the player to the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : GameBase
{
	public GameTopUI topUI;
	public PopupResult popupResult;

	private int gem_rate = 1;

	public override void Start ()
    {	
        base.Start();
		
		Defines.PlayMusic("BGM");

		// Multiplies the coin reward in SaveGame.
		gem_rate = UserData.Instance.reward_rate;
		
		if(topUI != null)
			topUI.TimeOut = TimeOut;

		EventManager.AddListener<APopup>(GameBase.EVENT.POPUP_CLOSED, ClosedPopup);
    }

	public override void Update()
	{
		base.Update();

		// Decreases by timeScale each frame, so it holds still while the pause popup has timeScale
		// at 0.
		if(UserData.Instance.reward_time > 0)
		{
			UserData.Instance.reward_time -= Defines.timeScale;
		}
	}

	void ClosedPopup(APopup popup)
	{
		if(popup == popupResult)
		{
			KiwiManager.Instance.Go(KiwiManager.SceneName.SceneLobby);
		}
	}

	void TimeOut()
	{
		// OverKind is set before GameOver so the result popup shows the time-out banner.
		OverKind = PopupResult.KIND.TIME_OUT;
		GameOver();
	}

	protected override void StartFever()
	{
		if(GameBase.isPlaying == false)
			return;

		base.StartFever();
		
		// The countdown is frozen for the whole fever.
		topUI.isTimer = false;
	}

	protected override void StopFever()
	{
		if(GameBase.isPlaying == false)
			return;

		base.StopFever();

		topUI.isTimer = true;
	}
	
	protected override void TouchAction(GameController.CONTROL control)
	{
		// The first touch of a round starts the countdown. After the base handling, the countdown
		// is switched on again whenever feverTime is at or below zero.
		if(isStart == false)
		{
			topUI.isTimer = true;
		}
		base.TouchAction(control);
		
		if(feverTime <= 0)
		{
			topUI.isTimer = true;
		}
	}

	protected override void ResultItem(ItemSeed.TYPE type)
	{
		if(GameBase.isPlaying == false)
			return;

		// Normal and gem items add 0.1 time, 1 hit and power + power_beyond score. A critical adds
		// 2 hits and double score; for example, power 5 with power_beyond 3 gives 8 or 16. Sleep
		// and poison add nothing here.
		int power = 0;
		base.ResultItem(type);
		switch(type)
		{
			case ItemSeed.TYPE.NORMAL:
			case ItemSeed.TYPE.GEM:
				topUI.AddTime(0.1f);
				topUI.AddHitCount(1);
				topUI.TimerColorEffect();
				power = UserData.Instance.power + power_beyond;
				topUI.AddScore(power);
				break;
			case ItemSeed.TYPE.CRITICAL:
				topUI.AddTime(0.1f);
				topUI.AddHitCount(2);
				topUI.TimerColorEffect();
				power = (UserData.Instance.power + power_beyond) * 2;
				topUI.AddScore(power);
				break;
			case ItemSeed.TYPE.SLEEP:
				break;
			case ItemSeed.TYPE.POISON:
				break;
		}
	}

	protected override void GameOver()
	{
		// isPlaying is cleared first so the handlers guarded by it ignore any input that follows.
		GameBase.isPlaying = false;
		Defines.StopMusic();
		Defines.PlaySFX("ItemFail");

		SaveGame();
	}

	void SaveGame()
	{
		if(topUI.score > UserData.Instance.bestscore)
		{
			UserData.Instance.bestscore = topUI.score;
		}

		UserData.Instance.totalAttack += topUI.hitCount;
		// Durability drops by the number of hits this round.
		UserData.Instance.durability -= topUI.hitCount;

		// The coin reward is the score plus the score times the ring power as a percent,
		// truncated, then times gem_rate. For example, score 1000 with ring power 20 gives 1000 +
		// 200 = 1200, and a gem_rate of 2 gives 2400.
		long coin = topUI.score;
		float itemPower = UserData.Instance.GetRingPower();
		float oneP = itemPower / 100f;

		double addCoin = oneP * topUI.score;
		coin += (long)addCoin;
		
		coin *= gem_rate;

		// The reward is added only while the stored total is below 9e18, and any total above it is
		// clamped back to 9e18.
		if(UserData.Instance.coin < 9000000000000000000)
		{
			UserData.Instance.coin += coin;
		}
		if(UserData.Instance.coin > 9000000000000000000)
		{
			UserData.Instance.coin = 9000000000000000000;
		}

		// Durability is clamped at 0, and the 120-unit repair timer starts only if no repair timer
		// is already running.
		if(UserData.Instance.durability <= 0)
		{
			UserData.Instance.durability = 0;
			if(UserData.Instance.repairTime <= 0)
			{
				UserData.Instance.repairTime = 2 * 60;
			}
		}

		if(comboUI.comboTop > UserData.Instance.bestcombo)
		{
			UserData.Instance.bestcombo = comboUI.comboTop;
		}

		UserData.Instance.Save(true);

		// The thresholds are not exclusive; a top combo of 250 broadcasts both the 100 and the 200
		// achievements.
		if(comboUI.comboTop >= 100)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_100);
		}
		if(comboUI.comboTop >= 200)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_200);
		}
		if(comboUI.comboTop >= 300)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_300);
		}
		if(comboUI.comboTop >= 400)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_400);
		}
		if(comboUI.comboTop >= 500)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_500);
		}

		if(topUI.score >= 1000)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_1000);
		}
		if(topUI.score >= 5000)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_5000);
		}
		if(topUI.score >= 10000)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_10000);
		}	
		if(topUI.score >= 50000)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_50000);
		}	
		if(topUI.score >= 100000)
		{
			EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_100000);
		}		

		// The coin value computed here is passed on so the result popup shows the same reward that
		// was saved.
		StartCoroutine(IE_Result(coin));
	}

	IEnumerator IE_Result(long coin)
	{
		yield return new WaitForSeconds(1f);

		OpenPopup(POPUP_LIST.RESULT);
		popupResult.SetType(OverKind, topUI.score, coin);
	}

	public override void OpenPopup(POPUP_LIST popup)
	{
		Defines.PlaySFX("Click");

		APopup openPopup = null;
		switch(popup)
		{
			case POPUP_LIST.GUIDE:
				openPopup = popupGuide;
				break;
			case POPUP_LIST.RESULT:
				openPopup = popupResult;
				break;
			case POPUP_LIST.PAUSE:
				openPopup = popupPause;
				break;
		}

		// A popup kind with no case, or one whose field is unassigned, opens nothing and leaves
		// the list unchanged.
		if(openPopup == null)
		{
			return;
		}

		Defines.backspacePopup = true;
		openPopup.Open();

		UserData.Instance.SetVolumeMusic(0.7f);

		// A non-overlapping popup closes every open popup that is neither overlapping nor locked.
		// It is added to the list afterwards, so it is not in closeList itself.
		if(openPopup.isOverlap == false)
		{
			List<APopup> closeList = OpenPopupList.FindAll(delegate (APopup other){ return other.isOverlap == false && other.isLock == false;});
			if(closeList != null)
			{
				for(int i = 0; i < closeList.Count; i++)
				{
					closeList[i].Close();
				}
			}
		}
		OpenPopupList.Add(openPopup);
	}
}
