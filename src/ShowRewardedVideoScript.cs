using GameSupport;
using UnityEngine;

/// <summary>
/// Rewarded video ads. No ad network is connected in this build: no video is ever ready, a
/// request or a show is logged, and no reward is given.
/// </summary>
public class ShowRewardedVideoScript
{
    static ShowRewardedVideoScript _instance;

    public static ShowRewardedVideoScript instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShowRewardedVideoScript();
            }
            return _instance;
        }
    }

    public bool HasRewardedVideoReady()
    {
        return false;
    }

    public void LoadRewardedVideo()
    {
        Debug.Log("[Ads] rewarded video requested: no ad network, none loaded");
    }

    /// <summary>On a watched video the reward would be sent to callbackMethod on target; none plays here.</summary>
    public void ShowRewardedVideo(GameObject target, string callbackMethod)
    {
        Debug.Log("[Ads] ShowRewardedVideo(" + (target != null ? target.name : "null") + ", " + callbackMethod + "): no ad, no reward");
    }

    public void ShowRewardedVideo(AdsRewardType rewardType)
    {
        Debug.Log("[Ads] ShowRewardedVideo(" + rewardType + "): no ad, no reward");
    }
}
