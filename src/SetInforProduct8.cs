/*
 * Runs the upgrade popup for one item. OnEnable resets its flags and pops the panel in. Upgrade,
 * wired to the upgrade button, checks the item's cap and the player's coins and gems, then either
 * raises and saves the level and charges the price, or hands off to the convert popup on
 * dragProduct. The item type, prices and id come from the public fields, and
 * dragProduct.isBuyConvert lets one upgrade go through without a charge. After a successful
 * purchase every card in UpgradeManage.intance.productUpgrade8 is refreshed, and the bought card
 * plays a scale-and-star effect while UpgradeManage.isEffectUpgrade is raised; Closed shrinks the
 * panel and deactivates the object, so the next activation runs OnEnable afresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the cake-shop upgrade screen (scene 6), filled by DragProductUpgrade8. Every
/// item goes up to level 3; levels are kept through CakeShopData under the keys the cake cards
/// read.
/// </summary>
public class SetInforProduct8 : MonoBehaviour
{
    /// <summary>
    /// Picks which branch of Upgrade runs, and so which counter and save key change.
    /// </summary>
    public Product_Type8 _typeName;
    /// <summary>
    /// setNew is written to a cake time only by the two pan cases. _price and _priceGem must both
    /// be covered at once: with _price 500 and _priceGem 0, 600 coins pass and 400 coins fail
    /// whatever the gem count.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Set only inside a branch that completed a purchase and cleared on every OnEnable, so a
    /// failed or capped attempt never reaches the refresh and effect block.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Compared with each card's idProduct to choose the card that gets the upgrade effect; every
    /// other card is only refreshed.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Holds the isBuyConvert flag and opens the convert popup when the player cannot pay.
    /// </summary>
    public DragProductUpgrade8 dragProduct;

    private void OnEnable()
    {
        buySuccessful = false;
        // Re-enables the button that Upgrade turned off during the previous showing.
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        // The panel starts at zero so the pop-in grows from nothing, while the root is reset to
        // full size.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // Two-step pop: an OutBack tween to startScale, then a settle to realScale.
        // SetUpdate(true) runs both tweens on unscaled time, so they play even when Time.timeScale
        // is zero.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    public void Upgrade()
    {
        // Disabling the Button component stops further clicks while this purchase runs. It is
        // turned back on only by a failed, non-tutorial attempt or by the next OnEnable.
        btnUprgade.enabled = false;
        // The popup starts closing before the purchase is decided. On failure the convert popup
        // appears in its place, and an item already at level 3 simply closes.
        Closed();
        SoundManager.instance.SoundButtonClick();
        switch (_typeName)
        {
            case Product_Type8.PanCake:
                // At the cap the method returns straight away and skips the block after the
                // switch, so the button stays disabled until the popup is shown again.
                if (GameSetting.Round_Pan_Num >= 3) return;
                // Passes when both currencies cover their prices, or when isBuyConvert is set; in
                // that case no balance is checked.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // The counter rises first, then the new value is saved and the vanilla time
                    // takes setNew. For example, level 1 becomes 2, and 2 is stored under
                    // PanVanillaUp.
                    GameSetting.Round_Pan_Num++;
                    CakeShopData.SetValues("PanVanillaUp", GameSetting.Round_Pan_Num);
                    CakeShopData.TimeVanilla = setNew;
                    // Only a normal purchase is charged. A converted one clears the flag instead,
                    // so the next upgrade must again be paid for or converted.
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    // With too little currency and no conversion pending, buySuccessful stays
                    // false and the convert popup is offered.
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.PanCanolli:
                if (GameSetting.Square_Pan_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // Same flow as the round pan, but the counter is Square_Pan_Num, the key is
                    // PanCanolli and setNew goes to TimeCanolli.
                    GameSetting.Square_Pan_Num++;
                    CakeShopData.SetValues("PanCanolli", GameSetting.Square_Pan_Num);
                    CakeShopData.TimeCanolli = setNew;
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.DishCake:
                if (GameSetting.Dish_Bugger_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // The dish upgrades only raise and save the level; setNew is not used here.
                    GameSetting.Dish_Bugger_Num++;
                    CakeShopData.SetValues("DishCakeUp", GameSetting.Dish_Bugger_Num);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.DishCanolli:
                if (GameSetting.Dish_Hotdog_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    CakeShopData.SetValues("DishCanolliUp", GameSetting.Dish_Hotdog_Num);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.Cream:
                if (CakeShopData.CreamUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // From here on, each level lives directly in a CakeShopData field. That field
                    // is checked against the cap, raised, and saved under its matching key.
                    CakeShopData.CreamUp++;
                    CakeShopData.SetValues("CreamUp", CakeShopData.CreamUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.Vanilla:
                if (CakeShopData.VanillaUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.VanillaUp++;
                    CakeShopData.SetValues("VanillaUp", CakeShopData.VanillaUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.Canolli:
                if (CakeShopData.CanolliUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.CanolliUp++;
                    CakeShopData.SetValues("CanolliUp", CakeShopData.CanolliUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.WhiteIcing:
                if (CakeShopData.WhiteUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.WhiteUp++;
                    CakeShopData.SetValues("WhiteUp", CakeShopData.WhiteUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.PinkIcing:
                if (CakeShopData.PinkUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.PinkUp++;
                    CakeShopData.SetValues("PinkUp", CakeShopData.PinkUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.Blueburry:
                if (CakeShopData.BlueBurryUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.BlueBurryUp++;
                    CakeShopData.SetValues("BlueBurryUp", CakeShopData.BlueBurryUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.ChocolateFlake:
                if (CakeShopData.ChocolateFlakeUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.ChocolateFlakeUp++;
                    CakeShopData.SetValues("ChocolateFlakeUp", CakeShopData.ChocolateFlakeUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.ChocolateIcing:
                if (CakeShopData.ChocolateIcingUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.ChocolateIcingUp++;
                    CakeShopData.SetValues("ChocolateIcingUp", CakeShopData.ChocolateIcingUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.Strawberry:
                if (CakeShopData.StrawBerryUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.StrawBerryUp++;
                    CakeShopData.SetValues("StrawBerryUp", CakeShopData.StrawBerryUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.CreamMachine:
                if (CakeShopData.CreamMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    CakeShopData.CreamMachineUp++;
                    CakeShopData.SetValues("CreamMachineUp", CakeShopData.CreamMachineUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type8.CoffeeMachine:
                if (CakeShopData.CanolliMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // The coffee machine branch checks, raises and stores CanolliMachineUp.
                    CakeShopData.CanolliMachineUp++;
                    CakeShopData.SetValues("CanolliMachineUp", CakeShopData.CanolliMachineUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
        }

        // Runs once per successful purchase. The top bar redraws the coin and gem totals and
        // rechecks upgrades, and the upgrade is reported to analytics.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(2);
            // Walks every card. The one whose idProduct matches gets updateGrade and the effect;
            // each other card gets updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade8.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade8[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade8[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade8[i].gameObject;
                    // A Canvas with overrideSorting and order 2 draws the card above its
                    // neighbours while it grows. It is removed when the effect ends.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect: 0.3 s growing to 1.2, 0.3 s back to 1, then
                    // 1 s with the star, about 1.6 s in all.
                    UpgradeManage.isEffectUpgrade = true;
                    // setUseEstimatedTime(true) makes LeanTween run on real time, like the DOTween
                    // calls, so the effect plays even if game time is paused.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                // Assigning parent keeps the world transform, so scale and local
                                // position are set again right after. This places the star 20
                                // units above the card's pivot.
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                DOVirtual.DelayedCall(1f, () =>
                                {
                                    // The star, the temporary Canvas and the flag are cleared
                                    // together after the 1 s delay.
                                    Destroy(starUpgrade);
                                    Destroy(item.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                });
                            });
                        });
                }
                else
                {
                    UpgradeManage.intance.productUpgrade8[i].updateState();
                }
            }

            // Runs after every card's refresh call in the loop.
            UpgradeManage.intance.updateRecomentShow();
            // The button stays off after a success while the popup finishes closing; OnEnable
            // turns it on the next time.
            btnUprgade.enabled = false;
        }
        else
        {
            // During the tutorial, a failed attempt leaves the button disabled.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    public void Closed()
    {
        // The dark backdrop goes away at once. The panel shrinks to endScale on unscaled time, and
        // only then is the object deactivated, which makes the next activation run OnEnable.
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        // Upgrade calls this too, so a purchase plays the close sound followed by the button
        // click.
        SoundManager.instance.SoundButtonClosed();
    }
}
