/*
 * Runs one upgrade slot in the donut-shop upgrade screen. On Start it reads the current level of
 * the product picked by _type and shows the graphic for that level. It then loads the next rank's
 * coin price, gem price, unlock level and recommendation flag from the UpgradeDonut table of a
 * local SQLite database. The price badge is styled as enabled, disabled or recommended by
 * comparing the player's level, coins and gems with those values. A click either opens a
 * locked-info popup or fills the SetInfoProduct2 popup, which receives this instance through
 * dragProduct, with prices and before/after stats. Each database read opens its own connection
 * through ConnectDB and closes it at the end, and all reads share the _conn, _cmd and _reader
 * fields.
 */
using System;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;
using UnityEngine;
using System.IO;

/// <summary>
/// Start reads only the level array that belongs to the current _type, so only that array has to be
/// filled in the inspector.
/// </summary>
public class DragProductUpgrade2 : MonoBehaviour
{
    /// <summary>
    /// Popup that ShowConvertPopup fills and shows when coins alone do not cover the price.
    /// </summary>
    public  UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// Start reads each level array at indices 0 to 2 for the three visible levels and at index 4
    /// for the maxed-out state, so each array needs at least five entries; index 3 is never touched
    /// here.
    /// </summary>
    [SerializeField]
    GameObject[] Pan_DonutLv;
    [SerializeField]
    GameObject[] DishDonutLv;
    [SerializeField]
    GameObject[] Vanilla;
    [SerializeField]
    GameObject[] Chocolate;
    [SerializeField]
    GameObject[] ChocolateIcing;
    [SerializeField]
    GameObject[] Sugar;
    [SerializeField]
    GameObject[] Jelly;
    [SerializeField]
    GameObject[] Swirl;
    [SerializeField]
    GameObject[] Holes;
    [SerializeField]
    GameObject[] HolesMachine;
    [SerializeField]
    GameObject[] CoffeLv;
    [SerializeField]
    GameObject[] CoffeMachineLv;

    /// <summary>
    /// Hidden once the player's level reaches levelUnlock; this class never shows it again.
    /// </summary>
    [SerializeField]
    GameObject iconLock;

    /// <summary>
    /// Database file path worked out by ConnectDB: under Application.dataPath off Android, under
    /// persistentDataPath on Android.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Player level that the next rank needs, taken by LoadInfo from column 3. At the top rank
    /// LoadInfo is skipped, so this keeps whatever value it already held, which is the inspector
    /// value on the first Start.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState from the level check; ClickButton uses it to choose between the
    /// locked-info popup and the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// Display name for the popups: LoadInfo writes it from column 4, but Start overwrites it with
    /// localized text in every case.
    /// </summary>
    private string _nameItem;

    /// <summary>
    /// Object carrying the SetInfoProduct2 component that OnShowPopupUpgrade fills and then
    /// activates.
    /// </summary>
    public GameObject popupInfo;

    /// <summary>
    /// Matched against the IdProduct column of UpgradeDonut in both LoadInfo and ShowInfo.
    /// </summary>
    public int idProduct;

    /// <summary>
    /// Shared by LoadInfo and ShowInfo: each call replaces the connection, command and reader, and
    /// closes the reader and connection before it returns.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    public Text txtPrice;
    /// <summary>
    /// In OnShowPopupUpgrade these hold either the before/after stats (txt1/txt2) or, for pan and
    /// machine products, the before/after levels, with the stats in txt3/txt4.
    /// </summary>
    public Text txt1, txt2, txt3, txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice shows a coin-only price and objPriceAll shows coin plus gem; Start shows at most
    /// one of the two, and neither at the top rank.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Recommendation marker, shown only when the next rank's row has 1 in column 7.
    /// </summary>
    public GameObject recoment;

    /// <summary>
    /// Assigned in OnShowPopupUpgrade; the buy callback in ShowConvertPopup calls Upgrade on it, so
    /// the popup has to have been opened first.
    /// </summary>
    SetInfoProduct2 infoProduct;

    public Product_Type2 _type;

    public Image coinIcon;
    /// <summary>
    /// While this is active in the hierarchy, ClickButton ignores clicks on an unlocked slot.
    /// </summary>
    public GameObject iconBest;

    /// <summary>
    /// Disabled when the slot is locked.
    /// </summary>
    public AnimationButton animate;

    /// <summary>
    /// This class sets it to true only inside the convert-purchase callback of ShowConvertPopup.
    /// </summary>
    public bool isBuyConvert = false;

