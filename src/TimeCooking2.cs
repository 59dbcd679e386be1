/*
 * Runs a cooking timer placed beneath a cooking station. On each running frame it adds elapsed
 * time and fills a clock image at 1/_timeNum per second. For Coffe, reaching _timeNum finishes the
 * drink once. For the two pans and Machine, the first expiry marks the food done through flags on
 * the parent DragButton2. Unless notFire is set, the clock then restarts as a red-warning burn
 * countdown of Time_Burn_Item seconds, and a second expiry while the done flag is still set burns
 * the food and runs the level-failure checks. UsedBoostFastCook halves the target time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking2 : MonoBehaviour
{
    [SerializeField] private Image _sodaEffect;
    /// <summary>
    /// This is set once coffee has finished or food has burned, and it blocks further expiries;
    /// OnEnable clears it.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Counts running seconds in the current phase. It is reset on enable and whenever the target
    /// is reached.
    /// </summary>
    private float _timeCook;
    public float _timeNum;          //TimeNum phu thuoc vao tung mon an
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;
    [SerializeField] GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    private bool isSound_done;
    private bool isAnimationDonut;
    /// <summary>
    /// Lets only one grow-and-shrink pulse of the clock run at a time. The pulse's final callback
    /// opens it again.
    /// </summary>
    bool completeScale = true;
    GameObject ClockParent;
    public int IDFood;      // ID Food dang Order 
    /// <summary>
    /// This is copied from GameConstan.TimeBurnItem on each enable and becomes the target of the
    /// burn countdown.
    /// </summary>
    private float Time_Burn_Item;
    /// <summary>
    /// This is true only during the burn countdown, and it enables the red warning and pulse in
    /// Update.
    /// </summary>
    private bool isComplete;
    public enum FoodOption
    {
        VanillaPan, ChocolatePan, Coffe, Machine,
    }
    /// <summary>
    /// Chosen per instance, this decides which DragButton2 flag and which Spine object Update works
    /// with.
    /// </summary>
    public FoodOption _foodOption;
    #region Components
    protected DragButton2 _clickButton;
    protected GameManage _manage;
    /// <summary>
    /// Found on the nearest parent with DragButton2 on first use and then cached. Its
    /// MeatCompletel, SucsageComplete and HolesComplete flags carry the done state from the cooking
    /// phase into the burn phase.
    /// </summary>
    protected DragButton2 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = transform.GetComponentInParent<DragButton2>();
            }
            return _clickButton;
        }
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
    #endregion
    /// <summary>
    /// Each enable resets the counters and fill, so a reused timer starts from zero. The clock uses
    /// the fast-cook sprites (clock3) or the normal ones (clock1), and the sprites stay unchanged
    /// when UIGamePlay.instance is absent.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        isAnimationDonut = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        if (GameConstan.fastCooking)
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
            }
        }
        else
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock1;
                imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock1_full;
            }
        }
        audio.clip = sound_cooking;
        audio.loop = true;
        audio.volume = SettingSoundMusic.volumSound;
        // The coffee cooking sound plays at the louder volumSoundMax level.
        if (_foodOption == FoodOption.Coffe)
        {
            audio.volume = SettingSoundMusic.volumSoundMax;
        }
        audio.Play();
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }
    /// <summary>
    /// For coffee, Start marks the cup as already brewed at scene start: it sets id 12, shows
    /// coffe1 and disables the timer. Start runs once per component, so later enables cook normally
    /// because OnEnable clears isDone.
    /// </summary>
    private void Start()
    {
        if (_foodOption == FoodOption.Coffe)
        {
            transform.GetComponentInParent<DragOderFood2>().idFood = 12;
            gameObject.SetActive(false);
            img.sprite = FoodManage2.instance.coffe1;
            isDone = true;
        }
    }
    private void Update()
    {
        // Sound pauses under the same condition that stops cooking below: the game is not running,
        // or the Noel or VipEndless tutorial is active.
        if (GameSetting._gameState != GameSetting.StateProcess.RUNNING && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            audio.Pause();
        }
        else
        {
            audio.UnPause();
        }
        if (GameSetting._gameState == GameSetting.StateProcess.RUNNING && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)  // Chỉ cook khi game ở trang thai bthuong
        {
            _timeCook += Time.deltaTime;

            // Below 75 percent the fill is white. This undoes the red applied in the burn phase
            // once the fill restarts from 0.
            if (imgClockFull.fillAmount < 0.75f)
            {
                imgClockFull.color = Color.white;
            }
            // The fill grows by 1/_timeNum each second, so it is full after _timeNum running
            // seconds. For example, _timeNum 10 at 60 fps adds about 0.00167 per frame. Unity
            // clamps fillAmount to 0..1, so it stops at 1.
            imgClockFull.fillAmount += 1 / (_timeNum) * Time.deltaTime;
            // The red warning applies only in the burn phase, from 75 percent of the fill up to
            // just below full.
            if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1)
            {
                imgClockFull.DOColor(Color.red, .1f);
                if (completeScale)
                {
                    completeScale = false;
                    ClockParent = imgClock.transform.parent.gameObject;
                    // The pulse grows the clock's parent to 1.2 and shrinks it to 0.9 over 1.6
                    // seconds in total, then reopens the gate, so pulses repeat while the warning
                    // lasts.
                    ClockParent.transform.DOScale(1.2f, .8f).OnComplete(() =>
                    {
                        ClockParent.transform.DOScale(0.9f, .8f).OnComplete(() =>
                        {
                            completeScale = true;
                        });
                    });
                }
            }
            // The exact comparison works because the clamp makes the fill land on exactly 1.
            if (imgClockFull.fillAmount == 1)
            {
                audio.clip = sound_done;
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSound;
                audio.Play();
            }
            // Coffee has no burn phase. Reaching _timeNum sets id 12, disables the timer, plays
            // the done sound and marks isDone, so the branches below never run for coffee.
            if (_foodOption == FoodOption.Coffe)
            {
                if ((_timeCook >= (_timeNum)) && !isDone)   // Điều kiện thời gian phải bằng hoặc lớn hơn thời gian quy định
                {
                    transform.GetComponentInParent<DragOderFood2>().idFood = 12;
                    _timeCook = 0;
                    gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    img.sprite = FoodManage2.instance.coffe1;
                    isDone = true;
                }
            }
            else if ((_timeCook >= (float)(_timeNum)) && !isDone)   // Điều kiện thời gian phải bằng hoặc lớn hơn thời gian quy định
            {
                // Reached on the first expiry (done) or the second expiry (burn) for the pans and
                // Machine, and the count restarts for whatever phase follows.
                _timeCook = 0;
                #region
                if (GameConstan.fastCooking)
                {
                    fastCook.SetActive(false);
                }
                // The target becomes 7 seconds unless a burn countdown below replaces it with
                // Time_Burn_Item. OnEnable does not reset _timeNum, so the value left here carries
                // into the next enable unless other code sets it.
                _timeNum = 7;


                if (_foodOption == FoodOption.VanillaPan)
                {
                    // If MeatCompletel is already true, this expiry ends the burn countdown; if it
                    // is false, the cooking countdown has just ended.
                    if (ClickButton.MeatCompletel)
                    {
                        if (GameSetting._gameState != GameSetting.StateProcess.RUNNING)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            // Restarts the pan's Spine object with the burn animation for the
                            // current vanilla upgrade, played once. For example, VanillaUp 2 gives
                            // "vanilla2-burn".
                            FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-burn";
                            FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
                            FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(true);
                            // Burning sets burn and clears the done flag on the button. isDone
                            // then stops this timer from firing again.
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.MeatCompletel = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            // On levels where LevelNoBurn holds, a burn ends the game with error
                            // type 1. On endless levels it also ends with TypeError.NoBurn, and
                            // both calls run if both conditions hold.
                            if (GameSetting.LevelNoBurn())
                            {
                                GameSetting.numTypeError = 1;
                                GameLost.errorPlay = true;
                                TopBar.instance.CallGameLost();
                            }
                            AchievementControl.isBurn = true;
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                    }
                    else
                    {
                        // In the TutorialRes3 tutorial, the hand hint is shown and the timer is
                        // disabled before MeatCompletel is set. The pan therefore stays in its
                        // not-done state for the tutorial.
                        if (TutorialRes3.isTutorial)
                        {
                            TutorialRes3.instance.handB1.SetActive(true);
                            this.gameObject.SetActive(false);
                            return;
                        }
                        // Plays the done animation for the vanilla upgrade level once, for example
                        // "vanilla1-done".
                        FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-done";
                        FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
                        FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(true);
                        // With notFire, cooked food never burns: the timer is disabled instead of
                        // starting the burn countdown.
                        if (GameConstan.notFire)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            // Switches to the burn countdown with a new target, the red-warning
                            // phase turned on, the clock2 sprites and an empty fill.
                            _timeNum = Time_Burn_Item;
                            isComplete = true;
                            imgClock.sprite = UIGamePlay.instance.clock2;
                            imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                            imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                            imgClockFull.fillAmount = 0;

                        }
                        // This is set after the notFire branch, so both paths record the food as
                        // done, and the next expiry reads it to take the burn path.
                        ClickButton.MeatCompletel = true;
                    }
                }
                else if (_foodOption == FoodOption.ChocolatePan)
                {
                    // This follows the same two-phase flow as the vanilla pan, using
                    // SucsageComplete and SpineSocolaCook with "socola" plus the chocolate upgrade
                    // level.
                    if (ClickButton.SucsageComplete)
                    {
                        // During the tutorial, a second expiry only disables the timer, so the
                        // chocolate never burns there.
                        if (TutorialRes3.isTutorial)
                        {
                            gameObject.SetActive(false);
                            return;
                        }
                        if (GameSetting._gameState != GameSetting.StateProcess.RUNNING)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-burn";
                            FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
                            FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(true);
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.SucsageComplete = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            if (GameSetting.LevelNoBurn())
                            {
                                GameSetting.numTypeError = 1;
                                GameLost.errorPlay = true;
                                TopBar.instance.CallGameLost();
                            }
                            AchievementControl.isBurn = true;
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                    }
                    else
                    {
                        FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-done";
                        FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
                        FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(true);
                        if (GameConstan.notFire)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            _timeNum = Time_Burn_Item;
                            isComplete = true;
                            imgClock.sprite = UIGamePlay.instance.clock2;
                            imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                            imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                            imgClockFull.fillAmount = 0;

                        }
                        ClickButton.SucsageComplete = true;
                    }
                }
                else if (_foodOption == FoodOption.Machine)
                {
                    // Machine follows the same flow with HolesComplete and the single SpineHoles
                    // object. Unlike the pans, its burn and done animations loop.
                    if (ClickButton.HolesComplete)
                    {
                        if (GameSetting._gameState != GameSetting.StateProcess.RUNNING)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            FoodManage2.instance.SpineHoles.startingAnimation = "burn";
                            FoodManage2.instance.SpineHoles.startingLoop = true;
                            FoodManage2.instance.SpineHoles.Initialize(true);
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.HolesComplete = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            if (GameSetting.LevelNoBurn())
                            {
                                GameLost.errorPlay = true;
                                GameSetting.numTypeError = 1;
                                TopBar.instance.CallGameLost();
                            }
                            AchievementControl.isBurn = true;
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                    }
                    else
                    {
                        FoodManage2.instance.SpineHoles.startingAnimation = "done";
                        FoodManage2.instance.SpineHoles.startingLoop = true;
                        FoodManage2.instance.SpineHoles.Initialize(true);
                        if (GameConstan.notFire)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            _timeNum = Time_Burn_Item;
                            isComplete = true;
                            imgClock.sprite = UIGamePlay.instance.clock2;
                            imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                            imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                            imgClockFull.fillAmount = 0;

                        }
                        ClickButton.HolesComplete = true;
                    }
                }
                #endregion
            }
            else if (GameConstan.notFire)
            {
                // This runs on frames before the target is reached. With notFire on, a timer whose
                // food is already marked done and not yet finished here is disabled at once
                // instead of counting on.
                if (!isDone && _foodOption == FoodOption.VanillaPan && ClickButton.MeatCompletel)
                {
                    gameObject.SetActive(false);
                }
                else if (!isDone && _foodOption == FoodOption.ChocolatePan && ClickButton.SucsageComplete)
                {
                    gameObject.SetActive(false);
                }
                else if (!isDone && _foodOption == FoodOption.Machine && ClickButton.HolesComplete)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Halves the current target and switches to the fast-clock sprites. Coffe and Machine are
    /// always halved, but a pan whose food is already done is left alone, so its burn countdown
    /// keeps its length. _timeCook is not reduced, so a 10-second timer boosted after 6 seconds
    /// gets a target of 5 and expires on the next running frame.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch (_foodOption)
        {
            case FoodOption.Coffe:
            case FoodOption.Machine:
                _timeNum /= 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            case FoodOption.VanillaPan:
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum /= 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            case FoodOption.ChocolatePan:
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum /= 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
        }
    }
}
