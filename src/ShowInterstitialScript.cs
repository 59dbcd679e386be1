using UnityEngine;

/// <summary>Interstitial ads. No ad network is connected in this build: a request is logged and nothing shows.</summary>
public class ShowInterstitialScript
{
    static ShowInterstitialScript _instance;

    public static ShowInterstitialScript instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShowInterstitialScript();
            }
            return _instance;
        }
    }

    public void LoadInterstitial()
    {
        Debug.Log("[Ads] interstitial requested: no ad network, none loaded");
    }
}
