/*
 * Runs the countdown clock over a single cooking item and, when it fills, turns the item into a
 * finished or burned food. OnEnable resets the timer and picks the clock sprites. While the game
 * is Playing and neither TutorialNoel nor TutorialVipEndless is in its tutorial, Update adds frame
 * time and fills imgClockFull over _timeNum seconds. For Bun and Donut the first fill marks the
 * food cooked and, unless GameConstan.notFire is set, restarts the clock as a burn timer whose
 * second fill burns it. Machine completion fills free Fried slots on GameManage, Coke completion
 * sets the parent's idFood to 9, and UsedBoostFastCook shortens the running phase.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeCooking7 : MonoBehaviour
{
    [SerializeField]
    private Image _sodaEffect;
    /// <summary>
    /// Set once a final outcome (finished drink, machine batch or burn) has been applied. It blocks
    /// the completion branches from firing again until OnEnable clears it; a Bun or Donut that is
    /// only cooked leaves it false.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Seconds of unpaused play since the current phase began, compared with _timeNum to detect
    /// completion.
    /// </summary>
    private float _timeCook;
    /// <summary>
    /// Length of the current phase in seconds, which also sets the fill speed: 7 gives 1/7 of the
    /// dial per second. It is replaced by Time_Burn_Item for the burn phase and divided by the
    /// fast-cook boost.
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;
    [SerializeField]
    private GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    private bool isSound_done;
    private GameObject ClockParent;
    public int IDClock;
    public enum FoodOption
    {
        Bun,
        Donut,
        Coke,
        Machine
    }
    /// <summary>
    /// Selects which completion branch Update runs. Bun and Donut are the two-phase kinds (cook,
    /// then burn).
    /// </summary>
    public FoodOption _foodOption;
    /// <summary>
    /// Burn-phase length, copied from GameConstan.TimeBurnItem on every enable.
    /// </summary>
    private float Time_Burn_Item;
    /// <summary>
    /// True only during the burn phase of a Bun or Donut; only then does the clock turn red and
    /// pulse past three quarters.
    /// </summary>
    private bool isComplete;
    protected DragButton7 _clickButton;
    /// <summary>
    /// Parent DragButton7, looked up once and cached. Its MeatCompletel, SucsageComplete and burn
    /// flags tell which phase the item is in.
    /// </summary>
    protected DragButton7 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<DragButton7>();
            }
            return _clickButton;
        }
    }
    protected GameManage _manage;
    /// <summary>
    /// Guards the pulse tween, so a new grow-shrink cycle starts only after the previous shrink has
    /// finished.
    /// </summary>
    private bool completeScale = true;

    /// <summary>
    /// GameManage found on first use through the object tagged GameController, then cached.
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
    /// <summary>
    /// Restarts the clock from an empty dial each time the item is shown, so the same component
    /// serves successive cooks.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        // Clock sprite set 3 marks fast cooking and set 1 the normal speed. Both are skipped when
        // no UIGamePlay instance exists.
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
        // The cooking sound loops for the whole cook, except under a parent named Coke, where it
        // plays once.
        if (transform.parent.name == "Coke")
        {
            audio.loop = false;
        }
        else
        {
            audio.loop = true;
        }
        audio.volume = SettingSoundMusic.volumSound;
        if(_foodOption == FoodOption.Coke)
        {
            audio.volume = SettingSoundMusic.volumSoundMax;
        }
        audio.Play();
        // Burn state is reset here, and the burn length is reread, so a changed GameConstan value
        // applies from the next cook.
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }

    /// <summary>
    /// A Coke item is finished as soon as it starts: it reports idFood 9 to the parent
    /// DragOrderFood7, hides its clock and shows the soda sprite. Start runs only once, so later
    /// enables of a Coke go through the normal timer in Update instead.
    /// </summary>
    private void Start()
    {
        if ( _foodOption == FoodOption.Coke)
        {            
            GetComponentInParent<DragOrderFood7>().idFood = 9;
            _timeCook = 0;
            gameObject.SetActive(false);
            SoundManager.instance.Sound_dinkDone();
            img.sprite = FoodManager7.intance.soda1;
            isDone = true;
        }
    }

    private void Update()
    {
        // Audio follows the same condition as the timer below and pauses whenever the timer is
        // frozen.
        if (GameSetting._gameState != StateGame.Playing && TutorialNoel.isTutorial == false && TutorialVipEndless.isTutorial == false)
        {
            audio.Pause();
        }
        else
        {
            audio.UnPause();
        }


        if (GameSetting._gameState == StateGame.Playing && TutorialNoel.isTutorial == false && TutorialVipEndless.isTutorial == false)
        {
            _timeCook += Time.deltaTime;
            if (imgClockFull.fillAmount < 0.75f)
            {
                imgClockFull.color = Color.white;
            }
            // Fills the dial in proportion to elapsed time. With _timeNum 5 and a 0.02 s frame the
            // fill grows by 0.004, reaching 1 after 5 seconds.
            imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
            // In the burn phase the last quarter of the dial is the warning zone: the fill fades
            // to red and the clock's parent pulses to scale 1.2 and back to 0.9, 0.8 s each way.
            // Below 0.75 the check above restores white.
            if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1f)
            {
                imgClockFull.DOColor(Color.red, 0.1f);
                if (completeScale)
                {
                    completeScale = false;
                    ClockParent = imgClock.transform.parent.gameObject;
                    ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
                    {
                        ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(() =>
                        {
                            completeScale = true;
                        });
                    });
                }
            }
            if(imgClockFull.fillAmount == 1f)
            {
                audio.clip = sound_done;
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSound;
                audio.Play();
            }
            // Each kind tests completion only while isDone is false, so its outcome is applied
            // once per enable.
            if (_foodOption == FoodOption.Machine)
            {
                if (_timeCook >= _timeNum && !isDone)
                {
                    _timeCook = 0;
                    gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    ClickButton.transform.Find("Machine/cookingSmoke").gameObject.SetActive(false);
                    
                    // MachineSoup7Up is the number of Fried slots, 1 to 3, the machine may fill.
                    // Only slots whose List_Fried entry is 0 get food; each is then marked 1 and
                    // given idFood 10, and a slot already holding food is left as is. For example,
                    // at level 2 with Fried0 occupied, only Fried1 is filled.
                    if (GameSetting.MachineSoup7Up == 1)
                    {
                        if (Manage.List_Fried["Fried0"] == 0)
                        {
                            Manage.List_Fried["Fried0"] = 1;
                            Manage.Fried[0].SetActive(true);
                            Manage.Fried[0].GetComponent<DragOrderFood7>().idFood = 10;
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.MachineSoup7Up == 2)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood7>().idFood = 10;
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.MachineSoup7Up == 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood7>().idFood = 10;
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    // Once the batch is out, the soup animation is hidden and the cooking sound
                    // paused.
                    FoodManager7.intance.soupSpine.gameObject.SetActive(false);
                    isDone = true;
                    audio.Pause();
                }
            }
            else if (_foodOption == FoodOption.Coke)
            {
                if (_timeCook >= _timeNum && !isDone)
                {
                    GetComponentInParent<DragOrderFood7>().idFood = 9;
                    _timeCook = 0;
                    gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    img.sprite = FoodManager7.intance.soda1;
                    isDone = true;
                    // During TutorialRestaurant1 at step 9, finishing the drink calls SetStep(9)
                    // on that tutorial.
                    if (TutorialRestaurant1.isTutorial)
                    {
                        if(TutorialRestaurant1.CurrentStep == 9)
                        {
                            TutorialRestaurant1.instance.SetStep(9);
                        }
                    }
                }
            }
            else
            {
                // One completion test serves both phases of Bun and Donut. Which phase just ended
                // is read from the parent's MeatCompletel or SucsageComplete flag.
                if (_timeCook >= _timeNum && !isDone)
                {
                    //fastCook start
                    if (!TutorialRestaurant1.isTutorial)
                    {
                        _timeCook = 0;
                    }
                    if (GameConstan.fastCooking)
                    {
                        fastCook.SetActive(false);
                    }
                    // Default length of 7 seconds. The cooked branches below replace it with
                    // Time_Burn_Item unless notFire is set.
                    _timeNum = 7f;
                    //fastCook end
                    //nướng chín
                    if (_foodOption == FoodOption.Bun)
                    {
                        // MeatCompletel already being true means the cook phase ended earlier, so
                        // this fill is the end of the burn phase.
                        if (ClickButton.MeatCompletel)
                        {
                            // In TutorialRes7, or once the game is no longer Playing, the bun is
                            // only hidden and does not burn.
                            if (TutorialRes7.isTutorial)
                            {
                                gameObject.SetActive(false);
                                return;
                            }
                            if (GameSetting._gameState != StateGame.Playing)
                            {
                                gameObject.SetActive(false);
                                return;
                            }

                            // Replaces the cooking-smoke clone under the Bun child with a
                            // burnSmoke prefab from Resources, placed at that child's origin with
                            // unit scale.
                            Destroy(ClickButton.transform.Find("Bun/cookingSmoke(Clone)").gameObject);
                            GameObject burnSmoke = Instantiate(Resources.Load("burnSmoke")) as GameObject;
                            burnSmoke.transform.SetParent(ClickButton.transform.Find("Bun"));
                            burnSmoke.transform.localPosition = Vector3.zero;
                            burnSmoke.transform.localScale = Vector3.one;
                            // Clocks 2 and 3 raise the smoke's sorting order to 4, so it draws in
                            // front of renderers with a lower order.
                            if(IDClock == 2 || IDClock == 3)
                            {
                                burnSmoke.gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = 4;
                            }
                            SoundManager.PlaySound(burnSmoke, "ResSoundBurger/meat_burn");
                            img.sprite = FoodManager7.intance.bunFire;
                            // The burn is recorded globally (hasBurn) and on the parent (burn).
                            // MeatCompletel is cleared so the bun no longer counts as cooked.
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.MeatCompletel = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            // Keeps timeBreadSpine visible when any Clock_Round from 0 to
                            // Round_Pan_Num inclusive is still active, and hides it otherwise. The
                            // loop stops at the first active clock.
                            for (int i = 0; i <= GameSetting.Round_Pan_Num; i++)
                            {
                                if (Manage.Clock_Round[i].activeSelf)
                                {
                                    FoodManager7.intance.timeBreadSpine.gameObject.SetActive(true);
                                    break;
                                }
                                else if (!Manage.Clock_Round[i].activeSelf)
                                {
                                    FoodManager7.intance.timeBreadSpine.gameObject.SetActive(false);
                                }
                            }
                            // On a no-burn level a burn loses the game with numTypeError 1, unless
                            // TutorialBurn is running. On an endless level it ends through
                            // CallGameLostEndless with the NoBurn error type.
                            if (GameSetting.LevelNoBurn())
                            {
                                GameSetting.numTypeError = 1;
                                if (!TutorialBurn.isTutorial)
                                {
                                    TopBar.instance.CallGameLost();
                                }
                            }
                            AchievementControl.isBurn = true;
                            if(GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                        else
                        {
                            // First completion, the bun is cooked. With notFire set the clock
                            // simply hides; otherwise it becomes a burn timer of Time_Burn_Item
                            // seconds, showing clock sprite set 2 and starting from an empty dial.
                            img.sprite = FoodManager7.intance.bunDone;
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
                            ClickButton.MeatCompletel = true;
                            // The parent Image receives pointer input again once the bun is
                            // cooked.
                            transform.parent.GetComponent<Image>().raycastTarget = true;
                            //tutorial
                            if(TutorialRes7.isTutorial)
                            {
                                // Advances TutorialRes7 to step 2 when the tutorial bun is cooked.
                                TutorialRes7.instance.SetStep(2);
                            }
                        }
                    }
                    else if (_foodOption == FoodOption.Donut)
                    {
                        // Donut follows the bun's two phases, with SucsageComplete as its cooked
                        // flag. Its burn smoke always uses sorting order 4 with a looping burn
                        // sound, and it has no TutorialRes7 early exit.
                        if (ClickButton.SucsageComplete)
                        {
                            if (GameSetting._gameState != StateGame.Playing)
                            {
                                gameObject.SetActive(false);
                                return;
                            }
                            img.sprite = FoodManager7.intance.donutFire;
                            Destroy(ClickButton.transform.Find("DonutCook/cookingSmoke(Clone)").gameObject);
                            GameObject burnSmoke = Instantiate(Resources.Load("burnSmoke")) as GameObject;
                            burnSmoke.transform.SetParent(ClickButton.transform.Find("DonutCook"));
                            burnSmoke.transform.localPosition = Vector3.zero;
                            burnSmoke.transform.localScale = Vector3.one;
                            burnSmoke.gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder = 4;
                            SoundManager.PlayLoopSound(burnSmoke, "Music/hotdog_burn");
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.SucsageComplete = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            if (GameSetting.LevelNoBurn())
                            {
                                GameSetting.numTypeError = 1;
                                if (!TutorialBurn.isTutorial)
                                {
                                    TopBar.instance.CallGameLost();
                                }

                            }
                            AchievementControl.isBurn = true;
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                        else
                        {
                            img.sprite = FoodManager7.intance.donutDone;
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
                            transform.parent.GetComponent<Image>().raycastTarget = true;
                        }
                    }
                }
                else
                {
                    // Before the timer ends, with notFire set, a Bun or Donut that is already
                    // cooked hides its clock at once.
                    if (GameConstan.notFire && isDone == false &&
                    _foodOption == FoodOption.Bun && ClickButton.MeatCompletel)
                    {
                        gameObject.SetActive(false);
                    }
                    else if (GameConstan.notFire && isDone == false &&
                            _foodOption == FoodOption.Donut && ClickButton.SucsageComplete)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Halves _timeNum (8 seconds become 4) and switches to clock sprite set 3. _timeCook is kept,
    /// so completion comes when the elapsed time reaches the new length.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch (_foodOption)
        {
            case FoodOption.Coke:
            case FoodOption.Machine:
                _timeNum /= 2f;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            // Bun and Donut are shortened only before they are cooked, so the burn phase keeps its
            // full length.
            case FoodOption.Bun:
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum /= 2f;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            case FoodOption.Donut:
                if (!ClickButton.SucsageComplete)
                {
                    // Donut's length is halved twice, so 8 seconds become 2.
                    _timeNum /= 2f;
                    _timeNum /= 2f;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
        }
    }
    private void ScaleCallBack(Image clock)
    {
        clock.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
        {
            ScaleCallBack2(clock);
            Debug.LogError("complete");
        });
        Debug.LogError("scale call back");
    }
    private void ScaleCallBack2(Image clock)
    {
        clock.transform.DOScale(0.8f, 0.8f).OnComplete(() =>
        {
            ScaleCallBack(clock);
        });
        Debug.LogError("scale call back2");
    }
    private void ScaleCallBack3()
    {
        imgClock.transform.DOScale(0.7f, 1f);
    }
}
