/*
 * On each MAKE_HEAL broadcast with an amount, a pooled object is set up as a HealItem showing that
 * amount, and it goes back to the pool when the item finishes.
 */
using UnityEngine;

public class HealUI : MonoBehaviour
{
	public enum EVENT
	{
		MAKE_HEAL,
	}

	public PoolManager pool;

	void Start()
	{
		EventManager.AddListener<int>(HealUI.EVENT.MAKE_HEAL, MakeHeal);
	}

	void MakeHeal(int heal)
	{
		GameObject go = pool.GetObject();
		HealItem item = go.AddMissingComponent<HealItem>();
		item.Finish = RemoveItem;
		item.SetHeal(heal);
	}

	void RemoveItem(HealItem item)
	{
		pool.DeActive(item.gameObject);
	}
}
