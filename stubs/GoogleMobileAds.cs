// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): no ad is fetched or drawn. A load
// succeeds at once, Show and Hide log, and Close, which only the stand-in has, ends a shown
// interstitial as the user would.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string iDeviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class InterstitialAd
	{
		private readonly string mAdUnitId;
		private bool mLoaded;
		public event EventHandler<EventArgs> AdClosed;

		/// <summary>
		/// The interstitial shown last, for the stand-in's Close.
		/// </summary>
		public static InterstitialAd Shown { get; private set; }

		public InterstitialAd(string iAdUnitId) { mAdUnitId = iAdUnitId; }
		public void LoadAd(AdRequest iRequest) { mLoaded = true; }
		public bool IsLoaded() { return mLoaded; }
		public void Destroy() { mLoaded = false; }

		public void Show()
		{
			Debug.Log("Ad: interstitial " + mAdUnitId + " shown");
			Shown = this;
		}

		public void Close()
		{
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}

	public class BannerView
	{
		private readonly string mAdUnitId;
		public BannerView(string iAdUnitId, AdSize iSize, AdPosition iPosition) { mAdUnitId = iAdUnitId; }
		public void LoadAd(AdRequest iRequest) { Debug.Log("Ad: banner " + mAdUnitId + " loaded"); }
		public void Hide() { Debug.Log("Ad: banner " + mAdUnitId + " hidden"); }
	}
}
