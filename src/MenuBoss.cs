/*
 * Shows the current boss stage with its image and stats, or an ending view once boss_stage passes
 * the number of boss rows. When boss_stage differs from boss_stage_old, Open shows the old boss,
 * pushes the locked blank popup, hides the UI and plays the new-boss animation. The animation's
 * ChangeBoss event swaps in the new stage. Its ShowUI event records that stage as seen, saves,
 * closes the blank popup and shows the buttons again.
 */
using UnityEngine;

public class MenuBoss : MonoBehaviour {

    public GameObject btn_main;
    public GameObject btn_battle;
    public GameObject btn_equipment;

    public UILabel      lb_stage;
    public UITexture    tex_boss;
    public UILabel      lb_boss_hp;
    public UILabel      lb_boss_power;
    public UILabel      lb_boss_reward;

    public Animation    anim_new_boss;
    public AnimationEventListener animEvent;

    public GameObject   bossUI;

    public GameObject   goBoss;
    public GameObject   goEnding;

    private BossBase    boss_base;
    /// <summary>
    /// Last stage drawn, starting at 0; UpdateBoss skips reloading when asked for this same stage.
    /// </summary>
    private int         stage;

    void Start()
    {
        UIEventListener.Get(btn_main).onClick = ClickMain;
        UIEventListener.Get(btn_battle).onClick = ClickBattle;
        UIEventListener.Get(btn_equipment).onClick = ClickEquipment;

        animEvent.CallString = OnAnimEvent;
    }

    void OnAnimEvent(string result)
    {
        switch (result)
        {
            case "ChangeBoss":
                UpdateBoss(UserData.Instance.boss_stage);
                break;

            case "ShowUI":
                UserData.Instance.boss_stage_old = UserData.Instance.boss_stage;
                UserData.Instance.Save(true);

                bossUI.SetActive(true);
                EventManager.Broadcast(PopupBlank.EVENT.CLOSE);
                SetVisibleButton(true);
                break;
        }
    }

	public void Open()
	{
		UserData.Instance.lastMenu = LobbyManager.MENU_LIST.BOSS;

        // With 10 boss rows, stage 10 still shows a boss and stage 11 shows the ending.
        if (UserData.Instance.boss_stage > CSVData.GetListCount(CSVData.KEY.Boss))
        {
            goEnding.SetActive(true);
            goBoss.SetActive(false);
            lb_stage.text = "END";
            return;
        }

        goEnding.SetActive(false);
        goBoss.SetActive(true);

        if (UserData.Instance.boss_stage_old != UserData.Instance.boss_stage)
        {
            UpdateBoss(UserData.Instance.boss_stage_old);
            // The blank popup locks itself, so Escape cannot close it during the animation; only
            // the CLOSE broadcast from ShowUI unlocks it.
            EventManager.Broadcast<LobbyManager.POPUP_LIST>(LobbyManager.EVENT.POPUP_OPEN, LobbyManager.POPUP_LIST.BLANK);
            bossUI.SetActive(false);
            SetVisibleButton(false);
            anim_new_boss.Play();
            Defines.PlaySFX("BossChange");
        }
        else
        {
            UpdateBoss(UserData.Instance.boss_stage);
        }
	}

    void SetVisibleButton(bool isVisible)
    {
        btn_battle.SetActive(isVisible);
        btn_equipment.SetActive(isVisible);
        btn_main.SetActive(isVisible);
    }

    void UpdateBoss(int stage)
    {
        if (this.stage != stage)
        {
            lb_stage.text = stage.ToString();
            this.stage = stage;

            // The stage is padded to three digits: stage 7 loads Image/Boss/enemy_007.
            tex_boss.mainTexture = Resources.Load<Texture2D>(string.Format("Image/Boss/enemy_{0:D3}", this.stage));
            tex_boss.MakePixelPerfect();

            boss_base = CSVData.GetBossData(this.stage);

            lb_boss_hp.text = Defines.ReplacePrice(boss_base.HP);
            lb_boss_power.text = Defines.ReplacePrice(boss_base.Attack);
            lb_boss_reward.text = Defines.ReplacePrice(boss_base.Reward);
        }
    }

    void ClickMain(GameObject go)
    {
        Defines.PlaySFX("Click");
        EventManager.Broadcast<LobbyManager.MENU_LIST>(LobbyManager.EVENT.MENU_OPEN, LobbyManager.MENU_LIST.LOBBY);
    }

    void ClickBattle(GameObject go)
    {
        KiwiManager.Instance.Go(KiwiManager.SceneName.SceneBoss);
    }

    void ClickEquipment(GameObject go)
    {
        EventManager.Broadcast<LobbyManager.MENU_LIST>(LobbyManager.EVENT.MENU_OPEN, LobbyManager.MENU_LIST.EQUIPMENT);
    }
}
