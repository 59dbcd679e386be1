/*
 * Handles a tap on a prepared dish by pricing it, finding a waiting customer whose order holds the
 * same id, and sending a flying copy of the food to that customer's order slot while the station
 * is cleared. The price is built from GameSetting ingredient prices. It is doubled by the
 * double-coin flag and doubled again for a customer flagged isNoel, then added to the coin total
 * and split into base and bonus statistics. Each serve also moves the static combo counter in
 * GameManage and can spawn combo effects. A tap with no matching customer discards sushi or soup
 * only if it comes within half a second of an earlier unmatched tap that reset the timer, and on
 * no-trash levels that discard can end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;

public class DragOderFood4 : MonoBehaviour,IPointerDownHandler
{
    public enum ListFood
    {
        Sushi,
        Soup,
        Tea
    }
    /// <summary>
    /// Picks the branch used after a serve and on discard; the Tea value has no discard branch, so
    /// an unmatched tea tap only resets the tap timer.
    /// </summary>
    public ListFood _listFoodOrder;
    /// <summary>
    /// Id of the dish now on this station; 0 means empty, and OnPointerDown returns at once for it.
    /// Ids 1–32 are sushi, 33 and 34 are soup, and 35 is tea.
    /// </summary>
    public int idFood;
  
    public int PanSucsageID;
    /// <summary>
    /// Used as the suffix of the "Bugger" key in Manage.SetState_ListDish_Bugger, whose entry is
    /// set to 0 whenever sushi leaves this station.
    /// </summary>
    public int PanMeatID;
    public GameObject dish;
    public GameObject sushi;
    public GameObject wasabi;
    public GameObject ginger;
    public GameObject skeletonTea;
    /// <summary>
    /// Indexed by upgrade level in GetSPriteAtlas, so it needs at least four entries.
    /// </summary>
    public SpriteAtlas[] spriteAtlasSushi;

    private void Start()
    {
        // Only stations with a dish reference get upgrade-level sprites, but wasabi and ginger are
        // then used too, so they must be assigned together with dish.
        if (dish)
        {
            dish.GetComponent<Image>().sprite = GetSPriteAtlas("dish-sushi", GameSetting.Dish_Bugger_Num);
            wasabi.GetComponent<Image>().sprite = GetSPriteAtlas("wasabi", GameSetting.WasabiUp);
            ginger.GetComponent<Image>().sprite = GetSPriteAtlas("ginger", GameSetting.GingerUp);
        }
        // OnPointerDown adds matches to this list and clears it only after a serve, so it must
        // exist before the first tap.
        _list_player = new List<PlayerController>();
    }

    public List<PlayerController> _list_player;
    protected GameManage _manage;
    /// <summary>
    /// Finds the object tagged GameController once and caches its GameManage; if no such object
    /// exists the lookup throws on first use.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            return _manage;
        }

    }

    /// <summary>
    /// max and idCus are scratch values for one tap: the largest _timeLeft seen so far and that
    /// customer's index in _list_player.
    /// </summary>
    float max;
    int idCus;
    /// <summary>
    /// Counts seconds in Update; it is set back to 0 only by an unmatched tap that does not
    /// discard.
    /// </summary>
    private float timeTap;
    private void Update()
    {
        timeTap += Time.deltaTime;
    }
    protected int PriceFood;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (idFood == 0) { return; }
        int coefficient = 1;
        if (GameConstan.doubleCoin)
        {
            coefficient = 2;
        }
        SoundManager.instance.Sound_TapFood();
        // Ids 1–8 are rice plus a filling set (tuna, seaweed+tuna, salmon, seaweed+salmon,
        // avocado, seaweed+avocado, tuna+avocado, all three), and ids 9–16, 17–24 and 25–32 repeat
        // that set adding wasabi, ginger, or both. For example, 12 is rice+seaweed+salmon+wasabi.
        // An id outside 1–35 leaves PriceFood with the value from the previous tap.
        switch (idFood)
        {
            case 1:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna; break;
            case 2:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna; break;
            case 3:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSalmon; break;
            case 4:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon; break;
            case 5:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceAvocado; break;
            case 6:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado; break;
            case 7:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado; break;
            case 8:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado; break;
            case 9:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceWasabi; break;
            case 10:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceWasabi; break;
            case 11:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSalmon + GameSetting.PriceWasabi; break;
            case 12:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon + GameSetting.PriceWasabi; break;
            case 13:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceAvocado + GameSetting.PriceWasabi; break;
            case 14:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado + GameSetting.PriceWasabi; break;
            case 15:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi; break;
            case 16:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi; break;
            case 17:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceGinger; break;
            case 18:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceGinger; break;
            case 19:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSalmon + GameSetting.PriceGinger; break;
            case 20:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon + GameSetting.PriceGinger; break;
            case 21:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceAvocado + GameSetting.PriceGinger; break;
            case 22:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado + GameSetting.PriceGinger; break;
            case 23:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceGinger; break;
            case 24:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceGinger; break;
            case 25:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 26:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 27:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSalmon + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 28:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceSalmon + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 29:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceAvocado + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 30:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceAvocado + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 31:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 32:
                PriceFood = GameSetting.PriceRice + GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado + GameSetting.PriceWasabi + GameSetting.PriceGinger; break;
            case 33:
                PriceFood = GameSetting.PriceSoup; break;
            case 34:
                PriceFood = GameSetting.PriceSoup + GameSetting.PriceOnion; break;
            case 35:
                PriceFood = GameSetting.PriceTea;
                SoundManager.instance.SoundDrinkClick();
                break;

        }
        PriceFood = PriceFood * coefficient;
        idCus = 0;
        // Collects every customer tagged "Player" whose first three order slots contain this id;
        // the break stops one customer from being added twice when two slots match.
        for (int n = 0; n < Manage._List_Player.Count; n++)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Manage._List_Player[n].idFood[i] != idFood) continue;
                if (Manage._List_Player[n].tag == "Player")
                {
                    _list_player.Add(Manage._List_Player[n]);
                    break;
                }
            }
        }
        if (_list_player.Count > 0)
        {
            // Among the matches, the one with the largest _timeLeft wins, and a tie keeps the
            // earlier one. For example, with _timeLeft values 4, 9 and 9, idCus becomes 1.
            max = float.MinValue;
            for (int i = 0; i < _list_player.Count; i++)
            {
                if (_list_player[i] != null)
                {
                    // Picks the customer with the largest _timeLeft among the matches. max is
                    // reset before this loop on every tap, so only this tap's matches compete.
                    if (max < _list_player[i]._timeLeft)
                    {
                        max = _list_player[i]._timeLeft;
                        idCus = i;
                    }

                }
            }
            // Only the first slot holding this id is served, because the break at the end of this
            // block leaves the loop.
            for (int j = 0; j < _list_player[idCus].idFood.Length; j++)
            {
                if (_list_player[idCus].idFood[j] == idFood)
                {
                    PlayerController p = _list_player[idCus];
                    // Zeroing the slot removes it from later matching and counts toward the
                    // all-zero check that finishes the order.
                    p.idFood[j] = 0;
                    p.timeCout = p._timeLeft;
                    p.OrderSussuce(j, idFood);
                    OnAddScoreTopping();
                    if (p.isNoel)
                    {
                        // Doubles a price that may already be doubled, so a double-coin tap for an
                        // isNoel customer pays four times the base price.
                        PriceFood *= 2;
                    }
                    Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    GameObject obj;
                    // Picks the prefab from FoodManage4.List_Food: index 3 for sushi (given the id
                    // so it can show the right roll), 0 for plain soup, 1 for soup with onion, and
                    // 2 for anything else, which here is tea.
                    if (idFood < 33)
                    {
                        //Instantiate cái sushi, bưng nó ra , kaka
                        obj = Instantiate(FoodManage4.instance.List_Food[3], new Vector3(temp.x, temp.y, 0), Quaternion.identity);
                        obj.GetComponent<SushiOrder>().numSushi = idFood;
                    }
                    else if (idFood == 33)
                    {

                        obj = Instantiate(FoodManage4.instance.List_Food[0], new Vector3(temp.x, temp.y, 0), Quaternion.identity);

                    }
                    else if (idFood == 34)
                    {
                        obj = Instantiate(FoodManage4.instance.List_Food[1], new Vector3(temp.x, temp.y, 0), Quaternion.identity);
                    }
                    else
                    {
                        obj = Instantiate(FoodManage4.instance.List_Food[2], new Vector3(temp.x, temp.y, 0), Quaternion.identity);
                    }

                    obj.transform.SetParent(base.transform);
                    // In the tutorial the food is moved three levels up and the first dish station
                    // is emptied and hidden as the tutorial ends.
                    if (TutorialRes4.isTutorial)
                    {
                        obj.transform.SetParent(base.transform.parent.parent.parent);
                        TutorialRes4.instance.FinishTutorial("TutorialDay1Res4");
                        Manage.ListDish_Bugger[0].GetComponent<DragOderFood4>().idFood = 0;
                        Manage.Bugger[0].gameObject.SetActive(false);
                        Manage.Bugger[0].transform.GetChild(0).gameObject.SetActive(false);
                    }
                    obj.transform.localScale = Vector3.one;


                    // Slot j of the order maps to child j of the customer's MenuOrder, so order
                    // slots and menu children must share the same order.
                    obj.GetComponent<MoveOrder4>()._target = _list_player[idCus].MenuOrder.transform.GetChild(j);
                    // Which reset runs depends on the station's children: a "Sushi" child hides
                    // the dish visuals, a "Glass" child shows an empty glass with the clock and
                    // tea animation, and a plain soup station is turned off.
                    if (base.transform.Find("Sushi") != null)
                    {
                        sushi.SetActive(false);
                        wasabi.SetActive(false);
                        ginger.SetActive(false);
                        dish.SetActive(false);
                    }
                    else if (base.transform.Find("Glass") != null)
                    {
                        base.transform.Find("Glass").GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("tea-empty", GameSetting.TeaUp);
                        GameObject cl = base.transform.Find("Clock").gameObject;

                        cl.SetActive(true);

                        skeletonTea.SetActive(true);
                    }
                    else if (idFood == 33 || idFood == 34)
                    {
                        int index = base.gameObject.GetComponent<SoupControl>().index;
                        // The soup's "Fried" slot is marked free, and the flying food is moved to
                        // the grandparent before or after this object is turned off so that it is
                        // not hidden with it.
                        Manage.List_Fried["Fried" + index] = 0;
                        base.gameObject.SetActive(false);
                        obj.transform.SetParent(base.transform.parent.parent);
                    }
                    // Once all three slots are 0 the customer finishes, and the "PlayerDone" tag
                    // keeps later taps from matching them.
                    if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
                    {
                        _list_player[idCus].OrderDone();
                        _list_player[idCus].tag = "PlayerDone";

                    }
                    switch (_listFoodOrder)
                    {
                        case ListFood.Sushi:
                            Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
                            CaculatorCoins();
                            // Setting idFood to 0 makes further taps on this station return at the
                            // top until a new dish is placed.
                            idFood = 0;
                            AchievementControl.AchievementServeRolls();
                            break;
                        case ListFood.Soup:
                            CaculatorCoins();

                            idFood = 0;
                            break;
                        case ListFood.Tea:
                            CaculatorCoins();
                       

                            idFood = 0;
                            break;
                    }

                    if (TutorialRes3.isTutorial)
                    {
                        TutorialRes3.instance.FinishTutorial("TutorialDay1Res3");
                    }
                    break;
                }
            }

            // Splits the final price into base and bonus parts. For example, a base price of 10
            // with double coin gives 20, adding 10 to numCoinFood and 10 to numDoubleCoin; without
            // double coin the bonus part is 0.
            GameSetting.numCoinFood += PriceFood / coefficient;
            GameSetting.numDoubleCoin += PriceFood- PriceFood / coefficient;
            // A serve after the combo window has run out restarts the chain at 1, while a serve
            // inside the window (or the first serve) adds one. Counts of 3, 4 and 5 spawn matching
            // combo effects, and at 5 the top bar combo and every live combo's coin count are
            // reset.
            if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
            {
                GameManage.coutCombo = 1;
            }
            else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
            {
                GameManage.coutCombo++;
                if (GameManage.coutCombo == 3)
                {
                    CallCombo(_list_player[idCus].gameObject, 3);
                }
                else if (GameManage.coutCombo == 4)
                {
                    ComboController c = FindObjectOfType<ComboController>();
                    if (c)
                    {
                        c.numberCoins = 0;
                    }
                    CallCombo(_list_player[idCus].gameObject, 4);
                }
                else if (GameManage.coutCombo == 5)
                {

                    TopBar.instance.ResetCombo();
                    ComboController[] allControllers = FindObjectsOfType<ComboController>();
                    if (allControllers.Length > 0)
                    {
                        for (int i = 0; i < allControllers.Length; i++)
                        {

                            allControllers[i].numberCoins = 0;
                        }
                    }
                    CallCombo(_list_player[idCus].gameObject, 5);
                }

            }
            else
            {

                GameManage.coutCombo = 0;
            }
            // The combo window counts again from every serve, and the match list is emptied for
            // the next tap.
            GameManage.coutTimeCombo = 0;
            _list_player.Clear();

        }
        else
        {

            // Discarding needs a second unmatched tap within 0.5 seconds of the one that reset
            // timeTap; a slower tap only restarts the timer.
            if (timeTap < 0.5f)
            {
                // During the tutorial, a quick unmatched tap does nothing.
                if (TutorialRes4.isTutorial)
                {
                    return;
                }
                switch (_listFoodOrder)
                {
                    case ListFood.Sushi:
                        idFood = 0;
                        Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
                        sushi.SetActive(false);
                        wasabi.SetActive(false);
                        ginger.SetActive(false);
                        dish.SetActive(false);
                        StartCoroutine(Manage.RecycleBinSpine());
                        // Endless levels end at once with the NoTrash error. Other levels end only
                        // when GameSetting.LevelNoTrash() is true, and only after the
                        // "TutorialTrash" key exists; until then the trash tutorial is shown
                        // instead.
                        if (GameSetting.isEndlessLv)
                        { 
                            GameSetting.typeError = GameSetting.TypeError.NoTrash;
                            TopBar.instance.CallGameLostEndless();
                        }
                        else {
                            if (PlayerPrefs.HasKey("TutorialTrash")) {
                                if (GameSetting.LevelNoTrash())
                                {
                                    TopBar.instance.CallGameLost();
                                }
                            }else
                                TopBar.instance.CallTutorialTrash();
                        }
                        break;
                    case ListFood.Soup:
                        idFood = 0;
                        // Frees this soup's "Fried" slot and hides the station. Unlike sushi there
                        // is no trash-tutorial step, and a loss sets GameLost.errorPlay first.
                        int index = base.gameObject.GetComponent<SoupControl>().index;
                        Manage.List_Fried["Fried" + index] = 0;

                        base.gameObject.SetActive(false);

                        if (GameSetting.isEndlessLv)
                        {
                            GameSetting.typeError = GameSetting.TypeError.NoTrash;
                            TopBar.instance.CallGameLostEndless();
                        }
                        else
                        {
                            if (GameSetting.LevelNoTrash())
                            {
                                GameLost.errorPlay = true;
                                TopBar.instance.CallGameLost();
                            }
                        }
                        break;

                }
            }
            else
            {
                timeTap = 0;
            }
        }

    }

    /// <summary>
    /// Adds the final PriceFood, after any doubling, to the running coin total and refreshes the
    /// top bar coin progress.
    /// </summary>
    void CaculatorCoins()
    {
  
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }
    /// <summary>
    /// Adds PriceFood as XP only when isFinish is 3, 10, 13 or 15.
    /// </summary>
    void CaculatorGameEnd()
    {
        if (GameSetting.isFinish == 10 || GameSetting.isFinish == 13 ||
            GameSetting.isFinish == 15 || GameSetting.isFinish == 3)
        {

           TopBar.instance.updateProcessXP(PriceFood);
        }
    }
    /// <summary>
    /// Spawns a combo effect beside the served customer, under the same parent and at the same
    /// local position, only on levels where GameSetting.LevelCoin() is true.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (!GameSetting.LevelCoin()) return;

        GameObject combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        combo.transform.parent = g.transform.parent;
        combo.transform.localScale = Vector3.one;
        combo.transform.localPosition = g.transform.localPosition;
        combo.GetComponent<ComboController>().numberCombo = number;
        combo.SetActive(true);
    }

    /// <summary>
    /// After the given delay it spawns the same combo effect as CallCombo, but only if
    /// GameManage.coutCombo still equals number, so a chain that moved on in the meantime shows
    /// nothing.
    /// </summary>
    IEnumerator comboStar(GameObject g, float time, int number)
    {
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
    /// Shows a "-3" bonus label at the recycle bin and refreshes coin progress for the listed
    /// isFinish values. It adds 3 to numCoinBin only while Current_Coins is above 0.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        obj.transform.parent = Manage.RecycleBin.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<BonusController>().textCoin.text = "-" + 3;
        obj.SetActive(true);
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
    void OnAddScoreTopping()
    {
        // Counts as a topping serve for every sushi with wasabi (9–16 and 25–32) and for soup with
        // onion (34); sushi with only ginger (17–24) does not count.
        if (idFood >= 9 && idFood <= 16 || (idFood >= 25 && idFood <= 32) || idFood == 34)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }

    /// <summary>
    /// Upgrade levels 0, 1 and 2 choose the atlas with the same index, and any other value,
    /// including negatives, falls back to atlas 3.
    /// </summary>
    public Sprite GetSPriteAtlas(string name, int indexUpgrade)
    {
        if (indexUpgrade == 0)
        {
            return spriteAtlasSushi[0].GetSprite(name);
        }
        else if (indexUpgrade == 1)
        {
            return spriteAtlasSushi[1].GetSprite(name);
        }
        else if (indexUpgrade == 2)
        {
            return spriteAtlasSushi[2].GetSprite(name);
        }
        else
        {
            return spriteAtlasSushi[3].GetSprite(name);
        }
    }

}
