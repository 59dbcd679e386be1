/*
 * Turns one tap on the burger upgrade button into a level-up of the item chosen by _typeName.
 * OnEnable pops the panel in, and Upgrade closes it at once, then checks the item's level cap and
 * its price in _price and _priceGem. If the player can pay, Upgrade raises the GameSetting level
 * and writes it to PlayerPrefs. dragProduct supplies the isBuyConvert flag, which lets one upgrade
 * skip the money check, and the convert popup shown when money falls short. A purchase refreshes
 * the top bar and every card in UpgradeManage.productUpgrade, and the card whose idProduct equals
 * idProductItem plays a grow-and-star effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the burger upgrade screen (scene 4), filled by DragProductUpgrade. The pan and
/// the dish go up to level 4, the ingredients and the drink machine to 3; levels are kept under the
/// keys the burger cards read (Pan1, Disk1, BurgerUp...).
/// </summary>
public class SetInfoProduct : MonoBehaviour
{
    /// <summary>
    /// Picks the switch branch in Upgrade, so it must name the same item whose prices and setNew
    /// are loaded.
    /// </summary>
    public Product_Type _typeName;
    /// <summary>
    /// setNew is stored only by the pan (as TimeMeat) and the Coke machine (as TimeSoda). The
    /// player's coins must cover _price and the gems must cover _priceGem, unless the purchase is a
    /// converted one.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Set only inside Upgrade. OnEnable resets it, so each opening of the popup starts unpaid.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Compared with each card's idProduct to find the card that animates. If no card has this id,
    /// no card animates, but every card still gets updateState.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Source of the isBuyConvert flag and of the convert popup shown when coins or gems fall
    /// short.
    /// </summary>
    public DragProductUpgrade dragProduct;

    /// <summary>
    /// Runs each time the popup is shown. The panel starts at zero scale, overshoots to startScale
    /// with OutBack, then settles to realScale. SetUpdate(true) runs both tweens on unscaled time,
    /// so they play even when the time scale is zero.
    /// </summary>
    private void OnEnable()
    {
        buySuccessful = false;
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    public void Upgrade()
    {
        // Disabling the button first blocks a second tap. It is turned back on at the end only
        // when nothing was bought.
        btnUprgade.enabled = false;
        // The popup starts closing here, whether or not the purchase goes through.
        Closed();
        SoundManager.instance.SoundButtonClick();
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
                // At level 4 the pan is full. The method returns here after the close has begun,
                // with no charge, no card refresh and the button left disabled.
                if (GameSetting.Round_Pan_Num >= 4) return;
                // Example: with 600 coins and 0 gems, a price of 500 coins and 0 gems passes. With
                // 400 coins it fails and the convert popup opens. If isBuyConvert is already true,
                // the money check is skipped.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Round_Pan_Num++;
                    PlayerPrefs.SetInt("Pan1", GameSetting.Round_Pan_Num);
                    // Only the pan and the Coke machine store setNew next to their level; here it
                    // becomes TimeMeat.
                    GameSetting.TimeMeat = setNew;
                    PlayerPrefs.SetInt("TimeMeat", setNew);
                    // A paid purchase hands the price to GameConstan.BuyUpgrade. A converted one
                    // only clears isBuyConvert, so the flag covers just this one upgrade.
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
            case Product_Type.Dish_Bugger:
                // The dish shares the pan's cap of 4. Every item after it stops at 3.
                if (GameSetting.Dish_Bugger_Num >= 4) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Bugger_Num++;
                    PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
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
            case Product_Type.Burger:
                // From here on, each ingredient branch repeats the same steps: check the cap of 3,
                // check the price, raise the GameSetting counter and save it under the key of the
                // same name.
                if (GameSetting.BurgerUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.BurgerUp++;
                    PlayerPrefs.SetInt("BurgerUp", GameSetting.BurgerUp);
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
            case Product_Type.Meat:
                if (GameSetting.MeatUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.MeatUp++;
                    PlayerPrefs.SetInt("MeatUp", GameSetting.MeatUp);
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
            case Product_Type.Tomato:
                if (GameSetting.TomatoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.TomatoUp++;
                    PlayerPrefs.SetInt("TomatoUp", GameSetting.TomatoUp);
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
            case Product_Type.Bacon:
                if (GameSetting.BaconUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.BaconUp++;
                    PlayerPrefs.SetInt("BaconUp", GameSetting.BaconUp);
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
            case Product_Type.Coke:
                if (GameSetting.CokeUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.CokeUp++;
                    PlayerPrefs.SetInt("CokeUp", GameSetting.CokeUp);
                    // The Coke machine's setNew is kept as TimeSoda, both in GameSetting and in
                    // PlayerPrefs.
                    GameSetting.TimeSoda = setNew;
                    PlayerPrefs.SetInt("TimeSoda", setNew);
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
            case Product_Type.Soda:
                if (GameSetting.SodaUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.SodaUp++;
                    PlayerPrefs.SetInt("SodaUp", GameSetting.SodaUp);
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
            case Product_Type.Chesse:
                if (GameSetting.CheeseUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.CheeseUp++;
                    PlayerPrefs.SetInt("CheeseUp", GameSetting.CheeseUp);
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
            case Product_Type.Lettuce:
                if (GameSetting.LettuceUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.LettuceUp++;
                    PlayerPrefs.SetInt("LettuceUp", GameSetting.LettuceUp);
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

        // Runs only when a branch above completed a purchase.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(1);
            // The bought card redraws its grade and animates. Every other card gets updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade[i].gameObject;
                    // A temporary Canvas with overrideSorting and order 2 draws the growing card
                    // above its neighbours. The delayed call below removes it.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect, about 0.3 + 0.3 + 1 seconds, and is cleared
                    // together with the star.
                    UpgradeManage.isEffectUpgrade = true;
                    // setUseEstimatedTime(true) keeps the grow and shrink running on real time,
                    // independent of the time scale.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                // The position passed to Instantiate does not matter: once the
                                // star is parented to the card, localPosition puts it 20 units
                                // above the card's centre.
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                DOVirtual.DelayedCall(1f, () =>
                                {
                                    // One second after the star appears, the star and the
                                    // temporary Canvas are removed, in the same callback that
                                    // clears isEffectUpgrade.
                                    Destroy(starUpgrade);
                                    Destroy(item.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                });
                            });
                        });
                }
                else
                {
                    UpgradeManage.intance.productUpgrade[i].updateState();
                }
            }

            // Called once, after every card has been refreshed.
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // During the upgrade tutorial the button stays disabled after a failed purchase.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    public void Closed()
    {
        // The dark backdrop hides at once. The panel shrinks to endScale, and only then is the
        // object deactivated, so the next activation runs OnEnable again.
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
