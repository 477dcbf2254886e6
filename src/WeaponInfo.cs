/*
 * Shows the equipped weapon, the best score and a durability bar. Start loads the weapon, plays
 * the best-score effect if the best changed since it was last shown, and places the bar at the old
 * durability. Each frame the bar then moves toward the current durability, and the percentage
 * label is refreshed. durabilityOld and bestscoreOld in UserData remember what was last displayed.
 */
using UnityEngine;
using DG.Tweening;

public class WeaponInfo : MonoBehaviour
{
    public UILabel lb_power;

    public UILabel lb_durability;
    public UISlider slider_durability;
    public NumberUI scoreN;
    public UITexture tex_weapon;

    public enum EVENT
    {
        UPDATE_WEAPON,
    }
    private void LoadWeapon()
    {
        UserData.Instance.LoadEquipment(Defines.EQUIP_KIND.WEAPON, tex_weapon, lb_power);
    }
    void Start()
    {
        EventManager.AddListener(EVENT.UPDATE_WEAPON, LoadWeapon);
        LoadWeapon();

        UpdateBestScore();

        // At full durability the old value is raised to max, so the bar starts full with no
        // animation.
        if (UserData.Instance.durability == UserData.Instance.GetDurabilityMax())
        {
            UserData.Instance.durabilityOld = UserData.Instance.GetDurabilityMax();
        }

        float rate = (float)UserData.Instance.durabilityOld / (float)UserData.Instance.GetDurabilityMax();
        slider_durability.value = rate;
    }

    private void UpdateBestScore()
    {
        scoreN.holdvalue = UserData.Instance.bestscoreOld;
        scoreN.value = UserData.Instance.bestscore;

        // Runs only when the best changed since it was last shown; bestscoreOld is updated below,
        // so the effect plays once per new best.
        if (UserData.Instance.bestscoreOld != UserData.Instance.bestscore)
        {
            Defines.PlaySFX("BestScore");
            scoreN.transform.DOPunchScale(VectorUtil.scale2D(1.01f), 0.5f, 1, 0.1f);
            // The review prompt is offered once, at the first best score of 1000 or more; isReview
            // is set before the player answers.
            if (UserData.Instance.bestscore >= 1000 && UserData.Instance.isReview == false)
            {
                UserData.Instance.isReview = true;
                NoticeInfo popup = Defines.Popup(NoticePopup.TYPE.YesOrNo, Defines.CSVFormat(Defines.CSV.Game_ReviewPopup));
                popup.YesFunction = GoReview;
            }
        }
        UserData.Instance.bestscoreOld = UserData.Instance.bestscore;
    }

    private void GoReview()
    {
        // UserData is saved before the store page opens.
        UserData.Instance.Save(true);
        Application.OpenURL(Defines.storeURL);
    }

    private void UpdateDurability()
    {

        int max = UserData.Instance.GetDurabilityMax();

        // Durability is clamped to 0..max, and the label shows the truncated percent: 37 of 120 is
        // 0.308, shown as 30%.
        if (UserData.Instance.durability > max)
        {
            UserData.Instance.durability = max;
        }
        if (UserData.Instance.durability < 0)
        {
            UserData.Instance.durability = 0;
        }

        float rate = (float)UserData.Instance.durability / (float)max;
        int per = (int)(rate * 100f);
        lb_durability.text = string.Format("{0}%", per);

    }

    private void UpdateSlider()
    {
        float rate = UserData.Instance.durability / (float)UserData.Instance.GetDurabilityMax();

        // When nothing changed, the bar snaps to the current ratio every frame.
        if (UserData.Instance.durability == UserData.Instance.durabilityOld)
        {
            slider_durability.value = rate;
            return;
        }

        float rateOld = (float)UserData.Instance.durabilityOld / (float)UserData.Instance.GetDurabilityMax();

        // Direction comes from the current and old ratios, not from the bar's position; the bar
        // steps by timeScale * 0.5 per frame, for example from 0.5 toward 0.8, and snaps to the
        // target once it passes it.
        if (rate > rateOld)
        {
            slider_durability.value += (Defines.timeScale * 0.5f);
            if (slider_durability.value >= rate)
            {
                slider_durability.value = rate;
                // Once the target is reached, durabilityOld catches up, which ends the animation.
                UserData.Instance.durabilityOld = UserData.Instance.durability;
            }
        }
        else
        {
            slider_durability.value -= (Defines.timeScale * 0.5f);
            if (slider_durability.value <= rate)
            {
                slider_durability.value = rate;
                UserData.Instance.durabilityOld = UserData.Instance.durability;
            }
        }
    }

    void Update()
    {
        // The slider moves before durability is clamped within the same frame.
        UpdateSlider();
        UpdateDurability();
    }
}
