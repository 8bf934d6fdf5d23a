/// <summary>
/// The interstitial kinds that showInterstitial matches on; GameOver is the only one.
/// </summary>
public enum AdInterstitialType
{
	GameOver
}
