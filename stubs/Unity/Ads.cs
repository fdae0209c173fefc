// Stand-in for Unity Ads and Google Mobile Ads. A Unity ad is always ready and showing one
// reports it as watched to the end; nothing is shown. An in-app purchase offered in a Google ad
// reaches the ad's purchase handler only when paid, and billing answers unpaid unless a test's
// own call sets purchasesPaid.
using System;
using System.Collections.Generic;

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

	public class InterstitialAd
	{
		static readonly List<InterstitialAd> s_ads = new List<InterstitialAd>();
		IInAppPurchaseHandler m_handler;

		// Stand-in state.
		public static bool purchasesPaid;
		public static readonly List<string> finishedPurchases = new List<string>();

		public InterstitialAd(string adUnitId) { s_ads.Add(this); }

		public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler) { m_handler = handler; }

		// Stand-in only: the player buys the item offered in an ad.
		public static void BuyFromOffer(string sku)
		{
			foreach (InterstitialAd ad in s_ads)
			{
				if (ad.m_handler != null && ad.m_handler.IsValidPurchase(sku) && purchasesPaid)
				{
					ad.m_handler.OnInAppPurchaseFinished(new PurchaseResult { m_sku = sku });
				}
			}
		}

		internal static void ResetStandIn()
		{
			s_ads.Clear();
			purchasesPaid = false;
			finishedPurchases.Clear();
		}

		class PurchaseResult : IInAppPurchaseResult
		{
			public string m_sku;
			public void FinishPurchase() { finishedPurchases.Add(m_sku); }
		}
	}
}
