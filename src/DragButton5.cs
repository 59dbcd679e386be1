/*
 * Handles taps on the buttons of one cooking station, and each instance plays a single role chosen
 * by FoodID. The roles cover starting fish or shrimp in free pan slots, running the soup machine,
 * moving cooked food from a pan onto the first dish in a matching state, adding toppings to
 * dishes, and discarding burnt food. Cooking times and prices come from a local SQLite file
 * through LoadPrice, which leaves each result in the shared Price field, and every caller copies
 * that field into GameSetting right after the call. OnEnable loads timings and starts the coke
 * clocks, Start schedules the price load and builds animation name prefixes, and OnPointerDown
 * dispatches on FoodID. Pan and dish states live in dictionaries on the GameManage found by tag,
 * keyed by a prefix plus the slot index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// FoodID decides which branch of OnPointerDown, LoadPriceItem and CokeUpgrade applies to a given
/// instance.
/// </summary>
public class DragButton5 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// ConnectDB builds a new connection on every call, and LoadPrice closes it at its end; the
    /// command and reader fields are likewise replaced on each query.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    public SqliteDataReader _reader;

    /// <summary>
    /// When true, a tap on a PanFish button hands its cooked fish to a dish; SetStatusPanFish sets
    /// it back to false.
    /// </summary>
    public bool MeatCompletel;

    public bool SucsageComplete;

    /// <summary>
    /// A tap discards the pan food when this is set and the cooked flag is false. For the Machine
    /// role it must also be set before the output is placed.
    /// </summary>
    public bool burn;

    /// <summary>
    /// Index of the square pan slot that this PanShrimp button clears, used in the "Sausage" state
    /// keys, Clock_Square and SpineLobsterCook.
    /// </summary>
    public int PanSucsageID;

    /// <summary>
    /// Index of the round pan slot that this PanFish button clears, used in the "Meat" state keys,
    /// Clock_Round and SpineFishCook.
    /// </summary>
    public int PanMeatID;

    /// <summary>
    /// Rebuilt on each enable, and holds only the key "Coke" with value 0.
    /// </summary>
    public Dictionary<string, int> StateCoke;

    public Function FoodID;

    /// <summary>
    /// Static, so all instances share it; Start sets it to "animation", "animation2" or
    /// "animation3" from Soda3Up, and the last Start to run wins.
    /// </summary>
    public static string nameGlass;

    public static string nameMachine;

    /// <summary>
    /// Static values written by LoadTimeCook from the coke machine time; every enabled instance
    /// rewrites them, and all of them derive the same numbers from the same settings.
    /// </summary>
    public static float timeMachine;

    public static float timeGlass;

    /// <summary>
    /// Holds the result of LoadPrice, taken from the last row read; it keeps its previous value
    /// when a query finds no row.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Number of taps counted inside the double-click window; doubleClickEvent resets it to 0.
    /// </summary>
    private float clicked;

    private string path = string.Empty;

    /// <summary>
    /// Animation name prefix such as "Fish2-", built in Start; a stage number is appended when a
    /// dish animation is chosen.
    /// </summary>
    private string nameSpineFish = string.Empty;

    private string nameSpineLobster = string.Empty;

    /// <summary>
    /// Number of seconds doubleClickEvent waits before it decides whether a second tap arrived.
    /// </summary>
    private float clickdelay = 0.5f;

    /// <summary>
    /// Machine, PanShrimp, PanFish and Dish load no price in LoadPriceItem, and Dish has no branch
    /// in OnPointerDown.
    /// </summary>
    public enum Function
    {
        Fish,
        Shrimp,
        Soup,
        Lemond,
        SauceLobster,
        SauceFish,
        Machine,
        Coke,
        PanShrimp,
        PanFish,
        Lettuces,
        Dish
    }

    /// <summary>
    /// Picks the database file under the data folder, or under the persistent folder on Android,
    /// and copies it out of the packaged assets when it is missing. A path stored under the
    /// PlayerPrefs key takes precedence when that file exists. The method then opens the
    /// connection, and any exception is only logged, not rethrown.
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
                // On Android the packaged file sits inside the APK, which a jar:file URL can read.
                // The empty loop spins until the download finishes, so the bytes are complete
                // before they are written.
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                do
                {
                }
                while (!www.isDone);
                File.WriteAllBytes(path, www.bytes);
            }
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
    /// Opens a fresh connection, selects the UpgradeSeafood rows that match the product id and
    /// rank, and writes column 2 of each row into Price, so with several rows the last one wins.
    /// Both values are bound as strings. The connection is closed before returning, so every call
    /// opens it again from the start.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeSeafood where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(cmdText, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        // With no matching row, Price keeps whatever the previous lookup left, so in LoadTimeCook
        // a missing rank repeats the timing read just before it.
        while (_reader.Read())
        {
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Runs before Start. Each enable rebuilds StateCoke, reloads all cooking timings into
    /// GameSetting and, for Coke buttons, restarts the coke clocks with the freshly read
    /// TimeMachinCoke.
    /// </summary>
    private void OnEnable()
    {
        StateCoke = new Dictionary<string, int>();
        LoadTimeCook();
        // StateCoke was created two lines above, so the key is absent here and the first branch is
        // the one taken.
        if (!StateCoke.ContainsKey("Coke"))
        {
            StateCoke.Add("Coke", 0);
        }
        else
        {
            StateCoke.Add("Coke", 0);
        }
        CokeUpgrade();
    }

    /// <summary>
    /// Looks up this button's price for its current upgrade rank and copies it into the matching
    /// GameSetting price. For example, a Fish button with FishUp 2 queries product 5 at rank 2.
    /// Roles not listed leave every price unchanged.
    /// </summary>
    private void LoadPriceItem()
    {
        switch (FoodID)
        {
            case Function.Fish:
                LoadPrice(5, GameSetting.FishUp);
                GameSetting.PriceFish = Price;
                break;
            case Function.Shrimp:
                LoadPrice(6, GameSetting.ShrimpUp);
                GameSetting.PriceShrimp = Price;
                break;
            case Function.Lettuces:
                LoadPrice(13, GameSetting.Lettuce2Up);
                GameSetting.PriceLettuce2 = Price;
                break;
            case Function.SauceLobster:
                LoadPrice(11, GameSetting.SaladsUp);
                GameSetting.PriceSalads = Price;
                break;
            case Function.Lemond:
                LoadPrice(12, GameSetting.LemondUp);
                GameSetting.PriceLemond = Price;
                break;
            case Function.SauceFish:
                LoadPrice(7, GameSetting.MazineUp);
                GameSetting.PriceMazine = Price;
                break;
            case Function.Soup:
                LoadPrice(14, GameSetting.SoupUp2);
                GameSetting.PriceSoup2 = Price;
                break;
            case Function.Coke:
                LoadPrice(8, GameSetting.Soda3Up);
                GameSetting.PriceCoke = Price;
                break;
        }
    }

    /// <summary>
    /// Reads four timings, each using the matching pan count or machine level as the rank, then
    /// derives timeGlass and timeMachine as per-second fractions of the coke time. Example:
    /// TimeMachinCoke 10 gives timeMachine 1/(10/3) = 0.3, and timeGlass 0.1 at Soda3Up 1, 0.18 at
    /// 2 and about 0.163 at any other level.
    /// </summary>
    private void LoadTimeCook()
    {
        // Each Price value must be copied before the next LoadPrice call overwrites it.
        LoadPrice(1, GameSetting.Round_Pan_Num);
        GameSetting.TimeFish = Price;
        LoadPrice(2, GameSetting.Square_Pan_Num);
        GameSetting.TimeShrimp = Price;
        LoadPrice(9, GameSetting.CokeMachineUp);
        GameSetting.TimeMachinCoke = Price;
        LoadPrice(10, GameSetting.SoupMachineUp);
        GameSetting.TimeSoup2 = Price;
        if (GameSetting.Soda3Up == 1)
        {
            timeGlass = 1f / (GameSetting.TimeMachinCoke / 1f);
        }
        else if (GameSetting.Soda3Up == 2)
        {
            timeGlass = 1f / (GameSetting.TimeMachinCoke / 1.8f);
        }
        else
        {
            timeGlass = 1f / (GameSetting.TimeMachinCoke / 1.633f);
        }
        timeMachine = 1f / (GameSetting.TimeMachinCoke / 3f);
    }

    /// <summary>
    /// Runs after OnEnable. Invoke delays the price lookup by half a second, so GameSetting prices
    /// are not updated before then. The animation prefixes are fixed from the upgrade levels at
    /// this moment; for example, FishUp 3 gives "Fish3-".
    /// </summary>
    private void Start()
    {
        Invoke("LoadPriceItem", 0.5f);
        nameSpineFish = string.Concat("Fish", GameSetting.FishUp, "-");
        nameSpineLobster = string.Concat("Lobter", GameSetting.ShrimpUp, "-");
        string empty = string.Empty;
        // Soda3Up values other than 2 and 3 leave the suffix empty, which gives plain "animation".
        switch (GameSetting.Soda3Up)
        {
            case 2:
                empty = "2";
                break;
            case 3:
                empty = "3";
                break;
        }
        nameGlass = "animation" + empty;
        nameMachine = "animation";
    }

    /// <summary>
    /// Finds the object tagged GameController on first use and caches its GameManage, so later
    /// reads reuse it.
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
    /// Does nothing while decorating. Coke taps do nothing here either.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
        {
            Function foodID = FoodID;
            switch (foodID)
            {
                case Function.Coke:
                    break;
                case Function.Machine:
                    // A finished, burnt machine puts its output into the first free of three fried
                    // slots. If all three are taken, nothing is shown. The machine state goes back
                    // to 0 only when the output was placed.
                    if (Manage.StateMachine["Machine"] == 1 && burn)
                    {
                        for (int n = 0; n < 3; n++)
                        {
                            if (Manage.List_Fried["Fried" + n] == 0)
                            {
                                Manage.List_Fried["Fried" + n] = 1;
                                Manage.Fried[n].SetActive(true);
                                Manage.StateMachine["Machine"] = 0;
                                break;
                            }
                        }
                    }
                    break;
                case Function.Soup:
                    // ClickSoup sets the "Machine" state to 1, so soup can only start again once
                    // that state returns to 0; the tap sound plays either way.
                    if (Manage.StateMachine["Machine"] == 0)
                    {
                        ClickSoup();
                    }
                    SoundManager.instance.Sound_TapFood();
                    break;
                case Function.Lemond:
                    {
                        // Scans dishes in index order and updates only the first dish whose state
                        // is 6 or 7; if none match, nothing changes. For example, with FishUp 2 a
                        // dish in state 6 becomes state 4 with food 4 and plays "Fish2-5".
                        for (int j = 0; j < GameSetting.Dish_Bugger_Num; j++)
                        {
                            if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 6)
                            {
                                SetStatusDishFish(j, 4, 4, nameSpineFish + 5);
                                break;
                            }
                            if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 7)
                            {
                                SetStatusDishFish(j, 3, 3, nameSpineFish + 4);
                                break;
                            }
                        }
                        break;
                    }
                case Function.SauceFish:
                    {
                        // Same first-match scan: a dish in state 3 becomes state 4 with food 4,
                        // and a dish in state 7 becomes state 6 with food 2.
                        for (int l = 0; l < GameSetting.Dish_Bugger_Num; l++)
                        {
                            if (Manage.SetState_ListDish_Bugger["Bugger" + l] == 3)
                            {
                                SetStatusDishFish(l, 4, 4, nameSpineFish + 3);
                                break;
                            }
                            if (Manage.SetState_ListDish_Bugger["Bugger" + l] == 7)
                            {
                                SetStatusDishFish(l, 6, 2, nameSpineFish + 2);
                                break;
                            }
                        }
                        break;
                    }
                case Function.SauceLobster:
                    {
                        // Hotdog dishes are scanned the same way: state 6 becomes 4 with food 8,
                        // and state 7 becomes 3 with food 7; the lowest index wins.
                        for (int num = 0; num < GameSetting.Dish_Hotdog_Num; num++)
                        {
                            if (Manage.SetState_ListDish_Hotdog["Hotdog" + num] == 6)
                            {
                                SetStatusDishLobster(num, 4, 8, nameSpineLobster + 4);
                                break;
                            }
                            if (Manage.SetState_ListDish_Hotdog["Hotdog" + num] == 7)
                            {
                                SetStatusDishLobster(num, 3, 7, nameSpineLobster + 3);
                                break;
                            }
                        }
                        break;
                    }
                case Function.Lettuces:
                    {
                        // State 3 becomes 4 with food 8, and state 7 becomes 6 with food 6, again
                        // on the first matching dish only.
                        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                        {
                            if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 3)
                            {
                                SetStatusDishLobster(i, 4, 8, nameSpineLobster + 5);
                                break;
                            }
                            if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 7)
                            {
                                SetStatusDishLobster(i, 6, 6, nameSpineLobster + 2);
                                break;
                            }
                        }
                        break;
                    }
                case Function.Fish:
                    {
                        // Claims the first round pan in state 0 by setting it to 1, then starts
                        // its looping cook animation and its clock at TimeFish seconds. Fast
                        // cooking halves that time, so 8 becomes 4. If every pan is taken, nothing
                        // starts.
                        for (int num3 = 0; num3 < GameSetting.Round_Pan_Num; num3++)
                        {
                            if (Manage.SetState_Round_Pan["Meat" + num3] == 0)
                            {
                                Manage.SetState_Round_Pan["Meat" + num3] = 1;
                                FoodManager5.instance.SpineFishCook[num3].gameObject.SetActive(true);
                                FoodManager5.instance.SpineFishCook[num3].startingAnimation = string.Concat("Fish", GameSetting.FishUp, "-cook");
                                FoodManager5.instance.SpineFishCook[num3].startingLoop = true;
                                FoodManager5.instance.SpineFishCook[num3].Initialize(true);
                                Manage.Clock_Round[num3].SetActive(true);
                                Manage.Clock_Round[num3].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeFish;
                                if (GameConstan.fastCooking)
                                {
                                    Manage.Clock_Round[num3].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeFish / 2;
                                }
                                SoundManager.instance.Sound_Meat();
                                break;
                            }
                        }
                        // The tutorial step is set after the scan whether or not a free pan was
                        // found.
                        if (TutorialRestaurant1.isTutorial)
                        {
                            TutorialRestaurant1.instance.SetStep(2);
                        }
                        break;
                    }
                case Function.Shrimp:
                    {
                        // Works like the Fish branch, but on square pans with TimeShrimp and
                        // without a tutorial step.
                        for (int num2 = 0; num2 < GameSetting.Square_Pan_Num; num2++)
                        {
                            if (Manage.SetState_Square_Pan["Sausage" + num2] == 0)
                            {
                                Manage.SetState_Square_Pan["Sausage" + num2] = 1;
                                FoodManager5.instance.SpineLobsterCook[num2].gameObject.SetActive(true);
                                FoodManager5.instance.SpineLobsterCook[num2].startingAnimation = string.Concat("lobter", GameSetting.ShrimpUp, "-cook");
                                FoodManager5.instance.SpineLobsterCook[num2].startingLoop = true;
                                FoodManager5.instance.SpineLobsterCook[num2].Initialize(true);
                                Manage.Clock_Square[num2].SetActive(true);
                                Manage.Clock_Square[num2].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeShrimp;
                                if (GameConstan.fastCooking)
                                {
                                    Manage.Clock_Square[num2].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeShrimp / 2;
                                }
                                SoundManager.instance.Sound_TapFood();
                                break;
                            }
                        }
                        break;
                    }
                case Function.PanShrimp:
                    {
                        // Moves the lobster to the first dish in state 0, 1, 2 or 5, which become
                        // states 7, 3, 4 and 6. The pan is cleared only when a dish takes the
                        // lobster, so with no such dish it stays on the pan. For example, a dish
                        // in state 1 with ShrimpUp 2 becomes state 3 with food 7 and plays
                        // "Lobter2-8".
                        if (SucsageComplete)
                        {
                            for (int k = 0; k < GameSetting.Dish_Hotdog_Num; k++)
                            {
                                if (Manage.SetState_ListDish_Hotdog["Hotdog" + k] == 0)
                                {
                                    SetStatusDishLobster(k, 7, 5, nameSpineLobster + 1);
                                    SetStatusPanLobster();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Hotdog["Hotdog" + k] == 1)
                                {
                                    SetStatusDishLobster(k, 3, 7, nameSpineLobster + 8);
                                    SetStatusPanLobster();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Hotdog["Hotdog" + k] == 2)
                                {
                                    SetStatusDishLobster(k, 4, 8, nameSpineLobster + 7);
                                    SetStatusPanLobster();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Hotdog["Hotdog" + k] == 5)
                                {
                                    SetStatusDishLobster(k, 6, 6, nameSpineLobster + 6);
                                    SetStatusPanLobster();
                                    break;
                                }
                            }
                        }
                        else if (burn)
                        {
                            // Discards the burnt food by hiding the child named Omar, freeing this
                            // button's square slot and clearing both burn flags. It then sets
                            // hasBin and ends the game on levels where LevelNoTrash returns true;
                            // ThrowLobster performs the same steps.
                            SoundManager.instance.SoundRecycleBin();
                            SoundManager.instance.Sound_TapFood();
                            base.transform.Find("Omar").gameObject.SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
                            burn = false;
                            GameSetting.hasBurn = false;
                            GameSetting.hasBin = true;
                            if (GameSetting.LevelNoTrash())
                            {
                                TopBar.instance.CallGameLost();
                            }
                        }
                        break;
                    }
                case Function.PanFish:
                    {
                        // Dish states 0, 1, 2 and 5 become 7, 3, 4 and 6, with food ids 1, 3, 4
                        // and 2; the pan is cleared only when a dish took the fish.
                        if (MeatCompletel)
                        {
                            for (int m = 0; m < GameSetting.Dish_Bugger_Num; m++)
                            {
                                if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 0)
                                {
                                    SetStatusDishFish(m, 7, 1, nameSpineFish + 1);
                                    SetStatusPanFish();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 1)
                                {
                                    SetStatusDishFish(m, 3, 3, nameSpineFish + 8);
                                    SetStatusPanFish();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 2)
                                {
                                    SetStatusDishFish(m, 4, 4, nameSpineFish + 7);
                                    SetStatusPanFish();
                                    break;
                                }
                                if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 5)
                                {
                                    SetStatusDishFish(m, 6, 2, nameSpineFish + 6);
                                    SetStatusPanFish();
                                    break;
                                }
                            }
                            // The tutorial advances whenever the fish was cooked, even if no dish
                            // was free.
                            if (TutorialRestaurant1.isTutorial)
                            {
                                TutorialRestaurant1.instance.SetStep(4);
                            }
                        }
                        else if (burn)
                        {
                            // Performs the same discard as ThrowFish, using the child named Grill
                            // and the round slot.
                            SoundManager.instance.SoundRecycleBin();
                            SoundManager.instance.Sound_TapFood();
                            base.transform.Find("Grill").gameObject.SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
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
        }
    }

    /// <summary>
    /// Discards this button's round pan contents without checking burn or MeatCompletel;
    /// doubleClickEvent calls it on a double tap.
    /// </summary>
    private void ThrowFish()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        base.transform.Find("Grill").gameObject.SetActive(false);
        Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Square pan counterpart of ThrowFish, using the child named Omar and PanSucsageID.
    /// </summary>
    private void ThrowLobster()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        base.transform.Find("Omar").gameObject.SetActive(false);
        Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
        burn = false;
        GameSetting.hasBurn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Only Coke buttons act here. Level 1 shows Soda and starts ClockCoke, level 2 starts both
    /// ClockCokeUp1 clocks, and level 3 starts all three ClockCokeUp2 clocks. Each clock runs
    /// TimeMachinCoke seconds, halved with fast cooking so that 10 becomes 5, and any other level
    /// starts nothing.
    /// </summary>
    private void CokeUpgrade()
    {
        if (FoodID != Function.Coke)
        {
            return;
        }
        int cokeMachineUp = GameSetting.CokeMachineUp;
        switch (cokeMachineUp)
        {
            case 1:
                Manage.Soda.SetActive(true);
                Manage.ClockCoke.SetActive(true);
                Manage.ClockCoke.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                if (GameConstan.fastCooking)
                {
                    Manage.ClockCoke.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                }
                break;
            case 2:
                for (int k = 0; k < 2; k++)
                {
                    Manage.ClockCokeUp1[k].SetActive(true);
                    Manage.ClockCokeUp1[k].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                    if (GameConstan.fastCooking)
                    {
                        Manage.ClockCokeUp1[k].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                    }
                }
                break;
            case 3:
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Marks the machine as busy before starting its clock at TimeSoup2 seconds, which fast cooking
    /// halves, and has FoodManager5 switch the soup state.
    /// </summary>
    private void ClickSoup()
    {
        Manage.StateMachine["Machine"] = 1;
        Manage.ClockMachine.SetActive(true);
        FoodManager5.instance.SetStateSoup();
        Manage.ClockMachine.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeSoup2;
        if (GameConstan.fastCooking)
        {
            Manage.ClockMachine.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeSoup2 / 2;
        }
    }

    /// <summary>
    /// Spawns a Bonus prefab at the recycle bin showing "-3" and refreshes the coin progress for
    /// isFinish values 1, 2, 5 to 9 and 11. It adds 3 to numCoinBin only while Current_Coins is
    /// above 0.
    /// </summary>
    private void SubCoinRecycleBin()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        // The parent is set before the local scale and position, so a zero local position lands on
        // the bin itself.
        gameObject.transform.parent = Manage.RecycleBin.transform;
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.GetComponent<BonusController>().textCoin.text = "-" + 3;
        gameObject.SetActive(true);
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
    /// Gives the dish at index its new food id and state, then plays its dish animation once
    /// without looping. Initialize(true) rebuilds the skeleton so the new starting animation takes
    /// effect. CheckTaskDisk runs last, so it sees the updated state.
    /// </summary>
    private void SetStatusDishFish(int index, int stateDishNew, int idFood, string nameAnim)
    {
        Manage.ListDish_Bugger[index].GetComponent<DragOrderFood5>().idFood = idFood;
        Manage.SetState_ListDish_Bugger["Bugger" + index] = stateDishNew;
        FoodManager5.instance.SpineDishFish[index].gameObject.SetActive(true);
        FoodManager5.instance.SpineDishFish[index].startingAnimation = nameAnim;
        FoodManager5.instance.SpineDishFish[index].startingLoop = false;
        FoodManager5.instance.SpineDishFish[index].Initialize(true);
        SoundManager.instance.Sound_TapFood();
        GameManage.instance.CheckTaskDisk();
    }

    /// <summary>
    /// Lobster counterpart of SetStatusDishFish, working on the Hotdog dish list, its state
    /// dictionary and SpineDishLobster.
    /// </summary>
    private void SetStatusDishLobster(int index, int stateDishNew, int idFood, string nameAnim)
    {
        Manage.ListDish_Hotdog[index].GetComponent<DragOrderFood5>().idFood = idFood;
        Manage.SetState_ListDish_Hotdog["Hotdog" + index] = stateDishNew;
        FoodManager5.instance.SpineDishLobster[index].gameObject.SetActive(true);
        FoodManager5.instance.SpineDishLobster[index].startingAnimation = nameAnim;
        FoodManager5.instance.SpineDishLobster[index].startingLoop = false;
        FoodManager5.instance.SpineDishLobster[index].Initialize(true);
        SoundManager.instance.Sound_TapFood();
        GameManage.instance.CheckTaskDisk();
    }

    /// <summary>
    /// Frees the square pan slot at PanSucsageID: it clears the cooked flag, hides the clock and
    /// cook animation, and sets the slot state back to 0 so a Shrimp tap can reuse the slot.
    /// </summary>
    private void SetStatusPanLobster()
    {
        SoundManager.instance.Sound_TapFood();
        SucsageComplete = false;
        Manage.Clock_Square[PanSucsageID].SetActive(false);
        Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
        FoodManager5.instance.SpineLobsterCook[PanSucsageID].gameObject.SetActive(false);
    }

    /// <summary>
    /// Frees the round pan slot at PanMeatID in the same way, so a Fish tap can fill it again.
    /// </summary>
    private void SetStatusPanFish()
    {
        SoundManager.instance.Sound_TapFood();
        MeatCompletel = false;
        Manage.Clock_Round[PanMeatID].SetActive(false);
        Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
        FoodManager5.instance.SpineFishCook[PanMeatID].gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts taps; only the first tap of a window starts doubleClickEvent, and later taps just
    /// raise the count.
    /// </summary>
    private void CheckDoubleClick()
    {
        clicked += 1f;
        if (clicked == 1f)
        {
            StartCoroutine("doubleClickEvent");
        }
    }

    /// <summary>
    /// After clickdelay seconds, two or more taps discard the pan food for PanFish or PanShrimp.
    /// The count resets 0.05 seconds later, so a tap in that gap joins the old window and starts no
    /// new coroutine.
    /// </summary>
    private IEnumerator doubleClickEvent()
    {
        yield return new WaitForSeconds(clickdelay);
        if (clicked > 1f)
        {
            if (FoodID == Function.PanFish)
            {
                ThrowFish();
            }
            else if (FoodID == Function.PanShrimp)
            {
                ThrowLobster();
            }
        }
        yield return new WaitForSeconds(0.05f);
        clicked = 0f;
    }
}
