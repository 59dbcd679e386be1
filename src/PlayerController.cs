/*
 * Runs one restaurant customer from arrival to departure. Update walks it to _target. On arrival,
 * ShowOrder picks a combo number (Food_ID), builds that combo's order card under MenuOrder and
 * fills the three idFood slots through per-dish helpers, which also feed the shared IndexFood*
 * quota counters. While the order is open, Update advances _timeLeft and switches bar state,
 * animation and sound at fixed fractions of TimeCus. Serving runs through OrderSussuce or
 * CompleteOder, then OrderDone and CheckDone, which raise isOrderDone; Update turns that into
 * payout and an exit walk. Running out of time ends the visit unserved, and DestroyCus finally
 * retires the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-visit state lives in instance fields that OnEnable resets. The hungry flag, lastRandomNumber
/// and every IndexFood* counter are static, so all customers share them.
/// </summary>
public class PlayerController : MonoBehaviour
{
    #region Public Values
    /// <summary>
    /// Point the customer walks to in Update. Its ListOrder component receives the checkCus flag
    /// and owns the Coins object that is shown on payout.
    /// </summary>
    public Transform _target;
    /// <summary>
    /// The banner carries the Image whose sprite OnEnable puts back to imgNormal, and the
    /// CountTimeOrder that OnEnable caches into _countTimeOrder.
    /// </summary>
    public GameObject _OrderBanner;
    /// <summary>
    /// In this class the object is only ever hidden, in OnEnable.
    /// </summary>
    public GameObject BonusGemDecorate;
    /// <summary>
    /// When set, CompleteOder adds one to GameSetting.Current_Heart for this customer.
    /// </summary>
    public bool isHeart;
    /// <summary>
    /// DestroyCus compares this with GameManage.indexMana to decide whether to hide
    /// Manage.Background in live games.
    /// </summary>
    public int indexCustomer;
    /// <summary>
    /// Doubles the bonus in OrderDone and in the timeout payout, is passed to
    /// PriceController.PriceOder, and makes the arrival branch call CallTutorialNoel.
    /// </summary>
    public bool isNoel;
    /// <summary>
    /// A VIP endless customer is destroyed rather than deactivated. When it turns angry it pushes
    /// the other waiting customers' timers forward, and OrderSussuce does not reset its timer.
    /// </summary>
    public bool isVipEndless;
    /// <summary>
    /// Copied from BoostStopTime.isUsed in OnEnable. While true, Update never advances _timeLeft,
    /// so the customer's patience is frozen, and the arrival branch shows spineHappyhour.
    /// </summary>
    public bool usedBoostTime;
    public GameObject spineHappyhour;
    public Sprite imgNormal;
    public Sprite imgHappyhour;
    /// <summary>
    /// Public, but OnEnable always overwrites it with the banner's own CountTimeOrder.
    /// </summary>
    public CountTimeOrder _countTimeOrder;
    #endregion
    #region Private Values
    /// <summary>
    /// Coin multiplier handed to CoinsEffect on payout. It is rewritten only when no win or lose
    /// panel exists and the time-buy panel is hidden; otherwise the value from an earlier visit is
    /// passed on.
    /// </summary>
    private int bonus;
    /// <summary>
    /// Ensures the show-order sound plays once per visit; OnEnable clears it.
    /// </summary>
    private bool isPlaySoundOrder;
    /// <summary>
    /// Guards RandomGemDecorate so the gem roll happens at most once per visit.
    /// </summary>
    private bool isCheckDecorate;
    /// <summary>
    /// Prefab spawned by CheckDone above the customer when the order is finished.
    /// </summary>
    [SerializeField] private GameObject prefabExPress;
    private MeshRenderer _meshSpine;
    /// <summary>
    /// Patience budget copied from GameSetting.TIME_CUS in OnEnable. Every mood threshold and the
    /// timeout compare _timeLeft against fractions of this value.
    /// </summary>
    private int TimeCus;
    #endregion
    #region Spine Animation
    public Spine.Unity.SkeletonAnimation animationSpine;
    const string angry_Anim = "angry";
    const string sad_Anim = "sad";
    const string happy_Anim = "happy1.5s";
    const string happy_Anim2 = "happy-new";
    const string anim_walk = "walk";
    const string anim_idle = "idle";
    const string anim_walk_angry = "walk-angry";

    /// <summary>
    /// Name of the last animation handed to Spine. SetAnimation compares against it to skip
    /// requests that would restart the animation already playing.
    /// </summary>
    private string currentAnim = string.Empty;

    private bool checkHappy;
    /// <summary>
    /// Duration of the happy animation, used as the Invoke delay for SetStateAnim.
    /// </summary>
    private float timehappy;
    /// <summary>
    /// 0 before any happy reaction, 1 while the happy animation plays, 2 once SetStateAnim fires
    /// after its duration. Update shows idle only in states 0 and 2, and starts the exit walk of a
    /// served customer only in state 2.
    /// </summary>
    private int stateAnim;
    /// <summary>
    /// Set once the walk animation has been started, so the walking branch of Update requests it
    /// only on the first frame of movement.
    /// </summary>
    private bool isMoveAnimation;
    #endregion
    #region Foods Values
    /// <summary>
    /// Three order slots. 0 means empty; any other value is a dish code whose meaning depends on
    /// the restaurant whose helper wrote it. OnEnable writes indices 0 to 2, so the serialized
    /// array needs at least three elements.
    /// </summary>
    public int[] idFood;
    public bool isOrder;
    public bool isOrderDone;
    /// <summary>
    /// One-based combo number. ShowOrderN uses it to pick List_Food_Order[Food_ID - 1] and to
    /// choose which helpers fill the slots.
    /// </summary>
    public int Food_ID;
    /// <summary>
    /// Elapsed waiting time. Despite the name it counts up: Update adds Time.deltaTime and compares
    /// the total with fractions of TimeCus.
    /// </summary>
    public float _timeLeft;
    /// <summary>
    /// Snapshot of _timeLeft taken by CompleteOder just before the timer is zeroed. OrderDone
    /// grades the bonus from it.
    /// </summary>
    public float timeCout;
    /// <summary>
    /// Once true, the customer is leaving. The timing branch stops, and Update moves the object to
    /// the right each frame until DestroyCus runs.
    /// </summary>
    public bool hideOrderBanner;
    /// <summary>
    /// Parent transform for the instantiated order card. DestroyCus also inspects its child count.
    /// </summary>
    public Transform MenuOrder;
    /// <summary>
    /// The order card built by ShowOrderN from the manager's List_Food_Order. Its MenuOrder
    /// component holds the listFood images the helpers write into.
    /// </summary>
    public GameObject objInitFood;//tạo ra đồ ăn từ prefab
    /// <summary>
    /// Static, so one flag covers every customer. Update raises it when an order times out; any
    /// customer's OnEnable clears it for all.
    /// </summary>
    public static bool hungry;
    #endregion
    #region Sound
    /// <summary>
    /// A single source serves every clip. Each play first swaps the clip, so a newer sound cuts off
    /// the previous one.
    /// </summary>
    [SerializeField] private AudioSource characterSound;
    [SerializeField] private AudioClip sound_Happy;
    [SerializeField] private AudioClip sound_angry;
    [SerializeField] private AudioClip sound_showOrder;

    private bool isSound_hello;
    /// <summary>
    /// Makes the angry sound play once per visit, on the first frame inside the angry window.
    /// </summary>
    private bool isSound_angry;
    #endregion
    #region Cache
    protected GameManage _manage;
    /// <summary>
    /// Finds the GameManage on the object tagged GameController the first time it is read, then
    /// reuses the cached reference.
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
    #endregion

    /// <summary>
    /// Runs on every enable. Because DestroyCus usually deactivates rather than destroys, this is
    /// where a reused customer gets its flags, slots, timer and bar sprite reset for a new visit.
    /// </summary>
    private void OnEnable()
    {
        isRemoveCharacter = false;
        isOrder = false;
        isOrderDone = false;
        isMoveAnimation = false;
        hideOrderBanner = false;
        _OrderBanner.SetActive(false);
        // Writing the static flag here clears a timeout raised by any other customer as well.
        hungry = false;
        isPlaySoundOrder = false;
        isSound_angry = false;
        usedBoostTime = false;
        // Puts the banner back to the normal sprite in case an earlier visit swapped it.
        _OrderBanner.GetComponent<Image>().sprite = imgNormal;
        BonusGemDecorate.SetActive(false);
        isCheckDecorate = false;
        // TimeCus is refreshed before _timeLeft is derived from it below.
        TimeCus = GameSetting.TIME_CUS;
        _timeLeft = 0;
        // Slots are cleared so the all-zero tests in Update and CompleteOder start from an empty
        // order.
        idFood[0] = 0;
        idFood[1] = 0;
        idFood[2] = 0;
        gameObject.tag = "Player";
        // The timer component must be cached before the bar sprite is chosen below.
        _countTimeOrder = _OrderBanner.GetComponent<CountTimeOrder>();
        _meshSpine = animationSpine.gameObject.GetComponent<MeshRenderer>();
        // On non-coin levels the customer starts with part of its patience already spent:
        // _timeLeft = TimeCus × (100 − PercentTimeBar) / 100. With TimeCus 20 and PercentTimeBar
        // 60 that is 20 × 0.4 = 8 seconds, so the sad threshold at 9 seconds is only one second
        // away.
        if(GameSetting.LevelCoin() == false)
        {
            float time_customer = this.TimeCus;
            _timeLeft = time_customer * ((100f - GameSetting.PercentTimeBar) / 100f);
            // The level 15 boost tutorial overrides this to 80 percent, which is exactly where the
            // angry window in Update begins.
            if (TutorialBoostGamePlay.isTutorial && GameSetting.Num_Levels == 15)
            {
                _timeLeft = time_customer * 0.8f;
            }
            // Above 50 the bar uses barHappy, from 31 to 50 it uses barSad, and at 30 or below the
            // sprite is left as it was.
            if (GameSetting.PercentTimeBar > 50)
            {
                _countTimeOrder.img.sprite = _countTimeOrder.barHappy;
            }
            else if (GameSetting.PercentTimeBar > 30)
            {
                _countTimeOrder.img.sprite = _countTimeOrder.barSad;
            }
        }
        // Read once per visit, so a stop-time boost used after the customer is enabled does not
        // freeze this customer.
        if (BoostStopTime.isUsed)
        {
            usedBoostTime = true;
        }
    }

    /// <summary>
    /// Only in the restaurant run by FoodManage. For the listed tutorial levels it skips the walk
    /// and runs the same steps as Update's arrival branch at once, so the order is visible from the
    /// first frame.
    /// </summary>
    private void Start()
    {
        if (FoodManage.instance)
        {
            if ((GameSetting.Num_Levels == 2 && TutorialController.HasTutorial("TutorialTimeBar"))
                || (GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo"))
                || (GameSetting.Num_Levels == 8 && TutorialController.HasTutorial("TutorialUseCake"))
                )
            {
                // Fixed local position used for these tutorial customers, in place of walking to
                // _target.
                transform.localPosition = new Vector3(417, 126, 1);
                if (animationSpine != null)
                {
                    // Sorting order 1 while ordering; the leaving branches of Update set it back
                    // to 0.
                    _meshSpine.sortingOrder = 1;
                }
                _target.GetComponent<ListOrder>().checkCus = true;
                // As in the arrival branch, the bar state is reset before ShowOrder builds the
                // card, and isOrder is then raised so Update does not build a second one.
                _countTimeOrder.SetStateOrder();
                ShowOrder();
                isOrder = true;
                _OrderBanner.SetActive(true);
                _countTimeOrder._TimeWait = TimeCus;
            }

            // The cake tutorial on level 8 starts the timer at 80 percent of TimeCus, the start of
            // the angry window.
            if (GameSetting.Num_Levels == 8 && TutorialController.HasTutorial("TutorialUseCake"))
            {
                _timeLeft = TimeCus * .8f;
            }
        }
    }

    #region Tạo ra danh sách các đồ ăn theo level
    /// <summary>
    /// Fills slot index of the card obj with a burger whose variant pool grows with id. With
    /// IndexFood.isCall set, variants already at their per-level maximum are removed from the pool,
    /// and the pick is counted in the per-variant and total counters. Without isCall, the first
    /// uniform pick stands and nothing is counted. The code stored is the variant number 1 to 5,
    /// and the sprite is List_Burger[code − 1].
    /// </summary>
    private void RandomBurger(int id, GameObject obj, int index)
    {
        switch (id)
        {
            // Only variant 1 is possible here, so it is stored directly. When counting is on, it
            // is recorded both in the total and in the variant 1 counter.
            case 0:
                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[0];
                if (IndexFood.isCall)
                {
                    IndexFood.numBurger++;
                    IndexFood.numBurger1++;
                }
                break;
            case 1:
                // Unity's integer Random.Range excludes its upper bound, so this yields 1 or 2.
                // The value is kept when counting is off, or when every variant is capped.
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood.isCall)
                {
                    // Capped variants drop out of the pool. If numBurger2 has reached maxBurger2,
                    // the pool is {1}, and the draw below can only return 1.
                    List<int> listburger = new List<int>() { 1, 2 };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                    {
                        listburger.Remove(1);
                    }
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                    {
                        listburger.Remove(2);
                    }

                    // The index is drawn before the emptiness test, but it is used only when the
                    // pool still has entries.
                    int random = UnityEngine.Random.Range(0, listburger.Count);
                    if (listburger.Count != 0)
                    {
                        a = listburger[random];
                    }
                    else
                    {
                        // With every variant capped, the counters are handed to ResetRandom, and
                        // the unrestricted pick a is kept and counted.
                        IndexFood.instance.ResetRandom();
                    }
                    // The level 1 tutorial forces variant 2 after capping but before counting, so
                    // the counters still match what is shown.
                    if (TutorialController.isTutorial && GameSetting.Num_Levels == 1)
                    {
                        a = 2;
                    }
                    if (a == 1)
                    {
                        IndexFood.numBurger1++;
                    }
                    else if (a == 2)
                    {
                        IndexFood.numBurger2++;
                    }
                    IndexFood.numBurger++;
                }
                // Variant numbers are one-based and the sprite list is zero-based, so variant 2
                // shows List_Burger[1].
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[a - 1];
                idFood[index] = a;
                break;
            case 2:
                int b = UnityEngine.Random.Range(1, 4);
                if (IndexFood.isCall)
                {
                    List<int> listburger = new List<int>() { 1, 2, 3 };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                    {
                        listburger.Remove(1);
                    }
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                    {
                        listburger.Remove(2);
                    }
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                    {
                        listburger.Remove(3);
                    }

                    int random = UnityEngine.Random.Range(0, listburger.Count);
                    if (listburger.Count != 0)
                    {
                        b = listburger[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    // For the level 3 combo tutorial's first customer, the first burger requested
                    // is variant 1 and every later one is variant 2. GameSetting.CountBurger
                    // remembers which call came first. This path returns before the counters
                    // below, so these burgers never count toward the quotas.
                    if (GameSetting.Num_Levels == 3 && TutorialController.isTutorial && GameManage.instance.CountCus == 1)
                    {
                        //3: chọn 2 burger
                        if (GameSetting.CountBurger == 0)
                        {
                            b = 1;
                            GameSetting.CountBurger++;
                        }
                        else
                        {
                            b = 2;
                        }
                        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[b - 1];
                        idFood[index] = b;
                        return;
                    }
                    if (b == 1)
                    {
                        IndexFood.numBurger1++;
                    }
                    else if (b == 2)
                    {
                        IndexFood.numBurger2++;
                    }
                    else if (b == 3)
                    {
                        IndexFood.numBurger3++;
                    }
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[b - 1];
                idFood[index] = b;
                break;
            case 3:
                int c = UnityEngine.Random.Range(1, 5);
                if (IndexFood.isCall)
                {
                    List<int> listburger = new List<int>() { 1, 2, 3, 4 };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                    {
                        listburger.Remove(1);
                    }
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                    {
                        listburger.Remove(2);
                    }
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                    {
                        listburger.Remove(3);
                    }
                    if (IndexFood.numBurger4 >= IndexFood.maxBurger4)
                    {
                        listburger.Remove(4);
                    }

                    int random = UnityEngine.Random.Range(0, listburger.Count);
                    if (listburger.Count != 0)
                    {
                        c = listburger[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    // The level 8 boost tutorial's first customer always gets variant 1. The
                    // saved-level check after it can still replace the value with 4.
                    if (GameSetting.Num_Levels == 8 && TutorialBoostGamePlay.isTutorial && GameManage.instance.CountCus == 1)
                    {
                        c = 1;
                    }
                    // When the saved Levels value is 5, the first customer is given variant 4.
                    // This runs after the tutorial override, so it wins if both apply.
                    if (PlayerPrefs.GetInt("Levels") == 5 && GameManage.instance.CountCus == 1)
                    {
                        c = 4;
                    }
                    if (c == 1)
                    {
                        IndexFood.numBurger1++;
                    }
                    else if (c == 2)
                    {
                        IndexFood.numBurger2++;
                    }
                    else if (c == 3)
                    {
                        IndexFood.numBurger3++;
                    }
                    else if (c == 4)
                    {
                        IndexFood.numBurger4++;
                    }
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[c - 1];
                idFood[index] = c;
                break;
            case 4:
                // Widest pool: all five variants, each capped by its own maximum.
                int d = UnityEngine.Random.Range(1, 6);
                if (IndexFood.isCall)
                {
                    List<int> listburger = new List<int>() { 1, 2, 3, 4, 5 };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                    {
                        listburger.Remove(1);
                    }
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                    {
                        listburger.Remove(2);
                    }
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                    {
                        listburger.Remove(3);
                    }
                    if (IndexFood.numBurger4 >= IndexFood.maxBurger4)
                    {
                        listburger.Remove(4);
                    }
                    if (IndexFood.numBurger5 >= IndexFood.maxBurger5)
                    {
                        listburger.Remove(5);
                    }

                    int random = UnityEngine.Random.Range(0, listburger.Count);
                    if (listburger.Count != 0)
                    {
                        d = listburger[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    if (d == 1)
                    {
                        IndexFood.numBurger1++;
                    }
                    else if (d == 2)
                    {
                        IndexFood.numBurger2++;
                    }
                    else if (d == 3)
                    {
                        IndexFood.numBurger3++;
                    }
                    else if (d == 4)
                    {
                        IndexFood.numBurger4++;
                    }
                    else if (d == 5)
                    {
                        IndexFood.numBurger5++;
                    }
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[d - 1];
                idFood[index] = d;
                break;
        }

    }
    /// <summary>
    /// A drink slot is code 8 with the fixed coke sprite. When counting is on, it adds to numCoca,
    /// which has no cap check here.
    /// </summary>
    private void OrderCocaBurger(GameObject obj, int index)
    {
        idFood[index] = 8;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.imgCoca;
        if (IndexFood.isCall)
        {
            IndexFood.numCoca++;
        }
    }
    /// <summary>
    /// Burrito slots store code 1 or 2 and pick the matching burrito sprite. Only id 1 and 2 have
    /// cases, so any other id writes nothing to the slot.
    /// </summary>
    private void RandomBurrito(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                // With id 1 only burrito 1 exists, so it is counted without any cap check.
                int a = 1;
                if (IndexFood2.isCall)
                {
                    IndexFood2.numBurrito1++;
                    IndexFood2.numBurrito++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito1;
                idFood[index] = a;
                break;
            case 2:
                // Range(1, 3) gives 1 or 2. The value is kept unless counting is on and at least
                // one variant is still under its cap.
                int b = UnityEngine.Random.Range(1, 3);
                if (IndexFood2.isCall)
                {
                    List<int> listburrito = new List<int>() { 1, 2 };
                    if (IndexFood2.numBurrito1 >= IndexFood2.maxBurrito1)
                    {
                        listburrito.Remove(1);
                    }
                    if (IndexFood2.numBurrito2 >= IndexFood2.maxBurrito2)
                    {
                        listburrito.Remove(2);
                    }

                    int random = UnityEngine.Random.Range(0, listburrito.Count);
                    if (listburrito.Count != 0)
                    {
                        b = listburrito[random];
                    }
                    else
                    {
                        IndexFood2.instance.ResetRandom();
                    }
                    if (b == 1)
                    {
                        IndexFood2.numBurrito1++;
                    }
                    else if (b == 2)
                    {
                        IndexFood2.numBurrito2++;
                    }
                    IndexFood2.numBurrito++;
                }
                if (b == 1)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito1;
                }
                else if (b == 2)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito2;
                }
                idFood[index] = b;
                break;
        }
    }
    /// <summary>
    /// Taco slots store codes 3 to 9, which share the code space with burritos 1 and 2. Each code
    /// maps to a CheckIdTaco argument: 3→1, 4→3, 5→6, 6→5, 7→4, 8→7 and 9→8. The pool grows with
    /// id.
    /// </summary>
    private void RandomTaco(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
                idFood[index] = 3;
                if (IndexFood2.isCall)
                {
                    IndexFood2.numTaco1++;
                    IndexFood2.numTaco++;
                }
                break;
            case 2:
                // Range(3, 5) gives code 3 or 4.
                int a = UnityEngine.Random.Range(3, 5);
                if (IndexFood2.isCall)
                {
                    // This case uses a fallback chain rather than a pool. If taco 1 is capped the
                    // code becomes 4; otherwise, if taco 2 is capped, it becomes 3. When both are
                    // capped, the first test wins and the code is 4.
                    if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
                    {
                        a = 4;
                    }
                    else if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
                    {
                        a = 3;
                    }
                    if (a == 3)
                    {
                        IndexFood2.numTaco1++;
                    }
                    else
                    {
                        IndexFood2.numTaco2++;
                    }
                    IndexFood2.numTaco++;
                }
                if (a == 3)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
                }
                else if (a == 4)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
                }
                idFood[index] = a;
                break;
            case 3:
                // Starts at 0 and changes only when counting is on and the pool is not empty.
                // Otherwise the slot is recorded as 0 and none of the sprite branches below
                // matches.
                int b = 0;
                if (IndexFood2.isCall)
                {
                    // For this id the pool is codes 3, 4, 5 and 8; codes 6 and 7 appear only in
                    // the widest case.
                    List<int> listTaco = new List<int>() { 3, 4, 5, 8 };
                    if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
                    {
                        listTaco.Remove(3);
                    }
                    if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
                    {
                        listTaco.Remove(4);
                    }
                    if (IndexFood2.numTaco3 >= IndexFood2.maxTaco3)
                    {
                        listTaco.Remove(5);
                    }


                    if (IndexFood2.numTaco6 >= IndexFood2.maxTaco6)
                    {
                        listTaco.Remove(8);
                    }

                    int random = UnityEngine.Random.Range(0, listTaco.Count);
                    if (listTaco.Count != 0)
                    {
                        b = listTaco[random];
                    }
                    else
                    {
                        IndexFood2.instance.ResetRandom();
                    }
                    if (b == 3)
                    {
                        IndexFood2.numTaco1++;
                    }
                    else if (b == 4)
                    {
                        IndexFood2.numTaco2++;
                    }
                    else if (b == 5)
                    {
                        IndexFood2.numTaco3++;
                    }
                    else if (b == 8)
                    {
                        IndexFood2.numTaco6++;

                    }

                    IndexFood2.numTaco++;
                }
                // Sprite lookup uses the code-to-CheckIdTaco mapping from the method comment.
                if (b == 3)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
                }
                else if (b == 4)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
                }
                else if (b == 5)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(6);
                }
                else if (b == 8)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(7);
                }
                idFood[index] = b;
                break;
            case 4:
                // Range(3, 10) gives codes 3 to 9. This value is the result when counting is off.
                int c = UnityEngine.Random.Range(3, 10);
                if (IndexFood2.isCall)
                {
                    List<int> listTaco = new List<int>() { 3, 4, 5, 6, 7, 8, 9 };
                    if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
                    {
                        listTaco.Remove(3);
                    }
                    if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
                    {
                        listTaco.Remove(4);
                    }
                    if (IndexFood2.numTaco3 >= IndexFood2.maxTaco3)
                    {
                        listTaco.Remove(5);
                    }
                    if (IndexFood2.numTaco4 >= IndexFood2.maxTaco4)
                    {
                        listTaco.Remove(6);
                    }
                    if (IndexFood2.numTaco5 >= IndexFood2.maxTaco5)
                    {
                        listTaco.Remove(7);
                    }
                    if (IndexFood2.numTaco6 >= IndexFood2.maxTaco6)
                    {
                        listTaco.Remove(8);
                    }
                    if (IndexFood2.numTaco7 >= IndexFood2.maxTaco7)
                    {
                        listTaco.Remove(9);
                    }

                    int random = UnityEngine.Random.Range(0, listTaco.Count);
                    if (listTaco.Count != 0)
                    {
                        c = listTaco[random];
                    }
                    else
                    {
                        IndexFood2.instance.ResetRandom();
                    }
                    if (c == 3)
                    {
                        IndexFood2.numTaco1++;
                    }
                    else if (c == 4)
                    {
                        IndexFood2.numTaco2++;
                    }
                    else if (c == 5)
                    {
                        IndexFood2.numTaco3++;
                    }
                    else if (c == 6)
                    {
                        IndexFood2.numTaco4++;
                    }
                    else if (c == 7)
                    {
                        IndexFood2.numTaco5++;
                    }
                    else if (c == 8)
                    {
                        IndexFood2.numTaco6++;
                    }
                    else if (c == 9)
                    {
                        IndexFood2.numTaco7++;
                    }

                    IndexFood2.numTaco++;
                }
                // The same code-to-CheckIdTaco mapping as above, now covering all seven codes.
                if (c == 3)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
                }
                else if (c == 4)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
                }
                else if (c == 5)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(6);
                }
                else if (c == 6)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(5);
                }
                else if (c == 7)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(4);
                }
                else if (c == 8)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(7);
                }
                else if (c == 9)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(8);
                }
                idFood[index] = c;
                break;
        }
    }
    /// <summary>
    /// Code 13 with the guacamole sprite, counted in numGuacamol without any cap.
    /// </summary>
    private void OrderGuacamole(GameObject obj, int index)
    {
        idFood[index] = 13;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.imgGuacamol;
        if (IndexFood2.isCall)
        {
            IndexFood2.numGuacamol++;
        }
    }
    /// <summary>
    /// Code 12 with the soda sprite of this restaurant, counted in IndexFood2.numCoca.
    /// </summary>
    private void OrderCocaMexican(GameObject obj, int index)
    {
        idFood[index] = 12;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.imgSoda1;
        if (IndexFood2.isCall)
        {
            IndexFood2.numCoca++;
        }
    }
    /// <summary>
    /// Vanilla slots store codes 1 to 5 with sprite ListVanilla[code − 1]. The IndexFood3 arrays
    /// use index 0 as the running total and indices 1 to 5 as per-variant counts, each compared
    /// with the matching entry of ArrayMaxVanilla.
    /// </summary>
    private void RandomVanilla(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 0:
                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[0];
                if (IndexFood3.isCall)
                {
                    // id 0 means only variant 1; the variant count and the total in slot 0 are
                    // both increased.
                    IndexFood3.ArrayNumVanilla[1]++;
                    IndexFood3.ArrayNumVanilla[0] += 1;
                }
                break;
            case 1:
                int a = UnityEngine.Random.Range(1, 6);
                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>() { 1, 2, 3, 4, 5 };
                    // The pool values equal their array indices, so Remove(i) drops exactly the
                    // variant whose count has reached its maximum.
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        a = listVanilla[random]; ;
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    // The restaurant 3 tutorial on level 71 forces variant 1 before counting.
                    if (TutorialRes3.isTutorial && GameSetting.Num_Levels == 71)
                    {
                        a = 1;
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[a]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }

                idFood[index] = a;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[a - 1];
                break;
            case 2:
                // Range(1, 6) gives 1 to 5. This is the result when counting is off.
                int b = UnityEngine.Random.Range(1, 6);
                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>() { 1, 2, 3, 4, 5 }; if (IndexFood3.isCall)
                    {
                        for (int i = 1; i < 6; i++)
                        {
                            if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                            {
                                listVanilla.Remove(i);
                            }
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        b = listVanilla[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[b]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }
                idFood[index] = b;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[b - 1];
                break;
            case 3:
                int c = UnityEngine.Random.Range(1, 6);
                List<int> listVanilla1 = new List<int>() { 1, 2, 3, 4, 5 };
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla1.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listVanilla1.Count);
                    if (listVanilla1.Count != 0)
                    {
                        c = listVanilla1[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[c]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }
                idFood[index] = c;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[c - 1];
                break;
            case 4:
                int d = UnityEngine.Random.Range(1, 6);
                List<int> listVanilla2 = new List<int>() { 1, 2, 3, 4, 5 };
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla2.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listVanilla2.Count);
                    if (listVanilla2.Count != 0)
                    {
                        d = listVanilla2[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[d]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }
                else
                {
                    // Without counting, this id draws only from variants 1, 4 and 5.
                    listVanilla2 = new List<int>() { 1, 4, 5 };
                    int random = UnityEngine.Random.Range(0, listVanilla2.Count);

                    d = listVanilla2[random];
                }
                idFood[index] = d;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[d - 1];
                break;
        }
    }
    /// <summary>
    /// Chocolate uses the same pool scheme as vanilla, but it stores code variant + 5, so variants
    /// 1 to 5 become codes 6 to 10 and stay apart from the vanilla codes. The sprite is still
    /// ListChocolate[variant − 1].
    /// </summary>
    private void RandomChocolate(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                // With id 1 only two chocolate variants are eligible: Range(1, 3) gives 1 or 2.
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood3.isCall)
                {
                    List<int> listChoco = new List<int>() { 1, 2 };
                    for (int i = 1; i < 3; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listChoco.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listChoco.Count);
                    if (listChoco.Count != 0)
                    {
                        a = listChoco[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[a]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }
                // For example, variant 2 is stored as code 7 and shown with ListChocolate[1].
                idFood[index] = a + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[a - 1];
                break;
            case 2:
                int b = UnityEngine.Random.Range(1, 6);
                if (IndexFood3.isCall)
                {
                    List<int> listChoco = new List<int>() { 1, 2, 3, 4, 5 };
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listChoco.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listChoco.Count);
                    if (listChoco.Count != 0)
                    {
                        b = listChoco[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[b]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }
                idFood[index] = b + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[b - 1];
                break;
            case 3:
                int c = UnityEngine.Random.Range(1, 6);
                List<int> listChoco1 = new List<int>() { 1, 2, 3, 4, 5 };
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listChoco1.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listChoco1.Count);
                    if (listChoco1.Count != 0)
                    {
                        c = listChoco1[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[c]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }
                idFood[index] = c + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[c - 1];
                break;
            case 4:
                int d = UnityEngine.Random.Range(1, 6);
                List<int> listChoco2 = new List<int>() { 1, 2, 3, 4, 5 };
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listChoco2.Remove(i);
                        }
                    }

                    int random = UnityEngine.Random.Range(0, listChoco2.Count);
                    if (listChoco2.Count != 0)
                    {
                        d = listChoco2[random];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[d]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }
                else
                {
                    // Without counting, this id draws only from chocolate variants 1 to 3.
                    listChoco2 = new List<int>() { 1, 2, 3 };
                    int random = UnityEngine.Random.Range(0, listChoco2.Count);

                    d = listChoco2[random];
                }
                idFood[index] = d + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[d - 1];
                break;
        }
    }
    /// <summary>
    /// Coffee is code 12, counted in numCoffe without a cap.
    /// </summary>
    private void OrderCoffe(GameObject obj, int index)
    {
        idFood[index] = 12;
        if (IndexFood3.isCall)
        {
            IndexFood3.numCoffe++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.coffe1;
    }
    /// <summary>
    /// The donut hole is code 11, counted in numHole without a cap.
    /// </summary>
    private void OrderDonutHole(GameObject obj, int index)
    {
        idFood[index] = 11;
        if (IndexFood3.isCall)
        {
            IndexFood3.numHole++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.donutHole;
    }
    /// <summary>
    /// Fish slots store codes 1 to 4 with sprite ListFoodFish[code − 1]. Counts go to the static
    /// IndexFood1 fields, and ResetRandom is called on the type itself.
    /// </summary>
    private void RandomFish(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 0:
                if (IndexFood1.isCall)
                {
                    IndexFood1.numFish++;
                    IndexFood1.numFish1++;
                }
                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[0];
                break;
            case 1:
                // Gives fish 1 or 2. The capped fallback below follows the same first-test-wins
                // rule as the two-variant taco case.
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood1.isCall)
                {
                    if (IndexFood1.numFish1 >= IndexFood1.maxFish1)
                    {
                        a = 2;
                    }
                    else if (IndexFood1.numFish2 >= IndexFood1.maxFish2)
                    {
                        a = 1;
                    }
                    if (a == 1)
                    {
                        IndexFood1.numFish1++;
                    }
                    else
                    {
                        IndexFood1.numFish2++;
                    }
                    IndexFood1.numFish++;

                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[a - 1];
                idFood[index] = a;
                break;
            case 2:
                // Range(1, 5) gives 1 to 4. This is the result when counting is off, or when every
                // fish is capped.
                int b = UnityEngine.Random.Range(1, 5);
                if (IndexFood1.isCall)
                {
                    List<int> listfood = new List<int>() { 1, 2, 3, 4 };
                    if (IndexFood1.numFish1 >= IndexFood1.maxFish1)
                    {
                        listfood.Remove(1);
                    }
                    if (IndexFood1.numFish2 >= IndexFood1.maxFish2)
                    {
                        listfood.Remove(2);
                    }
                    if (IndexFood1.numFish3 >= IndexFood1.maxFish3)
                    {
                        listfood.Remove(3);
                    }
                    if (IndexFood1.numFish4 >= IndexFood1.maxFish4)
                    {
                        listfood.Remove(4);
                    }

                    int random = UnityEngine.Random.Range(0, listfood.Count);
                    if (listfood.Count != 0)
                    {
                        b = listfood[random];
                    }
                    else
                    {
                        IndexFood1.ResetRandom();
                    }
                    if (b == 1)
                    {
                        IndexFood1.numFish1++;
                    }
                    else if (b == 2)
                    {
                        IndexFood1.numFish2++;
                    }
                    else if (b == 3)
                    {
                        IndexFood1.numFish3++;
                    }
                    else if (b == 4)
                    {
                        IndexFood1.numFish4++;
                    }
                    IndexFood1.numFish++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[b - 1];
                idFood[index] = b;
                break;
        }
    }
    /// <summary>
    /// Shrimp slots store codes 5 to 8, so they never clash with fish codes 1 to 4. The sprite
    /// index subtracts 5, so code 6 shows ListFoodLobster[1].
    /// </summary>
    private void RandomShrimp(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                idFood[index] = 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[0];
                if (IndexFood1.isCall)
                {
                    IndexFood1.numShrimp++;
                    IndexFood1.numShrimp1++;
                }
                break;
            case 2:
                // Range(5, 7) gives code 5 or 6.
                int a = UnityEngine.Random.Range(5, 7);
                if (IndexFood1.isCall)
                {
                    if (IndexFood1.numShrimp1 >= IndexFood1.maxShrimp1)
                    {
                        a = 6;
                    }
                    else if (IndexFood1.numShrimp2 >= IndexFood1.maxShrimp2)
                    {
                        a = 5;
                    }
                    if (a == 5)
                    {
                        IndexFood1.numShrimp1++;
                    }
                    else
                    {
                        IndexFood1.numShrimp2++;
                    }
                    IndexFood1.numShrimp++;

                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[a - 5];
                idFood[index] = a;
                break;
            case 3:
                // Range(5, 9) gives codes 5 to 8.
                int b = UnityEngine.Random.Range(5, 9);
                if (IndexFood1.isCall)
                {
                    List<int> listfood = new List<int>() { 5, 6, 7, 8 };
                    if (IndexFood1.numShrimp1 >= IndexFood1.maxShrimp1)
                    {
                        listfood.Remove(5);
                    }
                    if (IndexFood1.numShrimp2 >= IndexFood1.maxShrimp2)
                    {
                        listfood.Remove(6);
                    }
                    if (IndexFood1.numShrimp3 >= IndexFood1.maxShrimp3)
                    {
                        listfood.Remove(7);
                    }
                    if (IndexFood1.numShrimp4 >= IndexFood1.maxShrimp4)
                    {
                        listfood.Remove(8);
                    }
                    int random = UnityEngine.Random.Range(0, listfood.Count);
                    if (listfood.Count != 0)
                    {
                        b = listfood[random];
                    }
                    else
                    {
                        IndexFood1.ResetRandom();
                    }
                    if (b == 5)
                    {
                        IndexFood1.numShrimp1++;
                    }
                    else if (b == 6)
                    {
                        IndexFood1.numShrimp2++;
                    }
                    else if (b == 7)
                    {
                        IndexFood1.numShrimp3++;
                    }
                    else if (b == 8)
                    {
                        IndexFood1.numShrimp4++;
                    }
                    IndexFood1.numShrimp++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[b - 5];
                idFood[index] = b;
                break;
        }
    }
    /// <summary>
    /// Soup is code 10, counted in IndexFood1.numSoup.
    /// </summary>
    private void OrderSoup(GameObject obj, int index)
    {
        idFood[index] = 10;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.soup;
        if (IndexFood1.isCall)
        {
            IndexFood1.numSoup++;
        }
    }
    /// <summary>
    /// The drink is code 9, counted in IndexFood1.numCoca.
    /// </summary>
    private void OrderCoca(GameObject obj, int index)
    {
        idFood[index] = 9;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.soda1;
        if (IndexFood1.isCall)
        {
            IndexFood1.numCoca++;
        }
    }
    /// <summary>
    /// Sushi slots set no sprite here. The final code is written into the slot's
    /// SushiOrder.numSushi. Codes are base + 8 × half, where half is 0 or 1, so bases 1 to 8 map to
    /// either 1–8 or 9–16. Each case widens the set of bases, and capped codes are removed when
    /// counting is on.
    /// </summary>
    private void RandomSushi(int id, GameObject obj, int index)
    {
        List<int> listsushi;
        switch (id)
        {
            case 1:
                idFood[index] = 1;

                if (IndexFood4.isCall)
                {
                    IndexFood4.numSushi++;
                    IndexFood4.numSushi1++;
                }
                break;
            case 2:
                int a = 1;
                // b is 0 or 1, so the code is 1 or 9 before the cap checks.
                int b = UnityEngine.Random.Range(0, 2);
                idFood[index] = a + 8 * b;
                if (IndexFood4.isCall)
                {
                    // If code 1 is capped the slot becomes 9; otherwise, if 9 is capped, it
                    // becomes 1. The value left in the slot is the one counted below.
                    if (IndexFood4.numSushi1 >= IndexFood4.maxSushi1)
                    {
                        idFood[index] = 9;
                    }
                    else if (IndexFood4.numSushi9 >= IndexFood4.maxSushi9)
                    {
                        idFood[index] = 1;
                    }
                    if (idFood[index] == 1)
                    {
                        IndexFood4.numSushi1++;
                    }
                    else
                    {
                        IndexFood4.numSushi9++;
                    }
                    IndexFood4.numSushi++;
                }
                break;
            case 3:
                // Unrestricted first guess: base 1 or 3 plus 0 or 8, giving 1, 3, 9 or 11. It
                // stays in place when counting is off.
                listsushi = new List<int>() { 1, 3 };
                int c = UnityEngine.Random.Range(0, listsushi.Count);
                int d = listsushi[c];
                int e = UnityEngine.Random.Range(0, 2);
                idFood[index] = d + 8 * e; ;
                if (IndexFood4.isCall)
                {
                    // With counting on, the same four codes are rebuilt as a pool and capped codes
                    // are removed. If the pool empties, the unrestricted guess already in the slot
                    // is kept and counted.
                    listsushi = new List<int>() { 1, 3, 9, 11 };
                    if (IndexFood4.numSushi1 >= IndexFood4.maxSushi1)
                    {
                        listsushi.Remove(1);
                    }
                    if (IndexFood4.numSushi3 >= IndexFood4.maxSushi3)
                    {
                        listsushi.Remove(3);
                    }
                    if (IndexFood4.numSushi9 >= IndexFood4.maxSushi9)
                    {
                        listsushi.Remove(9);
                    }
                    if (IndexFood4.numSushi11 >= IndexFood4.maxSushi11)
                    {
                        listsushi.Remove(11);
                    }
                    int g = UnityEngine.Random.Range(0, listsushi.Count);

                    if (listsushi.Count != 0)
                    {
                        idFood[index] = listsushi[g];
                    }
                    else
                    {
                        IndexFood4.instance.ResetRandom();
                    }
                    if (idFood[index] == 1)
                    {
                        IndexFood4.numSushi1++;
                    }
                    else if (idFood[index] == 3)
                    {
                        IndexFood4.numSushi3++;
                    }
                    else if (idFood[index] == 9)
                    {
                        IndexFood4.numSushi9++;
                    }
                    else if (idFood[index] == 11)
                    {
                        IndexFood4.numSushi11++;
                    }
                    IndexFood4.numSushi++;
                }
                break;
            case 4:
                // Bases 1, 3, 5 and 7 with an optional +8 give the odd codes 1 to 15. For example,
                // base 5 with half 1 gives 13.
                listsushi = new List<int>() { 1, 3, 5, 7 };
                int h = UnityEngine.Random.Range(0, listsushi.Count);
                int i = listsushi[h];
                int j = UnityEngine.Random.Range(0, 2);
                idFood[index] = i + 8 * j; ;
                if (IndexFood4.isCall)
                {
                    listsushi = new List<int>() { 1, 3, 5, 7, 9, 11, 13, 15 };
                    if (IndexFood4.numSushi1 >= IndexFood4.maxSushi1)
                    {
                        listsushi.Remove(1);
                    }
                    if (IndexFood4.numSushi3 >= IndexFood4.maxSushi3)
                    {
                        listsushi.Remove(3);
                    }
                    if (IndexFood4.numSushi5 >= IndexFood4.maxSushi5)
                    {
                        listsushi.Remove(5);
                    }
                    if (IndexFood4.numSushi7 >= IndexFood4.maxSushi7)
                    {
                        listsushi.Remove(7);
                    }
                    if (IndexFood4.numSushi9 >= IndexFood4.maxSushi9)
                    {
                        listsushi.Remove(9);
                    }
                    if (IndexFood4.numSushi11 >= IndexFood4.maxSushi11)
                    {
                        listsushi.Remove(11);
                    }
                    if (IndexFood4.numSushi13 >= IndexFood4.maxSushi13)
                    {
                        listsushi.Remove(13);
                    }
                    if (IndexFood4.numSushi15 >= IndexFood4.maxSushi15)
                    {
                        listsushi.Remove(15);
                    }
                    int k = UnityEngine.Random.Range(0, listsushi.Count);

                    if (listsushi.Count != 0)
                    {
                        idFood[index] = listsushi[k];
                    }
                    else
                    {
                        IndexFood4.instance.ResetRandom();
                    }
                    if (idFood[index] == 1)
                    {
                        IndexFood4.numSushi1++;
                    }
                    else if (idFood[index] == 3)
                    {
                        IndexFood4.numSushi3++;
                    }
                    else if (idFood[index] == 5)
                    {
                        IndexFood4.numSushi5++;
                    }
                    else if (idFood[index] == 7)
                    {
                        IndexFood4.numSushi7++;
                    }
                    else if (idFood[index] == 9)
                    {
                        IndexFood4.numSushi9++;
                    }
                    else if (idFood[index] == 11)
                    {
                        IndexFood4.numSushi11++;
                    }
                    else if (idFood[index] == 13)
                    {
                        IndexFood4.numSushi13++;
                    }
                    else if (idFood[index] == 15)
                    {
                        IndexFood4.numSushi15++;
                    }

                    // Only this case also adds to numSushi31.
                    IndexFood4.numSushi31++;
                    IndexFood4.numSushi++;
                }
                break;
            case 5:
                // Range(1, 9) gives bases 1 to 8, so with the +8 option every code from 1 to 16 is
                // possible.
                int l = UnityEngine.Random.Range(1, 9);
                int m = UnityEngine.Random.Range(0, 2);
                idFood[index] = l + 8 * m;
                if (IndexFood4.isCall)
                {
                    listsushi = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
                    if (IndexFood4.numSushi1 >= IndexFood4.maxSushi1)
                    {
                        listsushi.Remove(1);
                    }
                    if (IndexFood4.numSushi2 >= IndexFood4.maxSushi2)
                    {
                        listsushi.Remove(2);
                    }
                    if (IndexFood4.numSushi3 >= IndexFood4.maxSushi3)
                    {
                        listsushi.Remove(3);
                    }
                    if (IndexFood4.numSushi4 >= IndexFood4.maxSushi4)
                    {
                        listsushi.Remove(4);
                    }
                    if (IndexFood4.numSushi5 >= IndexFood4.maxSushi5)
                    {
                        listsushi.Remove(5);
                    }
                    if (IndexFood4.numSushi6 >= IndexFood4.maxSushi6)
                    {
                        listsushi.Remove(6);
                    }
                    if (IndexFood4.numSushi7 >= IndexFood4.maxSushi7)
                    {
                        listsushi.Remove(7);
                    }
                    if (IndexFood4.numSushi8 >= IndexFood4.maxSushi8)
                    {
                        listsushi.Remove(8);
                    }
                    if (IndexFood4.numSushi9 >= IndexFood4.maxSushi9)
                    {
                        listsushi.Remove(9);
                    }
                    if (IndexFood4.numSushi10 >= IndexFood4.maxSushi10)
                    {
                        listsushi.Remove(10);
                    }
                    if (IndexFood4.numSushi11 >= IndexFood4.maxSushi11)
                    {
                        listsushi.Remove(11);
                    }
                    if (IndexFood4.numSushi12 >= IndexFood4.maxSushi12)
                    {
                        listsushi.Remove(12);
                    }
                    if (IndexFood4.numSushi13 >= IndexFood4.maxSushi13)
                    {
                        listsushi.Remove(13);
                    }
                    if (IndexFood4.numSushi14 >= IndexFood4.maxSushi14)
                    {
                        listsushi.Remove(14);
                    }
                    if (IndexFood4.numSushi15 >= IndexFood4.maxSushi15)
                    {
                        listsushi.Remove(15);
                    }
                    if (IndexFood4.numSushi16 >= IndexFood4.maxSushi16)
                    {
                        listsushi.Remove(16);
                    }

                    int n = UnityEngine.Random.Range(0, listsushi.Count);
                    if (listsushi.Count != 0)
                    {
                        idFood[index] = listsushi[n];
                    }
                    else
                    {
                        IndexFood4.instance.ResetRandom();

                    }
                    if (idFood[index] == 1)
                    {
                        IndexFood4.numSushi1++;
                    }
                    else if (idFood[index] == 2)
                    {
                        IndexFood4.numSushi2++;
                    }
                    else if (idFood[index] == 3)
                    {
                        IndexFood4.numSushi3++;
                    }
                    else if (idFood[index] == 4)
                    {
                        IndexFood4.numSushi4++;
                    }
                    else if (idFood[index] == 5)
                    {
                        IndexFood4.numSushi5++;
                    }
                    else if (idFood[index] == 6)
                    {
                        IndexFood4.numSushi6++;
                    }
                    else if (idFood[index] == 7)
                    {
                        IndexFood4.numSushi7++;
                    }
                    else if (idFood[index] == 8)
                    {
                        IndexFood4.numSushi8++;
                    }
                    else if (idFood[index] == 9)
                    {
                        IndexFood4.numSushi9++;
                    }
                    else if (idFood[index] == 10)
                    {
                        IndexFood4.numSushi10++;
                    }
                    else if (idFood[index] == 11)
                    {
                        IndexFood4.numSushi11++;
                    }
                    else if (idFood[index] == 12)
                    {
                        IndexFood4.numSushi12++;
                    }
                    else if (idFood[index] == 13)
                    {
                        IndexFood4.numSushi13++;
                    }
                    else if (idFood[index] == 14)
                    {
                        IndexFood4.numSushi14++;
                    }
                    else if (idFood[index] == 15)
                    {
                        IndexFood4.numSushi15++;
                    }
                    else if (idFood[index] == 16)
                    {
                        IndexFood4.numSushi16++;
                    }
                    IndexFood4.numSushi++;
                }
                break;
        }
        // Runs after every case, and also when id matches none, in which case it passes on
        // whatever code the slot already held.
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<SushiOrder>().numSushi = idFood[index];
    }
    /// <summary>
    /// Two soups, codes 33 and 34. Sprites come from FoodManage4's atlas by key, with
    /// GameSetting.PanSoupUp passed along.
    /// </summary>
    private void RandomSoup(int id, GameObject obj, int index)
    {

        switch (id)
        {
            case 1:
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                idFood[index] = 33;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numSoup1++;
                    IndexFood4.numSoup++;
                }
                break;
            case 2:
                // Soup 1 or 2. Capped fallback: if soup 1 is full use 2, otherwise if soup 2 is
                // full use 1.
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood4.isCall)
                {
                    if (IndexFood4.numSoup1 >= IndexFood4.maxSoup1)
                    {
                        a = 2;
                    }
                    else if (IndexFood4.numSoup2 >= IndexFood4.maxSoup2)
                    {
                        a = 1;
                    }
                    if (a == 1)
                    {
                        IndexFood4.numSoup1++;
                    }
                    else
                    {
                        IndexFood4.numSoup2++;
                    }
                    IndexFood4.numSoup++;
                }
                if (a == 1)
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                    idFood[index] = 33;
                }
                else
                {
                    obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage4.instance.GetSPriteAtlas("soup-2", GameSetting.PanSoupUp);
                    idFood[index] = 34;
                }
                break;
        }
    }

    /// <summary>
    /// Pizza slots store codes 1 to 12. No sprite is set here; the code is written into
    /// PizzaOrder.numPizza at the end. The usual capped-pool scheme applies, with ResetRandom
    /// called on IndexFood6 itself.
    /// </summary>
    private void RandomPizza(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                idFood[index] = 1;
                if (IndexFood6.isCall)
                {
                    IndexFood6.numPizza1++;
                    IndexFood6.numPizza++;
                }
                break;
            case 2:
                // Range(1, 4) gives 1 to 3.
                int a = UnityEngine.Random.Range(1, 4);
                if (IndexFood6.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        listPizza.Remove(3);
                    }

                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        a = listPizza[random];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (a == 1)
                    {
                        IndexFood6.numPizza1++;
                    }
                    else if (a == 2)
                    {
                        IndexFood6.numPizza2++;
                    }
                    else if (a == 3)
                    {
                        IndexFood6.numPizza3++;
                    }
                    IndexFood6.numPizza++;
                }
                idFood[index] = a;
                break;
            case 3:
                int b = UnityEngine.Random.Range(1, 6);
                if (IndexFood6.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3, 4, 5 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        listPizza.Remove(3);
                    }
                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        listPizza.Remove(4);
                    }
                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        listPizza.Remove(5);
                    }

                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        b = listPizza[random];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (b == 1)
                    {
                        IndexFood6.numPizza1++;
                    }
                    else if (b == 2)
                    {
                        IndexFood6.numPizza2++;
                    }
                    else if (b == 3)
                    {
                        IndexFood6.numPizza3++;
                    }
                    else if (b == 4)
                    {
                        IndexFood6.numPizza4++;
                    }
                    else if (b == 5)
                    {
                        IndexFood6.numPizza5++;
                    }
                    IndexFood6.numPizza++;
                }
                idFood[index] = b;
                break;
            case 4:
                int c = UnityEngine.Random.Range(1, 9);
                if (IndexFood6.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        listPizza.Remove(3);
                    }
                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        listPizza.Remove(4);
                    }
                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        listPizza.Remove(5);
                    }
                    if (IndexFood6.numPizza6 >= IndexFood6.maxPizza6)
                    {
                        listPizza.Remove(6);
                    }
                    if (IndexFood6.numPizza7 >= IndexFood6.maxPizza7)
                    {
                        listPizza.Remove(7);
                    }
                    if (IndexFood6.numPizza8 >= IndexFood6.maxPizza8)
                    {
                        listPizza.Remove(8);
                    }

                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        c = listPizza[random];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (c == 1)
                    {
                        IndexFood6.numPizza1++;
                    }
                    else if (c == 2)
                    {
                        IndexFood6.numPizza2++;
                    }
                    else if (c == 3)
                    {
                        IndexFood6.numPizza3++;
                    }
                    else if (c == 4)
                    {
                        IndexFood6.numPizza4++;
                    }
                    else if (c == 5)
                    {
                        IndexFood6.numPizza5++;
                    }
                    else if (c == 6)
                    {
                        IndexFood6.numPizza6++;
                    }
                    else if (c == 7)
                    {
                        IndexFood6.numPizza7++;
                    }
                    else if (c == 8)
                    {
                        IndexFood6.numPizza8++;
                    }
                    IndexFood6.numPizza++;
                }
                idFood[index] = c;
                break;
            case 5:
                // Range(1, 13) gives codes 1 to 12.
                int d = UnityEngine.Random.Range(1, 13);
                if (IndexFood6.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        listPizza.Remove(3);
                    }
                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        listPizza.Remove(4);
                    }
                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        listPizza.Remove(5);
                    }
                    if (IndexFood6.numPizza6 >= IndexFood6.maxPizza6)
                    {
                        listPizza.Remove(6);
                    }
                    if (IndexFood6.numPizza7 >= IndexFood6.maxPizza7)
                    {
                        listPizza.Remove(7);
                    }
                    if (IndexFood6.numPizza8 >= IndexFood6.maxPizza8)
                    {
                        listPizza.Remove(8);
                    }
                    if (IndexFood6.numPizza9 >= IndexFood6.maxPizza9)
                    {
                        listPizza.Remove(9);
                    }
                    if (IndexFood6.numPizza10 >= IndexFood6.maxPizza10)
                    {
                        listPizza.Remove(10);
                    }
                    if (IndexFood6.numPizza11 >= IndexFood6.maxPizza11)
                    {
                        listPizza.Remove(11);
                    }
                    if (IndexFood6.numPizza12 >= IndexFood6.maxPizza12)
                    {
                        listPizza.Remove(12);
                    }
                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        d = listPizza[random];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (d == 1)
                    {
                        IndexFood6.numPizza1++;
                    }
                    else if (d == 2)
                    {
                        IndexFood6.numPizza2++;
                    }
                    else if (d == 3)
                    {
                        IndexFood6.numPizza3++;
                    }
                    else if (d == 4)
                    {
                        IndexFood6.numPizza4++;
                    }
                    else if (d == 5)
                    {
                        IndexFood6.numPizza5++;
                    }
                    else if (d == 6)
                    {
                        IndexFood6.numPizza6++;
                    }
                    else if (d == 7)
                    {
                        IndexFood6.numPizza7++;
                    }
                    else if (d == 8)
                    {
                        IndexFood6.numPizza8++;
                    }
                    else if (d == 9)
                    {
                        IndexFood6.numPizza9++;
                    }
                    else if (d == 10)
                    {
                        IndexFood6.numPizza10++;
                    }
                    else if (d == 11)
                    {
                        IndexFood6.numPizza11++;
                    }
                    else if (d == 12)
                    {
                        IndexFood6.numPizza12++;
                    }
                    IndexFood6.numPizza++;
                }
                idFood[index] = d;
                break;
        }
        // Applied after every case, including an id that matches none.
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<PizzaOrder>().numPizza = idFood[index];
    }
    /// <summary>
    /// Chicken is code 14, counted in numChicken.
    /// </summary>
    private void OrderChicken(GameObject obj, int index)
    {
        idFood[index] = 14;
        if (IndexFood6.isCall)
        {
            IndexFood6.numChicken++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager6.instance._orderChicken;
    }
    /// <summary>
    /// The pizza restaurant's drink is code 13, counted in IndexFood6.numCoca.
    /// </summary>
    private void OrderSodaPizza(GameObject obj, int index)
    {
        idFood[index] = 13;
        if (IndexFood6.isCall)
        {
            IndexFood6.numCoca++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager6.instance._soda;
    }

    /// <summary>
    /// Sandwich slots store codes 1 to 7, with no sprite set here. The code goes to
    /// SubwayOrder.numSubway at the end, and the pool grows with id.
    /// </summary>
    private void RandomSubway(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                idFood[index] = 1;
                if (IndexFood7.isCall)
                {
                    IndexFood7.numSubway1++;
                    IndexFood7.numSubway++;
                }
                break;
            case 2:
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood7.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2 };
                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        listPizza.Remove(2);
                    }

                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        a = listPizza[random];
                    }
                    else
                    {
                        IndexFood7.ResetRandom();
                    }
                    // During the restaurant 7 tutorial, this case always yields code 2. The
                    // override comes before counting.
                    if (TutorialRes7.isTutorial)
                    {
                        a = 2;
                    }
                    if (a == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (a == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    IndexFood7.numSubway++;
                }
                idFood[index] = a;
                break;
            case 3:
                int b = UnityEngine.Random.Range(1, 5);
                if (IndexFood7.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3, 4 };
                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood7.numSubway3 >= IndexFood7.maxSubway3)
                    {
                        listPizza.Remove(3);
                    }
                    if (IndexFood7.numSubway4 >= IndexFood7.maxSubway4)
                    {
                        listPizza.Remove(4);
                    }


                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        b = listPizza[random];
                    }
                    else
                    {
                        IndexFood7.ResetRandom();
                    }
                    if (b == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (b == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    else if (b == 3)
                    {
                        IndexFood7.numSubway3++;
                    }
                    else if (b == 4)
                    {
                        IndexFood7.numSubway4++;
                    }
                    IndexFood7.numSubway++;
                }
                idFood[index] = b;
                break;
            case 4:
                int c = UnityEngine.Random.Range(1, 8);
                if (IndexFood7.isCall)
                {
                    List<int> listPizza = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };
                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        listPizza.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        listPizza.Remove(2);
                    }
                    if (IndexFood7.numSubway3 >= IndexFood7.maxSubway3)
                    {
                        listPizza.Remove(3);
                    }
                    if (IndexFood7.numSubway4 >= IndexFood7.maxSubway4)
                    {
                        listPizza.Remove(4);
                    }
                    if (IndexFood7.numSubway5 >= IndexFood7.maxSubway5)
                    {
                        listPizza.Remove(5);
                    }
                    if (IndexFood7.numSubway6 >= IndexFood7.maxSubway6)
                    {
                        listPizza.Remove(6);
                    }
                    if (IndexFood7.numSubway7 >= IndexFood7.maxSubway7)
                    {
                        listPizza.Remove(7);
                    }

                    int random = UnityEngine.Random.Range(0, listPizza.Count);
                    if (listPizza.Count != 0)
                    {
                        c = listPizza[random];
                    }
                    else
                    {
                        IndexFood7.ResetRandom();
                    }
                    if (c == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (c == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    else if (c == 3)
                    {
                        IndexFood7.numSubway3++;
                    }
                    else if (c == 4)
                    {
                        IndexFood7.numSubway4++;
                    }
                    else if (c == 5)
                    {
                        IndexFood7.numSubway5++;
                    }
                    else if (c == 6)
                    {
                        IndexFood7.numSubway6++;
                    }
                    else if (c == 7)
                    {
                        IndexFood7.numSubway7++;
                    }
                    IndexFood7.numSubway++;
                }
                idFood[index] = c;
                break;
        }
        // Written even when no case matched, passing on the slot's previous code.
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<SubwayOrder>().numSubway = idFood[index];
    }
    /// <summary>
    /// The donut is code 8, counted in IndexFood7.numDonut.
    /// </summary>
    private void OrderDonut7(GameObject obj, int index)
    {
        idFood[index] = 8;
        if (IndexFood7.isCall)
        {
            IndexFood7.numDonut++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.donutDone;
    }
    /// <summary>
    /// The drink is code 9, counted in IndexFood7.numCoca.
    /// </summary>
    private void OrderSoda7(GameObject obj, int index)
    {
        idFood[index] = 9;
        if (IndexFood7.isCall)
        {
            IndexFood7.numCoca++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.soda1;
    }
    /// <summary>
    /// Soup is code 10, counted in IndexFood7.numSoup.
    /// </summary>
    private void OrderSoup7(GameObject obj, int index)
    {
        idFood[index] = 10;
        if (IndexFood7.isCall)
        {
            IndexFood7.numSoup++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.soup;
    }
    /// <summary>
    /// Cake slots store codes 2, 3, 9, 10, 11 or 12, indexed straight into ArrayNumCake and
    /// ArrayMaxCake, where index 0 is the total. Each case adds one more code to the pool. The code
    /// goes to CakeImage.numCake at the end.
    /// </summary>
    private void RandomCake(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 0:
                // Starts at 0. Without counting, or with code 11 capped and no tutorial, the slot
                // is recorded as 0.
                int a = 0;
                if (IndexFood8.isCall)
                {
                    // A one-item pool: code 11 remains only while it is under its cap.
                    List<int> listChoco = new List<int>() { 11 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listChoco.Remove(11);
                    }
                    int random = UnityEngine.Random.Range(0, listChoco.Count);
                    if (listChoco.Count != 0)
                    {
                        a = listChoco[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    // The restaurant 8 tutorial forces code 11 even when it is capped.
                    if (TutorialRes8.isTutorial)
                    {
                        a = 11;
                    }
                    if (a == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }

                    // The total rises on every call with counting on, even when no code was
                    // picked.
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                idFood[index] = a;
                break;
            case 1:
                int b = 0;
                if (IndexFood8.isCall)
                {
                    List<int> listCake = new List<int>() { 3, 11 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listCake.Remove(11);
                    }
                    if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
                    {
                        listCake.Remove(3);
                    }
                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    if (listCake.Count != 0)
                    {
                        b = listCake[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    if (b == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }
                    else if (b == 3)
                    {
                        IndexFood8.ArrayNumCake[3] += 1;
                    }
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                idFood[index] = b;
                break;
            case 2:
                int c = 0;
                if (IndexFood8.isCall)
                {
                    List<int> listCake = new List<int>() { 3, 11, 10 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listCake.Remove(11);
                    }
                    if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
                    {
                        listCake.Remove(3);
                    }
                    if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
                    {
                        listCake.Remove(10);
                    }

                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    if (listCake.Count != 0)
                    {
                        c = listCake[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    if (c == 10)
                    {
                        IndexFood8.ArrayNumCake[10] += 1;
                    }
                    else if (c == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }
                    else if (c == 3)
                    {
                        IndexFood8.ArrayNumCake[3] += 1;
                    }
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                idFood[index] = c;
                break;
            case 3:
                int d = 0;
                if (IndexFood8.isCall)
                {
                    List<int> listCake = new List<int>() { 3, 11, 10, 2 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listCake.Remove(11);
                    }
                    if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
                    {
                        listCake.Remove(3);
                    }
                    if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
                    {
                        listCake.Remove(10);
                    }
                    if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
                    {
                        listCake.Remove(2);
                    }

                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    if (listCake.Count != 0)
                    {
                        d = listCake[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    if (d == 10)
                    {
                        IndexFood8.ArrayNumCake[10] += 1;
                    }
                    else if (d == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }
                    else if (d == 3)
                    {
                        IndexFood8.ArrayNumCake[3] += 1;
                    }
                    else if (d == 2)
                    {
                        IndexFood8.ArrayNumCake[2] += 1;
                    }
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                idFood[index] = d;
                break;
            case 4:
                int e = 0;
                if (IndexFood8.isCall)
                {
                    List<int> listCake = new List<int>() { 3, 11, 10, 2, 12 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listCake.Remove(11);
                    }
                    if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
                    {
                        listCake.Remove(3);
                    }
                    if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
                    {
                        listCake.Remove(10);
                    }
                    if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
                    {
                        listCake.Remove(2);
                    }
                    if (IndexFood8.ArrayNumCake[12] >= IndexFood8.ArrayMaxCake[12])
                    {
                        listCake.Remove(12);
                    }

                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    if (listCake.Count != 0)
                    {
                        e = listCake[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    if (e == 10)
                    {
                        IndexFood8.ArrayNumCake[10] += 1;
                    }
                    else if (e == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }
                    else if (e == 3)
                    {
                        IndexFood8.ArrayNumCake[3] += 1;
                    }
                    else if (e == 2)
                    {
                        IndexFood8.ArrayNumCake[2] += 1;
                    }
                    else if (e == 12)
                    {
                        IndexFood8.ArrayNumCake[12] += 1;
                    }
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                idFood[index] = e;
                break;
            case 5:
                int f = 0;
                if (IndexFood8.isCall)
                {
                    //^ Random 6 Món 
                    List<int> listCake = new List<int>() { 3, 11, 10, 2, 12, 9 };
                    if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
                    {
                        listCake.Remove(11);
                    }
                    if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
                    {
                        listCake.Remove(3);
                    }
                    if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
                    {
                        listCake.Remove(10);
                    }
                    if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
                    {
                        listCake.Remove(2);
                    }
                    if (IndexFood8.ArrayNumCake[12] >= IndexFood8.ArrayMaxCake[12])
                    {
                        listCake.Remove(12);
                    }
                    if (IndexFood8.ArrayNumCake[9] >= IndexFood8.ArrayMaxCake[9])
                    {
                        listCake.Remove(9);
                    }

                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    if (listCake.Count != 0)
                    {
                        f = listCake[random];
                    }
                    else
                    {
                        IndexFood8.ResetRandom();
                    }
                    if (f == 10)
                    {
                        IndexFood8.ArrayNumCake[10] += 1;
                    }
                    else if (f == 11)
                    {
                        IndexFood8.ArrayNumCake[11] += 1;
                    }
                    else if (f == 3)
                    {
                        IndexFood8.ArrayNumCake[3] += 1;
                    }
                    else if (f == 2)
                    {
                        IndexFood8.ArrayNumCake[2] += 1;
                    }
                    else if (f == 12)
                    {
                        IndexFood8.ArrayNumCake[12] += 1;
                    }
                    else if (f == 9)
                    {
                        IndexFood8.ArrayNumCake[9]++;
                    }
                    IndexFood8.ArrayNumCake[0] += 1;
                }
                else
                {
                    // Only id 5 has a fallback without counting: a uniform pick among all six cake
                    // codes.
                    List<int> listCake = new List<int>() { 3, 11, 10, 2, 12, 9 };
                    int random = UnityEngine.Random.Range(0, listCake.Count);
                    f = listCake[random];
                }
                idFood[index] = f;
                break;
        }
        // Written for every id, including ids that left the slot at 0.
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<CakeImage>().numCake = idFood[index];
    }
    /// <summary>
    /// The cannoli is code 13, counted in numCanolli.
    /// </summary>
    private void OrderCanolli(GameObject obj, int index)
    {
        idFood[index] = 13;
        if (IndexFood8.isCall)
        {
            IndexFood8.numCanolli++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager8.intance.canolli;
    }

    /// <summary>
    /// Cream is code 14, counted in numCream.
    /// </summary>
    private void OrderCream(GameObject obj, int index)
    {
        idFood[index] = 14;
        if (IndexFood8.isCall)
        {
            IndexFood8.numCream++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager8.intance.cream1;
    }

    /// <summary>
    /// Waffle slots store codes 1 to 3, counted in ArrayNumWaffle, where index 0 is the total. The
    /// code goes to WaffleOrder.idFood.
    /// </summary>
    private void RandomWaffleRes9(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 0:
                idFood[index] = 1;
                if (IndexFood9.isCall)
                {
                    IndexFood9.ArrayNumWaffle[0]++;
                    IndexFood9.ArrayNumWaffle[1]++;
                }
                break;
            case 1:
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood9.isCall)
                {
                    List<int> listWaffle = new List<int>() { 1, 2 };
                    if (IndexFood9.ArrayNumWaffle[1] >= IndexFood9.ArrayMaxWaffle[1])
                    {
                        listWaffle.Remove(1);
                    }
                    if (IndexFood9.ArrayNumWaffle[2] >= IndexFood9.ArrayMaxWaffle[2])
                    {
                        listWaffle.Remove(2);
                    }

                    int random = UnityEngine.Random.Range(0, listWaffle.Count);
                    if (listWaffle.Count != 0)
                    {
                        a = listWaffle[random];
                    }
                    else
                    {
                        IndexFood9.ResetRandom();
                    }
                    // The chosen code is counted directly as an array index. With an empty pool,
                    // the unrestricted pick is counted.
                    IndexFood9.ArrayNumWaffle[a]++;
                    IndexFood9.ArrayNumWaffle[0] += 1;
                }
                idFood[index] = a;
                break;
            case 2:
                int b = UnityEngine.Random.Range(1, 4);
                if (IndexFood9.isCall)
                {
                    List<int> listWaffle = new List<int>() { 1, 2, 3 };
                    if (IndexFood9.ArrayNumWaffle[1] >= IndexFood9.ArrayMaxWaffle[1])
                    {
                        listWaffle.Remove(1);
                    }
                    if (IndexFood9.ArrayNumWaffle[2] >= IndexFood9.ArrayMaxWaffle[2])
                    {
                        listWaffle.Remove(2);
                    }
                    if (IndexFood9.ArrayNumWaffle[3] >= IndexFood9.ArrayMaxWaffle[3])
                    {
                        listWaffle.Remove(3);
                    }

                    int random = UnityEngine.Random.Range(0, listWaffle.Count);
                    if (listWaffle.Count != 0)
                    {
                        b = listWaffle[random];
                    }
                    else
                    {
                        IndexFood9.ResetRandom();
                    }
                    IndexFood9.ArrayNumWaffle[b]++;
                    IndexFood9.ArrayNumWaffle[0] += 1;
                }
                idFood[index] = b;
                break;
        }
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<WaffleOrder>().idFood = idFood[index];
    }

    /// <summary>
    /// Cookie slots store variant + 3, so variants 1 to 3 become codes 4 to 6, after the waffle
    /// codes. The counters still use the variant number as the index.
    /// </summary>
    private void RandomCookieRes9(int id, GameObject obj, int index)
    {
        switch (id)
        {
            case 1:
                idFood[index] = 4;
                if (IndexFood9.isCall)
                {
                    IndexFood9.ArrayNumCookie[1]++;
                    IndexFood9.ArrayNumCookie[0] += 1;
                }
                break;
            case 2:
                int a = UnityEngine.Random.Range(1, 3);
                if (IndexFood9.isCall)
                {
                    List<int> listCookie = new List<int>() { 1, 2 };
                    if (IndexFood9.ArrayNumCookie[1] >= IndexFood9.ArrayMaxCookie[1])
                    {
                        listCookie.Remove(1);
                    }
                    if (IndexFood9.ArrayNumCookie[2] >= IndexFood9.ArrayMaxCookie[2])
                    {
                        listCookie.Remove(2);
                    }

                    int random = UnityEngine.Random.Range(0, listCookie.Count);
                    if (listCookie.Count != 0)
                    {
                        a = listCookie[random];
                    }
                    else
                    {
                        IndexFood9.ResetRandom();
                    }
                    IndexFood9.ArrayNumCookie[a]++;
                    IndexFood9.ArrayNumCookie[0] += 1;
                }
                // For example, variant 2 is counted in ArrayNumCookie[2] and stored as code 5.
                idFood[index] = a + 3;
                break;
            case 3:
                int b = UnityEngine.Random.Range(1, 4);
                if (IndexFood9.isCall)
                {
                    List<int> listCookie = new List<int>() { 1, 2, 3 };
                    if (IndexFood9.ArrayNumCookie[1] >= IndexFood9.ArrayMaxCookie[1])
                    {
                        listCookie.Remove(1);
                    }
                    if (IndexFood9.ArrayNumCookie[2] >= IndexFood9.ArrayMaxCookie[2])
                    {
                        listCookie.Remove(2);
                    }
                    if (IndexFood9.ArrayNumCookie[3] >= IndexFood9.ArrayMaxCookie[3])
                    {
                        listCookie.Remove(3);
                    }

                    int random = UnityEngine.Random.Range(0, listCookie.Count);
                    if (listCookie.Count != 0)
                    {
                        b = listCookie[random];
                    }
                    else
                    {
                        IndexFood9.ResetRandom();
                    }
                    IndexFood9.ArrayNumCookie[b]++;
                    IndexFood9.ArrayNumCookie[0] += 1;
                }
                idFood[index] = b + 3;
                break;
        }
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<CookieOrder>().idFood = idFood[index];
    }
    /// <summary>
    /// Beer is code 7, counted in numBeer.
    /// </summary>
    private void OrderBeer(GameObject obj, int index)
    {
        idFood[index] = 7;
        if (IndexFood9.isCall)
        {
            IndexFood9.numBeer++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager9.instance.beer;
    }
    #endregion

    #region Số ngẫu nhiên
    /// <summary>
    /// Shared by every customer, so consecutive orders from different customers are compared with
    /// each other.
    /// </summary>
    static int lastRandomNumber;
    //khong trùng với số đã random
    public static int generateRandomNumber(int min, int max)
    {
        // Draws from min to max − 1 and draws again, recursively, while the result equals the
        // previous value returned. The fallback in ShowOrder therefore never gives two consecutive
        // customers the same combo.
        int randnum = UnityEngine.Random.Range(min, max);
        if (randnum == lastRandomNumber)
            return generateRandomNumber(min, max);
        lastRandomNumber = randnum;
        return randnum;
    }

    /// <summary>
    /// Draws a remaining combo number from IndexFood.listOrderFood. ShowOrder1 removes each drawn
    /// number, so combos are not repeated until the list is emptied and ResetRandom is called. With
    /// an empty list it falls back to a uniform 1 to NUM_FOOD.
    /// </summary>
    private int randomFood1()
    {
        if (IndexFood.listOrderFood.Count > 0)
        {
            int b = UnityEngine.Random.Range(0, IndexFood.listOrderFood.Count);
            // In the happy-hour boost tutorial on saved level 10, the first three customers take
            // list positions 2, 3 and 4 instead of a random one, and countCus advances on every
            // call.
            if (PlayerPrefs.GetInt("Levels") == 10 && TutorialBoostGamePlay.HasTutorial("TutorialBoostHappyHour"))
            {
                if (TutorialBoostGamePlay.countCus == 0)
                {
                    b = 2;
                }
                if (TutorialBoostGamePlay.countCus == 1)
                {
                    b = 3;
                }
                if (TutorialBoostGamePlay.countCus == 2)
                {
                    b = 4;
                }
                TutorialBoostGamePlay.countCus += 1;
            }
            return IndexFood.listOrderFood[b];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    /// <summary>
    /// Same scheme as randomFood1 over IndexFood1's remaining combos, with no tutorial override.
    /// </summary>
    private int randomFood5()
    {
        if (IndexFood1.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood1.listOrderFood.Count);
            return IndexFood1.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    /// <summary>
    /// Same scheme over IndexFood6's remaining combos.
    /// </summary>
    private int randomFood6()
    {
        if (IndexFood6.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood6.listOrderFood.Count);
            return IndexFood6.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);
    }
    /// <summary>
    /// Same scheme over IndexFood7's remaining combos.
    /// </summary>
    private int randomFood7()
    {
        if (IndexFood7.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood7.listOrderFood.Count);
            return IndexFood7.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);
    }
    /// <summary>
    /// Same scheme over IndexFood8's remaining combos.
    /// </summary>
    private int randomFood8()
    {
        if (IndexFood8.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood8.listOrderFood.Count);
            return IndexFood8.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);
    }
    /// <summary>
    /// Same scheme over IndexFood2's remaining combos.
    /// </summary>
    private int randomFood2()
    {
        if (IndexFood2.listOrderFood.Count > 0)
        {
            int b = UnityEngine.Random.Range(0, IndexFood2.listOrderFood.Count);
            return IndexFood2.listOrderFood[b];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    /// <summary>
    /// Same scheme over IndexFood3's remaining combos.
    /// </summary>
    private int randomFood3()
    {
        if (IndexFood3.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood3.listOrderFood.Count);
            return IndexFood3.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    /// <summary>
    /// Same scheme over IndexFood9's remaining combos.
    /// </summary>
    private int randomFood9()
    {
        if (IndexFood9.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood9.listOrderFood.Count);
            return IndexFood9.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    /// <summary>
    /// Same scheme over IndexFood4's remaining combos.
    /// </summary>
    private int randomFood4()
    {
        if (IndexFood4.listOrderFood.Count > 0)
        {
            int a = UnityEngine.Random.Range(0, IndexFood4.listOrderFood.Count);
            return IndexFood4.listOrderFood[a];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);

    }
    #endregion

    /// <summary>
    /// Runs once per frame in this order: pause the voice with the game, walk to the target or show
    /// the order on arrival, advance the patience timer and mood, handle timeout or completion and
    /// the exit walk, then the lose-panel check.
    /// </summary>
    void Update()
    {
        // The character's voice pauses and resumes with the game state rather than being stopped.
        if (GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            characterSound.Pause();
        }
        else
        {
            characterSound.UnPause();
        }

        // In these tutorial levels, Start has already placed the customer, so no movement or
        // arrival handling happens here.
        if ((GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo"))
            || (GameSetting.Num_Levels == 8 && TutorialBoostGamePlay.HasTutorial("TutorialUseCake")))
        {

        }
        else if (Vector3.Distance(transform.position, _target.position) > 0.05f && !hideOrderBanner)
        {
            // Becomes true when a tutorial step teleports the customer. The walk animation is then
            // not started, so the sad or angry pose set here stays.
            bool isSnapToTarget = false;
            if (TutorialBoostGamePlay.isTutorial)
            {
                // Boost tutorial steps 3 and 6 snap the customer onto the target with a sad or
                // angry pose instead of walking.
                if (TutorialBoostGamePlay.CurrentStep == 3 || TutorialBoostGamePlay.CurrentStep == 6)
                {
                    transform.position = _target.position;
                    if (TutorialBoostGamePlay.CurrentStep == 3)
                    {
                        if (animationSpine != null)
                        {
                            SetAnimation(sad_Anim, true);
                        }
                    }
                    else
                    {
                        if (animationSpine != null)
                        {
                            SetAnimation(angry_Anim, true);
                        }
                    }
                    isSnapToTarget = true;
                }
            }
            // The walk animation is started only on the first moving frame. SetAnimation would
            // ignore repeats anyway.
            if (!isSnapToTarget && !isMoveAnimation)
            {
                if (animationSpine != null)
                {
                    SetAnimation(anim_walk, true);
                }
                isMoveAnimation = true;
            }
            // Moves at GameConstan.speedCus units per second. This branch stops once the distance
            // falls to 0.05 or below.
            transform.position = Vector3.MoveTowards(transform.position, _target.position, GameConstan.speedCus * Time.deltaTime);
        }
        else if (isOrder == false || (GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo")))
        {
            // Arrival branch. It runs once per visit, because it sets isOrder, and it mirrors the
            // tutorial set-up in Start.
            if (animationSpine != null)
            {
                _meshSpine.sortingOrder = 1;
            }
            _target.GetComponent<ListOrder>().checkCus = true;
            _countTimeOrder.SetStateOrder();
            ShowOrder();
            isOrder = true;
            _OrderBanner.SetActive(true);
            // Customers whose timer is frozen by the stop-time boost show the happy-hour overlay.
            if (usedBoostTime)
            {
                spineHappyhour.SetActive(true);
            }
            // Hands the full patience budget to the banner's timer component.
            _countTimeOrder._TimeWait = TimeCus;
            if (isNoel)
            {
                CallTutorialNoel();
            }
            else if (isVipEndless)
            {
                CallTutorialVipEndless();
            }
            // The level 15 boost tutorial starts with an angry bar, matching the 80 percent head
            // start given in OnEnable.
            if (TutorialBoostGamePlay.isTutorial && GameSetting.Num_Levels == 15)
            {
                _countTimeOrder.SetStateOrderAngry();
            }
        }

        if (isOrder)
        {
            // The order sound plays once per visit, on the first frame after the order exists.
            if (!isPlaySoundOrder)
            {
                characterSound.clip = sound_showOrder;
                characterSound.volume = SettingSoundMusic.volumSound;
                characterSound.Play();
                characterSound.loop = false;
                isPlaySoundOrder = true;
            }
            if (hideOrderBanner == false)
            {
                // Patience runs only outside tutorials and only when the stop-time boost was not
                // in use at enable.
                if (GameSetting.isTutorial() == false && usedBoostTime == false)
                {
                    _timeLeft += Time.deltaTime;
                }

                // Mood bands as fractions of TimeCus. With TimeCus 20: idle below 9 s, sad from 9
                // to 10.4 s, no change between 10.4 and 16 s, angry from 16 to 17 s if still
                // unserved, and timeout at 20 s.
                if (_timeLeft < TimeCus * 0.45f)
                {
                    // During the happy reaction (stateAnim 1), idle is not requested, so the happy
                    // animation is not cut off.
                    if (stateAnim == 0 || stateAnim == 2)
                    {
                        if (animationSpine != null)
                        {
                            SetAnimation(anim_idle, true);
                        }
                    }
                }
                else if (_timeLeft >= TimeCus * 0.45f && _timeLeft <= TimeCus * 0.52f)
                {

                    // Re-applied every frame in this band; SetAnimation ignores the repeated
                    // request.
                    _countTimeOrder.SetStateOrderSad();
                    if (animationSpine != null)
                    {
                        SetAnimation(sad_Anim,true);
                    }
                }
                else if (_timeLeft >= TimeCus * 0.8f && isOrderDone == false && _timeLeft < 0.85 * TimeCus)
                {
                    // Angry state is applied only while the order is not yet finished.
                    _countTimeOrder.SetStateOrderAngry();
                    if (animationSpine != null)
                    {
                        SetAnimation(angry_Anim, true);
                    }
                    // Sound and VIP effects happen once per visit, on the first angry frame.
                    if (isSound_angry == false)
                    {
                        characterSound.clip = sound_angry;
                        isSound_angry = true;
                        characterSound.loop = false;
                        characterSound.volume = SettingSoundMusic.volumSound;
                        characterSound.Play();
                        //Endless
                        if (isVipEndless)
                        {
                            // An angry VIP drags every other waiting non-VIP customer forward to
                            // 80 percent of its own TimeCus and sets that customer's bar fill to
                            // 0.2. Customers already past the mark are left alone.
                            PlayerController[] ctAll = GameManage.instance.GetPlayer();
                            for (int i = 0; i < ctAll.Length; i++)
                            {
                                if (!ctAll[i].isVipEndless && ctAll[i].isOrder && ctAll[i]._timeLeft < 0.8f * TimeCus)
                                {
                                    ctAll[i]._timeLeft = ctAll[i].TimeCus * 0.8f;
                                    ctAll[i]._countTimeOrder.img.fillAmount = 0.2f;
                                }
                            }
                        }

                    }
                }

                // Exit decision: the timer ran out, or CheckDone has raised isOrderDone. This
                // block runs once, because it sets hideOrderBanner.
                if (_timeLeft >= TimeCus || isOrderDone == true)
                {
                    if (isOrderDone == false)
                    {
                        // In these tutorials, a timed-out customer stays in place. Returning here
                        // also skips the key and lose-panel checks at the end of Update for this
                        // frame.
                        if (TutorialController.isTutorial || TutorialRestaurant1.isTutorial || TutorialRes6.isTutorial || TutorialRes7.isTutorial)
                        {
                            return;
                        }
                        if (GameSetting._gameState == GameSetting.GameState.isGameover)
                        {
                            return;
                        }
                        // Raises the static flag that signals a customer left unserved.
                        hungry = true; //cho phép game kết thúc

                        _countTimeOrder.SetStateOrderAngry();
                        if (animationSpine != null)
                        {
                            SetAnimation(angry_Anim, true);
                        }

                        //End Game EndlessLv
                        if (GameSetting.isEndlessLv)
                        {
                            // In endless levels, any timeout ends the run.
                            GameSetting.typeError = GameSetting.TypeError.NoCusLeave;
                            TopBar.instance.CallGameLostEndless();
                        }
                        //End Game Lv Bắt Đồ, khách ko di chuyển
                        if (GameSetting.LevelNoCusMove())
                        {
                            // Levels where customers do not move record error type 3 and end the
                            // game, unless the customer tutorial is showing.
                            GameSetting.numTypeError = 3;
                            if (!TutorialCustomer.isTutorial)
                            {
                                TopBar.instance.CallGameLost();
                            }
                        }
                        if (animationSpine != null)
                        {
                            SetAnimation(anim_walk, true);
                        }
                        // The banner and happy-hour overlay close as the unserved customer turns
                        // to leave.
                        _OrderBanner.SetActive(false);
                        spineHappyhour.SetActive(false);

                        //Cộng Xu!
                        if (idFood[0] == 0 && idFood[1] == 0 && idFood[2] == 0 && !GameSetting.LevelCoin())
                        {
                            // If the slots are already empty on a non-coin level, the customer is
                            // still paid as served: the coin effect shows, one customer is counted
                            // and 10 coins are added. The bonus is 1, or 2 for a holiday customer,
                            // when no end panel or time-buy panel is open.
                            _target.GetComponent<ListOrder>().Coins.SetActive(true);
                            GameSetting.Current_Cus++;
                            GameSetting.Current_Coins += 10;
                            TopBar.instance.updateProgressCoin(); ///Cập Nhật Progress Thanh Tiền
                            if (GameLost.intance == null && GameWin.intance == null && !GameManage.instance._CusBuyTime.active)
                            {
                                bonus = 1; //bonus
                                if (isNoel)
                                {
                                    bonus *= 2;
                                }
                            }
                            _target.GetComponent<ListOrder>().Coins.GetComponent<CoinsEffect>().bonus = bonus;
                        }
                    }
                    // Slots are cleared on every exit, so nothing can be served to a leaving
                    // customer.
                    for (int i = 0; i < 3; i++)
                    {
                        idFood[i] = 0;
                    }
                    // Marks the customer as leaving, which shuts this block and enables the
                    // exit-walk block below.
                    hideOrderBanner = true;
                    // Gives the exit walk six seconds before DestroyCus retires the object.
                    Invoke("DestroyCus", 6f);
                    if (isOrderDone)
                    {
                        // Served payout: coin effect, one more customer served, and 10 coins
                        // unless this is a coin level. The bonus from OrderDone goes to the coin
                        // effect.
                        _target.GetComponent<ListOrder>().Coins.SetActive(true);
                        GameSetting.Current_Cus++;
                        if (!GameSetting.LevelCoin())
                        {
                            GameSetting.Current_Coins += 10;
                            TopBar.instance.updateProgressCoin(); ///Cập Nhật Progress Thanh Tiền
                        }
                        _target.GetComponent<ListOrder>().Coins.GetComponent<CoinsEffect>().bonus = bonus;
                        if (TutorialController.isTutorial && TutorialController.CurrentStep == 5)
                        {
                            TutorialController.instance.handB5.SetActive(true); //tutorial 1 xuất hiện tay trỏ
                        }
                    }
                    else
                    {
                        // Only an unserved exit lowers the checkCus flag that arrival raised.
                        _target.GetComponent<ListOrder>().checkCus = false;
                    }
                    GameManage.num_customer++;
                    // Moving to the first sibling index draws the leaving customer behind its
                    // siblings in the UI.
                    transform.SetSiblingIndex(0);
                }
            }

            if (hideOrderBanner == true)
            {
                if (isOrderDone == true)
                {
                    // The gem roll happens once, on the first leaving frame of a served customer.
                    if(isCheckDecorate == false)
                    {
                        RandomGemDecorate();
                    }
                    // A served customer waits until its happy animation has finished (stateAnim 2)
                    // before walking off to the right.
                    if (stateAnim == 2 && animationSpine != null)
                    {
                        SetAnimation(anim_walk, true);
                        _OrderBanner.SetActive(false);
                        spineHappyhour.SetActive(false);
                        _meshSpine.sortingOrder = 0;
                        transform.Translate(Vector3.right * GameConstan.speedCus * Time.deltaTime);
                    }
                }
                else if (isOrderDone == false && animationSpine != null)
                {
                   // Shows the customer tutorial on the first unserved exit. After that,
                   // TutorialCustomer.isTutorial blocks further calls.
                   if(!TutorialCustomer.isTutorial)
                    {
                        CallTutorialCustomer();
                    }
                    // Uses the plain walk if the win panel is up; otherwise the angry walk.
                    if (Manage._gameWin.activeSelf)
                    {
                        SetAnimation(anim_walk, true);
                    }
                    else
                    {
                        SetAnimation(anim_walk_angry, true);
                    }
                    _meshSpine.sortingOrder = 0;
                    transform.Translate(Vector3.right * GameConstan.speedCus * Time.deltaTime);
                }
                // Without a Spine animation there is nothing to wait for, so the customer moves
                // right at once.
                if (animationSpine == null)
                {
                    transform.Translate(Vector3.right * GameConstan.speedCus * Time.deltaTime);
                }

                // Removes the customer from GameManage's player list once per visit.
                if (isRemoveCharacter == false)
                {
                    isRemoveCharacter = true;
                    GameManage.instance._List_Player.Remove(this);
                }

            }
        }
        // Pressing R resets the order bar state.
        if (Input.GetKeyDown(KeyCode.R))
        {
            _countTimeOrder.SetStateOrder();
        }
        // Once the lose panel is active, the customer is retired at once. After a deactivation,
        // Update stops.
        if (GameManage.instance._gameLose.activeInHierarchy)
        {
            DestroyCus();
        }
    }
    /// <summary>
    /// Called six seconds after leaving by Invoke, or directly on game loss. It scores served
    /// customers, trims the menu holder, then destroys VIP endless customers and deactivates all
    /// others so OnEnable can reset them for reuse.
    /// </summary>
    void DestroyCus()
    {
        if (isOrderDone)
        {
            DailyTaskControl.OnAddScoreServeCustomer();
            // In live games, the customer whose indexCustomer equals GameManage.indexMana hides
            // the manager's Background when served.
            if (GameSetting.liveGame && indexCustomer == GameManage.indexMana)
            {
                Manage.Background.SetActive(false);
            }
        }
        // With exactly five children under MenuOrder, the one at index 4 is destroyed.
        if (MenuOrder.childCount == 5)
        {
            Destroy(MenuOrder.GetChild(4).gameObject);
        }

        if (isVipEndless)
        {
            Destroy(this.gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    private bool isRemoveCharacter;
    /// <summary>
    /// Sends the customer away without serving it. It zeroes the timer, closes the banners and sets
    /// hideOrderBanner, so Update takes the unserved exit walk, and schedules DestroyCus after six
    /// seconds. isOrder is set so the arrival branch cannot build a new order.
    /// </summary>
    public void RemoveCharacter()
    {
        _timeLeft = 0;
        _OrderBanner.SetActive(false);
        spineHappyhour.SetActive(false);
        hideOrderBanner = true;
        Invoke("DestroyCus", 6f);
        GameManage.num_customer++;
        _target.GetComponent<ListOrder>().checkCus = false;
        idFood[0] = 0;
        idFood[1] = 0;
        idFood[2] = 0;
        isOrder = true;
    }
    #region Xử Lí Đặt Món
    /// <summary>
    /// Called when one dish is delivered. The happy reaction runs in a coroutine. On coin levels,
    /// non-VIP customers also get their patience reset at once.
    /// </summary>
    public void OrderSussuce(int idFood, int idFoodEat)
    {
        StartCoroutine(CheckSussuce(idFood, idFoodEat));
        if (isVipEndless)
        {

        }
        else if (GameSetting.LevelCoin())
        {
            _timeLeft = 0;
        }
    }

    /// <summary>
    /// The idFood parameter hides the slot array. Here it is the value handed to MenuOrder.SetDone,
    /// and idFoodEat is not read.
    /// </summary>
    IEnumerator CheckSussuce(int idFood, int idFoodEat)
    {
        // The reaction starts half a second after delivery.
        yield return new WaitForSeconds(.5f);
        if (animationSpine != null)
        {
            SetAnimation(happy_Anim, false);
            // Reads the length of the animation just started on track 0. SetStateAnim moves
            // stateAnim to 2 when it finishes, which allows idle or the exit walk again.
            timehappy = animationSpine.state.GetCurrent(0).animation.Duration;
            stateAnim = 1;
            SoundManager.instance.Sound_Order_Complete();//sound happy
            Invoke("SetStateAnim", timehappy);
        }
        // Marks the delivered item done on the order card.
        objInitFood.GetComponent<MenuOrder>().SetDone(idFood);
        //Endless
        if (GameSetting.isEndlessLv == false)
        {
            _countTimeOrder.SetStateOrder();
        }
        else
        {
            // In endless levels, a non-VIP delivery resets the bar only if no VIP customer is
            // still ordering with an expired timer. The shared SupportEndless flag is cleared
            // again when one is found.
            if (!isVipEndless)
            {
                PlayerController[] ctAll = GameManage.instance.GetPlayer();
                for (int i = 0; i < ctAll.Length; i++)
                {
                    if (ctAll[i].isVipEndless && ctAll[i].isOrder && ctAll[i]._timeLeft >= ctAll[i].TimeCus)
                    {
                        SupportEndless.hasVipEndless = true;
                    }
                }
                if (SupportEndless.hasVipEndless == false)
                {
                    _countTimeOrder.SetStateOrder();
                }
                else
                {
                    SupportEndless.hasVipEndless = false;
                }
            }
        }
        characterSound.clip = sound_Happy;
        characterSound.loop = false;
        characterSound.volume = SettingSoundMusic.volumSound;
        characterSound.Play(); //sound happy
    }

    /// <summary>
    /// Resets the bar and the patience timer to zero and plays the happy sound. The order itself is
    /// left unchanged.
    /// </summary>
    public void cupcakeEat()
    {
        _countTimeOrder.SetStateOrder();
        _timeLeft = 0;
        //Sound Khi Bắt Được Nhân Vật
        characterSound.clip = sound_Happy;
        characterSound.loop = false;
        characterSound.volume = SettingSoundMusic.volumSound;
        characterSound.Play(); //sound khi nhan vat hai long vaf bien mat
    }
    /// <summary>
    /// Grades the bonus from timeCout, the elapsed time saved by CompleteOder. It is then doubled
    /// for a holiday customer, and CheckDone is scheduled.
    /// </summary>
    public void OrderDone()
    {
        if(GameLost.intance == null && GameWin.intance == null && !GameManage.instance._CusBuyTime.active)
        {
            // With TimeCus 20: under 9 s gives 3, under 16 s gives 2, otherwise 1. For example, 12
            // s gives 2, or 4 for a holiday customer.
            if (timeCout < TimeCus * 0.45f)
            {
                bonus = 3;
            }
            else if (timeCout < TimeCus * 0.8f)
            {
                bonus = 2;
            }
            else
            {
                bonus = 1;
            }
            if(isNoel)
            {
                bonus *= 2;
            }
        }

        // isOrderDone is raised 0.7 s later, so Update's payout and exit walk begin after that
        // delay.
        Invoke("CheckDone",.7f);
    }
    /// <summary>
    /// Raises isOrderDone for Update and spawns the prefabExPress effect under the customer's
    /// parent.
    /// </summary>
    private void CheckDone()
    {
        isOrderDone = true;
        GameObject demo_check_done = Instantiate(prefabExPress, Vector3.zero, Quaternion.identity) as GameObject;
        demo_check_done.transform.parent = transform.parent;
        // Placed at the customer's x with a fixed local y of 230.
        demo_check_done.transform.localPosition = new Vector3(transform.localPosition.x, 230f, 0);
        demo_check_done.transform.localScale = Vector3.one;
        demo_check_done.SetActive(true);
    }

    /// <summary>
    /// Chooses Food_ID from the first restaurant whose counters are active and whose manager
    /// exists, outside endless levels. Otherwise it uses generateRandomNumber over 1 to NUM_FOOD.
    /// Tutorial overrides follow, then the first manager found builds the card. Food_ID must index
    /// that manager's List_Food_Order.
    /// </summary>
    void ShowOrder()
    {
        if (IndexFood.isCall == true && FoodManage.instance && !GameSetting.isEndlessLv)
        {
            Food_ID = randomFood1();
        }
        else
        {
            if (IndexFood8.isCall == true && FoodManager8.intance && !GameSetting.isEndlessLv)
            {
                Food_ID = randomFood8();
            }
            else
            {
                if (IndexFood4.isCall == true && FoodManage4.instance && !GameSetting.isEndlessLv)
                {
                    Food_ID = randomFood4();
                }
                else
                {
                    if (IndexFood2.isCall == true && FoodManage1.instance && !GameSetting.isEndlessLv)
                    {
                        Food_ID = randomFood2();
                    }
                    else
                    {
                        if (IndexFood1.isCall == true && FoodManager5.instance && !GameSetting.isEndlessLv)
                        {
                            Food_ID = randomFood5();
                        }
                        else
                        {
                            if (IndexFood6.isCall == true && FoodManager6.instance && !GameSetting.isEndlessLv)
                            {
                                Food_ID = randomFood6();
                            }
                            else
                            {
                                if (IndexFood7.isCall && FoodManager7.intance && !GameSetting.isEndlessLv)
                                {
                                    Food_ID = randomFood7();
                                }
                                else
                                {
                                    if (IndexFood3.isCall == true && FoodManage2.instance && !GameSetting.isEndlessLv)
                                    {
                                        Food_ID = randomFood3();
                                    }
                                    else if (FoodManager9.instance && IndexFood9.isCall == true && !GameSetting.isEndlessLv)
                                    {
                                        Food_ID = randomFood9();
                                    }
                                    else
                                    {
                                        // Range excludes its upper bound, so NUM_FOOD + 1 makes
                                        // NUM_FOOD itself reachable.
                                        Food_ID = generateRandomNumber(1, GameSetting.NUM_FOOD + 1); //khac CHE DO THUONG
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Tutorial overrides run after the random pick, so they win over it.
        CheckTutorial();
        // This dispatch checks the managers in a different order than the chain above. Each branch
        // reads Food_ID as an index into the manager it picks.
        if (FoodManage.instance)
        {
            ShowOrder1();
        }
        else if (FoodManager8.intance)
        {
            ShowOrder8();
        }
        else if (FoodManage1.instance)
        {
            ShowOrder2();
        }
        else if (FoodManage4.instance)
        {
            ShowOrder4();
        }
        else if (FoodManage2.instance)
        {
            ShowOrder3();
        }
        else if (FoodManager5.instance)
        {
            ShowOrder5();
        }
        else if (FoodManager6.instance)
        {
            ShowOrder6();
        }
        else if (FoodManager7.intance)
        {
            ShowOrder7();
        }
        else if (FoodManager9.instance)
        {
            ShowOrder9();
        }
    }
    /// <summary>
    /// Builds the burger restaurant's card for Food_ID, centres it under MenuOrder, and fills one
    /// to three slots according to the combo. The combo is then removed from the remaining list.
    /// </summary>
    void ShowOrder1()
    {
        // Food_ID is one-based, so combo 1 is element 0 of List_Food_Order.
        objInitFood = Instantiate(FoodManage.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(-10f, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        // Each case fills the card's slots left to right. For example, combo 6 is two burgers in
        // slots 0 and 1 and a coke in slot 2.
        switch (Food_ID)
        {
            case 1:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderCocaBurger(objInitFood, 0);
                break;
            case 3:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0);
                OrderCocaBurger(objInitFood, 1);
                break;
            case 4:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0);
                RandomBurger(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 5:
                OrderCocaBurger(objInitFood, 0);
                OrderCocaBurger(objInitFood, 1);
                break;
            case 6:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0);
                RandomBurger(GameSetting.FoodID1, objInitFood, 1);
                OrderCocaBurger(objInitFood, 2);
                break;
            case 7:
                OrderCocaBurger(objInitFood, 0);
                OrderCocaBurger(objInitFood, 1);
                RandomBurger(GameSetting.FoodID1, objInitFood, 2);
                break;
        }
        // Removing the drawn combo stops randomFood1 from offering it again. ResetRandom is called
        // once the list is empty.
        if (IndexFood.isCall)
        {
            if (IndexFood.listOrderFood.Contains(Food_ID))
            {
                IndexFood.listOrderFood.Remove(Food_ID);
                 
            }
            if (IndexFood.listOrderFood.Count == 0)
            {
                IndexFood.instance.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManage1. Burritos use FoodID1 and tacos use
    /// FoodID2 as the helper id. The bookkeeping matches ShowOrder1.
    /// </summary>
    void ShowOrder2()
    {
        objInitFood = Instantiate(FoodManage1.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(0, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;
        switch (Food_ID)
        {
            case 1:
                RandomBurrito(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderCocaMexican(objInitFood, 0);
                break;
            case 3:
                RandomBurrito(GameSetting.FoodID1, objInitFood, 0);
                OrderCocaMexican(objInitFood, 1);
                break;
            case 4:
                RandomBurrito(GameSetting.FoodID1, objInitFood, 0);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 5:
                OrderCocaMexican(objInitFood, 0);
                OrderCocaMexican(objInitFood, 1);
                break;
            case 6:
                RandomTaco(GameSetting.FoodID2, objInitFood, 0);
                break;
            case 7:
                OrderCocaMexican(objInitFood, 0);
                RandomTaco(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 8:
                RandomTaco(GameSetting.FoodID2, objInitFood, 0);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 9:
                RandomTaco(GameSetting.FoodID2, objInitFood, 0);
                RandomTaco(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 10:
                RandomTaco(GameSetting.FoodID2, objInitFood, 0);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 1);
                OrderCocaMexican(objInitFood, 2);
                break;
            case 11:
                OrderCocaMexican(objInitFood, 0);
                RandomTaco(GameSetting.FoodID2, objInitFood, 1);
                RandomTaco(GameSetting.FoodID2, objInitFood, 2);
                break;
            case 12:
                OrderCocaMexican(objInitFood, 0);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 1);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 13:
                RandomTaco(GameSetting.FoodID2, objInitFood, 0);
                OrderCocaMexican(objInitFood, 1);
                OrderCocaMexican(objInitFood, 2);
                break;
            case 14:
                RandomBurrito(GameSetting.FoodID1, objInitFood, 0);
                OrderCocaMexican(objInitFood, 1);
                OrderCocaMexican(objInitFood, 2);
                break;
            case 15:
                OrderGuacamole(objInitFood, 0);
                break;
            case 16:
                OrderGuacamole(objInitFood, 0);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 17:
                OrderGuacamole(objInitFood, 0);
                RandomTaco(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 18:
                OrderGuacamole(objInitFood, 0);
                OrderGuacamole(objInitFood, 1);
                break;
            case 19:
                RandomTaco(GameSetting.FoodID2, objInitFood, 1);
                RandomBurrito(GameSetting.FoodID1, objInitFood, 2);
                OrderGuacamole(objInitFood, 0);
                break;
        }
        if (IndexFood2.isCall)
        {
            if (IndexFood2.listOrderFood.Contains(Food_ID))
            {
                IndexFood2.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood2.listOrderFood.Count == 0)
            {
                IndexFood2.instance.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManage2. Vanilla uses FoodID1 and chocolate
    /// uses FoodID2; coffee and donut holes have no variants.
    /// </summary>
    void ShowOrder3()
    {
        objInitFood = Instantiate(FoodManage2.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(0, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;
        switch (Food_ID)
        {
            case 1:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderCoffe(objInitFood, 0);
                break;
            case 3:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 4:
                OrderCoffe(objInitFood, 0);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 5:
                OrderCoffe(objInitFood, 0);
                OrderCoffe(objInitFood, 1);
                break;
            case 6:
                OrderDonutHole(objInitFood, 0);
                break;
            case 7:
                OrderDonutHole(objInitFood, 0);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 8:
                OrderDonutHole(objInitFood, 0);
                OrderDonutHole(objInitFood, 1);
                break;
            case 9:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0);
                break;
            case 10:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 11:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 12:
                OrderCoffe(objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 13:
                OrderDonutHole(objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 14:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                OrderCoffe(objInitFood, 2);
                break;
            case 15:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1);
                OrderDonutHole(objInitFood, 2);
                break;
            case 16:
                OrderCoffe(objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                OrderDonutHole(objInitFood, 2);
                break;
            case 17:
                OrderCoffe(objInitFood, 0);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1);
                OrderDonutHole(objInitFood, 2);
                break;
            case 18:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                OrderDonutHole(objInitFood, 2);
                break;
            case 19:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 2);
                break;
        }
        if (IndexFood3.isCall)
        {
            if (IndexFood3.listOrderFood.Contains(Food_ID))
            {
                IndexFood3.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood3.listOrderFood.Count == 0)
            {
                IndexFood3.instance.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManage4. Tea is written straight into a slot
    /// as code 35 with no sprite, and counted in numTea.
    /// </summary>
    void ShowOrder4()
    {
        objInitFood = Instantiate(FoodManage4.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(2, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        switch (Food_ID)
        {
            case 1:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                idFood[0] = 35;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numTea++;
                }
                break;
            case 3:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                idFood[1] = 35;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numTea++;
                }
                break;
            case 4:
                idFood[0] = 35;
                idFood[1] = 35;
                if (IndexFood4.isCall)
                {
                    // Two teas at once add 2 to numTea.
                    IndexFood4.numTea += 2;
                }
                break;
            case 5:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                RandomSushi(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 6:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                RandomSushi(GameSetting.FoodID1, objInitFood, 1);
                idFood[2] = 35;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numTea++;
                }
                break;
            case 7:
                RandomSoup(GameSetting.FoodID2, objInitFood, 0);
                break;
            case 8:
                RandomSoup(GameSetting.FoodID2, objInitFood, 1);
                idFood[0] = 35;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numTea++;
                }
                break;
            case 9:
                RandomSoup(GameSetting.FoodID2, objInitFood, 0);
                RandomSoup(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 10:
                RandomSoup(GameSetting.FoodID2, objInitFood, 0);
                RandomSushi(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 11:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                RandomSoup(GameSetting.FoodID2, objInitFood, 1);
                idFood[2] = 35;
                if (IndexFood4.isCall)
                {
                    IndexFood4.numTea++;
                }
                break;
            case 12:
                RandomSushi(GameSetting.FoodID1, objInitFood, 0);
                RandomSushi(GameSetting.FoodID1, objInitFood, 1);
                RandomSoup(GameSetting.FoodID2, objInitFood, 2);

                break;
        }
        if (IndexFood4.isCall)
        {
            if (IndexFood4.listOrderFood.Contains(Food_ID))
            {
                IndexFood4.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood4.listOrderFood.Count == 0)
            {
                IndexFood4.instance.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManager5. Fish uses FoodID1 and shrimp uses
    /// FoodID2; the soup and drink are fixed items.
    /// </summary>
    void ShowOrder5()
    {
        objInitFood = Instantiate(FoodManager5.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(0, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        switch (Food_ID)
        {
            case 1:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderCoca(objInitFood, 0);
                break;
            case 3:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                OrderCoca(objInitFood, 1);
                break;
            case 4:
                OrderCoca(objInitFood, 0);
                OrderCoca(objInitFood, 1);
                break;
            case 5:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                RandomFish(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 6:
                RandomShrimp(GameSetting.FoodID2, objInitFood, 0);
                break;
            case 7:
                OrderCoca(objInitFood, 0);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 8:
                RandomShrimp(GameSetting.FoodID2, objInitFood, 0);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 9:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 10:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1);
                OrderCoca(objInitFood, 2);
                break;
            case 11:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                OrderSoup(objInitFood, 1);
                OrderCoca(objInitFood, 2);
                break;
            case 12:
                RandomShrimp(GameSetting.FoodID2, objInitFood, 0);
                OrderSoup(objInitFood, 1);
                OrderCoca(objInitFood, 2);
                break;
            case 13:
                RandomShrimp(GameSetting.FoodID2, objInitFood, 0);
                OrderSoup(objInitFood, 1);
                RandomFish(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 14:
                RandomShrimp(GameSetting.FoodID2, objInitFood, 0);
                OrderSoup(objInitFood, 1);
                break;
            case 15:
                RandomFish(GameSetting.FoodID1, objInitFood, 0);
                OrderSoup(objInitFood, 1);
                break;
            case 16:
                OrderCoca(objInitFood, 0);
                OrderSoup(objInitFood, 1);
                break;
            case 17:
                OrderSoup(objInitFood, 0);
                OrderSoup(objInitFood, 1);
                break;
            case 18:
                OrderSoup(objInitFood, 0);
                break;
        }
        if (IndexFood1.isCall)
        {
            if (IndexFood1.listOrderFood.Contains(Food_ID))
            {
                IndexFood1.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood1.listOrderFood.Count == 0)
            {
                IndexFood1.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManager6. Pizza uses FoodID1, while chicken
    /// and soda are fixed.
    /// </summary>
    void ShowOrder6()
    {
        objInitFood = Instantiate(FoodManager6.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(-4, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;
        switch (Food_ID)
        {
            case 1:
                objInitFood.transform.localScale = Vector3.one;
                OrderSodaPizza(objInitFood, 0);
                break;
            case 2:
                objInitFood.transform.localScale = Vector3.one;
                RandomPizza(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 3:
                OrderSodaPizza(objInitFood, 0);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 4:
                OrderSodaPizza(objInitFood, 0);
                OrderSodaPizza(objInitFood, 1);
                break;
            case 5:
                OrderChicken(objInitFood, 0);
                break;
            case 6:
                OrderChicken(objInitFood, 0);
                OrderChicken(objInitFood, 1);
                break;
            case 7:
                OrderSodaPizza(objInitFood, 0);
                OrderChicken(objInitFood, 1);
                break;
            case 8:
                RandomPizza(GameSetting.FoodID1, objInitFood, 0);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 9:
                OrderChicken(objInitFood, 0);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 10:
                OrderSodaPizza(objInitFood, 0);
                OrderChicken(objInitFood, 1);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 11:
                OrderChicken(objInitFood, 0);
                OrderChicken(objInitFood, 1);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 12:
                OrderSodaPizza(objInitFood, 0);
                OrderSodaPizza(objInitFood, 1);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 13:
                OrderSodaPizza(objInitFood, 0);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 14:
                OrderChicken(objInitFood, 0);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 15:
                OrderSodaPizza(objInitFood, 0);
                OrderChicken(objInitFood, 1);
                OrderChicken(objInitFood, 2);
                break;
        }
        if (IndexFood6.isCall)
        {
            if (IndexFood6.listOrderFood.Contains(Food_ID))
            {
                IndexFood6.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood6.listOrderFood.Count == 0)
            {
                IndexFood6.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManager7. Only the sandwich has variants, via
    /// FoodID1.
    /// </summary>
    void ShowOrder7()
    {
        objInitFood = Instantiate(FoodManager7.intance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(0, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        switch (Food_ID)
        {
            case 1:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderSoda7(objInitFood, 0);
                break;
            case 3:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 4:
                OrderSoda7(objInitFood, 0);
                OrderSoda7(objInitFood, 1);
                break;
            case 5:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0);
                OrderSoda7(objInitFood, 1);
                break;
            case 6:
                OrderSoda7(objInitFood, 0);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 7:
                OrderSoda7(objInitFood, 0);
                OrderSoda7(objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 8:
                OrderDonut7(objInitFood, 0);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 9:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0);
                OrderSoda7(objInitFood, 1);
                OrderDonut7(objInitFood, 2);
                break;
            case 10:
                OrderDonut7(objInitFood, 0);
                OrderDonut7(objInitFood, 1);
                OrderSoda7(objInitFood, 2);
                break;
            case 11:
                OrderSoup7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                break;
            case 12:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                break;
            case 13:
                OrderSoda7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                break;
            case 14:
                OrderDonut7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                break;
            case 15:
                OrderSoda7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 16:
                OrderSoup7(objInitFood, 0);
                OrderDonut7(objInitFood, 1);
                OrderSoda7(objInitFood, 2);
                break;
            case 17:
                OrderSoup7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                OrderSoda7(objInitFood, 2);
                break;
            case 18:
                OrderSoda7(objInitFood, 0);
                OrderDonut7(objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 19:
                OrderSoup7(objInitFood, 0);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 20:
                OrderDonut7(objInitFood, 0);
                OrderDonut7(objInitFood, 1);
                OrderSoup7(objInitFood, 2);
                break;
            case 21:
                OrderSoup7(objInitFood, 0);
                OrderSoup7(objInitFood, 1);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2);
                break;
        }
        if (IndexFood7.isCall)
        {
            if (IndexFood7.listOrderFood.Contains(Food_ID))
            {
                IndexFood7.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood7.listOrderFood.Count == 0)
            {
                IndexFood7.ResetRandom();
            }
        }
    }
    /// <summary>
    /// Builds the card for the restaurant behind FoodManager8. Cake uses FoodID1; cream and cannoli
    /// are fixed.
    /// </summary>
    void ShowOrder8()
    {
        objInitFood = Instantiate(FoodManager8.intance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(-5, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        switch (Food_ID)
        {
            case 1:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderCream(objInitFood, 0);
                break;
            case 3:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                OrderCream(objInitFood, 1);
                break;
            case 4:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                RandomCake(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 5:
                OrderCream(objInitFood, 0);
                OrderCream(objInitFood, 1);
                break;
            case 6:
                OrderCanolli(objInitFood, 0);
                break;
            case 7:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                OrderCanolli(objInitFood, 1);
                break;
            case 8:
                OrderCream(objInitFood, 0);
                OrderCanolli(objInitFood, 1);
                break;
            case 9:
                OrderCanolli(objInitFood, 0);
                OrderCanolli(objInitFood, 1);
                break;
            case 10:
                OrderCream(objInitFood, 0);
                RandomCake(GameSetting.FoodID1, objInitFood, 1);
                RandomCake(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 11:
                OrderCream(objInitFood, 0);
                OrderCanolli(objInitFood, 1);
                RandomCake(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 12:
                OrderCream(objInitFood, 0);
                OrderCream(objInitFood, 1);
                RandomCake(GameSetting.FoodID1, objInitFood, 2);
                break;
            case 13:
                OrderCream(objInitFood, 0);
                OrderCream(objInitFood, 1);
                OrderCanolli(objInitFood, 2);
                break;
            case 14:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                RandomCake(GameSetting.FoodID1, objInitFood, 1);
                OrderCanolli(objInitFood, 2);
                break;
            case 15:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                OrderCanolli(objInitFood, 1);
                OrderCanolli(objInitFood, 2);
                break;
            case 16:
                RandomCake(GameSetting.FoodID1, objInitFood, 0);
                RandomCake(GameSetting.FoodID1, objInitFood, 1);
                RandomCake(GameSetting.FoodID1, objInitFood, 2);
                break;
        }
        if (IndexFood8.isCall)
        {
            if (IndexFood8.listOrderFood.Contains(Food_ID))
            {
                IndexFood8.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood8.listOrderFood.Count == 0)
            {
                IndexFood8.ResetRandom();
            }
        }
    }

    /// <summary>
    /// Builds the card for the restaurant behind FoodManager9. Waffles use FoodID1, cookies use
    /// FoodID2, and beer is fixed.
    /// </summary>
    void ShowOrder9()
    {
        objInitFood = Instantiate(FoodManager9.instance.List_Food_Order[Food_ID - 1]) as GameObject;//tạo ra các order 
        objInitFood.transform.SetParent(MenuOrder);
        objInitFood.transform.localPosition = new Vector3(0, 0f, 0);
        objInitFood.transform.localScale = Vector3.one;

        switch (Food_ID)
        {
            case 1:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                break;
            case 2:
                OrderBeer(objInitFood, 0);
                break;
            case 3:
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 0);
                break;
            case 4:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                OrderBeer(objInitFood, 1);
                break;
            case 5:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 1);
                break;
            case 6:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 7:
                OrderBeer(objInitFood, 0);
                OrderBeer(objInitFood, 1);
                break;
            case 8:
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 0);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 9:
                OrderBeer(objInitFood, 0);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 1);
                break;
            case 10:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                OrderBeer(objInitFood, 1);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 2);
                break;
            case 11:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 1);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 2);
                break;
            case 12:
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 0);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 1);
                OrderBeer(objInitFood, 2);
                break;
            case 13:
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 0);
                OrderBeer(objInitFood, 1);
                OrderBeer(objInitFood, 2);
                break;
            case 14:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 1);
                RandomCookieRes9(GameSetting.FoodID2, objInitFood, 2);
                break;
            case 15:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 1);
                OrderBeer(objInitFood, 2);
                break;
            case 16:
                RandomWaffleRes9(GameSetting.FoodID1, objInitFood, 0);
                OrderBeer(objInitFood, 1);
                OrderBeer(objInitFood, 2);
                break;
        }
        if (IndexFood9.isCall)
        {
            if (IndexFood9.listOrderFood.Contains(Food_ID))
            {
                IndexFood9.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood9.listOrderFood.Count == 0)
            {
                IndexFood9.ResetRandom();
            }
        }
    }
    #endregion

    #region Chuyen animation Trang thai

    /// <summary>
    /// Starts a Spine animation on track 0 unless it is already the one recorded as current. Update
    /// can therefore request the same pose every frame without restarting it.
    /// </summary>
    private void SetAnimation(string name, bool loop)
    {
        if (name == currentAnim)
        {
            return;
        }
        // currentAnim is updated only after a real change, so a missing Spine component records
        // nothing.
        if (animationSpine == null)
        {
            return;
        }
        animationSpine.state.SetAnimation(0, name, loop);

        currentAnim = name;

    }
    /// <summary>
    /// Invoked after the happy animation's duration. It marks the reaction as finished so idle or
    /// the exit walk may play.
    /// </summary>
    private void SetStateAnim()
    {
        stateAnim = 2;
    }
    #endregion
    #region Noel
    /// <summary>
    /// If the TutorialNoel key is missing from PlayerPrefs and the burn tutorial is not running, it
    /// spawns a pointing hand above this customer and a full-screen tutorial panel under the
    /// manager.
    /// </summary>
    void CallTutorialNoel()
    {
        if (PlayerPrefs.HasKey("TutorialNoel") == false)
        {
            if (TutorialBurn.isTutorial)
            {
                return;
            }
            // The hand becomes a child of the customer, 20 units above it, so it moves with the
            // customer.
            GameObject handNoel = Instantiate(Resources.Load("Prefab/Tutorial/handNoel"), Vector3.one, Quaternion.identity) as GameObject;
            handNoel.transform.parent = transform;
            handNoel.transform.localPosition = new Vector3(0, 20, 0);
            handNoel.transform.localScale = Vector3.one;
            handNoel.name = "handNoel";

            GameObject TutorialNoel = Instantiate(Resources.Load("Prefab/Tutorial/TutorialNoel"), Vector3.one, Quaternion.identity) as GameObject;
            TutorialNoel.transform.parent = Manage.gameObject.transform;
            // Zero offsets stretch the panel to fill its parent's rect.
            TutorialNoel.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            TutorialNoel.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            TutorialNoel.transform.localScale = Vector3.one;
        }
    }
    #endregion
    #region Endless
    /// <summary>
    /// Same as CallTutorialNoel, but keyed on TutorialVipEndless and spawning the VIP endless
    /// panel.
    /// </summary>
    void CallTutorialVipEndless()
    {
        if (PlayerPrefs.HasKey("TutorialVipEndless") == false)
        {
            if (TutorialBurn.isTutorial)
            {
                return;
            }
            GameObject handNoel = Instantiate(Resources.Load("Prefab/Tutorial/handNoel"), Vector3.one, Quaternion.identity) as GameObject;
            handNoel.transform.parent = transform;
            handNoel.transform.localPosition = new Vector3(0, 20, 0);
            handNoel.transform.localScale = Vector3.one;
            handNoel.name = "handNoel";

            GameObject TutorialVipEndless = Instantiate(Resources.Load("Prefab/Tutorial/TutorialVipEndless"), Vector3.one, Quaternion.identity) as GameObject;
            TutorialVipEndless.transform.parent = Manage.gameObject.transform;
            TutorialVipEndless.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            TutorialVipEndless.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            TutorialVipEndless.transform.localScale = Vector3.one;
        }
    }
    #endregion
    /// <summary>
    /// Serves the whole order at once. It saves the elapsed time, zeroes the timer, marks every
    /// card slot done and starts OrderDone. It then plays the happy reaction, adds the order price
    /// and, on dish levels, one gem per filled slot, before clearing the slots.
    /// </summary>
    public void CompleteOder()
    {
        // An all-empty order, for example one already completed, is ignored, so it cannot be paid
        // twice.
        if(idFood[0] == 0 && idFood[1] == 0 && idFood[2] == 0)
        {
            return;
        }
        // Saved before the reset, because OrderDone grades the bonus from this value.
        timeCout = _timeLeft;
        _timeLeft = 0;
        objInitFood.GetComponent<MenuOrder>().SetDone(0);
        // Slot 0 is always marked. Slots 1 and 2 are marked according to the card's listFood
        // length.
        if (objInitFood.GetComponent<MenuOrder>().listFood.Length == 2)
        {
            objInitFood.GetComponent<MenuOrder>().SetDone(1);
        }
        else if (objInitFood.GetComponent<MenuOrder>().listFood.Length == 3)
        {
            objInitFood.GetComponent<MenuOrder>().SetDone(1);
            objInitFood.GetComponent<MenuOrder>().SetDone(2);
        }
        OrderDone();
        // The new tag sets this customer apart from waiting ones, which OnEnable tags Player.
        tag = "PlayerDone";
        SetAnimation(happy_Anim, true);
        stateAnim = 1;
        // Reads the happy animation's length to schedule SetStateAnim, as CheckSussuce does.
        timehappy = animationSpine.state.GetCurrent(0).animation.Duration;
        Invoke("SetStateAnim", timehappy);
        // The price is computed from the three codes before they are cleared at the end of this
        // method.
        GameSetting.Current_Coins += PriceController.PriceOder(idFood[0], idFood[1], idFood[2], isNoel);
        // On dish levels, each non-zero slot earns one gem; a two-item order earns 2.
        if (GameSetting.LevelDish())
        {
            if (idFood[0] != 0)
            {
                GameSetting.Current_Gems++;
            }
            if (idFood[1] != 0)
            {
                GameSetting.Current_Gems++;
            }
            if (idFood[2] != 0)
            {
                GameSetting.Current_Gems++;
            }
        }
        if (isHeart)
        {
            GameSetting.Current_Heart++;
        }
        // Clearing the slots makes a repeat call return early at the top.
        idFood[0] = idFood[1] = idFood[2] = 0;

        //Sound khi da order xong
        characterSound.clip = sound_Happy;
        characterSound.loop = false;
        characterSound.volume = SettingSoundMusic.volumSound;
        characterSound.Play();
    }
    #region Coin animation
    /// <summary>
    /// Shows a floating +numCoin label after a short delay. foodId is passed through but not read.
    /// </summary>
    public void AddCoin(int numCoin, int foodId)
    {
        StartCoroutine(FlyCoin(numCoin, foodId));
    }


    IEnumerator FlyCoin(int numCoin, int foodId)
    {
        // The label appears 0.65 s after the call.
        yield return new WaitForSeconds(.65f);
        GameObject plusCoin = Instantiate(Resources.Load("Prefab/gamePlay/TextCoin") as GameObject);
        plusCoin.GetComponent<PlusCoin>().txtNUmber.text = "+" + numCoin;
        plusCoin.transform.parent = transform.parent;
        plusCoin.transform.localScale = Vector3.one;
        // Placed 90 local units to the left of the customer, under the same parent.
        plusCoin.transform.localPosition = transform.localPosition + new Vector3(-90, 0, 0);
    }
    #endregion

    #region Tutorial
    /// <summary>
    /// Replaces Food_ID with a fixed combo for tutorial customers. The first matching condition
    /// wins, and the checks run in the order written.
    /// </summary>
    void CheckTutorial()
    {
        // && binds tighter than ||, so the first group needs the main tutorial, the first customer
        // and level 1 together. The other two groups each need only their own tutorial and the
        // first customer.
        if (TutorialController.isTutorial && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 1
            || (TutorialRestaurant1.isTutorial && GameManage.instance.CountCus == 1)
            || (TutorialRes7.isTutorial && GameManage.instance.CountCus == 1)
            )
        {
            Food_ID = 1;
        }
        else if (TutorialController.isTutorial && GameManage.instance.CountCus == 2)
        {
            Food_ID = 2;
            // The second customer of the main tutorial gets combo 2 and moves the tutorial to step
            // 7.
            TutorialController.instance.SetStep(7);
        }
        else if (TutorialRes2.isTutorial && GameSetting.Num_Levels == 41)
        {
            Food_ID = 1;
        }
        else if (TutorialRestaurant1.isTutorial && GameManage.instance.CountCus == 2)
        {
            Food_ID = 2;
            TutorialRestaurant1.instance.SetStep(7);
        }
        else if (TutorialRes3.isTutorial && TutorialRes3.CurrentStep <= 4)
        {
            Food_ID = 1;
        } 
        else if(TutorialRes4.isTutorial)
        {
            Food_ID = 1;
        }
        else if (TutorialRes6.isTutorial && GameManage.instance.CountCus == 1)
        {
            Food_ID = 2;
        }
        else if (TutorialRes8.isTutorial && GameManage.instance.CountCus == 1)
        {
            Food_ID = 1;
        }
        else if (TutorialController.isTutorial && GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1)
        {
            Food_ID = 6;
        }
        else if (TutorialBoostGamePlay.isTutorial && GameSetting.Num_Levels == 8 && TutorialController.HasTutorial("TutorialUseCake") && GameManage.instance.CountCus == 1)
        {
            Food_ID = 1;
        }
        else if (PlayerPrefs.GetInt("Levels") == 5 && GameManage.instance.CountCus == 1)
        {
            Food_ID = 1;
        }
        //Res 9
        else if (TutorialRes9.isTutorial && GameManage.instance.CountCus == 1)
        {
            Food_ID = 1;
        }
    }
    /// <summary>
    /// Closes the order banner and the happy-hour overlay together.
    /// </summary>
    void HideOrderBanner()
    {
        _OrderBanner.SetActive(false);
        spineHappyhour.SetActive(false);
    }
    #endregion

    #region TutorialCustomer
    /// <summary>
    /// Shows the customer tutorial the first time a customer leaves unserved. It is skipped in
    /// endless levels, after game over, and while a win or lose panel is up or
    /// GameManage._StateGame is set.
    /// </summary>
    void CallTutorialCustomer()
    {
        if (GameSetting.isEndlessLv || GameSetting._gameState == GameSetting.GameState.isGameover ||
            GameManage.instance._StateGame || GameManage.instance._gameWin.active || GameManage.instance._gameLose.active || GameWin.intance)
        {
            return;
        }
        if (PlayerPrefs.HasKey("TutorialCustomer") == false)
        {
            // Pauses the game and sets TutorialCustomer.isTutorial. The flag also stops Update
            // from calling this again.
            GameSetting._gameState = GameSetting.GameState.isPause;
            TutorialCustomer.isTutorial = true;
            GameObject tutorialCustomer = Instantiate(Resources.Load("Prefab/Tutorial/TutorialCustomer"), Vector3.one, Quaternion.identity) as GameObject;

            // The panel is placed under the object found at the path Canvas/Panel, then stretched
            // to fill it.
            tutorialCustomer.transform.parent = GameObject.Find("Canvas/Panel").transform;
            tutorialCustomer.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            tutorialCustomer.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            tutorialCustomer.transform.localScale = Vector3.one;
        }
    }
    #endregion
    /// <summary>
    /// Rolls once per served customer for a bonus gem. On success it spawns the effect at the
    /// customer, aims its star at the top bar's coin icon and counts it in WiskEarnDecorate.
    /// </summary>
    void RandomGemDecorate()
    {
        isCheckDecorate = true;
        if (GameSetting.PercentTotalWisk > 0)
        {
            // The roll is 1 to 100, and success needs a value strictly below PercentTotalWisk.
            // With PercentTotalWisk 30, rolls 1 to 29 succeed, which is a 29 percent chance.
            int random = UnityEngine.Random.Range(1, 101);
            if (random < GameSetting.PercentTotalWisk)
            {
                GameObject wisk_player = Instantiate(UIGamePlay.instance.gem_bonus_decorate);
                wisk_player.transform.SetParent(Manage.transform);
                wisk_player.transform.position = transform.position;
                wisk_player.transform.localScale = Vector3.one;
                wisk_player.transform.GetChild(0).GetComponent<StarEffect>()._target = Manage.topBar.iconCoins.gameObject;
                wisk_player.SetActive(true);
                GameSetting.WiskEarnDecorate += 1;
            }
        }
    }
}
