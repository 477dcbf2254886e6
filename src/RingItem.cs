/*
 * Draws one ring slot from a RingData; for example, ID 3 gives sprite rg_003, which stays grey and
 * still until bought.
 */
using UnityEngine;

public class RingItem : MonoBehaviour 
{
	public UISprite icon_ring;
	public GameObject effect;
	public Animation anim_fly;
	public RingData data;

	public void SetItem(RingData data)
	{
		this.data = data;
		icon_ring.spriteName = string.Format("rg_{0:D3}",data.ID);
		icon_ring.GrayScale(!data.isBuy);

		effect.SetActive(data.isBuy);

		if(data.isBuy)
		{
			anim_fly.Play();
		}
		else
		{
			// Rewinding and sampling leaves the fly animation posed on its first frame rather than
			// frozen mid-flight.
			anim_fly.Stop();
			anim_fly.Rewind();
			anim_fly.Sample();
		}
	}
}
