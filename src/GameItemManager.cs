/*
 * Chooses the item pair for each new row, and switches both lanes to gems during fever.
 */
using UnityEngine;

public class GameItemManager : GameItemManagerBase
{
    public override void StartFever()
    {
        isFever = true;

        // Fever also turns the items already in both lists into gems, not only newly seeded ones.
        for (int i = 0; i < list1.Count; i++)
        {
            list1[i].SetType(ItemSeed.TYPE.GEM);
        }

        for (int i = 0; i < list2.Count; i++)
        {
            list2[i].SetType(ItemSeed.TYPE.GEM);
        }
    }

    protected override ItemSeed GetSeed()
    {
        // Unity's integer Random.Range excludes its upper bound, so rate runs from 0 to 49. The
        // bad side is therefore POISON with 1 in 50 odds and SLEEP otherwise.
        int rate = Random.Range(0, 50);

        ItemSeed seed = new ItemSeed();

		if(isFever)
		{
			seed.type1 = ItemSeed.TYPE.GEM;
			seed.type2 = ItemSeed.TYPE.GEM;
		}
		else
		{
	        // A coin flip decides which lane gets the NormalOrCritical item; the other lane gets
	        // the bad one.
	        if (Random.Range(0, 2) == 0)
	        {
	            seed.type1 = NormalOrCritical();

	            if (rate == 0)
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

	            if (rate == 0)
	            {
	                seed.type1 = ItemSeed.TYPE.POISON;
	            }
	            else
	            {
	                seed.type1 = ItemSeed.TYPE.SLEEP;
	            }
	        }
		}

        return seed;
    }
}
