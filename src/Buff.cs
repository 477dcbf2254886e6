/*
 * Each frame copies the reward buff in UserData onto an icon, a rate label and a countdown label.
 * While reward_time is above 0 they are lit; otherwise they are dimmed and the buff is reset.
 */
using UnityEngine;

public class Buff : MonoBehaviour 
{
	public UILabel lb_rate;
	public UILabel lb_time;
	public UISprite icon;
	public TweenScale tween;

	// Use this for initialization
	void Start ()
	{
		
	}

	void Update()
	{
		if(UserData.Instance.reward_time > 0f)
		{
			OnBuff();
		}
		else
		{
			OffBuff();
		}

		if(lb_rate != null)
		{
			lb_rate.text = string.Format("x{0}", UserData.Instance.reward_rate);
		}

		System.TimeSpan time = Defines.GetRemainTime(UserData.Instance.reward_time);
		if(lb_time != null)
		{
			lb_time.text = string.Format(Defines.TimeFormat[0],time.Minutes,time.Seconds);
		}
	}

	void OnBuff()
	{
		if(icon != null)
		{
			icon.alpha = 1f;
		}

		if(tween != null && !tween.enabled)
		{
			tween.enabled = true;
		}

		if(lb_time != null)
		{
			lb_time.enabled = true;
		}
	}

	void OffBuff()
	{
		if(lb_time != null)
		{
			lb_time.enabled = false;
		}

		if(icon != null)
		{			
			icon.alpha = 0.7f;
		}

		// Runs on every frame the buff is off, so any time at or below 0 is held at 0 and the rate
		// is held at x1.
		UserData.Instance.reward_time = 0f;
		UserData.Instance.reward_rate = 1;
		
		if(tween != null && tween.enabled)
		{
			tween.enabled = false;
		}
	}
}
