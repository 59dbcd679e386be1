/*
 * Runs one tappable kitchen element in a cooking level, and FoodID decides whether it acts as an
 * ingredient source, a pan or a machine. When enabled, it reads cooking times and ingredient
 * prices from a SQLite table through ConnectDB and LoadPrice, writes them into GameSetting, and
 * starts the soda clocks for the current soda machine level. Presses move food between pans,
 * dishes and the recycle bin. They do this by reading and writing integer slot states and object
 * arrays on the GameManage found by tag, with 0 meaning a free slot. Many instances work through
 * that shared state, each with its own FoodID.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The UI event system calls OnPointerDown only when a raycast-target graphic is hit, so setting a
/// pan's raycastTarget to false stops presses from reaching that pan's handler. This class never
/// sets it back to true.
/// </summary>
public class DragButton7:MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Picks which branch runs in OnEnable, OnPointerDown and CokeUpgrade. Ingredient values load a
    /// price and place food. BunPan, DonutPan and SoupMachine handle finished or burned items.
    /// </summary>
    public enum Function
    {
        Soup,
        SoupMachine,
        Bun,
        BunPan,
        Salad,
        Cheese,
        Tomato,
        Meat,
        Donut,
        DonutPan,
        Soda,
        SodaMachine
    }

    #region SQLITE
    /// <summary>
    /// The connection is reopened on every LoadPrice call and closed at its end. The command and
    /// reader are replaced on each call.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    public SqliteDataReader _reader;

    /// <summary>
    /// Local database file location, recomputed on each ConnectDB call.
    /// </summary>
    private string path = string.Empty;

    #endregion
    /// <summary>
    /// Chooses the folder by platform: the project data folder off Android, the persistent data
    /// folder on Android. Copies the packaged database out when the file is missing, then opens a
    /// connection. Any exception is only logged, so a failure leaves _conn as it was before the
    /// call.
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
            if (!System.IO.File.Exists(path))
            {
                // The jar: URL reads the database from the assets folder inside the application
                // package. After the copy, the existence check above passes on later calls.
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the request reports isDone, so the bytes are complete before they
                // are written and opened below.
                while (!loadDb.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, loadDb.bytes);
            }
            // A path saved under this preference key is used only if the key exists and that file
            // is still present. Otherwise the platform path computed above is used.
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
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
    /// <summary>
    /// Serves both prices and cooking times: it reads column 2 of the UpgradeSubway row matching
    /// product id and rank into Price. If several rows match, the last one wins. If none match,
    /// Price keeps the previous call's value, so LoadTimeCook would copy the earlier time into the
    /// next GameSetting field.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        // Id and rank are bound as parameters rather than concatenated into the query text.
        string query = "select * from UpgradeSubway where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(query, _conn);
        _cmd.Parameters.AddWithValue("@id", id);
        _cmd.Parameters.AddWithValue("@rank", index);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Index 2 is the third column of the select * result, so this depends on the table's
            // column order.
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Set outside this class. On pans it marks a burned item waiting to be thrown away; on the
    /// soup machine it gates moving the result into a Fried slot.
    /// </summary>
    public bool burn;

    public GameObject[] animationFire;

    /// <summary>
    /// Recreated on every enable, so it holds only the Coke entry set in OnEnable.
    /// </summary>
    public Dictionary<string, int> StateCoke;

    /// <summary>
    /// Set outside this class. When true, a BunPan press moves this round pan's item to a dish;
    /// when false, the press can only discard a burned item.
    /// </summary>
    public bool MeatCompletel;

    /// <summary>
    /// Same role as MeatCompletel for the square pan: when true, a DonutPan press moves the item to
    /// a hotdog dish.
    /// </summary>
    public bool SucsageComplete;

    /// <summary>
    /// Index of this pan in Manage.Sausage, Clock_Square, Square_Pan and SetState_Square_Pan. The
    /// DonutPan code clears those entries at this index.
    /// </summary>
    public int PanDonutID;

    /// <summary>
    /// Index of this pan in Manage.Meat, Clock_Round, Round_Pan and SetState_Round_Pan. The BunPan
    /// code clears those entries at this index.
    /// </summary>
    public int PanBunID;

    /// <summary>
    /// Parallel to Manage.ListDish_Bugger and Manage.Bugger: entry i holds dish i's topping images.
    /// SetIdSubway on it gives the dish's idFood after each topping change.
    /// </summary>
    public ImageSW[] sw;

    /// <summary>
    /// Fixed per instance; chooses the branch in OnEnable, OnPointerDown and CokeUpgrade.
    /// </summary>
    public Function FoodID;

    /// <summary>
    /// Runs on every enable, so times and prices are reloaded and rewritten into GameSetting each
    /// time. Each LoadPrice call opens and closes its own connection.
    /// </summary>
    private void OnEnable()
    {
        StateCoke = new Dictionary<string, int>();
        // Must run before CokeUpgrade, which copies GameSetting.TimeSoda7 into the soda clocks.
        LoadTimeCook();
        // StateCoke was created just above, so the key is never present here and the first branch
        // always runs.
        if (!StateCoke.ContainsKey("Coke"))
        {
            StateCoke.Add("Coke", 0);
        }
        else
        {
            StateCoke.Add("Coke", 0);
        }
        CokeUpgrade();
        // Only ingredient values load a price; pan and machine values leave GameSetting prices
        // untouched. The rank is the ingredient's upgrade level, e.g. Salad with Salad7Up 2 reads
        // the row IdProduct 11, Rank 2.
        switch (FoodID)
        {
            case Function.Soup:
                LoadPrice(14, GameSetting.Soup7Up);
                GameSetting.PriceSoup7 = Price;
                break;
            case Function.Salad:
                LoadPrice(11, GameSetting.Salad7Up);
                GameSetting.PriceSalad7 = Price;
                break;
            case Function.Cheese:
                LoadPrice(12, GameSetting.Cheese7Up);
                GameSetting.PriceCheese7 = Price;
                break;
            case Function.Bun:
                LoadPrice(5, GameSetting.Bun7Up);
                GameSetting.PriceBun7 = Price;
                break;
            case Function.Meat:
                LoadPrice(7, GameSetting.Meat7Up);
                GameSetting.PriceMeat7 = Price;
                break;
            case Function.Tomato:
                LoadPrice(13, GameSetting.Tomato7Up);
                GameSetting.PriceTomato7 = Price;
                break;
            case Function.Soda:
                LoadPrice(8, GameSetting.Soda7Up);
                GameSetting.PriceSoda7 = Price;
                break;
            case Function.Donut:
                LoadPrice(6, GameSetting.Donut7Up);
                GameSetting.PriceDonut7 = Price;
                break;
        }
    }

    /// <summary>
    /// Reuses the price lookup for cooking times, with an equipment level as the rank. Product 1
    /// uses the round pan count, 2 the square pan count, 9 the soda machine level and 10 the soup
    /// machine level. Each assignment must directly follow its own LoadPrice call, since Price is
    /// the only carrier of the result.
    /// </summary>
    void LoadTimeCook()
    {
        LoadPrice(1, GameSetting.Round_Pan_Num);
        GameSetting.TimeBun7 = Price;
        LoadPrice(2, GameSetting.Square_Pan_Num);
        GameSetting.TimeDonut7 = Price;
        LoadPrice(9, GameSetting.MachineSoda7Up);
        GameSetting.TimeSoda7 = Price;
        LoadPrice(10, GameSetting.MachineSoup7Up);
        GameSetting.TimeSoup7 = Price;
    }

    private void Start()
    {
    }

    protected GameManage _manage;

    /// <summary>
    /// Finds the GameManage on the object tagged GameController on first use and caches it. The
    /// lookup repeats whenever the cached reference compares equal to null, as Unity reports for a
    /// destroyed object.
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

    protected static ItemFood _itemFood;

    /// <summary>
    /// The backing field is static, so all instances share it. It copies ItemFood.intance on the
    /// first access that finds the field null.
    /// </summary>
    protected static ItemFood itemFood
    {
        get
        {
            if (_itemFood == null)
            {
                _itemFood = ItemFood.intance;
            }
            return _itemFood;
        }
    }

    /// <summary>
    /// Each branch acts on at most one slot: the loops stop at the first free or eligible slot, so
    /// one press never fills two. When no slot qualifies, nothing changes apart from sounds played
    /// outside the loops.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Decorate mode ignores all presses.
        if (GameSetting.isDecorate)
        {
            return;
        }
        switch (FoodID)
        {

            // Tapping the machine while it is in state 1 with burn set moves the result into the
            // first of the three Fried slots whose state is 0. If all three are taken, nothing is
            // placed. The machine state goes back to 0 only when the result was placed.
            case Function.SoupMachine:
                if (Manage.StateMachine["Machine"] == 1)
                {
                    if (burn)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (Manage.List_Fried["Fried" + j] == 0)
                            {
                                transform.Find("Machine").GetComponent<Image>().sprite = Resources.Load<Sprite>("Machine0");
                                Manage.List_Fried["Fried" + j] = 1;
                                Manage.Fried[j].SetActive(true);
                                Manage.StateMachine["Machine"] = 0;
                                break;
                            }
                        }
                    }
                }
                break;

            case Function.Soda:
                break;

            case Function.Bun:
                // Round pans run from 0 through Round_Pan_Num inclusive, so Round_Pan_Num 1 means
                // two pans. The first pan in state 0 takes the bun and moves to state 1.
                for (int i = 0; i < GameSetting.Round_Pan_Num + 1; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        Manage.Meat[i].gameObject.SetActive(true);
                        Manage.Meat[i].sprite = FoodManager7.intance.bun;
                        // Stops this pan's own BunPan handler from getting presses while the bun
                        // cooks.
                        Manage.Round_Pan[i].GetComponent<Image>().raycastTarget = false;
                        GameObject smoke = Instantiate(Resources.Load("cookingSmoke") as GameObject);
                        smoke.transform.SetParent(Manage.Meat[i].transform);
                        smoke.transform.localPosition = Vector3.zero;
                        smoke.transform.localScale = Vector3.one;
                        // Smoke on pans 2 and 3 gets sorting order 4; the other pans keep the
                        // prefab's order.
                        if (i == 2 || i == 3)
                            smoke.GetComponent<ParticleSystemRenderer>().sortingOrder = 4;
                        if (!FoodManager7.intance.timeBreadSpine.gameObject.activeSelf)
                        {
                            FoodManager7.intance.timeBreadSpine.gameObject.SetActive(true);
                        }
                        // Pans 0 and 2 are mirrored with a negative x scale, so their pulse goes
                        // to -1.07 and settles at -1 instead of 1. The callback reads i later, but
                        // the loop exits by break right after, so i still holds this pan's index.
                        if (i == 1 || i == 3)
                            LeanTween.scale(Manage.Meat[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Meat[i].gameObject, Vector3.one, 0.2f);
                            });
                        else if (i == 0 || i == 2)
                            LeanTween.scale(Manage.Meat[i].gameObject, new Vector3(-1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Meat[i].gameObject, new Vector3(-1, 1, 1), 0.2f);
                            });
                        Manage.Clock_Round[i].SetActive(true);
                        // The countdown takes the time loaded in LoadTimeCook. Fast cooking halves
                        // it, e.g. 8 becomes 4.
                        Manage.Clock_Round[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeBun7;
                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeBun7 / 2;
                        }


                        SoundManager.instance.Sound_Meat();
                        if (TutorialRes7.isTutorial)
                        {
                            TutorialRes7.instance.SetStep(1);
                        }
                        break;
                    }
                }
                break;

            case Function.Meat:
                // Dishes run from 0 through Dish_Bugger_Num inclusive. Meat goes to the first dish
                // in state 1 (bread placed by BunPan) whose meat image is still hidden, and moves
                // it to state 2. The salad, tomato and cheese branches require state 2.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num + 1; i++)
                {
                    if (Manage.SetState_ListDish_Bugger[string.Concat("Bugger", i)] == 1)
                    {
                        if (sw[i].meat1.gameObject.activeSelf == true)
                        {

                        }
                        else
                        {
                            sw[i].meat1.gameObject.SetActive(true);
                            sw[i].meat2.gameObject.SetActive(true);
                            Manage.SetState_ListDish_Bugger[string.Concat("Bugger", i)] = 2;

                            // The dish's order id is recomputed by SetIdSubway after each addition
                            // rather than built up here.
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood7>().idFood = sw[i].SetIdSubway();


                            SoundManager.instance.Sound_Dish();
                            // The pulse is skipped while the dish is already tweening. The
                            // callback's i stays valid because the loop breaks right after.
                            if (!LeanTween.isTweening(Manage.Bugger[i].gameObject))
                                LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                                });
                            GameManage.instance.CheckTaskDisk();
                            if (TutorialRes7.isTutorial)
                            {
                                TutorialRes7.instance.SetStep(10);
                            }
                            break;
                        }
                    }
                }
                break;

            case Function.Salad:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num + 1; i++)
                {
                    // Toppings need state 2 and leave it unchanged. Each press adds this topping
                    // to the first state-2 dish that lacks it, e.g. with dishes 0 and 1 in state 2
                    // and dish 0 already salted, salad goes to dish 1.
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        if (sw[i].salad.gameObject.activeSelf == true)
                        {

                        }
                        else
                        {
                            sw[i].salad.gameObject.SetActive(true);
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood7>().idFood = sw[i].SetIdSubway();

                            SoundManager.instance.Sound_Dish();
                            if (!LeanTween.isTweening(Manage.Bugger[i].gameObject))
                                LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                                });
                            GameManage.instance.CheckTaskDisk();
                            if (TutorialRes7.isTutorial)
                            {
                                TutorialRes7.instance.SetStep(4);
                            }
                            break;
                        }
                    }
                }
                break;

            case Function.Tomato:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num + 1; i++)
                {
                    if (Manage.SetState_ListDish_Bugger[string.Concat("Bugger", i)] == 2)
                    {
                        if (sw[i].tomato.gameObject.activeSelf == true)
                        {

                        }
                        else
                        {
                            sw[i].tomato.gameObject.SetActive(true);
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood7>().idFood = sw[i].SetIdSubway();

                            SoundManager.instance.Sound_Dish();
                            if (!LeanTween.isTweening(Manage.Bugger[i].gameObject))
                                LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                                });
                            GameManage.instance.CheckTaskDisk();
                            break;
                        }
                    }
                }
                break;
            case Function.Cheese:
                for (int i = 0; i < GameSetting.Dish_Bugger_Num + 1; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        if (sw[i].cheese.gameObject.activeSelf == true)
                        {

                        }
                        else
                        {
                            sw[i].cheese.gameObject.SetActive(true);
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood7>().idFood = sw[i].SetIdSubway();

                            SoundManager.instance.Sound_Dish();
                            if (!LeanTween.isTweening(Manage.Bugger[i].gameObject))
                                LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                                });
                            GameManage.instance.CheckTaskDisk();
                            break;
                        }
                    }
                }
                break;

            case Function.Donut:
                // Square pans use an exclusive bound, so Square_Pan_Num counts the pans directly,
                // unlike the round pans, which run to Round_Pan_Num inclusive.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        Manage.Sausage[i].gameObject.SetActive(true);
                        Manage.Sausage[i].sprite = FoodManager7.intance.donut;
                        GameObject smoke = Instantiate(Resources.Load("cookingSmoke") as GameObject);
                        smoke.transform.SetParent(Manage.Sausage[i].transform);
                        smoke.transform.localPosition = Vector3.zero;
                        smoke.transform.localScale = Vector3.one;
                        SoundManager.instance.Sound_TapBreak();
                        LeanTween.scale(Manage.Sausage[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Sausage[i].gameObject, Vector3.one, 0.2f);
                        });
                        Manage.Clock_Square[i].SetActive(true);
                        // The clock starts at zero scale and grows to full size with an
                        // ease-in-back curve.
                        Manage.Clock_Square[i].transform.localScale = Vector3.zero;
                        LeanTween.scale(Manage.Clock_Square[i], Vector3.one, 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                        {
                        });
                        Manage.Clock_Square[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeDonut7;

                        if (GameConstan.fastCooking)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeDonut7 / 2;
                        }
                        SoundManager.instance.Sound_TapFood();
                        break;
                    }
                }
                break;

            case Function.Soup:
                // Starts the soup machine only when it is idle (state 0). ClickChicken sets state
                // 1, which the SoupMachine branch waits for. The tap sound plays even when the
                // machine is busy.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    ClickChicken();
                }
                SoundManager.instance.Sound_TapFood();
                break;
            case Function.BunPan:
                if (MeatCompletel) // Burger
                {

                    // The bun goes to the first dish in state 0, which becomes state 1. This pan
                    // is then emptied: clock off, smoke removed, pan state 0, image hidden. With
                    // no free dish, nothing changes and MeatCompletel stays true, so a later press
                    // can retry.
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num + 1; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            Manage.Bugger[i].gameObject.SetActive(true);
                            Manage.Bugger[i].sprite = FoodManager7.intance.subway;
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            Manage.Clock_Round[PanBunID].SetActive(false);
                            Destroy(Manage.Meat[PanBunID].transform.Find("cookingSmoke(Clone)").gameObject);
                            Manage.SetState_Round_Pan["Meat" + PanBunID] = 0;
                            Manage.Meat[PanBunID].gameObject.SetActive(false);
                            if (TutorialRes7.isTutorial)
                            {
                                // In the tutorial, the flag on round pan 0's handler is also
                                // cleared, whether or not this instance is that pan.
                                Manage.Round_Pan[0].GetComponent<DragButton7>().MeatCompletel = false;
                                TutorialRes7.instance.SetStep(3);
                            }
                            // The pulse depends on TutorialController.isTutorial, a different flag
                            // from the TutorialRes7 one checked just above.
                            if (!TutorialController.isTutorial)
                            {
                                LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                                });
                            }
                            Manage.Round_Pan[PanBunID].GetComponent<Image>().raycastTarget = false;
                            break;
                        }
                    }
                }
                else
                {
                    // A burned bun is discarded instead: the bin animates, the burn smoke child is
                    // removed, the pan returns to state 0 and the global hasBurn flag is cleared.
                    // On levels where LevelNoTrash is true, this loses the game.
                    if (burn)
                    {
                        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
                        SoundManager.instance.SoundRecycleBin();
                        SoundManager.instance.Sound_TapFood();
                        Destroy(Manage.Meat[PanBunID].transform.Find("burnSmoke(Clone)").gameObject);
                        transform.Find("Bun").gameObject.SetActive(false);
                        Manage.SetState_Round_Pan["Meat" + PanBunID] = 0;
                        GameSetting.hasBurn = false;
                        burn = false;
                        GameSetting.hasBin = true;
                        Manage.Round_Pan[PanBunID].GetComponent<Image>().raycastTarget = false;
                        if (GameSetting.LevelNoTrash())
                        {
                            TopBar.instance.CallGameLost();
                        }
                    }
                }
                // Shows the bread timer exactly when some round clock is active. An inactive clock
                // turns it off; the first active one turns it on and ends the loop. E.g. clocks
                // off, on, off end with it on.
                for (int i = 0; i < GameSetting.Round_Pan_Num + 1; i++)
                {
                    if (Manage.Clock_Round[i].activeSelf)
                    {
                        FoodManager7.intance.timeBreadSpine.gameObject.SetActive(true);
                        break;
                    }
                    else
                    {
                        if (!Manage.Clock_Round[i].activeSelf)
                        {
                            FoodManager7.intance.timeBreadSpine.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case Function.DonutPan:
                if (SucsageComplete) // Hotdog
                {
                    // Hotdog dishes use the exclusive bound Dish_Hotdog_Num. The item takes the
                    // first dish in state 0 with idFood 8, and this square pan is emptied. With no
                    // free dish, SucsageComplete stays true.
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood7>().idFood = 8;
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            Manage.Hotdog[i].gameObject.SetActive(true);
                            Manage.Hotdog[i].sprite = FoodManager7.intance.donutDone;
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Destroy(Manage.Sausage[PanDonutID].transform.Find("cookingSmoke(Clone)").gameObject);
                            Manage.Clock_Square[PanDonutID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                            Manage.Sausage[PanDonutID].gameObject.SetActive(false);
                            LeanTween.scale(Manage.Hotdog[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                            {
                                LeanTween.scale(Manage.Hotdog[i].gameObject, Vector3.one, 0.2f);
                            });
                            Manage.Square_Pan[PanDonutID].GetComponent<Image>().raycastTarget = false;
                            break;
                        }
                    }
                }
                else
                {
                    // Discards a burned item the same way as the BunPan branch, but on the square
                    // pan at PanDonutID.
                    if (burn)
                    {
                        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
                        SoundManager.instance.SoundRecycleBin();
                        SoundManager.instance.Sound_TapFood();
                        Destroy(Manage.Sausage[PanDonutID].transform.Find("burnSmoke(Clone)").gameObject);
                        transform.Find("DonutCook").gameObject.SetActive(false);
                        Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                        burn = false;
                        GameSetting.hasBurn = false;
                        GameSetting.hasBin = true;
                        Manage.Square_Pan[PanDonutID].GetComponent<Image>().raycastTarget = false;
                        if (GameSetting.LevelNoTrash())
                        {
                            TopBar.instance.CallGameLost();
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs the DonutPan discard steps without checking burn, so it needs a burnSmoke(Clone) child
    /// under the pan's Sausage image. It is reached only through doubleClickEvent.
    /// </summary>
    void ThrowDonut()
    {
        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        Destroy(Manage.Sausage[PanDonutID].transform.Find("burnSmoke(Clone)").gameObject);
        transform.Find("DonutCook").gameObject.SetActive(false);
        Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
        burn = false;
        GameSetting.hasBurn = false;
        GameSetting.hasBin = true;
        Manage.Square_Pan[PanDonutID].GetComponent<Image>().raycastTarget = false;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Runs the BunPan discard steps without checking burn, so it needs a burnSmoke(Clone) child
    /// under the pan's Meat image. It is reached only through doubleClickEvent.
    /// </summary>
    void ThrowSubway()
    {
        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        Destroy(Manage.Meat[PanBunID].transform.Find("burnSmoke(Clone)").gameObject);
        transform.Find("Bun").gameObject.SetActive(false);
        Manage.SetState_Round_Pan["Meat" + PanBunID] = 0;
        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        Manage.Round_Pan[PanBunID].GetComponent<Image>().raycastTarget = false;
        if (GameSetting.LevelNoTrash())
        {
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>
    /// Only Soda instances act here. The soda machine level picks the clocks: level 1 shows Soda
    /// and ClockCoke, level 2 the two ClockCokeUp1 clocks, level 3 the three ClockCokeUp2 clocks.
    /// Any other level starts none. Each started clock gets TimeSoda7, halved under fast cooking.
    /// </summary>
    void CokeUpgrade()
    {
        switch (FoodID)
        {
            case Function.Soda:
                int i = GameSetting.MachineSoda7Up;
                switch (i)
                {
                    case 1:
                        Manage.Soda.SetActive(true);
                        Manage.ClockCoke.SetActive(true);
                        Manage.ClockCoke.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                        if (GameConstan.fastCooking)
                        {
                            Manage.ClockCoke.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                        }
                        break;
                    case 2:
                        for (int j = 0; j < 2; j++)
                        {
                            Manage.ClockCokeUp1[j].SetActive(true);

                            Manage.ClockCokeUp1[j].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                            if (GameConstan.fastCooking)
                            {
                                Manage.ClockCokeUp1[j].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                            }
                        }
                        break;
                    case 3:
                        for (int j = 0; j < 3; j++)
                        {
                            Manage.ClockCokeUp2[j].SetActive(true);

                            Manage.ClockCokeUp2[j].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                            if (GameConstan.fastCooking)
                            {
                                Manage.ClockCokeUp2[j].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Setting state 1 first blocks further Soup presses and is the state the SoupMachine branch
    /// needs. The smoke is found at Machine/cookingSmoke under the clock's parent, so it relies on
    /// that hierarchy.
    /// </summary>
    void ClickChicken()
    {
        Manage.StateMachine["Machine"] = 1;
        FoodManager7.intance.soupSpine.gameObject.SetActive(true);
        Manage.ClockMachine.SetActive(true);
        Manage.ClockMachine.transform.parent.Find("Machine/cookingSmoke").gameObject.SetActive(true);
        Manage.ClockMachine.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoup7;
        if (GameConstan.fastCooking)
        {
            Manage.ClockMachine.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoup7 / 2;
        }
    }

    /// <summary>
    /// Shows a -3 bonus popup under the recycle bin and refreshes the coin progress bar only for
    /// the listed isFinish values. Adds 3 to numCoinBin when the player has any coins; it does not
    /// change Current_Coins itself.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject ok = (GameObject)Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity);
        // The spawn position is replaced once the popup is parented and its local position is
        // zeroed below.
        ok.transform.parent = Manage.RecycleBin.transform;
        ok.transform.localScale = Vector3.one;
        ok.transform.localPosition = Vector3.zero;
        ok.GetComponent<BonusController>().textCoin.text = "-" + 3;
        ok.SetActive(true);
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
    /// Count of taps in the current double-tap window.
    /// </summary>
    private float clicked;
    /// <summary>
    /// Window length in seconds.
    /// </summary>
    private float clickdelay = 0.5f;

    /// <summary>
    /// Only the first tap of a window starts the coroutine; later taps just raise the count. The
    /// coroutine is started by its name as a string, so renaming doubleClickEvent breaks this at
    /// run time, not compile time.
    /// </summary>
    void CheckDoubleClick()
    {
        clicked++;
        if (clicked == 1)
            StartCoroutine("doubleClickEvent");
    }

    /// <summary>
    /// After the 0.5 s window, two or more taps discard the pan's item. Taps at 0 s and 0.3 s leave
    /// clicked at 2, so the item is thrown; a single tap leaves 1 and nothing happens. A tap in the
    /// following 0.05 s gap is counted, then erased without opening a new window.
    /// </summary>
    IEnumerator doubleClickEvent()
    {
        yield return new WaitForSeconds(clickdelay);
        if (clicked > 1)
        {
            if (FoodID == Function.DonutPan)
            {
                ThrowDonut();
            }
            else if (FoodID == Function.BunPan)
            {
                ThrowSubway();
            }
        }
        yield return new WaitForSeconds(0.05f);
        clicked = 0;
    }

    /// <summary>
    /// Scratch result of the latest LoadPrice call. OnEnable and LoadTimeCook copy it out right
    /// after each call, because the next call overwrites it.
    /// </summary>
    protected int Price;
    private bool CheckOffTime;
}
