/*
 * Handles taps on a finished waffle, cookie or beer slot: the item goes to a waiting customer who
 * ordered it, or it is thrown away. OnPointerDown prices the item from CreamData and gathers every
 * "Player"-tagged customer with a matching order slot. It serves the one with the most _timeLeft,
 * launches a flying copy toward that customer's menu, empties or refills this slot, and updates
 * coins and the combo counter. With no matching customer, two taps within half a second trash a
 * waffle or cookie, which can lose the level. An empty beer slot passes its tap to a filled
 * sibling through ClickButton.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragOrderFood9 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Tells which dish-state dictionary this slot frees once emptied: waffle, cookie, or none for
    /// beer.
    /// </summary>
    public enum ListFood : int
    {
        WaffleOrder,
        CookieOrder,
        BeerOrder
    }

    public ListFood _listFoodOrder;
    /// <summary>
    /// 0 means the slot is empty. 1–3 are waffles, 4–6 cookies and 7 beer, matching the price
    /// switch and the prefab choice.
    /// </summary>
    public int idFood;
    public int DishWaffleID, DishCookieID;
    public SkeletonGraphic BeerSpine;
    /// <summary>
    /// Scratch list of matching customers for a single tap. It is rebuilt on each serve and cleared
    /// afterwards.
    /// </summary>
    public List<PlayerController> _list_player;
    private float max = 0;
    private int idCus;
    protected GameManage _manage;
    protected int PriceFood;
    /// <summary>
    /// Seconds since the last no-customer tap reset it. Update adds to it every frame.
    /// </summary>
    private float timeTap;

    /// <summary>
    /// Never assigned, so ClickButton passes null. OnPointerDown does not read its argument.
    /// </summary>
    private PointerEventData eventDataNull;

    // Use this for initialization
    void Start()
    {
        // Replaces any list assigned in the Inspector with a fresh empty one.
        _list_player = new List<PlayerController>();
    }

    /// <summary>
    /// Looks up the GameManage on the object tagged "GameController" the first time it is used,
    /// then reuses the cached one.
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

    void Update()
    {
        timeTap += Time.deltaTime;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty beer glass does not serve anything itself. It forwards the tap to the first
        // filled glass of the current machine level, then stops.
        if (_listFoodOrder == ListFood.BeerOrder && idFood == 0)
        {
            // Level 2 has two glasses (ClockCokeUp1) and level 3 has three (ClockCokeUp2). Other
            // levels do nothing here.
            if (CreamData.BeerMachineUp == 2)
            {
                if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood9>().idFood > 0)
                {
                    Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood9>().ClickButton();
                }
                else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood9>().idFood > 0)
                {
                    Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood9>().ClickButton();
                }
            }
            else if (CreamData.BeerMachineUp == 3)
            {
                if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood9>().idFood > 0)
                {
                    Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood9>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood9>().idFood > 0)
                {
                    Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood9>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood9>().idFood > 0)
                {
                    Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood9>().ClickButton();
                }
            }

            return;
        }
        if (idFood == 0)
        {
            return;
        }

        int numDoubleCoin = 1;

        if (GameConstan.doubleCoin)
            numDoubleCoin = 2;

        SoundManager.instance.Sound_TapFood();
        // Price is the base item plus each topping. For example, case 3 is waffle + cream + sauce
        // + cherry.
        switch (idFood)
        {
            case 1:
                PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle;
                break;
            case 2:
                PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce;
                break;
            case 3:
                PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce + CreamData.PriceCherry;
                break;
            case 4:
                PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie;
                break;
            case 5:
                PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceChocolate;
                break;
            case 6:
                PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceSprinkes;
                break;
            case 7:
                PriceFood = CreamData.PriceBeer;
                break;
        }
        PriceFood *= numDoubleCoin;

        //call player
        idCus = 0;
        for (int i = 0; i < Manage._List_Player.Count; i++)
        {
            // Only the first three order slots are checked. The break adds a customer once, even
            // if they ordered the same item twice.
            for (int j = 0; j < 3; j++)
            {
                // Customers who finished their order are retagged "PlayerDone", so they are
                // skipped here.
                if (Manage._List_Player[i].idFood[j] == idFood && Manage._List_Player[i].tag == "Player")
                {
                    _list_player.Add(Manage._List_Player[i]);
                    break;
                }
            }
        }
        if (_list_player.Count > 0)
        {
            //find time player low
            max = 0;
            for (int i = 0; i < _list_player.Count; i++)
            {
                // This picks the entry with the highest _timeLeft (waited longest). max is reset
                // before each search. If no entry is above 0, idCus stays 0 and the first customer
                // in the list is served.
                if (_list_player[i] != null)
                    if (max < _list_player[i]._timeLeft)
                    {
                        max = _list_player[i]._timeLeft;
                        idCus = i;
                    }
            }

            // Always true, because idCus is an index the search just set.
            if (idCus < _list_player.Count)
            {
                for (int i = 0; i < _list_player[idCus].idFood.Length; i++)
                {
                    // Serves only the first matching slot. The break at 259 stops a second
                    // identical slot from being filled by the same tap.
                    if (_list_player[idCus].idFood[i] == idFood)
                    {
                        _list_player[idCus].idFood[i] = 0;
                        // Stores the remaining patience at serve time in timeCout.
                        _list_player[idCus].timeCout = _list_player[idCus]._timeLeft;
                        _list_player[idCus].OrderSussuce(i, idFood);
                        // Must run before idFood is reset to 0 below, because it reads idFood.
                        OnAddScoreTopping();

                        if (_list_player[idCus].isNoel)
                        {
                            // Stacks with double coin. A price of 10 becomes 20, then 40.
                            PriceFood *= 2;
                        }

                        //create food
                        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        GameObject foods;
                        if (idFood < 4)
                        {
                            //Waffle
                            foods = Instantiate(FoodManager9.instance.List_Food[2], new Vector3(mousePos.x, mousePos.y, 0), Quaternion.identity);
                            foods.GetComponent<WaffleOrder>().idFood = idFood;
                        }
                        else if (idFood < 7)
                        {
                            //Cookie
                            foods = Instantiate(FoodManager9.instance.List_Food[1], new Vector3(mousePos.x, mousePos.y, 0), Quaternion.identity);
                            foods.GetComponent<CookieOrder>().idFood = idFood;
                        }
                        else
                        {
                            //Beer
                            foods = Instantiate(FoodManager9.instance.List_Food[0], new Vector3(mousePos.x, mousePos.y, 0), Quaternion.identity);
                        }
                        // Parented to this slot so it appears in the UI. In the tutorial it is
                        // parented three levels up instead.
                        foods.transform.SetParent(transform);
                        if (TutorialRes9.isTutorial)
                            foods.transform.SetParent(transform.parent.parent.parent);

                        foods.transform.localScale = Vector3.one;
                        foods.GetComponent<MoveOrder9>().idFood = idFood;
                        // Flies to the menu icon whose child index equals the served slot i.
                        foods.GetComponent<MoveOrder9>()._target = _list_player[idCus].MenuOrder.transform.GetChild(i);

                        if (transform.Find("WaffleSpine") != null)
                        {
                            transform.Find("WaffleSpine").gameObject.SetActive(false);
                        }
                        else if (transform.Find("CookieSpine") != null)
                        {
                            transform.Find("CookieSpine").gameObject.SetActive(false);
                        }
                        else if (transform.Find("Glass") != null)
                        {
                            // A beer slot refills right away. The glass replays the BeerUp
                            // animation once, and a cooking clock starts. Both run twice as fast
                            // with fastCooking, which halves TimeBeer.
                            BeerSpine.startingAnimation = string.Empty + CreamData.BeerUp;
                            BeerSpine.startingLoop = false;
                            if (GameConstan.fastCooking)
                            {
                                BeerSpine.timeScale = DragButton9.timeDrink * 2;
                            }
                            else
                            {
                                BeerSpine.timeScale = DragButton9.timeDrink;
                            }
                            BeerSpine.Initialize(true);
                            GameObject clock = transform.Find("Clock").gameObject;
                            clock.SetActive(true);
                            clock.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;
                            if (GameConstan.fastCooking)
                            {
                                clock.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2;
                            }
                        }

                        // Once all three slots are 0, the customer finishes and is retagged. This
                        // keeps them out of later matching.
                        if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
                        {
                            _list_player[idCus].OrderDone();
                            _list_player[idCus].tag = "PlayerDone";
                        }

                        switch (_listFoodOrder)
                        {
                            case ListFood.WaffleOrder:
                                // Frees this plate's entry in the shared dish state, so a new
                                // waffle can be placed on it.
                                Manage.SetState_ListDish_Bugger["Bugger" + DishWaffleID] = 0;
                                // Credits the full price, including the double-coin and Noel
                                // multipliers, then marks the slot empty.
                                CaculatorCoins();
                                idFood = 0;
                                AchievementControl.AchievementServeSudaes();
                                if (TutorialRes9.isTutorial)
                                    TutorialRes9.instance.SetStep(4);
                                break;
                            case ListFood.CookieOrder:
                                Manage.SetState_ListDish_Hotdog["Hotdog" + DishCookieID] = 0;
                                CaculatorCoins();
                                idFood = 0;
                                break;
                            case ListFood.BeerOrder:
                                CaculatorCoins();
                                idFood = 0;
                                AchievementControl.AchievementServeFloats();
                                break;
                        }

                        break;

                    }
                }

                // Splits earnings into base and bonus parts. For example, 40 with double coin adds
                // 20 to numCoinFood and 20 to numDoubleCoin. Without double coin, everything goes
                // to numCoinFood.
                GameSetting.numCoinFood += PriceFood / numDoubleCoin;
                GameSetting.numDoubleCoin += (PriceFood - PriceFood / numDoubleCoin);
                //Combo
                if ((GameManage.coutTimeCombo > GameSetting.timeCoutCombo) && GameManage.coutCombo > 0)
                {
                    GameManage.coutCombo = 1;
                }
                else if ((GameManage.coutTimeCombo <= GameSetting.timeCoutCombo) || GameManage.coutCombo == 0)
                {
                    GameManage.coutCombo++;
                    // Combos appear at 3, 4 and 5 chained serves. Level 4 zeroes the coins of one
                    // existing combo popup, and level 5 zeroes them on all popups.
                    if (GameManage.coutCombo == 3)
                    {
                        CallCombo(_list_player[idCus].gameObject, 3);
                    }
                    else if (GameManage.coutCombo == 4)
                    {
                        ComboController comboController = FindObjectOfType<ComboController>();
                        if (comboController)
                        {
                            comboController.numberCoins = 0;
                        }
                        CallCombo(_list_player[idCus].gameObject, 4);
                    }
                    else if (GameManage.coutCombo == 5)
                    {
                        TopBar.instance.ResetCombo();
                        ComboController[] comboControllers = FindObjectsOfType<ComboController>();
                        if (comboControllers.Length > 0)
                        {
                            for (int i = 0; i < comboControllers.Length; i++)
                            {
                                comboControllers[i].numberCoins = 0;
                            }
                        }
                        CallCombo(_list_player[idCus].gameObject, 5);
                    }
                }
                else
                {
                    GameManage.coutCombo = 0;
                }
                // Restarts the combo timer after every serve, whichever branch ran.
                GameManage.coutTimeCombo = 0;
                _list_player.Clear();

            }
        }
        else if (timeTap >= 0.5f)
        {
            timeTap = 0;
            return;
        }
        else if (transform.Find("WaffleSpine") != null)
        {
            FoodManager9.instance.OpenTrash();
            idFood = 0;
            Manage.SetState_ListDish_Bugger["Bugger" + DishWaffleID] = 0;
            transform.Find("WaffleSpine").gameObject.SetActive(false);
            // In endless mode, trashing ends the run at once, and the return skips the bin sound.
            if (GameSetting.isEndlessLv == true)
            { //code endless
                GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
                return;
            }
            else
            {
                // Until the "TutorialTrash" key exists, the trash tutorial is shown instead. After
                // that, levels where LevelNoTrash holds are lost.
                if (PlayerPrefs.HasKey("TutorialTrash"))
                {
                    if (GameSetting.LevelNoTrash())
                    {
                        TopBar.instance.CallGameLost();
                    }
                }
                else
                {
                    TopBar.instance.CallTutorialTrash();
                }
            }
            SoundManager.instance.SoundRecycleBin();
        }
        else if (transform.Find("CookieSpine") != null)
        {
            FoodManager9.instance.OpenTrash();
            idFood = 0;
            Manage.SetState_ListDish_Hotdog["Hotdog" + DishCookieID] = 0;
            transform.Find("CookieSpine").gameObject.SetActive(false);
            if (GameSetting.isEndlessLv == true)
            { //code endless
                GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
                return;
            }
            else
            {
                if (PlayerPrefs.HasKey("TutorialTrash"))
                {
                    if (GameSetting.LevelNoTrash())
                    {
                        TopBar.instance.CallGameLost();
                    }
                }
                else
                {
                    TopBar.instance.CallTutorialTrash();
                }
            }
            SoundManager.instance.SoundRecycleBin();
        }
    }

    /// <summary>
    /// Adds the final PriceFood to the running coin total and refreshes the coin progress bar.
    /// </summary>
    void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

    /// <summary>
    /// Lets another slot run this slot's tap logic, as the beer forwarding above does.
    /// </summary>
    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }

    /// <summary>
    /// Waits, then shows the combo popup only if the chain is still at the same count it was
    /// started for.
    /// </summary>
    IEnumerator comboStar(GameObject g, float time, int number)
    {
        yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            GameObject comboStar = (GameObject)Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            comboStar.transform.parent = g.transform.parent;
            comboStar.transform.localScale = Vector3.one;
            comboStar.transform.localPosition = g.transform.localPosition;
            comboStar.GetComponent<ComboController>().numberCombo = number;
            comboStar.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns the combo popup at the customer's local position under the customer's parent. This
    /// happens only on levels where LevelCoin holds.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (!GameSetting.LevelCoin())
        {
            return;
        }

        GameObject comboStar = (GameObject)Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        comboStar.transform.parent = g.transform.parent;
        comboStar.transform.localScale = Vector3.one;
        comboStar.transform.localPosition = g.transform.localPosition;
        comboStar.GetComponent<ComboController>().numberCombo = number;
        comboStar.SetActive(true);
    }

    /// <summary>
    /// Sets this object's Fried entry to 1, shows its image, sets idFood to 13 and puts the
    /// "Machine" state back to 0.
    /// </summary>
    void updateMachine()
    {
        int index = gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + index] = 1;
        gameObject.GetComponent<Image>().enabled = true;
        idFood = 13;
        Manage.StateMachine["Machine"] = 0;
    }

    /// <summary>
    /// Shows a "-3" bonus popup at the recycle bin. It adds 3 to numCoinBin only while the player
    /// has coins. For the listed isFinish values, it also refreshes the coin bar.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject bonus = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        bonus.transform.parent = Manage.RecycleBin.transform;
        bonus.transform.localScale = Vector3.one;
        bonus.transform.localPosition = Vector3.zero;
        bonus.GetComponent<BonusController>().textCoin.text = "-" + 3;
        bonus.SetActive(true);

        if (GameSetting.isFinish == 1 || GameSetting.isFinish == 2 || GameSetting.isFinish == 5 || GameSetting.isFinish == 6 || GameSetting.isFinish == 7 || GameSetting.isFinish == 8 || GameSetting.isFinish == 9 || GameSetting.isFinish == 11)
        {
            TopBar.instance.updateProgressCoin();
        }
        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }
    }

    void OnAddScoreTopping()
    {
        // These are exactly the ids whose price includes a topping beyond the cream: sauce,
        // cherry, chocolate or sprinkles.
        if (idFood == 2 || idFood == 3 || idFood == 5 || idFood == 6)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
