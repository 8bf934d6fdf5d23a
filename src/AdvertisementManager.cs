using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The footer banner and the interstitials. Each interstitial is requested at start and shown by
/// its type; gShowing stays set until the shown one is closed.
/// </summary>
public class AdvertisementManager : SingletonMonoBehaviour<AdvertisementManager>
{
	public string _BannerAndroidID;
	public AdmobInterstitial[] _Interstitials;
	public bool gShowing;

	private BannerView mBanner;

	private void Start()
	{
		foreach( AdmobInterstitial aInterstitial in _Interstitials )
		{
			aInterstitial.request();
		}
	}

	public void requestFooterBanner()
	{
		mBanner = new BannerView( _BannerAndroidID, AdSize.Banner, AdPosition.Bottom );
		AdmobManager aManager = AdmobManager.GetInstance();
		mBanner.LoadAd( aManager._TestMode ? new AdRequest.Builder().AddTestDevice( aManager._TestDeviceId ).Build() : new AdRequest.Builder().Build() );
	}

	public void hideFooterBanner()
	{
		mBanner.Hide();
	}

	public void showInterstitial( AdInterstitialType iType )
	{
		foreach( AdmobInterstitial aInterstitial in _Interstitials )
		{
			if( aInterstitial._AdInterstitialType == iType && aInterstitial.show() )
			{
				gShowing = true;
			}
		}
	}
}
