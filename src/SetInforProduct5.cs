/*
 * Runs the purchase step of an item upgrade popup: OnEnable pops the panel in, and the upgrade
 * button calls Upgrade. Upgrade closes the panel and uses _typeName to pick one level counter in
 * GameSetting. If that item is below level 3 and the player can pay in coins and gems, or
 * dragProduct.isBuyConvert is set, it raises the counter, saves it to PlayerPrefs and charges the
 * price. A successful purchase then refreshes the top bar and every card in
 * UpgradeManage.intance.productUpgrade5, and plays a grow-and-star effect on the card whose
 * idProduct equals idProductItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the seafood upgrade screen (scene 18), filled by DragProductUpgrade5. Every
/// item goes up to level 3; levels are kept under the keys the seafood cards read (FishPan,
/// FishUp...).
/// </summary>
public class SetInforProduct5 : MonoBehaviour
{
    /// <summary>
    /// Selects the counter, the PlayerPrefs key and, for three types, the timing value that Upgrade
    /// changes. A value that matches no case changes nothing and leaves buySuccessful false.
    /// </summary>
    public Product_Type5 _typeName;
    /// <summary>
    /// setNew is copied into a GameSetting timing value only by the FishPan, ShrimpPan and
    /// SoupMachine branches. _price and _priceGem are the coin and gem costs, and both must be
    /// covered unless a converted purchase is pending.
    /// </summary>
    public int setNew, _price, _priceGem;
    /// <summary>
    /// Reset in OnEnable and set true only inside a branch that applied the upgrade, so it
    /// describes the current opening of the popup.
    /// </summary>
    private bool buySuccessful;
    public Text nameItem;
    /// <summary>
    /// Compared with the idProduct of each card in productUpgrade5 to find the card that gets the
    /// upgrade effect. If no card matches, every card only gets updateState.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    /// <summary>
    /// Supplies the isBuyConvert flag and ShowConvertPopup. Every branch below level 3 reads it, so
    /// it must be assigned before Upgrade runs.
    /// </summary>
    public DragProductUpgrade5 dragProduct;

    /// <summary>
    /// Runs each time the popup is activated, including after Closed deactivated it, so the state
    /// for each opening is reset here.
    /// </summary>
    private void OnEnable()
    {
        buySuccessful = false;
        // Re-enables the button, which Upgrade leaves disabled after a purchase. Without this, a
        // reopened popup could not be pressed.
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        // The panel starts at zero scale so the tween below grows it from nothing. The root
        // transform is reset to one separately.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // Two-stage pop-in: the panel grows to startScale with an OutBack overshoot, then settles
        // to realScale. SetUpdate(true) makes both tweens ignore Time.timeScale, so the popup
        // still animates while the game is paused.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    /// <summary>
    /// Called by the upgrade button. The button is disabled and the close tween started before any
    /// check, so a second tap cannot buy twice, and the popup closes whether or not the purchase
    /// goes through.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        // Closed only starts a tween, and the object is deactivated when that tween completes. The
        // rest of this method therefore still runs now, with the current field values.
        Closed();
        SoundManager.instance.SoundButtonClick();
        switch (_typeName)
        {
            case Product_Type5.FishPan:
                // At level 3 or above the method returns here. Nothing is charged or saved, the
                // close tween keeps running, and the button stays disabled until the next
                // OnEnable.
                if (GameSetting.Round_Pan_Num >= 3) return;
                // Passes when both currencies cover the cost, or when a converted purchase is
                // pending. Example: coins 500, gems 0, _price 300, _priceGem 0 passes; with coins
                // 200 it fails and the convert popup opens instead.
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    // The level is raised before it is saved, so from level 2 the stored value
                    // becomes 3, and the next call stops at the cap check.
                    GameSetting.Round_Pan_Num++;
                    PlayerPrefs.SetInt("FishPan", GameSetting.Round_Pan_Num);
                    // Here setNew replaces the fish timing value; the level itself changes only
                    // through the increment above.
                    GameSetting.TimeFish = setNew;
                    // A pending converted purchase is used up instead of charging. The flag is
                    // reset so the next purchase is checked against coins and gems again.
                    if (dragProduct.isBuyConvert == false)
                    {
                        // Coins and gems are charged only after the new level is saved. Every
                        // branch passes true as the third argument.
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
                    // The player cannot pay, so control passes to the convert popup. buySuccessful
                    // stays false, and the code after the switch re-enables the button.
                    dragProduct.ShowConvertPopup();
                }

                break;
            case Product_Type5.ShrimpPan:
                // Same sequence as FishPan, with Square_Pan_Num as the counter and TimeShrimp
                // receiving setNew.
                if (GameSetting.Square_Pan_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Square_Pan_Num++;
                    PlayerPrefs.SetInt("ShrimpPan", GameSetting.Square_Pan_Num);
                    GameSetting.TimeShrimp = setNew;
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
            case Product_Type5.FishPlate:
                // The plate branches store no timing value; only the level and its key change.
                if (GameSetting.Dish_Bugger_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Bugger_Num++;
                    // The key and the counter have different names (FishPlate and
                    // Dish_Bugger_Num), so a search by one name will not find the other.
                    PlayerPrefs.SetInt("FishPlate", GameSetting.Dish_Bugger_Num);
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
            case Product_Type5.ShrimpPlate:
                if (GameSetting.Dish_Hotdog_Num >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    PlayerPrefs.SetInt("ShrimpPlate", GameSetting.Dish_Hotdog_Num);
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
            case Product_Type5.Fish:
                // The ingredient and drink branches from here follow the same check, increment,
                // save and charge sequence, each with its own counter and key. They store no
                // timing value.
                if (GameSetting.FishUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.FishUp++;
                    PlayerPrefs.SetInt("FishUp", GameSetting.FishUp);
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
            case Product_Type5.Shrimp:
                if (GameSetting.ShrimpUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.ShrimpUp++;
                    PlayerPrefs.SetInt("ShrimpUp", GameSetting.ShrimpUp);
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
            case Product_Type5.Salad:
                if (GameSetting.SaladsUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.SaladsUp++;
                    PlayerPrefs.SetInt("SaladsUp", GameSetting.SaladsUp);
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
            case Product_Type5.Mazine:
                if (GameSetting.MazineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.MazineUp++;
                    PlayerPrefs.SetInt("MazineUp", GameSetting.MazineUp);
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
            case Product_Type5.Cola:
                // The Cola branch counts in Soda3Up and saves under a key with the same name.
                if (GameSetting.Soda3Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Soda3Up++;
                    PlayerPrefs.SetInt("Soda3Up", GameSetting.Soda3Up);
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
            case Product_Type5.ColaMachine:
                // The enum value ColaMachine maps to the counter and key CokeMachineUp.
                if (GameSetting.CokeMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.CokeMachineUp++;
                    PlayerPrefs.SetInt("CokeMachineUp", GameSetting.CokeMachineUp);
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
            case Product_Type5.Lemon:
                if (GameSetting.LemondUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.LemondUp++;
                    PlayerPrefs.SetInt("LemondUp", GameSetting.LemondUp);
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
            case Product_Type5.Lettuce:
                if (GameSetting.Lettuce2Up >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.Lettuce2Up++;
                    PlayerPrefs.SetInt("Lettuce2Up", GameSetting.Lettuce2Up);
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
            case Product_Type5.SoupMachine:
                if (GameSetting.SoupMachineUp >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.SoupMachineUp++;
                    PlayerPrefs.SetInt("SoupMachineUp", GameSetting.SoupMachineUp);
                    // SoupMachine is the only branch after the plates that also stores setNew,
                    // here into TimeSoup2.
                    GameSetting.TimeSoup2 = setNew;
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
            case Product_Type5.Soup:
                if (GameSetting.SoupUp2 >= 3) return;
                if ((GameConstan.GetCoin() >= _price
                        && GameConstan.GetGem() >= _priceGem)
                    || dragProduct.isBuyConvert == true)
                {
                    GameSetting.SoupUp2++;
                    PlayerPrefs.SetInt("SoupUp2", GameSetting.SoupUp2);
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

        // Everything below runs only after a paid or converted upgrade. The button stays disabled
        // on success and is re-enabled on failure, except during the tutorial.
        if (buySuccessful)
        {
            // Refreshes the currency display and the upgrade indicator on the top bar after the
            // charge.
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(8);
            // Goes through every card of this screen. The matching card is redrawn at its new
            // grade and animated, and every other card gets updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade5[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade5[i].updateGrade();
                    var item = UpgradeManage.intance.productUpgrade5[i].gameObject;
                    // A Canvas with overrideSorting and sortingOrder 2 draws the card above its
                    // siblings while it scales. The delayed call below removes it again.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect, about 0.3 s up, 0.3 s down and then 1 s for
                    // the star, and is cleared only in the last callback.
                    UpgradeManage.isEffectUpgrade = true;
                    // Grows the card to 1.2 times in x and y over 0.3 s, then back to one.
                    // setUseEstimatedTime(true) keeps these LeanTween tweens running when
                    // Time.timeScale is zero.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
                        .setEase(LeanTweenType.easeInBack).setOnComplete(delegate ()
                        {
                            LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                // The star effect is a new copy of the shared FxUpgradeItem
                                // prefab. The world position given here is replaced by the local
                                // position set after parenting.
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one,
                                    Quaternion.identity);
                                // The card is made the parent first, so the scale and the offset
                                // of 20 units up are measured in the card's own space.
                                starUpgrade.transform.parent = item.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                // Activated explicitly, so the copy shows even if the prefab
                                // itself is inactive.
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                // After 1 s the star copy and the temporary Canvas are destroyed,
                                // and the effect flag is cleared.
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
                    UpgradeManage.intance.productUpgrade5[i].updateState();
                }
            }

            // Called once, after all cards are refreshed, so the recommendation reflects the new
            // level.
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // During the tutorial the button stays disabled after a failed purchase.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    /// <summary>
    /// Also called from the start of Upgrade. The popup is deactivated only when the endScale tween
    /// finishes after timeClose, and like the opening tween it ignores Time.timeScale.
    /// </summary>
    public void Closed()
    {
        // The dark backdrop is hidden at once, before the panel finishes shrinking.
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
