/// <summary>
/// The game's side of Google Mobile Ads.
/// </summary>
public class GoogleAdMobManager : Singleton<GoogleAdMobManager>
{
	public string OutputMessage { get; set; }
}
