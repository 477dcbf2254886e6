/*
 * Draws one necklace slot from a NeckData; for example, ID 7 gives sprite nl_007, which stays grey
 * and still until bought.
 */
using UnityEngine;

public class NeckItem : MonoBehaviour 
{
	public UISprite icon_neck;
	public GameObject effect;
	public Animation anim_fly;
	public NeckData data;   

	public void SetItem(NeckData data)
	{
		this.data = data;
		icon_neck.spriteName = string.Format("nl_{0:D3}",data.ID);
		icon_neck.GrayScale(!data.isBuy);
		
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
