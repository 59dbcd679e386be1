/*
 * Runs the end-of-run screen for endless mode. OnEnable resets the panel and pops it in. Start
 * computes the score with its bonus, then schedules ShowCharacter. ShowCharacter slides the
 * character in and spawns a reward box built from this level's entries in the SupportEndless
 * reward lists. Claiming the box calls CloseReward, which removes the box and counts up each
 * reward amount in the reward group. The coinReward field written by SetTextScore is read later by
 * both CreatBoxReward and ShowNumberReward, so it must be set before ShowCharacter runs.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class FinishEndless : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened instance; Awake overwrites it each time one is created.
    /// </summary>
    public static FinishEndless instance;
    [SerializeField]
    private GameObject btnGreat;
    [SerializeField]
    private GameObject _character;
    [SerializeField]
    private Image imgBlack;
    [SerializeField]
    private Text txtHightScore;
    [SerializeField]
    private Text txtScore;
    [SerializeField]
    private Text txtReward;
    [SerializeField]
    private GameObject groupReward;
    [SerializeField]
    private Text txtCoin;
    [SerializeField]
    private Text txtGem;
    [SerializeField]
    private Text txtHappy;
    [SerializeField]
    private Text txtLolli;
    [SerializeField]
    private Text txtServer;
    [SerializeField]
    private Text txtTicket;
    /// <summary>
    /// Score plus bonus from SetTextScore. It stays zero until Start runs and is reused by the coin
    /// formulas for levels 7 and up.
    /// </summary>
    private int coinReward = 0;
    private int coinBonus = 0;
    /// <summary>
    /// The spawned reward box; CloseReward destroys it once the player claims the reward.
    /// </summary>
    private GameObject box;
    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        // A paused game leaves timeScale at 0, and the Invoke in Start counts scaled time.
        // Restoring 1 lets the delayed call fire.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        btnGreat.SetActive(false);
        _character.SetActive(false);
        transform.localPosition = Vector3.zero;
        // Zero scale and a transparent overlay let the tween below grow the panel in. It rises
        // fast to startScale with OutExpo, then settles to realScale while the overlay fades to
        // fadeAmount. SetUpdate(true) runs both on unscaled time.
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                .SetEase(Ease.OutExpo)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                    imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
                });

        GameData.gameState = GameState.FINISH_ENDLESS;

        // Level 0 means no reward tier was reached, so the reward label is hidden. CreatBoxReward
        // and ShowNumberReward return early in the same case.
        if (SupportEndless.LevelEndless > 0)
        {
            txtReward.text = LocalizationText.GetText("ui_104") + " - "
                + LocalizationText.GetText("ui_210") + " "
                + SupportEndless.LevelEndless;
        }
        else
        {
            txtReward.gameObject.SetActive(false);

        }
        // Stays hidden until the box is claimed; ShowNumberReward turns it on.
        groupReward.SetActive(false);
    }

    void Start()
    {
        // Delays the character entrance by 0.3 seconds of scaled time. SetTextScore on the next
        // line runs first, so coinReward is ready when ShowCharacter builds the reward box.
        Invoke("ShowCharacter", 0.3f);
        SetTextScore();
        // When the run ended during the endless tutorial, this clears the flag and removes the
        // tutorial object and its hand pointer. GameObject.Find returns null when no active object
        // matches that path, hence the check.
        if (TutorialVipEndless.isTutorial)
        {
            TutorialVipEndless.isTutorial = false;
            if (TutorialVipEndless.intance.gameObject)
            {
                Destroy(TutorialVipEndless.intance.gameObject);
            }
            GameObject handNoel = GameObject.Find("Canvas/Panel/Customer/CharacterVipEndless(Clone)/handNoel");
            if (handNoel)
            {
                Destroy(handNoel);
            }
        }
        BackgroudMusic.Intance.Sound_GameWin();
        UnityAnalyticsManager.Endless_level_played(SupportEndless.indexRestaurant, SupportEndless.LevelEndless);


    }

    void SetTextScore()
    {

        // Integer math truncates. With 205 coins and PercentTotalCoin 10, the bonus is 2050 / 100
        // = 20 and coinReward is 225.
        coinBonus = GameSetting.Current_Coins * GameSetting.PercentTotalCoin / 100;
        coinReward = GameSetting.Current_Coins + coinBonus;
        // The check compares the score with its bonus against the best, and that same score is
        // stored as the new best.
        if (coinReward > SupportEndless.GetHightScoreEndless())
        {
            SupportEndless.SetHightScoreEndless(coinReward);
        }
        txtHightScore.text = "" + (SupportEndless.GetHightScoreEndless());
        txtScore.text = "" + (coinReward);

    }
    void ShowCharacter()
    {
        _character.SetActive(true);
        // The character starts below the view at y -800, rises to -382, dips to -410 and settles
        // at -380, a 0.6 second bounce. Estimated time keeps it moving even when timeScale is 0.
        _character.transform.localPosition = new Vector3(-350, -800, 1);
        LeanTween.moveLocal(_character, new Vector2(-350, -382), 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.moveLocal(_character, new Vector2(-350, -410), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
            {
                LeanTween.moveLocal(_character, new Vector2(-350, -380), 0.1f).setUseEstimatedTime(true).setOnComplete(() =>
                {

                });
            });
        });


        // The box is spawned and the button shown at the start of the slide, not after it ends.
        CreatBoxReward();

        btnGreat.SetActive(true);




    }

    public void ClickGreat()
    {
        loadingDay(transform.root, 0, 2);
    }
    /// <summary>
    /// Hands nextScene to GameSupportUI, which loads it; ClickGreat passes 2.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);

    }

    void CreatBoxReward()
    {
        // The lists are indexed by LevelEndless - 1, so level 1 reads entry 0. Level 0 has no
        // entry and gets no box.
        if (SupportEndless.LevelEndless == 0)
        {
            return;
        };
        ModelReward item = new ModelReward();
        // Below level 7 the coin reward is the list value alone. From 7 on it adds that level's
        // percent of coinReward. For example, list coin 500, percent 10 and coinReward 225 give
        // 500 + 2250 / 100 = 522.
        if (SupportEndless.LevelEndless < 7)
        {
            item.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
        }
        else
        {
            item.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + coinReward * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        }

        item.whisk = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        item.boostIce = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        item.boostCake = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        item.boostServe = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        item.tickets = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];
        // Copies the decoration box template from UIDecorateControl and centers it at unit scale
        // inside this panel.
        box = Instantiate(UIDecorateControl.instace.boxDecorateFull.gameObject);
        box.transform.parent = transform;
        box.transform.localScale = Vector3.one;
        box.transform.localPosition = Vector3.zero;
        box.SetActive(true);
        // Hands the reward model to the box and registers CloseReward to run when the player
        // claims it.
        box.GetComponent<UIEffectHandle>().OnStartEffect(item, 7);
        box.GetComponent<UIEffectHandle>().callBackClaim = CloseReward;
        // Deletes the three stored endless-run keys once the reward box exists.
        PlayerPrefs.DeleteKey("KEY_LEVEL_ENDLESS");
        PlayerPrefs.DeleteKey("COIN_EARN_ENDLESS");
        PlayerPrefs.DeleteKey("KEY_INDEX_RESTAURANT");
    }
    public void CloseReward()
    {
        Destroy(box);
        ShowNumberReward();
    }
    void ShowNumberReward()
    {

        // Recomputes each amount from the same lists instead of reading the box's model, so this
        // must stay in step with CreatBoxReward. The level 7 coin rule here matches the one there.
        if (SupportEndless.LevelEndless <= 0)
        {
            return;
        };
        groupReward.SetActive(true);


        int coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
        int gem = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        int happy = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        int lolli = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        int server = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        int ticket = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];

        if (SupportEndless.LevelEndless >= 7)
        {
            coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + coinReward * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        }
        // Each nonzero amount counts up from 0 in its text, over 1.5 seconds for gems and coins
        // and 1 second for the rest. A zero amount hides that text's parent slot.
        if (gem > 0)
        {
            GameSupportUI.OnPlayCountEffect(0, gem, 1.5f, txtGem);
        }
        else
        {

            txtGem.transform.parent.gameObject.SetActive(false);

        }
        if (coin > 0)
        {
            GameSupportUI.OnPlayCountEffect(0, coin, 1.5f, txtCoin);
        }
        else
        {

            txtCoin.transform.parent.gameObject.SetActive(false);


        }
        if (happy > 0)
        {
            GameSupportUI.OnPlayCountEffect(0, happy, 1f, txtHappy);
        }
        else
        {

            txtHappy.transform.parent.gameObject.SetActive(false);


        }
        if (lolli > 0)
        {
            GameSupportUI.OnPlayCountEffect(0, lolli, 1f, txtLolli);
        }
        else
        {

            txtLolli.transform.parent.gameObject.SetActive(false);

        }
        if (server > 0)
        {
            GameSupportUI.OnPlayCountEffect(0, server, 1f, txtServer);
        }
        else
        {

            txtServer.transform.parent.gameObject.SetActive(false);

        }
        if (ticket > 0)
        {
            txtTicket.text = ticket.ToString();
            GameSupportUI.OnPlayCountEffect(0, ticket, 1f, txtTicket);
        }
        else
        {

            txtTicket.transform.parent.gameObject.SetActive(false);
        }
        // Counts visible slots to size the group. One or none gets 1.3 and two to four get 1.2;
        // five or more keep whatever scale was already set.
        int countActive = 0;
        for (int i = 0; i < groupReward.transform.childCount; i++)
        {

            if (groupReward.transform.GetChild(i).gameObject.activeSelf)
            {
                countActive++;
            }
        }
        if (countActive < 2)
        {
            groupReward.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        }
        else if (countActive < 5)
        {
            groupReward.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
    }

}
