/*
 * Drives one upgrade slot on the upgrade screen. Start takes the product's saved level from
 * PlayerPrefs, or seeds it from GameSetting on first run, and shows the matching level sprite. It
 * then calls LoadInfo, which reads the next rank's coin price, gem price, unlock level, name and
 * recommend flag from the UpgradeBurger table in a SQLite file. Start compares those values with
 * the player's open level and coin and gem balances to choose the enabled, disabled or recommended
 * look for the price badge. ClickButton and ClickItem fill the shared SetInfoProduct popup with
 * this slot's prices and the per-rank values read by ShowInfo. ShowConvertPopup lets gems cover a
 * coin shortfall, and it depends on the popup having been opened first.
 */
using UnityEngine;
using System;
using System.Threading;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.IO;


public class DragProductUpgrade : MonoBehaviour
{

    /// <summary>
    /// Shown by ShowConvertPopup when coins plus converted gems are enough for the price; its
    /// confirm callback performs the purchase.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    // Sprite UI
    [SerializeField]
    GameObject[] Pan_BurgerLv;
    [SerializeField]
    GameObject[] DishBurger;
    [SerializeField]
    GameObject[] Bun_BurgerLv;
    [SerializeField]
    GameObject[] MeatLv;
    [SerializeField]
    GameObject[] TomatoLv;
    [SerializeField]
    GameObject[] CokeLv;
    [SerializeField]
    GameObject[] SodaLv;
    [SerializeField]
    GameObject[] ChesseLv;
    [SerializeField]
    GameObject[] LettuceLv;
    [SerializeField]
    GameObject[] BaconLv;

    /// <summary>
    /// Hidden once the player's open level reaches levelUnlock; ClickItem ignores clicks while it
    /// is active.
    /// </summary>
    [SerializeField]
    GameObject iconLock;
    /// <summary>
    /// Set by ConnectDB to the default database location for the current platform.
    /// </summary>
    string path = string.Empty;

    /// <summary>
    /// LoadInfo overwrites this from column 3 of the next rank's row. Start and updateState compare
    /// it with GameConstan.GetLevelOpen().
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState. ClickButton uses it to choose between the locked-info popup
    /// and the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// LoadInfo fills this from column 4, but each Start branch overwrites it afterwards with a
    /// localized text. The localized name is the one the popups show.
    /// </summary>
    string _nameItem;

    /// <summary>
    /// Shared popup object whose SetInfoProduct component receives this slot's data before it is
    /// shown.
    /// </summary>
    public GameObject popupInfo;

    /// <summary>
    /// Matched against the IdProduct column in every UpgradeBurger query.
    /// </summary>
    public int idProduct;

    //	Connect Database
    public SqliteConnection _conn = null;
    /// <summary>
    /// The command and reader are replaced on every LoadInfo and ShowInfo call. ConnectDB reopens
    /// the connection each time and it is closed at the end of each query, so none of them is
    /// usable between calls.
    /// </summary>
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Coin-only price label. LoadInfo writes the table price here, and Start may replace it with a
    /// computed price or a localized text.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// The meaning of txt1 to txt4 depends on the product type. For the pan and coke, txt1 and txt2
    /// hold level numbers and txt3 and txt4 hold stat values. For most ingredients, txt1 and txt2
    /// hold the current and next stat values.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;