    /// <summary>
    /// price and priceGem are the next rank's coin and gem costs from columns 5 and 6; they also
    /// keep their old values at the top rank.
    /// </summary>
    private int price;
    private int priceGem;
    /// <summary>
    /// Next rank's column 7 value; 1 turns on the recommendation styling, which replaces the
    /// enabled or disabled styling.
    /// </summary>
    public int indexRecoment;

    #region xu ly main
    /// <summary>
    /// Rebuilds the slot from the saved level. Each case does three things: it shows one level
    /// object, loads the next rank's row or shows the maxed state, and sets the localized name.
    /// After that, the shared lock and affordability check styles the price badge.
    /// </summary>
    void Start()
    {
        switch (_type)
        {
            case Product_Type2.PanDonut:
                {
                    // The pan level is 1-based: level 1 shows element 0, level 2 shows element 1,
                    // and level 3 shows element 2.
                    GameSetting.Round_Pan_Num = DonutData.GetValues("PanDonut");
                    for (int i = 0; i < 3; i++)
                    {
                        // Example: at level 2 only element 1 stays active, and it gets the sprite
                        // "pan-donut2" from LoadImage; the other two are hidden.
                        if (i == GameSetting.Round_Pan_Num - 1)
                        {
                            Pan_DonutLv[i].SetActive(true);
                            Pan_DonutLv[i].GetComponent<Image>().sprite = LoadImage("pan-donut" + GameSetting.Round_Pan_Num);
                        }
                        else
                        {
                            Pan_DonutLv[i].SetActive(false);
                        };
                    }
                    // Level 3 is the top here, so the row loaded is the one for the next rank,
                    // level + 1.
                    if (GameSetting.Round_Pan_Num < 3)
                    {
                        LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                        // A gem cost above zero switches to the dual coin-plus-gem badge;
                        // otherwise only the coin badge, whose text LoadInfo already set, is
                        // shown.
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
                        // Top rank: both price badges are hidden and element 4 is shown instead.
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Pan_DonutLv[4].SetActive(true);
                    }
                    // Runs after LoadInfo, so the localized text replaces the name that was read
                    // from the database.
                    _nameItem = LocalizationText.GetText("item53");
                }
                break;

            case Product_Type2.DishDonut:
                {
                    // The dish level comes from PlayerPrefsX with a default of 2 and is offset by
                    // 2: level 2 shows element 0 and level 4 shows element 2. This case sets no
                    // sprite.
                    GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DonutDishDonut", 2);
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.Dish_Bugger_Num - 2)
                        {
                            DishDonutLv[i].SetActive(true);
                        }
                        else
                        {
                            DishDonutLv[i].SetActive(false);
                        };
                    }
                    // The dish top is level 4, and the row is loaded with the current level itself
                    // rather than level + 1; at level 3, for example, Rank 3 is read.
                    if (GameSetting.Dish_Bugger_Num < 4)
                    {
                        LoadInfo(idProduct, GameSetting.Dish_Bugger_Num);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        DishDonutLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item54");
                }
                break;

            case Product_Type2.Vanilla:
                {
                    // Same pattern as the pan: 1-based level, top at 3, next rank at level + 1,
                    // and the sprite name is "vanilla-donut" plus the level.
                    DonutData.VanillaUp = DonutData.GetValues("VanillaUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.VanillaUp - 1)
                        {
                            Vanilla[i].SetActive(true);
                            Vanilla[i].GetComponent<Image>().sprite = LoadImage("vanilla-donut" + DonutData.VanillaUp);
                        }
                        else
                        {
                            Vanilla[i].SetActive(false);
                        };
                    }
                    if (DonutData.VanillaUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.VanillaUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Vanilla[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item55");
                }
                break;

            case Product_Type2.Chocolate:
                {
                    // Same pattern as vanilla, with the sprite name "chocolate-donut" plus the
                    // level.
                    DonutData.ChocolateUp = DonutData.GetValues("ChocolateUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.ChocolateUp - 1)
                        {
                            Chocolate[i].SetActive(true);
                            Chocolate[i].GetComponent<Image>().sprite = LoadImage("chocolate-donut" + DonutData.ChocolateUp);
                        }
                        else
                        {
                            Chocolate[i].SetActive(false);
                        };
                    }
                    if (DonutData.ChocolateUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.ChocolateUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Chocolate[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item56");
                }
                break;

            case Product_Type2.ChocolateIcing:
                {
                    // Same pattern, with the sprite name "chocolate-icing" plus the level.
                    DonutData.ChocolateIcingUp = DonutData.GetValues("ChocolateIcingUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.ChocolateIcingUp - 1)
                        {
                            ChocolateIcing[i].SetActive(true);
                            ChocolateIcing[i].GetComponent<Image>().sprite = LoadImage("chocolate-icing" + DonutData.ChocolateIcingUp);
                        }
                        else
                        {
                            ChocolateIcing[i].SetActive(false);
                        };
                    }
                    if (DonutData.ChocolateIcingUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.ChocolateIcingUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        ChocolateIcing[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item58");
                }
                break;

            case Product_Type2.Sugar:
                {
                    // Same pattern, with the sprite name "sugar" plus the level.
                    DonutData.SugarUp = DonutData.GetValues("SugarUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.SugarUp - 1)
                        {
                            Sugar[i].SetActive(true);
                            Sugar[i].GetComponent<Image>().sprite = LoadImage("sugar" + DonutData.SugarUp);
                        }
                        else
                        {
                            Sugar[i].SetActive(false);
                        };
                    }
                    if (DonutData.SugarUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.SugarUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Sugar[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item57");
                }
                break;

            case Product_Type2.Jelly:
                {
                    // Same pattern, with the sprite name "jelly" plus the level.
                    DonutData.JellyUp = DonutData.GetValues("JellyUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.JellyUp - 1)
                        {
                            Jelly[i].SetActive(true);
                            Jelly[i].GetComponent<Image>().sprite = LoadImage("jelly" + DonutData.JellyUp);
                        }
                        else
                        {
                            Jelly[i].SetActive(false);
                        };
                    }
                    if (DonutData.JellyUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.JellyUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Jelly[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item60");
                }
                break;

            case Product_Type2.Swirl:
                {
                    // Same pattern, with the sprite name "swirl" plus the level.
                    DonutData.SwirlUp = DonutData.GetValues("SwirlUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.SwirlUp - 1)
                        {
                            Swirl[i].SetActive(true);
                            Swirl[i].GetComponent<Image>().sprite = LoadImage("swirl" + DonutData.SwirlUp);
                        }
                        else
                        {
                            Swirl[i].SetActive(false);
                        };
                    }
                    if (DonutData.SwirlUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.SwirlUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Swirl[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item59");
                }
                break;

            case Product_Type2.Holes:
                {
                    // Same pattern, with the sprite name "donut-hole" plus the level.
                    DonutData.HoleUp = DonutData.GetValues("HoleUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.HoleUp - 1)
                        {
                            Holes[i].SetActive(true);
                            Holes[i].GetComponent<Image>().sprite = LoadImage("donut-hole" + DonutData.HoleUp);
                        }
                        else
                        {
                            Holes[i].SetActive(false);
                        };
                    }
                    if (DonutData.HoleUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.HoleUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Holes[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item62");
                }
                break;

            case Product_Type2.HoleMachine:
                {
                    // Same pattern, except that every level gets the sprite "machine0".
                    DonutData.HoleMachineUp = DonutData.GetValues("HoleMachineUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.HoleMachineUp - 1)
                        {
                            HolesMachine[i].SetActive(true);
                            HolesMachine[i].GetComponent<Image>().sprite = LoadImage("machine0");
                        }
                        else
                        {
                            HolesMachine[i].SetActive(false);
                        };
                    }
                    if (DonutData.HoleMachineUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.HoleMachineUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        HolesMachine[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item61");
                }
                break;

            case Product_Type2.Coffe:
                {
                    // Same pattern, with the sprite name "coffe" plus the level.
                    DonutData.CoffeUp = DonutData.GetValues("CoffeUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.CoffeUp - 1)
                        {
                            CoffeLv[i].SetActive(true);
                            CoffeLv[i].GetComponent<Image>().sprite = LoadImage("coffe" + DonutData.CoffeUp);
                        }
                        else
                        {
                            CoffeLv[i].SetActive(false);
                        };
                    }
                    if (DonutData.CoffeUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.CoffeUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        CoffeLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item64");
                }
                break;

            case Product_Type2.CoffeMachine:
                {
                    // Same pattern, with the sprite name "coffe-machine" plus the level.
                    DonutData.CoffeMachineUp = DonutData.GetValues("CoffeMachineUp");
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == DonutData.CoffeMachineUp - 1)
                        {
                            CoffeMachineLv[i].SetActive(true);
                            CoffeMachineLv[i].GetComponent<Image>().sprite = LoadImage("coffe-machine" + DonutData.CoffeMachineUp);
                        }
                        else
                        {
                            CoffeMachineLv[i].SetActive(false);
                        };
                    }
                    if (DonutData.CoffeMachineUp < 3)
                    {
                        LoadInfo(idProduct, DonutData.CoffeMachineUp + 1);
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
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        CoffeMachineLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item63");
                }
                break;
        }

        // The lock check uses the levelUnlock loaded above. SetStatusActive runs first and is then
        // replaced by SetStatusDeacive if the player cannot pay.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int _coin = GameConstan.GetCoin();

            // The gem price has to be covered by gems alone; only gems left over after paying it
            // can stand in for coins.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Example with an exchange rate of 30: 12 gems with priceGem 2 leave 10 gems,
                // worth 300 coins. With 200 coins and price 500, 200 + 300 = 500 is not less than
                // 500, so the badge stays active.
                int gemCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemRequired = (price - _coin) / GameConstan.exchangeRate;
                if (_coin + gemCoin < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }
        // Runs last so that the recommendation styling replaces either the enabled or the disabled
        // styling.
        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }

    #endregion

    #region SetEvent
    /// <summary>
    /// Reads the UpgradeDonut row for a product id and rank into price, levelUnlock, _nameItem,
    /// priceGem and indexRecoment, and writes the coin price into txtPrice.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        // The id and rank are put into the query text and compared as quoted values.
        string query = "select * from UpgradeDonut where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();

        // If several rows match, the last one wins; if none match, the fields and txtPrice keep
        // their earlier values.
        while (_reader.Read())
        {
            // Column 5 is the coin price, 3 the unlock level, 4 the name, 6 the gem price and 7
            // the recommendation flag.
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        // Closed here so the next LoadInfo or ShowInfo call can open a fresh connection.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Click handler for the slot.
    /// </summary>
    public void ClickButton()
    {
        // Clicks are ignored while UpgradeManage reports an upgrade effect in progress.
        if (UpgradeManage.isEffectUpgrade) return;

        // A locked slot shows the shared info popup titled with _nameItem and goes no further.
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }

        if (iconBest.activeInHierarchy) return;

        // The click sound plays only when the upgrade popup actually opens.
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Fills the SetInfoProduct2 popup with this slot's prices, id and name plus before/after
    /// values for its type, then shows it.
    /// </summary>
    private void OnShowPopupUpgrade()
    {
        // Stored in the field so ShowConvertPopup can call Upgrade on the same popup later.
        infoProduct = popupInfo.GetComponent<SetInfoProduct2>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;

        switch (_type)
        {
            case Product_Type2.PanDonut:
                {
                    infoProduct._typeName = _type;
                    // The level labels read current level and level + 1, except that level 2 is
                    // treated as 1: level 1 gives "1" and "2", and level 2 gives "2" and "2".
                    int tmp = GameSetting.Round_Pan_Num;
                    txt1.text = GameSetting.Round_Pan_Num.ToString();
                    if (GameSetting.Round_Pan_Num == 2)
                    {
                        tmp = 1;
                    }
                    txt2.text = (tmp + 1).ToString();

                    // The stats (column 2) for the current and next rank go into txt3 and txt4.
                    // setNew is read back from the txt4 text that ShowInfo just wrote.
                    ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                    ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                    infoProduct.setNew = int.Parse(txt4.text);
                }
                break;

            // For the dish only the level numbers are shown; no stat is read and setNew is left
            // unchanged.
            case Product_Type2.DishDonut:
                {
                    infoProduct._typeName = _type;
                    int tmp = GameSetting.Dish_Bugger_Num;
                    txt1.text = tmp.ToString();
                    txt2.text = (tmp + 1).ToString();
                }
                break;

            case Product_Type2.Vanilla:
                {
                    infoProduct._typeName = _type;
                    // Column 2 for the current rank goes into txt1 and for the next rank into
                    // txt2, and the next-rank value becomes setNew. The following single-product
                    // cases work the same way.
                    ShowInfo(idProduct, DonutData.VanillaUp, txt1);
                    ShowInfo(idProduct, DonutData.VanillaUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Chocolate:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.ChocolateUp, txt1);
                    ShowInfo(idProduct, DonutData.ChocolateUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.ChocolateIcing:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.ChocolateIcingUp, txt1);
                    ShowInfo(idProduct, DonutData.ChocolateIcingUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Sugar:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.SugarUp, txt1);
                    ShowInfo(idProduct, DonutData.SugarUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Jelly:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.JellyUp, txt1);
                    ShowInfo(idProduct, DonutData.JellyUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Swirl:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.SwirlUp, txt1);
                    ShowInfo(idProduct, DonutData.SwirlUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Coffe:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.CoffeUp, txt1);
                    ShowInfo(idProduct, DonutData.CoffeUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.Holes:
                {
                    infoProduct._typeName = _type;
                    ShowInfo(idProduct, DonutData.HoleUp, txt1);
                    ShowInfo(idProduct, DonutData.HoleUp + 1, txt2);
                    infoProduct.setNew = int.Parse(txt2.text);
                }
                break;

            case Product_Type2.CoffeMachine:
                {
                    // The machines show levels in txt1/txt2 and stats in txt3/txt4, like the pan
                    // but without the level-2 adjustment.
                    infoProduct._typeName = _type;
                    txt1.text = DonutData.CoffeMachineUp.ToString();
                    txt2.text = (DonutData.CoffeMachineUp + 1).ToString();
                    ShowInfo(idProduct, DonutData.CoffeMachineUp, txt3);
                    ShowInfo(idProduct, DonutData.CoffeMachineUp + 1, txt4);
                    infoProduct.setNew = int.Parse(txt4.text);
                }
                break;

            case Product_Type2.HoleMachine:
                {
                    infoProduct._typeName = _type;
                    txt1.text = DonutData.HoleMachineUp.ToString();
                    txt2.text = (DonutData.HoleMachineUp + 1).ToString();
                    ShowInfo(idProduct, DonutData.HoleMachineUp, txt3);
                    ShowInfo(idProduct, DonutData.HoleMachineUp + 1, txt4);
                    infoProduct.setNew = int.Parse(txt4.text);
                }
                break;
        }
        infoProduct._typeName = _type;
        // Shown only after every popup field has been set.
        popupInfo.SetActive(true);
    }
    /// <summary>
    /// Calls Start again, so after a level change the slot rereads its level and next-rank row and
    /// restyles itself.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Repeats the lock and affordability styling from the end of Start using the cached price,
    /// priceGem and levelUnlock, without touching the database or the level graphics.
    /// </summary>
    public void updateState()
    {
        if(GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int _coin = GameConstan.GetCoin();

            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int gemCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemRequired = (price - _coin) / GameConstan.exchangeRate;
                if (_coin + gemCoin < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }
        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }
    /// <summary>
    /// Writes column 2 of the UpgradeDonut row for the given id and rank into txt; if no row
    /// matches, txt keeps its earlier text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string query = "select * from UpgradeDonut where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Looks a sprite up by name in GameSetting.listDonut.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite sp = null;
        try
        {
            // A missing name leaves sp null, and any exception is caught, so the caller gets null
            // in both cases.
            GameSetting.listDonut.TryGetValue(name, out sp);
        }
        catch (Exception)
        {

        }
        return sp;
    }

    /// <summary>
    /// Styles both price badges and the coin icon as enabled; the gem text itself is not restyled
    /// here.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;

    }
    /// <summary>
    /// Styles the same badges and icon as disabled and greys the coin text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    /// <summary>
    /// Uses the recommendation badge sprite while keeping the active coin icon and white text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to make up a coin shortfall with gems. Its buy callback calls Upgrade on infoProduct,
    /// so OnShowPopupUpgrade has to have run first.
    /// </summary>
    public void ShowConvertPopup()
    {
        int _coin = GameConstan.GetCoin();

        // Gems left after the gem price, converted to coins at GameConstan.exchangeRate.
        int gemCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        // Integer division drops the remainder. Example with a rate of 30: price 500 and 200 coins
        // give 300 / 30 = 10 gems; with 210 coins, 290 / 30 gives 9.
        int gemRequired = (price - _coin) / GameConstan.exchangeRate;

        // Gems can cover the rest: the popup asks for the shortfall gems plus the fixed gem price,
        // for example 10 + 2 = 12.
        if (_coin + gemCoin >= price)
        {
            uiPopupNotEnough.onSetData(price, gemRequired+priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // The callback uses the coin and gem amounts worked out when the popup opened, not
            // amounts at the time of the click.
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                // Spends the coins and gems, runs the popup's upgrade, then closes this popup.
                GameConstan.BuyUpgrade(_coin, gemRequired+priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            }); 
        }
        else
        {
            // Even with too few gems the same numbers are shown, but confirming closes the popup
            // and opens the gem popup instead.
            uiPopupNotEnough.onSetData(price, gemRequired + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }

    }
    #endregion

    #region ConnectDB
    /// <summary>
    /// Opens _conn on the game database, copying the file out of the Android package on first use.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Off Android the file is read from the data folder; on Android it has to live in
            // persistent storage before SQLite can open it.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (!File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDB.isDone) { }
                File.WriteAllBytes(path, loadDB.bytes);
            }
            // A path saved in PlayerPrefs is used instead of path, but only if a file still exists
            // there.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }

            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    #endregion
}
