/*
 * Holds the pair of item types for one row, with type1 on the left and type2 on the right.
 */
using UnityEngine;

public class ItemSeed
{
	public enum TYPE
	{
		NORMAL,
		SLEEP,
		POISON,
		GEM,
		CRITICAL,
		POSION,
	}

	public TYPE type1;
	public TYPE type2;
}
