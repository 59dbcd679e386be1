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
    public enum FoodOption
    {
        Vanilla, Canolli, Coke,
    }
    public FoodOption _foodOption;
    private float Time_Burn_Item;
    /// <summary>
    /// True only during the burn countdown; the red warning and the pulse key off it.
    /// </summary>
    private bool isComplete;
    private bool completeScale = true;
    private GameObject ClockParent;
    protected DragButton8 _clickButton;

    /// <summary>
    /// The station this clock belongs to (found on the parents), which carries the ready and
    /// burnt flags.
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
        if (UIGamePlay.instance)
        {
            if (GameConstan.fastCooking)
            {
                SetClockSprites(UIGamePlay.instance.clock3, UIGamePlay.instance.clock3_empty, UIGamePlay.instance.clock3_full);
            }
            else
            {
                SetClockSprites(UIGamePlay.instance.clock1, UIGamePlay.instance.clock1_empty, UIGamePlay.instance.clock1_full);
            }
        }
        if (audio)
        {
            audio.clip = sound_cooking;
            audio.loop = IsPan();
            audio.volume = IsPan() ? SettingSoundMusic.volumSound : SettingSoundMusic.volumSoundMax;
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

    private bool IsPan()
    {
        return _foodOption == FoodOption.Vanilla || _foodOption == FoodOption.Canolli;
    }

    /// <summary>
    /// The clock runs only while the game is playing and neither the Noel nor the VIP tutorial
    /// holds it. A pan's first stage ends with the food ready and starts the burn countdown
    /// (none with the no-burn boost); the second ends with the food burnt. Drinks and machines
    /// have one stage.
    /// </summary>
    private void Update()
    {
        bool running = GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial;
        if (audio)
        {
            if (running)
            {
                audio.UnPause();
            }
            else
            {
                audio.Pause();
            }
        }
        if (!running)
        {
            return;
        }
        _timeCook += Time.deltaTime;
        // The fill reaches 1 after _timeNum seconds.
        imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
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
        if (_timeCook < _timeNum || isDone)
        {
            // With the no-burn boost a ready pan needs no clock any more.
            if (GameConstan.notFire && !isDone && IsPan() && IsReady())
            {
                gameObject.SetActive(false);
            }
            return;
        }
        _timeCook = 0;
        if (audio && sound_done)
        {
            audio.clip = sound_done;
            audio.loop = false;
            audio.volume = SettingSoundMusic.volumSound;
            audio.Play();
        }
        if (!IsPan())
        {
            isDone = true;
            FinishStage();
            gameObject.SetActive(false);
            return;
        }
        if (GameConstan.fastCooking && fastCook)
        {
            fastCook.SetActive(false);
        }
        _timeNum = 7f;
        if (IsReady())
        {
            // A burn that falls while the game is not running, or in a first-day tutorial, only
            // hides the clock.
            if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialRes8.isTutorial)
            {
                gameObject.SetActive(false);
                return;
            }
            SetReady(false);
            Burn();
            GameSetting.hasBurn = true;
            ClickButton.burn = true;
            isDone = true;
            gameObject.SetActive(false);
            // On no-burn levels a burn loses the level (deferred while the burn tutorial runs);
            // in endless mode it ends the run.
            if (GameSetting.LevelNoBurn())
            {
                GameSetting.numTypeError = 1;
                GameLost.errorPlay = true;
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
            Cooked();
            SetReady(true);
            if (GameConstan.notFire)
            {
                gameObject.SetActive(false);
            }
            else if (UIGamePlay.instance)
            {
                // The same clock runs the burn countdown from zero on the warning look.
                _timeNum = Time_Burn_Item;
                isComplete = true;
                SetClockSprites(UIGamePlay.instance.clock2, UIGamePlay.instance.clock2_empty, UIGamePlay.instance.clock2_full);
                imgClockFull.fillAmount = 0;
            }
        }
    }

    /// <summary>
    /// Whether the pan's food is ready (its station's flag).
    /// </summary>
    private bool IsReady()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                return ClickButton.MeatCompletel;
            case FoodOption.Canolli:
                return ClickButton.SucsageComplete;
        }
        return false;
    }

    private void SetReady(bool ready)
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                ClickButton.MeatCompletel = ready;
                break;
            case FoodOption.Canolli:
                ClickButton.SucsageComplete = ready;
                break;
        }
    }

    /// <summary>
    /// Shows the pan's food as ready.
    /// </summary>
    private void Cooked()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].gameObject.SetActive(true);
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingAnimation = "done";
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingLoop = false;
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].Initialize(true);
                break;
            case FoodOption.Canolli:
                FoodManager8.intance.canolliCookSpine.gameObject.SetActive(true);
                FoodManager8.intance.canolliCookSpine.startingAnimation = "done" + CakeShopData.CanolliUp;
                FoodManager8.intance.canolliCookSpine.startingLoop = false;
                FoodManager8.intance.canolliCookSpine.Initialize(true);
                break;
        }
    }

    /// <summary>
    /// Shows the pan's food as burnt; the station then only takes it to the bin.
    /// </summary>
    private void Burn()
    {
        switch (_foodOption)
        {
            case FoodOption.Vanilla:
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].gameObject.SetActive(true);
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingAnimation = "burn";
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].startingLoop = false;
                FoodManager8.intance.cakeCookSpine[ClickButton.PanCakeID].Initialize(true);
                break;
            case FoodOption.Canolli:
                FoodManager8.intance.canolliCookSpine.gameObject.SetActive(true);
                FoodManager8.intance.canolliCookSpine.startingAnimation = "burn" + CakeShopData.CanolliUp;
                FoodManager8.intance.canolliCookSpine.startingLoop = false;
                FoodManager8.intance.canolliCookSpine.Initialize(true);
                break;
        }
    }

    /// <summary>
    /// End of a one-stage clock (drink or machine).
    /// </summary>
    private void FinishStage()
    {
        switch (_foodOption)
        {
            case FoodOption.Coke:
                GetComponentInParent<DragOrderFood8>().idFood = 14;
                if (img)
                {
                    img.sprite = FoodManager8.intance.cream1;
                }
                SoundManager.instance.Sound_dinkDone();
                break;
        }
    }

    private void SetClockSprites(Sprite clock, Sprite empty, Sprite full)
    {
        imgClock.sprite = clock;
        imgClockEmpty.sprite = empty;
        imgClockFull.sprite = full;
    }

    /// <summary>
    /// Halves the rest of the current stage; a pan already in its burn countdown is left as it
    /// is, so the boost never makes food burn sooner.
    /// </summary>
    public void UsedBoostFastCook()
    {
        if (IsPan() && IsReady())
        {
            return;
        }
        _timeNum /= 2f;
        if (UIGamePlay.instance)
        {
            SetClockSprites(UIGamePlay.instance.clock3, UIGamePlay.instance.clock3_empty, UIGamePlay.instance.clock3_full);
        }
    }
}
