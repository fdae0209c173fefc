// Stand-in for Unity Ads and Google Mobile Ads. An ad is always ready and showing one
// reports it as watched to the end; nothing is shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isReady() { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show");
			if (options != null && options.resultCallback != null)
			{
				EngineHost.Post(() => options.resultCallback(ShowResult.Finished));
			}
		}
	}
}

namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		void FinishPurchase();
	}

	public interface IInAppPurchaseHandler
	{
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
		string AndroidPublicKey { get; }
	}
}
