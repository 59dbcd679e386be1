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
    public Product_Type8 _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    public DragProductUpgrade8 dragProduct;

    private void OnEnable()
    {
        buySuccessful = false;
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        // Zero scale, overshoot to startScale, settle at realScale; SetUpdate(true) keeps it
        // running while the game is paused.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    /// <summary>
    /// Closes the popup, then buys the next level of _typeName when it is below its cap and
    /// either the coins and gems are there or a convert purchase already paid for it
    /// (isBuyConvert, used once). Too little money opens the convert popup instead.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        Closed();
        SoundManager.instance.SoundButtonClick();
        int level = GetLevel();
        if (level >= GetMaxLevel())
        {
            return;
        }
        if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
        {
            SetLevel(level + 1);
            if (!dragProduct.isBuyConvert)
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

        // On success the bought card is regraded with the pulse and star effect and every other
        // card rechecks what it can afford.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(2);
            for (int i = 0; i < UpgradeManage.intance.productUpgrade8.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade8[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade8[i].updateGrade();
                    PlayEffect(UpgradeManage.intance.productUpgrade8[i].gameObject);
                }
                else
                {
                    UpgradeManage.intance.productUpgrade8[i].updateState();
                }
            }
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // During the upgrade tutorial the button stays off after a failed buy.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    /// <summary>
    /// The card grows and shrinks above its neighbours (a temporary Canvas), then shows the star
    /// effect for one second; isEffectUpgrade blocks the cards until it is over.
    /// </summary>
    private void PlayEffect(GameObject item)
    {
        item.AddComponent<Canvas>();
        item.GetComponent<Canvas>().overrideSorting = true;
        item.GetComponent<Canvas>().sortingOrder = 2;
        UpgradeManage.isEffectUpgrade = true;
        LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
            .setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(() =>
                {
                    var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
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

    /// <summary>
    /// The saved level of _typeName, as its upgrade card loaded it.
    /// </summary>
    private int GetLevel()
    {
        switch (_typeName)
        {
            case Product_Type8.PanCake:
                return GameSetting.Round_Pan_Num;
            case Product_Type8.PanCanolli:
                return GameSetting.Square_Pan_Num;
            case Product_Type8.DishCake:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type8.DishCanolli:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type8.Cream:
                return CakeShopData.CreamUp;
            case Product_Type8.Vanilla:
                return CakeShopData.VanillaUp;
            case Product_Type8.Canolli:
                return CakeShopData.CanolliUp;
            case Product_Type8.WhiteIcing:
                return CakeShopData.WhiteUp;
            case Product_Type8.PinkIcing:
                return CakeShopData.PinkUp;
            case Product_Type8.Blueburry:
                return CakeShopData.BlueBurryUp;
            case Product_Type8.ChocolateFlake:
                return CakeShopData.ChocolateFlakeUp;
            case Product_Type8.ChocolateIcing:
                return CakeShopData.ChocolateIcingUp;
            case Product_Type8.Strawberry:
                return CakeShopData.StrawBerryUp;
            case Product_Type8.CreamMachine:
                return CakeShopData.CreamMachineUp;
            case Product_Type8.CoffeeMachine:
                return CakeShopData.CanolliMachineUp;
        }
        return int.MaxValue;
    }

    private int GetMaxLevel()
    {
        return 3;
    }

    /// <summary>
    /// Stores the new level in memory and under the key its upgrade card and the level setup
    /// read; a new pan also takes the cook time shown in the popup (setNew).
    /// </summary>
    private void SetLevel(int level)
    {
        switch (_typeName)
        {
            case Product_Type8.PanCake:
                GameSetting.Round_Pan_Num = level;
                CakeShopData.SetValues("PanVanillaUp", level);
                CakeShopData.TimeVanilla = setNew;
                break;
            case Product_Type8.PanCanolli:
                GameSetting.Square_Pan_Num = level;
                CakeShopData.SetValues("PanCanolli", level);
                CakeShopData.TimeCanolli = setNew;
                break;
            case Product_Type8.DishCake:
                GameSetting.Dish_Bugger_Num = level;
                CakeShopData.SetValues("DishCakeUp", level);
                break;
            case Product_Type8.DishCanolli:
                GameSetting.Dish_Hotdog_Num = level;
                CakeShopData.SetValues("DishCanolliUp", level);
                break;
            case Product_Type8.Cream:
                CakeShopData.CreamUp = level;
                CakeShopData.SetValues("CreamUp", level);
                break;
            case Product_Type8.Vanilla:
                CakeShopData.VanillaUp = level;
                CakeShopData.SetValues("VanillaUp", level);
                break;
            case Product_Type8.Canolli:
                CakeShopData.CanolliUp = level;
                CakeShopData.SetValues("CanolliUp", level);
                break;
            case Product_Type8.WhiteIcing:
                CakeShopData.WhiteUp = level;
                CakeShopData.SetValues("WhiteUp", level);
                break;
            case Product_Type8.PinkIcing:
                CakeShopData.PinkUp = level;
                CakeShopData.SetValues("PinkUp", level);
                break;
            case Product_Type8.Blueburry:
                CakeShopData.BlueBurryUp = level;
                CakeShopData.SetValues("BlueBurryUp", level);
                break;
            case Product_Type8.ChocolateFlake:
                CakeShopData.ChocolateFlakeUp = level;
                CakeShopData.SetValues("ChocolateFlakeUp", level);
                break;
            case Product_Type8.ChocolateIcing:
                CakeShopData.ChocolateIcingUp = level;
                CakeShopData.SetValues("ChocolateIcingUp", level);
                break;
            case Product_Type8.Strawberry:
                CakeShopData.StrawBerryUp = level;
                CakeShopData.SetValues("StrawBerryUp", level);
                break;
            case Product_Type8.CreamMachine:
                CakeShopData.CreamMachineUp = level;
                CakeShopData.SetValues("CreamMachineUp", level);
                break;
            case Product_Type8.CoffeeMachine:
                CakeShopData.CanolliMachineUp = level;
                CakeShopData.SetValues("CanolliMachineUp", level);
                break;
        }
    }

    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
