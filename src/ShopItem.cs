/*
 * Fills one shop entry's labels with a multiplier and a duration in whole minutes.
 */
using UnityEngine;
using DG.Tweening;

public class ShopItem : MonoBehaviour
{
	public int itemNo;

	public UILabel lb_rate;
	public UILabel lb_time;
	public GameObject btn_buy;
	public GameObject btn_wait;

	public void SetItem(int rate, int time)
	{
		if (lb_rate != null)
		{
			lb_rate.text = string.Format("x{0}", rate);
		}

		if (lb_time != null)
		{
            // Integer division: time 150 shows 2, and anything under 60 shows 0.
            lb_time.text = string.Format("({0}{1})", time/60, Defines.GetLocalization(Defines.CSV.Game_Shop_Min));
        }
	}

}
