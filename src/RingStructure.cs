/*
 * Plain ring data. RingData holds the player's ownership flag for each ID, and RingBase holds the
 * price and rate looked up by ID; Clone returns shallow copies.
 */
using UnityEngine;

public class RingData
{
	public int ID = 0;
	public bool isBuy = false;

	public RingData() {}
	public RingData(int ID, bool isBuy)
	{
		this.ID = ID;
		this.isBuy = isBuy;
	}

	public RingData Clone()
	{
		return (RingData)MemberwiseClone();
	}
}

public class RingBase
{
	public int ID = 0;
	public int price = 0; 
	public int rate = 0; 

	public RingBase() {}
	public RingBase(int ID, int price, int rate)
	{
		this.ID = ID;
		this.price = price;
		this.rate = rate;
	}

	public RingBase Clone()
	{
		return (RingBase)MemberwiseClone();
	}
}
