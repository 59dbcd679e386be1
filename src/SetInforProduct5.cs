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
    public Product_Type5 _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] private GameObject bgBlack;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private Button btnUprgade;
    public DragProductUpgrade5 dragProduct;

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
            UnityAnalyticsManager.Upgrade_made(8);
            for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade5[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade5[i].updateGrade();
                    PlayEffect(UpgradeManage.intance.productUpgrade5[i].gameObject);
                }
                else
                {
                    UpgradeManage.intance.productUpgrade5[i].updateState();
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
            case Product_Type5.FishPan:
                return GameSetting.Round_Pan_Num;
            case Product_Type5.ShrimpPan:
                return GameSetting.Square_Pan_Num;
            case Product_Type5.FishPlate:
                return GameSetting.Dish_Bugger_Num;
            case Product_Type5.ShrimpPlate:
                return GameSetting.Dish_Hotdog_Num;
            case Product_Type5.Fish:
                return GameSetting.FishUp;
            case Product_Type5.Shrimp:
                return GameSetting.ShrimpUp;
            case Product_Type5.Salad:
                return GameSetting.SaladsUp;
            case Product_Type5.Mazine:
                return GameSetting.MazineUp;
            case Product_Type5.Cola:
                return GameSetting.Soda3Up;
            case Product_Type5.ColaMachine:
                return GameSetting.CokeMachineUp;
            case Product_Type5.Lemon:
                return GameSetting.LemondUp;
            case Product_Type5.Lettuce:
                return GameSetting.Lettuce2Up;
            case Product_Type5.SoupMachine:
                return GameSetting.SoupMachineUp;
            case Product_Type5.Soup:
                return GameSetting.SoupUp2;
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
            case Product_Type5.FishPan:
                GameSetting.Round_Pan_Num = level;
                PlayerPrefs.SetInt("FishPan", level);
                GameSetting.TimeFish = setNew;
                break;
            case Product_Type5.ShrimpPan:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("ShrimpPan", level);
                GameSetting.TimeShrimp = setNew;
                break;
            case Product_Type5.FishPlate:
                GameSetting.Dish_Bugger_Num = level;
                PlayerPrefs.SetInt("FishPlate", level);
                break;
            case Product_Type5.ShrimpPlate:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("ShrimpPlate", level);
                break;
            case Product_Type5.Fish:
                GameSetting.FishUp = level;
                PlayerPrefs.SetInt("FishUp", level);
                break;
            case Product_Type5.Shrimp:
                GameSetting.ShrimpUp = level;
                PlayerPrefs.SetInt("ShrimpUp", level);
                break;
            case Product_Type5.Salad:
                GameSetting.SaladsUp = level;
                PlayerPrefs.SetInt("SaladsUp", level);
                break;
            case Product_Type5.Mazine:
                GameSetting.MazineUp = level;
                PlayerPrefs.SetInt("MazineUp", level);
                break;
            case Product_Type5.Cola:
                GameSetting.Soda3Up = level;
                PlayerPrefs.SetInt("Soda3Up", level);
                break;
            case Product_Type5.ColaMachine:
                GameSetting.CokeMachineUp = level;
                PlayerPrefs.SetInt("CokeMachineUp", level);
                break;
            case Product_Type5.Lemon:
                GameSetting.LemondUp = level;
                PlayerPrefs.SetInt("LemondUp", level);
                break;
            case Product_Type5.Lettuce:
                GameSetting.Lettuce2Up = level;
                PlayerPrefs.SetInt("Lettuce2Up", level);
                break;
            case Product_Type5.SoupMachine:
                GameSetting.SoupMachineUp = level;
                PlayerPrefs.SetInt("SoupMachineUp", level);
                GameSetting.TimeSoup2 = setNew;
                break;
            case Product_Type5.Soup:
                GameSetting.SoupUp2 = level;
                PlayerPrefs.SetInt("SoupUp2", level);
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
