using UnityEngine;

public class RewardRateControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}


    /// <summary>
    /// Every press grants 1000 coins, since no flag here limits it to once.
    /// </summary>
    public void ButtonOk()
    {//Button for reward coins after user rated the game
        GameConstan.AddCoin(1000, true);

        UnityAnalyticsManager.Coin_earning(1000);

        SoundManager.instance.Sound_ClickCoin();
        // Checks that GameManage exists, because this popup can appear outside a level. After a
        // win it goes straight back to the map.
        if (GameManage.instance && GameManage.instance._gameWin.activeInHierarchy)
        {
            GameManage.instance.backToMap();
        }
        Destroy(gameObject);
    }
}
