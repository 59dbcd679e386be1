/*
 * Handles taps on a finished item at a counter station: it prices the item, hands it to a waiting
 * customer who ordered it, and updates coins, combo count, achievements and the station state kept
 * in GameManage. A tap collects every customer still tagged "Player" who has this idFood in one of
 * three order slots. It serves the one with the most time left, sends a flying item prefab to that
 * slot and empties the station. When no customer wants the item, a second tap within half a second
 * throws a burrito or taco away, which can lose the level. An empty soda station passes the tap on
 * to a filled glass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

public class DragOderFood1 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Decides which GameManage dish dictionary is freed after serving and which achievement is
    /// counted.
    /// </summary>
    public ListFood _listFoodOrder;
    /// <summary>
    /// Item held by this station; 0 means empty and makes a tap do nothing except the soda
    /// forwarding. 1–9 are burrito and taco variants, 12 is soda and 13 is guacamole, as the price
    /// table and prefab choice show.
    /// </summary>
    public int idFood;
    /// <summary>
    /// Key suffix into SetState_ListDish_Hotdog ("Hotdog" + id), set back to 0 when a taco is
    /// served or trashed.
    /// </summary>
    public int PanSucsageID;
    /// <summary>
    /// Key suffix into SetState_ListDish_Bugger ("Bugger" + id), set back to 0 when a burrito is
    /// served or trashed.
    /// </summary>
    public int PanMeatID;
    /// <summary>
    /// Restarted together with sodaSpine only when a station with a "Glass" child serves.
    /// </summary>
    public SkeletonGraphic machineSpine;
    public SkeletonGraphic sodaSpine;
    /// <summary>
    /// Scratch list of matching customers, refilled on each tap and cleared after a serve.
    /// </summary>
    public List<PlayerController> _list_player;
    private float max = 0.0f;
    private int idCus = 0;
    protected GameManage _manage;
    protected int PriceFood;
    /// <summary>
    /// Seconds since the last reset, grown in Update and set to 0 by a tap that finds no customer;
    /// a second tap under 0.5 s later counts as a throw-away.
    /// </summary>
    private float timeTap;
    private PointerEventData eventDataNull;
    public enum ListFood
    {
        BurritoOrder,
        TacoOrder,
        Coke,
        Guacamol
    }

    // Use this for initialization
    void Start()
    {
        _list_player = new List<PlayerController>();
    }

    /// <summary>
    /// Finds GameManage by the "GameController" tag on first use and caches it, so the lookup runs
    /// once per station.
    /// </summary>
    protected GameManage Manage {
        get {
            if (_manage == null)
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            return _manage;
        }
    }

    void Update()
    {
        timeTap += Time.deltaTime;
    }

    /// <summary>
    /// Lets a UI button reuse the pointer path; eventDataNull is never assigned, which is harmless
    /// because OnPointerDown never reads its argument.
    /// </summary>
    public void ClickButton() {
        OnPointerDown(eventDataNull);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty soda station forwards the tap to the first glass that has a drink. Level 2
        // checks two glasses and level 3 checks three, in order, so only one is served per tap.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            if (MexicanData.SodaMachineUp == 2)
            {
                if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood1>().idFood > 0)
                {
                    Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood1>().ClickButton();
                } else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood1>().idFood > 0)
                {
                    Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood1>().ClickButton();
                }
            } else if (MexicanData.SodaMachineUp == 3)
            {
                if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood1>().idFood > 0)
                {
                    Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood1>().ClickButton();
                } else if  (Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood1>().idFood > 0)
                {
                    Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood1>().ClickButton();
                } else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood1>().idFood > 0)
                {
                    Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood1>().ClickButton();
                }
            }
           
            return;
        }
        if (idFood == 0)
            return;
        // Multiplier kept so the base and bonus parts of PriceFood can be split again when the
        // totals are updated.
        int Double = 1;
        if (GameConstan.doubleCoin)
        {
            Double = 2;
        }
        SoundManager.instance.Sound_TapFood();
        // The price is the sum of base, meat and each added ingredient. Ids 2 and 4–9 include an
        // extra ingredient, which is also what OnAddScoreTopping counts.
        switch (idFood)
        {
            case 1:
                PriceFood = MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito;
                break;
            case 2:
                PriceFood = MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito + MexicanData.PriceRice;
                break;
            case 3:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco;
                break;
            case 4:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceSalad;
                break;
            case 5:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato;
                break;
            case 6:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceSalad;
                break;
            case 7:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceTomato;
                break;
            case 8:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad;
                break;
            case 9:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad + MexicanData.PriceCheese;
                break;
            case 12:
                PriceFood = MexicanData.PriceSoda;
                SoundManager.instance.SoundDrinkClick();
                break;
            case 13:
                PriceFood = MexicanData.PriceGuacamol;
                break;
        }
        // With a base price of 10, double coin makes PriceFood 20; a Noel customer doubles it
        // again to 40 further down.
        PriceFood *= Double;
        idCus = 0;
        max = 0;
        // The inner loop breaks after the first matching slot, so a customer who ordered this item
        // twice is still added only once. Customers tagged "PlayerDone" are skipped.
        for (int i = 0; i < Manage._List_Player.Count; i++)
        {
            for (int j = 0; j < 3; j++)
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
            for (int index = 0; index < _list_player.Count; index++)
            {
                if (_list_player[index] != null)
                {
                    // Picks the matching customer with the largest _timeLeft. max is reset on
                    // every tap; if no _timeLeft is above 0, idCus stays 0 and the first match is
                    // served.
                    if (max < _list_player[index]._timeLeft)
                    {
                        max = _list_player[index]._timeLeft;
                        idCus = index;
                    }
                }
            }
            // idCus starts at 0 and only takes values below Count, so this holds whenever the list
            // is non-empty.
            if (idCus < _list_player.Count)
            {
                // Serves just one slot, the first one holding this idFood. The break at the end of
                // the match leaves the loop.
                for (int index = 0; index < 3; index++)
                {
                    if (_list_player[idCus].idFood[index] == idFood)
                    {
                        PlayerController player = _list_player[idCus];
                        player.idFood[index] = 0;
                        // Sets timeCout to the customer's current _timeLeft as part of the serve.
                        player.timeCout = player._timeLeft;
                        player.OrderSussuce(index, idFood);

                        OnAddScoreTopping();

                        if (player.isNoel)
                        {
                            PriceFood = PriceFood * 2;
                        }

                        // The flying item is spawned at the pointer's world position. Ids 1–2 use
                        // prefab 0, 3–9 use prefab 3, 12 uses prefab 1, and everything else (13)
                        // uses prefab 2.
                        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        GameObject item;
                        if (idFood < 3)
                        {
                            item = Instantiate(FoodManage1.instance.List_Food[0], new Vector3(point.x, point.y, 0), Quaternion.identity);
                        }
                        else if (idFood > 2 && idFood < 10)
                        {
                            item = Instantiate(FoodManage1.instance.List_Food[3], new Vector3(point.x, point.y, 0), Quaternion.identity); ;
                        }
                        else if (idFood == 12)
                        {
                            item = Instantiate(FoodManage1.instance.List_Food[1], new Vector3(point.x, point.y, 0), Quaternion.identity);
                        }
                        else
                        {
                            item = Instantiate(FoodManage1.instance.List_Food[2], new Vector3(point.x, point.y, 0), Quaternion.identity);
                        }

                        // Parenting goes in order: this station, then a higher ancestor during the
                        // tutorial. Scale is reset to one after the parent changes. Guacamole is
                        // moved to the station's parent at the station's own local position.
                        item.transform.SetParent(transform);
                        if (TutorialRes2.isTutorial)
                        {
                            item.transform.SetParent(transform.parent.parent.parent);
                        }
                        item.transform.localScale = Vector3.one;
                        if (idFood == 13)
                        {
                            item.transform.SetParent(transform.parent);
                            item.transform.localPosition = transform.localPosition;
                        }
                        item.GetComponent<MoveOrder2>().idFood = idFood;
                        // The order slot index is used as the child index in the customer's
                        // MenuOrder, so the item flies to the icon of the slot that was just
                        // cleared.
                        item.GetComponent<MoveOrder2>()._target = _list_player[idCus].MenuOrder.transform.GetChild(index);

                        if (TutorialRes2.isTutorial && TutorialRes2.CurrentStep == 3)
                        {
                            Manage.Bugger[0].gameObject.SetActive(false);
                            Manage.ListDish_Bugger[0].GetComponent<DragOderFood1>().idFood = 0;
                        }

                        // Exactly one branch clears the station visual: burrito spine, taco spine,
                        // a soda glass refill, or the guacamole slot.
                        if (transform.Find("BurritoSpine") != null)
                        {
                            transform.Find("BurritoSpine").gameObject.SetActive(false);
                        }
                        else if (transform.Find("TacoSpine") != null)
                        {
                            transform.Find("TacoSpine").gameObject.SetActive(false);

                            if (TutorialRes2.isTutorial)
                            {
                                Manage.ListDish_Hotdog[0].GetComponent<DragOderFood1>().idFood = 0;
                            }
                        }
                        else if (transform.Find("Glass") != null)
                        {
                            sodaSpine.startingAnimation = DragButton1.nameGlass;
                            machineSpine.startingAnimation = DragButton1.nameMachine;

                            // Fast cooking doubles both timeScales, so the glass and machine
                            // animations play in half the time.
                            if (GameConstan.fastCooking)
                            {
                                sodaSpine.timeScale = DragButton1.timeGlass * 2;
                                machineSpine.timeScale = DragButton1.timeMachine * 2;
                            }
                            else
                            {
                                sodaSpine.timeScale = DragButton1.timeGlass;
                                machineSpine.timeScale = DragButton1.timeMachine;
                            }

                            sodaSpine.Initialize(true);
                            machineSpine.Initialize(true);

                            GameObject clock = transform.Find("Clock").gameObject;
                            clock.SetActive(true);
                        } 
                        else if (idFood == 13)
                        {
                            // Frees this Fried slot in List_Fried and hides the station. The item
                            // is moved to the grandparent here.
                            int index2 = gameObject.GetComponent<Fried>().index;
                            Manage.List_Fried["Fried" + index2] = 0;
                            gameObject.SetActive(false);
                            idFood = 0;
                            item.transform.SetParent(transform.parent.parent);
                        }

                        // Once all three slots are 0 the customer finishes. The "PlayerDone" tag
                        // removes them from the match search on later taps.
                        if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
                        {
                            _list_player[idCus].OrderDone();
                            _list_player[idCus].tag = "PlayerDone";
                        }

                        CaculatorCoins();

                        // Burrito and taco serves mark their pan entry as free and count an
                        // achievement. A burrito serve during the tutorial also hides the tutorial
                        // dish and finishes the tutorial.
                        switch (_listFoodOrder)
                        {
                            case ListFood.BurritoOrder:
                                Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
                                idFood = 0;
                                AchievementControl.AchievementServeQuesadillas();

                                if (TutorialRes2.isTutorial)
                                {
                                    FoodManage1.instance.ListDishBurrito[0].gameObject.SetActive(false);
                                    TutorialRes2.instance.FinishTutorial("TutorialRes2Day1");
                                }

                                break;
                            case ListFood.TacoOrder:
                                Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
                                idFood = 0;
                                AchievementControl.AchievementServeTaco();
                                break;
                            case ListFood.Coke:
                                idFood = 0;
                                break;
                            case ListFood.Guacamol:
                                idFood = 0;
                                break;
                        }
                        break;
                    }
                }
                // Splits the total into base and bonus. With 20 and Double 2, numCoinFood gets 10
                // and numDoubleCoin gets 10. When Double is 1, the bonus part is 0.
                GameSetting.numCoinFood += PriceFood / Double;
                GameSetting.numDoubleCoin += PriceFood - PriceFood / Double;

                // Counts serves that follow each other within timeCoutCombo seconds. A late serve
                // restarts the count at 1. Serves three, four and five in a row each spawn a combo
                // popup at the served customer.
                if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0) {
                    GameManage.coutCombo = 1;
                }
                else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
                {
                    GameManage.coutCombo ++;
                    if (GameManage.coutCombo == 3)
                    {
                        CallCombo(_list_player[idCus].gameObject, 3);
                    }
                    else if (GameManage.coutCombo == 4)
                    {
                        // Only the first ComboController found has its coins reset at the fourth
                        // combo; the fifth resets all of them.
                        ComboController check = FindObjectOfType<ComboController>();
                        if (check)
                            check.numberCoins = 0;

                        CallCombo(_list_player[idCus].gameObject, 4);
                    }
                    else if (GameManage.coutCombo == 5)
                    {
                        TopBar.instance.ResetCombo();
                        ComboController[] check = FindObjectsOfType<ComboController>();
                        if (check.Length > 0)
                        {
                            for (int i = 0; i < check.Length; i++)
                            {
                                check[i].numberCoins = 0;
                            }
                        }
                        CallCombo(_list_player[idCus].gameObject, 5);
                    }
                }
                else
                {
                    GameManage.coutCombo = 0;
                }
                // Every serve restarts the combo timer, so the window is measured from the
                // previous serve.
                GameManage.coutTimeCombo = 0;
               
                _list_player.Clear();
            }
        }
        else
        {
            // A first tap after more than 0.5 s only resets timeTap. A tap within 0.5 s of that
            // throws the item away.
            if (timeTap < 0.5f)
            {
                if (transform.Find("BurritoSpine") != null)
                {
                    // Throwing away is blocked during the tutorial, and the station keeps its
                    // item.
                    if (TutorialRes2.isTutorial)
                        return;
                    idFood = 0;
                    Manage.SetState_ListDish_Bugger["Bugger"+PanMeatID] = 0;
                    transform.Find("BurritoSpine").gameObject.SetActive(false);
                    #region animation recyclebin
                    FoodManage1.instance.Trash.freeze = false;
                    FoodManage1.instance.Trash.startingAnimation = "animation";
                    FoodManage1.instance.Trash.Initialize(true);
                    #endregion
                    // Endless levels end at once with the NoTrash error and return before the bin
                    // sound. Other levels lose only if the trash tutorial was already shown and
                    // LevelNoTrash() is true. Otherwise the trash tutorial is shown.
                    if (GameSetting.isEndlessLv)
                    {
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
                else if (transform.Find("TacoSpine") != null)
                {
                    // Same throw-away flow as the burrito branch, but frees the taco pan entry.
                    if (TutorialRes2.isTutorial)
                        return;
                    idFood = 0;
                    Manage.SetState_ListDish_Hotdog["Hotdog"+PanSucsageID] = 0;
                    transform.Find("TacoSpine").gameObject.SetActive(false);
                    #region animation recyclebin
                    FoodManage1.instance.Trash.freeze = false;
                    FoodManage1.instance.Trash.startingAnimation = "animation";
                    FoodManage1.instance.Trash.Initialize(true);
                    #endregion
                    if (GameSetting.isEndlessLv)
                    {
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
            else
            {
                timeTap = 0f;
            }
        }
    }

    /// <summary>
    /// Adds the full PriceFood, including double-coin and Noel bonuses, to the running coin total
    /// and refreshes the progress bar.
    /// </summary>
    private void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

    /// <summary>
    /// After the delay, spawns the combo popup only if the combo count still equals number. A combo
    /// that has since grown or been reset shows nothing.
    /// </summary>
    IEnumerator comboStar(GameObject g, float time, int number) {
        yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            GameObject combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            combo.transform.parent = g.transform.parent;
            combo.transform.localScale = Vector3.one;
            combo.transform.localPosition = g.transform.localPosition;
            combo.GetComponent<ComboController>().numberCombo = number;
            combo.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing on levels where LevelCoin() is false. Otherwise it places the popup in the
    /// customer's parent at the customer's local position and gives it the combo number.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (!GameSetting.LevelCoin())
            return;
        GameObject combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        combo.transform.parent = g.transform.parent;
        combo.transform.localScale = Vector3.one;
        combo.transform.localPosition = g.transform.localPosition;
        combo.GetComponent<ComboController>().numberCombo = number;
        combo.SetActive(true);
    }

    /// <summary>
    /// Puts a guacamole in this station: marks its Fried slot as taken (1), shows its image and
    /// sets idFood to 13 so the next tap serves it. StateMachine["Machine"] is set back to 0.
    /// </summary>
    private void updateMachine()
    {
        int index = gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + index] = 1;
        gameObject.GetComponent<Image>().enabled = true;
        idFood = 13;
        Manage.StateMachine["Machine"] = 0;
    }

    /// <summary>
    /// Shows a "-3" popup at the recycle bin. For the listed isFinish values it also refreshes the
    /// coin progress bar. It adds 3 to numCoinBin only while coins are above 0.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject g = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        g.transform.parent = Manage.RecycleBin.transform;
        g.transform.localScale = Vector3.one;
        g.transform.localPosition = Vector3.zero;
        g.GetComponent<BonusController>().textCoin.text = "-" + 3;
        g.SetActive(true);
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
        GameSetting.numCoinBin += 3;
    }

    /// <summary>
    /// Ids 2 and 4–9, the items with an extra ingredient, count toward the topping achievement and
    /// daily goal. Plain burrito and taco, soda and guacamole do not.
    /// </summary>
    void OnAddScoreTopping()
    {
        if (idFood != 1 && idFood != 3 && idFood != 12 && idFood != 13)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }

}
