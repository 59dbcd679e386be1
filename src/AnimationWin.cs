/*
 * Plays the level-win sequence. Start works out a percentage coin bonus, marks the game as over
 * and, once the unlocked level passes 15, adds the level's coins into the pantry total; it then
 * takes one of two paths. When GameData.changeCoinPantry is set, the banner drops in and the
 * character hops up, then eight effect images fly along followPath while the coin and pantry
 * counters tick, and afterwards the level-complete text slides in and AciteGameWin swaps to
 * gameWin. Otherwise the banner and character animation plays on its own and an Invoke calls
 * AciteGameWin after four seconds. While this object is active, Update destroys any tutorial
 * overlay still present.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AnimationWin : MonoBehaviour
{
    public GameObject gameWin, txtKitchen, txtCzare, txtLevelComplete;
    public RectTransform rectLevelComplete;
    public GameObject character;

    [Header("Pantry Prize Effect")]
    [SerializeField]
    private Image imgTopPantryPrize;

    [Header("Pantry Prize Effect")]
    [SerializeField]
    private Image imgCoin;

    [SerializeField]
    private Text txtPantryPrize, txtCoin;

    [SerializeField]
    private GameObject prefabEffect, animationPantryParent;

    [SerializeField]
    private Transform parentEffect;

    [SerializeField]
    private Transform[] followPath;
    /// <summary>
    /// Counts effect images created by OnCreateEffectPantry; it starts at 0 and stops creation once
    /// it reaches 8.
    /// </summary>
    int numObjectEffect;
    /// <summary>
    /// Off-screen anchor the banner starts from and slides back to.
    /// </summary>
    Vector2 startPos = new Vector2(0, 800);
    /// <summary>
    /// Filled from followPath in OnInitData, so followPath must have at most 9 entries; slots it
    /// does not fill stay at zero and are still passed to DOPath.
    /// </summary>
    Vector3[] listFolloPath = new Vector3[9];
    /// <summary>
    /// Static, so other code can read the bonus for the current win; it uses integer division, e.g.
    /// 250 coins at 10 percent gives 250 * 10 / 100 = 25.
    /// </summary>
    public static int totalCoinBonus;
    void Start()
    {
        // Reset first so a bonus from an earlier win does not carry over when PercentTotalCoin is
        // 0.
        totalCoinBonus = 0;
        if (GameSetting.PercentTotalCoin > 0)
        {
            totalCoinBonus = GameSetting.Current_Coins * GameSetting.PercentTotalCoin / 100;
        }
        // Runs before the pantry total is increased below, so txtPantryPrize first shows the old
        // total, while txtCoin already includes the bonus.
        OnInitData();
        GameManage.instance.CancelInvokeCharacter();
        GameManage.instance._checkGameOver = false;
        character.SetActive(false);
        // Setting isGameover makes BoostServeFast refuse its buttons from here on.
        GameSetting._gameState = GameSetting.GameState.isGameover;
        if (GameConstan.GetLevelUnlock() > 15)
        {
            // Once this key exists the amount is added without limit; before that the total is
            // capped, e.g. cap 500, pantry 450 and 80 earned gives 530 >= 500, so the total
            // becomes 500.
            if (PlayerPrefs.HasKey("first_time_unlock_pantry"))
            {
                GameSupport.GameData.totalCoinPantry += GameSetting.Current_Coins + totalCoinBonus;
            }
            else
            {
                int valueChange = GameSetting.Current_Coins + totalCoinBonus;
                if (valueChange + GameSupport.GameData.totalCoinPantry >= GameSetting.totalCoinPantryLevel2)
                {
                    GameSupport.GameData.totalCoinPantry = GameSetting.totalCoinPantryLevel2;
                }
                else
                {
                    GameSupport.GameData.totalCoinPantry += valueChange;
                }

            }


        }

        if (GameSupport.GameData.changeCoinPantry)
        {
            rectLevelComplete.transform.localPosition = startPos;

            // SetUpdate(true) runs the tween on unscaled time, so it still plays if Time.timeScale
            // is 0.
            rectLevelComplete.DOAnchorPos(Vector3.zero, 0.7f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
            {
                character.SetActive(true);
                // The character starts below the view at y -705, rises to -385, dips to -410 and
                // settles at -393 over 0.6 seconds.
                character.transform.localPosition = new Vector3(-380, -705, 1);
                LeanTween.moveLocal(character, new Vector2(-380, -385), 0.3f).setOnComplete(() =>
                {
                    LeanTween.moveLocal(character, new Vector2(-380, -410), 0.2f).setOnComplete(() =>
                    {
                        LeanTween.moveLocal(character, new Vector2(-380, -393), 0.1f).setOnComplete(() =>
                        {
                            OnShowPantryPrizeEffect();
                        });
                    });
                });
            });
        }
        else
        {
            Invoke("AciteGameWin", 4);
            OnHidePantryPrizeEffect();
            OnPlayAnimationGameWin();
        }

    }
    private void Update()
    {

        // Each frame, any tutorial overlay still alive is destroyed and its isTutorial flag
        // cleared, so no tutorial stays over the win screen.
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
    /// <summary>
    /// The banner returns to startPos 1.5 seconds after the character settles; this path does not
    /// call AciteGameWin itself, which is left to the Invoke in Start.
    /// </summary>
    void OnPlayAnimationGameWin()
    {
        rectLevelComplete.transform.localPosition = startPos;

        rectLevelComplete.DOAnchorPos(Vector3.zero, 0.7f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            LeanTween.moveLocalX(txtLevelComplete, 0, 0.8f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
            {
                character.SetActive(true);
                character.transform.localPosition = new Vector3(-380, -705, 1);
                LeanTween.moveLocal(character, new Vector2(-380, -385), 0.3f).setOnComplete(() =>
                {
                    LeanTween.moveLocal(character, new Vector2(-380, -410), 0.2f).setOnComplete(() =>
                    {
                        LeanTween.moveLocal(character, new Vector2(-380, -393), 0.1f).setOnComplete(() =>
                        {
                            rectLevelComplete.DOAnchorPos(startPos, 0.7f).SetEase(Ease.OutBack).SetUpdate(true).SetDelay(1.5f).OnComplete(() =>
                            {
                                character.SetActive(false);
                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// Deactivating this object also stops its Update loop.
    /// </summary>
    private void AciteGameWin()
    {
        gameWin.SetActive(true);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Ends the pantry path: unlike OnPlayAnimationGameWin, it calls AciteGameWin directly once the
    /// banner has left.
    /// </summary>
    void OnShowLevelComplete()
    {
        txtLevelComplete.transform.DOLocalMoveX(0, 0.8f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            rectLevelComplete.DOAnchorPos(startPos, 0.7f).SetEase(Ease.OutBack).SetUpdate(true).SetDelay(1.5f).OnComplete(() =>
            {
                character.SetActive(false);
                AciteGameWin();
            });
        });
    }

    #region Pantry Prize Effect
    void OnInitData()
    {
        txtPantryPrize.text = GameSupport.GameData.totalCoinPantry.ToString();
        txtCoin.text = "+" + (GameSetting.Current_Coins + totalCoinBonus).ToString();
        for (int i = 0; i < followPath.Length; i++)
        {
            listFolloPath[i] = followPath[i].position;
        }

    }
    /// <summary>
    /// Shows the pantry prize effect.
    /// </summary>
    void OnShowPantryPrizeEffect()
    {
        // Fires at once and then every 0.15 seconds until OnCreateEffectPantry cancels itself.
        InvokeRepeating(nameof(OnCreateEffectPantry), 0f, 0.15f);
        // The first count works on txtCoin with a "+" prefix; its callback swaps the coin icon for
        // the pantry icon and then counts txtPantryPrize against the new pantry total.
        GameSupport.GameSupportUI.OnPlayCountEffect(GameSetting.Current_Coins, 0, 2f, txtCoin, "+", () =>
        {
            imgTopPantryPrize.gameObject.SetActive(true);
            imgCoin.gameObject.SetActive(false);
            GameSupport.GameSupportUI.OnPlayCountEffect(0, GameSupport.GameData.totalCoinPantry, 1f, txtPantryPrize, string.Empty, null);

        });


    }
    void OnCreateEffectPantry()
    {
        numObjectEffect++;
        // The eighth call cancels further calls but still creates its own image, so eight images
        // are made in total.
        if (numObjectEffect >= 8)
        {
            CancelInvoke(nameof(OnCreateEffectPantry));
        }
        GameObject obj = Instantiate(prefabEffect);
        obj.transform.SetParent(parentEffect);
        obj.SetActive(true);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        Image imgEffect = obj.GetComponent<Image>();
        // Each image follows a Catmull-Rom curve through listFolloPath for 1.5 seconds, then fades
        // for 0.2 seconds and is destroyed.
        obj.transform.DOPath(listFolloPath, 1.5f, PathType.CatmullRom, PathMode.Ignore, 10, Color.red).OnComplete(delegate ()
        {
            imgEffect.DOFade(0, 0.2f).OnComplete(() =>
            {
                // With 0.15-second spacing the eighth image exists at 1.05 seconds, while the
                // first fade ends near 1.7 seconds, so each image's completion sees the count at 8
                // and schedules this delayed call.
                if (numObjectEffect >= 8)
                {
                    DOVirtual.DelayedCall(2, () =>
                    {
                        OnShowLevelComplete();
                        OnHidePantryPrizeEffect();
                    });
                }
                Destroy(imgEffect.gameObject);
            });
        });
    }
    void OnHidePantryPrizeEffect()
    {
        animationPantryParent.SetActive(false);
    }
    #endregion
}
