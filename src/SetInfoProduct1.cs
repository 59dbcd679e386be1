/*
 * Carries out one Mexican upgrade bought from the popup. OnEnable pops the panel in, and Upgrade
 * closes it, checks the item's cap of 3 and its coin and gem price, raises the level and hands it
 * to MexicanData.SetValues. The pans and dishes keep their levels in GameSetting counters;
 * Round_Pan_Num and Dish_Bugger_Num are the same counters the burger popup raises. The fillings,
 * sides and machines keep theirs in MexicanData fields. On success the top bar and every card in
 * UpgradeManage.productUpgrade1 are refreshed, and the card matching idProductItem plays a
 * grow-and-star effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the Mexican upgrade screen (scene 8), filled by DragProductUpgrade1. Every item
/// goes up to level 3; levels are kept through MexicanData under the keys the cards read.
/// </summary>
public class SetInfoProduct1 : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in Upgrade, and with it the counter, the save key and whether setNew is
    /// stored.
    /// </summary>
    public Product_Type1 _typeName;
    /// <summary>
    /// Only the two pans use setNew, as MexicanData.TimeBurrito or TimeTaco. The player needs both
    /// _price coins and _priceGem gems, unless the purchase is a converted one.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Set only in Upgrade and reset on every OnEnable, so a purchase from an earlier opening does
    /// not count.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Matched against each card's idProduct in productUpgrade1. If no card matches, nothing
    /// animates, but every card still gets updateState.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Holds isBuyConvert, which lets a single upgrade through without the money check, and shows
    /// the convert popup when funds are short.
    /// </summary>
    public DragProductUpgrade1 dragProduct;

    /// <summary>
    /// Each activation restarts the show animation from zero scale: an OutBack pop to startScale,
    /// then a settle to realScale. SetUpdate(true) keeps both tweens on unscaled time.
    /// </summary>
    private void OnEnable()
    {
        // Cleared here so the success block in Upgrade reacts only to a purchase made during this
        // opening.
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
        // Disabled at once so a repeated tap cannot upgrade twice. It comes back only after a
        // failed purchase outside the tutorial.
        btnUprgade.enabled = false;
        // The close starts before the outcome is known, so the popup closes even when the convert
        // popup follows.
        Closed();
        SoundManager.instance.SoundButtonClick();
        switch (_typeName)
        {
            case Product_Type1.Pan_Burrito:
                // The burrito pan reuses GameSetting.Round_Pan_Num with a cap of 3. At the cap the
                // method returns here, with the popup closing, the button disabled and no charge.
                if (GameSetting.Round_Pan_Num >= 3) return;
                // Example: with 300 coins and 5 gems, a price of 250 coins and 5 gems passes. With
                // 4 gems it fails and the convert popup opens. isBuyConvert set to true skips both
                // checks.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Round_Pan_Num++;
                    // Saved under the Mexican key PanBurrito, not the burger's Pan1, even though
                    // the counter is shared.
                    MexicanData.SetValues("PanBurrito", GameSetting.Round_Pan_Num);
                    // A pan upgrade also stores its new time; setNew becomes TimeBurrito here and
                    // TimeTaco for the taco pan.
                    MexicanData.TimeBurrito = setNew;
                    // A paid purchase passes the price to GameConstan.BuyUpgrade. A converted one
                    // only clears isBuyConvert, so the next upgrade must pass the money check
                    // again.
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
            case Product_Type1.Pan_Taco:
                // The taco pan keeps its level in GameSetting.Square_Pan_Num and saves it as
                // PanTaco.
                if (GameSetting.Square_Pan_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Square_Pan_Num++;
                    MexicanData.SetValues("PanTaco", GameSetting.Square_Pan_Num);
                    MexicanData.TimeTaco = setNew;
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
            case Product_Type1.Dish_Burrito:
                // The burrito dish keeps its level in GameSetting.Dish_Bugger_Num and saves it as
                // DishBurrito.
                if (GameSetting.Dish_Bugger_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Bugger_Num++;
                    MexicanData.SetValues("DishBurrito", GameSetting.Dish_Bugger_Num);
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
            case Product_Type1.Dish_Taco:
                // The taco dish keeps its level in GameSetting.Dish_Hotdog_Num and saves it as
                // DishTaco.
                if (GameSetting.Dish_Hotdog_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    MexicanData.SetValues("DishTaco", GameSetting.Dish_Hotdog_Num);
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
            case Product_Type1.Burrito:
                // From here on, levels live in MexicanData fields, each saved under a key spelled
                // like its field, e.g. BurritoUp. None of these items store setNew.
                if (MexicanData.BurritoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.BurritoUp++;
                    MexicanData.SetValues("BurritoUp", MexicanData.BurritoUp);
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
            case Product_Type1.Taco:
                if (MexicanData.TacoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.TacoUp++;
                    MexicanData.SetValues("TacoUp", MexicanData.TacoUp);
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
            case Product_Type1.MeatBurrito:
                // The burrito and taco fillings have separate counters, MeatBurritoUp and
                // MeatTacoUp.
                if (MexicanData.MeatBurritoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.MeatBurritoUp++;
                    MexicanData.SetValues("MeatBurritoUp", MexicanData.MeatBurritoUp);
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
            case Product_Type1.MeatTaco:
                if (MexicanData.MeatTacoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.MeatTacoUp++;
                    MexicanData.SetValues("MeatTacoUp", MexicanData.MeatTacoUp);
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
            case Product_Type1.Salad:
                if (MexicanData.SaladUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.SaladUp++;
                    MexicanData.SetValues("SaladUp", MexicanData.SaladUp);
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
            case Product_Type1.Cheese:
                if (MexicanData.CheeseUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.CheeseUp++;
                    MexicanData.SetValues("CheeseUp", MexicanData.CheeseUp);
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
            case Product_Type1.Soda:
                if (MexicanData.SodaUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.SodaUp++;
                    MexicanData.SetValues("SodaUp", MexicanData.SodaUp);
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
            case Product_Type1.Rice:
                if (MexicanData.RiceUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.RiceUp++;
                    MexicanData.SetValues("RiceUp", MexicanData.RiceUp);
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
            case Product_Type1.Tomato:
                if (MexicanData.TomatoUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.TomatoUp++;
                    MexicanData.SetValues("TomatoUp", MexicanData.TomatoUp);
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
            case Product_Type1.Guacamole:
                // The field and key are spelled GuacamolUp, without the final e of the enum value.
                // The key string must match whatever reads it back.
                if (MexicanData.GuacamolUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.GuacamolUp++;
                    MexicanData.SetValues("GuacamolUp", MexicanData.GuacamolUp);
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
            case Product_Type1.SodaMachine:
                // The machines follow the same rule as the ingredients: a cap of 3 and a key named
                // after the field.
                if (MexicanData.SodaMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.SodaMachineUp++;
                    MexicanData.SetValues("SodaMachineUp", MexicanData.SodaMachineUp);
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
            case Product_Type1.GuacamoleMachine:
                if (MexicanData.GuacamolMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    MexicanData.GuacamolMachineUp++;
                    MexicanData.SetValues("GuacamolMachineUp", MexicanData.GuacamolMachineUp);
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

        // Runs only when one branch completed a purchase. An early return at a cap never gets
        // here.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            // Reports the upgrade with argument 4; the burger popup passes 1.
            UnityAnalyticsManager.Upgrade_made(4);
            // Every card in productUpgrade1 is visited. The bought card gets updateGrade and the
            // effect, the rest get updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade1[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade1[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade1[i].gameObject;
                    // A temporary Canvas with overrideSorting and order 2 lifts the card above its
                    // siblings during the effect. It is destroyed in the delayed call.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true from here until the delayed call, about 0.3 + 0.3 + 1 seconds
                    // later.
                    UpgradeManage.isEffectUpgrade = true;
                    // The card grows to 1.2 with easeInBack, then shrinks back to 1 over another
                    // 0.3 seconds. setUseEstimatedTime(true) makes both steps ignore the time
                    // scale.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                // The star appears only after the card is back at full size.
                                // Parenting it to the card and setting localPosition puts it 20
                                // units above the card's centre, whatever position Instantiate was
                                // given.
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                // After one second the star and the Canvas are destroyed and
                                // isEffectUpgrade is cleared together.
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
                    UpgradeManage.intance.productUpgrade1[i].updateState();
                }
            }

            // Runs once, after every card has its new grade or state.
            UpgradeManage.intance.updateRecomentShow();
            // After a purchase the button stays disabled; the next activation of the popup enables
            // it again.
            btnUprgade.enabled = false;
        }
        else
        {
            // During the upgrade tutorial a failed purchase leaves the button disabled.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    public void Closed()
    {
        // The backdrop hides at once, while the panel shrinks to endScale on unscaled time.
        bgBlack.SetActive(false);
        // The object is deactivated only when the shrink tween completes, so the next activation
        // runs OnEnable and its reset again.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
