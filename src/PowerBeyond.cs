/*
 * Shows UserData.power_beyond on a label and shows its icon only while the value is above 0. It
 * redraws on start and on each UPDATE_POWER_BEYOND broadcast.
 */
using UnityEngine;

public class PowerBeyond : MonoBehaviour 
{
	public enum EVENT
	{
		UPDATE_POWER_BEYOND,
	}

	public GameObject goIcon;
	public UILabel lb_power_beyond;

	// Use this for initialization
	void Start ()
	{
		EventManager.AddListener(EVENT.UPDATE_POWER_BEYOND, UpdateIcon);
		UpdateIcon();
	}

	void UpdateIcon()
	{
		if(lb_power_beyond!= null)
		{
			goIcon.SetActive((UserData.Instance.power_beyond > 0));
			lb_power_beyond.text = UserData.Instance.power_beyond.ToString();
		}
	}
}
