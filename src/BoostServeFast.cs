/*
 * Drives the in-play groceries boost button. Start hides it on early levels until a tutorial key
 * exists, loads the charge count under the key that BoostFastFood also uses, and shows either the
 * use button or the plus button. ClickUsed does nothing when the game is over or not playing, when
 * a popup has set _StateGame, or when the buy-error popup is open. Otherwise it completes every
 * customer with pending food, sends a cupcake to each one, and spends a single charge only if at
 * least one customer was served.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostServeFast : MonoBehaviour
{

    public static BoostServeFast instance;
    public const string KeyServeFast = "BoostFastFood";
    public Text textNumber;

    public static int numberFastFood;

    /// <summary>
    /// Set when at least one customer is served and cleared right after the charge is taken.
    /// </summary>
    public static bool isUsed;
    public GameObject btnUsed, btnPlus, popupBuyBoost;

    private void OnEnable()
    {
        instance = this;
    }
    void Start()
    {
        // SetActive(false) does not end this method, so the count and buttons are still set up
        // below.
        if (GameSetting.Num_Levels < 15 && !PlayerPrefs.HasKey("TutorialBoostGroceries"))
        {
            this.gameObject.SetActive(false);
        }
        numberFastFood = PlayerPrefsX.GetInt(KeyServeFast, 3);
        textNumber.text = numberFastFood.ToString();
        if (numberFastFood > 0)
        {
            btnUsed.SetActive(true);
            btnPlus.SetActive(false);
        }
        else
        {
            btnUsed.SetActive(false);
            btnPlus.SetActive(true);
        }
        if (GameSetting.ScreenIpad())
        {
            popupBuyBoost.transform.localPosition = new Vector3(-120, 0, 0);
        }
    }
    public void ClickUsed()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover
            || GameManage.instance._StateGame
            || GameManage.instance.popupBuyError.active)
        {
            return;
        }
        if (GameSetting._gameState == GameSetting.GameState.isPlaying)
        {

        }
        else
        {
            return;
        }

        // During a tutorial only the boost tutorial allows the boost to be used.
        if (GameSetting.isTutorial() && !TutorialBoostGamePlay.isTutorial)
        {
            return;
        }

        // With no charges the buy popup opens in place of the boost.
        if (numberFastFood <= 0)
        {
            popupBuyBoost.SetActive(true);
            return;
        }

        PlayerController[] playerCtrls = GameManage.instance.GetPlayer();
        for (int i = 0; i < playerCtrls.Length; i++)
        {
            // A customer counts as ordering if any of its first three idFood slots is nonzero, so
            // idFood needs at least three entries.
            if (playerCtrls[i].idFood[0] != 0 || playerCtrls[i].idFood[1] != 0 || playerCtrls[i].idFood[2] != 0)
            {
                playerCtrls[i].CompleteOder();
                isUsed = true;
                // The cupcake spawns at the click point in world space with z set to 0, under this
                // button, and flies to the served customer.
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                GameObject cloneObject = Instantiate(UIGamePlay.instance.food_cupcake, new Vector3(point.x, point.y, 0), Quaternion.identity);
                cloneObject.transform.SetParent(this.transform);
                cloneObject.GetComponent<MoveFoodCupCake>()._target = playerCtrls[i].transform;
            }
        }
        // If no customer had an order, no charge is spent and nothing is saved.
        if (isUsed)
        {
            isUsed = false;
            numberFastFood--;
            textNumber.text = numberFastFood.ToString();
            PlayerPrefs.SetInt(KeyServeFast, numberFastFood);
            TopBar.instance.updateProgressCoin();
            DailyTaskControl.DailyGoalUseGroceries();
            DailyTaskControl.OnAddScoreUseXBoost();
            UnityAnalyticsManager.boost_playscreen_groceries_clicked();
            Refresh();
            ScaleButton();
            if (GameSetting.isEndlessLv)
            {
                AchievementControl.AddScoreAchiment(AchievementType.Type52, 1);
                UnityAnalyticsManager.Endless_boost_used(During_boost.grocery);
            }
            else
            {
                AchievementControl.AddScoreAchiment(AchievementType.Type6, 1);
            }

        }
    }

    /// <summary>
    /// Re-running Start also re-applies the early-level hiding rule.
    /// </summary>
    public void Refresh()
    {
        Start();
    }
    public void ClickButtonAdd()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover
            || GameManage.instance._StateGame
            || GameManage.instance.popupBuyError.active)
        {
            return;
        }
        else if (GameSetting._gameState == GameSetting.GameState.isPlaying)
        {

        }
        else
        {
            return;
        }
        popupBuyBoost.SetActive(true);
    }

    /// <summary>
    /// The button squashes to 1.03 by 0.97, stretches to 0.97 by 1.03, then returns to 1 over 0.45
    /// seconds. It is skipped while a tween is already running, and estimated time keeps it moving
    /// during a pause.
    /// </summary>
    void ScaleButton()
    {
        if (!LeanTween.isTweening(transform.gameObject))
        {
            LeanTween.scale(transform.gameObject, new Vector3(1.03f, 0.97f, 1), 0.1f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true)
           .setOnComplete(() =>
           {
               LeanTween.scale(transform.gameObject, new Vector3(0.97f, 1.03f, 1), 0.15f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true)
               .setOnComplete(() =>
               {
                   LeanTween.scale(transform.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
               });
           });
        }
    }
}
