/*
 * Drives one upgrade button in the cake shop. On Start it reads the product's current upgrade
 * level from CakeShopData or GameSetting, shows the matching level art, and queries the
 * UpgradeCakeShop SQLite table for the next rank's coin price, gem price, unlock level and
 * recommendation flag. It then enables or greys the price panel by comparing the player's open
 * level, coins and gems against those values. ClickButton either opens a locked-item popup, or
 * fills the shared SetInforProduct8 popup with current and next stat values and hands it this
 * component so the popup can call back. ShowConvertPopup relies on that popup having been filled
 * first, and updateGrade and updateState refresh the button after a level or currency change.
 */
using Mono.Data.Sqlite;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selects which upgrade track a button drives. Start and OnShowPopupUpgrade switch on it, and
/// neither has a case for CoffeeMachine, so a button of that type goes straight to the lock and
/// price checks with price and priceGem still at their defaults.
/// </summary>
public enum Product_Type8
{
    PanCake,
    PanCanolli,
    DishCake,
    DishCanolli,
    Cream,
    Vanilla,
    Canolli,
    WhiteIcing,
    PinkIcing,
    Blueburry,
    ChocolateFlake,
    ChocolateIcing,
    Strawberry,
    CreamMachine,
    CoffeeMachine,
}

/// <summary>
/// Each instance sits on one upgrade button; the serialized arrays, texts and panels are wired per
/// button in the scene, and only the array that matches _type8 is read.
/// </summary>
public class DragProductUpgrade8 : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// For the pan and dish tracks, slots 0 to 2 show the level count and slot 4 is shown once
    /// level 3 is reached, so any array used by this button needs at least five elements.
    /// </summary>
    [SerializeField]
    private GameObject[] PanCake;

    [SerializeField]
    private GameObject[] PanCanolli;

    [SerializeField]
    private GameObject[] DishCake;

    [SerializeField]
    private GameObject[] DishCanolli;

    /// <summary>
    /// The topping and machine arrays are used differently from the pan and dish arrays: only the
    /// single slot at index level minus 1 is active, and slot 4 is again the max-level image.
    /// </summary>
    [SerializeField]
    private GameObject[] Vanilla;

    [SerializeField]
    private GameObject[] PinkIcing;

    [SerializeField]
    private GameObject[] ChocolateIcing;

    [SerializeField]
    private GameObject[] WhiteIcing;

    [SerializeField]
    private GameObject[] ChocolateFlake;

    [SerializeField]
    private GameObject[] Blueburry;

    [SerializeField]
    private GameObject[] Cream;

    [SerializeField]
    private GameObject[] CreamMachine;

    [SerializeField]
    private GameObject[] Strawberry;

    [SerializeField]
    private GameObject[] Canolli;

    /// <summary>
    /// Hidden once the player's open level reaches levelUnlock.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;

    /// <summary>
    /// Overwritten by LoadInfo from column 3 of the next rank's row, so the inspector value only
    /// counts when no row has been loaded.
    /// </summary>
    public int levelUnlock;

    /// <summary>
    /// Set by Start and updateState; ClickButton uses it to choose between the locked popup and the
    /// upgrade popup.
    /// </summary>
    public bool unlock;

    /// <summary>
    /// LoadInfo writes column 4 here, but Start then replaces it with localized text, so the
    /// localized string is what the popups show.
    /// </summary>
    private string _nameItem;

    public GameObject popupInfo;

    /// <summary>
    /// The IdProduct key used in every query, also passed to the popup as idProductItem.
    /// </summary>
    public int idProduct;

    /// <summary>
    /// Reassigned on each ConnectDB call; LoadInfo and ShowInfo close the reader and the connection
    /// after every query.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    public SqliteDataReader _reader;

    /// <summary>
    /// Holds the next rank's coin price as text, and OnShowPopupUpgrade parses it back with
    /// int.Parse, so it has to contain plain digits.
    /// </summary>
    public Text txtPrice;

    /// <summary>
    /// txt1 to txt4 are filled in OnShowPopupUpgrade. For most types txt1 and txt2 get the current
    /// and next stat values, while PanCake and CreamMachine put level numbers in txt1 and txt2 and
    /// the stat values in txt3 and txt4.
    /// </summary>
    public Text txt1;

    public Text txt2;

    public Text txt3;

    public Text txt4;

    /// <summary>
    /// The coin and gem texts of objPriceAll, the combined panel used when the next rank also costs
    /// gems; objPrice is the coin-only panel.
    /// </summary>
    public Text txtPriceCoin;

    public Text txtPriceGem;

    public GameObject objPrice;

    public GameObject objPriceAll;

    /// <summary>
    /// Shown only when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;

    /// <summary>
    /// Set by OnShowPopupUpgrade; the purchase callback in ShowConvertPopup calls Upgrade on it.
    /// </summary>
    private SetInforProduct8 infoProduct;

    public Product_Type8 _type8;

    public Image coinIcon;

    public AnimationButton animate;

    /// <summary>
    /// While this icon is active, ClickButton ignores clicks on an unlocked button.
    /// </summary>
    public GameObject iconBest;

    /// <summary>
    /// Set to true only inside the confirm callback of ShowConvertPopup, before the purchase runs.
    /// </summary>
    public bool isBuyConvert;

    /// <summary>
    /// The local database path chosen by ConnectDB.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Coin cost of the next rank, from column 5. It and priceGem keep their previous values at
    /// level 3, because LoadInfo is not called there.
    /// </summary>
    private int price;
    /// <summary>
    /// Gem cost of the next rank, from column 6; a value above zero switches the button to the
    /// combined price panel.
    /// </summary>
    private int priceGem;
    /// <summary>
    /// Column 7 of the next rank's row; 1 means the button gets the recommended look.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Opens _conn on the game database and creates the local copy first when it is missing. Any
    /// exception is only logged, which leaves _conn as it was, so a caller that goes on to use it
    /// can fail there instead.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // On Android the copy lives under persistentDataPath, because files inside the package
            // cannot be opened as ordinary files; other platforms use dataPath directly.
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
                // The jar:file URL points inside the Android package, where the bundled database
                // is stored. The empty loop blocks the calling thread until WWW has finished
                // reading, so the bytes are complete before they are written to disk.
                WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!wWW.isDone)
                {
                }
                File.WriteAllBytes(path, wWW.bytes);
            }

            // A path saved under this PlayerPrefs key takes precedence, but only if that file
            // still exists; otherwise the default path is opened.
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
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Reads the level for _type8, refreshes the art, loads the next rank's data, sets the price
    /// panels and the localized name, and then runs the lock, affordability and recommendation
    /// checks. This order is needed because those checks use the price, priceGem, levelUnlock and
    /// indexRecoment that LoadInfo has just set.
    /// </summary>
    private void Start()
    {
        switch (_type8)
        {
            case Product_Type8.PanCake:
                // Pan tracks show a count: at level N the first N of slots 0 to 2 are on, so level
                // 2 shows two pans, all with the same sprite.
                GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
                for (int l = 0; l < 3; l++)
                {
                    if (l < (double)GameSetting.Round_Pan_Num)
                    {
                        PanCake[l].SetActive(true);
                        PanCake[l].GetComponent<Image>().sprite = LoadImage("pan-cake");
                    }
                    else
                    {
                        PanCake[l].SetActive(false);
                    }
                }
                // Below level 3 there is a next rank, so LoadInfo queries level plus 1; for
                // example, level 2 loads rank 3. At level 3 both price panels are hidden and slot
                // 4 is shown instead.
                if ((double)GameSetting.Round_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A positive gem price switches to the combined coin-and-gem panel; otherwise
                    // only the coin panel shows, with txtPrice already filled by LoadInfo.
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
                    PanCake[4].SetActive(true);
                }
                // Replaces the name LoadInfo read from the table with the localized one, which is
                // what ClickButton and the popup display.
                _nameItem = LocalizationText.GetText("item13");
                break;
            case Product_Type8.PanCanolli:
                GameSetting.Square_Pan_Num = CakeShopData.GetValues("PanCanolli");
                for (int m = 0; m < 3; m++)
                {
                    if ((double)m < (double)GameSetting.Square_Pan_Num)
                    {
                        PanCanolli[m].SetActive(true);
                        // Unlike PanCake, the sprite name carries the level, so at level 2 both
                        // visible pans use pan-canolli2.
                        PanCanolli[m].GetComponent<Image>().sprite = LoadImage("pan-canolli" + GameSetting.Square_Pan_Num);
                    }
                    else
                    {
                        PanCanolli[m].SetActive(false);
                    }
                }
                if ((double)GameSetting.Square_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
                    if (priceGem > 0) {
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
                    PanCanolli[4].SetActive(true);

                }
                _nameItem = LocalizationText.GetText("716");
                break;
            case Product_Type8.DishCake:
                GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
                for (int i = 0; i < 3; i++)
                {
                    if ((double)i < (double)GameSetting.Dish_Bugger_Num)
                    {
                        // Dish tracks only toggle visibility and leave each slot's sprite as it
                        // was set in the scene.
                        DishCake[i].SetActive(true);
                    }
                    else
                    {
                        DishCake[i].SetActive(false);
                    }
                }
                if ((double)GameSetting.Dish_Bugger_Num < 3)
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
                    DishCake[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item12");
                break;
            case Product_Type8.DishCanolli:
                GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
                for (int n = 0; n < 3; n++)
                {
                    if ((double)n < (double)GameSetting.Dish_Hotdog_Num)
                    {
                        DishCanolli[n].SetActive(true);
                    }
                    else
                    {
                        DishCanolli[n].SetActive(false);
                    }
                }
                if ((double)GameSetting.Dish_Hotdog_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
                    if (priceGem > 0) {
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
                    DishCanolli[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item16");
                break;
            case Product_Type8.Vanilla:
                CakeShopData.VanillaUp = CakeShopData.GetValues("VanillaUp");
                for (int i = 0; i < 3; i++)
                {
                    // Topping and machine tracks show one slot: level 2 activates Vanilla[1] with
                    // sprite vanilla2 and hides slots 0 and 2. A level of 0 or above 3 matches no
                    // slot, so all three stay hidden.
                    if (i == CakeShopData.VanillaUp - 1)
                    {
                        Vanilla[i].SetActive(true);
                        Vanilla[i].GetComponent<Image>().sprite = LoadImage("vanilla" + CakeShopData.VanillaUp);
                    }
                    else
                    {
                        Vanilla[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.VanillaUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.VanillaUp + 1);
                    if (priceGem > 0) {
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
                    Vanilla[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item11");
                break;
            case Product_Type8.Strawberry:
                CakeShopData.StrawBerryUp = CakeShopData.GetValues("StrawBerryUp");
                for (int k = 0; k < 3; k++)
                {
                    if (k == CakeShopData.StrawBerryUp - 1)
                    {
                        Strawberry[k].SetActive(true);
                        // The Strawberry, ChocolateFlake and Blueburry sprite keys add an upgrade-
                        // prefix before the level, for example upgrade-strawberry2 at level 2.
                        Strawberry[k].GetComponent<Image>().sprite = LoadImage("upgrade-strawberry" + CakeShopData.StrawBerryUp);
                    }
                    else
                    {
                        Strawberry[k].SetActive(false);
                    }
                }
                if ((double)CakeShopData.StrawBerryUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.StrawBerryUp + 1);
                    if (priceGem > 0) {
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
                    Strawberry[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item19");
                break;
            case Product_Type8.ChocolateFlake:
                CakeShopData.ChocolateFlakeUp = CakeShopData.GetValues("ChocolateFlakeUp");
                for (int j = 0; j < 3; j++)
                {
                    if (j == CakeShopData.ChocolateFlakeUp - 1)
                    {
                        ChocolateFlake[j].SetActive(true);
                        ChocolateFlake[j].GetComponent<Image>().sprite = LoadImage("upgrade-chocolate" + CakeShopData.ChocolateFlakeUp);
                    }
                    else
                    {
                        ChocolateFlake[j].SetActive(false);
                    }
                }
                if ((double)CakeShopData.ChocolateFlakeUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.ChocolateFlakeUp + 1);
                    if (priceGem > 0) {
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
                    ChocolateFlake[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item21");
                break;
            case Product_Type8.WhiteIcing:
                CakeShopData.WhiteUp = CakeShopData.GetValues("WhiteUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.WhiteUp - 1)
                    {
                        WhiteIcing[i].SetActive(true);
                        WhiteIcing[i].GetComponent<Image>().sprite = LoadImage("white" + CakeShopData.WhiteUp);
                    }
                    else
                    {
                        WhiteIcing[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.WhiteUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.WhiteUp + 1);
                    if (priceGem > 0) {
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
                    WhiteIcing[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item22");
                break;
            case Product_Type8.Blueburry:
                CakeShopData.BlueBurryUp = CakeShopData.GetValues("BlueBurryUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.BlueBurryUp - 1)
                    {
                        Blueburry[i].SetActive(true);
                        Blueburry[i].GetComponent<Image>().sprite = LoadImage("upgrade-blueburry" + CakeShopData.BlueBurryUp);
                    }
                    else
                    {
                        Blueburry[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.BlueBurryUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.BlueBurryUp + 1);
                    if (priceGem > 0) {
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
                    Blueburry[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item23");
                break;
            case Product_Type8.PinkIcing:
                CakeShopData.PinkUp = CakeShopData.GetValues("PinkUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.PinkUp - 1 )
                    {
                        PinkIcing[i].SetActive(true);
                        PinkIcing[i].GetComponent<Image>().sprite = LoadImage("pink" + CakeShopData.PinkUp);
                    }
                    else
                    {
                        PinkIcing[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.PinkUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.PinkUp + 1);
                    if (priceGem > 0) {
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
                    PinkIcing[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item20");
                break;
            case Product_Type8.Cream:
                CakeShopData.CreamUp = CakeShopData.GetValues("CreamUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.CreamUp - 1)
                    {
                        Cream[i].SetActive(true);
                        Cream[i].GetComponent<Image>().sprite = LoadImage("cream" + CakeShopData.CreamUp);
                    }
                    else
                    {
                        Cream[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.CreamUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CreamUp + 1);
                    if (priceGem > 0) {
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
                    Cream[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item14");
                break;
            case Product_Type8.Canolli:
                CakeShopData.CanolliUp = CakeShopData.GetValues("CanolliUp");
                for (int i = 0; i < 3; i++)
                {
                    // With the double cast the comparison gives the same result as in the other
                    // tracks; level 2 still selects slot 1.
                    if ((double)i == CakeShopData.CanolliUp - 1)
                    {
                        Canolli[i].SetActive(true);
                        Canolli[i].GetComponent<Image>().sprite = LoadImage("btnCanolli" + CakeShopData.CanolliUp);
                    }
                    else
                    {
                        Canolli[i].SetActive(false);
                    }
                }
                if (CakeShopData.CanolliUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CanolliUp + 1);
                    if (priceGem > 0) {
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
                    Canolli[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item17");
                break;
            case Product_Type8.ChocolateIcing:
                CakeShopData.ChocolateIcingUp = CakeShopData.GetValues("ChocolateIcingUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.ChocolateIcingUp - 1)
                    {
                        ChocolateIcing[i].SetActive(true);
                        ChocolateIcing[i].GetComponent<Image>().sprite = LoadImage("socola" + CakeShopData.ChocolateIcingUp);
                    }
                    else
                    {
                        ChocolateIcing[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.ChocolateIcingUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.ChocolateIcingUp + 1);
                    if (priceGem > 0) {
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
                    ChocolateIcing[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item18");
                break;
            case Product_Type8.CreamMachine:
                CakeShopData.CreamMachineUp = CakeShopData.GetValues("CreamMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.CreamMachineUp - 1)
                    {
                        CreamMachine[i].SetActive(true);
                        CreamMachine[i].GetComponent<Image>().sprite = LoadImage("cream-machine" + CakeShopData.CreamMachineUp);
                    }
                    else
                    {
                        CreamMachine[i].SetActive(false);
                    }
                }
                if ((double)CakeShopData.CreamMachineUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CreamMachineUp + 1);
                    if (priceGem > 0) {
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
                    CreamMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item15");
                break;
        }
        // The button stays locked until the player's open level reaches levelUnlock from the next
        // rank's row. When it is open, it starts in the active look and is greyed if the gems
        // cannot cover priceGem.
        if (GameConstan.GetLevelOpen() >= levelUnlock) {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int _coin = GameConstan.GetCoin();
            if(GameConstan.GetGem()<priceGem) {
                SetStatusDeacive();
            }
            else {
                // The gems left after priceGem are valued in coins at exchangeRate, and the button
                // is greyed if coins plus that value fall short. For example, if exchangeRate were
                // 100, price 500, priceGem 2, gems 5 and coins 250 give b = 300, and 550 >= 500,
                // so the button stays active.
                int b = (GameConstan.GetGem()-priceGem) * GameConstan.exchangeRate;
                int _quantity = (price - _coin) / GameConstan.exchangeRate;
                if (_coin + b < price) {
                    SetStatusDeacive();
                }
            }
        }
        else {
            SetStatusDeacive();
            unlock = false;
            // A locked button also has its AnimationButton component disabled.
            animate.enabled = false;
        }
        // The recommendation look is applied last, so it overrides the active or greyed look set
        // above, even on a locked button.
        if(indexRecoment == 1) {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else {
            recoment.SetActive(false);
        }

    }

    /// <summary>
    /// Reads the UpgradeCakeShop row for this product at the given rank and copies the coin price
    /// (also written to txtPrice), unlock level, name, gem price and recommendation flag. Both
    /// parameters are bound as strings. If no row matches, every field keeps its earlier value; if
    /// several rows match, the last one read wins.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        // Each call opens its own connection, which is closed again at the end of the method.
        ConnectDB();
        // Columns are read by position, so the indexes below depend on the column order of
        // UpgradeCakeShop.
        string cmdText = "select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(cmdText, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@id", id.ToString()));
        _cmd.Parameters.Add(new SqliteParameter("@rank", index.ToString()));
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
    /// Ignored while UpgradeManage.isEffectUpgrade is set. A locked button opens the shared info
    /// popup titled with _nameItem; an unlocked one opens the upgrade popup unless iconBest is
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
            if (!iconBest.active)
            {
                OnShowPopupUpgrade();
                SoundManager.instance.SoundButtonClick();
            }
        }
    }

    /// <summary>
    /// Fills the SetInforProduct8 on popupInfo before showing it: the back-reference to this
    /// component, the coin price, gem price, product id and name, and then per type the current and
    /// next stat values from column 2 via ShowInfo. setNew is parsed from the field that holds the
    /// next stat, so that field must contain digits; the DishCake and DishCanolli cases leave
    /// setNew unchanged.
    /// </summary>
    private void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct8>();
        infoProduct.dragProduct = this;
        // txtPrice is only refreshed by LoadInfo, so at max level it still holds its last text,
        // and int.Parse throws if that text is not a number.
        infoProduct._price = int.Parse(txtPrice.text);
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type8)
        {
            case Product_Type8.PanCake:
                infoProduct._typeName = _type8;
                // For PanCake the level numbers go into txt1 and txt2 and the stat values into
                // txt3 and txt4; at level 1 it shows 1 and 2, followed by the stats of ranks 1 and
                // 2.
                txt1.text = GameSetting.Round_Pan_Num.ToString();
                txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                ShowInfo(idProduct, (int)GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, (int)GameSetting.Round_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type8.PanCanolli:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, (int)GameSetting.Square_Pan_Num, txt1);
                ShowInfo(idProduct, (int)GameSetting.Square_Pan_Num + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.DishCake:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, (int)GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, (int)GameSetting.Dish_Bugger_Num + 1, txt2);
                break;
            case Product_Type8.DishCanolli:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, (int)GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, (int)GameSetting.Dish_Hotdog_Num + 1, txt2);
                break;
            case Product_Type8.Vanilla:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.VanillaUp, txt1);
                ShowInfo(idProduct, CakeShopData.VanillaUp + 1, txt2);

                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Strawberry:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.StrawBerryUp, txt1);
                ShowInfo(idProduct, CakeShopData.StrawBerryUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Canolli:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.CanolliUp, txt1);
                ShowInfo(idProduct, CakeShopData.CanolliUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.ChocolateFlake:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.ChocolateFlakeUp, txt1);
                ShowInfo(idProduct, CakeShopData.ChocolateFlakeUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.PinkIcing:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.PinkUp, txt1);
                ShowInfo(idProduct, CakeShopData.PinkUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Cream:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.CreamUp, txt1);
                ShowInfo(idProduct, CakeShopData.CreamUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.WhiteIcing:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.WhiteUp, txt1);
                ShowInfo(idProduct, CakeShopData.WhiteUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.ChocolateIcing:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.ChocolateIcingUp, txt1);
                ShowInfo(idProduct, CakeShopData.ChocolateIcingUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Blueburry:
                infoProduct._typeName = _type8;
                ShowInfo(idProduct, CakeShopData.BlueBurryUp, txt1);
                ShowInfo(idProduct, CakeShopData.BlueBurryUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.CreamMachine:
                infoProduct._typeName = _type8;
                txt1.text = CakeShopData.CreamMachineUp.ToString();
                txt2.text = (CakeShopData.CreamMachineUp + 1).ToString();
                ShowInfo(idProduct, (int)CakeShopData.CreamMachineUp, txt3);
                ShowInfo(idProduct, (int)CakeShopData.CreamMachineUp + 1, txt4);
                // Here setNew is parsed from txt4, which holds the next stat value filled by
                // ShowInfo above.
                infoProduct.setNew = int.Parse(txt4.text);
                break;
        }
        // _typeName is set again after the switch, so it is also filled for a type that has no
        // case.
        infoProduct._typeName = _type8;
        popupInfo.SetActive(true);
    }


    /// <summary>
    /// Runs Start again in full, which re-reads the level and queries the database again; call it
    /// after a level change so the art, prices and lock state match.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }
    /// <summary>
    /// Repeats only the lock, affordability and recommendation part of Start, using the cached
    /// price, priceGem, levelUnlock and indexRecoment. It fits a coin or gem change, but not a
    /// level change, which needs updateGrade.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock) {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int _coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem) {
                SetStatusDeacive();
            }
            else {
                int b = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int _quantity = (price - _coin) / GameConstan.exchangeRate;
                if (_coin + b < price) {
                    SetStatusDeacive();
                }
            }
        }
        else {
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }
        if (indexRecoment == 1) {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else {
            recoment.SetActive(false);
        }
    }

    /// <summary>
    /// Writes column 2 of the matching row into txt. With no matching row, txt keeps its old text,
    /// and that text then flows into the int.Parse that sets setNew.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(cmdText, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@id", id.ToString()));
        _cmd.Parameters.Add(new SqliteParameter("@rank", index.ToString()));
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Looks the sprite up by key in GameSetting.listCake. A missing key leaves sprite null and any
    /// exception during the lookup is swallowed, so callers may assign null to their Image.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listCake.TryGetValue(name, out sprite);
        }
        catch (Exception)
        {
        }
        return sprite;
    }

    #region Custom
    /// <summary>
    /// The active, greyed and recommended looks each swap the backgrounds behind both price texts
    /// and the coin icon with sprites from UIUpgrade.instance; whichever of them is called last
    /// decides the look.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Greyed look: uses the disabled background and coin sprites and turns the price text gray.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Recommended look: uses the recommended background with the active coin icon and white price
    /// text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to cover a coin shortfall with gems. _gemQuantity is the shortfall divided by
    /// exchangeRate with the remainder dropped; if exchangeRate were 100, price 500 and 250 coins
    /// give 2, and the popup asks for 2 plus priceGem gems. Both branches show the same figures and
    /// differ only in the confirm action.
    /// </summary>
    public void ShowConvertPopup() {
        int _coin = GameConstan.GetCoin();
        int b = (GameConstan.GetGem()-priceGem) * GameConstan.exchangeRate;
        int _gemQuantity = (price - _coin) / GameConstan.exchangeRate;
        // When coins plus the spare gems' coin value cover the price, confirming buys through
        // GameConstan.BuyUpgrade and then calls Upgrade on the infoProduct stored by
        // OnShowPopupUpgrade, so that popup must have been opened first.
        if (_coin + b >= price) {
            uiPopupNotEnough.onSetData(price, _gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() => {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(_coin, _gemQuantity+ priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else {
            uiPopupNotEnough.onSetData(price, _gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // Otherwise confirming just closes this popup and calls GameSetting.gemPopupShow.
            uiPopupNotEnough.onSetEvent(() => {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
    #endregion
}
