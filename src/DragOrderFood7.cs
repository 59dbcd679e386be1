/*
 * Handles a tap on a prepared dish slot at a serving station. When the slot holds a food id, it
 * finds a waiting customer who ordered that id, prices the item, sends the food toward that
 * customer's order slot, empties the dish, and credits coins and combo counts. Taps arrive through
 * OnPointerDown or ClickButton. The GameManage found by the Manage property supplies the customer
 * list and the dish state dictionaries, while static GameSetting and GameManage fields carry coins
 * and combo counters across all slots. If no customer wants the item, a second quick tap throws a
 * sandwich or donut in the bin, which can end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DragOrderFood7 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Station type of this slot. After a serve it picks the closing branch: every branch credits
    /// coins and clears idFood, and sandwiches add tutorial and achievement steps.
    /// </summary>
    public ListFood _listFoodOrder;
    /// <summary>
    /// What the slot currently holds. 0 means empty, so a tap does nothing apart from soda
    /// forwarding. Ids 1–7 are sandwich variants, 8 is donut, 9 is soda and 10 is soup, as the
    /// price switch and prefab choice treat them.
    /// </summary>
    public int idFood;    
    /// <summary>
    /// Suffix of this pan's "Bugger" key in SetState_ListDish_Bugger; the entry is set to 0 when
    /// its sandwich is served or trashed.
    /// </summary>
    public int PanBunID;
    /// <summary>
    /// Suffix of this pan's "Hotdog" key in SetState_ListDish_Hotdog; the entry is set to 0 when
    /// its donut is served or trashed.
    /// </summary>
    public int PanDonutID;
    public enum ListFood { Coke, Soup, DonutOrder, SubwayOrder }
    /// <summary>
    /// Scratch list of the customers matched on one tap; it is filled in OnPointerDown and cleared
    /// after a serve.
    /// </summary>
    public List<PlayerController> _list_player;
    /// <summary>
    /// Largest _timeLeft seen among matches, paired with idCus as its index into _list_player; both
    /// are reset at the start of each serve.
    /// </summary>
    float max = 0;
    int idCus;
    protected GameManage _manage;
    /// <summary>
    /// Seconds since the last unmatched tap reset it. A second unmatched tap within 0.5 s counts as
    /// a trash gesture.
    /// </summary>
    float timeTap = 0;
    /// <summary>
    /// Price of the served item, scaled by double coin and by Noel customers before it is credited.
    /// </summary>
    protected int PriceFood;
    void Start()
    {
        _list_player = new List<PlayerController>();
    }
    /// <summary>
    /// Looks up GameManage on the object tagged GameController on first use and caches it, so later
    /// calls skip the search.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController")
                    .GetComponent<GameManage>();
            }

            return _manage;
        }
    }
    private void Update()
    {
        timeTap += Time.deltaTime;
    }
    /// <summary>
    /// Never assigned, so ClickButton passes null; OnPointerDown never reads its argument.
    /// </summary>
    PointerEventData eventDataNull;
    /// <summary>
    /// Lets other code, such as the soda forwarding below, run the same path as a pointer press.
    /// </summary>
    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty soda slot hands the tap to the first filled soda slot: one of two in
        // ClockCokeUp1 when MachineSoda7Up is 2, or one of three in ClockCokeUp2 when it is 3. It
        // then returns without serving anything itself.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            if (GameSetting.MachineSoda7Up == 2)
            {
                if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood7>().idFood > 0)
                {
                    Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood7>().ClickButton();
                }
                else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood7>().idFood > 0)
                {
                    Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood7>().ClickButton();
                }
            }
            else if(GameSetting.MachineSoda7Up == 3)
            {
                if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood7>().idFood > 0)
                {
                    Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood7>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood7>().idFood > 0)
                {
                    Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood7>().ClickButton();
                }
                else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood7>().idFood > 0)
                {
                    Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood7>().ClickButton();
                }
            }
            return;
        }
        else if (idFood == 0)
        {
            return;
        }


        // Double-coin multiplier, reused after the serve to split the credited amount.
        int Coins = 1;
        if (GameConstan.doubleCoin)
        {
            Coins = 2;
        }
        SoundManager.instance.Sound_TapFood();
        // Ids 1–7 sum bun and meat plus their toppings; for example, id 4 is
        // bun+meat+cheese+salad. Ids 8, 9 and 10 take the donut, soda and soup prices, and soda
        // also plays the drink sound.
        switch (idFood)
        {
            case 1:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7;
                break;
            case 2:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceSalad7;
                break;
            case 3:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7;
                break;
            case 4:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7;
                break;
            case 5:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceTomato7;
                break;
            case 6:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceTomato7 + GameSetting.PriceSalad7;
                break;
            case 7:
                PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7 + GameSetting.PriceTomato7;
                break;
            case 8:
                PriceFood = GameSetting.PriceDonut7;
                break;
            case 9:
                PriceFood = GameSetting.PriceSoda7;
                SoundManager.instance.SoundDrinkClick();
                break;
            case 10:
                PriceFood = GameSetting.PriceSoup7;
                break;
        }
        // For example, a base price of 10 with double coin on becomes 20 here.
        PriceFood *= Coins;
        idCus = 0;
        max = 0;
        // Collects every customer still tagged "Player" that has this id in any of its first three
        // order slots. The inner break adds each customer only once, even when two of its slots
        // match.
        for (int i = 0; i < Manage._List_Player.Count; i++)
        {
            for (int j=0;j<3;j++)
            {
                if (Manage._List_Player[i].idFood[j]==idFood && Manage._List_Player[i].tag=="Player")
                {
                    _list_player.Add(Manage._List_Player[i]);
                    break;
                }
            }
            
        }
        // With no match, the tap falls through to the trash branches below.
        if (_list_player.Count>0)
        {
            for (int i=0; i < _list_player.Count; i++)
            {
                if(_list_player[i]!=null)
                {
                    // max is reset on every tap, so this picks the largest time left among this
                    // tap's matches; if none is above 0, idCus stays 0, the first match.
                    if(max < _list_player[i]._timeLeft)
                    {
                        max = _list_player[i]._timeLeft;
                        idCus = i;
                    }
                }
            }
            if(idCus < _list_player.Count)
            {
                // Serves only the first order slot holding this id; the break at the end of the
                // block stops after one item.
                for (int i = 0; i < _list_player[idCus].idFood.Length; i++)
                {
                    if (_list_player[idCus].idFood[i] == idFood)
                    {
                        PlayerController player = _list_player[idCus];
                        // Zeroing the slot keeps this customer from matching again for the same
                        // item. timeCout takes the current _timeLeft before OrderSussuce receives
                        // the slot index.
                        player.idFood[i] = 0;
                        player.timeCout = player._timeLeft;
                        player.OrderSussuce(i, idFood);
                        OnAddScoreTopping();
                        if (player.isNoel == true)
                        {
                            // A Noel customer doubles on top of double coin, so 10 becomes 20 and
                            // then 40.
                            PriceFood = PriceFood * 2;
                        }
                        // The food spawns at the pointer's world position. Ids below 8 share the
                        // sandwich prefab List_Food[3], with numSubway telling which variant; id 8
                        // uses entry 0, id 9 uses entry 1, and any other id uses entry 2.
                        Vector3 _posFood = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        GameObject _food;
                        if (idFood < 8)
                        {
                            _food = Instantiate(FoodManager7.intance.List_Food[3], new Vector3(_posFood.x, _posFood.y, 0), Quaternion.identity) as GameObject;
                            _food.GetComponent<SubwayOrder>().numSubway = idFood;
                        }
                        else if (idFood == 8)
                        {
                            _food = Instantiate(FoodManager7.intance.List_Food[0], new Vector3(_posFood.x, _posFood.y, 0), Quaternion.identity) as GameObject;
                        }
                        else if (idFood == 9)
                        {
                            _food = Instantiate(FoodManager7.intance.List_Food[1], new Vector3(_posFood.x, _posFood.y, 0), Quaternion.identity) as GameObject;
                        }
                        else
                        {
                            _food = Instantiate(FoodManager7.intance.List_Food[2], new Vector3(_posFood.x, _posFood.y, 0), Quaternion.identity) as GameObject;

                        }
                        
                        _food.transform.SetParent(this.transform);
                        // During the tutorial the food is moved three levels up the hierarchy
                        // rather than staying under this slot.
                        if (TutorialRes7.isTutorial)
                        {
                            _food.transform.SetParent(this.transform.parent.parent.parent);
                        }
                        _food.transform.localScale = Vector3.one;
                        // Soda food becomes a sibling of this slot and takes its local position,
                        // so it starts from the glass.
                        if (idFood == 9)
                        {
                            _food.transform.SetParent(this.transform.parent);
                            _food.transform.localPosition = this.transform.localPosition;
                        }
                        MoveOrder7 _moveOrder = _food.GetComponent<MoveOrder7>();
                        // The target is MenuOrder child i, the same index as the zeroed order
                        // slot, so the food flies to the item it fills.
                        _moveOrder._target = _list_player[idCus].MenuOrder.transform.GetChild(i);

                        // Empties whichever dish this slot shows. A sandwich resets its image and
                        // frees its pan; a donut frees its pan; a glass goes back to the soda0
                        // sprite and shows its Clock child; soup frees its fryer entry.
                        if (this.transform.Find("Subway") != null)
                        {
                            GameObject _subway = this.transform.Find("Subway").gameObject;
                            _subway.GetComponent<ImageSW>().ResetImageSubway();
                            Manage.SetState_ListDish_Bugger["Bugger" + PanBunID] = 0;
                            _subway.SetActive(false);
                        }
                        else if (this.transform.Find("Donut") != null)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + PanDonutID] = 0;
                            this.transform.Find("Donut").gameObject.SetActive(false);
                        }
                        else if (this.transform.Find("Glass") != null)
                        {
                            this.transform.Find("Glass").GetComponent<Image>().sprite = FoodManager7.intance.soda0;
                            GameObject soda = this.transform.Find("Clock").gameObject;
                            soda.SetActive(true);
                        }
                        else if(idFood==10)
                        {
                            // The soup slot deactivates itself, so the food, a child of this
                            // transform, is moved to the grandparent to stay active while it
                            // flies.
                            int idFried = this.gameObject.GetComponent<Fried>().index;
                            Manage.List_Fried["Fried" + idFried] = 0;
                            this.gameObject.SetActive(false);
                            idFood = 0;
                            _food.transform.SetParent(this.transform.parent.parent);
                        }
                        // Once all three order slots are 0 the customer is finished. The
                        // "PlayerDone" tag keeps it out of the matching loop on later taps.
                        if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
                        {

                            
                            _list_player[idCus].OrderDone();
                            _list_player[idCus].tag = "PlayerDone";
                        }
                        // Each branch credits PriceFood, with every multiplier applied, to
                        // Current_Coins and empties the slot.
                        switch (_listFoodOrder)
                        {
                            case ListFood.SubwayOrder:
                                CaculatorCoins();

                                idFood = 0;
                                // During the tutorial this also clears the first dish in
                                // ListDish_Bugger and finishes the first tutorial day.
                                if (TutorialRes7.isTutorial)
                                {
                                    Manage.ListDish_Bugger[0].GetComponent<DragOrderFood7>().idFood = 0;
                                    GameObject _subway = Manage.ListDish_Bugger[0].transform.GetChild(1).gameObject;
                                    _subway.GetComponent<ImageSW>().ResetImageSubway();
                                    Manage.SetState_ListDish_Bugger["Bugger" + PanBunID] = 0;
                                    _subway.SetActive(false); 
                                    TutorialRes7.instance.FinishTutorialDay1();
                                }
                                AchievementControl.AchievementServeSandwich();
                                break;
                            case ListFood.DonutOrder:
                                CaculatorCoins();

                                idFood = 0;
                                break;
                            case ListFood.Coke:
                                CaculatorCoins();

                                idFood = 0;
                                break;
                            case ListFood.Soup:
                                CaculatorCoins();
                                idFood = 0;
                                break;
                        }
                        break;
                    }
                }
                // For example, PriceFood 40 with Coins 2 adds 20 to numCoinFood and 20 to
                // numDoubleCoin. Without double coin, the whole price goes to numCoinFood and
                // nothing goes to numDoubleCoin.
                GameSetting.numCoinFood += PriceFood/Coins;
                GameSetting.numDoubleCoin += PriceFood - PriceFood / Coins;
                // A serve after the window (coutTimeCombo above timeCoutCombo) restarts the chain
                // at 1. A serve inside it, or the first of a chain, adds 1, and the third, fourth
                // and fifth serves spawn a combo popup over the customer.
                if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
                {
                    GameManage.coutCombo = 1;
                }
                else if(GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
                {
                    GameManage.coutCombo++;
                    if (GameManage.coutCombo == 3)
                    {
                        
                        CallCombo(_list_player[idCus].gameObject, 3);
                    }
                    else if(GameManage.coutCombo == 4)
                    {
                        // Before popup 4, the numberCoins of one existing ComboController is
                        // zeroed. Before popup 5, the top bar combo is reset and every
                        // ComboController is zeroed.
                        ComboController combo4 = GameObject.FindObjectOfType<ComboController>();
                        if (combo4)
                        {
                            combo4.numberCoins = 0;
                        }
                        CallCombo(_list_player[idCus].gameObject, 4);
                    }
                    else if(GameManage.coutCombo == 5)
                    {
                        TopBar.instance.ResetCombo();
                        ComboController[] combo5 = (ComboController[])GameObject.FindObjectsOfType(typeof(ComboController));
                        if(combo5.Length > 0)
                        {
                            for (int i = 0; i < combo5.Length; i++)
                            {
                                combo5[i].numberCoins = 0;
                            }
                        }
                        CallCombo(_list_player[idCus].gameObject, 5);
                    }
                }
                else
                {
                    GameManage.coutCombo = 0;
                }
                // Zeroing coutTimeCombo makes the next serve's window check start from this serve.
                GameManage.coutTimeCombo = 0;           
                // Emptied so the next tap starts matching from an empty list.
                _list_player.Clear();
            }
        }
        else if(timeTap >= 0.5f)
        {
            timeTap = 0;
        }
        else if (this.transform.Find("Subway") != null)
        {
            idFood = 0;
            Manage.SetState_ListDish_Bugger["Bugger" + PanBunID] = 0;
            GameObject _subway = this.transform.Find("Subway").gameObject;
            _subway.GetComponent<ImageSW>().ResetImageSubway();
            _subway.SetActive(false);
            Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
            SoundManager.instance.SoundRecycleBin();
            
            if (GameSetting.isEndlessLv)
            {
                GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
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
        }
        else if (this.transform.Find("Donut") != null)
        {
            idFood = 0;
            Manage.SetState_ListDish_Hotdog["Hotdog" + PanDonutID] = 0;
            this.transform.Find("Donut").gameObject.SetActive(false);
            Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
            SoundManager.instance.SoundRecycleBin();

            if (GameSetting.isEndlessLv)
            {
                GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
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
        }

    }
    /// <summary>
    /// Adds PriceFood, which already includes the double-coin and Noel multipliers, to
    /// Current_Coins and refreshes the coin progress bar.
    /// </summary>
    void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }
    /// <summary>
    /// Spawns a combo popup only when GameSetting.LevelCoin() is true. The popup is placed as a
    /// sibling of customer g at its local position and labelled with number.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (GameSetting.LevelCoin())
        {            
            GameObject _combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            _combo.transform.parent = g.transform.parent;
            _combo.transform.localScale = Vector3.one;
            _combo.transform.localPosition = g.transform.localPosition;
            _combo.GetComponent<ComboController>().numberCombo = number;
            _combo.SetActive(true);
        }
    }
    void CallRewardGemEndless()
    {
        
    }


    /// <summary>
    /// After waiting time seconds, spawns the same popup as CallCombo, without the LevelCoin check.
    /// It does so only if coutCombo still equals number, so a chain that was reset or extended
    /// during the wait shows nothing.
    /// </summary>
    IEnumerator comboStar(GameObject g,float time, int number)
    {
        yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            GameObject _combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            _combo.transform.parent = g.transform.parent;
            _combo.transform.localScale = Vector3.one;
            _combo.transform.localPosition = g.transform.localPosition;
            _combo.GetComponent<ComboController>().numberCombo = number;
            _combo.SetActive(true);
        }
    }
    /// <summary>
    /// Marks this slot's fryer entry as filled (1), shows its Image, loads id 9 (soda) and sets the
    /// "Machine" state to 0.
    /// </summary>
    void updateMachine()
    {
        int id = this.gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + id] = 1;
        this.gameObject.GetComponent<Image>().enabled = true;
        idFood = 9;
        Manage.StateMachine["Machine"] = 0;
    }

    /// <summary>
    /// Spawns a Bonus popup under the recycle bin reading "-3" and refreshes the coin bar only for
    /// the listed isFinish values. It adds 3 to numCoinBin when Current_Coins is above 0 and leaves
    /// Current_Coins unchanged.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject _coin = (GameObject)Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity);
        _coin.transform.parent = Manage.RecycleBin.transform;
        _coin.transform.localScale = Vector3.one;
        _coin.transform.localPosition = Vector3.zero;
        _coin.GetComponent<BonusController>().textCoin.text = "-" + 3;
        _coin.SetActive(true);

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
        if(GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }       
    }

    /// <summary>
    /// Counts a topping achievement and daily-goal step for every id except 1, 8, 9 and 10. In the
    /// price table these are ids 2–7, the sandwiches with toppings.
    /// </summary>
    void OnAddScoreTopping()
    {
        switch (idFood)
        {
            case 1:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            default:
                AchievementControl.AchievementAndDailyGoalTopping();
                break;
        }
    }

}
