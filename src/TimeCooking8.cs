using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooking clock of the cake shop (scene 5): the cake pans (Vanilla, round) and the canolli pan
/// (Canolli, square) turn ready and then burnt, and the cream glasses fill with cream (Coke, food
/// id 14). It counts on the engine frames as TimeCooking2 does; DragButton8 starts it and reads the
/// MeatCompletel/SucsageComplete/burn flags.
/// </summary>
public class TimeCooking8 : MonoBehaviour
{
    public bool isDone;
    private float _timeCook;
    /// <summary>
    /// Seconds of the current stage, set by the station when it starts the clock. After a cook
    /// stage it becomes the burn time (or 7 with no burn stage).
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;
    [SerializeField] private GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    /// <summary>
    /// Guards the pulse tween so only one scale-up/scale-down runs at a time.
    /// </summary>
    private bool completeScale = true;
    private GameObject ClockParent;
    private float Time_Burn_Item;
    /// <summary>
    /// True only during the burn countdown; the red warning and the pulse key off it.
    /// </summary>
    private bool isComplete;
    public enum FoodOption
    {
        Vanilla, Canolli, Coke,
    }
    public FoodOption _foodOption;
    #region Components
    protected DragButton8 _clickButton;
    /// <summary>
    /// The station this clock belongs to (found on the parents), which carries the
    /// ready and burnt flags.
    /// </summary>
    protected DragButton8 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<DragButton8>();
            }
            return _clickButton;
        }
    }
    #endregion

    /// <summary>
    /// Every enable starts a fresh stage: empty dial, timer at zero, the look for normal or fast
    /// cooking, the cooking sound, and the burn time read again.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        imgClockFull.color = Color.white;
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
        if (audio)
        {
            audio.clip = sound_cooking;
            // The pans loop their cooking sound; the cream glasses play it once, louder.
            if (_foodOption == FoodOption.Vanilla || _foodOption == FoodOption.Canolli)
            {
                audio.loop = true;
                audio.volume = SettingSoundMusic.volumSound;
            }
            else
            {
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSoundMax;
            }
            audio.Play();
        }
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }

    /// <summary>
    /// A drink station starts the level with its first drink already poured.
    /// </summary>
    private void Start()
    {
        if (_foodOption == FoodOption.Coke)
        {
            isDone = true;
            GetComponentInParent<DragOrderFood8>().idFood = 14;
            if (img)
            {
                img.sprite = FoodManager8.intance.cream1;
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The clock runs only while the game is playing and neither the Noel nor the VIP tutorial
    /// holds it. A pan's first stage ends with the food ready and starts the burn countdown (none
    /// with the no-burn boost); the second ends with the food burnt. The cream glasses have one
    /// stage.
    /// </summary>
    private void Update()
    {
        if (audio)
        {
            if (GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
            {
                audio.UnPause();
            }
            else
            {
                audio.Pause();
            }
        }
        if (GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            _timeCook += Time.deltaTime;
            // The fill reaches 1 after _timeNum seconds.
            imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
            // Last quarter of the burn countdown: the fill turns red and the clock pulses as a
            // warning.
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
            // Reaching _timeNum ends a stage; isDone stops it firing again after the food has
            // finished or burnt.
            if (_timeCook >= _timeNum && !isDone)
            {
                _timeCook = 0;
                if (audio && sound_done)
                {
                    audio.clip = sound_done;
                    audio.loop = false;
                    audio.volume = SettingSoundMusic.volumSound;
                    audio.Play();
                }
                if (_foodOption == FoodOption.Coke)
                {
                    isDone = true;
                    GetComponentInParent<DragOrderFood8>().idFood = 14;
                    if (img)
                    {
                        img.sprite = FoodManager8.intance.cream1;
                    }
                    SoundManager.instance.Sound_dinkDone();
                    gameObject.SetActive(false);
                }
                else
                {
                    if (GameConstan.fastCooking && fastCook)
                    {
                        fastCook.SetActive(false);
                    }
                    // Default length for the next stage; the burn countdown below sets its own.
                    _timeNum = 7f;
                    if (_foodOption == FoodOption.Vanilla)
                    {
                        // The flag tells which stage just ended: set means the ready food has sat
                        // through the burn countdown and burns; clear means it has just finished
                        // cooking.
                        if (ClickButton.MeatCompletel)
                        {
                            // A burn that falls while the game is not running, or in the first-day
                            // tutorial, only hides the clock.
                            if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialRes8.isTutorial)
                            {
                                gameObject.SetActive(false);
                            }
                            else
                            {
                                ClickButton.MeatCompletel = false;
                                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].gameObject.SetActive(true);
                                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingAnimation = "burn";
                                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingLoop = false;
                                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].Initialize(true);
                                GameSetting.hasBurn = true;
                                ClickButton.burn = true;
                                isDone = true;
                                gameObject.SetActive(false);
                                // On levels that forbid burning a single burn loses the level; in
                                // endless mode it ends the run too.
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
                            FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].gameObject.SetActive(true);
                            FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingAnimation = "done";
                            FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingLoop = false;
                            FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].Initialize(true);
                            // Set before the clock moves on, so the next stage end takes the burn
                            // branch.
                            ClickButton.MeatCompletel = true;
                            // With the no-burn boost the clock hides once the food is ready and no
                            // burn countdown starts.
                            if (GameConstan.notFire)
                            {
                                gameObject.SetActive(false);
                            }
                            else if (UIGamePlay.instance)
                            {
                                // The same clock runs the burn countdown from zero on the warning
                                // look.
                                _timeNum = Time_Burn_Item;
                                isComplete = true;
                                imgClock.sprite = UIGamePlay.instance.clock2;
                                imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                                imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                                imgClockFull.fillAmount = 0;
                            }
                        }
                    }
                    else if (_foodOption == FoodOption.Canolli)
                    {
                        if (ClickButton.SucsageComplete)
                        {
                            if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialRes8.isTutorial)
                            {
                                gameObject.SetActive(false);
                            }
                            else
                            {
                                ClickButton.SucsageComplete = false;
                                FoodManager8.intance.canolliCookSpine.gameObject.SetActive(true);
                                FoodManager8.intance.canolliCookSpine.startingAnimation = "burn" + CakeShopData.CanolliUp;
                                FoodManager8.intance.canolliCookSpine.startingLoop = false;
                                FoodManager8.intance.canolliCookSpine.Initialize(true);
                                GameSetting.hasBurn = true;
                                ClickButton.burn = true;
                                isDone = true;
                                gameObject.SetActive(false);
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
                            FoodManager8.intance.canolliCookSpine.gameObject.SetActive(true);
                            FoodManager8.intance.canolliCookSpine.startingAnimation = "done" + CakeShopData.CanolliUp;
                            FoodManager8.intance.canolliCookSpine.startingLoop = false;
                            FoodManager8.intance.canolliCookSpine.Initialize(true);
                            ClickButton.SucsageComplete = true;
                            if (GameConstan.notFire)
                            {
                                gameObject.SetActive(false);
                            }
                            else if (UIGamePlay.instance)
                            {
                                _timeNum = Time_Burn_Item;
                                isComplete = true;
                                imgClock.sprite = UIGamePlay.instance.clock2;
                                imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                                imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                                imgClockFull.fillAmount = 0;
                            }
                        }
                    }
                }
            }
            else if (GameConstan.notFire)
            {
                // With the no-burn boost a ready pan needs no clock any more.
                if (!isDone && _foodOption == FoodOption.Vanilla && ClickButton.MeatCompletel)
                {
                    gameObject.SetActive(false);
                }
                else if (!isDone && _foodOption == FoodOption.Canolli && ClickButton.SucsageComplete)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Halves the rest of the current stage; a pan already in its burn countdown is left as it is,
    /// so the boost never makes food burn sooner.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch (_foodOption)
        {
            case FoodOption.Coke:
                _timeNum /= 2f;
                if (UIGamePlay.instance)
                {
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            case FoodOption.Vanilla:
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum /= 2f;
                    if (UIGamePlay.instance)
                    {
                        imgClock.sprite = UIGamePlay.instance.clock3;
                        imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                        imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                    }
                }
                break;
            case FoodOption.Canolli:
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum /= 2f;
                    if (UIGamePlay.instance)
                    {
                        imgClock.sprite = UIGamePlay.instance.clock3;
                        imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                        imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                    }
                }
                break;
        }
    }
}
