/*
 * Boss health bar and damage counter. BossManager calls Init and SetHPMax, then feeds each hit
 * through AddDamage and AddHitCount, and SetHP invokes DieAction when HP reaches zero. Hit
 * timestamps kept in timeHistory give a hits-per-second count that scales each hit into speed and
 * the saved best speed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BossUI : MonoBehaviour
{
    public System.Action DieAction;
    public UITexture tex_boss;
	public NumberLongUI scoreN;
    public TweenColor tweenColor;
    public UISlider slider_hp;
    public UILabel lb_hp;

	public int level { get; set; }
	public int hitCount { get; set; }
	public int speed { get; set; }
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong score { get; set; }
	public float time { get; set; }
    public int hp { get; set; }
    public int hpMax { get; set; }

    List<float> timeHistory = new List<float>();
    public void Init()
    {
		scoreN.gameObject.SetActive(false);
        SetScore(0);
        SetSpeed(0);
		SetHitCount(0);
		level = 1;
        // The boss image is loaded from Resources by stage number padded to three digits; for
        // example, stage 7 loads Image/Boss/enemy_007.
        tex_boss.mainTexture = Resources.Load<Texture2D>(string.Format("Image/Boss/enemy_{0:D3}", UserData.Instance.boss_stage));
        tex_boss.MakePixelPerfect();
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
        slider_hp.value = progress;
        lb_hp.text = string.Format("{0} / {1}", hp, hpMax);
		
		if(hp <= 0)
		{
			if(DieAction != null)
			{
				DieAction();
			}
		}
    }

    public void SetHPMax(int value)
    {
        hpMax = value;
        SetHP(hpMax);
    }

    public void AddDamage(int power)
    {
		scoreN.gameObject.SetActive(true);
        // score sums all damage dealt, including any damage beyond the remaining HP.
        SetScore(score + power);
        SetHP(hp - power);
		
		scoreN.transform.DOComplete();
		scoreN.transform.DOPunchScale(VectorUtil.scale2D(1.0f), 0.2f, 1, 1.0f);
		
		// The level changes only when hitCount exactly equals one of these values at the time of a
		// hit. BossManager calls this method before AddHitCount, so the current hit is not yet
		// counted.
		if(hitCount == 20)
		{
			level = 2;
		}
		else if(hitCount == 40)
		{
			level = 3;
		}
		else if(hitCount == 60)
		{
			level = 4;
		}
		else if(hitCount == 80)
		{
			level = 5;
		}

        // Speed is the number of hits in the last second times this hit's power; for example, 3
        // recent hits at power 50 give 150.
        int curSpeed = GetTimeSecondCount() * power;
        SetSpeed(curSpeed);

        if (UserData.Instance.bestspeed < curSpeed)
        {
            UserData.Instance.bestspeed = curSpeed;
        }
    }

    public void SetScore(long value)
    {
        score = value;
        scoreN.value = value;
    }

    public void TimerColorEffect() 
	{
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }

    void SetSpeed(int value)
    {
        speed = value;
    }

    void AddSpeed(int value)
    {
        speed += value;
        SetSpeed(speed);
    }

	public void SetHitCount(int value)
	{
		hitCount = value;
	}

	public void AddHitCount(int value)
	{
		hitCount += value;
		SetHitCount(hitCount);
        timeHistory.Add(Time.time);
	}
    
    /// <summary>
    /// Counts timestamps younger than one second and removes older ones, so the list holds only
    /// recent hits.
    /// </summary>
    int GetTimeSecondCount()
    {
        int count = 0;

        List<float> remove = new List<float>();

        for (int i = 0; i < timeHistory.Count; i++)
        {
            if (Time.time - timeHistory[i] < 1.0f)
            {
                count++;
            }
            else
            {
                remove.Add(timeHistory[i]);
            }
        }

        for(int i = 0; i < remove.Count; i++)
        {
            timeHistory.Remove(remove[i]);
        }

        return count;
    }
}
