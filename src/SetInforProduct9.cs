/*
 * Runs one upgrade-purchase popup. OnEnable scales the panel in. Upgrade closes the panel and uses
 * _typeName to pick which pan, dish or ingredient level to raise. Each branch stops at level 3 and
 * needs both the coin price and the gem price, or a convert purchase flagged on dragProduct. It
 * then raises the level in GameSetting or CreamData, saves it with CreamData.SetValues, and
 * charges through GameConstan.BuyUpgrade unless the convert flag covered the cost. Without funds
 * it opens the convert popup. A successful purchase refreshes the top bar and every upgrade list
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class SetInforProduct9 : MonoBehaviour
{
    /// <summary>
    /// Picks the branch in Upgrade's switch. A value with no case buys nothing, and the button is
    /// enabled again.
    /// </summary>
    public Product_Type9 _typeName;
    /// <summary>
    /// New time value that is saved with the level in the waffle pan, cookie pan and beer machine
    /// branches; the other branches ignore it.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Both prices must be covered at the same time: coins at least _price and gems at least
    /// _priceGem.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Cleared in OnEnable and set only inside a successful branch. It decides whether Upgrade
    /// refreshes the list or enables the button again.
    /// </summary>
    private bool buySuccessful = false;
    public Text nameItem;

    /// <summary>
    /// Compared with the idProduct of UpgradeManage's productUpgrade9 items to find the one that
    /// gets the upgrade effect.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject buyCoin, buyGem, bgBlack;
    [SerializeField] private GameObject panelObject;
    public Button btnUprgade;
    /// <summary>
    /// Its isBuyConvert flag lets a branch succeed without the balance check and without charging;
    /// the branch clears the flag once it has used it.
    /// </summary>
    public DragProductUpgrade9 dragProduct;

    /// <summary>
    /// Resets the popup each time it opens: the button becomes usable, the purchase flag is
    /// cleared, and the panel scales from zero to startScale with an OutBack ease and then to
    /// realScale. SetUpdate(true) lets both tweens run while the game's time scale is paused.
    /// </summary>
    void OnEnable()
    {
        btnUprgade.enabled = true;
        bgBlack.SetActive(true);
        buySuccessful = false;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).
            OnComplete(() =>
            {
                panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            });

    }
    public void Upgrade()
    {
        // Disabled first so repeated clicks cannot start a second purchase while this one is
        // running.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int _upgradeLevelForNewItem = 0;
        string productName = string.Empty;
        // The popup starts closing before the purchase is decided. Closed deactivates the object
        // only when its tween ends, so the rest of this method runs while the object is still
        // active.
        Closed();
        switch (_typeName)
        {
            case Product_Type9.WafflePan:
                // At the cap of 3 the method returns before the final block, so no refresh runs
                // and the button stays disabled until the next OnEnable.
                if (GameSetting.Round_Pan_Num == 3)
                {
                    return;
                }
                // Example: with _price 500, _priceGem 0 and 450 coins the check fails, so unless
                // isBuyConvert is set the convert popup opens and nothing changes.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    // Incremented before saving so PanWaffle stores the new count: one pan becomes
                    // two, and 2 is written.
                    GameSetting.Round_Pan_Num++;
                    CreamData.SetValues("PanWaffle", GameSetting.Round_Pan_Num);
                    // setNew is written both to storage and to the static CreamData.TimeWaffle, so
                    // the running game uses it without reloading.
                    CreamData.SetValues("TimeWaffle", setNew);
                    CreamData.TimeWaffle = setNew;

                    // A convert purchase is already paid for, so only the flag is cleared here. If
                    // it stayed set, the next upgrade would skip the funds check.
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    // The level recorded here is the one after the increment.
                    _upgradeLevelForNewItem = GameSetting.Round_Pan_Num;
                    productName = "Round Pan";
                }
                else
                {
                    // On failure buySuccessful stays false, so the final else enables the button
                    // again unless the upgrade tutorial is running.
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.CookiePan:
                // Same flow for cookie pans: the count is saved under PanCookie and setNew becomes
                // TimeCookie. FoodManager9 uses this count for the pan skeletons and the lock
                // overlays.
                if (GameSetting.Square_Pan_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Square_Pan_Num++;
                    CreamData.SetValues("PanCookie", GameSetting.Square_Pan_Num);
                    CreamData.SetValues("TimeCookie", setNew);
                    CreamData.TimeCookie = setNew;

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = GameSetting.Square_Pan_Num;
                    productName = "Square Pan";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.WaffleDish:
                // The dish branches save only the count, here under DishWaffle; FoodManager9 gives
                // that many waffle dishes a skeleton.
                if (GameSetting.Dish_Bugger_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    CreamData.SetValues("DishWaffle", GameSetting.Dish_Bugger_Num);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = GameSetting.Dish_Bugger_Num;
                    productName = "Dish Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.CookieDish:
                // The cookie dish count is saved under DishCookie and sets how many entries
                // FoodManager9's Dish_Cookie loop covers.
                if (GameSetting.Dish_Hotdog_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    CreamData.SetValues("DishCookie", GameSetting.Dish_Hotdog_Num);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = GameSetting.Dish_Hotdog_Num;
                    productName = "Dish Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Waffle:
                // The ingredient branches raise a CreamData level that FoodManager9 builds into
                // sprite keys; for example, WaffleUp 3 picks waffle-bowl3 for the button.
                if (CreamData.WaffleUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.WaffleUp++;
                    CreamData.SetValues("WaffleUp", CreamData.WaffleUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.WaffleUp;
                    productName = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.CookieDough:
                if (CreamData.CookieUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.CookieUp++;
                    CreamData.SetValues("CookieUp", CreamData.CookieUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.CookieUp;
                    productName = "Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Sauce:
                if (CreamData.SauceUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.SauceUp++;
                    CreamData.SetValues("SauceUp", CreamData.SauceUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.SauceUp;
                    productName = "Tomato";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.CreamWaffle:
                // CreamWaffleUp also feeds the waffle top key and the choice of top-cream4 in
                // FoodManager9.
                if (CreamData.CreamWaffleUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.CreamWaffleUp++;
                    CreamData.SetValues("CreamWaffleUp", CreamData.CreamWaffleUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.CreamWaffleUp;
                    productName = "Ketchup";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.BeerMachine:
                // Besides the level, setNew is saved as TimeBeer. The new level makes FoodManager9
                // show the soda machine at index BeerMachineUp - 1.
                if (CreamData.BeerMachineUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.BeerMachineUp++;
                    CreamData.SetValues("BeerMachineUp", CreamData.BeerMachineUp);
                    CreamData.SetValues("TimeBeer", setNew);
                    CreamData.TimeBeer = setNew;

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.BeerMachineUp;
                    productName = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Beer:
                // BeerUp selects the beer sprite that order icons with id 7 display.
                if (CreamData.BeerUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.BeerUp++;
                    CreamData.SetValues("BeerUp", CreamData.BeerUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.BeerUp;
                    productName = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Cherry:
                // Once CherryUp reaches 3, FoodManager9 uses top-cream4 whenever cream waffle is
                // above level 1.
                if (CreamData.CherryUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.CherryUp++;
                    CreamData.SetValues("CherryUp", CreamData.CherryUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.CherryUp;
                    productName = "Cheese";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.CreamCookie:
                if (CreamData.CreamCookieUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.CreamCookieUp++;
                    CreamData.SetValues("CreamCookieUp", CreamData.CreamCookieUp);

                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.CreamCookieUp;
                    productName = "Lettuce";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Chocolate:
                // Chocolate and sprinkles follow the same pattern; FoodManager9 shows their
                // buttons only when FoodID2 is at least 2 and 3 respectively.
                if (CreamData.ChocolateUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.ChocolateUp++;
                    CreamData.SetValues("ChocolateUp", CreamData.ChocolateUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.ChocolateUp;
                    productName = "Machine";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type9.Sprinkes:
                if (CreamData.SprinkesUp == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    CreamData.SprinkesUp++;
                    CreamData.SetValues("SprinkesUp", CreamData.SprinkesUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    _upgradeLevelForNewItem = CreamData.SprinkesUp;
                    productName = "Fried";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
        }

        // The refresh runs once per successful purchase, after the switch, whichever branch
        // succeeded.
        if (buySuccessful)
        {
            // Passes the gem price as price1 and the coin price as price2, together with the level
            // after the upgrade.
            TrackEvent(productName, _priceGem, _price, _upgradeLevelForNewItem);
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(9);
            // Every upgrade item is refreshed. The one whose idProduct equals idProductItem gets
            // updateGrade and the effect; all others get updateState.
            for (int st = 0; st < UpgradeManage.intance.productUpgrade9.Length; st++)
            {
                if (UpgradeManage.intance.productUpgrade9[st].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade9[st].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade9[st].gameObject;
                    // A temporary Canvas with override sorting order 2 draws the item above its
                    // neighbours; it is destroyed together with the star effect one second after
                    // the effect appears.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect and is cleared only in the delayed call
                    // below.
                    UpgradeManage.isEffectUpgrade = true;
                    // The item grows to 1.2 over 0.3 s with easeInBack and returns to 1 over
                    // another 0.3 s. It then spawns the star effect 20 units above the item and
                    // plays the gift sound.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {
                        LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                        {
                            GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                            // Assigning transform.parent keeps world values, so the local scale
                            // and position are set right after it.
                            starUpgrade.transform.parent = item.transform;
                            starUpgrade.transform.localScale = Vector3.one;
                            starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                            starUpgrade.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                            // After one second the effect object and the temporary Canvas are
                            // removed.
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
                    UpgradeManage.intance.productUpgrade9[st].updateState();
                }
            }
            // Called after the loop so the recommendation reflects the new state of every item.
            UpgradeManage.intance.updateRecomentShow();
        }
        else
        {
            // During the tutorial the button stays disabled after a failed attempt.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }

    /// <summary>
    /// Hides the backdrop at once and scales the panel to endScale. The object is deactivated only
    /// when that tween completes, and the tween ignores the time scale.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).
            OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Forwards to GameSetting.gemPopupShow.
    /// </summary>
    public void gemPopupShow()
    {
        GameSetting.gemPopupShow();
    }
    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    /// <summary>
    /// Pays directly when both balances cover the prices. Otherwise it values the spare gems at
    /// exchangeRate coins each; if coins plus that value cover _price, it spends all the coins and
    /// converts the coin shortfall into gems using integer division. Example with rate 10, 450
    /// coins, 10 gems and prices 500 and 2: the spare gems are worth 80, 530 covers 500, and
    /// BuyUpgrade(450, 5 + 2) runs.
    /// </summary>
    private bool OnCaculateCoinUpgrade()
    {
        int _coin = GameConstan.GetCoin();
        int _gem = GameConstan.GetGem();
        int exchangedGems = (_gem - _priceGem) * GameConstan.exchangeRate;
        int exchangedCoins = (_price - _coin) / GameConstan.exchangeRate;
        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else if (_coin + exchangedGems >= _price)
        {
            GameConstan.BuyUpgrade(_coin, exchangedCoins + _priceGem, true);
            return true;
        }
        else
        {
            return false;
        }
    }
}
