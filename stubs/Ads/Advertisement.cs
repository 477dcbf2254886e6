// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is ready and Show reports its result at once; tests may change isReady and showResult.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isReady = true;
		public static ShowResult showResult = ShowResult.Finished;

		public static bool IsReady() { return isReady; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[UnityAds] show " + placementId + ": " + showResult);
			if (options != null && options.resultCallback != null) options.resultCallback(showResult);
		}
	}
}
