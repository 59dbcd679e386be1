/*
 * Drives an upgrade popup. OnEnable scales the panel in. Upgrade closes the popup and then, based
 * on _typeName, raises one persisted level in GameSetting or DonutData. It succeeds if the player
 * has both the coin and gem price, or if dragProduct has a pending conversion purchase; otherwise
 * it opens the conversion popup. Levels stop at 3 (pans also at 3, dishes at 4). After a
 * successful purchase it refreshes the top bar and every row in UpgradeManage.productUpgrade2, and
 * plays a pulse and star effect on the row whose idProduct equals idProductItem. The levels
 * written here are the values FoodManage2 appends to its sprite keys.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetInfoProduct2 : MonoBehaviour
{
    /// <summary>
    /// Chooses which case in Upgrade runs.
    /// </summary>
    public Product_Type2 _typeName;
    /// <summary>
    /// setNew is the new time value stored for pans, the hole machine and the coffee machine; the
    /// other cases ignore it. _price and _priceGem are both required when paying directly.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Reset on every open and set only by a successful purchase. It decides whether Upgrade plays
    /// the effects or re-enables the button.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Matched against each row's idProduct to pick the one row that gets the upgrade animation.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject buyCoin;
    [SerializeField] private GameObject buyGem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Its isBuyConvert flag lets the next purchase skip the price check and payment. Every success
    /// clears the flag, so it covers a single purchase.
    /// </summary>
    public DragProductUpgrade2 dragProduct;

    private void OnEnable()
    {
        bgBlack.SetActive(true);
        buySuccessful = false;
        // Upgrade disables the button. Reopening the popup is what turns it back on after a
        // successful or capped purchase.
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // The panel grows from zero to startScale with an overshoot, then settles to realScale.
        // SetUpdate(true) makes both tweens ignore Time.timeScale, so the popup animates even
        // while the game is paused.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    public void Upgrade()
    {
        // Disabling first means repeated clicks can't start a second purchase while this one runs.
        // The popup closes before any check, so it closes even when the purchase fails or the
        // level is already at its cap.
        btnUprgade.enabled = false;
        Closed();
        SoundManager.instance.SoundButtonClick();
        int tem = 0;
        switch (_typeName)
        {
            case Product_Type2.PanDonut:
                // At the cap this returns before the button logic at the end, so the button stays
                // disabled until the popup is opened again.
                if (GameSetting.Round_Pan_Num == 3) return;
                // Passes if both balances cover the price, or if a conversion purchase is pending.
                // For example, with _price 500, _priceGem 0 and 600 coins it passes; with 400
                // coins and no pending conversion it goes to the conversion popup.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // The count is written both to GameSetting and to storage through SetValues.
                    // The new time is stored and also copied into the static TimeDonutPan, so
                    // running code sees it without reading storage again.
                    GameSetting.Round_Pan_Num++;
                    DonutData.SetValues("PanDonut", GameSetting.Round_Pan_Num);
                    DonutData.SetValues("TimeDonut", setNew);
                    DonutData.TimeDonutPan = setNew;
                    // Direct purchases are charged here. A conversion purchase is not charged
                    // here; its flag is only cleared.
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = GameSetting.Round_Pan_Num;

                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            // Dishes stop at 4, not 3 like the other upgrades. The rest follows the pan case
            // without a time value.
            case Product_Type2.DishDonut:
                if (GameSetting.Dish_Bugger_Num == 4) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Bugger_Num++;
                    DonutData.SetValues("DishDonut", GameSetting.Dish_Bugger_Num);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = GameSetting.Dish_Bugger_Num;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            // This and the following level upgrades repeat the pan pattern: check the cap of 3,
            // check funds or a pending conversion, increase the static level and save it under a
            // key of the same name, charge or clear the flag, and record success.
            case Product_Type2.Vanilla:
                if (DonutData.VanillaUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.VanillaUp += 1;
                    DonutData.SetValues("VanillaUp", DonutData.VanillaUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.VanillaUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.Chocolate:
                if (DonutData.ChocolateUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.ChocolateUp += 1;
                    DonutData.SetValues("ChocolateUp", DonutData.ChocolateUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.ChocolateUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.ChocolateIcing:
                if (DonutData.ChocolateIcingUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // Reaching icing level 3 makes FoodManage2 build chocolate keys with "-c3"
                    // instead of "-c1".
                    DonutData.ChocolateIcingUp += 1;
                    DonutData.SetValues("ChocolateIcingUp", DonutData.ChocolateIcingUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.ChocolateIcingUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.Sugar:
                if (DonutData.SugarUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.SugarUp += 1;
                    DonutData.SetValues("SugarUp", DonutData.SugarUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.SugarUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.Jelly:
                if (DonutData.JellyUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.JellyUp += 1;
                    DonutData.SetValues("JellyUp", DonutData.JellyUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.JellyUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.Swirl:
                if (DonutData.SwirlUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.SwirlUp += 1;
                    DonutData.SetValues("SwirlUp", DonutData.SwirlUp);

                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.SwirlUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type2.Holes:
                if (DonutData.HoleUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.HoleUp += 1;
                    DonutData.SetValues("HoleUp", DonutData.HoleUp);

                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.HoleUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
            // Like the pan upgrade, this also stores a new time, here as TimeHole, and copies it
            // into the matching static field.
            case Product_Type2.HoleMachine:
                if (DonutData.HoleMachineUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.HoleMachineUp += 1;
                    DonutData.SetValues("HoleMachineUp", DonutData.HoleMachineUp);
                    DonutData.SetValues("TimeHole", setNew);
                    DonutData.TimeHole = setNew;

                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.HoleMachineUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type2.Coffe:
                if (DonutData.CoffeUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.CoffeUp += 1;
                    DonutData.SetValues("CoffeUp", DonutData.CoffeUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.CoffeUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            // Also stores a new TimeCoffe. In FoodManage2, CoffeMachineUp decides which one of the
            // three machine images is shown.
            case Product_Type2.CoffeMachine:
                if (DonutData.CoffeMachineUp == 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    DonutData.CoffeMachineUp += 1;
                    DonutData.SetValues("CoffeMachineUp", DonutData.CoffeMachineUp);
                    DonutData.SetValues("TimeCoffe", setNew);
                    DonutData.TimeCoffe = setNew;

                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    tem = DonutData.CoffeMachineUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }

                break;
        }

        if (buySuccessful)
        {
            // These global refreshes run only after a purchase, so balances and the upgrade
            // indicators reflect the new charge.
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(5);
            // Every row is refreshed: the purchased row gets updateGrade plus the effect, and
            // every other row gets updateState, since a spent balance can change what they can
            // afford.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade2.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade2[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade2[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade2[i].gameObject;
                    // The temporary Canvas with override sorting at order 2 draws the row above
                    // its siblings during the effect. It is removed, and isEffectUpgrade is
                    // cleared, one second after the star appears.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    UpgradeManage.isEffectUpgrade = true;
                    // The row grows to 1.2 over 0.3 s with easeInBack, returns to 1 over another
                    // 0.3 s, and only then spawns the star. The whole effect lasts about 1.6 s.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            // This second tween also uses estimated time, like the first, so
                            // it runs while timeScale is zero.
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                // Setting transform.parent keeps the world transform, so the scale
                                // and local position are reset afterwards to place the star 20
                                // units above the row's centre.
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                DOVirtual.DelayedCall(1f, () =>
                                {
                                    Destroy(starUpgrade);
                                    Destroy(item.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                });
                            });
                        });
                }
                else
                {
                    UpgradeManage.intance.productUpgrade2[i].updateState();
                }
            }

            // Runs after every row has been refreshed, so the recommendation is based on the
            // updated states.
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // After a failed purchase the button is re-enabled unless the upgrade tutorial is
            // running.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    public void Closed()
    {
        // The dimmer is hidden at once, while the panel shrinks to endScale on unscaled time and
        // then deactivates the whole object. The next activation runs OnEnable again.
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }

    public void gemPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    /// <summary>
    /// Tries a direct purchase and otherwise makes up the shortfall with gems. convertGemToCoin is
    /// the coin value of the gems left after paying _priceGem, and gemNeedPrice is the missing coin
    /// amount expressed in gems. For example, with exchangeRate 10, _price 500, _priceGem 0, 300
    /// coins and 30 gems: the direct check fails, 300 + 300 &gt;= 500 passes, and BuyUpgrade is
    /// charged all 300 coins and 20 gems.
    /// </summary>
    bool OnCaculateCoinUpgrade()
    {
        int coin = GameConstan.GetCoin();
        int gem = GameConstan.GetGem();
        int convertGemToCoin = (gem - _priceGem) * GameConstan.exchangeRate;
        int gemNeedPrice = (_price - coin) / GameConstan.exchangeRate;
        //Kiem tra xu dia tru luon khi qua man, neu du tien thi tien hanh buy upgrade
        if (GameConstan.GetCoin() >= _price
            && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        //Neu ko du xu dia thi tien hanh qui doi gem sang coin
        else if (coin + convertGemToCoin >= _price)
        {
            GameConstan.BuyUpgrade(coin, gemNeedPrice + _priceGem, true);
            return true;
        }
        return false;
    }
}
