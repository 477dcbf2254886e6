/*
 * Runs the boss battle on top of GameBase. Start loads the Boss table row for
 * UserData.Instance.boss_stage, fills the boss bar from its HP and the player's weapon bar from
 * ARMOR power, and hooks both bars' DieAction callbacks. After the first touch, each Update counts
 * down boss_attack_time and, when it runs out, deals the boss's Attack to the weapon bar. Item
 * results from the base class reach ResultItem and either hit the boss or heal the weapon.
 * Whichever bar empties first sets battle_result and calls GameOver, which saves progress and
 * achievements, then opens the win or lose popup one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BossManager : GameBase
{
    public BossUI bossUI;
    public BossWeaponUI bossWeaponUI;
    public PopupBossWin popupBossWin;
    public PopupBossLose popupBossLose;
    /// <summary>
    /// Boss table row for the current stage; its HP, Attack, Reward and ID are read throughout the
    /// battle.
    /// </summary>
    BossBase boss_base;
    /// <summary>
    /// Countdown to the next boss attack, reduced by Defines.timeScale on every played frame and
    /// reset to 1 after each attack.
    /// </summary>
    float boss_attack_time = 1.0f;
	/// <summary>
	/// Read by SaveGame and IE_Result. It defaults to LOSE, so any end path that does not set WIN,
	/// such as QuickQuit, counts as a loss.
	/// </summary>
	BATTLE_RESULT battle_result = BATTLE_RESULT.LOSE;
    
    public enum BATTLE_RESULT
    {
        WIN, LOSE
    }

    public override void Start()
    {
        base.Start();
        Defines.PlayMusic("BOSS");

        boss_attack_time = 1.0f;
        boss_base = CSVData.GetBossData(UserData.Instance.boss_stage);
		
		bossUI.Init();
		// An empty boss bar ends the round as a win through DieBoss; an empty weapon bar ends it
		// as a loss through DieWeapon.
		bossUI.DieAction = this.DieBoss;
        bossUI.SetHPMax(boss_base.HP);

        bossWeaponUI.Init();
		bossWeaponUI.DieAction = this.DieWeapon;
		// The weapon's HP pool is the player's ARMOR power.
		bossWeaponUI.SetHPMax(UserData.Instance.GetPower(Defines.EQUIP_KIND.ARMOR));
		
        // ClosedPopup has an empty body, so these broadcasts have no effect in this class.
        EventManager.AddListener<APopup>(GameBase.EVENT.POPUP_CLOSED, ClosedPopup);
    }

    void ClosedPopup(APopup popup)
    {
    }
	
	public override void Update() 
	{
        // Both checks return before base.Update. Until the first touch and after the round ends,
        // the GameBase fever countdown, play time and Escape handling are also skipped.
        if (!isPlaying)
        {
            return;
        }

        if (!isStart)
        {
            return;
        }
		
		base.Update();

        if (boss_base != null)
        {
            // With a reset value of 1.0, the boss attacks each time the summed timeScale reaches
            // 1. For example, a timeScale of 0.02 per frame gives one attack every 50 frames.
            boss_attack_time -= Defines.timeScale;
            if (boss_attack_time <= 0)
            {
                boss_attack_time = 1.0f;
                bossWeaponUI.AddDamage(boss_base.Attack);
            }
        }
    }

    /// <summary>
    /// Called by the weapon bar when its HP reaches zero, so the player loses.
    /// </summary>
    void DieWeapon()
    {
        isPlaying = false;
		battle_result = BATTLE_RESULT.LOSE;
		GameOver();
    }

    /// <summary>
    /// Called by the boss bar when its HP reaches zero, so the player wins.
    /// </summary>
    void DieBoss()
    {
        isPlaying = false;
        battle_result = BATTLE_RESULT.WIN;
		GameOver();
    }

    protected override void TouchAction(GameController.CONTROL control)
    {
        base.TouchAction(control);
    }

    protected override void ResultItem(ItemSeed.TYPE type)
    {
        if (!isPlaying)
        {
            return;
        }

        // base.ResultItem plays the sound and updates the combo first; this switch then adds the
        // boss-specific damage or healing.
        base.ResultItem(type);

        switch (type)
        {
            case ItemSeed.TYPE.NORMAL:
            case ItemSeed.TYPE.GEM:
                {
                    // Damage is the player's power plus power_beyond. For example, power 40 and
                    // power_beyond 10 deal 50 and count one hit.
                    bossUI.AddDamage(UserData.Instance.power + power_beyond);
                    bossUI.AddHitCount(1);
					bossUI.TimerColorEffect();
                }
                break;
            case ItemSeed.TYPE.CRITICAL:
                {
                    // A critical doubles the damage: (40 + 10) * 2 = 100. It counts two hits,
                    // which cost two durability and move toward the BossUI level thresholds.
                    int power = (UserData.Instance.power + power_beyond) * 2;
                    bossUI.AddDamage(power);
                    bossUI.AddHitCount(2);
					bossUI.TimerColorEffect();
                }
                break;
            // SLEEP needs nothing extra here, because the base class already broke the combo and
            // started the sleep timer.
            case ItemSeed.TYPE.SLEEP:
                break;
            case ItemSeed.TYPE.POSION:
                {
                    // POSION heals the weapon bar by the boots stat and broadcasts the same amount
                    // for the heal display.
                    EventManager.Broadcast(HealUI.EVENT.MAKE_HEAL, UserData.Instance.boots);
                    bossWeaponUI.AddHP(UserData.Instance.boots);
                }
                break;
        }
    }

    /// <summary>
    /// Replaces the empty GameBase version. isPlaying is static, so clearing it also makes
    /// BossWeaponUI ignore any further damage or healing.
    /// </summary>
    protected override void GameOver()
    {
        isPlaying = false;
        Defines.StopMusic();
        SaveGame();
    }

    protected override void QuickQuit()
    {
        battle_result = BATTLE_RESULT.LOSE;
        GameOver();
    }

    void SaveGame()
    {
        // In this scene, bestscore is compared against the total boss damage held in bossUI.score.
        if (bossUI.score > UserData.Instance.bestscore)
        {
            UserData.Instance.bestscore = bossUI.score;
        }
        //총 공격회수
        UserData.Instance.totalAttack += bossUI.hitCount;
        //단검 내구도 감소
        UserData.Instance.durability -= bossUI.hitCount;
        // Each hit costs one durability. Reaching zero clamps durability at 0 and starts a 120
        // repair timer, unless one is already running.
        if (UserData.Instance.durability <= 0)
        {
            UserData.Instance.durability = 0;

            if (UserData.Instance.repairTime <= 0)
            {
                UserData.Instance.repairTime = 120.0f;
            }
        }
        //최고 콤보 갱신
        if (comboUI.comboTop > UserData.Instance.bestcombo)
        {
            UserData.Instance.bestcombo = comboUI.comboTop;
        }

        if (battle_result == BATTLE_RESULT.WIN)
        {
            // Coins are capped at 9,000,000,000,000,000,000, just under long.MaxValue. The second
            // check clamps any reward that pushed the total past the cap.
            if (UserData.Instance.coin < 9000000000000000000L)
            {
                UserData.Instance.coin += boss_base.Reward;
            }
			
			if(UserData.Instance.coin > 9000000000000000000L)
			{
				UserData.Instance.coin = 9000000000000000000L;
			}
            
            // Stage advances through the last row of the Boss table, so beating the last boss
            // moves past it to the ending.
            if (UserData.Instance.boss_stage <= CSVData.GetListCount(CSVData.KEY.Boss))
            {
                UserData.Instance.boss_stage++;
            }
        }

        // Progress is saved before any achievement is broadcast and before the result popup opens.
        UserData.Instance.Save(true);

        // Each threshold is checked on its own, so a top combo of 250 broadcasts both COMBO_100
        // and COMBO_200.
        if (comboUI.comboTop >= 100)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_100);
        }
        if (comboUI.comboTop >= 200)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_200);
        }
        if (comboUI.comboTop >= 300)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_300);
        }
        if (comboUI.comboTop >= 400)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_400);
        }
        if (comboUI.comboTop >= 500)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.COMBO_500);
        }

        // The score works the same way: a score of 12000 broadcasts POWER_1000, POWER_5000 and
        // POWER_10000.
        if (bossUI.score >= 1000)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_1000);
        }
        if (bossUI.score >= 5000)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_5000);
        }
        if (bossUI.score >= 10000)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_10000);
        }
        if (bossUI.score >= 50000)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_50000);
        }
        if (bossUI.score >= 100000)
        {
            EventManager.Broadcast(KiwiCommon.EVENT.UpdateAchievements, KiwiCommon.ACHIEVEMENT_KIND.POWER_100000);
        }

        StartCoroutine(IE_Result());
    }

    IEnumerator IE_Result()
    {
        // Waits one second after saving before playing the result sound and opening the popup.
        yield return new WaitForSeconds(1.0f);
        if (battle_result == BATTLE_RESULT.WIN)
        {
            Defines.PlaySFX("BossClear");
            OpenPopup(POPUP_LIST.BOSS_WIN);
            popupBossWin.SetData(boss_base.ID, boss_base.Reward);
        }
        else
        {
            Defines.PlaySFX("BossFail");
            OpenPopup(POPUP_LIST.BOSS_LOSE);
            // The lose popup receives the boss's remaining HP and maximum from bossUI, not values
            // from the weapon bar.
            popupBossLose.SetData(boss_base.ID, bossUI.hp, bossUI.hpMax);
        }
    }

    /// <summary>
    /// Opening any popup plays a click, sets Defines.backspacePopup and lowers the music to 0.7.
    /// CloseLastPopup in GameBase restores 1.0 once the list is empty.
    /// </summary>
    public override void OpenPopup(POPUP_LIST popup)
    {
        Defines.PlaySFX("Click");

        APopup obj = null;
        switch (popup)
        {
            // RESULT has no case here, so asking for it returns without doing anything.
            case POPUP_LIST.GUIDE: { obj = popupGuide; } break;
            case POPUP_LIST.PAUSE: { obj = popupPause; } break;
            case POPUP_LIST.BOSS_WIN: { obj = popupBossWin; } break;
            case POPUP_LIST.BOSS_LOSE: { obj = popupBossLose; } break;
        }

        if (obj == null)
        {
            return;
        }

        Defines.backspacePopup = true;
        obj.Open();

        UserData.Instance.SetVolumeMusic(0.7f);

        // A non-overlapping popup calls Close on every open popup that is neither overlapping nor
        // locked, and those entries stay in OpenPopupList. The new popup is appended last, so
        // Escape closes it first.
        if (!obj.isOverlap)
        {
            List<APopup> list = OpenPopupList.FindAll(delegate (APopup other)
            {
                return !other.isOverlap && !other.isLock;
            });
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Close();
                }
            }
        }

        OpenPopupList.Add(obj);
    }
}
