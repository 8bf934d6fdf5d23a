/*
 * Wraps one Google Mobile Ads interstitial. request builds a new ad and starts loading it. show
 * displays the ad once it is loaded and enough calls have built up. When the ad closes, the
 * handler calls hide, which clears the shared AdvertisementManager showing flag and requests the
 * next ad. request must run once before show can succeed, because show refuses while no ad object
 * exists.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

[Serializable]
public class AdmobInterstitial
{
	//Admobの広告で使用するID
	public AdInterstitialType _AdInterstitialType;		//広告の種別を設定
	public string _iPhoneAppID;		//iPhone用広告ID「ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY」 XXが管理ID、YYが広告ID
	public string _AndroidAppID;	//Android用広告ID
	public int    _Frequency = 0;    //表示頻度

	InterstitialAd interstitial;
	
	private bool mIsShow;

	private int mFrequencyCount = 0;
	
	public bool show()
	{
    	if(this.mIsShow)//表示中だったらreturn
    	{
    		Debug.Log("### already showing :"+_AdInterstitialType.ToString());
    		return false;
    	}

		if (interstitial == null) 
		{
    		Debug.Log("### AdmobInterstitial:"+_AdInterstitialType.ToString()+" is null");
    		return false;
		}

		// Check the loaded status of InterstitialAd before attempting to show.
		if (!interstitial.IsLoaded()) 
		{
    		Debug.Log("### AdmobInterstitial:"+_AdInterstitialType.ToString()+" is not yet loaded");
			return false;
		}

		mFrequencyCount++;
		// Only calls that reach a loaded ad count here. With _Frequency 3, the first two such
		// calls return false, and the third shows the ad and resets the count. With 0 or 1, every
		// call shows the ad.
		if( mFrequencyCount < _Frequency )
		{
			return false;
		}
    		
    	Debug.Log("### show :"+_AdInterstitialType.ToString());
    	mIsShow = true;
		interstitial.Show();
    	
    	mFrequencyCount = 0;
		return true;
	}
	
    public void hide()
    {
    	SingletonMonoBehaviour<AdvertisementManager>.GetInstance().gShowing = false;
    	mIsShow = false;
    	request();
    }
	
    public void request()
    {
    	string id = _AndroidAppID;
    	
    	// The previous ad is destroyed before a new one replaces it, so only one ad object is held
    	// at a time.
    	if (interstitial != null)
		{
			interstitial.Destroy();
			interstitial = null;
		}
    	
    	// Create an interstitial.
    	interstitial = new InterstitialAd(id);
    	
    	AdRequest request = null;
    	
    	AdmobManager manager = SingletonMonoBehaviour<AdmobManager>.GetInstance();
    	if(manager._TestMode)// set test mode.
    	{
    		request = new AdRequest.Builder().AddTestDevice(manager._TestDeviceId).Build();
    	} 
    	else 
		{
			request = new AdRequest.Builder().Build();
		}
		
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
		// The handler is attached to each newly created ad, so every replacement still calls hide
		// when it closes.
		interstitial.AdClosed += HandleAdClosed;
    }
    
       
    void HandleAdClosed(object sender, EventArgs e)
    {
    	hide();
    }
    
    public AdmobInterstitial()
    {
    }
}
