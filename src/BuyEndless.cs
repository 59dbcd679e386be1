/*
 * Offers a paid continue in endless mode. Enabling the panel pauses the music and game time and
 * shows the price. ButtonBuy spends coins to resume play, and Quit shows the game-lost panel
 * instead. When coins are short, BuyCoin opens the coin shop or a no-internet popup, and the game
 * stays paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyEndless : MonoBehaviour
{

    public static BuyEndless intance;

    [SerializeField]
    private Text txtCoins;
    [SerializeField]
    private Text txtSpoon;
    public Image icon;
    [SerializeField]
    private GameObject GameLost;
    private int numberCoin;
    private void OnEnable()
    {
        BackgroudMusic.Intance.PauseMusic();
        numberCoin = CaculateNumCoin(GameSetting.numCusDone);
        txtCoins.text = numberCoin.ToString();
        GameSetting._gameState = GameSetting.GameState.isPause;
        // Scaled time stops here. Only a successful buy or Quit sets it back to 1.
        Time.timeScale = 0;
    }

    public void ButtonBuy()
    {
        BackgroudMusic.Intance.PlayMusic();
        if (GameConstan.GetCoin() >= numberCoin)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            gameObject.SetActive(false);
            // Passing a negative amount deducts the price from the balance.
            GameConstan.AddCoin(-numberCoin, true);
            //spending coins
            UnityAnalyticsManager.Coin_spending(numberCoin);
            Time.timeScale = 1;
            BackgroudMusic.Intance.PlayMusic();
        }
        else
        {
            // The panel stays active and timeScale stays 0 on this path, so the player can retry
            // after buying coins.
            BuyCoin();
        }
    }
    public void Quit()
    {
        GameLost.SetActive(true);
        gameObject.SetActive(false);
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        Time.timeScale = 1;
    }

    private int CaculateNumCoin(int numCus)
    {
        // Price table: up to 50 customers costs 20 on the first buy (numBuyEl 1) and 40 after
        // that; above 50 it costs 40, then 80. E.g. numCus 60 with numBuyEl 2 gives 80. A numBuyEl
        // below 1 also falls through to 80.
        if (numCus <= 50 && GameSetting.numBuyEl == 1)
        {
            return 20;
        }
        else if (numCus <= 50 && GameSetting.numBuyEl > 1)
        {
            return 40;
        }
        else if (numCus > 50 && GameSetting.numBuyEl == 1)
        {
            return 40;
        }
        else
        {
            return 80;
        }
    }

    public void BuyCoin()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            GameManage.instance.coinsPopupShow();
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }

}
