using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "more customers / more time for gems" offer that GameManage opens when a level's goal was
/// missed (_CusBuy, _CusBuyTime, or the Resources prefab "Prefab/gamePlay/NeedBuyCus1"). While it
/// is open no customer is sent in. Buying hands over to GameManage.NeedCusbuy or NeedTimeBuy;
/// declining ends the level through GameManage.GameOver (the lose popup).
/// </summary>
public class NeedBuyCus : MonoBehaviour
{
    public static NeedBuyCus intance;
    /// <summary>
    /// Set by GameManage when the goal is missed; a level ending while it is clear counts as won.
    /// </summary>
    public static bool isLost;
    /// <summary>
    /// Gems one offer costs (the gem spending GameManage reports for it is 2).
    /// </summary>
    public static int PriceGem = 2;
    /// <summary>
    /// True for the extra-time offer, false for the extra-customers one.
    /// </summary>
    public bool isBuyTime;
    public Text txtPrice;

    private void OnEnable()
    {
        intance = this;
        if (txtPrice)
        {
            txtPrice.text = PriceGem.ToString();
        }
    }

    public void ClickBuy()
    {
        if (isBuyTime)
        {
            GameManage.instance.NeedTimeBuy();
        }
        else
        {
            GameManage.instance.NeedCusbuy();
        }
    }

    /// <summary>
    /// Declines the offer: the popup closes, time runs again and the level is lost. The goal icons
    /// TopBar.CallGameLostGame shakes are hidden on goal-only levels, so the lose popup is opened
    /// directly.
    /// </summary>
    public void ClickClose()
    {
        SoundManager.instance.SoundButtonClosed();
        Time.timeScale = 1;
        gameObject.SetActive(false);
        GameManage.instance.GameOver();
    }

    private void OnDisable()
    {
        if (intance == this)
        {
            intance = null;
        }
    }
}
