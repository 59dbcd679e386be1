/*
 * Drives one upgrade slot on the upgrade screen for the product chosen by _type1. Start reads that
 * product's current level from MexicanData.GetValues, shows the matching sprites, and, while the
 * level is below 3, calls LoadInfo to read the next rank's row from the UpgradeMexican table into
 * price, priceGem, levelUnlock and indexRecoment. Those fields then decide whether the slot is
 * locked, active, greyed out or recommended. ClickButton either shows the locked info popup or
 * fills the shared SetInfoProduct1 popup through OnShowPopupUpgrade, which uses ShowInfo to read
 * per-rank values. ShowConvertPopup relies on infoProduct, which only OnShowPopupUpgrade assigns.
 * Each query opens the connection through ConnectDB and closes it again, sharing the _conn, _cmd
 * and _reader fields.
 */
using Mono.Data.Sqlite;
using System;
using System.Data;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach one instance per upgrade slot; _type1 and idProduct select which product and which
/// UpgradeMexican rows it uses.
/// </summary>
public class DragProductUpgrade1 : MonoBehaviour
{
    /// <summary>
    /// Popup used by ShowConvertPopup to offer paying the coin shortfall in gems.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// Each product array below is indexed the same way: elements 0 to 2 stand for levels 1 to 3,
    /// and element 4 is switched on once the level reaches 3, so every array in use needs at least
    /// five entries.
    /// </summary>
    [SerializeField]
    private GameObject[] Pan_Burrito;
    [SerializeField]
    private GameObject[] Pan_Taco;
    [SerializeField]
    private GameObject[] Dish_Burrito;
    [SerializeField]
    private GameObject[] Dish_Taco;
    [SerializeField]
    private GameObject[] Burrito;
    [SerializeField]
    private GameObject[] Taco;
    [SerializeField]
    private GameObject[] Cheese;
    [SerializeField]
    private GameObject[] Tomato;
    [SerializeField]
    private GameObject[] MeatTaco;
    [SerializeField]
    private GameObject[] GuacamoleMachine;
    [SerializeField]
    private GameObject[] Salad;
    [SerializeField]
    private GameObject[] Guacamole;
    [SerializeField]
    private GameObject[] Soda;
    [SerializeField]
    private GameObject[] SodaMachine;
    [SerializeField]
    private GameObject[] MeatBurrito;
    [SerializeField]
    private GameObject[] Rice;
    /// <summary>
    /// Hidden in Start and updateState once the player's open level reaches levelUnlock.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;
    /// <summary>
    /// Serialized in the inspector, but LoadInfo overwrites it with column 3 of the next rank's
    /// row, so the value read from the database is the one the lock check uses.
    /// </summary>
    public int levelUnlock;

    /// <summary>
    /// Set by the lock check; ClickButton shows only the locked info popup while this is false.
    /// </summary>
    public bool unlock;


    /// <summary>
    /// Filled from column 4 by LoadInfo, then replaced by the localized text in Start. The
    /// localized name is what ClickButton and OnShowPopupUpgrade display.
    /// </summary>
    private string _nameItem = default(string);

    /// <summary>
    /// Database file path that ConnectDB chooses for the current platform.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Popup object that carries the SetInfoProduct1 component and is shared by every slot;
    /// OnShowPopupUpgrade points it back at this slot before showing it.
    /// </summary>
    public GameObject popupInfo;
    /// <summary>
    /// Matched against the IdProduct column in every UpgradeMexican query and handed to the popup
    /// as idProductItem.
    /// </summary>
    public int idProduct = 0;

    /// <summary>
    /// Connection, command and reader are shared fields that each LoadInfo or ShowInfo call
    /// replaces. Only one query is in progress at a time, and it is closed before the method
    /// returns.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Single-price label. LoadInfo writes the coin price here, and OnShowPopupUpgrade parses it
    /// back with int.Parse.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// The meaning of txt1 to txt4 depends on _type1 (level numbers or column 2 values); see
    /// OnShowPopupUpgrade.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice shows the coin-only price; objPriceAll shows the coin and gem prices together. At
    /// most one is active, and neither is at max level.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Shown only when the next rank's row has indexRecoment equal to 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Assigned only in OnShowPopupUpgrade, so ShowConvertPopup's confirm callback needs the
    /// upgrade popup to have been opened first.
    /// </summary>
    private SetInfoProduct1 infoProduct;

