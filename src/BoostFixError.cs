/*
 * Runs a popup that lets the player pay gems to continue after a level fails for breaking a rule.
 * Each OnEnable counts one more showing, prices it from the matching priceBuyNSC value, pauses the
 * game, pops the panel in and sets the title from GameSetting.typeError. ClickUsed pays and
 * resumes play, or opens the purchase confirmation if gems run short. Closed lets the loss go
 * ahead through TopBar.CallGameLostGame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BoostFixError : MonoBehaviour
{
    public static BoostFixError intance;
    public Text txtNumberBuy;
    public Text txtTile, txtCoin, txtGem;
    public Image imgBlack;
    public Image iconFinish;
    /// <summary>
    /// Static count of showings. On first activation OnEnable runs before Start, and Start then
    /// resets it to 1, so later showings go 2, 3 and so on.
    /// </summary>
    public static int numberCount;
    public static int PriceGem;
    public GameObject panelObject;
    [SerializeField]
    private AudioSource audio;
    private void OnEnable()
    {
        intance = this;
        // Incremented before pricing, so showing four uses priceBuyNSC4 and the fifth and later
        // use priceBuyNSC5.
        numberCount++;
        onSetData();
        LocalizationText.GetLanguage();

        GameManage.instance._checkGameOver = false;
        // While _StateGame is true, the boost buttons' ClickUsed and ClickButtonAdd methods return
        // without acting.
        GameManage.instance._StateGame = true;
        this.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The tweens use unscaled time, so the panel animates even though the game is paused
        // below.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);

        });
        txtCoin.text = TopBar.instance.txtCoins.text;
        txtGem.text = GameConstan.GetGem().ToString();
        iconFinish.sprite = TopBar.instance.iconCoins.GetComponent<Image>().sprite;
        if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
        {
            txtTile.text = string.Format(LocalizationText.GetText("ui_95"), "\n");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
        {
            txtTile.text = string.Format(LocalizationText.GetText("ui_97"), "\n");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoTrash)
        {
            txtTile.text = string.Format(LocalizationText.GetText("ui_96"), "\n");
        }
        GameManage.instance.OnPauseGame(true);
    }
    private void Start()
    {
        numberCount = 1;
        onSetData();
    }

    private void Update()
    {
        if (TutorialBurn.intance)
        {
            TutorialBurn.isTutorial = false;
            Destroy(TutorialBurn.intance.gameObject);
        }
        if (TutorialCustomer.intance)
        {
            Destroy(TutorialCustomer.intance.gameObject);
            TutorialCustomer.isTutorial = false;
        }

        if (TutorialTrash.intance)
        {
            TutorialTrash.isTutorial = false;
            Destroy(TutorialTrash.intance.gameObject);
        }
    }
    public void updateTextCoinGem()
    {
        txtGem.text = GameConstan.GetGem().ToString();
    }
    void onSetData()
    {
        if (numberCount == 1)
        {
            PriceGem = GameSetting.priceBuyNSC1;
        }
        else if (numberCount == 2)
        {
            PriceGem = GameSetting.priceBuyNSC2;
        }
        else if (numberCount == 3)
        {
            PriceGem = GameSetting.priceBuyNSC3;
        }
        else if (numberCount == 4)
        {
            PriceGem = GameSetting.priceBuyNSC4;
        }
        else
        {
            PriceGem = GameSetting.priceBuyNSC5;
        }
        txtNumberBuy.text = PriceGem.ToString();
        // Early levels of class 1 are free: the price becomes 0 and the number text is swapped for
        // a localized label.
        if (GameSetting.Num_Levels < 16 && GameSetting.Num_Class == 1)
        {
            PriceGem = 0;
            txtNumberBuy.text = LocalizationText.GetText("ui_44");
        }
    }
    public void ClickUsed()
    {
        // imgBlack acts as a guard: it is hidden once a choice is made, so clicks during the
        // closing tween are ignored.
        if (!imgBlack.gameObject.activeSelf) return;
        SoundManager.instance.SoundButtonClick();
        // A free continue passes this check with any gem count of zero or more.
        if (GameConstan.GetGem() >= PriceGem)
        {
            imgBlack.gameObject.SetActive(false);
            // All resume work (time scale, gem charge, analytics, music, state) waits until the
            // panel has scaled out.
            this.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                Time.timeScale = 1;
                GameManage.instance._checkGameOver = true;
                GameManage.instance._StateGame = false;
                GameConstan.AddGem(-PriceGem);
                UnityAnalyticsManager.Whisk_spending(PriceGem);
                UnityAnalyticsManager.Retry_level(GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0));


                BackgroudMusic.Intance.PlayMusic();
                GameSetting._gameState = GameSetting.GameState.isPlaying;
                imgBlack.gameObject.SetActive(false);
                GameSetting.isBuyNM = true;
            });
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// OnResumeGame runs at once, while the loss handler runs only after the closing tween
    /// completes.
    /// </summary>
    public void Closed()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
            TopBar.instance.CallGameLostGame();

        });
        GameManage.instance.OnResumeGame();
    }


}
