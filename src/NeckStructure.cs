/*
 * Plain necklace data. NeckData holds the player's ownership flag for each ID, and NeckBase holds
 * the price and rate looked up by ID; Clone returns shallow copies.
 */
using UnityEngine;

public class NeckData
{
	public int ID = 0;
	public bool isBuy = false;

	public NeckData() {}
	public NeckData(int ID, bool isBuy)
	{
		this.ID = ID;
		this.isBuy = isBuy;
	}

	public NeckData Clone()
	{
		return (NeckData)MemberwiseClone();
	}
}

public class NeckBase
{
	public int ID = 0;
	public int price = 0; 
	public int rate = 0; 
	
	public NeckBase() {}
	public NeckBase(int ID, int price, int rate)
	{
		this.ID = ID;
		this.price = price;
		this.rate = rate;
	}
	
	public NeckBase Clone()
	{
		return (NeckBase)MemberwiseClone();
	}
}
