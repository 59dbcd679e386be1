/*
 * Grants 1000 coins, logged as earned, and 3 stop-time boosts when it first runs; ClosePopup
 * destroys the object, so each instance grants only once.
 */
using UnityEngine;
using DG.Tweening;

public class RewardLoginFB : MonoBehaviour {

    void Start () {
		GameConstan.AddCoin (1000, isAddTotalCoin: true);
        UnityAnalyticsManager.Coin_earning(1000);
		GameConstan.AddNumberBoostStopTime (3);
		SoundManager.instance.SoundButtonClick();
    }

    public void ClosePopup () {
        SoundManager.instance.Sound_CollectGem();
        Destroy(this.gameObject);
    }

    void Update () {
	}
}