    /// <summary>
    /// Labels inside objPriceAll, used when the next rank costs gems as well as coins.
    /// </summary>
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice is the coin-only badge and objPriceAll is the combined badge. Start shows at most
    /// one of them and hides both at the top level.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Shown only when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Assigned only when OnShowPopupUpgrade or ClickItem runs; ShowConvertPopup's callback needs
    /// it to be set by then.
    /// </summary>
    private SetInfoProduct infoProduct;
    /// <summary>
    /// Selects which switch branch runs in Start, OnShowPopupUpgrade and ClickItem.
    /// </summary>
    public Product_Type _type;
    public Image coinIcon;
    public AnimationButton animate;
    /// <summary>
    /// ClickButton does nothing while this object is active.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Becomes true only when the player confirms a purchase in the convert popup.
    /// </summary>
    public bool isBuyConvert = false;
    /// <summary>
    /// Coin price of the next rank, read from column 5. For Dish_Bugger at level 2, Start replaces
    /// it with a value based on the coin balance.
    /// </summary>
    private int price;
    /// <summary>
    /// Gem price of the next rank, read from column 6. A value above zero switches the badge to the
    /// combined coin-and-gem layout.
    /// </summary>
    private int priceGem;
    /// <summary>
    /// Read from column 7. A value of 1 shows the recommend marker and applies the recommended look
    /// last.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Picks the database file for the platform, copies it out of the Android package on first use,
    /// and opens _conn. A path stored in PlayerPrefs takes priority when that file exists. Any
    /// exception is only logged, and the callers go on to use _conn in either case.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // On Android, Application.dataPath points into the packaged app, so the database is
            // kept in persistentDataPath. Other platforms read it from dataPath directly.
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
                // The jar:file URL reads the database from the assets folder inside the package.
                // The empty loop blocks until the download finishes so that the bytes can be
                // written to disk straight away.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/" + "assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                File.WriteAllBytes(path, load.bytes);
            }
            // The stored path is used only while the file it names still exists. Otherwise the
            // connection falls back to the default path resolved above.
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
    /// <summary>
    /// Runs when the component starts and again through updateGrade. Each branch syncs the saved
    /// level with GameSetting, picks the level sprite, loads the next rank's data if there is one,
    /// and fills the badge. The shared lock and affordability check then runs. Example: Burger with
    /// BurgerUp = 1 enables sprite 0 and loads rank 2. With BurgerUp = 3, both badges are hidden
    /// and sprite 4 is shown.
    /// </summary>
    void Start()
    {
        switch (_type)
        {
            case Product_Type.Round_Pan:
                // On first run, the GameSetting default is saved to PlayerPrefs. On later runs,
                // the saved value is copied back into GameSetting, so the stored value takes
                // priority from then on.
                if (!PlayerPrefs.HasKey("Pan1"))
                {
                    PlayerPrefs.SetInt("Pan1", GameSetting.Round_Pan_Num);
                }
                else
                {
                    GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("Pan1");
                }
                int indexPan = GameSetting.Round_Pan_Num;
                // Pan levels are offset by two: level 2 shows sprite 0, level 3 shows sprite 1,
                // and level 4 shows sprite 2. Any other value leaves all three hidden.
                for (int i = 0; i < 3; i++)
                {
                    if (i == indexPan - 2)
                    {
                        Pan_BurgerLv[i].SetActive(true);
                    }
                    else
                    {
                        Pan_BurgerLv[i].SetActive(false);
                    }
                }


                // Below level 4, the pan queries the rank equal to its current level, while the
                // ingredient branches query level + 1.
                if (GameSetting.Round_Pan_Num < 4)
                {
                    LoadInfo(idProduct, indexPan);

                    // A positive gem price shows the combined badge. Otherwise the coin badge is
                    // shown, and a zero coin price is replaced by a localized text instead of the
                    // number.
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
                        if (price == 0)
                        {
                            txtPrice.text = LocalizationText.GetText("730");
                        }
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    // At the top level there is no next rank to price, so both badges are hidden
                    // and sprite entry 4 marks the product as maxed.
                    Pan_BurgerLv[4].SetActive(true);
                }
                // Assigned after LoadInfo, so this localized name replaces the name read from the
                // table.
                _nameItem = LocalizationText.GetText("item1");
                break;
            case Product_Type.Dish_Bugger:
                // The dish uses the same two-based level scheme as the pan, stored under the key
                // Disk1.
                if (!PlayerPrefs.HasKey("Disk1"))
                {
                    PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                }
                else
                {
                    GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("Disk1");
                }
                int indexDish = GameSetting.Dish_Bugger_Num;
                for (int i = 0; i < 3; i++)
                {
                    if (i == indexDish - 2)
                    {
                        DishBurger[i].SetActive(true);
                    }
                    else
                    {
                        DishBurger[i].SetActive(false);
                    }
                }


                if (GameSetting.Dish_Bugger_Num < 4)
                {
                    LoadInfo(idProduct, indexDish);
                    
                    // At dish level 2, the table price is replaced by the current coin balance
                    // plus 300, or plus 500 once TutorialUpgrade1 exists. Example: with 1200 coins
                    // the price becomes 1500 or 1700, so coins alone never cover it.
                    if (indexDish == 2)
                    {
                        if (PlayerPrefs.HasKey("TutorialUpgrade1"))
                        {
                            price = GameConstan.GetCoin() + 500;
                        }
                        else
                        {
                            price = GameConstan.GetCoin() + 300;
                        }
                        // Written to txtPrice directly because the value from LoadInfo was already
                        // placed there.
                        txtPrice.text = price.ToString();
                    }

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
                        if (price == 0)
                        {
                            txtPrice.text = LocalizationText.GetText("730");
                        }
                    }

                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    DishBurger[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("710");


                break;
            // Ingredient and drink levels start at 1 and top out at 3: level n shows sprite n - 1
            // and loads rank n + 1. Level 0 enables no sprite but still loads rank 1.
            case Product_Type.Burger:
                if (!PlayerPrefs.HasKey("BurgerUp"))
                {
                    PlayerPrefs.SetInt("BurgerUp", GameSetting.BurgerUp);
                }
                else
                {
                    GameSetting.BurgerUp = PlayerPrefs.GetInt("BurgerUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.BurgerUp - 1)
                    {
                        Bun_BurgerLv[i].SetActive(true);
                    }
                    else
                    {
                        Bun_BurgerLv[i].SetActive(false);
                    }
                }

                // Unlike the pan and dish, a zero coin price here keeps the number from the table
                // instead of the localized text.
                if (GameSetting.BurgerUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.BurgerUp + 1);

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
                    Bun_BurgerLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item3");
                break;
            // Same pattern as Burger, using the MeatUp key and the MeatLv sprites.
            case Product_Type.Meat:
                if (!PlayerPrefs.HasKey("MeatUp"))
                {
                    PlayerPrefs.SetInt("MeatUp", GameSetting.MeatUp);
                }
                else
                {
                    GameSetting.MeatUp = PlayerPrefs.GetInt("MeatUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.MeatUp - 1)
                    {
                        MeatLv[i].SetActive(true);
                    }
                    else
                    {
                        MeatLv[i].SetActive(false);
                    }
                }

                if (GameSetting.MeatUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.MeatUp + 1);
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
                    MeatLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("654");
                break;
            // Same pattern as Burger, using the TomatoUp key and the TomatoLv sprites.
            case Product_Type.Tomato:
                if (!PlayerPrefs.HasKey("TomatoUp"))
                {
                    PlayerPrefs.SetInt("TomatoUp", GameSetting.TomatoUp);
                }
                else
                {
                    GameSetting.TomatoUp = PlayerPrefs.GetInt("TomatoUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.TomatoUp - 1)
                    {
                        TomatoLv[i].SetActive(true);
                    }
                    else
                    {
                        TomatoLv[i].SetActive(false);
                    }
                }
                if (GameSetting.TomatoUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.TomatoUp + 1);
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
                    TomatoLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item8");
                break;
            // Same pattern as Burger, using the BaconUp key and the BaconLv sprites.
            case Product_Type.Bacon:
                if (!PlayerPrefs.HasKey("BaconUp"))
                {
                    PlayerPrefs.SetInt("BaconUp", GameSetting.BaconUp);
                }
                else
                {
                    GameSetting.BaconUp = PlayerPrefs.GetInt("BaconUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == (GameSetting.BaconUp - 1))
                    {
                        BaconLv[i].SetActive(true);
                    }
                    else
                    {
                        BaconLv[i].SetActive(false);
                    }
                }

                if (GameSetting.BaconUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.BaconUp + 1);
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
                    BaconLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item7");
                break;
            // Same pattern as Burger, using the CokeUp key and the CokeLv sprites.
            case Product_Type.Coke:
                if (!PlayerPrefs.HasKey("CokeUp"))
                {
                    PlayerPrefs.SetInt("CokeUp", GameSetting.CokeUp);
                }
                else
                {
                    GameSetting.CokeUp = PlayerPrefs.GetInt("CokeUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.CokeUp - 1)
                    {
                        CokeLv[i].SetActive(true);
                    }
                    else
                    {
                        CokeLv[i].SetActive(false);
                    }
                }

                if (GameSetting.CokeUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CokeUp + 1);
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
                    CokeLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item10");
                break;
            // Same pattern as Burger, using the SodaUp key and the SodaLv sprites.
            case Product_Type.Soda:
                if (!PlayerPrefs.HasKey("SodaUp"))
                {
                    PlayerPrefs.SetInt("SodaUp", GameSetting.SodaUp);
                }
                else
                {
                    GameSetting.SodaUp = PlayerPrefs.GetInt("SodaUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SodaUp - 1)
                    {
                        SodaLv[i].SetActive(true);
                    }
                    else
                    {
                        SodaLv[i].SetActive(false);
                    }
                }

                if (GameSetting.SodaUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SodaUp + 1);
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
                    SodaLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item9");
                break;
            case Product_Type.Chesse:
                // The PlayerPrefs key is spelled CheeseUp, while the enum member and the sprite
                // array use Chesse.
                if (!PlayerPrefs.HasKey("CheeseUp"))
                {
                    PlayerPrefs.SetInt("CheeseUp", GameSetting.CheeseUp);
                }
                else
                {
                    GameSetting.CheeseUp = PlayerPrefs.GetInt("CheeseUp");
                }


                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.CheeseUp - 1)
                    {
                        ChesseLv[i].SetActive(true);
                    }
                    else
                    {
                        ChesseLv[i].SetActive(false);
                    }
                }

                if (GameSetting.CheeseUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CheeseUp + 1);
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
                    ChesseLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("655");
                break;
            // Same pattern as Burger, using the LettuceUp key and the LettuceLv sprites.
            case Product_Type.Lettuce:
                if (!PlayerPrefs.HasKey("LettuceUp"))
                {
                    PlayerPrefs.SetInt("LettuceUp", GameSetting.LettuceUp);
                }
                else
                {
                    GameSetting.LettuceUp = PlayerPrefs.GetInt("LettuceUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.LettuceUp - 1)
                    {
                        LettuceLv[i].SetActive(true);
                    }
                    else
                    {
                        LettuceLv[i].SetActive(false);
                    }
                }
                if (GameSetting.LettuceUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.LettuceUp + 1);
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
                    LettuceLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("670");
                break;
        }

        // CHeck Lock
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            // The badge stays active only if the gems cover priceGem and the leftover gems,
            // converted at exchangeRate, plus the coins cover price. Example: 100 coins, 5 gems,
            // priceGem 2, exchangeRate 50 and price 200 give coinTmp = 3 × 50 = 150. Since 100 +
            // 150 = 250 ≥ 200, the badge stays active.
            int gold = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int coinTmp = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                // The coin shortfall expressed in gems, using integer division. Example: (200 −
                // 100) / 50 = 2.
                int gem = (price - gold) / GameConstan.exchangeRate;
                if (gold + coinTmp < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            // A locked product gets the disabled look and its button animation is switched off,
            // whatever the balances are.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }
        // The recommended look is applied last, so it overrides both the enabled and the disabled
        // look.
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
    /// Opens the database and selects the UpgradeBurger row for this product and rank. It caches
    /// coin price (column 5, also shown in txtPrice), unlock level (3), name (4), gem price (6) and
    /// recommend flag (7). If several rows match, the last one read wins. If none match, the
    /// previous values are kept.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string sqlQuery = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Ignored while an upgrade effect is playing. A locked product opens the manager's info popup
    /// titled with the item name. An unlocked product opens the upgrade popup, unless iconBest is
    /// showing.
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
        }
        else
        {
            if (iconBest.active)
                return;

            OnShowPopupUpgrade();
            SoundManager.instance.SoundButtonClick();
        }
    }

    /// <summary>
    /// Hands this component, its cached prices, id and name to the shared SetInfoProduct, then
    /// fills the stat labels for the product type. For most types it stores the next rank's value
    /// in setNew. setNew comes from int.Parse of a label that ShowInfo wrote, so it needs a
    /// matching table row that holds an integer.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type)
        {
            case Product_Type.Round_Pan:

                infoProduct._typeName = _type;
                // The pan shows level numbers in txt1 and txt2, and stat values for ranks level −
                // 1 and level in txt3 and txt4. This matches the rank offset that Start uses for
                // its price.
                int indexPan = GameSetting.Round_Pan_Num;
                txt1.text = (indexPan).ToString();
                txt2.text = (indexPan + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                infoProduct.setNew = (int.Parse(txt4.text));
                break;
            // The dish shows level numbers only and leaves setNew unchanged. The popup is also
            // activated inside this branch, before the common activation at the end.
            case Product_Type.Dish_Bugger:
                {
                    infoProduct._typeName = _type;
                    int indexDish = GameSetting.Dish_Bugger_Num;
                    txt1.text = (indexDish).ToString();
                    txt2.text = (indexDish + 1).ToString();
                    popupInfo.SetActive(true);
                    break;
                }
            case Product_Type.Burger:
                infoProduct._typeName = _type;
                // At level 0 no row is queried for the current rank, and the current value is
                // shown as 0.
                if (GameSetting.BurgerUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BurgerUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.BurgerUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Meat:
                infoProduct._typeName = _type;
                if (GameSetting.MeatUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MeatUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.MeatUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Tomato:
                infoProduct._typeName = _type;
                if (GameSetting.TomatoUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.TomatoUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.TomatoUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Bacon:
                infoProduct._typeName = _type;
                if (GameSetting.BaconUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BaconUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.BaconUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Coke:
                infoProduct._typeName = _type;
                // Coke follows the pan's two-pair layout but reads ranks level and level + 1, with
                // the next value in txt4.
                txt1.text = (GameSetting.CokeUp).ToString();
                txt2.text = (GameSetting.CokeUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeUp, txt3);
                ShowInfo(idProduct, GameSetting.CokeUp + 1, txt4);
                infoProduct.setNew = (int.Parse(txt4.text));
                break;
            case Product_Type.Soda:
                infoProduct._typeName = _type;
                if (GameSetting.SodaUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SodaUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SodaUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Chesse:
                infoProduct._typeName = _type;
                if (GameSetting.CheeseUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.CheeseUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.CheeseUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
            case Product_Type.Lettuce:
                infoProduct._typeName = _type;
                if (GameSetting.LettuceUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LettuceUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.LettuceUp + 1, txt2);
                infoProduct.setNew = (int.Parse(txt2.text));
                break;
        }
        // Set again after the switch so the type is passed even for a Product_Type value with no
        // case above.
        infoProduct._typeName = _type;
        popupInfo.SetActive(true);
    }


    /// <summary>
    /// Re-runs the whole Start sequence after a level change. This reloads the saved level,
    /// sprites, table data and badge look.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Repeats only the lock, affordability and recommend steps of Start. It relies on the price,
    /// priceGem, levelUnlock and indexRecoment cached by the last LoadInfo, so it makes no database
    /// query.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            int gold = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int coinTmp = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gem = (price - gold) / GameConstan.exchangeRate;

                if (gold + coinTmp < price)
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
    /// A second way into the popup. It returns early during the upgrade effect, while the lock icon
    /// is showing, or while child 5 of this object is active. The popup is activated before its
    /// fields are filled. Only the pan and dish branches fill labels; other types get just the
    /// prices, id and name.
    /// </summary>
    public void ClickItem()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (iconLock.active)
            return;

        // Requires at least six children under this object; an active sixth child blocks the
        // click.
        if (transform.GetChild(5).gameObject.active)
            return;
        SoundManager.instance.SoundButtonClick();
        popupInfo.SetActive(true);


        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type)
        {
            case Product_Type.Round_Pan:

                infoProduct._typeName = _type;
                int indexPan = GameSetting.Round_Pan_Num;
                txt1.text = (indexPan).ToString();
                txt2.text = (indexPan + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                infoProduct.setNew = (int.Parse(txt4.text));
                break;
            case Product_Type.Dish_Bugger:
                {
                    infoProduct._typeName = _type;
                    int indexDish = GameSetting.Dish_Bugger_Num;
                    txt1.text = (indexDish).ToString();
                    txt2.text = (indexDish + 1).ToString();
                    popupInfo.SetActive(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Runs the same query as LoadInfo but only writes column 2 of the matching row into the given
    /// label. If no row matches, the label keeps its previous text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string sqlQuery = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// The three status methods swap the sprite on the parent images of both price labels and on
    /// the coin icon, and tint txtPrice. Whichever method runs last decides the look.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    protected void SetStatusDeacive()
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
    /// Runs when coins plus the gems left after priceGem, converted at exchangeRate, reach price.
    /// It fills the not-enough popup with the coin price and the total gem cost (shortfall gems
    /// plus priceGem), shows it, and registers the confirm action. Example: price 200, 100 coins,
    /// rate 50, priceGem 1 gives a gem cost of 2 + 1 = 3.
    /// </summary>
    public void ShowConvertPopup() {
        Debug.LogError("ShowConvertPopup");
        int gold = GameConstan.GetCoin();
        int coinTmp = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gem = (price - gold) / GameConstan.exchangeRate;

        if (gold + coinTmp >= price)
        {
            uiPopupNotEnough.onSetData(price, gem + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // Runs only when the player confirms. It calls infoProduct.Upgrade, so
            // OnShowPopupUpgrade or ClickItem must have assigned infoProduct before this point.
            uiPopupNotEnough.onSetEvent(() => {
                isBuyConvert = true;
                // Passes the coin balance read when the popup was prepared, together with the
                // total gem cost, to GameConstan.BuyUpgrade before the upgrade is applied.
                GameConstan.BuyUpgrade(gold, gem + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);

                Debug.Log("devuser price " + price);
            });
        }
    }
}
