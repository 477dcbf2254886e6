/*
 * Holds the round's heads-up state: score, hit count, level, hits per second and a timer from 0 to
 * 1 shown on a slider. While play is on and the timer is enabled, Update drains time at a rate set
 * by level and records recent hits as speed and best dps. AddScore raises level from hitCount, and
 * SetTimer clamps the value and calls TimeOut whenever it lands on zero. AddHitCount timestamps
 * each call so GetTimeSecondCount can count the hits from the last second.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameTopUI : MonoBehaviour
{
	public System.Action TimeOut;
	public NumberLongUI scoreN;
	public TweenColor tweenColor;
	public UISlider slider_timer;

	public int level
	{
		get;
		set;
	}
	public int hitCount
	{
		get;
		set;
	}
	public int speed
	{
		get;
		set;
	}
	public ObscuredLong score
	{
		get;
		set;
	}

	public float time
	{
		get;
		set;
	}

	public bool isTimer
	{
		get;
		set;
	}

	void Start()
	{
		scoreN.gameObject.SetActive(false);
		// The timer stays off until GameManager enables it on the first touch.
		isTimer = false;

		SetScore(0);
		SetSpeed(0);
		SetHitCount(0);
		SetTimer(1);
		level = 1;
	}

	void Update()
	{
		if(GameBase.isPlaying == false)
			return;

		if(isTimer == false)
			return;

		// Each frame removes GetTimerSpeed, which scales with Defines.timeScale at levels 1 to 10,
		// so the drain stops while paused at 0.
		AddTime(-GetTimerSpeed());

		//DPS
		int countSpeed = GetTimeSecondCount() * UserData.Instance.power;
		// Speed is recent hits times power; for example, 4 hits in the last second with power 10
		// gives 40.
		SetSpeed(countSpeed);

		//최고DPS
		int nCount = GetTimeSecondCount();
		// bestdps keeps the highest raw hit count within one second, without multiplying by power.
		if(UserData.Instance.bestdps < nCount)
		{
			UserData.Instance.bestdps = GetTimeSecondCount();
		}
	}
	
	public float GetTimerSpeed()
	{
		// Levels 1 to 10 step from 0.3 to 0.75 in 0.05 increments. Any other level returns a flat
		// 0.7 that does not scale with timeScale.
		switch(level)
		{
		case 1:
			return Defines.timeScale * 0.3f;
		case 2:
			return Defines.timeScale * 0.35f;
		case 3:
			return Defines.timeScale * 0.4f;
		case 4:
			return Defines.timeScale * 0.45f;
		case 5:
			return Defines.timeScale * 0.5f;	
		case 6:
			return Defines.timeScale * 0.55f;
		case 7:
			return Defines.timeScale * 0.6f;
		case 8:
			return Defines.timeScale * 0.65f;
		case 9:
			return Defines.timeScale * 0.7f;
		case 10:
			return Defines.timeScale * 0.75f;	
		}
		return 0.7f;
	}

	public void AddScore(int power)
	{
		scoreN.gameObject.SetActive(true);
		SetScore(score + power);
		scoreN.transform.DOComplete();
		scoreN.transform.DOPunchScale(VectorUtil.scale2D(1f), 0.2f, 1, 1f);

		// Level follows the highest threshold hitCount has reached, so a critical's +2 that steps
		// over one, e.g. 49 to 51, still counts.
		if(hitCount >= 50)
		{
			level = 2;
		}
		if(hitCount >= 100)
		{
			level = 3;
		}
		if(hitCount >= 200)
		{
			level = 4;
		}
		if(hitCount >= 300)
		{
			level = 5;
		}
		if(hitCount >= 400)
		{
			level = 6;
		}
		if(hitCount >= 500)
		{
			level = 7;
		}
		if(hitCount >= 600)
		{
			level = 8;
		}
		if(hitCount >= 700)
		{
			level = 9;
		}
		if(hitCount >= 1000)
		{
			level = 10;
		}
	}

	public void SetScore(long value)
	{
		score = value;
		scoreN.value = value;
	}

	void SetTimer(float value)
	{
		// The value is clamped to 0..1, so extra time beyond a full bar is lost.
		if(value > 1)
		{
			value = 1;
		}
		else
		if(value < 0)
		{
			value = 0;
		}
		slider_timer.value = value;
		time = value;
		
		// While the timer runs, TimeOut fires on every call that lands on zero; GameManager's
		// GameOver clears isPlaying, which stops Update from draining further.
		if(time <= 0 && TimeOut != null)
		{
			TimeOut();
		}
	}

	public void AddTime(float value)
	{
		SetTimer(time + value);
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

	private List<float> timeHistory = new List<float>();
	int GetTimeSecondCount()
	{
		int count = 0;
		List<float> removeHisrory = new List<float>();
		// Entries older than one second are collected first and removed after the loop, so the
		// list is not changed while it is being walked.
		for(int i = 0; i < timeHistory.Count; i++)
		{
			if(Time.time - timeHistory[i] < 1)
			{
				count++;
			}
			else
			{
				removeHisrory.Add(timeHistory[i]);
			}
		}
		for(int i = 0; i < removeHisrory.Count; i++)
		{
			timeHistory.Remove(removeHisrory[i]);
		}
		return count;
	}
}
