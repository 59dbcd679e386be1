/*
 * Handles a tap on a food station and serves its item to a waiting customer. OnPointerDown prices
 * the item from GameSetting and looks through GameManage's customer list for one tagged "Player"
 * whose order holds the same id. Among those customers it picks the one with the most time left.
 * It spawns a flying dish toward that customer's order slot, empties the station, pays out coins
 * and updates the combo counter shared through GameManage's static fields. When no customer
 * matches, a second tap within half a second throws a pizza in the trash, which can end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.

public class DragOrderFood6 : MonoBehaviour, IPointerDownHandler // required interface when using the OnPointerDown method.
{
    /// <summary>
    /// The kind of station. A Coke station with no drink forwards taps to other soda slots, and
    /// after a serve this value picks which cleanup and coin branch runs.
    /// </summary>
    public ListFood _listFoodOrder;
    /// <summary>
    /// The item on this station, with 0 meaning empty. Ids 1–12 are priced from pizza ingredient
    /// sums and spawn the PizzaOrder dish, 13 is the soda and 14 is the chicken.
    /// </summary>
    public int idFood;
    /// <summary>
    /// Index into Manage.Sausage and Manage.Clock_Square, and the suffix of the "Hotdog"/"Sausage"
    /// state keys that are cleared after a serve or a trash.
    /// </summary>
    public int PanSucsageID;
    public int PanMeatID;
    /// <summary>
    /// Holds the customers that match the current tap. It is refilled on each tap and cleared only
    /// after a successful serve.
    /// </summary>
    public List<PlayerController> _list_player;
    /// <summary>
    /// The highest _timeLeft seen while choosing a customer. It is reset to 0 on each tap.
    /// </summary>
    private float max;
    private int idCus;
    protected GameManage _manage;
    /// <summary>
    /// Seconds since the last reset, added to in Update. A tap with no matching customer compares
    /// it with 0.5 to detect a double tap.
    /// </summary>
    private float timeTap;
    protected int PriceFood;
    /// <summary>
    /// Never assigned, so ClickButton passes null. OnPointerDown does not read its argument.
    /// </summary>
    PointerEventData eventDataNull;

    private void Start()
    {
        // Replaces any list set in the Inspector with an empty one.
        _list_player = new List<PlayerController>();
    }

    /// <summary>
    /// Looks up the GameManage on the object tagged "GameController" the first time it is used and
    /// caches it in _manage.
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

    public enum ListFood
    {
        BurgerOrder,
        HotdogOrder,
        Coke,
        Fried,
        PizzaTable
    }
    private void Update()
    {
        timeTap += Time.deltaTime;
    }
    /// <summary>
    /// Runs the same serve logic as a pointer press. The Coke forwarding below uses it to trigger a
    /// filled soda slot.
    /// </summary>
    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }
    //Detect if a click occurs
    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty soda station passes the tap to a filled one. At soda level 2 it checks
        // ClockCokeUp1[0..1], at level 3 ClockCokeUp2[0..2], and clicks the first whose idFood >
        // 0. The method then returns whether or not one was found.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            if (GameSetting.MSodaPizzaUp == 2)
            {
                if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood6>().idFood > 0)
                { Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood6>().ClickButton(); }
                else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood6>().idFood > 0)
                { Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood6>().ClickButton(); }
            }
            else if (GameSetting.MSodaPizzaUp == 3)
            {
                if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood6>().idFood > 0)
                { Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood6>().ClickButton(); }
                else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood6>().idFood > 0)
                { Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood6>().ClickButton(); }
                else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood6>().idFood > 0)
                { Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood6>().ClickButton(); }
            }
            return;
        }
        if (idFood == 0) { return; }
        int k = 1;
        if (GameConstan.doubleCoin) { k = 2; }
        SoundManager.instance.Sound_TapFood();
        // Ids 1–12 add up ingredient prices, so id 3 is bun + mozzarella + sauce. An id outside
        // 1–14 leaves PriceFood as it was after the previous tap.
        switch (idFood)
        {
            case 1:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza;
                break;
            case 2:
                PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella;
                break;
            case 3:
                PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PriceSauce;
                break;
            case 4:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers;
                break;
            case 5:
                PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePeppers + GameSetting.PriceSauce;
                break;
            case 6:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms;
                break;
            case 7:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
                break;
            case 8:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
                break;
            case 9:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni;
                break;
            case 10:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PricePeppers;
                break;
            case 11:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms;
                break;
            case 12:
                PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms + GameSetting.PricePeppers;
                break;
            case 13:
                PriceFood = GameSetting.PriceSodaPizza;
                SoundManager.instance.SoundDrinkClick();
                break;
            case 14:
                PriceFood = GameSetting.PriceChicken;
                break;
        }
        PriceFood = PriceFood * k;
        idCus = 0;
        max = 0;

        // Only the first three order slots of each customer are checked, and the break adds a
        // customer at most once even if two slots match.
        for (int i = 0; i < Manage._List_Player.Count; i++)
        {
            for (int j = 0; j < 3; j++)//init three food czn order
            {
                if (Manage._List_Player[i].idFood[j] == idFood && Manage._List_Player[i].tag == "Player")
                {
                    _list_player.Add(Manage._List_Player[i]);
                    break;
                }
            }

        }
        if (_list_player.Count > 0)
        {
            for (int i = 0; i < _list_player.Count; i++)
            {
                if (_list_player[i] != null)
                {
                    // max is reset on every tap, so each serve picks the customer with the highest
                    // _timeLeft; if none exceeds 0, idCus stays 0, the first matching customer.
                    if (max < _list_player[i]._timeLeft)
                    {
                        max = _list_player[i]._timeLeft;
                        idCus = i;
                    }
                }
            }

            // idCus is an index that the loop above set or left at 0, so this holds whenever the
            // list is non-empty.
            if (idCus < _list_player.Count)
            {
                // Serves only the first order slot that matches. The break at the end of this
                // block stops after one item.
                for (int j = 0; j < _list_player[idCus].idFood.Length; j++)
                {
                    if (_list_player[idCus].idFood[j] == idFood)
                    {
                        PlayerController p = _list_player[idCus];
                        p.idFood[j] = 0;
                        // OnAddScoreTopping runs before idFood is reset below, so it still sees
                        // the id that was served.
                        p.timeCout = p._timeLeft;
                        p.OrderSussuce(j, idFood);
                        OnAddScoreTopping();
                        // The Noel bonus is applied after the double-coin factor. For example, a
                        // base price of 10 with k=2 gives 20, and a Noel customer raises it to 40.
                        if (p.isNoel)
                        {
                            PriceFood = PriceFood * 2;
                        }
                        // The dish appears at the pointer's world position and then moves to the
                        // order slot set in _target.
                        Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        GameObject Dish = null;
                        if (idFood < 13)
                        {
                            Dish = Instantiate(FoodManager6.instance.List_Food[2], new Vector3(vector.x, vector.y, 0), Quaternion.identity) as GameObject;
                            Dish.GetComponent<PizzaOrder>().numPizza = idFood;
                        }
                        else if (idFood == 13)
                        {
                            Dish = Instantiate(FoodManager6.instance.List_Food[0], new Vector3(vector.x, vector.y, 0), Quaternion.identity) as GameObject;
                        }
                        else
                        {
                            Dish = Instantiate(FoodManager6.instance.List_Food[1], new Vector3(vector.x, vector.y, 0), Quaternion.identity) as GameObject;
                        }
                        // The dish is parented to the station, or to the great-grandparent during
                        // the tutorial. Its scale is reset afterward because reparenting can
                        // change it.
                        Dish.transform.SetParent(transform);
                        if (TutorialRes6.isTutorial)
                        {
                            Dish.transform.SetParent(transform.parent.parent.parent);
                        }
                        Dish.transform.localScale = Vector3.one;
                        // The soda dish is moved up to the station's parent and placed at the
                        // station's local position.
                        if (idFood == 13)
                        {
                            Dish.transform.SetParent(transform.parent);
                            Dish.transform.localPosition = transform.localPosition;
                        }
                        Dish.GetComponent<MoveOrder6>()._target = _list_player[idCus].MenuOrder.transform.GetChild(j);
                        // Resets the source. A station with a Glass child shows the empty soda
                        // sprite and starts its refill clock, chicken frees its fryer slot, and a
                        // Pizza child is reset and hidden.
                        if (transform.Find("Glass") != null)
                        {
                            transform.Find("Glass").GetComponent<UnityEngine.UI.Image>().sprite = FoodManager6.instance._soda0;
                            GameObject clock = transform.Find("Clock").gameObject;
                            clock.SetActive(true);
                        }
                        else if (idFood == 14)
                        {
                            // The Fried component's index selects the "Fried"+index entry, and 0
                            // marks that fryer slot as free.
                            int index = gameObject.GetComponent<Fried>().index;
                            Manage.List_Fried["Fried" + index] = 0;
                            gameObject.SetActive(false);
                            idFood = 0;
                            // The station has just been deactivated, so the dish is moved to the
                            // grandparent so that it stays active and visible.
                            Dish.transform.SetParent(transform.parent.parent);
                        }
                        else if (transform.Find("Pizza") != null)
                        {
                            transform.Find("Pizza").GetComponent<PizzaOrder>().ResetDishPizza();
                            transform.Find("Pizza").gameObject.SetActive(false);
                        }

                        // Once all three order slots are 0 the customer finishes and is retagged,
                        // so later taps no longer match it.
                        if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
                        {
                            _list_player[idCus].OrderDone();
                            _list_player[idCus].tag = "PlayerDone";
                        }
                        // Only the HotdogOrder, Coke and Fried kinds add to Current_Coins here,
                        // using the price after the Noel doubling.
                        switch (_listFoodOrder)
                        {
                            case ListFood.HotdogOrder:
                                idFood = 0;
                                // A station without DragButton6 only frees its dish slot. With
                                // DragButton6 it also clears the sausage oven: it removes the
                                // smoke effect, resets the oven, hides its clock and frees the pan
                                // state.
                                if (transform.GetComponent<DragButton6>() == null)
                                {
                                    Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
                                }
                                else
                                {
                                    Destroy(Manage.Sausage[PanSucsageID].transform.Find("cookingSmoke(Clone)").gameObject);
                                    Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().ResetOvenPizza();
                                    Manage.Clock_Square[PanSucsageID].SetActive(false);
                                    Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
                                    Manage.Sausage[PanSucsageID].gameObject.SetActive(false);
                                }

                                CaculatorCoins();

                                if (TutorialRes6.isTutorial)
                                {
                                    TutorialRes6.instance.SetStep(7);
                                }
                                AchievementControl.AchievementServePizza();
                                break;
                            case ListFood.Coke:
                                CaculatorCoins();
                                idFood = 0;
                                break;
                            case ListFood.Fried:
                                CaculatorCoins();
                                idFood = 0;
                                break;

                        }
                        break;
                    }
                }
                // Splits the payout into base and bonus. With PriceFood 20 and k=2, numCoinFood
                // gains 10 and numDoubleCoin gains 10. With k=1 the bonus is 0.
                GameSetting.numCoinFood += PriceFood / k;
                GameSetting.numDoubleCoin += PriceFood - PriceFood / k;
                //Combo
                if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
                {
                    // A serve after the combo window has run out starts a new chain at 1.
                    GameManage.coutCombo = 1;
                }
                else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
                {
                    // A serve inside the window extends the chain. Reaching 3, 4 or 5 spawns a
                    // combo popup at the customer, 4 zeroes the coins of one ComboController and 5
                    // zeroes all of them and resets the top bar combo.
                    GameManage.coutCombo++;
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

                        ComboController[] comboController = FindObjectsOfType<ComboController>();
                        if (comboController.Length > 0)
                        {
                            for (int i = 0; i < comboController.Length; i++)
                            {
                                comboController[i].numberCoins = 0;
                            }
                        }

                        CallCombo(_list_player[idCus].gameObject, 5);
                    }
                }
                else
                {
                    GameManage.coutCombo = 0;
                }
                // Restarts the combo timer so the next serve is measured from this one.
                GameManage.coutTimeCombo = 0;
                // Clearing here keeps customers from this tap out of the next tap's search.
                _list_player.Clear();

            }
        }
        else
        {
            // With no matching customer, the first tap only restarts the timer. A second tap
            // within 0.5 seconds trashes the pizza.
            if (timeTap >= 0.5f)
            {
                timeTap = 0;
            }
            else
            {
                // Trashing applies only to stations with a Pizza child. It frees the dish slot,
                // resets the pizza and plays the bin animation and sound.
                if (transform.Find("Pizza") != null)
                {
                    idFood = 0;
                    Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
                    transform.Find("Pizza").GetComponent<PizzaOrder>().ResetDishPizza();
                    transform.Find("Pizza").gameObject.SetActive(false);
                    FoodManager6.instance.SetAnimationBin();
                    SoundManager.instance.SoundRecycleBin();
                    // In endless mode any trashed pizza loses the game, with the NoTrash error
                    // type.
                    if (GameSetting.isEndlessLv)
                    {
                        GameSetting.typeError = GameSetting.TypeError.NoTrash;
                        TopBar.instance.CallGameLostEndless();
                        return;
                    }

                    // The first trash shows the trash tutorial, which sets "TutorialTrash". After
                    // that, levels where GameSetting.LevelNoTrash() is true are lost.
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
            }
        }
    }

    /// <summary>
    /// Adds the current PriceFood to the level's coins and refreshes the coin progress bar.
    /// </summary>
    private void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

    /// <summary>
    /// Spawns a combo popup at g's local position under g's parent, only on levels where
    /// GameSetting.LevelCoin() holds.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (GameSetting.LevelCoin())
        {
            var comboIns = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            comboIns.transform.parent = g.transform.parent;
            comboIns.transform.localScale = Vector3.one;
            comboIns.transform.localPosition = g.transform.localPosition;
            comboIns.GetComponent<ComboController>().numberCombo = number;
            comboIns.SetActive(true);
        }
    }
    void CallRewardGemEndless()
    {
    }
    /// <summary>
    /// Delayed form of CallCombo. After waiting, it spawns the popup only if the combo count still
    /// equals number, so a chain that moved on or was reset shows nothing.
    /// </summary>
    IEnumerator comboStar(GameObject g, float time, int number)
    {
        yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            var comboIns = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            comboIns.transform.parent = g.transform.parent;
            comboIns.transform.localScale = Vector3.one;
            comboIns.transform.localPosition = g.transform.localPosition;
            comboIns.GetComponent<ComboController>().numberCombo = number;
            comboIns.SetActive(true);
        }
    }

    /// <summary>
    /// Marks this fryer slot as occupied (1), shows its image, sets idFood to 9 and sets the
    /// "Machine" state to 0.
    /// </summary>
    void updateMachine()
    {
        int index = gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + index] = 1;
        gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
        idFood = 9;
        Manage.StateMachine["Machine"] = 0;
    }
    /// <summary>
    /// Shows a "-3" bonus popup on the recycle bin and refreshes the coin bar for the listed
    /// isFinish values.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject bonusIns = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        bonusIns.transform.parent = Manage.RecycleBin.transform;
        bonusIns.transform.localScale = Vector3.one;
        bonusIns.transform.localPosition = Vector3.zero;
        bonusIns.GetComponent<BonusController>().textCoin.text = "-" + 3;
        bonusIns.SetActive(true);
        switch (GameSetting.isFinish)
        {
            case 0:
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
            default:
                break;
        }
        // The 3 coins are added to numCoinBin only while Current_Coins is positive.
        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }
    }
    /// <summary>
    /// Counts the topping achievement and daily goal only for ids other than the soda (13) and
    /// chicken (14).
    /// </summary>
    void OnAddScoreTopping()
    {
        if (idFood != 13 && idFood != 14)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
