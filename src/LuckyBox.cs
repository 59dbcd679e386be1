/*
 * Drives a lucky-box popup. Start builds cumulative percentage thresholds and shows a tutorial
 * until one has been seen. It then rolls the reward and grants it immediately, pops the box in and
 * starts an idle squash loop. ShowReward stops that loop, shows the open-box sprite, reveals the
 * reward that was already granted and brings in the claim button. ClosePopup animates everything
 * away and deactivates the popup. Boost rewards are gated by the "Levels" PlayerPrefs value; below
 * each gate the player gets coins instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LuckyBox : MonoBehaviour
{
    [SerializeField] Image iconReward;
    [SerializeField] Image iconLuckyBox;
    [SerializeField] Text numberClaim;
    [SerializeField] Text numberClaim2;
    [SerializeField] Sprite imgCoin;
    [SerializeField] Sprite imgGem;
    [SerializeField] Sprite boostX2;
    [SerializeField] Sprite boostTime;
    [SerializeField] Sprite boostNoFire;
    [SerializeField] Sprite boostIce;
    [SerializeField] Sprite boostCake;
    [SerializeField] Sprite boostServer;
    [SerializeField] Sprite box3;
    [SerializeField] Sprite open3;
    [SerializeField] GameObject Tutorial;
    [SerializeField] GameObject btnClaim;
    private int level;

    public AudioSource audio;
    public AudioClip soundActive;
    public AudioClip soundOpen;
    bool unScaleRuong;
    /// <summary>
    /// Set to 3 on every roll and not read anywhere else in this class.
    /// </summary>
    int checkTypeBox = 0;
    /// <summary>
    /// Entry i holds the running total of the first i+1 weights in
    /// GameSetting.percentRewardLuckyBox. randomLuckyBox compares its roll against these totals.
    /// </summary>
    int[] percentBox = new int[9];
    int numberCoin = 0;
    int percentCount;

    void Start()
    {
        // Every coin reward, including each level-gated fallback, uses this one amount from
        // rewardLuckyBox[3].
        numberCoin = GameSetting.rewardLuckyBox[3];

        //khoi tao percent
        for (int i = 0; i < percentBox.Length; i++)
        {
            // Adds the weights at indices 0..i. For example, weights {5, 10, 20, …} give
            // thresholds {5, 15, 35, …}. If fewer than nine weights exist, the later thresholds
            // repeat the full total.
            percentCount = 0;
            for (int j = 0; j < GameSetting.percentRewardLuckyBox.Length; j++)
            {
                if (j <= i)
                {
                    percentCount += GameSetting.percentRewardLuckyBox[j];
                }
            }
            percentBox[i] = percentCount;
        }

        // The tutorial stays visible on each opening until ShowReward saves this key.
        if (!PlayerPrefs.HasKey("TutorialLuckyBox"))
        {
            Tutorial.SetActive(true);
        }
        PlayMusic(soundActive);
        // The popup's own trigger stays off until ShowReward turns it on.
        gameObject.GetComponent<EventTrigger>().enabled = false;

        // The reward is added to the player's balance here, before the box is opened.
        randomLuckyBox();

        iconLuckyBox.transform.localScale = Vector3.zero;
        // Pops the box from 0 to 1.2, then 0.9, then 1. A final 0.2 s tween to the same scale
        // works as a pause before the idle loop starts.
        iconLuckyBox.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.5f).OnComplete(() =>
        {
            iconLuckyBox.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() =>
            {
                iconLuckyBox.transform.DOScale(new Vector3(1, 1, 1), 0.2f).OnComplete(() =>
                {
                    iconLuckyBox.transform.DOScale(new Vector3(1, 1, 1), 0.2f).OnComplete(() =>
                    {
                        ScaleRuong();
                    });
                });
            });
        });
    }

    public void ClosePopup()
    {
        btnClaim.SetActive(false);

        // Sends the reward up to y 330 and hides it. The box then grows to 1.4 and shrinks to zero
        // before the whole popup is deactivated, about 0.6 s in total.
        iconReward.gameObject.transform.DOLocalMoveY(330f, 0.2f, false).OnComplete(() =>
        {
            iconReward.gameObject.SetActive(false);
            iconLuckyBox.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1), 0.2f).OnComplete(() =>
            {
                iconLuckyBox.gameObject.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            });
        });
    }

    void randomBoost()
    {
        // r is 0..99, so the three bands cover 34, 33 and 33 values. Every boost here grants
        // rewardLuckyBox[5] units.
        int r = Random.Range(0, 100);
        if (r <= 33)
        {
            // Below level 6 the double-coin boost becomes the coin reward.
            if (PlayerPrefs.GetInt("Levels") >= 6)
            {
                iconReward.sprite = boostX2;
                GameConstan.AddNumberDoubleCoin(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);

                numberClaim.text = "x" + numberCoin;

            }
        }
        else if (r <= 66)
        {
            // Fast-cook needs level 19; below that the player gets coins.
            if (PlayerPrefs.GetInt("Levels") >= 19)
            {
                iconReward.sprite = boostTime;
                GameConstan.AddNumberFastCook(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);

                numberClaim.text = "x" + numberCoin;

            }
        }
        else
        {
            // No-fire needs level 12; below that the player gets coins.
            if (PlayerPrefs.GetInt("Levels") >= 12)
            {
                iconReward.sprite = boostNoFire;
                GameConstan.AddNumberNotFire(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);

                numberClaim.text = "x" + numberCoin;

            }
        }
    }

    void randomLuckyBox()
    {
        checkTypeBox = 3;
        iconLuckyBox.sprite = box3;

        // Bands use <=, so the first band includes its threshold. With percentBox[0] = 5, rolls
        // 0..5 (6 of 100) give the first gem reward. A roll above percentBox[7] falls to the last
        // branch.
        int r = Random.Range(0, 100);
        if (r <= percentBox[0])
        {
            //gem
            iconReward.sprite = imgGem;
            GameConstan.AddGem(GameSetting.rewardLuckyBox[0], true);
            UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[0]);

            numberClaim.text = "x" + GameSetting.rewardLuckyBox[0];
        }
        else if (r <= percentBox[1])
        {
            // Second gem band, paying rewardLuckyBox[1].
            iconReward.sprite = imgGem;
            GameConstan.AddGem(GameSetting.rewardLuckyBox[1], true);
            numberClaim.text = "x" + GameSetting.rewardLuckyBox[1];
            UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[1]);
        }
        else if (r <= percentBox[2])
        {
            iconReward.sprite = imgCoin;
            GameConstan.AddCoin(numberCoin, true);

            numberClaim.text = "x" + numberCoin;
            UnityAnalyticsManager.Coin_earning(numberCoin);
        }
        else if (r <= percentBox[5])
        {
            // One roll covers the bands of weights 3, 4 and 5 together; randomBoost then rolls
            // again to choose the boost.
            randomBoost();
        }
        else if (r <= percentBox[6])
        {
            // Level gates in this chain: cupcake 8, ice 10, serve 15. The amounts come from
            // rewardLuckyBox[6], [7] and [8].
            if (PlayerPrefs.GetInt("Levels") >= 8)
            {
                iconReward.sprite = boostCake;
                SupportCupcake.AddNumberCupcake(GameSetting.rewardLuckyBox[6]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[6];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);

                numberClaim.text = "x" + numberCoin;

            }
        }
        else if (r <= percentBox[7])
        {
            if (PlayerPrefs.GetInt("Levels") >= 10)
            {
                iconReward.sprite = boostIce;
                GameConstan.AddNumberBoostStopTime(GameSetting.rewardLuckyBox[7]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[7];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);

                numberClaim.text = "x" + numberCoin;
                UnityAnalyticsManager.Coin_earning(numberCoin);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Levels") >= 15)
            {
                iconReward.sprite = boostServer;
                GameConstan.AddNumberBoostServeFast(GameSetting.rewardLuckyBox[8]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[8];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);

                numberClaim.text = "x" + numberCoin;
                UnityAnalyticsManager.Coin_earning(numberCoin);

            }
        }
    }

    /// <summary>
    /// Alternates a 1.02×0.97 and a 0.97×1.02 squash, 0.7 s each, by recursing from OnComplete.
    /// unScaleRuong is checked before every step, so setting it ends the loop once the current
    /// tween finishes.
    /// </summary>
    void ScaleRuong()
    {
        if (!unScaleRuong)
        {
            iconLuckyBox.transform.DOScale(new Vector3(1.02f, 0.97f, 1), 0.7f).OnComplete(() =>
            {
                if (!unScaleRuong)
                {
                    iconLuckyBox.transform.DOScale(new Vector3(0.97f, 1.02f, 1), 0.7f).OnComplete(() =>
                    {
                        if (!unScaleRuong)
                        {
                            ScaleRuong();
                        }
                    });
                }
            });
        }
    }

    public void ShowReward()
    {
        unScaleRuong = true;
        if (Tutorial.activeSelf == true)
        {
            Tutorial.SetActive(false);
            // The key is saved only when the tutorial was showing, so later openings skip it.
            PlayerPrefs.SetInt("TutorialLuckyBox", 1);
        }
        SoundManager.instance.Sound_Open_Gift();
        iconLuckyBox.sprite = open3;

        // Turns off the box's trigger so it cannot be opened twice, and turns on the popup's
        // trigger.
        iconLuckyBox.gameObject.GetComponent<EventTrigger>().enabled = false;
        gameObject.GetComponent<EventTrigger>().enabled = true;
        iconReward.gameObject.SetActive(true);

        // Starting with zero x-scale makes the reward appear to widen while it rises to y 150.
        iconReward.gameObject.transform.localScale = new Vector3(0, 1, 1);

        iconReward.gameObject.transform.DOLocalMove(new Vector3(0, 150, 0), 0.3f, false);

        iconReward.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f).OnComplete(() =>
        {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() =>
            {
                iconReward.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
            });
        });
        // The claim button starts its pop 0.2 s after the reward starts to appear.
        Invoke(nameof(ScaleButtonClaim), 0.2f);
    }

    private void PlayMusic(AudioClip clip)
    {
        audio.clip = clip;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    private void ScaleButtonClaim()
    {
        btnClaim.gameObject.SetActive(true);
        // Pops the button from 0 to 1.2, then 0.9, then 1.
        btnClaim.transform.localScale = new Vector3(0, 0, 1);
        btnClaim.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.15f).OnComplete(() =>
        {
            btnClaim.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() =>
            {
                btnClaim.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
            });
        });
    }
}