    public Image coinIcon;
    public Product_Type1 _type1;
    public GameObject iconBest;
    public AnimationButton animate;

    /// <summary>
    /// Set to true just before a purchase that converts gems to coins is charged in
    /// ShowConvertPopup.
    /// </summary>
    public bool isBuyConvert = false;
    /// <summary>
    /// Coin and gem prices of the next rank. At max level LoadInfo is skipped, so they keep their
    /// previous values (0 on first load).
    /// </summary>
    private int price;
    private int priceGem;
    /// <summary>
    /// Column 7 of the next rank's row; a value of 1 switches on the recommended styling.
    /// </summary>
    public int indexRecoment = 0;


    /// <summary>
    /// Resolves the database path and opens _conn; LoadInfo and ShowInfo call this before every
    /// query.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Desktop and editor builds use the file next to the game data; Android uses the
            // writable persistent data folder.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;

            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            }
            // The first time a path is used and the file is missing, the bundled copy is read out
            // of the APK's assets through a jar:file URL and written to that path.
            if (!File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Blocks the calling frame until the whole file has been read, so the following
                // write gets the complete bytes.
                while (!load.isDone)
                {

                }
                File.WriteAllBytes(path, load.bytes);

            }
            // A path stored under this PlayerPrefs key takes priority, but only if that file still
            // exists; otherwise the resolved path is used.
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
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }

    }
    /// <summary>
    /// Also re-run by updateGrade after an upgrade, so every step here must be safe to repeat: it
    /// re-reads the level, redraws the sprites and reloads the next rank's prices.
    /// </summary>
    private void Start()
    {
        // Each case follows the same pattern: read the stored level, refresh the visuals, load the
        // next rank or show the max state, then set the localized name.
        switch (_type1)
        {
            case Product_Type1.Pan_Burrito:
                // Pan and dish levels are counts. The first N of the three objects are shown, e.g.
                // Round_Pan_Num 2 activates indices 0 and 1 and hides 2.
                GameSetting.Round_Pan_Num = MexicanData.GetValues("PanBurrito");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Round_Pan_Num)
                    {
                        Pan_Burrito[i].SetActive(true);
                        Pan_Burrito[i].gameObject.GetComponent<Image>().sprite = LoadImage("pan-burrito");
                    }
                    else
                    {
                        Pan_Burrito[i].SetActive(false);
                    }
                }
                // Below 3 there is a next rank to buy, so rank Round_Pan_Num + 1 is loaded; e.g.
                // count 2 loads rank 3.
                if (GameSetting.Round_Pan_Num < 3)
                {

                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A gem price above zero means this rank costs both currencies, so the
                    // combined price panel replaces the single coin label that LoadInfo filled.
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
                    Pan_Burrito[4].SetActive(true);
                }
                // Runs after LoadInfo, so it replaces the name that LoadInfo read from column 4.
                _nameItem = LocalizationText.GetText("item37");

                break;
            case Product_Type1.Pan_Taco:
                // Same count-based pattern as Pan_Burrito, stored in GameSetting.Square_Pan_Num.
                GameSetting.Square_Pan_Num = MexicanData.GetValues("PanTaco");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Square_Pan_Num)
                    {
                        Pan_Taco[i].SetActive(true);
                        Pan_Taco[i].gameObject.GetComponent<Image>().sprite = LoadImage("pan-taco");
                    }
                    else
                    {
                        Pan_Taco[i].SetActive(false);

                    }
                }
                if (GameSetting.Square_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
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
                    Pan_Taco[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item1");
                break;

            case Product_Type1.Dish_Burrito:
                // Dish counts use the same count-based display; both dish types share the
                // "dish-food" sprite.
                GameSetting.Dish_Bugger_Num = MexicanData.GetValues("DishBurrito");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Bugger_Num)
                    {
                        Dish_Burrito[i].SetActive(true);
                        Dish_Burrito[i].gameObject.GetComponent<Image>().sprite = LoadImage("dish-food");
                    }
                    else
                    {
                        Dish_Burrito[i].SetActive(false);

                    }
                }
                if (GameSetting.Dish_Bugger_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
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
                    Dish_Burrito[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item38");
                break;
            case Product_Type1.Dish_Taco:
                GameSetting.Dish_Hotdog_Num = MexicanData.GetValues("DishTaco");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Hotdog_Num)
                    {
                        Dish_Taco[i].SetActive(true);
                        Dish_Taco[i].gameObject.GetComponent<Image>().sprite = LoadImage("dish-food");
                    }
                    else
                    {
                        Dish_Taco[i].SetActive(false);

                    }
                }
                if (GameSetting.Dish_Hotdog_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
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
                    Dish_Taco[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item44");
                break;
            case Product_Type1.Burrito:
                // Cooked products use a level rather than a count. Only the object at index level
                // - 1 is shown, with the level appended to the sprite name, e.g. BurritoUp 2 shows
                // Burrito[1] with "btnBurrito2". A level of 0 or above 3 activates none of the
                // three.
                MexicanData.BurritoUp = MexicanData.GetValues("BurritoUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.BurritoUp - 1)
                    {
                        Burrito[i].SetActive(true);
                        Burrito[i].gameObject.GetComponent<Image>().sprite = LoadImage("btnBurrito" + MexicanData.BurritoUp);
                    }
                    else
                    {
                        Burrito[i].SetActive(false);

                    }
                }
                // Same next-rank rule as the pans: level 1 loads rank 2, level 2 loads rank 3, and
                // level 3 switches to the max state.
                if (MexicanData.BurritoUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.BurritoUp + 1);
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
                    Burrito[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item39");
                break;
            case Product_Type1.Taco:
                // Same single-level display as Burrito, with the "btnTaco" sprite prefix.
                MexicanData.TacoUp = MexicanData.GetValues("TacoUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.TacoUp - 1)
                    {
                        Taco[i].SetActive(true);
                        Taco[i].gameObject.GetComponent<Image>().sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                    }
                    else
                    {
                        Taco[i].SetActive(false);

                    }
                }
                if (MexicanData.TacoUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.TacoUp + 1);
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
                    Taco[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item45");
                break;
            case Product_Type1.MeatBurrito:
                // Single-level display; the sprite name is "meat-burrito" followed by the level.
                MexicanData.MeatBurritoUp = MexicanData.GetValues("MeatBurritoUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.MeatBurritoUp - 1)
                    {
                        MeatBurrito[i].SetActive(true);
                        MeatBurrito[i].gameObject.GetComponent<Image>().sprite = LoadImage("meat-burrito" + MexicanData.MeatBurritoUp);
                    }
                    else
                    {
                        MeatBurrito[i].SetActive(false);

                    }
                }
                if (MexicanData.MeatBurritoUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.MeatBurritoUp + 1);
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
                    MeatBurrito[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item40");

                break;

            case Product_Type1.MeatTaco:
                // Single-level display; the sprite name is "meat-taco" followed by the level.
                MexicanData.MeatTacoUp = MexicanData.GetValues("MeatTacoUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.MeatTacoUp - 1)
                    {
                        MeatTaco[i].SetActive(true);
                        MeatTaco[i].gameObject.GetComponent<Image>().sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                    }
                    else
                    {
                        MeatTaco[i].SetActive(false);

                    }
                }
                if (MexicanData.MeatTacoUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.MeatTacoUp + 1);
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
                    MeatTaco[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item46");

                break;
            case Product_Type1.Salad:
                // Single-level display; the sprite name is "salad" followed by the level.
                MexicanData.SaladUp = MexicanData.GetValues("SaladUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.SaladUp - 1)
                    {
                        Salad[i].SetActive(true);
                        Salad[i].gameObject.GetComponent<Image>().sprite = LoadImage("salad" + MexicanData.SaladUp);
                    }
                    else
                    {
                        Salad[i].SetActive(false);

                    }
                }
                if (MexicanData.SaladUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.SaladUp + 1);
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
                    Salad[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item50");
                break;
            case Product_Type1.Cheese:
                // Single-level display; the sprite name is "btnCheese" followed by the level.
                MexicanData.CheeseUp = MexicanData.GetValues("CheeseUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.CheeseUp - 1)
                    {
                        Cheese[i].SetActive(true);
                        Cheese[i].gameObject.GetComponent<Image>().sprite = LoadImage("btnCheese" + MexicanData.CheeseUp);
                    }
                    else
                    {
                        Cheese[i].SetActive(false);

                    }
                }
                if (MexicanData.CheeseUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.CheeseUp + 1);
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
                    Cheese[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item52");
                break;
            case Product_Type1.Soda:
                // Single-level display; the sprite name is "soda" followed by the level.
                MexicanData.SodaUp = MexicanData.GetValues("SodaUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.SodaUp - 1)
                    {
                        Soda[i].SetActive(true);
                        Soda[i].gameObject.GetComponent<Image>().sprite = LoadImage("soda" + MexicanData.SodaUp);
                    }
                    else
                    {
                        Soda[i].SetActive(false);

                    }
                }
                if (MexicanData.SodaUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.SodaUp + 1);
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
                    Soda[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item101");

                break;
            case Product_Type1.Rice:
                // Single-level display; the sprite name is "rice" followed by the level.
                MexicanData.RiceUp = MexicanData.GetValues("RiceUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.RiceUp - 1)
                    {
                        Rice[i].SetActive(true);
                        Rice[i].gameObject.GetComponent<Image>().sprite = LoadImage("rice" + MexicanData.RiceUp);
                    }
                    else
                    {
                        Rice[i].SetActive(false);

                    }
                }
                if (MexicanData.RiceUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.RiceUp + 1);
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
                    Rice[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item26");
                break;
            case Product_Type1.Tomato:
                // Single-level display; the sprite name is "tomato" followed by the level.
                MexicanData.TomatoUp = MexicanData.GetValues("TomatoUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.TomatoUp - 1)
                    {
                        Tomato[i].SetActive(true);
                        Tomato[i].gameObject.GetComponent<Image>().sprite = LoadImage("tomato" + MexicanData.TomatoUp);
                    }
                    else
                    {
                        Tomato[i].SetActive(false);

                    }
                }
                if (MexicanData.TomatoUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.TomatoUp + 1);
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
                    Tomato[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item51");
                break;
            case Product_Type1.Guacamole:
                // Single-level display; the sprite name is "guacamol" followed by the level.
                MexicanData.GuacamolUp = MexicanData.GetValues("GuacamolUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.GuacamolUp - 1)
                    {
                        Guacamole[i].SetActive(true);
                        Guacamole[i].gameObject.GetComponent<Image>().sprite = LoadImage("guacamol" + MexicanData.GuacamolUp);
                    }
                    else
                    {
                        Guacamole[i].SetActive(false);

                    }
                }
                if (MexicanData.GuacamolUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.GuacamolUp + 1);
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
                    Guacamole[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item48");
                break;
            case Product_Type1.SodaMachine:
                // Machine levels use the single-level display; the sprite name is "cola-machine"
                // followed by the level.
                MexicanData.SodaMachineUp = MexicanData.GetValues("SodaMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.SodaMachineUp - 1)
                    {
                        SodaMachine[i].SetActive(true);
                        SodaMachine[i].gameObject.GetComponent<Image>().sprite = LoadImage("cola-machine" + MexicanData.SodaMachineUp);
                    }
                    else
                    {
                        SodaMachine[i].SetActive(false);

                    }
                }
                if (MexicanData.SodaMachineUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.SodaMachineUp + 1);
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
                    SodaMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item100");

                break;
            case Product_Type1.GuacamoleMachine:
                // Single-level display; the sprite name is "btnGuacamole" followed by the level.
                MexicanData.GuacamolMachineUp = MexicanData.GetValues("GuacamolMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == MexicanData.GuacamolMachineUp - 1)
                    {
                        GuacamoleMachine[i].SetActive(true);
                        GuacamoleMachine[i].gameObject.GetComponent<Image>().sprite = LoadImage("btnGuacamole" + MexicanData.GuacamolMachineUp);
                    }
                    else
                    {
                        GuacamoleMachine[i].SetActive(false);

                    }
                }
                if (MexicanData.GuacamolMachineUp < 3)
                {
                    LoadInfo(idProduct, MexicanData.GuacamolMachineUp + 1);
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
                    GuacamoleMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item49");

                break;
        }
        // Must run after the switch, because levelUnlock, price and priceGem come from the row
        // that LoadInfo just read. The same block is repeated in updateState.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            // Starts from the active style and downgrades it below if either currency falls short.
            SetStatusActive();
            
            int coin = GameConstan.GetCoin();
            // Not enough gems for the gem part of the price greys the slot out, whatever the coin
            // balance.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Gems left after paying priceGem are valued in coins. Example with an exchange
                // rate of 100: 10 gems, priceGem 4, 300 coins, price 700 gives 600 spare; 300 +
                // 600 = 900 is at least 700, so the slot stays active.
                int gemToCoinRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantityToBuy = (price - coin) / GameConstan.exchangeRate;
                if (coin + gemToCoinRemain < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            // Below the unlock level the slot is greyed out and its button animation is switched
            // off.
            SetStatusDeacive();

            animate.enabled = false;
            unlock = false;
        }
        // Applied last, so the recommended styling overrides both the active and the greyed-out
        // style.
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
    /// Reads the UpgradeMexican row for product id at rank index and stores its price, unlock
    /// level, name, gem price and recommendation flag in fields that Start and ShowConvertPopup
    /// use.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string sql = "select * from UpgradeMexican where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        // Both parameters are bound as strings.
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one wins. If none match, every field keeps its previous
        // value.
        while (_reader.Read())
        {
            // Columns are read by position: 3 is the unlock level, 4 the name, 5 the coin price, 6
            // the gem price and 7 the recommendation flag.
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }

        // Closing the reader before the connection frees the shared fields for the next query.
        _reader.Close();
        _conn.Close();

    }
    /// <summary>
    /// Click handler for the slot: it ignores clicks while an upgrade effect plays, shows only the
    /// name popup while locked, and otherwise opens the upgrade popup.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }

        // A locked slot opens the manager's info popup titled with the item name instead of the
        // upgrade popup.
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;

            return;
        }
        // When iconBest is showing, the click does nothing further.
        if (iconBest.active)
            return;
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Fills the shared SetInfoProduct1 popup with this slot's prices, id, name and before/after
    /// values, then shows it.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct1>();
        infoProduct.dragProduct = this;
        // Parsed from the label LoadInfo filled, so it is the coin price of the next rank.
        infoProduct._price = int.Parse(txtPrice.text);
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        // Which labels hold what depends on the type. Pans and machines put the current and next
        // level in txt1/txt2 and the column 2 values in txt3/txt4. Other products put column 2
        // values straight into txt1/txt2.
        switch (_type1)
        {
            case Product_Type1.Pan_Burrito:
                infoProduct._typeName = _type1;
                txt1.text = (GameSetting.Round_Pan_Num).ToString();
                txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                // Column 2 of the current rank and the next rank, e.g. count 1 reads ranks 1 and
                // 2. setNew takes the next rank's value from txt4.
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);

                break;
            case Product_Type1.Pan_Taco:
                infoProduct._typeName = _type1;
                txt1.text = (GameSetting.Square_Pan_Num).ToString();
                txt2.text = (GameSetting.Square_Pan_Num + 1).ToString(); ;
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);

                break;
            case Product_Type1.Dish_Burrito:
                infoProduct._typeName = _type1;
                // The dish cases fill txt1 and txt2 only, so infoProduct.setNew keeps whatever
                // value it already held.
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);

                break;
            case Product_Type1.Dish_Taco:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);

                break;
            case Product_Type1.Burrito:
                infoProduct._typeName = _type1;
                // setNew is parsed from txt2, which ShowInfo just filled with column 2 of the next
                // rank.
                ShowInfo(idProduct, MexicanData.BurritoUp, txt1);
                ShowInfo(idProduct, MexicanData.BurritoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.Taco:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.TacoUp, txt1);
                ShowInfo(idProduct, MexicanData.TacoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);


                break;
            case Product_Type1.MeatBurrito:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.MeatBurritoUp, txt1);
                ShowInfo(idProduct, MexicanData.MeatBurritoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.MeatTaco:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.MeatTacoUp, txt1);
                ShowInfo(idProduct, MexicanData.MeatTacoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type1.Salad:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.SaladUp, txt1);
                ShowInfo(idProduct, MexicanData.SaladUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);


                break;
            case Product_Type1.Cheese:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.CheeseUp, txt1);
                ShowInfo(idProduct, MexicanData.CheeseUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.Soda:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.SodaUp, txt1);
                ShowInfo(idProduct, MexicanData.SodaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.Rice:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.RiceUp, txt1);
                ShowInfo(idProduct, MexicanData.RiceUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.Tomato:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.TomatoUp, txt1);
                ShowInfo(idProduct, MexicanData.TomatoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);


                break;
            case Product_Type1.Guacamole:
                infoProduct._typeName = _type1;
                ShowInfo(idProduct, MexicanData.GuacamolUp, txt1);
                ShowInfo(idProduct, MexicanData.GuacamolUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);


                break;
            case Product_Type1.SodaMachine:
                infoProduct._typeName = _type1;
                // For machines, txt2 holds the next level number rather than a column value, so
                // setNew becomes level + 1, e.g. 2 when SodaMachineUp is 1.
                txt1.text = (MexicanData.SodaMachineUp).ToString();
                txt2.text = (MexicanData.SodaMachineUp + 1).ToString();
                ShowInfo(idProduct, MexicanData.SodaMachineUp, txt3);
                ShowInfo(idProduct, MexicanData.SodaMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type1.GuacamoleMachine:
                infoProduct._typeName = _type1;
                txt1.text = (MexicanData.GuacamolMachineUp).ToString();
                txt2.text = (MexicanData.GuacamolMachineUp + 1).ToString();
                ShowInfo(idProduct, MexicanData.GuacamolMachineUp, txt3);
                ShowInfo(idProduct, MexicanData.GuacamolMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
        }
        // Repeated after the switch so the type is set even for a _type1 that no case matches.
        infoProduct._typeName = _type1;
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Re-runs the whole Start setup so the slot reflects a level that has just changed.
    /// </summary>
    public void updateGrade()
    {

        Start();
    }
    /// <summary>
    /// Re-applies only the lock and affordability styling from the fields already loaded, without
    /// querying the database or redrawing sprites. Use it when coins, gems or the open level
    /// change.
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
            else
            {
                // Same affordability test as in Start: spare gems after priceGem, valued at the
                // exchange rate, are added to coins and compared with price.
                int gemToCoinRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantityToBuy = (price - coin) / GameConstan.exchangeRate;

                if (coin + gemToCoinRemain < price)// not enough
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
    /// Writes column 2 of the UpgradeMexican row for id and rank index into txt. If no row matches,
    /// txt keeps its previous text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string sql = "select * from UpgradeMexican where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        // As in LoadInfo, if several rows match, the last one is the one written.
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }

        _reader.Close();
        _conn.Close();

    }
    /// <summary>
    /// Looks up a preloaded sprite by name in GameSetting.listMexican. It returns null when the
    /// name is absent or the lookup throws, which leaves the calling Image with no sprite.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite mSprite = null;
        try
        {
            GameSetting.listMexican.TryGetValue(name, out mSprite);

        }
        catch (Exception)
        {

        }
        return mSprite;
    }
    /// <summary>
    /// Styles both price backgrounds and the coin icon as purchasable.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;

    }
    /// <summary>
    /// Greyed-out counterpart of SetStatusActive, used when the slot is locked or unaffordable.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    /// <summary>
    /// Recommended styling. It keeps the active coin icon and white text but uses the recommended
    /// background.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Offers to cover a coin shortfall with gems. Example with an exchange rate of 100: price 700
    /// and 300 coins give gemQuantityToBuy (700 - 300) / 100 = 4, and with priceGem 4 the popup
    /// asks for 8 gems. Integer division drops any remainder, so a 450 shortfall also gives 4.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = GameConstan.GetCoin();
        int gemToCoinRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gemQuantityToBuy = (price - coin) / GameConstan.exchangeRate;
        // Same affordability test as Start and updateState. When it passes, confirming pays with
        // the coins plus the converted gems.
        if (coin + gemToCoinRemain >= price)// enough
        {
            uiPopupNotEnough.onSetData(price, gemQuantityToBuy+ priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(delegate
            {
                isBuyConvert = true;
                // Charges the gems here, then infoProduct.Upgrade applies the upgrade. infoProduct
                // must already be set by OnShowPopupUpgrade.
                GameConstan.BuyUpgrade(coin, gemQuantityToBuy + priceGem, true);
                infoProduct.Upgrade();

                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else // not enough
        {
            // When coins plus spare gems still fall short, the popup shows the same amounts but
            // its confirm button leads to the gem popup instead of buying.
            uiPopupNotEnough.onSetData(price, gemQuantityToBuy + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(delegate
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
