using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using DG.Tweening;

/// <summary>
/// One item card of an upgrade screen where a tap buys the next level (no separate popup): the
/// sushi (DragProductUpgrade4) and pizza (DragProductUpgrade6) cards. Levels run 1-3; the
/// subclass names the table, the card list and where each item's level is saved.
/// </summary>
public abstract class DragProductUpgradeCard : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Row id of this item in the shop's upgrade table (Inspector value); it also picks the level
    /// the card shows.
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
    protected int valueNext;

    /// <summary>Upgrade table of this shop (UpgradeSushi, UpgradePizza).</summary>
    protected abstract string TableName { get; }

    /// <summary>Shop number sent with Upgrade_made.</summary>
    protected abstract int AnalyticsShop { get; }

    /// <summary>This shop's cards on UpgradeManage.</summary>
    protected abstract DragProductUpgradeCard[] Cards { get; }

    /// <summary>
    /// The saved level of this item (PlayerPrefs, default 1), also copied into GameSetting.
    /// </summary>
    protected abstract int GetLevel();

    /// <summary>
    /// Stores the new level; a bought cook station also takes the rank's time (valueNext).
    /// </summary>
    protected abstract void SetLevel(int level);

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
    /// shop's table row of this item and rank (values bound as parameters). No row leaves them as
    /// they were.
    /// </summary>
    private void LoadInfo(int id, int rank)
    {
        ConnectDB();
        string query = "select * from " + TableName + " where IdProduct=@id and Rank=@rank";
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
        UnityAnalyticsManager.Upgrade_made(AnalyticsShop);
        DragProductUpgradeCard[] cards = Cards;
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i] == this)
            {
                updateGrade();
                PlayEffect(gameObject);
            }
            else
            {
                cards[i].updateState();
            }
        }
        UpgradeManage.intance.updateRecomentShow();
    }

    /// <summary>
    /// The card grows and shrinks above its neighbours (a temporary Canvas), then shows the star
    /// effect for one second; isEffectUpgrade blocks the cards until it is over. The upgrade popups
    /// (SetInfoProductPopup) play it on their cards too.
    /// </summary>
    public static void PlayEffect(GameObject item)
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

    private int GetMaxLevel()
    {
        return 3;
    }
}
