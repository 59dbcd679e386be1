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
    public Product_Type7 _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    public DragProductUpgrade7 dragProduct;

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
            UnityAnalyticsManager.Upgrade_made(6);
            for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade7[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade7[i].updateGrade();
                    PlayEffect(UpgradeManage.intance.productUpgrade7[i].gameObject);
                }
                else
                {
                    UpgradeManage.intance.productUpgrade7[i].updateState();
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
            case Product_Type7.SubwayPan:
                return GameSetting.Round_Pan_Num;
            case Product_Type7.DonutPan:
                return GameSetting.Square_Pan_Num;
            case Product_Type7.SubwayDish:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type7.DonutDish:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type7.Bun:
                return GameSetting.Bun7Up;
            case Product_Type7.Donut:
                return GameSetting.Donut7Up;
            case Product_Type7.Salad:
                return GameSetting.Salad7Up;
            case Product_Type7.Meat:
                return GameSetting.Meat7Up;
            case Product_Type7.Cola:
                return GameSetting.Soda7Up;
            case Product_Type7.ColaMachine:
                return GameSetting.MachineSoda7Up;
            case Product_Type7.Cheese:
                return GameSetting.Cheese7Up;
            case Product_Type7.Tomato:
                return GameSetting.Tomato7Up;
            case Product_Type7.SoupMachine:
                return GameSetting.MachineSoup7Up;
            case Product_Type7.Soup:
                return GameSetting.Soup7Up;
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
            case Product_Type7.SubwayPan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("SubwayPan", level);
                break;
            case Product_Type7.DonutPan:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("DonutPan7", level);
                break;
            case Product_Type7.SubwayDish:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("SubwayDish", level);
                break;
            case Product_Type7.DonutDish:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("DishDonut7", level);
                break;
            case Product_Type7.Bun:
                GameSetting.Bun7Up = level;
                PlayerPrefs.SetInt("Bun7Up", level);
                break;
            case Product_Type7.Donut:
                GameSetting.Donut7Up = level;
                PlayerPrefs.SetInt("Donut7Up", level);
                break;
            case Product_Type7.Salad:
                GameSetting.Salad7Up = level;
                PlayerPrefs.SetInt("Salad7Up", level);
                break;
            case Product_Type7.Meat:
                GameSetting.Meat7Up = level;
                PlayerPrefs.SetInt("Meat7Up", level);
                break;
            case Product_Type7.Cola:
                GameSetting.Soda7Up = level;
                PlayerPrefs.SetInt("Soda7Up", level);
                break;
            case Product_Type7.ColaMachine:
                GameSetting.MachineSoda7Up = level;
                PlayerPrefs.SetInt("MachineSoda7Up", level);
                break;
            case Product_Type7.Cheese:
                GameSetting.Cheese7Up = level;
                PlayerPrefs.SetInt("Cheese7Up", level);
                break;
            case Product_Type7.Tomato:
                GameSetting.Tomato7Up = level;
                PlayerPrefs.SetInt("Tomato7Up", level);
                break;
            case Product_Type7.SoupMachine:
                GameSetting.MachineSoup7Up = level;
                PlayerPrefs.SetInt("MachineSoup7Up", level);
                break;
            case Product_Type7.Soup:
                GameSetting.Soup7Up = level;
                PlayerPrefs.SetInt("Soup7Up", level);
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
