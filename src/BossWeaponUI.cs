/*
 * Player weapon health bar, which the boss damages and POSION items heal. AddDamage and AddHP
 * store the previous HP and reset slide_progress, and Update then animates the slider from the old
 * value to the new one. Both are ignored once GameBase.isPlaying is false.
 */
using UnityEngine;

public class BossWeaponUI : MonoBehaviour
{
    public System.Action DieAction;
	public TweenColor tweenColor;
    public UISlider slider_hp;
    public UILabel lb_hp;

    int hp = 0;
    int hpMax = 0;
    int hpOld = 0;

    public void Init()
    {
    }

    public void SetHP(int value)
    {
        hp = value;
        if (hp < 0)
        {
            hp = 0;
        }
        else if (hp > hpMax)
        {
            hp = hpMax;
        }

        float progress = (float)hp / (float)hpMax;

        // The slider is set directly only when no slide is running, as during SetHPMax; otherwise
        // Update draws it.
        if (slide_progress == 1.0f)
        {
            slider_hp.value = progress;
        }
        lb_hp.text = string.Format("{0} / {1}", hp, hpMax);
        if(hp <= 0)
        {
            if(DieAction != null)
            {
                DieAction();
            }
        }
    }

    float slide_progress = 1.0f;

    void Update()
    {
        if(slide_progress >= 1.0f)
        {
            return;
        }

        // Progress grows by twice Defines.timeScale per frame, so a slide ends when the
        // accumulated timeScale reaches 0.5.
        slide_progress += Defines.timeScale * 2.0f;
        
        if (slide_progress >= 1.0f)
        {
            slide_progress = 1.0f;
        }

        float progressOld = (float)hpOld / (float)hpMax;
        float progress = (float)hp / (float)hpMax;
        slider_hp.value = Mathf.Lerp(progressOld, progress, slide_progress);
    }

    public void SetHPMax(int value)
    {
        hpMax = value;
        SetHP(hpMax);
    }

    public void AddDamage(int power)
    {
        if (!GameBase.isPlaying)
        {
            return;
        }

        hpOld = hp;
        slide_progress = 0;
        SetHP(hp - power);
		TimerColorEffect();
    }

    public void AddHP(int power)
    {
        if (!GameBase.isPlaying)
        {
            return;
        }

        hpOld = hp;
        slide_progress = 0;
        SetHP(hp + power);
		TimerColorEffect();
    }
	
	public void TimerColorEffect()
	{       
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();       
	}
}
