using UnityEngine;

/// <summary>
/// Event names for the iOS Unity Ads bridge; nothing listens to them on Android.
/// </summary>
public class KiwiIOS_UnityAds : MonoBehaviour
{
	public enum EVENT
	{
		ShowAD
	}
}
