using UnityEngine;

using GoogleMobileAds.Api;

public class GoogleAdMobHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// Only SKUs in this list pass IsValidPurchase.
    /// </summary>
    private readonly string[] validSkus = new string[] { "android.test.purchased" };


    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        // The purchase has succeeded and is ready for you to provide the content to the user.
        result.FinishPurchase();
        Singleton<GoogleAdMobManager>.Instance.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    public bool IsValidPurchase(string sku)
    {
        // Exact, case-sensitive match; a null SKU gives false.
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }

        return false;
    }

    // You only need to provide a public key value if you want to use the basic PurchaseProduct_InAppPurchase() call. 
    // If you want to use the more advanced purchaseProduct_InAppPurchase() call that takes a token/payload, you will have to
    // perform security checks on your own server, using an encrypted version of the key rather than the plaintext key. 
    public string AndroidPublicKey
    {
        get { return null; }
    }
}
