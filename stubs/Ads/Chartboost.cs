// Stand-in for the Chartboost SDK: caching and showing an interstitial each print one line.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public enum CBImpressionError { Internal, NoAdFound }

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Console.WriteLine("[Chartboost] interstitial cached"); }
		public static void showInterstitial(CBLocation location) { Console.WriteLine("[Chartboost] interstitial shown"); }
	}
}
