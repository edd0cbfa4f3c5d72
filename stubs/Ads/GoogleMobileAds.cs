// Stand-in for the AdMob SDK (GoogleMobileAds, GoogleMobileAds.Api): requests load at once and
// each ad prints one line for what a player would see.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds
{
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public List<string> TestDevices = new List<string>();
		public List<string> Keywords = new List<string>();

		public class Builder
		{
			AdRequest request = new AdRequest();
			public Builder AddTestDevice(string id) { request.TestDevices.Add(id); return this; }
			public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public bool Visible;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		/// <summary>A loaded banner is on screen until Hide.</summary>
		public void LoadAd(AdRequest request)
		{
			Show();
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			Visible = true;
			Console.WriteLine("[AdMob] banner shown");
		}

		public void Hide()
		{
			Visible = false;
			Console.WriteLine("[AdMob] banner hidden");
		}
	}

	/// <summary>A full-screen ad: a request loads it at once, and showing it uses it up.</summary>
	public abstract class FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;

		/// <summary>
		/// Loading here finishes at once and never fails, so OnAdFailedToLoad is never raised. The
		/// AdMob SDK loads over the network and raises its events later.
		/// </summary>
		protected void Load()
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("[AdMob] " + Kind + " shown");
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			Played();
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		protected abstract string Kind { get; }
		protected virtual void Played() { }
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { Load(); }
		protected override string Kind { get { return "interstitial"; } }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { Load(); }
		protected override string Kind { get { return "rewarded video"; } }

		protected override void Played()
		{
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			// The reward is always 1 "coins" here. In AdMob it comes from the ad unit's settings.
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
		}
	}
}
