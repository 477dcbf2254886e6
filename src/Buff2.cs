/*
 * Shows the ring power from UserData as a percentage and dims the icon to 0.7 alpha when it is 0.
 * It redraws on start and on each RATE_UPDATE broadcast.
 */
using UnityEngine;

public class Buff2 : MonoBehaviour 
{
	public enum EVENT
	{
		RATE_UPDATE,
	}

	public UILabel lb_rate;
	public UISprite icon;

	// Use this for initialization
	void Start ()
	{
		icon.alpha = 0.7f;
		UpdateBuff();
		EventManager.AddListener(EVENT.RATE_UPDATE, UpdateBuff);
	}

	void UpdateBuff()
	{
		int rate = UserData.Instance.GetRingPower();

		if(rate == 0)
		{
			icon.alpha = 0.7f;
		}
		else
		{
			icon.alpha = 1f;
		}

		if(lb_rate != null)
		{
			lb_rate.text = string.Format("{0}%", rate);
		}
	}
}
