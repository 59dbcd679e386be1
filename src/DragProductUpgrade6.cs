using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using DG.Tweening;

/// <summary>
/// One item card of the pizza upgrade screen (scene 16). idProduct is the item's row in
/// UpgradePizza and the id DragButton6 prices it by: 1 oven, 2 crust, 3 dishes, 4 mushrooms,
/// 5 peppers, 6 mozzarella, 7 sauce, 8 soda, 9 soda machine, 10 chicken fryer, 11 chicken,
/// 12 pepperoni. Levels run 1-3 and are saved under the GameSetting field's name (oven and dishes
/// under OvenPizza and DishPizza, the keys the map reads). There is no separate popup: a tap buys
/// the next level.
/// </summary>
public class DragProductUpgrade6 : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Row id of this item in UpgradePizza (Inspector value); it also picks the level the card
    /// shows.
    /// </summary>
    public int idProduct;
    public int levelUnlock;
    public bool unlock;
    public int indexRecoment;
    public bool isBuyConvert;
    [SerializeField] private GameObject iconLock;
    public Text txtPrice;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    public Text txtLevel;
    public GameObject objPrice;
    public GameObject objPriceAll;
    public GameObject recoment;
    public GameObject iconBest;
    public Image coinIcon;
    public AnimationButton animate;
    private SqliteConnection _conn;
    private SqliteCommand _cmd;
    private SqliteDataReader _reader;
    private string _nameItem = string.Empty;
    private int price;
    private int priceGem;
    private int valueNext;

    /// <summary>
    /// Opens the bundled database, or the downloaded copy named by PATH_DATABASE1_1_2 when that
    /// file exists, as the other upgrade cards do.
    /// </summary>
    private void ConnectDB()
    {
        try
        {
            string path;
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Shows the saved level and the next rank's price, or the best badge at the top level, then
    /// styles the price as locked, unaffordable, affordable or recommended. Rerun after a buy.
    /// </summary>
    private void Start()
    {
        int level = GetLevel();
        if (txtLevel)
        {
            txtLevel.text = level.ToString();
        }
        if (level < GetMaxLevel())
        {
            iconBest.SetActive(false);
            LoadInfo(idProduct, level + 1);
            if (priceGem > 0)
            {
                txtPriceCoin.text = price.ToString();
                txtPriceGem.text = priceGem.ToString();
                objPriceAll.SetActive(true);
                objPrice.SetActive(false);
            }
            else
            {
                objPriceAll.SetActive(false);
                objPrice.SetActive(true);
            }
        }
        else
        {
            objPrice.SetActive(false);
            objPriceAll.SetActive(false);
            iconBest.SetActive(true);
            indexRecoment = 0;
        }
        updateState();
    }

    /// <summary>
    /// Reads unlock level, name, coin and gem price, recommend flag and the rank's value from the
    /// UpgradePizza row of this item and rank (values bound as parameters). No row leaves them as
    /// they were.
    /// </summary>
    private void LoadInfo(int id, int rank)
    {
        ConnectDB();
        string query = "select * from UpgradePizza where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(query, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", rank.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            valueNext = _reader.GetInt32(2);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            price = _reader.GetInt32(5);
            txtPrice.text = price.ToString();
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Restyles lock and affordability from the current coins and gems (gems left after the gem
    /// price count as coins at exchangeRate) without reading the database.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else if (coin + (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate < price)
            {
                SetStatusDeacive();
            }
        }
        else
        {
            iconLock.SetActive(true);
            SetStatusDeacive();
            unlock = false;
            if (animate)
            {
                animate.enabled = false;
            }
        }
        if (indexRecoment == 1 && !iconBest.activeSelf)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }

    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// A locked item opens the info popup with its name; a maxed one does nothing; otherwise the
    /// next level is bought, or the convert popup offers to pay the missing coins with gems.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
        if (iconBest.activeSelf)
        {
            return;
        }
        SoundManager.instance.SoundButtonClick();
        if ((GameConstan.GetCoin() >= price && GameConstan.GetGem() >= priceGem) || isBuyConvert)
        {
            if (!isBuyConvert)
            {
                GameConstan.BuyUpgrade(price, priceGem, true);
            }
            isBuyConvert = false;
            Upgrade();
        }
        else
        {
            ShowConvertPopup();
        }
    }

    /// <summary>
    /// Raises the level (already paid), refreshes this card with the pulse effect and the others
    /// with updateState, and moves the recommendation.
    /// </summary>
    private void Upgrade()
    {
        SetLevel(GetLevel() + 1);
        TopBarMap.instance.updateCoinGem();
        TopBarMap.instance.CheckUpgrade();
        UnityAnalyticsManager.Upgrade_made(7);
        DragProductUpgrade6[] cards = UpgradeManage.intance.productUpgrade6;
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i] == this)
            {
                updateGrade();
                PlayEffect();
            }
            else
            {
                cards[i].updateState();
            }
        }
        UpgradeManage.intance.updateRecomentShow();
    }

    private void PlayEffect()
    {
        GameObject item = gameObject;
        item.AddComponent<Canvas>();
        item.GetComponent<Canvas>().overrideSorting = true;
        item.GetComponent<Canvas>().sortingOrder = 2;
        UpgradeManage.isEffectUpgrade = true;
        LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
            .setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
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
    /// Offers to pay the coin shortfall with gems (integer division, as the other cards do); if
    /// the gems are not enough it sends the player to the gem shop.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = GameConstan.GetCoin();
        int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gem = (price - coin) / GameConstan.exchangeRate;
        uiPopupNotEnough.onSetData(price, gem + priceGem);
        uiPopupNotEnough.gameObject.SetActive(true);
        if (coin + gemToCoin >= price)
        {
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coin, gem + priceGem, true);
                uiPopupNotEnough.gameObject.SetActive(false);
                ClickButton();
            });
        }
        else
        {
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }

    private void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    private void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// The saved level of this item (PlayerPrefs, default 1), also copied into GameSetting.
    /// </summary>
    private int GetLevel()
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
                return GameSetting.Square_Pan_Num;
            case 2:
                GameSetting.BunPizzaUp = PlayerPrefsX.GetInt("BunPizzaUp", 1);
                return GameSetting.BunPizzaUp;
            case 3:
                GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
                return GameSetting.Dish_Hotdog_Num;
            case 4:
                GameSetting.MushroomsUp = PlayerPrefsX.GetInt("MushroomsUp", 1);
                return GameSetting.MushroomsUp;
            case 5:
                GameSetting.PeppersUp = PlayerPrefsX.GetInt("PeppersUp", 1);
                return GameSetting.PeppersUp;
            case 6:
                GameSetting.MozarellaUp = PlayerPrefsX.GetInt("MozarellaUp", 1);
                return GameSetting.MozarellaUp;
            case 7:
                GameSetting.SauceUp = PlayerPrefsX.GetInt("SauceUp", 1);
                return GameSetting.SauceUp;
            case 8:
                GameSetting.SodaPizzaUp = PlayerPrefsX.GetInt("SodaPizzaUp", 1);
                return GameSetting.SodaPizzaUp;
            case 9:
                GameSetting.MSodaPizzaUp = PlayerPrefsX.GetInt("MSodaPizzaUp", 1);
                return GameSetting.MSodaPizzaUp;
            case 10:
                GameSetting.ChickenMachineUp = PlayerPrefsX.GetInt("ChickenMachineUp", 1);
                return GameSetting.ChickenMachineUp;
            case 11:
                GameSetting.ChickenUp = PlayerPrefsX.GetInt("ChickenUp", 1);
                return GameSetting.ChickenUp;
            case 12:
                GameSetting.PepperoniUp = PlayerPrefsX.GetInt("PepperoniUp", 1);
                return GameSetting.PepperoniUp;
        }
        return 1;
    }

    private int GetMaxLevel()
    {
        return 3;
    }

    /// <summary>
    /// Stores the new level; a bought cook station also takes the rank's time (column 2).
    /// </summary>
    private void SetLevel(int level)
    {
        switch (idProduct)
        {
            case 1:
                GameSetting.Square_Pan_Num = level;
                PlayerPrefs.SetInt("OvenPizza", level);
                GameSetting.TimePizzaMachine = valueNext;
                break;
            case 2:
                GameSetting.BunPizzaUp = level;
                PlayerPrefs.SetInt("BunPizzaUp", level);
                break;
            case 3:
                GameSetting.Dish_Hotdog_Num = level;
                PlayerPrefs.SetInt("DishPizza", level);
                break;
            case 4:
                GameSetting.MushroomsUp = level;
                PlayerPrefs.SetInt("MushroomsUp", level);
                break;
            case 5:
                GameSetting.PeppersUp = level;
                PlayerPrefs.SetInt("PeppersUp", level);
                break;
            case 6:
                GameSetting.MozarellaUp = level;
                PlayerPrefs.SetInt("MozarellaUp", level);
                break;
            case 7:
                GameSetting.SauceUp = level;
                PlayerPrefs.SetInt("SauceUp", level);
                break;
            case 8:
                GameSetting.SodaPizzaUp = level;
                PlayerPrefs.SetInt("SodaPizzaUp", level);
                break;
            case 9:
                GameSetting.MSodaPizzaUp = level;
                PlayerPrefs.SetInt("MSodaPizzaUp", level);
                GameSetting.TimeSodaPizza = valueNext;
                break;
            case 10:
                GameSetting.ChickenMachineUp = level;
                PlayerPrefs.SetInt("ChickenMachineUp", level);
                GameSetting.TimeChicken = valueNext;
                break;
            case 11:
                GameSetting.ChickenUp = level;
                PlayerPrefs.SetInt("ChickenUp", level);
                break;
            case 12:
                GameSetting.PepperoniUp = level;
                PlayerPrefs.SetInt("PepperoniUp", level);
                break;
        }
    }
}
