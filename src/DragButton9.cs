/*
 * Handles presses on one kitchen station button, chosen by FoodID. It starts a pan cooking, moves
 * a finished item from a pan to a free dish, adds a topping to a dish, or bins a burnt pan item.
 * OnEnable reads upgrade prices and cook times from the SQLite table UpgradeIceCream into
 * CreamData static fields, and sets up the drink clocks. Start then builds Spine animation names
 * from the upgrade levels. Slot progress lives in GameManage dictionaries keyed "Meat"+i,
 * "Sausage"+i, "Bugger"+i and "Hotdog"+i, which hold integer stage numbers. The FoodManager9 Spine
 * arrays use the same slot index i.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using Mono.Data.Sqlite;
using System.Data;
using System.IO;

public class DragButton9 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Database file location, set by ConnectDB; differs between Android and other platforms.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Shared by ConnectDB and LoadPrice; a new command and reader replace the previous ones on
    /// each LoadPrice call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// When true and the pan item is not complete, a press on a PanWaffle or PanCookie button bins
    /// the pan content; this class only ever clears it.
    /// </summary>
    public bool burn;
    /// <summary>
    /// Rebuilt on every OnEnable, so it holds only the single "Coke" entry set to 0.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, int> StateCoke;


    /// <summary>
    /// Marks the round pan at PanWaffleID as done; cleared here once the waffle moves to a dish.
    /// </summary>
    public bool MeatCompletel = false;
    public bool SucsageComplete = false;

    /// <summary>
    /// Pan slot served by this button; used as the index into Clock_Round / Pan_Waffle and the
    /// "Meat" key (PanCookieID likewise for the square pan).
    /// </summary>
    public int PanWaffleID;
    public int PanCookieID;


    private float clicked;
    private float clickdelay = 0.5f;
    /// <summary>
    /// Derived in LoadTimeCook from TimeBeer and BeerUp; static, so it keeps its last value when
    /// BeerUp is not 1 to 3.
    /// </summary>
    public static float timeDrink;

    /// <summary>
    /// Filled in Start; OnPointerDown and the Spine helpers read them.
    /// </summary>
    string nameAnimPanWaffle;
    string nameAnimWaffle;
    string nameAnimCreamWaffle;
    string nameAnimSauce1;
    string nameAnimSauce2;
    string nameAnimCherry1;
    string nameAnimCherry2;

    string nameAnimPanCookie;
    string nameAnimCookie;
    string nameAnimCreamCookie;
    string nameAnimChocolate;
    string nameAnimSprinkes;

    /// <summary>
    /// Selects the branch taken in OnEnable, OnPointerDown and CokeUpgrade.
    /// </summary>
    public Function FoodID = Function.PanWaffle;

    /// <summary>
    /// Waffle and CookieDough start pan cooking, while PanWaffle and PanCookie collect from a pan.
    /// Beer only loads a price, and BeerMachine only sets up drink clocks.
    /// </summary>
    public enum Function
    {
        PanWaffle,
        PanCookie,
        CreamWaffle,
        Waffle,
        Sauce,
        Cherry,
        CookieDough,
        CreamCookie,
        Chocolate,
        Sprinkes,
        Beer,
        BeerMachine
    }

    /// <summary>
    /// On Android the database is first copied out of the packaged assets via the jar:file URL,
    /// then written to persistentDataPath. Other platforms use dataPath directly. Any exception is
    /// only logged, so callers carry on with whatever _conn then holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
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
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Blocks the main thread until the packaged file has been fully read.
                while (!loadDb.isDone) { }
                File.WriteAllBytes(path, loadDb.bytes);
            }

            //open db connection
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
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }

    }

    protected int  Price;
    /// <summary>
    /// Opens the connection, selects rows matching IdProduct and Rank (both passed as strings), and
    /// stores column index 2 of each row into Price. Several matching rows leave the last one's
    /// value. No match leaves Price as the previous call set it, which matters because OnEnable
    /// makes several calls in a row. Reader and connection are closed before returning.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        this.ConnectDB();
        string sql = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// LoadTimeCook must run before CokeUpgrade, because the clocks read CreamData.TimeBeer.
    /// PanWaffle, PanCookie and BeerMachine buttons load no price in the switch below.
    /// </summary>
    private void OnEnable()
    {

        StateCoke = new System.Collections.Generic.Dictionary<string, int>();
        this.LoadTimeCook();
        // The dictionary was just created, so the key is absent and the first branch runs.
        if (!StateCoke.ContainsKey("Coke"))
        {
            StateCoke.Add("Coke", 0);
        }
        else
        {
            StateCoke.Add("Coke", 0);
        }
        this.CokeUpgrade();

        // Each case reads the price row for its product id at the current upgrade level. For
        // example, a Waffle button with WaffleUp 2 queries IdProduct 2, Rank 2 and copies the
        // result into CreamData.PriceWaffle.
        switch (FoodID)
        {
            case Function.Waffle:
                LoadPrice(2, CreamData.WaffleUp);
                CreamData.PriceWaffle = Price;
                break;
            case Function.CreamWaffle:
                LoadPrice(5, CreamData.CreamWaffleUp);
                CreamData.PriceCreamWaffle = Price;
                break;
            case Function.Sauce:
                LoadPrice(3, CreamData.SauceUp);
                CreamData.PriceSauce = Price;
                break;
            case Function.Cherry:
                LoadPrice(4, CreamData.CherryUp);
                CreamData.PriceCherry = Price;
                break;

            case Function.CookieDough:
                LoadPrice(9, CreamData.CookieUp);
                CreamData.PriceCookie = Price;
                break;
            case Function.CreamCookie:
                LoadPrice(10, CreamData.CreamCookieUp);
                CreamData.PriceCreamCookie = Price;
                break;
            case Function.Chocolate:
                LoadPrice(11, CreamData.ChocolateUp);
                CreamData.PriceChocolate = Price;
                break;
            case Function.Sprinkes:
                LoadPrice(12, CreamData.SprinkesUp);
                CreamData.PriceSprinkes = Price;
                break;
            case Function.Beer:
                LoadPrice(14, CreamData.BeerUp);
                CreamData.PriceBeer = Price;
                break;
        }
    }
    /// <summary>
    /// Reuses LoadPrice, so the values read here are column index 2 of rows for product ids 7, 1
    /// and 13, at the levels CreamData reports.
    /// </summary>
    void LoadTimeCook()
    {
        LoadPrice(7, CreamData.GetValues("PanCookie"));
        CreamData.TimeCookie = Price;

        LoadPrice(1, CreamData.GetValues("PanWaffle"));
        CreamData.TimeWaffle = Price;

        LoadPrice(13, CreamData.BeerMachineUp);
        CreamData.TimeBeer = Price;

        // 1f / (TimeBeer / k) equals k / TimeBeer. For example, TimeBeer 10 with BeerUp 2 gives 1
        // / (10 / 1.8) = 0.18. A TimeBeer of 0 gives float infinity rather than an exception.
        if (CreamData.BeerUp == 1)
        {
            timeDrink = 1f / (CreamData.TimeBeer / 1.433f);
        }
        else if (CreamData.BeerUp == 2)
        {
            timeDrink = 1f / (CreamData.TimeBeer / 1.8f);
        }
        else if (CreamData.BeerUp == 3)
        {
            timeDrink = 1f / (CreamData.TimeBeer / 2.067f);
        }
    }
    /// <summary>
    /// Spine animation names are built from the upgrade levels. For example, WaffleUp 2 and
    /// CreamWaffleUp 1 give "w2-cr1". The sauce part ("-s") uses the SauceUp level. The
    /// names are fixed here, so an upgrade changed later shows only after a restart of this
    /// component.
    /// </summary>
    void Start()
    {

        // Idle animation for an open, empty waffle pan, applied by SetSpineWaffleIdle.
        nameAnimPanWaffle = "Open_1";
        nameAnimWaffle = "w" + CreamData.WaffleUp + "-0";
        nameAnimCreamWaffle = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp;
        nameAnimSauce1 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-s" + CreamData.SauceUp;
        // Topping parts follow the order they were added. With WaffleUp 1, CreamWaffleUp 2,
        // SauceUp 1 and CherryUp 3, cherry then sauce gives "w1-cr2-ch3-s1" (this field). Sauce
        // then cherry gives "w1-cr2-s1-ch3" (nameAnimCherry1).
        nameAnimSauce2 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-ch" + CreamData.CherryUp + "-s" + CreamData.SauceUp;
        nameAnimCherry1 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-s" + CreamData.SauceUp + "-ch" + CreamData.CherryUp;
        nameAnimCherry2 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-ch" + CreamData.CherryUp;

        // With CookieUp 2 and ChocolateUp 1 the names are "C2-cook", "Cookies_2_0", "Cookies_2_1"
        // and "Cookies_2_c1".
        nameAnimPanCookie = "C" + CreamData.CookieUp + "-cook";
        nameAnimCookie = "Cookies_" + CreamData.CookieUp + "_0";
        nameAnimCreamCookie = "Cookies_" + CreamData.CookieUp + "_1";
        nameAnimChocolate = "Cookies_" + CreamData.CookieUp + "_c" + CreamData.ChocolateUp;
        nameAnimSprinkes = "Cookies_" + CreamData.CookieUp + "_s" + CreamData.SprinkesUp;

    }
    protected GameManage _manage;
    /// <summary>
    /// Finds the object tagged GameController on first access and caches it; the search repeats if
    /// the cached component has been destroyed.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }
    protected static  ItemFood _itemFood;
    /// <summary>
    /// Shared by all instances; filled from ItemFood.intance on first access while null.
    /// </summary>
    protected static ItemFood itemFood
    {
        get
        {
            if(_itemFood == null)
            {
                _itemFood = ItemFood.intance;
            }
            return _itemFood;
        }
    }
    /// <summary>
    /// Ignored while GameSetting.isDecorate is set. Each branch scans slots from index 0 and
    /// changes only the first slot in the required stage; if none matches, no slot state changes.
    /// Waffle dish stages are 0 empty, 1 plain, 2 cream, 3 sauce, 5 cherry without sauce, and 4
    /// sauce and cherry.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate)
        {
            return;
        }

        switch (FoodID)
        {

            // Claims the first idle round pan (stage 0 to 1), plays its closing animation and
            // starts its clock. Under fastCooking the clock gets half of TimeWaffle, for example 8
            // becomes 4.
            case Function.Waffle:
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        this.SetSpineWaffleCook(i);
                        Manage.Clock_Round[i].SetActive(true);
                        Manage.Clock_Round[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeWaffle;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeWaffle / 2;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }

                // Advances the tutorial even when no pan was free.
                if (TutorialRes9.isTutorial)
                {
                    TutorialRes9.instance.SetStep(1);
                }
                break;
            // Moves the first plain-waffle dish to the cream stage. The animation name is built
            // here from the current levels instead of the cached nameAnimCreamWaffle.
            case Function.CreamWaffle:

                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 1;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        SetSpineWaffle(i, "w" + CreamData.WaffleUp +"-cr"+ CreamData.CreamWaffleUp);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                if (TutorialRes9.isTutorial)
                {
                    TutorialRes9.instance.SetStep(3);
                }
                break;
            // A single pass handles both orders. Stage 2 (cream) goes to 3, and stage 5 (cherry
            // already on) goes to 4. The lowest slot matching either stage wins.
            case Function.Sauce:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 2;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        SetSpineWaffle(i, nameAnimSauce1);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 5)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 3;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        SetSpineWaffle(i, nameAnimSauce2);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;
            // Mirror of the sauce branch. Stage 3 goes to 4 with idFood 3, and stage 2 goes to 5
            // with idFood -1.
            case Function.Cherry:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 3)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 3;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        SetSpineWaffle(i, nameAnimCherry1);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = -1;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        SetSpineWaffle(i, nameAnimCherry2);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;
            // Needs a dish at stage 0. If every dish is taken, MeatCompletel stays true and the
            // waffle remains on the pan. Otherwise the dish gets the plain waffle, while the pan's
            // clock is hidden, its slot reset to 0 and its open idle animation restored.
            case Function.PanWaffle:
                if (MeatCompletel)
                {

                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            FoodManager9.instance.Dish_Waffle[i].gameObject.SetActive(true);

                            SetSpineWaffle(i, nameAnimWaffle);

                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            Manage.Clock_Round[PanWaffleID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanWaffleID] = 0;

                            this.SetSpineWaffleIdle(PanWaffleID);
                            break;
                        }
                    }

                }
                else if (burn)
                {
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    FoodManager9.instance.OpenTrash();

                    this.SetSpineWaffleIdle(PanWaffleID);

                    Manage.SetState_Round_Pan["Meat" + PanWaffleID] = 0;
                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    if (GameSetting.LevelNoTrash())
                    {
                        TopBar.instance.CallGameLost();
                    }
                }

                // Runs whichever branch above was taken, including when nothing changed.
                if (TutorialRes9.isTutorial)
                {
                    TutorialRes9.instance.SetStep(2);
                }
                break;
            // Square pans use "Sausage"+i keys and the same stage 0 to 1 rule as round pans, with
            // the clock set from TimeCookie and halved under fastCooking.
            case Function.CookieDough:
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;

                        this.SetSpineCookieCook(i);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeCookie;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeCookie / 2;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;
            // Cookie dish stages are 0 empty, 1 cookie, 2 cream and 3 topped.
            case Function.CreamCookie:

                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 1)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 4;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 2;
                        SetSpineCookie(i, nameAnimCreamCookie);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }

                }
                break;
            // Chocolate and Sprinkes both need stage 2 and both set stage 3, so a cookie gets at
            // most one of them.
            case Function.Chocolate:
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 5;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 3;
                        SetSpineCookie(i, nameAnimChocolate);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }

                }
                break;
            case Function.Sprinkes:
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 6;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 3;
                        SetSpineCookie(i, nameAnimSprinkes);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }

                }
                break;
            // Unlike the waffle pan, the cookie pan object is hidden rather than reset to an idle
            // animation, both after collecting and after binning.
            case Function.PanCookie:
                if (SucsageComplete)
                {

                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            FoodManager9.instance.Dish_Cookie[i].gameObject.SetActive(true);

                            SetSpineCookie(i, nameAnimCookie);
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Manage.Clock_Square[PanCookieID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanCookieID] = 0;
                            FoodManager9.instance.Pan_Cookie[PanCookieID].gameObject.SetActive(false);
                            break;
                        }
                    }

                }
                else if (burn)
                {
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    FoodManager9.instance.OpenTrash();
                    FoodManager9.instance.Pan_Cookie[PanCookieID].gameObject.SetActive(false);

                    Manage.SetState_Square_Pan["Sausage" + PanCookieID] = 0;
                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    if (GameSetting.LevelNoTrash())
                    {
                        TopBar.instance.CallGameLost();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs only for a BeerMachine button. Level 1 shows Soda plus one clock, level 2 starts the
    /// two ClockCokeUp1 clocks, and level 3 starts the three ClockCokeUp2 clocks. Other levels
    /// change nothing. Each clock gets TimeBeer, or half of it under fastCooking.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.BeerMachine)
        {
            switch (CreamData.BeerMachineUp)
            {
                case 1:
                    Manage.Soda.SetActive(true);
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;

                    if (GameConstan.fastCooking)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2;
                    }

                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;

                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2;
                        }

                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;

                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Initialize(true) rebuilds the skeleton so that the newly set starting animation plays once,
    /// since startingLoop is false.
    /// </summary>
    void SetSpineWaffleCook(int index)
    {
        FoodManager9.instance.Pan_Waffle[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Waffle[index].startingAnimation = "Closed_1";
        FoodManager9.instance.Pan_Waffle[index].startingLoop = false;
        FoodManager9.instance.Pan_Waffle[index].Initialize(true);
    }
    void SetSpineWaffleIdle(int index)
    {
        FoodManager9.instance.Pan_Waffle[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Waffle[index].startingAnimation = nameAnimPanWaffle;
        FoodManager9.instance.Pan_Waffle[index].startingLoop = false;
        FoodManager9.instance.Pan_Waffle[index].Initialize(true);
    }

    /// <summary>
    /// Does not activate the dish object; the PanWaffle branch activates it before the first call
    /// on that slot.
    /// </summary>
    void SetSpineWaffle(int index, string nameAnim)
    {
        FoodManager9.instance.Dish_Waffle[index].startingAnimation = nameAnim;
        FoodManager9.instance.Dish_Waffle[index].startingLoop = false;
        FoodManager9.instance.Dish_Waffle[index].Initialize(true);
    }

    /// <summary>
    /// Same as SetSpineWaffle for cookie dishes; the PanCookie branch activates Dish_Cookie[i]
    /// before calling it.
    /// </summary>
    void SetSpineCookie(int index, string nameAnim)
    {
        FoodManager9.instance.Dish_Cookie[index].startingAnimation = nameAnim;
        FoodManager9.instance.Dish_Cookie[index].startingLoop = false;
        FoodManager9.instance.Dish_Cookie[index].Initialize(true);
    }
    /// <summary>
    /// Uses the cached nameAnimPanCookie, so the cook animation reflects CookieUp as it was when
    /// Start ran.
    /// </summary>
    void SetSpineCookieCook(int index)
    {
        FoodManager9.instance.Pan_Cookie[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Cookie[index].startingAnimation = nameAnimPanCookie;
        FoodManager9.instance.Pan_Cookie[index].startingLoop = false;
        FoodManager9.instance.Pan_Cookie[index].Initialize(true);
    }
}
