using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cooking clock the kitchens' TimeCooking classes share, on a station's clock object. It
/// counts on the engine frames as TimeCooking2 does. A pan's first stage ends with the food ready
/// and starts the burn countdown; the second ends with the food burnt. A drink glass or machine
/// has one stage. Each kitchen tells which of its options are pans or drinks, the station flags
/// and what the food looks like. TButton is the kitchen's station (DragButton...), found on the
/// parents.
/// </summary>
public abstract class CookingClock<TButton> : MonoBehaviour where TButton : MonoBehaviour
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
    [SerializeField] protected GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    private float Time_Burn_Item;
    /// <summary>
    /// True only during the burn countdown; the red warning and the pulse key off it.
    /// </summary>
    private bool isComplete;
    private bool completeScale = true;
    private GameObject ClockParent;
    protected TButton _clickButton;
    protected GameManage _manage;

    /// <summary>
    /// The station this clock belongs to (found on the parents), which carries the ready and
    /// burnt flags.
    /// </summary>
    protected TButton ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<TButton>();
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
        StageStarted();
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }

    /// <summary>
    /// A drink station starts the level with its first drink already poured.
    /// </summary>
    private void Start()
    {
        if (IsDrink())
        {
            isDone = true;
            PourDrink();
            gameObject.SetActive(false);
        }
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
            if (GameSetting._gameState != GameSetting.GameState.isPlaying || InFirstDayTutorial())
            {
                gameObject.SetActive(false);
                return;
            }
            SetReady(false);
            Burn();
            GameSetting.hasBurn = true;
            MarkBurnt();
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
    /// Whether this clock's option is a pan (two stages: ready, then burnt).
    /// </summary>
    protected virtual bool IsPan()
    {
        return false;
    }

    /// <summary>
    /// Whether this clock's option is a drink glass (poured at the start and by each stage).
    /// </summary>
    protected virtual bool IsDrink()
    {
        return false;
    }

    /// <summary>
    /// Whether a first-day tutorial runs; a burn then only hides the clock.
    /// </summary>
    protected virtual bool InFirstDayTutorial()
    {
        return false;
    }

    /// <summary>
    /// Whether the pan's food is ready (its station's flag).
    /// </summary>
    protected virtual bool IsReady()
    {
        return false;
    }

    protected virtual void SetReady(bool ready)
    {
    }

    /// <summary>
    /// Shows the pan's food as ready.
    /// </summary>
    protected virtual void Cooked()
    {
    }

    /// <summary>
    /// Shows the pan's food as burnt; the station then only takes it to the bin.
    /// </summary>
    protected virtual void Burn()
    {
    }

    /// <summary>
    /// Sets the station's burnt flag (burn).
    /// </summary>
    protected virtual void MarkBurnt()
    {
    }

    /// <summary>
    /// The glass gets its drink: the order slot's food id and the picture.
    /// </summary>
    protected virtual void PourDrink()
    {
    }

    /// <summary>
    /// End of a machine's stage.
    /// </summary>
    protected virtual void FinishMachine()
    {
    }

    /// <summary>
    /// Called on each enable after the cooking sound starts.
    /// </summary>
    protected virtual void StageStarted()
    {
    }

    /// <summary>
    /// End of a one-stage clock (drink or machine).
    /// </summary>
    protected virtual void FinishStage()
    {
        if (IsDrink())
        {
            PourDrink();
            SoundManager.instance.Sound_dinkDone();
        }
        else
        {
            FinishMachine();
        }
    }

    /// <summary>
    /// Shows a pan's food playing its ready or burnt animation once.
    /// </summary>
    protected static void PlayFood(SkeletonGraphic food, string animation)
    {
        food.gameObject.SetActive(true);
        food.startingAnimation = animation;
        food.startingLoop = false;
        food.Initialize(true);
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
