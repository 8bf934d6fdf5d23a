/*
 * Drives the front-end scenes through player commands and checks the active scene, the log,
 * PlayerPrefs and the sound and ad managers. Each test starts from the reset world the base class
 * prepares. Some tests call Engine.Reset again partway through to start over. Those that set
 * PlayerPrefs do so between that reset and the next Load, so the reloaded scene reads them.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Splash, title, prologue, options, share and ads, through the player.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheTitleAfterFiveSecondsAndUnknownTapsAreReported()
	{
		Load("Sc01Splash");
		Assert.Contains("Analytics: session start", Log.ToString());
		// Waits just short of and then past the splash delay, so the scene must still be the
		// splash at 3.9 seconds and must be the title at 5.1.
		Play("wait 3.9");
		Assert.Equal("Sc01Splash", Scene);
		Play("wait 1.2", "tap NoSuchThing", "show");
		Assert.Equal("Sc02Title", Scene);
		Assert.Contains("nothing to tap named NoSuchThing", Log.ToString());
		Assert.Contains("BtnStart: tappable", Log.ToString());
		Play("quit");
		Assert.Contains("Analytics: session end", Log.ToString());
	}

	[Fact]
	public void TitlePlaysMusicLowersTheCurtainAndEnablesContinueOnlyWithASave()
	{
		Load("Sc02Title");
		Assert.Contains(SoundManager.GetInstance().GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name == "bgm01");
		Assert.Contains("Ad: banner footer-banner loaded", Log.ToString());
		Assert.Contains("Ad: banner footer-banner hidden", Log.ToString());
		// Without a START_TIME key the continue button is dimmed to alpha 0.64 and its collider is
		// off. The second half sets that key before reloading and expects full alpha and an
		// enabled collider.
		Assert.False(Active("BtnContinue").GetComponent<Collider>().enabled);
		Assert.Equal(0.64f, Active("BtnContinue").GetComponent<SpriteRenderer>().color.a);
		Assert.NotNull(Active("Black"));
		Play("wait 8");
		Assert.Null(Active("Black"));
		Engine.Reset();
		PlayerPrefs.SetString("START_TIME", "saved");
		Load("Sc02Title");
		Assert.True(Active("BtnContinue").GetComponent<Collider>().enabled);
		Assert.Equal(1f, Active("BtnContinue").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void NewGameGoesThroughThePrologueAndAsksFirstWhenASaveExists()
	{
		Load("Sc02Title");
		Play("tap BtnStart", "wait 1");
		Assert.Equal("Sc06Prologue", Scene);
		Play("tap BtnNext", "wait 2");
		Assert.Equal("Sc03Main", Scene);
		Assert.True(PlayerPrefs.HasKey("START_TIME"));
		Load("Sc02Title");
		Play("tap BtnStart");
		Assert.NotNull(Active("Confirm"));
		Play("tap BtnReject");
		Assert.Null(Active("Confirm"));
		Play("tap BtnStart", "tap BtnAccept", "wait 1");
		Assert.Equal("Sc06Prologue", Scene);
		Assert.False(PlayerPrefs.HasKey("START_TIME"));
	}

	[Fact]
	public void OptionsToggleSoundAcrossARestartHelpOpensAndShareOpensTheAddress()
	{
		Load("Sc02Title");
		Play("tap BtnOption", "tap BtnSound");
		Assert.True(SoundManager.GetInstance().volume.Mute);
		Assert.Equal("Sound OFF", Text("BtnSound"));
		Play("quit");
		Engine.Reset(true);
		Load("Sc02Title");
		Assert.True(SoundManager.GetInstance().volume.Mute);
		Play("tap BtnOption", "tap BtnSound");
		Assert.False(SoundManager.GetInstance().volume.Mute);
		Play("tap BtnCloseOption");
		Assert.Null(Active("Options"));
		Play("tap BtnHelp", "tap BtnFacebook", "tap BtnTwitter");
		Assert.NotNull(Active("Help"));
		// Splitting on the expected log line gives one more piece than there are occurrences, so a
		// length of 3 means both share buttons opened the share address.
		Assert.Equal(2, Log.ToString().Split("OpenURL: " + Scenes.SHARE_URL).Length - 1);
	}

	[Fact]
	public void GameOverInterstitialShowsEveryFrequencythTimeAndClosingRequestsTheNext()
	{
		Load("Sc03Main");
		AdmobInterstitial aAd = AdvertisementManager.GetInstance()._Interstitials[0];
		aAd._Frequency = 2;
		Play("tap event67", "tap BtnYes", "wait 1");
		Assert.DoesNotContain("interstitial gameover-interstitial shown", Log.ToString());
		Load("Sc03Main");
		Play("tap event67", "tap BtnYes", "wait 1");
		Assert.Contains("interstitial gameover-interstitial shown", Log.ToString());
		Assert.True(AdvertisementManager.GetInstance().gShowing);
		InterstitialAd aShown = InterstitialAd.Shown;
		aShown.Close();
		Assert.False(AdvertisementManager.GetInstance().gShowing);
		// With a frequency of 2, the first show after closing returns false and the second returns
		// true. The ad then shown is a new instance, so closing requested a replacement.
		Assert.False(aAd.show());
		Assert.True(aAd.show());
		Assert.NotSame(aShown, InterstitialAd.Shown);
	}
}
