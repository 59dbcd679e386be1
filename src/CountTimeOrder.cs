/*
 * Drives a customer's patience bar. Each enable plays a pop-in, shows the heart when the player
 * has one, and sets the fill from GameSetting.PercentTimeBar as a fraction. Update drains the fill
 * each frame unless a tutorial runs or the time boost is in use. Other code calls the SetState
 * methods to swap the sprite by mood, refill the bar on coin levels or open the angry-customer
 * tutorial. EffectEatCupcake plays the cupcake refill animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountTimeOrder : MonoBehaviour
{
    /// <summary>
    /// Seconds it takes to drain the fill by _fillmount. With _fillmount 1 and _TimeWait 20 the
    /// fill falls 0.05 per second, so a full bar empties in 20 seconds.
    /// </summary>
    public float _TimeWait;
    public float _fillmount = 1.0f;
    public bool ResetTime;
    public GameObject iconCupcake;
    public Image img;
    public GameObject heart;

    public PlayerController _playerControl;
    public float _percentTimeBar;

    public Sprite barHappy;
    public Sprite barSad;
    public Sprite barAngry;
    public Sprite barPink;

    private void OnEnable()
    {
        ZoomBubble();

        if (_playerControl.isHeart == true)
        {
            heart.SetActive(true);
        }
        // PercentTimeBar is on a 0 to 100 scale, so 60 gives a fill of 0.6.
        _percentTimeBar = GameSetting.PercentTimeBar / 100f;
        if (TutorialBoostGamePlay.isTutorial == true && GameSetting.Num_Levels == 15)
        {
            _percentTimeBar = 0.2f;
        }
        iconCupcake.SetActive(false);
        img.fillAmount = _percentTimeBar;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (GameSetting.isTutorial() == false)
        {
            if (_playerControl.usedBoostTime == false)
            {
                // Unity clamps Image.fillAmount to 0..1, so the bar stops at empty; nothing here
                // reacts when it gets there.
                img.fillAmount -= (_fillmount / _TimeWait) * Time.deltaTime;
            }
        }

        // During step 0 of the level-8 tutorial the fill is pinned at 0.2 every frame, which
        // overrides the drain.
        if (TutorialBoostGamePlay.isTutorial == true && TutorialBoostGamePlay.CurrentStep == 0 && GameSetting.Num_Levels == 8)
        {
            img.fillAmount = 0.2f;
        }
    }

    public void SetStateOrder()
    {
        // On coin levels the bar refills to full with the happy sprite; on other levels only the
        // sprite can change. In both cases the pink sprite wins while the stop-time boost is in
        // use.
        if (GameSetting.LevelCoin()) {
			img.sprite = barHappy;
			img.fillAmount = 1;
            if (BoostStopTime.isUsed == true)
            {
                SetStatePinkBar();
            }
        }
        else
        {
            if (BoostStopTime.isUsed == true)
            {
                SetStatePinkBar();
            }
            return;
        }
    }
    public void SetTimeBarAfterHappy()
    {
        _percentTimeBar = GameSetting.PercentTimeBar / 100f;
        // A fill strictly above half keeps the happy sprite; exactly 0.5 counts as sad.
        if (_percentTimeBar > 0.5f ){
            img.sprite = barHappy;
        }  else
        {
            img.sprite = barSad;
        }
    }

    public void SetStatePinkBar()
    {
        img.sprite = barPink;
    }

    public void SetStateOrderHappyHour()
    {
        img.sprite = barPink;
        // Coin levels tween the fill to full in 0.4 s; other levels tween it to the configured
        // starting fraction in 0.3 s.
        if (GameSetting.LevelCoin())
        {
            img.DOFillAmount(1, 0.4f);
        }
        else
        {
            _percentTimeBar = GameSetting.PercentTimeBar / 100f;
            img.DOFillAmount(_percentTimeBar, 0.3f);
            return;
        }
    }

    public void SetStateOrderSad()
    {
        // The sad sprite is skipped while the stop-time boost is in use, leaving the pink bar.
        if (BoostStopTime.isUsed == false)
        {
            img.sprite = barSad;
            return;
        }
    }

    public void SetStateOrderAngry()
    {
        img.sprite = barAngry;
        // The angry sprite is set before this check, so it shows even when the tutorial step below
        // is skipped.
        if (GameSetting._gameState == GameSetting.GameState.isPause 
            || GameSetting._gameState == GameSetting.GameState.isGameover 
            || GameManage.instance._StateGame == true 
            || GameManage.instance._gameWin.active == true || GameManage.instance._gameLose.active == true 
            || GameWin.intance != null || GameSetting.isEndlessLv == true)
        {
            return;
        }
        // The angry-customer tutorial starts only when the level reached is 8 or more, no other
        // tutorial is running and the TutorialCustomerAngry key is absent. It pauses the game and
        // jumps the tutorial to step 8.
        if (PlayerPrefs.HasKey("TutorialCustomerAngry") == false && GameConstan.GetLevelOpen() >= 8 && TutorialBoostGamePlay.isTutorial == false)
        {
            GameSetting._gameState = GameSetting.GameState.isPause;
            DragButtonCupcake.instance.TutorialBoost.SetActive(true);
            TutorialBoostGamePlay.isTutorial = true;
            TutorialBoostGamePlay.instance.SetStep(8);
        }
    }

    private void ZoomBubble()
    {
        // Pop-in from 0.7, overshooting to 1.3, dipping to 0.8, then snapping to 1. Each tween
        // takes 0.1 s in scaled time.
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        gameObject.transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.1f).OnComplete(() =>
        {
            gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.1f).OnComplete(() =>
            {
                gameObject.transform.localScale = Vector3.one;
            });
        });
    }

    public void EffectEatCupcake()
    {
        // Ignored while an earlier cupcake animation is still showing the icon.
        if (iconCupcake.activeSelf == false)
        {
            var currentFill = img.fillAmount;
            img.sprite = Resources.Load<Sprite>("barfull");
            // The icon starts beside the current fill: y = -85 + fill × 165, so a fill of 0.4 puts
            // it at -19 and an empty bar at -85.
            iconCupcake.transform.localPosition = new Vector3(35, -85 + (currentFill * 165), 1);
            iconCupcake.SetActive(true);
            iconCupcake.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.2f).SetEase(Ease.OutBack).OnComplete(()=> {
                iconCupcake.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    iconCupcake.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                      // The bar refills while the icon rises to y 85. The icon is then hidden,
                      // which lets the next call through.
                      img.DOFillAmount(1, 0.4f);
                        iconCupcake.transform.DOLocalMoveY(85, 0.4f).OnComplete(() =>
                        {
                            iconCupcake.SetActive(false);
                        });
                    });
                });
            });
        }
    }
}
