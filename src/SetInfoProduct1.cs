using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the Mexican upgrade screen (scene 8), filled by DragProductUpgrade1. Every item
/// goes up to level 3; levels are kept through MexicanData under the keys the cards read.
/// </summary>
public class SetInfoProduct1 : MonoBehaviour
{
    public Product_Type1 _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    public DragProductUpgrade1 dragProduct;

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
            UnityAnalyticsManager.Upgrade_made(4);
            for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade1[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade1[i].updateGrade();
                    PlayEffect(UpgradeManage.intance.productUpgrade1[i].gameObject);
                }
                else
                {
                    UpgradeManage.intance.productUpgrade1[i].updateState();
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
            case Product_Type1.Pan_Burrito:
                return GameSetting.Round_Pan_Num;
            case Product_Type1.Pan_Taco:
                return GameSetting.Square_Pan_Num;
            case Product_Type1.Dish_Burrito:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type1.Dish_Taco:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type1.Burrito:
                return MexicanData.BurritoUp;
            case Product_Type1.Taco:
                return MexicanData.TacoUp;
            case Product_Type1.MeatBurrito:
                return MexicanData.MeatBurritoUp;
            case Product_Type1.MeatTaco:
                return MexicanData.MeatTacoUp;
            case Product_Type1.Salad:
                return MexicanData.SaladUp;
            case Product_Type1.Cheese:
                return MexicanData.CheeseUp;
            case Product_Type1.Soda:
                return MexicanData.SodaUp;
            case Product_Type1.Rice:
                return MexicanData.RiceUp;
            case Product_Type1.Tomato:
                return MexicanData.TomatoUp;
            case Product_Type1.Guacamole:
                return MexicanData.GuacamolUp;
            case Product_Type1.SodaMachine:
                return MexicanData.SodaMachineUp;
            case Product_Type1.GuacamoleMachine:
                return MexicanData.GuacamolMachineUp;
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
            case Product_Type1.Pan_Burrito:
                GameSetting.Round_Pan_Num = level;
                MexicanData.SetValues("PanBurrito", level);
                MexicanData.TimeBurrito = setNew;
                break;
            case Product_Type1.Pan_Taco:
                GameSetting.Square_Pan_Num = level;
                MexicanData.SetValues("PanTaco", level);
                MexicanData.TimeTaco = setNew;
                break;
            case Product_Type1.Dish_Burrito:
                GameSetting.Dish_Bugger_Num = level;
                MexicanData.SetValues("DishBurrito", level);
                break;
            case Product_Type1.Dish_Taco:
                GameSetting.Dish_Hotdog_Num = level;
                MexicanData.SetValues("DishTaco", level);
                break;
            case Product_Type1.Burrito:
                MexicanData.BurritoUp = level;
                MexicanData.SetValues("BurritoUp", level);
                break;
            case Product_Type1.Taco:
                MexicanData.TacoUp = level;
                MexicanData.SetValues("TacoUp", level);
                break;
            case Product_Type1.MeatBurrito:
                MexicanData.MeatBurritoUp = level;
                MexicanData.SetValues("MeatBurritoUp", level);
                break;
            case Product_Type1.MeatTaco:
                MexicanData.MeatTacoUp = level;
                MexicanData.SetValues("MeatTacoUp", level);
                break;
            case Product_Type1.Salad:
                MexicanData.SaladUp = level;
                MexicanData.SetValues("SaladUp", level);
                break;
            case Product_Type1.Cheese:
                MexicanData.CheeseUp = level;
                MexicanData.SetValues("CheeseUp", level);
                break;
            case Product_Type1.Soda:
                MexicanData.SodaUp = level;
                MexicanData.SetValues("SodaUp", level);
                break;
            case Product_Type1.Rice:
                MexicanData.RiceUp = level;
                MexicanData.SetValues("RiceUp", level);
                break;
            case Product_Type1.Tomato:
                MexicanData.TomatoUp = level;
                MexicanData.SetValues("TomatoUp", level);
                break;
            case Product_Type1.Guacamole:
                MexicanData.GuacamolUp = level;
                MexicanData.SetValues("GuacamolUp", level);
                break;
            case Product_Type1.SodaMachine:
                MexicanData.SodaMachineUp = level;
                MexicanData.SetValues("SodaMachineUp", level);
                break;
            case Product_Type1.GuacamoleMachine:
                MexicanData.GuacamolMachineUp = level;
                MexicanData.SetValues("GuacamolMachineUp", level);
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
