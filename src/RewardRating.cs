/*
 * When OK is pressed, grants 1000 coins, logs the earning and returns to the map if the win screen
 * is showing, then destroys this popup.
 */
using UnityEngine;

public class RewardRating : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }

    public void ButtonOk()
    {
        GameConstan.AddCoin(1000, true);

        UnityAnalyticsManager.Coin_earning(1000);

        SoundManager.instance.Sound_ClickCoin();
        if (GameManage.instance && GameManage.instance._gameWin.activeInHierarchy)
        {
            GameManage.instance.backToMap();
        }
        Destroy(gameObject);
    }
}
