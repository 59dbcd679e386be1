/*
 * Handles taps on the cake-shop kitchen controls. Each instance is given one role by FoodID, and
 * OnPointerDown turns that role into a step on the pans and dishes held by the GameManage found
 * through the GameController tag. On enable it opens the local SQLite database through ConnectDB
 * and reads cook times and upgrade prices from the UpgradeCakeShop table via LoadPrice. It writes
 * them into static CakeShopData fields, which the tap handlers later use to arm TimeCooking8
 * clocks. Dish progress is stored as integer codes in GameManage's string-keyed state
 * dictionaries, and the Spine animations come from FoodManager8.intance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Receives pointer-down events through the Unity EventSystem, so the object needs a raycast target
/// for OnPointerDown to fire.
/// </summary>
public class DragButton8 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Role of this button. CreamMachine and Cream have no case in OnPointerDown, so tapping them
    /// does nothing. Cream is handled only in OnEnable and CokeUpgrade.
    /// </summary>
    public enum Function
    {
        Vanilla,
        PanCake,
        Strawberry,
        BlueBurry,
        ChocolateFlake,
        PinkIcing,
        ChocolateIcing,
        WhiteIcing,
        CreamMachine,
        Canolli,
        PanCanolli,
        Cream,
    }
    /// <summary>
    /// These are reused fields. Each LoadPrice call replaces the command and reader, and closes
    /// both the reader and the connection before it returns.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// When true and the item is not complete, a tap on a PanCake or PanCanolli role discards the
    /// item. Every discard path sets it back to false.
    /// </summary>
    public bool burn = false;
    /// <summary>
    /// Rebuilt on every enable, holding a single Coke entry at zero.
    /// </summary>
    public Dictionary<string, int> StateCoke;
    private string path = string.Empty;
    /// <summary>
    /// True when the cake on pan PanCakeID is done. A PanCake tap clears it only if a free dish was
    /// found for the cake.
    /// </summary>
    public bool MeatCompletel;
    /// <summary>
    /// Same as MeatCompletel, but for the canolli on square pan 0. The tutorial branch of
    /// PanCanolli also clears it.
    /// </summary>
    public bool SucsageComplete;

    /// <summary>
    /// Index of the round pan this PanCake button serves. It indexes Clock_Round and cakeCookSpine,
    /// and forms the key "Meat" + id.
    /// </summary>
    public int PanCakeID;

    private string nameCanolli;
    /// <summary>
    /// Window in seconds within which a second tap counts as a double click in doubleClickEvent.
    /// </summary>
    private float clickdelay = 0.5f;
    /// <summary>
    /// Static, so every instance shares it. LoadTimeCook recomputes it from the cream machine
    /// level.
    /// </summary>
    public static float timeCream;

    /// <summary>
    /// Tap counter for CheckDoubleClick. It only ever holds whole counts and is reset to zero after
    /// the double-click window closes.
    /// </summary>
    private float clicked = 0.0f;

    public Function FoodID;

    /// <summary>
    /// Opens a fresh connection, selects the UpgradeCakeShop row for a product id and rank, and
    /// stores column 2 of that row in Price. Both parameters are bound as strings. If no row
    /// matches, Price keeps its previous value; if several rows match, the last one read wins.
    /// Callers must therefore copy Price right after each call.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        string sqlQuery = "select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // With select *, index 2 depends on the table's column order.
            Price = _reader.GetInt32(2);
        }
        // Closing both here means each LoadPrice call reopens the database through ConnectDB.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Output slot of LoadPrice. OnEnable and LoadTimeCook copy it into CakeShopData straight after
    /// each call.
    /// </summary>
    protected int Price;

    /// <summary>
    /// Picks the database file, copies it out of the APK when it is missing, then opens _conn. A
    /// path stored in PlayerPrefs under PATH_DATABASE1_1_2 takes precedence when that file exists.
    /// Any exception is only logged, so callers continue with whatever _conn holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // On Android the file must live in persistentDataPath, because dataPath points into
            // the APK, which is read below through a jar URL.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // Runs only when the file is missing. The bundled copy is read from the APK assets
            // through WWW, polled until done, and its bytes are written to path.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                // then save to Application.persistentDataPath
                System.IO.File.WriteAllBytes(path, load.bytes);
            }
            // The PlayerPrefs path is used only if that file still exists; otherwise the
            // connection falls back to path.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2")); //Path to database.
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path); //Path to database.
            }
            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Runs each time the object is enabled, so times and prices are re-read from the database
    /// every time. LoadTimeCook must run before CokeUpgrade, because CokeUpgrade arms its clocks
    /// with the CakeShopData.TimeCream it sets.
    /// </summary>
    void OnEnable()
    {
        StateCoke = new Dictionary<string, int>();
        LoadTimeCook();
        // The dictionary was created just above and LoadTimeCook does not touch it, so the key is
        // absent here and Coke starts at 0.
        if (!StateCoke.ContainsKey("Coke"))
        {
            StateCoke.Add("Coke", 0);
        }
        else
        {
            StateCoke.Add("Coke", 0);
        }
        CokeUpgrade();
        // Each case passes the product id and the item's current upgrade level as the rank.
        // Example: a Strawberry button with StrawBerryUp 2 reads row IdProduct 6, Rank 2 and
        // stores the value in PriceStrawBerry. PanCake, PanCanolli and CreamMachine load no price.
        switch (FoodID)
        {
            case Function.Vanilla:
                LoadPrice(1, CakeShopData.VanillaUp);
                CakeShopData.PriceVanilla = Price;
                break;
            case Function.Cream:
                LoadPrice(4, CakeShopData.CreamUp);
                CakeShopData.PriceCream = Price;
                break;
            case Function.Strawberry:
                LoadPrice(6, CakeShopData.StrawBerryUp);
                CakeShopData.PriceStrawBerry = Price;
                break;
            case Function.ChocolateFlake:
                LoadPrice(7, CakeShopData.ChocolateFlakeUp);
                CakeShopData.PriceChocolateFlake = Price;
                break;
            case Function.BlueBurry:
                LoadPrice(8, CakeShopData.BlueBurryUp);
                CakeShopData.PriceBlueBurry = Price;
                break;
            case Function.PinkIcing:
                LoadPrice(9, CakeShopData.PinkUp);
                CakeShopData.PricePink = Price;
                break;
            case Function.ChocolateIcing:
                LoadPrice(10, CakeShopData.ChocolateIcingUp);
                CakeShopData.PriceChocolateIcing = Price;
                break;
            case Function.WhiteIcing:
                LoadPrice(11, CakeShopData.WhiteUp);
                CakeShopData.PriceWhite = Price;
                break;
            case Function.Canolli:
                LoadPrice(12, CakeShopData.CanolliUp);
                CakeShopData.PriceCanolli = Price;
                break;
        }
    }

    /// <summary>
    /// Reads three cook times from the same table: product 13 at rank 1 for the canolli, product 3
    /// at the PanVanillaUp level for vanilla, and product 5 at the cream machine level for cream.
    /// Each value is copied out of Price before the next LoadPrice call overwrites it.
    /// </summary>
    private void LoadTimeCook()
    {
        LoadPrice(13, 1);
        CakeShopData.TimeCanolli = Price;

        LoadPrice(3, CakeShopData.GetValues("PanVanillaUp"));
        CakeShopData.TimeVanilla = Price;

        LoadPrice(5, CakeShopData.CreamMachineUp);
        CakeShopData.TimeCream = Price;
        // Derives timeCream from the cream time, with a divisor that depends on the machine level.
        // Example: level 1 with TimeCream 5 gives 1 / (5 / 2.5) - 0.2 = 0.5 - 0.2 = 0.3. A
        // TimeCream of 0 makes timeCream infinity under float rules. Levels outside 1 to 3 leave
        // the previous static value in place.
        if (CakeShopData.CreamMachineUp == 1)
        {
            timeCream = (1f / (CakeShopData.TimeCream / 2.5f)) - 0.2f;
        }
        else if (CakeShopData.CreamMachineUp == 2)
        {
            timeCream = (1f / (CakeShopData.TimeCream / 3f)) - 0.2f;
        }
        else if (CakeShopData.CreamMachineUp == 3)
        {
            timeCream = (1f / (CakeShopData.TimeCream / 3.067f)) - 0.2f;
        }
    }

    /// <summary>
    /// Chooses the Spine animation name for a finished canolli from its upgrade level: level 1 uses
    /// "animation" and level 3 uses "animation3". It is set once at Start, unlike the prices, which
    /// OnEnable reloads.
    /// </summary>
    private void Start()
    {
        if (CakeShopData.CanolliUp == 1)
        {
            nameCanolli = "animation";
        }
        else
        {
            nameCanolli = "animation" + CakeShopData.CanolliUp;
        }
    }

    protected GameManage _manage;
    /// <summary>
    /// Looks up the GameManage on the object tagged GameController on first use and caches it. The
    /// lookup repeats whenever the cached reference compares equal to null, which for a Unity
    /// object includes a destroyed one.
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

    /// <summary>
    /// Ignored while decorating. Pan and dish loops take the first slot by index that is in the
    /// expected state, then break, so one tap advances at most one item. A tap with no matching
    /// slot changes nothing apart from the tutorial calls.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate)
            return;
        switch (FoodID)
        {
            case Function.Vanilla:
                // Starts a cake on the first round pan in state 0. It marks the pan 1, shows the
                // looping cook animation and arms the pan's clock with TimeVanilla, halved under
                // fastCooking (8 becomes 4).
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        SetSpineCakeCook(i);
                        Manage.Clock_Round[i].SetActive(true);
                        Manage.Clock_Round[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeVanilla;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeVanilla / 2;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                if (TutorialRes8.isTutorial)
                {
                    TutorialRes8.instance.SetStep(1);
                }
                break;
            // The three icing roles take the first dish in state 1, a plain cake. Pink moves it to
            // state 2 with idFood 10 and cake2, chocolate to 3 with idFood 11 and cake3, and white
            // to 4 with idFood 12 and cake1.
            case Function.PinkIcing:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 10;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        SetSpineCake(i, "cake2");

                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;
            case Function.ChocolateIcing:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 11;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        SetSpineCake(i, "cake3");
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                if (TutorialRes8.isTutorial)
                {
                    TutorialRes8.instance.SetStep(4);
                }
                break;
            case Function.WhiteIcing:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 12;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        SetSpineCake(i, "cake1");
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;
            // Each topping accepts only one icing state: strawberry turns 3 into 31, chocolate
            // flake turns 2 into 22, and blueberry turns 4 into 43. CheckTaskDisk runs only when a
            // dish actually changed.
            case Function.Strawberry:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 3)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 3;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 31;
                        SetSpineCake(i, "cake10");
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.ChocolateFlake:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 2;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 22;
                        SetSpineCake(i, "cake9");
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.BlueBurry:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 4)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 9;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 43;
                        SetSpineCake(i, "cake5");
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            // When the cake on PanCakeID is done, moves it to the first empty dish (state 0 to 1)
            // with the cake0 animation, then frees the pan by hiding its clock and cook animation
            // and setting its state back to 0. With no empty dish, the cake stays on the pan and
            // MeatCompletel stays true.
            case Function.PanCake:
                if (MeatCompletel)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            FoodManager8.intance.cakeSpine[i].gameObject.SetActive(true);
                            SetSpineCake(i, "cake0");
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            Manage.Clock_Round[PanCakeID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanCakeID] = 0;
                            FoodManager8.intance.cakeCookSpine[PanCakeID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else
                {
                    // A burned cake is discarded using the same steps as ThrowCake. On a level
                    // where LevelNoTrash returns true, this ends the game.
                    if (burn)
                    {
                        SoundManager.instance.SoundRecycleBin();
                        SoundManager.instance.Sound_TapFood();
                        FoodManager8.intance.cakeCookSpine[PanCakeID].gameObject.SetActive(false);
                        Manage.SetState_Round_Pan["Meat" + PanCakeID] = 0;
                        GameSetting.hasBurn = false;
                        burn = false;
                        GameSetting.hasBin = true;
                        if (GameSetting.LevelNoTrash())
                        {
                            TopBar.instance.CallGameLost();
                        }
                    }
                }
                if (TutorialRes8.isTutorial)
                {
                    TutorialRes8.instance.SetStep(2);
                }
                break;
            // This role has a single square pan, slot 0 of SetState_Square_Pan and Clock_Square. A
            // tap starts a canolli only while that slot is 0, using the animation "cook" plus the
            // canolli level and TimeCanolli, halved under fastCooking.
            case Function.Canolli:
                if (TutorialRes8.isTutorial)
                {
                    TutorialRes8.instance.SetStep(12);
                }
                if (Manage.SetState_Square_Pan["Sausage" + 0] == 0)
                {
                    Manage.SetState_Square_Pan["Sausage" + 0] = 1;
                    SetSpineCanolliCook("cook" + CakeShopData.CanolliUp);
                    Manage.Clock_Square[0].SetActive(true);
                    Manage.Clock_Square[0].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCanolli;
                    if (GameConstan.fastCooking)
                    {
                        Manage.Clock_Square[0].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCanolli / 2;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;
            // Moves a finished canolli to the first empty hotdog dish and sets idFood 13 on the
            // DragOrderFood8 of Manage.Hotdog[i]'s parent. It then frees square pan 0. A burned
            // canolli is discarded as in ThrowCanolli.
            case Function.PanCanolli:
                if (SucsageComplete)
                {
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            FoodManager8.intance.canolliSpine[i].gameObject.SetActive(true);
                            SetSpineCanolli(i, nameCanolli);
                            Manage.Hotdog[i].transform.parent.GetComponent<DragOrderFood8>().idFood = 13;

                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Manage.Clock_Square[0].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + 0] = 0;
                            FoodManager8.intance.canolliCookSpine.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else
                {
                    if (burn)
                    {
                        SoundManager.instance.SoundRecycleBin();
                        SoundManager.instance.Sound_TapFood();
                        FoodManager8.intance.canolliCookSpine.gameObject.SetActive(false);
                        Manage.SetState_Square_Pan["Sausage" + 0] = 0;
                        GameSetting.hasBurn = false;
                        burn = false;
                        GameSetting.hasBin = true;
                        if (GameSetting.LevelNoTrash())
                        {
                            TopBar.instance.CallGameLost();
                        }
                    }
                }
                // During the tutorial, this clears the completion flag on the first square pan's
                // DragButton8 and finishes day one, whether or not a canolli was moved.
                if (TutorialRes8.isTutorial)
                {
                    Manage.Square_Pan[0].GetComponent<DragButton8>().SucsageComplete = false;
                    TutorialRes8.instance.FinishTutorialDay1();
                }
                break;
        }
    }

    /// <summary>
    /// Discards the canolli on square pan 0, using the same steps as the burned branch of
    /// PanCanolli. doubleClickEvent calls it for the PanCanolli role.
    /// </summary>
    private void ThrowCanolli()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        FoodManager8.intance.canolliCookSpine.gameObject.SetActive(false);
        Manage.SetState_Square_Pan["Sausage" + 0] = 0;
        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Discards the cake on round pan PanCakeID, using the same steps as the burned branch of
    /// PanCake. doubleClickEvent calls it for the PanCake role.
    /// </summary>
    private void ThrowCake()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        FoodManager8.intance.cakeCookSpine[PanCakeID].gameObject.SetActive(false);
        Manage.SetState_Round_Pan["Meat" + PanCakeID] = 0;
        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Runs only for the Cream role. It turns on one drink clock per cream machine level (one, two
    /// or three), each armed with TimeCream or half of it under fastCooking. Level 1 also shows
    /// Manage.Soda. ClockCokeUp1 needs at least 2 entries and ClockCokeUp2 at least 3. Other levels
    /// turn nothing on.
    /// </summary>
    private void CokeUpgrade()
    {
        if (FoodID == Function.Cream)
        {
            switch (CakeShopData.CreamMachineUp)
            {
                case 1:
                    Manage.Soda.SetActive(true);
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                    if (GameConstan.fastCooking)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shows a -3 coin popup on the recycle bin and refreshes the coin progress bar for the listed
    /// isFinish values. It adds 3 to numCoinBin only while Current_Coins is above zero.
    /// </summary>
    private void SubCoinRecycleBin()
    {
        // Spawned at Vector3.one, then reparented and moved to the bin's local origin, so the
        // spawn position has no effect.
        var readyPoint = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        readyPoint.transform.parent = Manage.RecycleBin.transform;
        readyPoint.transform.localScale = Vector3.one;
        readyPoint.transform.localPosition = Vector3.zero;
        readyPoint.GetComponent<BonusController>().textCoin.text = "-" + 3;
        readyPoint.SetActive(true);
        switch (GameSetting.isFinish)
        {
            case 1:
            case 2:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 11:
                TopBar.instance.updateProgressCoin();
                break;
        }
        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }
    }

    /// <summary>
    /// Plays a squash-and-bounce on an Image. It first squashes the width to 0.8, then runs three
    /// chained stages of 0.15, 0.15 and 0.14 seconds. The stages move it up 2, then to 1 below
    /// rest, then back, while scaling it to 1.1, 0.8 and 1. The whole effect is skipped while the
    /// object is already tweening, so repeated calls do not stack.
    /// </summary>
    private void ScaleBurger(Image imgScale)
    {
        if (!LeanTween.isTweening(imgScale.gameObject))
        {
            // Captured before any tween starts, so every stage is measured from the resting
            // height.
            float posY = imgScale.transform.localPosition.y;
            imgScale.transform.localScale = new Vector3(0.8f, 1f, 0f);
            LeanTween.moveLocalY(imgScale.gameObject, posY + 2f, 0.15f);
            LeanTween.scale(imgScale.gameObject, new Vector3(1.1f, 1f, 1), 0.15f).setOnComplete(delegate
            {
                LeanTween.moveLocalY(imgScale.gameObject, posY - 1f, 0.15f);
                LeanTween.scale(imgScale.gameObject, new Vector3(0.8f, 0.8f, 1), 0.15f).setOnComplete(() =>
                {
                    LeanTween.moveLocalY(imgScale.gameObject, posY, 0.14f);
                    LeanTween.scale(imgScale.gameObject, new Vector3(1f, 1f, 1), 0.14f).setOnComplete(() =>
                    {

                    });
                });
            });
        }
    }

    /// <summary>
    /// Shows and loops the cook animation on round pan index. Initialize(true) rebuilds the Spine
    /// skeleton so the new startingAnimation takes effect.
    /// </summary>
    private void SetSpineCakeCook(int index)
    {
        FoodManager8.intance.cakeCookSpine[index].gameObject.SetActive(true);
        FoodManager8.intance.cakeCookSpine[index].startingAnimation = "cook";
        FoodManager8.intance.cakeCookSpine[index].startingLoop = true;
        FoodManager8.intance.cakeCookSpine[index].Initialize(true);
    }

    /// <summary>
    /// Plays a one-shot animation on dish index. It does not activate the object, so PanCake
    /// activates it before the first call.
    /// </summary>
    private void SetSpineCake(int index, string nameAnim)
    {
        FoodManager8.intance.cakeSpine[index].startingAnimation = nameAnim;
        FoodManager8.intance.cakeSpine[index].startingLoop = false;
        FoodManager8.intance.cakeSpine[index].Initialize(true);
    }

    /// <summary>
    /// One-shot animation on hotdog dish index. PanCanolli activates the object before calling it.
    /// </summary>
    private void SetSpineCanolli(int index, string nameAnim)
    {
        FoodManager8.intance.canolliSpine[index].startingAnimation = nameAnim;
        FoodManager8.intance.canolliSpine[index].startingLoop = false;
        FoodManager8.intance.canolliSpine[index].Initialize(true);
    }

    /// <summary>
    /// Shows the square-pan cook animation and rebuilds it, looping, with the given name.
    /// </summary>
    private void SetSpineCanolliCook(string nameAnim)
    {
        FoodManager8.intance.canolliCookSpine.gameObject.SetActive(true);
        FoodManager8.intance.canolliCookSpine.startingAnimation = nameAnim;
        FoodManager8.intance.canolliCookSpine.startingLoop = true;
        FoodManager8.intance.canolliCookSpine.Initialize(true);
    }
    /// <summary>
    /// Counts taps and starts the timer coroutine on the first tap only. Later taps within the
    /// window just raise the count.
    /// </summary>
    private void CheckDoubleClick()
    {
        clicked++;

        if (clicked == 1)
            StartCoroutine("doubleClickEvent");
    }

    /// <summary>
    /// After clickdelay, a count of two or more is a double click and discards the item on a
    /// PanCake or PanCanolli pan. Example: taps at 0 and 0.3 seconds leave clicked at 2 when the
    /// 0.5 second check runs. The count resets 0.05 seconds later, and taps in that gap start no
    /// new timer.
    /// </summary>
    IEnumerator doubleClickEvent()
    {
        yield return new WaitForSeconds(clickdelay);
        if (clicked > 1)
        {
            if (FoodID == Function.PanCake) 
            {
                ThrowCake();
            }
            else if (FoodID == Function.PanCanolli) 
            {
                ThrowCanolli();
            }
        }
        yield return new WaitForSeconds(0.05f);
        clicked = 0;
    }
}
