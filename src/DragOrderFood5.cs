using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One serving spot of the seafood restaurant holding a finished dish: a fish dish (food ids 1-4),
/// a lobster dish (5-8), a cola glass (9) or a soup bowl (10). A tap serves it to the waiting
/// customer who ordered it and has waited longest; a quick second tap with no taker throws it
/// away. Built like the other restaurants' order spots (DragOrderFood8/9).
/// </summary>
public class DragOrderFood5 : MonoBehaviour, IPointerDownHandler
{
    public enum ListFood
    {
        FishOrder,
        LobsterOrder,
        Coke,
        Soup
    }

    public ListFood _listFoodOrder;
    /// <summary>
    /// The dish now on this spot; 0 means empty. DragButton5 sets it as the dish is built.
    /// </summary>
    public int idFood;
    public int DishFishID;
    public int DishLobsterID;
    public List<PlayerController> _list_player;
    private float max;
    private int idCus;
    protected GameManage _manage;
    protected int PriceFood;
    private float timeTap;
    private PointerEventData eventDataNull;

    private void Start()
    {
        _list_player = new List<PlayerController>();
    }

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

    private void Update()
    {
        timeTap += Time.deltaTime;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // An empty glass passes the tap to the first filled glass of the upgraded drink machine.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            GameObject[] glasses = null;
            if (GameSetting.CokeMachineUp == 2)
            {
                glasses = Manage.ClockCokeUp1;
            }
            else if (GameSetting.CokeMachineUp == 3)
            {
                glasses = Manage.ClockCokeUp2;
            }
            if (glasses != null)
            {
                for (int i = 0; i < glasses.Length; i++)
                {
                    DragOrderFood5 glass = glasses[i].GetComponentInParent<DragOrderFood5>();
                    if (glass && glass != this && glass.idFood > 0)
                    {
                        glass.ClickButton();
                        break;
                    }
                }
            }
            return;
        }
        if (idFood == 0)
        {
            return;
        }
        SoundManager.instance.Sound_TapFood();
        int num = 1;
        if (GameConstan.doubleCoin)
        {
            num = 2;
        }
        PriceFood = GetPrice(idFood) * num;
        idCus = 0;
        max = 0;
        if (_list_player == null)
        {
            _list_player = new List<PlayerController>();
        }
        _list_player.Clear();
        // Every customer still waiting ("Player" tag) with this dish in one of the three slots.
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
            // The customer who has waited longest (largest _timeLeft) is served first.
            for (int k = 0; k < _list_player.Count; k++)
            {
                if (_list_player[k] != null && max < _list_player[k]._timeLeft)
                {
                    max = _list_player[k]._timeLeft;
                    idCus = k;
                }
            }
            PlayerController player = _list_player[idCus];
            for (int l = 0; l < player.idFood.Length; l++)
            {
                if (player.idFood[l] != idFood)
                {
                    continue;
                }
                player.idFood[l] = 0;
                player.timeCout = player._timeLeft;
                player.OrderSussuce(l, idFood);
                OnAddScore();
                if (player.isNoel)
                {
                    PriceFood *= 2;
                }
                FlyToCustomer(player.MenuOrder.transform.GetChild(l));
                if (player.idFood[0] == 0 && player.idFood[1] == 0 && player.idFood[2] == 0)
                {
                    player.OrderDone();
                    player.tag = "PlayerDone";
                }
                ClearSpot();
                GameSetting.Current_Coins += PriceFood;
                TopBar.instance.updateProgressCoin();
                idFood = 0;
                if (TutorialRestaurant1.isTutorial)
                {
                    TutorialRestaurant1.instance.FinishTutorial(TutorialRestaurant1.KeyDay1);
                }
                break;
            }
            // The paid price is split into its base and its double-coin part.
            GameSetting.numCoinFood += PriceFood / num;
            GameSetting.numDoubleCoin += PriceFood - PriceFood / num;
            UpdateCombo(player.gameObject);
            _list_player.Clear();
        }
        else if (timeTap >= 0.5f)
        {
            timeTap = 0f;
        }
        else
        {
            ThrowAway();
        }
    }

    /// <summary>
    /// The price of one dish, from the upgrade levels' prices DragButton5 loaded; the same sums
    /// PriceController uses for the seafood restaurant.
    /// </summary>
    private int GetPrice(int id)
    {
        switch (id)
        {
            case 1:
                return GameSetting.PriceFish;
            case 2:
                return GameSetting.PriceFish + GameSetting.PriceMazine;
            case 3:
                return GameSetting.PriceFish + GameSetting.PriceLemond;
            case 4:
                return GameSetting.PriceFish + GameSetting.PriceLemond + GameSetting.PriceMazine;
            case 5:
                return GameSetting.PriceShrimp;
            case 6:
                return GameSetting.PriceShrimp + GameSetting.PriceLettuce2;
            case 7:
                return GameSetting.PriceShrimp + GameSetting.PriceSalads;
            case 8:
                return GameSetting.PriceShrimp + GameSetting.PriceLettuce2 + GameSetting.PriceSalads;
            case 9:
                return GameSetting.PriceCoke;
            case 10:
                return GameSetting.PriceSoup2;
        }
        return 0;
    }

    private void OnAddScore()
    {
        if (idFood >= 1 && idFood <= 4)
        {
            AchievementControl.AchievementServeFish();
        }
        else if (idFood >= 5 && idFood <= 8)
        {
            DailyTaskControl.DailyGoalServeShrimps();
            AchievementControl.AchievementServeLobster();
        }
        if ((idFood >= 2 && idFood <= 4) || (idFood >= 6 && idFood <= 8))
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }

    /// <summary>
    /// The served dish appears at the tap point and flies to the order slot it fills.
    /// </summary>
    private void FlyToCustomer(Transform target)
    {
        int index = 3;
        if (idFood <= 4)
        {
            index = 0;
        }
        else if (idFood <= 8)
        {
            index = 1;
        }
        else if (idFood == 9)
        {
            index = 2;
        }
        if (FoodManager5.instance.List_Food == null || index >= FoodManager5.instance.List_Food.Length)
        {
            return;
        }
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GameObject dish = Instantiate(FoodManager5.instance.List_Food[index], new Vector3(pos.x, pos.y, 0f), Quaternion.identity);
        dish.transform.SetParent(transform);
        if (TutorialRestaurant1.isTutorial)
        {
            dish.transform.SetParent(transform.parent.parent.parent);
        }
        dish.transform.localScale = Vector3.one;
        Image image = dish.GetComponent<Image>();
        if (image)
        {
            if (idFood <= 4 && idFood - 1 < FoodManager5.instance.ListFoodFish.Length)
            {
                image.sprite = FoodManager5.instance.ListFoodFish[idFood - 1];
            }
            else if (idFood <= 8 && idFood - 5 < FoodManager5.instance.ListFoodLobster.Length)
            {
                image.sprite = FoodManager5.instance.ListFoodLobster[idFood - 5];
            }
            else if (idFood == 9)
            {
                image.sprite = FoodManager5.instance.soda1;
            }
            else if (idFood == 10)
            {
                image.sprite = FoodManager5.instance.soup;
            }
        }
        MoveOrder1 move = dish.GetComponent<MoveOrder1>();
        if (!move)
        {
            move = dish.AddComponent<MoveOrder1>();
        }
        move._target = target;
    }

    /// <summary>
    /// Frees the spot the dish stood on: the dish slot, the side-dish slot, or the glass, which
    /// starts pouring the next drink.
    /// </summary>
    private void ClearSpot()
    {
        switch (_listFoodOrder)
        {
            case ListFood.FishOrder:
                Manage.SetState_ListDish_Bugger["Bugger" + DishFishID] = 0;
                FoodManager5.instance.SpineDishFish[DishFishID].gameObject.SetActive(false);
                break;
            case ListFood.LobsterOrder:
                Manage.SetState_ListDish_Hotdog["Hotdog" + DishLobsterID] = 0;
                FoodManager5.instance.SpineDishLobster[DishLobsterID].gameObject.SetActive(false);
                break;
            case ListFood.Coke:
                Transform clock = transform.Find("Clock");
                if (clock)
                {
                    clock.gameObject.SetActive(true);
                    clock.GetComponent<TimeCooking5>()._timeNum = GameConstan.fastCooking ? GameSetting.TimeMachinCoke / 2f : GameSetting.TimeMachinCoke;
                }
                break;
            case ListFood.Soup:
                Fried slot = GetComponent<Fried>();
                if (slot)
                {
                    Manage.List_Fried["Fried" + slot.index] = 0;
                }
                gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// A quick second tap with no customer for the dish throws it away: endless mode ends the run,
    /// the first time shows the trash tutorial, and no-trash levels are lost.
    /// </summary>
    private void ThrowAway()
    {
        if (TutorialRestaurant1.isTutorial || _listFoodOrder == ListFood.Coke)
        {
            return;
        }
        idFood = 0;
        ClearSpot();
        SoundManager.instance.SoundRecycleBin();
        GameSetting.hasBin = true;
        if (GameSetting.isEndlessLv)
        {
            GameSetting.typeError = GameSetting.TypeError.NoTrash;
            TopBar.instance.CallGameLostEndless();
            return;
        }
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

    /// <summary>
    /// A serve within the combo window raises the combo; 3, 4 and 5 show the combo effect (4 and 5
    /// first zero the coins of the effects already shown). Every serve restarts the window.
    /// </summary>
    private void UpdateCombo(GameObject customer)
    {
        if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
        {
            GameManage.coutCombo = 1;
        }
        else
        {
            GameManage.coutCombo++;
            if (GameManage.coutCombo == 3)
            {
                CallCombo(customer, 3);
            }
            else if (GameManage.coutCombo == 4)
            {
                ComboController combo = FindObjectOfType<ComboController>();
                if (combo)
                {
                    combo.numberCoins = 0;
                }
                CallCombo(customer, 4);
            }
            else if (GameManage.coutCombo == 5)
            {
                TopBar.instance.ResetCombo();
                ComboController[] combos = FindObjectsOfType<ComboController>();
                for (int i = 0; i < combos.Length; i++)
                {
                    combos[i].numberCoins = 0;
                }
                CallCombo(customer, 5);
            }
        }
        GameManage.coutTimeCombo = 0f;
    }

    private void CallCombo(GameObject customer, int number)
    {
        if (!GameSetting.LevelCoin())
        {
            return;
        }
        GameObject combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        combo.transform.parent = customer.transform.parent;
        combo.transform.localScale = Vector3.one;
        combo.transform.localPosition = customer.transform.localPosition;
        combo.GetComponent<ComboController>().numberCombo = number;
        combo.SetActive(true);
    }

    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }
}
