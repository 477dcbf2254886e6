/*
 * Each time the PLAY event is broadcast, a pooled gem is spawned at the local origin and started,
 * and it is returned to the pool when it reports that it is finished.
 */
using UnityEngine;

public class GemEffect : MonoBehaviour
{
	public enum EVENT
	{
		PLAY,
	}

	public PoolManager pool;
	
	void Start()
	{
		EventManager.AddListener(GemEffect.EVENT.PLAY, MakeGem);
	}

	public void MakeGem()
	{
		GameObject go = pool.GetObject();
		go.transform.localPosition = Vector3.zero;
		GameGem item = go.AddMissingComponent<GameGem>();
		item.FinishAction = RemoveGem;
		item.Play();
	}

	void RemoveGem(GameGem gem)
	{
		pool.DeActive(gem.gameObject);
	}
}
