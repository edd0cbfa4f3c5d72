// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is ready unless a test says not, and
// a shown ad prints one line and finishes.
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
		public static bool ready = true;
		public static bool IsReady() { return ready; }
		public static bool IsReady(string placementId) { return ready; }
		public static void Show() { Show("video", null); }

		public static void Show(string placement, ShowOptions options)
		{
			Console.WriteLine("[UnityAds] " + placement + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
