/*
 * Handles taps on one kitchen station. The FoodID set in the inspector decides what a tap does:
 * add an item to a taco or burrito dish, start meat cooking on a free pan, start the guacamole
 * machine, or move cooked or burnt meat off a pan. On enable it reads cook times from an SQLite
 * table through LoadPrice, derives the shared soda animation timings, and starts the soda clocks.
 * Half a second after Start it reads this station's sale price the same way. Dish and pan progress
 * lives in state dictionaries on the GameManage object, and each step writes the next state, sets
 * the dish's idFood and replays a Spine animation through FoodManage1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Receives OnPointerDown from the Unity EventSystem, so the object needs something the scene's
/// event raycasters can hit.
/// </summary>
public class DragButton1 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Connection, command and reader are reused by every LoadPrice call; ConnectDB replaces _conn
    /// each time and LoadPrice closes it again.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    
    /// <summary>
    /// Flags read in OnPointerDown by the PanTaco and PanBurrito buttons. A tap on a finished pan
    /// clears its complete flag only when a dish was free, and a tap on a burnt pan clears burn.
    /// </summary>
    public bool TacoCompletel;
    public bool BurritoComplete;
    public bool burn;
    /// <summary>
    /// Index of the square pan (PanSucsageID) or round pan (PanMeatID) this pan button serves; used
    /// for the Spine lists, the clocks and the "Sausage"/"Meat" state keys.
    /// </summary>
    public int PanSucsageID;
    public int PanMeatID;
    /// <summary>
    /// Rebuilt on every OnEnable, holding only the "Coke" key at 0.
    /// </summary>
    public Dictionary<string, int> StateCoke;
    /// <summary>
    /// Static, so shared by every instance; whichever instance runs Start or LoadTimeCook last
    /// decides the values.
    /// </summary>
    public static string nameGlass;
    public static string nameMachine;
    public static float timeMachine;
    public static float timeGlass;
    /// <summary>
    /// Local database file path chosen by ConnectDB.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Tap counter for the double-tap check, raised by one per tap and compared with 1 and with
    /// more than 1.
    /// </summary>
    private float clicked = 0f;
    /// <summary>
    /// Seconds doubleClickEvent waits before judging the tap count.
    /// </summary>
    private float clickdelay = 0.5f;

    /// <summary>
    /// Chooses the branch in OnPointerDown, the lookup in LoadPriceItem and whether CokeUpgrade
    /// acts. Unity stores the selection as a number, so reordering members changes what existing
    /// objects have selected.
    /// </summary>
    public enum Function
    {
        FoodOder,
        Coke,
        MachineGuacamol,
        Burrito,
        Taco,
        Cheese,
        MeatTaco,
        MeatBurrito,
        Soda,
        Salad,
        PanTaco,
        PanBurrito,
        Tomato,
        Rice,
    }

    /// <summary>
    /// Set per button in the inspector; every behaviour in this class switches on it.
    /// </summary>
    public Function FoodID;
    /// <summary>
    /// Output slot of LoadPrice; callers read it right after each call, before the next call
    /// overwrites it.
    /// </summary>
    protected int Price;

    #region ConnectDB

    public void ConnectDB()
    {
        try
        {
            // Off Android the database file is read straight from the data folder; on Android it
            // is kept under persistentDataPath.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // The packaged database is copied out only when the file is absent, so later runs skip
            // the download.
            if (!File.Exists(path))
            {
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" +
                                  GameConstan.dataName); // this is the path to your StreamingAssets in android

                while (!www.isDone)
                {
                } // CAREFUL here, for safety reasons you shouldn't let this while loop unattended, place a timer and error check
                
                // Writes the downloaded bytes to path so SqliteConnection can open it as an
                // ordinary file.
                File.WriteAllBytes(path, www.bytes);
            }
            
            // A path saved in PlayerPrefs under this key takes precedence, but only while that
            // file still exists; otherwise the path chosen above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            // Callers get an open connection here. Any exception along the way is only logged, so
            // callers go on with whatever _conn then holds.
            _conn.Open();
            
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    #endregion

    /// <summary>
    /// Looks up the UpgradeMexican row for a product id and rank and stores its third column (index
    /// 2) in Price; both values are bound as text. If several rows match, the last one read wins.
    /// If none match, Price keeps the previous call's value, so a missing row silently repeats the
    /// earlier result. It opens and closes its own connection per call.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        this.ConnectDB();
        string sqlQuery = "select * from UpgradeMexican where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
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
    /// Runs on each enable, and on the first enable before Start. LoadTimeCook must come before
    /// CokeUpgrade, because the soda clocks take the MexicanData.TimeSoda value it sets.
    /// </summary>
    private void OnEnable()
    {
        StateCoke = new Dictionary<string, int>();
        LoadTimeCook();

        // The dictionary was created just above, so it is empty and the first branch is the one
        // taken.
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
    /// Every instance runs these four lookups, whatever its FoodID. Products 14 and 15 are looked
    /// up by machine upgrade rank, and 1 and 2 by pan count. Each result is copied out of Price
    /// before the next LoadPrice overwrites it.
    /// </summary>
    private void LoadTimeCook()
    {
        LoadPrice(14, MexicanData.SodaMachineUp);
        MexicanData.TimeSoda = Price;

        LoadPrice(1, GameSetting.Round_Pan_Num);
        MexicanData.TimeBurrito = Price;
        LoadPrice(2, GameSetting.Square_Pan_Num);
        MexicanData.TimeTaco = Price;
        LoadPrice(15, MexicanData.GuacamolMachineUp);
        MexicanData.TimeMachineGuacamol = Price;

        // TimeSoda is cast to float so the division is not integer. Example: TimeSoda 10 at rank 1
        // gives 1 / (10 / 1.967) - 0.1 ≈ 0.097, and at rank 3 the divisor 2.167 gives ≈ 0.117.
        // Ranks 1 and 2 share a divisor, and any other rank takes the last branch.
        if (MexicanData.SodaMachineUp == 1)
        {
            timeGlass = (1f / ((float) MexicanData.TimeSoda / 1.967f)) - 0.1f;
        }
        else if (MexicanData.SodaMachineUp == 2)
        {
            timeGlass = (1f / ((float) MexicanData.TimeSoda / 1.967f)) - 0.1f;
        }
        else
        {
            timeGlass = (1f / ((float) MexicanData.TimeSoda / 2.167f)) - 0.1f;
        }

        // Does not depend on rank: TimeSoda 10 gives 0.22. A TimeSoda of 0 makes the inner
        // division infinite, so this becomes 0 and timeGlass becomes -0.1.
        timeMachine = 1f / ((float) MexicanData.TimeSoda / 2.2f);
    }

    /// <summary>
    /// Reads the sale price of this button's item at its current upgrade level into the matching
    /// MexicanData field. FoodOder, Soda, PanTaco and PanBurrito have no case and load nothing. It
    /// is reached only through the name string in Start's Invoke, so renaming it breaks that call
    /// without a compile error.
    /// </summary>
    private void LoadPriceItem()
    {
        switch (FoodID)
        {
            case Function.Burrito:
                LoadPrice(17, MexicanData.BurritoUp);
                MexicanData.PriceBurrito = Price;
                break;
            case Function.Taco:
                LoadPrice(6, MexicanData.TacoUp);
                MexicanData.PriceTaco = Price;
                break;
            case Function.Cheese:
                LoadPrice(7, MexicanData.CheeseUp);
                MexicanData.PriceCheese = Price;
                break;
            case Function.Salad:
                LoadPrice(9, MexicanData.SaladUp);
                MexicanData.PriceSalad = Price;
                break;
            case Function.Coke:
                LoadPrice(13, MexicanData.SodaUp);
                MexicanData.PriceSoda = Price;
                break;
            case Function.MachineGuacamol:
                LoadPrice(10, MexicanData.GuacamolUp);
                MexicanData.PriceGuacamol = Price;
                break;
            case Function.Tomato:
                LoadPrice(16, MexicanData.TomatoUp);
                MexicanData.PriceTomato = Price;
                break;
            case Function.Rice:
                LoadPrice(5, MexicanData.RiceUp);
                MexicanData.PriceRice = Price;
                break;
            case Function.MeatTaco:
                LoadPrice(11, MexicanData.MeatTacoUp);
                MexicanData.PriceMeatTaco = Price;
                break;
            case Function.MeatBurrito:
                LoadPrice(8, MexicanData.MeatBurritoUp);
                MexicanData.PriceMeatBurrito = Price;
                break;
        }
    }

    /// <summary>
    /// Picks the glass animation from SodaUp: 2 gives "animation2", 3 gives "animation3", and any
    /// other value gives plain "animation".
    /// </summary>
    void Start()
    {
        string nameSuffix = String.Empty;
        
        if (MexicanData.SodaUp == 2)
        {
            nameSuffix = "2";
        }
        else if (MexicanData.SodaUp == 3)
        {
            nameSuffix = "3";
        }

        nameGlass = "animation" + nameSuffix;
        nameMachine = "animation";

        // Delays the price read by half a second; the string must match the method name exactly.
        Invoke("LoadPriceItem", 0.5f);
    }

    protected GameManage _manage;

    /// <summary>
    /// On first use, finds the object tagged GameController and caches its GameManage. Throws if no
    /// such object exists, since FindGameObjectWithTag then returns null.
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
    /// Ignores taps while decorating. Each dish loop below scans from index 0 and changes only the
    /// first dish in an accepted state. The inner break leaves the for loop, and the case's own
    /// break then leaves the switch. When no dish qualifies, no state or sound changes.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate)
        {
            return;
        }

        switch (FoodID)
        {
            case Function.MachineGuacamol:
                // The machine starts only from idle state 0, but the tap sound plays either way.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    ClickMachineGuacamol();
                }

                SoundManager.instance.Sound_TapFood();
                break;
            case Function.Burrito:
                // Puts a tortilla on the first empty burrito dish (state 0 → 1). PanBurrito later
                // moves 1 → 2, and Rice moves 2 → 3.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                        SetSpineDishBurrito(i, "0", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }

                // The tutorial step advances even when no dish was free.
                if (TutorialRes2.isTutorial)
                {
                    TutorialRes2.instance.SetStep((int) TutorialRes2.TutorialStep.Tortilla);
                }
                break;
            case Function.Taco:
                // Empty taco dish 0 → 1. PanTaco then moves it 1 → 2, the only base state toppings
                // accept.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                        SetSpineDishTaco(i, "0", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.Cheese:
                // Taco topping states: from 2, cheese gives 6, salad 3 and tomato 5. Two toppings
                // give 7 (salad+cheese), 8 (tomato+cheese) or 9 (salad+tomato), and the third
                // gives 10 from any of them, so order doesn't matter. idFood follows the state
                // (3→4, 5→5, 6→99, 7→6, 8→7, 9→8, 10→9), though the animation name can differ by
                // path.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 6;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 99;
                        SetSpineDishTaco(i, "2", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 3)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 7;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 6;
                        SetSpineDishTaco(i, "11", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 5)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 8;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 7;
                        SetSpineDishTaco(i, "9", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 9)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 10;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 9;
                        SetSpineDishTaco(i, "13", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.Tomato:
                // Tomato uses the same table: 2→5, 6→8, 3→9, 7→10.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 5;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 5;
                        SetSpineDishTaco(i, "4", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 6)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 8;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 7;
                        SetSpineDishTaco(i, "5", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 3)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 9;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 8;
                        SetSpineDishTaco(i, "7", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 7)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 10;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 9;
                        SetSpineDishTaco(i, "8", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.Rice:
                // Only a burrito dish already holding meat (state 2) takes rice, moving to 3 with
                // idFood 2.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood = 2;
                        SetSpineDishBurrito(i, "2", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.Salad:
                // Salad uses the same table: 2→3, 6→7, 5→9, 8→10.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 3;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 4;
                        SetSpineDishTaco(i, "3", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 6)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 7;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 6;
                        SetSpineDishTaco(i, "11", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 5)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 9;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 8;
                        SetSpineDishTaco(i, "10", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 8)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 10;
                        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 9;
                        SetSpineDishTaco(i, "15", false);
                        SoundManager.instance.Sound_Tomato();
                        GameManage.instance.CheckTaskDisk();
                        break;
                    }
                }
                break;
            case Function.MeatTaco:
                // Starts cooking on the first idle square pan (0 → 1) with a looping cook
                // animation suffixed by the meat-taco rank, and gives its clock TimeTaco; fast
                // cooking halves it. When every pan is busy, the tap does nothing.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        SetSpineMeatTaco(i, "Taco-cook" + MexicanData.MeatTacoUp, true);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeTaco;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeTaco / 2;
                        }

                        SoundManager.instance.Sound_TapFood();
                        break;
                    }
                }
                break;
            case Function.MeatBurrito:
                // Same for the first idle round pan, with TimeBurrito. The animation suffix comes
                // from BurritoUp, and the tutorial step advances whether or not a pan was free.
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        SetSpineMeatBurrito(i, "Burrito-cook" + MexicanData.BurritoUp, true);
                        Manage.Clock_Round[i].SetActive(true);
                        Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeBurrito;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeBurrito / 2;
                        }

                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                if (TutorialRes2.isTutorial)
                {
                    TutorialRes2.instance.SetStep((int) TutorialRes2.TutorialStep.Round);
                }
                break;
            case Function.PanBurrito:
                // A finished round pan moves its meat to the first burrito dish holding a tortilla
                // (1 → 2, idFood 1), hides the meat, stops the clock and frees the pan. With no
                // such dish, BurritoComplete stays true and the meat waits. The burn branch does
                // the same work as ThrowBurritoTotrash.
                if (BurritoComplete)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                            SetSpineDishBurrito(i, "1", false);
                            Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood = 1;
                            FoodManage1.instance.ListMeatBurrito[PanMeatID].gameObject.SetActive(false);
                            SoundManager.instance.Sound_TapFood();
                            BurritoComplete = false;
                            Manage.Clock_Round[PanMeatID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
                            break;
                        }
                    }
                    if (TutorialRes2.isTutorial)
                    {
                        TutorialRes2.instance.SetStep((int) TutorialRes2.TutorialStep.FlipRound);
                    }
                }
                else if (burn)
                {
                    FoodManage1.instance.Trash.freeze = false;
                    FoodManage1.instance.Trash.startingAnimation = "animation";
                    FoodManage1.instance.Trash.Initialize(true);
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    transform.Find("MeatBurSpine").gameObject.SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    // Binning food ends the game on levels where LevelNoTrash is true; hasBin is
                    // set before that check.
                    if (GameSetting.LevelNoTrash())
                    {
                        TopBar.instance.CallGameLost();
                    }
                }
                break;
            case Function.PanTaco:
                // A finished square pan moves its meat to the first dish in state 1 (→ 2, idFood
                // 3) and resets the pan's Spine to "Taco-0" rather than hiding it. The burn branch
                // does the same work as ThrowTacoTotrash.
                if (TacoCompletel)
                {
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 1)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 2;
                            Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 3;
                            SetSpineDishTaco(i, "1", false);
                            SetSpineMeatTaco(PanSucsageID, "Taco-0", false);
                            SoundManager.instance.Sound_TapFood();
                            TacoCompletel = false;
                            Manage.Clock_Square[PanSucsageID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
                            break;
                        }
                    }
                }
                else if (burn)
                {
                    FoodManage1.instance.Trash.freeze = false;
                    FoodManage1.instance.Trash.startingAnimation = "animation";
                    FoodManage1.instance.Trash.Initialize(true);
                    SoundManager.instance.SoundRecycleBin();
                    SetSpineMeatTaco(PanSucsageID, "Taco-0", false);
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
    }

    /// <summary>
    /// Plays the bin animation, resets the square pan at PanSucsageID to idle, clears both burn
    /// flags and marks the bin as used. doubleClickEvent calls it for every FoodID except
    /// PanBurrito.
    /// </summary>
    void ThrowTacoTotrash()
    {
        FoodManage1.instance.Trash.freeze = false;
        FoodManage1.instance.Trash.startingAnimation = "animation";
        FoodManage1.instance.Trash.Initialize(true);
        SoundManager.instance.SoundRecycleBin();
        SetSpineMeatTaco(PanSucsageID, "Taco-0", false);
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
    /// Burrito counterpart: hides the MeatBurSpine child, frees the round pan at PanMeatID and
    /// applies the same flag and level-loss handling.
    /// </summary>
    void ThrowBurritoTotrash()
    {
        FoodManage1.instance.Trash.freeze = false;
        FoodManage1.instance.Trash.startingAnimation = "animation";
        FoodManage1.instance.Trash.Initialize(true);
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        transform.Find("MeatBurSpine").gameObject.SetActive(false);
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
    /// Acts only for the Coke button. Rank 1 shows Soda and starts one clock, rank 2 starts two
    /// clocks in ClockCokeUp1, rank 3 starts three in ClockCokeUp2, and any other rank starts none.
    /// Each clock gets TimeSoda, halved with float division under fast cooking (5 → 2.5).
    /// </summary>
    private void CokeUpgrade()
    {
        if (FoodID == Function.Coke)
        {
            switch (MexicanData.SodaMachineUp)
            {
                case 1:
                    Manage.Soda.SetActive(true);
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;
                    
                    if (GameConstan.fastCooking)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum = (MexicanData.TimeSoda) / 2f;
                    }
                    break;
                case 2:
                    for (int indexCup = 0; indexCup < 2; indexCup++)
                    {
                        Manage.ClockCokeUp1[indexCup].SetActive(true);
                        Manage.ClockCokeUp1[indexCup].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;

                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp1[indexCup].GetComponent<TimeCooking1>()._timeNum =
                                (MexicanData.TimeSoda) / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int indexCup = 0; indexCup < 3; indexCup++)
                    {
                        Manage.ClockCokeUp2[indexCup].SetActive(true);
                        Manage.ClockCokeUp2[indexCup].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;

                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp2[indexCup].GetComponent<TimeCooking1>()._timeNum =
                                (MexicanData.TimeSoda) / 2f;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the machine state to 1, so OnPointerDown won't restart it until the state returns to 0.
    /// It then shows the clock and the smoke object found by path under the clock's parent, and
    /// loads TimeMachineGuacamol, halved under fast cooking.
    /// </summary>
    void ClickMachineGuacamol()
    {
        Manage.StateMachine["Machine"] = 1;
        Manage.ClockMachine.SetActive(true);
        
        Manage.ClockMachine.transform.parent.Find("Machine/cookingSmoke").gameObject.SetActive(true);
        
        Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeMachineGuacamol;
        
        if (GameConstan.fastCooking)
        {
            Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = (MexicanData.TimeMachineGuacamol) / 2;
        }
    }

    /// <summary>
    /// Spawns the Bonus prefab from Resources under the recycle bin showing "-3", and refreshes
    /// coin progress for the listed finish modes. It adds 3 to numCoinBin only while Current_Coins
    /// is above 0.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject objInstant =
            Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        // Scale and position are set after parenting so the popup sits at the bin's origin at unit
        // scale.
        objInstant.transform.parent = Manage.RecycleBin.transform;
        objInstant.transform.localScale = Vector3.one;
        objInstant.transform.localPosition = Vector3.zero;
        objInstant.GetComponent<BonusController>().textCoin.text = "-" + "3";
        objInstant.SetActive(true);
        switch (GameSetting.isFinish)
        {
            case (int) GameSetting.Finish.LooptheLoop:
            case (int) GameSetting.Finish.Burrito:
            case (int) GameSetting.Finish.Taco:
            case (int) GameSetting.Finish.Cheese:
            case (int) GameSetting.Finish.Salad:
            case (int) GameSetting.Finish.Soda:
            case (int) GameSetting.Finish.Guanamole:
            case (int) GameSetting.Finish.CookieTimer:
                TopBar.instance.updateProgressCoin();
                break;
        }
        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }
    }

    /// <summary>
    /// Shows the dish's Spine object and restarts it on the named animation; Initialize(true)
    /// rebuilds the skeleton so the new startingAnimation takes effect.
    /// </summary>
    void SetSpineDishBurrito(int index, string nameAnim, bool loop)
    {
        FoodManage1.instance.ListDishBurrito[index].gameObject.SetActive(true);
        FoodManage1.instance.ListDishBurrito[index].startingAnimation = nameAnim;
        FoodManage1.instance.ListDishBurrito[index].Initialize(true);
    }

    void SetSpineDishTaco(int index, string nameAnim, bool loop)
    {
        FoodManage1.instance.ListDishTaco[index].gameObject.SetActive(true);
        FoodManage1.instance.ListDishTaco[index].startingAnimation = nameAnim;
        FoodManage1.instance.ListDishTaco[index].Initialize(true);
    }

    /// <summary>
    /// Also sets whether the animation loops: true while cooking, false for a single pass.
    /// </summary>
    void SetSpineMeatBurrito(int index, string nameAnim, bool loop)
    {
        FoodManage1.instance.ListMeatBurrito[index].gameObject.SetActive(true);
        FoodManage1.instance.ListMeatBurrito[index].startingAnimation = nameAnim;
        FoodManage1.instance.ListMeatBurrito[index].startingLoop = loop;
        FoodManage1.instance.ListMeatBurrito[index].Initialize(true);
    }

    /// <summary>
    /// Unlike the other helpers, this one leaves the object's active state as it is and only swaps
    /// the animation and loop setting.
    /// </summary>
    void SetSpineMeatTaco(int index, string nameAnim, bool loop)
    {
        FoodManage1.instance.ListMeatTaco[index].startingAnimation = nameAnim;
        FoodManage1.instance.ListMeatTaco[index].startingLoop = loop;
        FoodManage1.instance.ListMeatTaco[index].Initialize(true);
    }
    
    
    /// <summary>
    /// Counts taps: the first tap of a burst starts the timer coroutine by name, and later taps
    /// only raise the count.
    /// </summary>
    private void CheckDoubleClick()
    {
        clicked++;
        if (clicked == 1) StartCoroutine("doubleClickEvent");
    }
    /// <summary>
    /// After clickdelay (0.5 s), a count above one throws the pan's food away, using the burrito
    /// path for PanBurrito and the taco path otherwise. The counter resets 0.05 s later; taps in
    /// that gap start no new timer and are cleared by the reset.
    /// </summary>
    private IEnumerator doubleClickEvent(){
		yield return new WaitForSeconds(clickdelay); 
		if(clicked>1){
		    if (FoodID == Function.PanBurrito)
		    {
		        ThrowBurritoTotrash();
		    }
            else
            {
                ThrowTacoTotrash();
            }
		} 
		yield return new WaitForSeconds(.05f); 
		clicked = 0; 
		
	}
}
