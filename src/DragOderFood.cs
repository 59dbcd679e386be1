/*
 * A tappable serving station (a burger plate or a soda glass) that hands its finished item to a
 * waiting customer who ordered it, pays coins, and advances the combo counter, tutorial steps and
 * achievements. OnPointerDown is the single entry point, and ClickButton lets other stations call
 * it. An empty soda station forwards the tap to a filled sibling. A filled station prices the
 * item, collects the customers whose three order slots contain it, serves the one with the most
 * time left, sends a dish toward that customer and empties itself. When nobody wants the item, a
 * second tap on a burger plate within half a second trashes it. Coins and combo state live in
 * static GameSetting and GameManage fields shared by every station.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

public class DragOderFood : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Station kind. Only Coke stations take the forwarding branch when empty, and the value also
    /// decides which reset and tutorial steps follow a serve.
    /// </summary>
    public ListFood _listFoodOrder;
    /// <summary>
    /// Item currently on the station, with 0 meaning empty. It is compared against each customer's
    /// idFood slots, and ids up to 5 also pick the dish prefab as List_Food[idFood - 1].
    /// </summary>
    public int idFood;

    public int PanSucsageID;
    /// <summary>
    /// Suffix of the "Bugger" key in Manage.SetState_ListDish_Bugger, which is set back to 0
    /// whenever this plate is served or trashed.
    /// </summary>
    public int PanMeatID;
    /// <summary>
    /// Scratch list of candidate customers, filled by each tap and cleared after a serve. An
    /// entry's index becomes idCus.
    /// </summary>
    public List<PlayerController> _list_player;
    /// <summary>
    /// The glass and machine spines are restarted after a soda is served, with animation names
    /// built from the upgrade levels.
    /// </summary>
    public SkeletonGraphic glassSpine;
    public SkeletonGraphic machineSpine;
    /// <summary>
    /// Best remaining time seen and the index of its customer in _list_player. Both are reset at
    /// the start of every serving attempt.
    /// </summary>
    float max;
    int idCus;

    /// <summary>
    /// Cached on first use by the Manage property, which looks up the object tagged
    /// "GameController" and reads its GameManage component.
    /// </summary>
    protected GameManage _manage;
    private void Start()
    {
        // OnPointerDown adds to this list, so it must exist before the first tap.
        _list_player = new List<PlayerController>();
    }
    protected GameManage Manage
    {
        get
        {
            if (this._manage == null)
            {
                this._manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return this._manage;
        }
    }
    public enum ListFood
    {
        BurgerOrder,
        Coke,
    }

   /// <summary>
   /// Seconds since the last reset, grown every frame by Update. The no-customer branch uses it to
   /// detect a quick second tap.
   /// </summary>
   float timeTap;
    private void Update()
    {
        timeTap += Time.deltaTime;
    }
    /// <summary>
    /// Runs the same logic as a real tap. It passes eventDataNull, which is never assigned here,
    /// and OnPointerDown never reads its argument.
    /// </summary>
    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }

    protected int PriceFood;
    PointerEventData eventDataNull;
    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty soda station passes the tap to the first filled soda station. With CokeUp 2 it
        // checks two entries of ClockCokeUp1, and with CokeUp 3 it checks three entries of
        // ClockCokeUp2. Any other CokeUp does nothing. The forwarded call lands on a station with
        // idFood above 0, so it takes the serving branch instead of forwarding again.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            if (GameSetting.CokeUp == 2)
            {
                if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood>().idFood > 0)
                {
                    Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood>().ClickButton();
                }
                else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood>().idFood > 0)
                {
                    Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood>().ClickButton();
                }
            }
            else if (GameSetting.CokeUp == 3)
            {
                if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood>().idFood > 0)
                {
                    Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood>().idFood > 0)
                {
                    Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood>().idFood > 0)
                {
                    Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood>().ClickButton();
                }
            }
        }
        else
        {
            if (idFood == 0)
            {
                return;
            }
            // Multiplier applied to the base price. The split at the end of the serve divides by
            // it again.
            int doubleCoins = 1;
            if (GameConstan.doubleCoin)
            {
                doubleCoins = 2;
            }
            SoundManager.instance.Sound_TapFood();
            // The price is the sum of the ingredient prices. For example, a cheeseburger (id 2)
            // with meat 3, bun 2 and cheese 1 costs 6, or 12 with doubleCoin. Ids not listed here
            // are worth 0.
            switch (idFood)
            {
                case (int)FoodManage.ListFoodSuccuss.Burger:  //1
                    PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger;
                    break;
                case (int)FoodManage.ListFoodSuccuss.Chesebuger:  //2
                    PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceChesse;
                    break;
                case (int)FoodManage.ListFoodSuccuss.Lettucebuger:  //3
                    PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce;
                    break;
                case (int)FoodManage.ListFoodSuccuss.Baconbuger:  //4
                    PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceBacon + GameSetting.PriceChesse;
                    break;
                case (int)FoodManage.ListFoodSuccuss.Tomatobuger:    //5
                    PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce + GameSetting.PriceTomato;
                    break;
                case (int)FoodManage.ListFoodSuccuss.Coke:  //8
                    PriceFood = GameSetting.PriceSoda;
                    SoundManager.instance.SoundDrinkClick();
                    break;
                default:
                    PriceFood = 0;
                    break;
            }
            PriceFood = PriceFood * doubleCoins;

            idCus = 0;
            max = 0;
            // Only customers still tagged "Player" are collected, so finished customers (tagged
            // "PlayerDone") are skipped. The break adds a customer once even when two of its slots
            // hold this item.
            for (int j = 0; j < Manage._List_Player.Count; j++)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (Manage._List_Player[j].idFood[i] == idFood)
                    {
                        if (Manage._List_Player[j].tag == "Player")
                        {
                            _list_player.Add(Manage._List_Player[j]);
                            break;
                        }
                    }
                }
            }
            if (_list_player.Count > 0)
            {
                // Picks the customer with the highest _timeLeft. Because max starts at 0, if no
                // entry has _timeLeft above 0, idCus stays 0 and the first collected customer is
                // served.
                for (int i = 0; i < _list_player.Count; i++)
                {
                    if (_list_player[i] != null)
                    {
                        if (max < _list_player[i]._timeLeft)
                        {
                            max = _list_player[i]._timeLeft;
                            idCus = i;
                        }
                    }
                }
                if (idCus < _list_player.Count)
                {
                    // Only the first matching slot is served. The break at the end of this block
                    // stops the loop, so a customer who ordered two of the same item needs two
                    // taps.
                    for (int i = 0; i < 3; i++)
                    {
                        if (_list_player[idCus].idFood[i] == idFood)
                        {
                            int cusOrder = i;
                            // Clearing the slot before OrderSussuce runs is what the all-empty
                            // check further down relies on. timeCout takes a copy of the
                            // customer's remaining time at the moment of serving.
                            _list_player[idCus].idFood[i] = 0;
                            _list_player[idCus].timeCout = _list_player[idCus]._timeLeft;
                            _list_player[idCus].OrderSussuce(i, idFood);
                            // Runs while idFood still holds the served item. The station resets
                            // idFood to 0 later, in the switch on _listFoodOrder.
                            OnAddScoreTopping();
                            // Doubles the price after doubleCoins has been applied. For example, 6
                            // becomes 12 with doubleCoin and 24 for a Noel customer.
                            if (_list_player[idCus].isNoel)
                            {
                                PriceFood *= 2;
                            }


                            // The dish appears at the pointer's world position with z set to 0.
                            // Ids up to 5 use their own prefab, and anything higher, such as Coke
                            // (8), uses List_Food[5].
                            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            GameObject dishResult;
                            if (idFood <= 5)
                            {
                                dishResult = (GameObject)Instantiate(FoodManage.instance.List_Food[idFood - 1],
                                    new Vector3(pos.x, pos.y, 0), Quaternion.identity);
                            }
                            else
                            {
                                dishResult = (GameObject)Instantiate(FoodManage.instance.List_Food[5],
                                    new Vector3(pos.x, pos.y, 0), Quaternion.identity);
                            }
                            // Parent order matters. The dish goes under this station, moves to the
                            // great-grandparent during tutorials, and a soup moves to the
                            // station's parent at the station's local position.
                            dishResult.transform.SetParent(this.transform);
                            if (TutorialController.isTutorial)
                                dishResult.transform.SetParent(this.transform.parent.parent.parent);
                            dishResult.transform.localScale = Vector3.one;
                            if (idFood == (int)FoodManage.ListFoodSuccuss.Soup)
                            {
                                dishResult.transform.SetParent(this.transform.parent);
                                dishResult.transform.localPosition = this.transform.localPosition;
                            }

                            // MoveOrder1 flies the dish to the child of the customer's MenuOrder
                            // at the same index as the slot just served.
                            dishResult.GetComponent<MoveOrder1>()._target = _list_player[idCus].MenuOrder.transform.GetChild(cusOrder);

                            // A burger plate only hides its burger. A soda station replays the
                            // glass and machine spines, runs the glass at double speed when
                            // fastCooking is on, and shows its Clock.
                            if (this.transform.Find("BurgerSpine") != null)
                            {
                                this.transform.Find("BurgerSpine").gameObject.SetActive(false);
                            }
                            else if (this.transform.Find("GlassSpine") != null)
                            {
                                glassSpine.startingAnimation = "coca" + GameSetting.SodaUp;
                                machineSpine.startingAnimation = "" + GameSetting.CokeUp;
                                if (GameConstan.fastCooking == true)
                                {
                                    glassSpine.timeScale = DragButton.TimeSpineGlass * 2;
                                }
                                else
                                {
                                    glassSpine.timeScale = DragButton.TimeSpineGlass;
                                }
                                glassSpine.Initialize(true);
                                machineSpine.Initialize(true);
                                GameObject clock = this.transform.Find("Clock").gameObject;
                                clock.SetActive(true);
                            }
                            // Once all three slots are 0, the order is finished and the retag
                            // keeps this customer out of later collection loops.
                            if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 &&
                                _list_player[idCus].idFood[2] == 0)
                            {
                                _list_player[idCus].OrderDone();
                                _list_player[idCus].tag = "PlayerDone";
                               
                            }
                            // Adds PriceFood, including any Noel doubling, to Current_Coins.
                            CaculatorCoins();
                            switch (_listFoodOrder)
                            {
                                case ListFood.BurgerOrder:
                                    // Drives the level-3 combo tutorial. A burger served at step
                                    // 12 moves it to 13, a burger at step 13 moves it to 20, and a
                                    // coke at step 20 moves it to 21.
                                    if(TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 12)
                                    {
                                        TutorialController.instance.SetStep(13);
                                    }else
                                     if (TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 13)
                                    {
                                        TutorialController.instance.SetStep(20);
                                    }
                                    // Frees this burger's slot so the kitchen can fill the plate
                                    // again.
                                    Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
                                    idFood = 0;
                                    if (TutorialController.isTutorial && GameSetting.Num_Levels == 1)
                                    {
                                        Manage.ListDish_Bugger[0].GetComponent<DragOderFood>().idFood = 0;
                                    }
                                    AchievementControl.AchievementServeBurgers();
                                    break;
                                case ListFood.Coke:
                                    idFood = 0;
                                    if (TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1&& GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 20)
                                    {
                                        CallCombo(_list_player[idCus].gameObject, 3);
                                        TutorialController.instance.SetStep(21);
                                    }
                                    break;
                            }
                            // Outside level 3, serving during tutorial step 4 hides the first
                            // spine burger and ends the day-one tutorial.
                            if(TutorialController.isTutorial && GameSetting.Num_Levels != 3)
                            {
                                if(TutorialController.CurrentStep == 4)
                                {
                                    FoodManage.instance.SpineBurger[0].gameObject.SetActive(false);
                                    TutorialController.instance.FinishTutorialDay1();
                                }
                            }
                            break;
                        }
                    }
                    // Splits the paid amount into base and bonus. With 24 paid and doubleCoins 2,
                    // numCoinFood gains 12 and numDoubleCoin gains 12. With doubleCoins 1 the
                    // bonus is 0.
                    GameSetting.numCoinFood += PriceFood / doubleCoins;
                    GameSetting.numDoubleCoin += PriceFood - (PriceFood / doubleCoins);
                    // If the time since the last serve is over timeCoutCombo while a chain is
                    // running, the chain restarts at 1. Otherwise the chain grows by one. At 3, 4
                    // and 5 a popup appears, and higher values spawn nothing.
                    if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
                    {
                        GameManage.coutCombo = 1;
                    }
                    else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
                    {
                        GameManage.coutCombo = GameManage.coutCombo + 1;
                        if (GameManage.coutCombo == 3)
                        {
                            CallCombo(_list_player[idCus].gameObject, 3);
                        }
                        else if(GameManage.coutCombo == 4)
                        {
                            // At combo 4 only the first ComboController found has its coins
                            // zeroed. At 5 every one is zeroed and the top bar combo is reset.
                            ComboController combo  = FindObjectOfType<ComboController>();
                            if(combo)
                            {
                                combo.numberCoins = 0;
                            }
                            CallCombo(_list_player[idCus].gameObject, 4);
                        }
                        else if (GameManage.coutCombo == 5)
                        {
                            TopBar.instance.ResetCombo();
                            ComboController[] allCombos = FindObjectsOfType<ComboController>();
                            if (allCombos.Length>0)
                            {
                                for(int i =0; i< allCombos.Length; i++)
                                {
                                    allCombos[i].numberCoins = 0;
                                }
                            }
                            CallCombo(_list_player[idCus].gameObject, 5);
                        }
                    }
                    else
                    {
                        GameManage.coutCombo = 0;
                    }
                    // Restarts the combo window so the next serve is timed from now.
                    GameManage.coutTimeCombo = 0;
                    _list_player.Clear();
                }
            }
            else
            {
                // With no customer for the item, a tap after 0.5 s only restarts the timer. A
                // second tap within 0.5 s trashes the burger, and only on a station with a
                // BurgerSpine child.
                if(timeTap >= 0.5f)
                {
                    timeTap = 0;
                }
                else if (this.transform.Find("BurgerSpine") != null)
                {
                    // Tutorial step 4 blocks trashing so the burger stays available to serve.
                    if (TutorialController.isTutorial && TutorialController.CurrentStep == 4)
                        return;
                    idFood = 0;
                    Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
                    this.transform.Find("BurgerSpine").gameObject.SetActive(false);
                    FoodManage.instance.Trash.freeze = false;
                    FoodManage.instance.Trash.startingAnimation = "Bin";
                    FoodManage.instance.Trash.Initialize(true);
                    SoundManager.instance.SoundRecycleBin();
                    // In endless mode any trash ends the run with NoTrash. Otherwise the first
                    // trash shows the trash tutorial until the TutorialTrash key exists, and after
                    // that the level is lost only when LevelNoTrash is true.
                    if (GameSetting.isEndlessLv == true)
                    {
                        GameSetting.typeError = GameSetting.TypeError.NoTrash;
                        TopBar.instance.CallGameLostEndless();
                    }
                    else
                    {
                        if (PlayerPrefs.HasKey("TutorialTrash") == true)
                        {
                            if (GameSetting.LevelNoTrash() == true)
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

    }

    /// <summary>
    /// Adds the current PriceFood, so it must be called after all price changes for this serve.
    /// </summary>
    void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
        
    }

    /// <summary>
    /// Spawns a combo popup showing the given number beside the customer object g.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        // Suppressed during step 20 of the level-3 combo tutorial.
        if (TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 20)
        {
            return;
        }
       
        // Popups appear only in levels where LevelCoin returns true.
        if (GameSetting.LevelCoin() == false)
        {
            return;
        }

        // The popup is placed under the customer's parent at the customer's local position.
        GameObject Combo = (GameObject)Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        Combo.transform.parent = g.transform.parent;
        Combo.transform.localScale = Vector3.one;
        Combo.transform.localPosition = g.transform.localPosition;
        Combo.GetComponent<ComboController>().numberCombo = number;
        Combo.SetActive(true);
    }

    private void CallRewardGemEndless()
    {
    }

    /// <summary>
    /// Waits the given number of seconds, then spawns the popup only if coutCombo still equals
    /// number, so a chain that changed in the meantime shows nothing.
    /// </summary>
    IEnumerator comboStar(GameObject g , float time, int number)
    {
        yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            GameObject Combo = (GameObject)Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            Combo.transform.parent = g.transform.parent;
            Combo.transform.localScale = Vector3.one;
            Combo.transform.localPosition = g.transform.localPosition;
            Combo.GetComponent<ComboController>().numberCombo = number;
            Combo.SetActive(true);
        }
    }
    /// <summary>
    /// Marks the "Fried" entry for this object's Fried index as 1, shows its Image, loads item 9
    /// and sets the machine state to 0. The object must carry a Fried component.
    /// </summary>
    void updateMachine()
    {
        int index = this.gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + index] = 1;
        this.gameObject.GetComponent<Image>().enabled = true;
        idFood = 9;
        Manage.StateMachine["Machine"] = 0;
    }

    /// <summary>
    /// Shows a "-3" bonus popup at the recycle bin. The coin bar is refreshed only for the listed
    /// isFinish values, and numCoinBin grows by 3 only while Current_Coins is above 0.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject bonus = (GameObject)Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity);
        bonus.transform.parent = Manage.RecycleBin.transform;
        bonus.transform.localScale = Vector3.one;
        bonus.transform.localPosition = Vector3.zero;
        bonus.GetComponent<BonusController>().textCoin.text = "-" + 3;
        bonus.SetActive(true);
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
        }

        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }
    }

    /// <summary>
    /// Only cheese, lettuce, bacon and tomato burgers (ids 2 to 5) count toward the topping
    /// achievement. Plain burgers and drinks do not count.
    /// </summary>
    void OnAddScoreTopping()
    {
        if(idFood == (int)FoodManage.ListFoodSuccuss.Chesebuger ||
            idFood == (int)FoodManage.ListFoodSuccuss.Lettucebuger ||
            idFood == (int)FoodManage.ListFoodSuccuss.Baconbuger ||
            idFood == (int)FoodManage.ListFoodSuccuss.Tomatobuger)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
