/*
 * Keeps two parallel columns of pooled items, left and right, refilled to ten each and laid out
 * with the front pair enlarged at the bottom. A left or right button press takes the front pair,
 * flies the chosen item toward the player and drops the other off screen, then reports the chosen
 * type through ResultAction and refills the columns. Seeds pair one normal-or-critical item with
 * one sleep or poison item on a random side, except in fever, when both are gems and existing
 * items also become gems. Chosen normal, critical or gem items fire a projectile effect or an
 * immediate hit on the target.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameItemManagerBase : MonoBehaviour
{
	/// <summary>
	/// Receives the type of each chosen item before any shot plays; it is called only when
	/// something is subscribed.
	/// </summary>
	public System.Action<ItemSeed.TYPE> ResultAction;

	public GameObject player;
	public GameObject target;

	public PoolManager pool;
	/// <summary>
	/// list1 is the left column and list2 the right one. They stay the same length because MakeItem
	/// adds in pairs and SelectItem removes in pairs, and RePosition indexes both lists with one
	/// loop.
	/// </summary>
	protected List<GameItem> list1 = new List<GameItem>();
	protected List<GameItem> list2 = new List<GameItem>();
	/// <summary>
	/// Makes GetSeed produce gem pairs; StopFever clears it but leaves items already turned into
	/// gems unchanged.
	/// </summary>
	protected bool isFever;

	protected int level = 1;

	void Start()
	{
		MakeItem();
	}

	public virtual void StartFever()
	{
		isFever = true;
		for(int i = 0; i < list1.Count; i++)
		{
			list1[i].SetType(ItemSeed.TYPE.GEM);
		}
		for(int i = 0; i < list2.Count; i++)
		{
			list2[i].SetType(ItemSeed.TYPE.GEM);
		}
	}
	public void StopFever()
	{
		isFever = false;
	}

	public void LeftButton()
	{
		if(GameBase.isPlaying == false)
			return;

		SelectItem(1);
	}
	public void RightButton()
	{
		if(GameBase.isPlaying == false)
			return;

		SelectItem(2);
	}

	public void MakeItem()
	{
		// Slots are filled only up to index 9, so after one removal exactly one new pair is added
		// at the back. New items start at y 1200 and RePosition then tweens them down.
		int ItemMax = 10;

		for(int i = 0; i < ItemMax; i++)
		{
			if(list1.Count <= i)
			{
				ItemSeed seed = GetSeed();
				GameObject go1 = pool.GetObject();
				GameItem item1 = go1.GetComponent<GameItem>();
				item1.SetType(seed.type1);
				// OnRemove hands the object back to the pool when the item reports it is finished.
				item1.Finish = OnRemove;
				item1.transform.localPosition = new Vector3(-180, 1200, 0);
				list1.Add(item1);

				GameObject go2 = pool.GetObject();
				GameItem item2 = go2.GetComponent<GameItem>();
				item2.transform.localPosition = new Vector3(180, 1200, 0);
				item2.SetType(seed.type2);
				item2.Finish = OnRemove;
				list2.Add(item2);
			}
		}
		RePosition();
	}

	void OnRemove(GameItem item)
	{
		pool.DeActive(item.gameObject);
	}

	public void RePosition()
	{
		for(int i = 0; i < list1.Count; i++)
		{
			GameItem item1 = list1[i].GetComponent<GameItem>();
			// Depth 10 - i draws nearer items on top; for example index 0 gets 10 and index 9 gets
			// 1.
			item1.SetDepth(10 - i);

			if(i == 0)
			{
				// The front item sits 50 units nearer the centre (x -130 instead of -180) and
				// grows to 1.5 scale; the others sit at y 100 * i, so index 3 is at y 300.
				Move(item1, new Vector3(-130, 100 * i, 0));
				list1[i].transform.DOScale(VectorUtil.scale2D(1.5f), 0.2f);
			}
			else
			{
				Move(item1, new Vector3(-180, 100 * i, 0));
				list1[i].transform.localScale = VectorUtil.scale2D(1f);
			}
	
			GameItem item2 = list2[i].GetComponent<GameItem>();
			item2.SetDepth(10 - i);

			if(i == 0)
			{
				Move(item2, new Vector3(130, 100 * i, 0));
				list2[i].transform.DOScale(VectorUtil.scale2D(1.5f), 0.2f);
			}
			else
			{
				Move(item2, new Vector3(180, 100 * i, 0));
				list2[i].transform.localScale = VectorUtil.scale2D(1f);
			}
		}
	}	

	void SelectItem(int select)
	{
		// With empty columns there is no front pair, so a press does nothing.
		if(list1.Count <= 0)
			return;

		GameItem item1 = list1[0];
		// Depth 11 keeps the leaving pair drawn above all ten remaining items while they animate
		// away.
		item1.SetDepth(11);
		GameItem item2 = list2[0];
		item2.SetDepth(11);

		// The pair is removed before MakeItem runs, so the refill adds exactly one pair and shifts
		// the rest forward.
		list1.RemoveAt(0);
		list2.RemoveAt(0);

		if(select == 1)
		{
			MoveSuccess(item1);
			MoveTrash(item2);		
			CheckSuccess(item1);
		}
		else
		{
			MoveSuccess(item2);
			MoveTrash(item1);
			CheckSuccess(item2);
		}

		MakeItem();
	}

	void Move(GameItem item, Vector3 pos)
	{
		float moveTime = 0.1f;
		// DOComplete jumps any running tween to its end, so the new move starts from a settled
		// position instead of competing with the old tween.
		item.transform.DOComplete();
		item.transform.DOLocalMove(pos, moveTime);
	}

	void MoveSuccess(GameItem item)
	{
		float moveTime = 0.2f;
		item.transform.DOComplete();
		// These three types shrink to nothing as they fly; the others fly at full size. Either way
		// the item removes itself when the move completes.
		if(item.type == ItemSeed.TYPE.NORMAL || item.type == ItemSeed.TYPE.CRITICAL || item.type == ItemSeed.TYPE.GEM)
		{
			item.transform.DOScale(new Vector3(0, 0, 0), moveTime);
			item.transform.DOLocalMove(player.transform.localPosition, moveTime, true).OnComplete(item.OnRemove);
		}
		else
		{
			item.transform.DOLocalMove(player.transform.localPosition, moveTime, true).OnComplete(item.OnRemove);
		}
	}

	void MoveTrash(GameItem item)
	{
		item.transform.DOComplete();
		// The unchosen item falls to y -800 over 0.3 s and then removes itself.
		item.transform.DOLocalMoveY(-800, 0.3f, true).OnComplete(item.OnRemove);
	}

	protected void OnShooting()
	{
		// With effects on, the hit waits until the projectile reaches the target after 0.2 s; with
		// effects off, it lands at once.
		if(UserData.Instance.isEffect == true)
		{
			EffectObject effect = EffectManager.Instance.Play(EffectManager.NAME.ArcaneProjectileSmall, player.transform.position, target, RenderQueueModifier.renderType.front, false);
			effect.liveTime = 0.2f;
			effect.transform.DOMove(target.transform.position, 0.2f).OnComplete(OnHit);
		}
		else
		{
			OnHit();
		}
	}

	protected void OnHit()
	{
		// GemEffect listens for this event and spawns a gem; the target is then shaken by a short
		// rotation punch.
		EventManager.Broadcast(GemEffect.EVENT.PLAY);
		target.transform.DOComplete();
		target.transform.DOPunchRotation(new Vector3(0,0,10f), 0.3f, 20, 1);
	}

	public virtual void CheckSuccess(GameItem item)
	{
		if(ResultAction != null)
			ResultAction(item.type);

		switch(item.type)
		{
			case ItemSeed.TYPE.NORMAL:
			case ItemSeed.TYPE.GEM:
			case ItemSeed.TYPE.CRITICAL:
				OnShooting();
				break;
			case ItemSeed.TYPE.SLEEP:
				break;
			case ItemSeed.TYPE.POISON:
				break;
			case ItemSeed.TYPE.POSION:
				break;
		}
	}


	protected virtual ItemSeed GetSeed()
	{
		// Random.Range with ints excludes the upper bound, so randomValue is 0 to 49 and the bad
		// item is poison in about 1 of 50 non-fever seeds and sleep otherwise.
		int randomValue = Random.Range(0, 50);
		ItemSeed seed = new ItemSeed();

		if(isFever == true)
		{
			seed.type1 = ItemSeed.TYPE.GEM;
			seed.type2 = ItemSeed.TYPE.GEM;
		}
		else
		if(Random.Range(0, 2) == 0)
		{
			// The coin flip on the line above decides which side gets the good item; here the left
			// side does.
			seed.type1 = NormalOrCritical();
			if(randomValue == 0)
			{
				seed.type2 = ItemSeed.TYPE.POISON;
			}
			else
			{
				seed.type2 = ItemSeed.TYPE.SLEEP;
			}
		}
		else
		{
			seed.type2 = NormalOrCritical();
			if(randomValue == 0)
			{
				seed.type1 = ItemSeed.TYPE.POISON;
			}
			else
			{
				seed.type1 = ItemSeed.TYPE.SLEEP;
			}
		}
		return seed;
	}

	protected ItemSeed.TYPE NormalOrCritical()
	{
		// The helmet value acts as a percent chance of critical; for example, 25 makes 25 of the
		// 100 possible rolls critical. A value of 100 or more makes every roll critical, and a
		// value of 0 or less makes none critical.
		int criticalratio = UserData.Instance.helmet;
		
		if(Random.Range(0, 100) < criticalratio)
		{
			return ItemSeed.TYPE.CRITICAL;
		}
		return ItemSeed.TYPE.NORMAL;
	}
}
