/*
 * Shows a "+n" heal label and reports itself through Finish when its animation event fires, so the
 * owner can recycle it.
 */
using UnityEngine;

public class HealItem : MonoBehaviour
{
	public System.Action<HealItem> Finish;
	public UILabel lb_heal;
	public AnimationEventListener animEvent;

	void Start()
	{
		animEvent.CallString = AnimEvent;
	}

	public void SetHeal(int heal)
	{
		lb_heal.text = string.Format("+{0}", heal);
	}

	void AnimEvent(string result)
	{
		if(Finish != null)
		{
			Finish(this);
		}
	}
}
