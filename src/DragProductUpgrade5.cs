/*
 * Drives one upgrade slot on an upgrade screen. Start picks a branch by _type5, loads the item's
 * current level from PlayerPrefs into a GameSetting field (or seeds PlayerPrefs from that field
 * the first time), shows the matching level objects, and queries the UpgradeSeafood SQLite table
 * for the next rank's coin price, gem price, unlock level and recommendation flag. Those values
 * sit in private fields that updateState, ClickButton, OnShowPopupUpgrade and ShowConvertPopup all
 * read, so Start (or updateGrade) must run before them. Every query opens the database through
 * ConnectDB and closes it afterwards. A click fills a SetInforProduct5 popup with current and next
 * values, and ShowConvertPopup lets a player short of coins cover the gap with gems at
 * GameConstan.exchangeRate.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System;

/// <summary>
/// Each instance is set up in the inspector with one _type5 and an idProduct matching
/// UpgradeSeafood.IdProduct. Only the array for its own type needs filling, since each Start case
/// touches just that array.
/// </summary>
public class DragProductUpgrade5 : MonoBehaviour
{
    /// <summary>
    /// Popup used by ShowConvertPopup, which gives it new data and a new confirm action on every
    /// call.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// Opens _conn on the game database file, first copying the file out of the Android package
    /// when it is not yet at path. Any exception is logged and swallowed, so callers get no signal
    /// that opening failed.
    /// </summary>
    public void ConnectDB() { 	
		try {
            // Outside Android the file sits beside the project data. On Android the writable
            // persistentDataPath is used, since files inside the APK can only be read through a
            // jar: URL.
            if (Application.platform != RuntimePlatform.Android) {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // First run on a device: the bundled copy is fetched from the APK's assets folder
            // through a jar:file URL and written out, so later runs open the extracted file
            // directly.
            if (!System.IO.File.Exists(path)) {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the WWW request completes, holding the current frame. The bytes are
                // only complete once isDone is true.
                while (!loadDb.isDone) { }
              
                System.IO.File.WriteAllBytes(path, loadDb.bytes);
            }
            // A path saved under this PlayerPrefs key takes precedence, but only if that file
            // still exists. Otherwise the path computed above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2"))) {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            }
            else {
                _conn = new SqliteConnection("URI=file:" + path);
            }
	    // A successful ConnectDB leaves _conn open. LoadInfo and ShowInfo close it after reading.
	    _conn.Open();
		}
		catch (System.Exception e) {
			Debug.Log(e.ToString());
		}
		}
    /// <summary>
    /// Slot objects for the count-style items. Start activates the first N of elements 0 to 2 for a
    /// count of N, and activates element 4 once the count reaches 3, so each array needs at least
    /// five entries.
    /// </summary>
    [SerializeField]
    private GameObject[] FishPan;
    [SerializeField]
    private GameObject[] ShrimpPan;
    [SerializeField]
    private GameObject[] FishPlate;
    [SerializeField]
    private GameObject[] ShrimpPlate;
    //fish
    [SerializeField]
    private GameObject[] Fish;
    //Shrimp
    [SerializeField]
    private GameObject[] Shrimp;
    //Salads
    [SerializeField]
    private GameObject[] Salads;
    //Mazine
    [SerializeField]
    private GameObject[] Mazine;
    //Coke
    [SerializeField]
    private GameObject[] Coke;
    //ColaMachine
    [SerializeField]
    private GameObject[] ColaMachine;
    //Lemon
    [SerializeField]
    private GameObject[] Lemon;
    //Lettuce
    [SerializeField]
    private GameObject[] LettuceLv;
    //SoupMachine
    [SerializeField]
    private GameObject[] SoupMachine;
    //Soup
    [SerializeField]
    private GameObject[] Soup;
    
    /// <summary>
    /// Hidden once the player's opened level reaches levelUnlock. This class never shows it again.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;
    /// <summary>
    /// Minimum GameConstan.GetLevelOpen() value needed to buy. LoadInfo overwrites it with column 3
    /// of the next rank's row, so the inspector value only counts while no row has been read.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Result of the last level check in Start or updateState. While it is false, ClickButton shows
    /// the info popup instead of the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// Title shown in both popups. Start sets it from LocalizationText after LoadInfo, replacing
    /// the name LoadInfo read from column 4.
    /// </summary>
    private string _nameItem;
    /// <summary>
    /// Must carry a SetInforProduct5 component, which OnShowPopupUpgrade fetches each time it
    /// opens.
    /// </summary>
    public GameObject popupInfo;
    /// <summary>
    /// Matched against IdProduct in every UpgradeSeafood query and handed on to the popup.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// Replaced by a new connection on each ConnectDB call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    /// <summary>
    /// Reused for each query and closed before the connection is closed.
    /// </summary>
    public SqliteDataReader _reader;
    /// <summary>
    /// Single-currency price text, filled in LoadInfo. Its parent Image is one of the backgrounds
    /// the status methods restyle.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// txt1 to txt4 are popup value fields written by OnShowPopupUpgrade. Which ones are used, and
    /// whether they hold level numbers or table values, depends on _type5.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice shows the coin-only price and objPriceAll the coin-plus-gem price. Start leaves at
    /// most one of them visible and hides both at the top level.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Recommendation marker, shown only when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Assigned only in OnShowPopupUpgrade. ShowConvertPopup's confirm action calls Upgrade on it.
    /// </summary>
    private SetInforProduct5 infoProduct;
    /// <summary>
    /// Selects the branch in Start and OnShowPopupUpgrade. A value with no case leaves the slot
    /// display and the price fields untouched.
    /// </summary>
    public Product_Type5 _type5;
    public Image coinIcon;
    /// <summary>
    /// While active, ClickButton ignores clicks on unlocked items.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Disabled while the item is locked. This class never re-enables it.
    /// </summary>
    public AnimationButton animate;
    /// <summary>
    /// Set to true when the player confirms a gem conversion in ShowConvertPopup.
    /// </summary>
    public bool isBuyConvert = false;
    /// <summary>
    /// price and priceGem are the coin and gem cost of the next rank, read from columns 5 and 6.
    /// Both keep their last values when the item is at its top level and LoadInfo is skipped, and
    /// they stay zero if no row was ever read.
    /// </summary>
    private int price;
    private int priceGem;
    /// <summary>
    /// Column 7 of the next rank's row. Only the value 1 turns on the recommendation styling.
    /// </summary>
    public int indexRecoment;
    /// <summary>
    /// Location of the extracted database, recomputed on every ConnectDB call.
    /// </summary>
    private string path = string.Empty;
	 
    
    /// <summary>
    /// Refreshes the whole slot from saved progress and the database; updateGrade calls it again
    /// after an upgrade. Only the case for _type5 runs. The shared lock, affordability and
    /// recommendation checks after the switch then use the price fields that case loaded.
    /// </summary>
    void Start()
    {
        switch (_type5)
        {
            case Product_Type5.FishPan:
                // On first run the current GameSetting value is saved as the starting count. On
                // later runs the saved count overwrites GameSetting, so other code reading
                // GameSetting sees the persisted value.
                if (!PlayerPrefs.HasKey("FishPan"))
                {
                    PlayerPrefs.SetInt("FishPan", GameSetting.Round_Pan_Num);
                }
                else {
                    GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("FishPan");
                }

                // Count-style display. With Round_Pan_Num 2, FishPan[0] and FishPan[1] are shown
                // and FishPan[2] is hidden.
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Round_Pan_Num)
                    {
						FishPan[i].SetActive(true);
					}
                    else
                    {
                        FishPan[i].SetActive(false);
                    }
                }
                // Below 3 there is a next rank to buy, so rank count + 1 is loaded. For a count of
                // 2 that is rank 3.
                if (GameSetting.Round_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A positive gem cost switches to the two-price layout. Otherwise the single
                    // txtPrice, already filled by LoadInfo, is shown.
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else {
                    //fishking
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    // Element 4 is turned on only here, as the top-level display.
                    FishPan[4].SetActive(true);
                }
                // Assigned after LoadInfo, so the localized title replaces the database name.
                _nameItem = LocalizationText.GetText("881");
                break;
            // Same count-style flow as FishPan, driven by Square_Pan_Num under the ShrimpPan key.
            case Product_Type5.ShrimpPan:
                if (!PlayerPrefs.HasKey("ShrimpPan"))
                {
                    PlayerPrefs.SetInt("ShrimpPan", GameSetting.Square_Pan_Num);
                }
                else {
                    GameSetting.Square_Pan_Num = PlayerPrefs.GetInt("ShrimpPan");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Square_Pan_Num)
                    {
                        ShrimpPan[i].SetActive(true);
                    }
                    else
                    {
                        ShrimpPan[i].SetActive(false);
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
                    else {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else {
                    //ShrimpKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ShrimpPan[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item95");
                break;
            // Same count-style flow, driven by Dish_Bugger_Num under the FishPlate key.
            case Product_Type5.FishPlate:
                if (!PlayerPrefs.HasKey("FishPlate"))
                {
                    PlayerPrefs.SetInt("FishPlate", GameSetting.Dish_Bugger_Num);
                }
                else {
                    GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("FishPlate");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Bugger_Num)
                    {
                        FishPlate[i].SetActive(true);
                    }
                    else
                    {
                        FishPlate[i].SetActive(false);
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
                else {
                    //FishKingBugger
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    FishPlate[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item92");
                break;
            // Same count-style flow, driven by Dish_Hotdog_Num under the ShrimpPlate key.
            case Product_Type5.ShrimpPlate:

                if (!PlayerPrefs.HasKey("ShrimpPlate"))
                {
                    PlayerPrefs.SetInt("ShrimpPlate", GameSetting.Dish_Hotdog_Num);
                }
                else {
                    GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt("ShrimpPlate");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Hotdog_Num)
                    {
                        ShrimpPlate[i].SetActive(true);
                    }
                    else
                    {
                        ShrimpPlate[i].SetActive(false);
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
                else {
                    //KingShrimpHotDog
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ShrimpPlate[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item96");
                break;
            // Level-style items differ from the count-style ones: only the element for the current
            // level is shown, and its sprite is looked up by name.
            case Product_Type5.Fish:
                if (!PlayerPrefs.HasKey("FishUp"))
                {
                    PlayerPrefs.SetInt("FishUp", GameSetting.FishUp);
                }
                else {
                    GameSetting.FishUp = PlayerPrefs.GetInt("FishUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    // With FishUp 2, only Fish[1] is shown and gets the sprite "fish2". With
                    // FishUp 0 no index matches, so all three are hidden.
                    if (i == GameSetting.FishUp - 1)
                    {
                        Fish[i].SetActive(true);
                        // LoadImage returns null for an unknown name, which leaves this Image
                        // without a sprite.
                        Fish[i].GetComponent<Image>().sprite = LoadImage("fish" + GameSetting.FishUp);
                        
                    }
                    else
                    {
                        Fish[i].SetActive(false);
					}
                }
                // Levels below 3 load the next rank's prices. Level 3 is the top and shows element
                // 4 instead.
                if (GameSetting.FishUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.FishUp + 1);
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
                else {
                    //FishQueen
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Fish[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("674");
                break;
            // Same level-style flow, using the ShrimpUp key and the "lobster" sprite prefix.
            case Product_Type5.Shrimp:
                if (!PlayerPrefs.HasKey("ShrimpUp"))
                {
                    PlayerPrefs.SetInt("ShrimpUp", GameSetting.ShrimpUp);
                }
                else {
                    GameSetting.ShrimpUp = PlayerPrefs.GetInt("ShrimpUp");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.ShrimpUp - 1)
                    {
                        Shrimp[i].SetActive(true);
                        Shrimp[i].GetComponent<Image>().sprite = LoadImage("lobster" + GameSetting.ShrimpUp);
                    }
                    else
                    {
                        Shrimp[i].SetActive(false);
                    }
                }
                if (GameSetting.ShrimpUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.ShrimpUp + 1);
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
                else {
                    //ShrimpQueen
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Shrimp[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("883");
                break;
            // Same level-style flow, using the SaladsUp key and the "sauce-lobster" sprite prefix.
            case Product_Type5.Salad:

                if (!PlayerPrefs.HasKey("SaladsUp"))
                {
                    PlayerPrefs.SetInt("SaladsUp", GameSetting.SaladsUp);
                }
                else {
                    GameSetting.SaladsUp = PlayerPrefs.GetInt("SaladsUp");
                }

                for (int i = 0; i < 3; i++)
                {

                    if (i == GameSetting.SaladsUp - 1)
                    {
                        Salads[i].SetActive(true);
                        Salads[i].GetComponent<Image>().sprite = LoadImage("sauce-lobster" + GameSetting.SaladsUp);
                    }
                    else
                    {
                        Salads[i].SetActive(false);
                    }

                }
                if (GameSetting.SaladsUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SaladsUp + 1);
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
                else {
                    //SauceShrimpKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Salads[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item98");
                break;
            // Same level-style flow, using the MazineUp key and the "sauce-fish" sprite prefix.
            case Product_Type5.Mazine:

                if (!PlayerPrefs.HasKey("MazineUp"))
                {
                    PlayerPrefs.SetInt("MazineUp", GameSetting.MazineUp);
                }
                else {
                    GameSetting.MazineUp = PlayerPrefs.GetInt("MazineUp");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.MazineUp - 1)
                    {
                        Mazine[i].SetActive(true);
                        Mazine[i].GetComponent<Image>().sprite = LoadImage("sauce-fish" + GameSetting.MazineUp);
                    }
                    else
                    {
                        Mazine[i].SetActive(false);
                    }
                }
                if (GameSetting.MazineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.MazineUp + 1);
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
                else {
                    //SauceFishQueen
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Mazine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item94");
                break;
            // Same level-style flow, using the Soda3Up key and the "soda" sprite prefix.
            case Product_Type5.Cola:

                if (!PlayerPrefs.HasKey("Soda3Up"))
                {
                    PlayerPrefs.SetInt("Soda3Up", GameSetting.Soda3Up);
                }
                else {
                    GameSetting.Soda3Up = PlayerPrefs.GetInt("Soda3Up");
                }

                for (int i = 0; i < 3; i++)
                {

                    if (i == GameSetting.Soda3Up - 1)
                    {
                        Coke[i].SetActive(true);
                        Coke[i].GetComponent<Image>().sprite = LoadImage("soda" + GameSetting.Soda3Up);
                    }
                    else
                    {
                        Coke[i].SetActive(false);
                    }

                }
                if (GameSetting.Soda3Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Soda3Up + 1);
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
                else {
                    //SodaKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Coke[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item101");
                break;
            // Same level-style flow, using the CokeMachineUp key and the "soda-machine" sprite
            // prefix.
            case Product_Type5.ColaMachine:
                if (!PlayerPrefs.HasKey("CokeMachineUp"))
                {
                    PlayerPrefs.SetInt("CokeMachineUp", GameSetting.CokeMachineUp);
                }
                else {
                    GameSetting.CokeMachineUp = PlayerPrefs.GetInt("CokeMachineUp");
                }

                for (int i = 0; i < 3; i++)
                {

                    if (i == GameSetting.CokeMachineUp - 1)
                    {
                        ColaMachine[i].SetActive(true);
                        ColaMachine[i].GetComponent<Image>().sprite = LoadImage("soda-machine" + GameSetting.CokeMachineUp);
                    }

                    else
                    {
                        ColaMachine[i].SetActive(false);
                    }

                }

                if (GameSetting.CokeMachineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CokeMachineUp + 1);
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
                else {
                    //SodaMachineKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ColaMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item100");
                break;
            // Same level-style flow, using the LemondUp key and the "lemon" sprite prefix.
            case Product_Type5.Lemon:

                if (!PlayerPrefs.HasKey("LemondUp"))
                {
                    PlayerPrefs.SetInt("LemondUp", GameSetting.LemondUp);
                }
                else {
                    GameSetting.LemondUp = PlayerPrefs.GetInt("LemondUp");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.LemondUp - 1)
                    {
                        Lemon[i].SetActive(true);
                        Lemon[i].GetComponent<Image>().sprite = LoadImage("lemon" + GameSetting.LemondUp);
                    }

                    else
                    {
                        Lemon[i].SetActive(false);
                    }

                }

                if (GameSetting.LemondUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.LemondUp + 1);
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
                else {
                    //LemonKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Lemon[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item99");
                break;
            // Same level-style flow, using the Lettuce2Up key and the "salad" sprite prefix.
            case Product_Type5.Lettuce:
                if (!PlayerPrefs.HasKey("Lettuce2Up"))
                {
                    PlayerPrefs.SetInt("Lettuce2Up", GameSetting.Lettuce2Up);
                }
                else {
                    GameSetting.Lettuce2Up = PlayerPrefs.GetInt("Lettuce2Up");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Lettuce2Up - 1)
                    {
                        LettuceLv[i].SetActive(true);
                        LettuceLv[i].GetComponent<Image>().sprite = LoadImage("salad" + GameSetting.Lettuce2Up);
                    }

                    else
                    {
                        LettuceLv[i].SetActive(false);
                    }

                }
                if (GameSetting.Lettuce2Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Lettuce2Up + 1);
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
                else {
                    //LettuceQueen
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    LettuceLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("670");
                break;
            // Same level-style flow, using the SoupMachineUp key and the "soup-machine" sprite
            // prefix.
            case Product_Type5.SoupMachine:
                if (!PlayerPrefs.HasKey("SoupMachineUp"))
                {
                    PlayerPrefs.SetInt("SoupMachineUp", GameSetting.SoupMachineUp);
                }
                else {
                    GameSetting.SoupMachineUp = PlayerPrefs.GetInt("SoupMachineUp");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SoupMachineUp - 1)
                    {
                        SoupMachine[i].SetActive(true);
                        SoupMachine[i].GetComponent<Image>().sprite = LoadImage("soup-machine" + GameSetting.SoupMachineUp);
                    }

                    else
                    {
                        SoupMachine[i].SetActive(false);
                    }

                }
                if (GameSetting.SoupMachineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SoupMachineUp + 1);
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
                else {
                    //SoupMachineKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    SoupMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item103");
                break;
            // Same level-style flow, using the SoupUp2 key and the "soup" sprite prefix.
            case Product_Type5.Soup:
                if (!PlayerPrefs.HasKey("SoupUp2"))
                {
                    PlayerPrefs.SetInt("SoupUp2", GameSetting.SoupUp2);
                }
                else {
                    GameSetting.SoupUp2 = PlayerPrefs.GetInt("SoupUp2");
                }

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SoupUp2 - 1)
                    {
                        Soup[i].SetActive(true);
                        Soup[i].GetComponent<Image>().sprite = LoadImage("soup" + GameSetting.SoupUp2);
                    }

                    else
                    {
                        Soup[i].SetActive(false);
                    }

                }
                if (GameSetting.SoupUp2 < 3)
                {
                    LoadInfo(idProduct, GameSetting.SoupUp2 + 1);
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
                else {
                    //SoultKing
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Soup[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item104");
                break;
        }

        // Lock check. Items whose levelUnlock is above the opened level stay locked and greyed,
        // and their click animation is switched off.
        if (GameConstan.GetLevelOpen() >= levelUnlock) {
            iconLock.SetActive(false);
            unlock = true;
            // Starts from the enabled look and greys it only if the player cannot pay.
            SetStatusActive();
            var coin = GameConstan.GetCoin();
            // The gem part of the price must be covered by gems alone. Whatever gems remain count
            // as coins at exchangeRate.
            if (GameConstan.GetGem() < priceGem) {
                SetStatusDeacive();
            }
            else {
                // Example: 10 gems, priceGem 4 and exchangeRate 100 give gemToCoin 600. With 300
                // coins and a price of 850, 900 is not below 850, so the slot stays enabled.
                var gemToCoin = (GameConstan.GetGem() - priceGem) * (GameConstan.exchangeRate);
                var gem = (price - coin) / GameConstan.exchangeRate;
                if (coin + gemToCoin < price) {
                    SetStatusDeacive();
                }
            }
        }
        else {
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }

        // Runs after the affordability styling, so a recommended item shows the recommended look
        // even when it cannot be afforded.
        if (indexRecoment == 1) {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else {
            recoment.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the row for this product at the given rank and caches its values. With several
    /// matching rows the last one wins; with none, every field keeps its previous value. It opens
    /// and closes its own connection, so it can be called repeatedly.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string query = "select * from UpgradeSeafood where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(query, _conn);
        // Bound as parameters, so the values never become part of the SQL text.
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Column indexes are positional over select *, so reordering the table's columns
            // changes which values land in these fields.
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        // The reader is closed before the connection it reads from.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Guards run in order. An upgrade effect in progress blocks everything, a locked item shows
    /// only the info popup with its name, and an active iconBest blocks the upgrade popup.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade) {
            return;
        }
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
        if (iconBest.active == true)
        {
            return;
        }

        // The click sound plays only on the path that opens the upgrade popup.
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Copies the cached price data into the popup, then fills the comparison texts for the current
    /// and next level. The popup object is activated last, after all values are set.
    /// </summary>
    private void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct5>();
        // Gives the popup a reference back to this slot.
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type5)
        {
            case Product_Type5.FishPan:
                infoProduct._typeName = _type5;
                // Pans show level numbers in txt1 and txt2, and the table's column-2 values for
                // those levels in txt3 and txt4. With Round_Pan_Num 1, txt1 is "1", txt2 is "2",
                // and txt4 holds rank 2's value.
                txt1.text = GameSetting.Round_Pan_Num.ToString();
                txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                // int.Parse throws if txt4 does not hold an integer. When ShowInfo finds no row,
                // the text keeps its previous content, and that is what gets parsed.
                infoProduct.setNew = int.Parse(txt4.text);
                break;

            case Product_Type5.ShrimpPan:
                infoProduct._typeName = _type5;
                txt1.text = GameSetting.Square_Pan_Num.ToString();
                txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.FishPlate:
                infoProduct._typeName = _type5;
                // Plates show only the two column-2 values and leave setNew unchanged.
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
                break;
            case Product_Type5.ShrimpPlate:
                infoProduct._typeName = _type5;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);

                break;
            case Product_Type5.Fish:
                infoProduct._typeName = _type5;
                // At level 0 the current value is written as "0" rather than queried.
                if (GameSetting.FishUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.FishUp, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.FishUp + 1, txt2);
                // setNew receives the next level's column-2 value as shown in txt2.
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Shrimp:
                infoProduct._typeName = _type5;
                if (GameSetting.ShrimpUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.ShrimpUp, txt1);
                }
                else {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.ShrimpUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Salad:
                infoProduct._typeName = _type5;
                if (GameSetting.SaladsUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SaladsUp, txt1);
                }
                else {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SaladsUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Mazine:
                infoProduct._typeName = _type5;
                if (GameSetting.MazineUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MazineUp, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.MazineUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Cola:
                infoProduct._typeName = _type5;
                if (GameSetting.Soda3Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Soda3Up, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.Soda3Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.ColaMachine:
                infoProduct._typeName = _type5;
                // Level numbers go in txt1 and txt2 and table values in txt3 and txt4. setNew is
                // parsed from txt2, so here it holds the next level number itself.
                txt1.text = GameSetting.CokeMachineUp.ToString();
                txt2.text = (GameSetting.CokeMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.CokeMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lemon:
                infoProduct._typeName = _type5;
                if (GameSetting.LemondUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LemondUp, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.LemondUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lettuce:
                infoProduct._typeName = _type5;
                if (GameSetting.Lettuce2Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Lettuce2Up, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.Lettuce2Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.SoupMachine:
                infoProduct._typeName = _type5;
                // Follows the pan layout, with setNew taken from the next level's value in txt4.
                txt1.text = GameSetting.SoupMachineUp.ToString();
                txt2.text = (GameSetting.SoupMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.SoupMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.SoupMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.Soup:
                infoProduct._typeName = _type5;
                if (GameSetting.SoupUp2 > 0)
                {
                    ShowInfo(idProduct, GameSetting.SoupUp2, txt1);
                }
                else {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.SoupUp2 + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }

        // Set once more after the switch, so the popup gets the type even when no case matched.
        infoProduct._typeName = _type5;
		popupInfo.SetActive(true);
    }

    /// <summary>
    /// Re-runs the full Start refresh, which re-reads PlayerPrefs and the database after the level
    /// has changed.
    /// </summary>
    public void updateGrade() {
        Start();
    }

    /// <summary>
    /// Repeats only the lock, affordability and recommendation part of Start using the cached price
    /// fields, without touching the database or the level display.
    /// </summary>
    public void updateState() {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            var coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else {
                var gemToCoin = (GameConstan.GetGem() - priceGem) * (GameConstan.exchangeRate);
                var gem = (price - coin) / GameConstan.exchangeRate;
                if (coin + gemToCoin < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else {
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

    string GetNameItem() {
        return string.Empty;
    }

    /// <summary>
    /// Writes column 2 of the matching row into txt. A missing row leaves txt unchanged, and with
    /// several rows the last one wins. Each call opens and closes the database, so each popup case
    /// makes one or two round trips.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string query = "select * from UpgradeSeafood where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(query, _conn);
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
    /// Looks up a sprite by name in GameSetting.listSeafood. A missing name returns null. Any
    /// exception, such as from a null dictionary, is swallowed and also yields null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite img = null;
        try
        {
            GameSetting.listSeafood.TryGetValue(name, out img);
        }
        catch (Exception)
        {
        }
        return img;
    }

    /// <summary>
    /// The three status methods restyle the same parts: the backgrounds behind txtPrice and
    /// txtPriceCoin, the coin icon, and the price text colour. Whichever method runs last decides
    /// the look.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Greyed look for locked or unaffordable items.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Recommended look, which keeps the active coin icon and white text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to finish a purchase by converting gems, using live coin and gem counts. The confirm
    /// action depends on infoProduct, which only OnShowPopupUpgrade assigns, so the upgrade popup
    /// must have been opened first.
    /// </summary>
    public void ShowConvertPopup()
    {
        var coin = GameConstan.GetCoin();
        var gemToCoin = (GameConstan.GetGem() - priceGem) * (GameConstan.exchangeRate);
        // Gems needed to cover the coin shortfall. Integer division truncates, so a shortfall of
        // 550 at rate 100 gives 5.
        var gem = (price - coin) / GameConstan.exchangeRate;
        // Example: 300 coins, 10 gems, priceGem 4, price 850 and exchangeRate 100. Since 300 + 600
        // is at least 850, the popup offers the item for 850 coins and 5 + 4 = 9 gems.
        if (coin + gemToCoin >= price)
        {
            // The popup receives the coin price and the total gems the conversion would cost.
            uiPopupNotEnough.onSetData(price, gem + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // The confirm action uses coin as captured when the popup opened. It spends that with
            // gem + priceGem gems, runs the popup's Upgrade, then closes this popup.
            uiPopupNotEnough.onSetEvent(() => {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coin, gem + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else {
            uiPopupNotEnough.onSetData(price, gem + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // Without enough combined funds, confirming only closes this popup and opens the gem
            // popup.
            uiPopupNotEnough.onSetEvent(() => {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
