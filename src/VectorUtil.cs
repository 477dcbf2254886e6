using UnityEngine;

public static class VectorUtil
{
	/// <summary>
	/// scale2D(2) gives (2, 2, 1); z is never scaled.
	/// </summary>
	public static Vector3 scale2D(float s)
	{
		return new Vector3(s, s, 1f);
	}
}
