/*
 * Runs the purchase step of a second upgrade popup, with the same flow as the seafood version but
 * driven by Product_Type7, DragProductUpgrade7 and the productUpgrade7 cards. Upgrade closes the
 * panel, checks the chosen item's level against 3, then checks whether coins and gems cover the
 * price or dragProduct.isBuyConvert is set. If so, it raises one GameSetting counter, saves it and
 * charges the player. Several counters (Round_Pan_Num, Square_Pan_Num, Dish_Bugger_Num,
 * Dish_Hotdog_Num) are the same static fields the seafood popup raises, but they are saved under
 * different PlayerPrefs keys. No branch here writes a timing value.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the subway (deli) upgrade screen (scene 12), filled by DragProductUpgrade7.
/// Every item goes up to level 3; levels are kept under the keys the subway cards and the map read
/// (SubwayPan, DonutPan7, Bun7Up...).
/// </summary>
public class SetInforProduct7 : MonoBehaviour
{
    /// <summary>
    /// Selects which counter and PlayerPrefs key Upgrade changes. An enum value with no case leaves
    /// buySuccessful false, so the button is re-enabled outside the tutorial.
    /// </summary>
    public Product_Type7 _typeName;
    /// <summary>
    /// The coin and gem costs are both required in full unless a converted purchase is pending.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Reset on each opening and set true only when a branch applied the upgrade, so it decides
    /// whether the card refresh and effect run.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Matched against idProduct on the productUpgrade7 cards. Only the matching card is animated;
    /// all others get updateState.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Every branch below the level cap reads isBuyConvert from it or calls ShowConvertPopup on it,
    /// so it must be assigned in the scene.
    /// </summary>
    public DragProductUpgrade7 dragProduct;

    /// <summary>
    /// Because Closed deactivates the object, this runs again on every reopening and undoes what
    /// the last purchase left behind.
    /// </summary>
    private void OnEnable()
    {
        buySuccessful = false;
        // Undoes the disabling done in Upgrade, so a reopened popup accepts taps again.
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        // The panel is collapsed to zero before the pop-in, so each opening starts from the same
        // size.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // Grows the panel to startScale with an overshooting ease, then to realScale. Both tweens
        // ignore Time.timeScale through SetUpdate(true).
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    /// <summary>
    /// Bound to the upgrade button. Disabling the button and starting the close tween come first,
    /// so a repeated tap cannot run a second purchase.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        // Starts the shrink tween only; the object stays active, and the rest of this method runs
        // in the same frame.
        Closed();
        SoundManager.instance.SoundButtonClick();
        switch (_typeName)
        {
            case Product_Type7.SubwayPan:
                // Already at level 3 or more: returns without charging or saving. The closing
                // popup keeps its button disabled until it is opened again.
                if (GameSetting.Round_Pan_Num >= 3) return;
                // Example: with 1000 coins, 5 gems, _price 800 and _priceGem 10, the gem check
                // fails. Unless isBuyConvert is set, the convert popup is shown instead.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // Shares the static counter with the seafood FishPan branch; only the key
                    // written below differs.
                    GameSetting.Round_Pan_Num++;
                    // Saving right after the increment keeps the stored level equal to the
                    // counter, for example 1 becomes 2 in both.
                    PlayerPrefs.SetInt("SubwayPan", GameSetting.Round_Pan_Num);
                    // When a converted purchase is pending, no coins or gems are charged, and the
                    // flag is cleared so it counts for one purchase only.
                    if (dragProduct.isBuyConvert == false)
                    {
                        // Charging happens after the save. A purchase that passed the check is
                        // charged exactly once, here.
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
                    // buySuccessful stays false, so the code after the switch skips the card
                    // refresh and re-enables the button outside the tutorial.
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type7.DonutPan:
                // Same sequence as SubwayPan, reusing the Square_Pan_Num counter.
                if (GameSetting.Square_Pan_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Square_Pan_Num++;
                    // The key carries a 7 suffix that the counter name does not.
                    PlayerPrefs.SetInt("DonutPan7", GameSetting.Square_Pan_Num);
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
            case Product_Type7.SubwayDish:
                if (GameSetting.Dish_Bugger_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Bugger_Num++;
                    // The plate counter Dish_Bugger_Num is saved under SubwayDish.
                    PlayerPrefs.SetInt("SubwayDish", GameSetting.Dish_Bugger_Num);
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
            case Product_Type7.DonutDish:
                if (GameSetting.Dish_Hotdog_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    // The key DishDonut7 differs in word order from the enum value DonutDish; it
                    // must be matched exactly wherever the level is read back.
                    PlayerPrefs.SetInt("DishDonut7", GameSetting.Dish_Hotdog_Num);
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
            case Product_Type7.Bun:
                // The ingredient branches from here each use a counter whose name matches its key,
                // with the same cap of 3.
                if (GameSetting.Bun7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Bun7Up++;
                    PlayerPrefs.SetInt("Bun7Up", GameSetting.Bun7Up);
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
            case Product_Type7.Donut:
                if (GameSetting.Donut7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Donut7Up++;
                    PlayerPrefs.SetInt("Donut7Up", GameSetting.Donut7Up);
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
            case Product_Type7.Salad:
                if (GameSetting.Salad7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Salad7Up++;
                    PlayerPrefs.SetInt("Salad7Up", GameSetting.Salad7Up);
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
            case Product_Type7.Meat:
                if (GameSetting.Meat7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Meat7Up++;
                    PlayerPrefs.SetInt("Meat7Up", GameSetting.Meat7Up);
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
            case Product_Type7.Cola:
                // The drink counter here is Soda7Up, separate from the Soda3Up counter used by the
                // seafood popup.
                if (GameSetting.Soda7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Soda7Up++;
                    PlayerPrefs.SetInt("Soda7Up", GameSetting.Soda7Up);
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
            case Product_Type7.ColaMachine:
                // Each machine branch has its own counter, so a machine's level is independent of
                // the drink or soup it makes.
                if (GameSetting.MachineSoda7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.MachineSoda7Up++;
                    PlayerPrefs.SetInt("MachineSoda7Up", GameSetting.MachineSoda7Up);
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
            case Product_Type7.Cheese:
                if (GameSetting.Cheese7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Cheese7Up++;
                    PlayerPrefs.SetInt("Cheese7Up", GameSetting.Cheese7Up);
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
            case Product_Type7.Tomato:
                if (GameSetting.Tomato7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Tomato7Up++;
                    PlayerPrefs.SetInt("Tomato7Up", GameSetting.Tomato7Up);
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
            case Product_Type7.SoupMachine:
                // Same cap and sequence as the other machine branch, with MachineSoup7Up as both
                // counter and key.
                if (GameSetting.MachineSoup7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.MachineSoup7Up++;
                    PlayerPrefs.SetInt("MachineSoup7Up", GameSetting.MachineSoup7Up);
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
            case Product_Type7.Soup:
                if (GameSetting.Soup7Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Soup7Up++;
                    PlayerPrefs.SetInt("Soup7Up", GameSetting.Soup7Up);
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

        // Runs only when a branch applied the upgrade. A failed or capped purchase never reaches
        // the card refresh or the effect.
        if (buySuccessful)
        {
            // The top bar is refreshed after the charge, so it shows the reduced coins and gems.
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(6);
            // Each card of this screen is visited once. The matching card gets updateGrade and the
            // effect; all others get updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade7[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade7[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade7[i].gameObject;
                    // Adds a temporary Canvas with overrideSorting and sortingOrder 2, so the
                    // scaled card draws over its neighbours. It is destroyed 1 s after the star
                    // appears.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true from the start of the scale-up until the final delayed cleanup,
                    // roughly 1.6 s in total.
                    UpgradeManage.isEffectUpgrade = true;
                    // Scales to 1.2 with easeInBack over 0.3 s, then back to one over 0.3 s. Both
                    // steps use estimated time, so they run even at zero timeScale.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                // Creates a fresh copy of FxUpgradeItem for each upgrade; the
                                // delayed call below destroys it.
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                // Parenting before setting local values places the star 20 units
                                // above the card's pivot at the card's scale.
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                // One second later the star copy and the sorting Canvas are
                                // removed, and isEffectUpgrade returns to false.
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
                    UpgradeManage.intance.productUpgrade7[i].updateState();
                }
            }

            // Runs after the loop, so the recommendation sees every card already refreshed.
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // In the tutorial the button is left disabled even after a failed purchase.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    /// <summary>
    /// Shrinks the panel to endScale over timeClose while ignoring Time.timeScale, and deactivates
    /// the popup only when that tween completes.
    /// </summary>
    public void Closed()
    {
        // The backdrop disappears immediately, while the panel is still animating out.
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
