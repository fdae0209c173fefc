using GoogleMobileAds.Api;

/// <summary>
/// The game's side of Google Mobile Ads: the purchases offered in its ads go to a
/// GoogleAdMobHandler.
/// </summary>
public class GoogleAdMobManager : Singleton<GoogleAdMobManager>
{
	const string kInterstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	private InterstitialAd m_interstitialAd;

	public string OutputMessage { get; set; }

	void Awake()
	{
		m_interstitialAd = new InterstitialAd(kInterstitialAdUnitId);
		m_interstitialAd.SetInAppPurchaseHandler(new GoogleAdMobHandler());
	}
}
