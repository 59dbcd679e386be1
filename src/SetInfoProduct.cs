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
    public Product_Type _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    public DragProductUpgrade dragProduct;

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
            UnityAnalyticsManager.Upgrade_made(1);
            for (int i = 0; i < UpgradeManage.intance.productUpgrade.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade[i].updateGrade();
                    PlayEffect(UpgradeManage.intance.productUpgrade[i].gameObject);
                }
                else
                {
                    UpgradeManage.intance.productUpgrade[i].updateState();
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
            case Product_Type.Round_Pan:
                return GameSetting.Round_Pan_Num;
            case Product_Type.Dish_Bugger:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type.Burger:
                return GameSetting.BurgerUp;
            case Product_Type.Meat:
                return GameSetting.MeatUp;
            case Product_Type.Tomato:
                return GameSetting.TomatoUp;
            case Product_Type.Bacon:
                return GameSetting.BaconUp;
            case Product_Type.Coke:
                return GameSetting.CokeUp;
            case Product_Type.Soda:
                return GameSetting.SodaUp;
            case Product_Type.Chesse:
                return GameSetting.CheeseUp;
            case Product_Type.Lettuce:
                return GameSetting.LettuceUp;
        }
        return int.MaxValue;
    }

    private int GetMaxLevel()
    {
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
            case Product_Type.Dish_Bugger:
                return 4;
        }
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
            case Product_Type.Round_Pan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("Pan1", level);
                GameSetting.TimeMeat = setNew;
                PlayerPrefs.SetInt("TimeMeat", setNew);
                break;
            case Product_Type.Dish_Bugger:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("Disk1", level);
                break;
            case Product_Type.Burger:
                GameSetting.BurgerUp = level;
                PlayerPrefs.SetInt("BurgerUp", level);
                break;
            case Product_Type.Meat:
                GameSetting.MeatUp = level;
                PlayerPrefs.SetInt("MeatUp", level);
                break;
            case Product_Type.Tomato:
                GameSetting.TomatoUp = level;
                PlayerPrefs.SetInt("TomatoUp", level);
                break;
            case Product_Type.Bacon:
                GameSetting.BaconUp = level;
                PlayerPrefs.SetInt("BaconUp", level);
                break;
            case Product_Type.Coke:
                GameSetting.CokeUp = level;
                PlayerPrefs.SetInt("CokeUp", level);
                GameSetting.TimeSoda = setNew;
                PlayerPrefs.SetInt("TimeSoda", setNew);
                break;
            case Product_Type.Soda:
                GameSetting.SodaUp = level;
                PlayerPrefs.SetInt("SodaUp", level);
                break;
            case Product_Type.Chesse:
                GameSetting.CheeseUp = level;
                PlayerPrefs.SetInt("CheeseUp", level);
                break;
            case Product_Type.Lettuce:
                GameSetting.LettuceUp = level;
                PlayerPrefs.SetInt("LettuceUp", level);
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
