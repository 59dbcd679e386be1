/*
 * Runs a lucky-box reward popup. On each enable it plays an opening sound, pops the box in and
 * starts an idle wobble. It also rolls and credits a reward at once, setting the reward icon and
 * count text before anything is shown. ShowReward then opens the box, raises the chosen icon and
 * pops in the claim button, and ClosePopup animates everything away and deactivates the object.
 * Odds and amounts come from GameSetting lists read in OnEnable, and the flag unScaleRuong is
 * shared between the wobble loop and ShowReward.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDailyReward : MonoBehaviour
{
    [SerializeField]
    private Image iconReward;

    [SerializeField]
    private Image iconLuckyBox;

    [SerializeField]
    private Text numberClaim;

    [SerializeField]
    private Text numberClaim2;

    [SerializeField]
    private Sprite imgCoin;

    [SerializeField]
    private Sprite imgGem;

    [SerializeField]
    private Sprite boostX2;

    [SerializeField]
    private Sprite boostTime;

    [SerializeField]
    private Sprite boostNoFire;

    [SerializeField]
    private Sprite boostIce;

    [SerializeField]
    private Sprite boostCake;

    [SerializeField]
    private Sprite boostServer;

    [SerializeField]
    private Sprite box3;

    [SerializeField]
    private Sprite open3;

    [SerializeField]
    private GameObject btnClaim;

    private int level;

    public AudioSource audio;

    public AudioClip soundActive;

    public AudioClip soundOpen;

    /// <summary>
    /// Cumulative thresholds on a 0–99 roll, checked with &lt;= in ascending index order; numReward
    /// holds the amount for the same index. OnChooseReward reads indexes 0–7 and OnChooseReward2
    /// reads 0–2 and 6–8, so both lists must be at least that long.
    /// </summary>
    private List<int> percentBox = new List<int>();

    private List<int> numReward = new List<int>();

    /// <summary>
    /// Resting anchored position of the reward icon; OnEnable restores it because ShowReward moves
    /// the icon to local Y 150 and ClosePopup to 330.
    /// </summary>
    private Vector2 startPosIconReward = new Vector2(0f, -7f);

    /// <summary>
    /// Set by ShowReward to end the ScaleRuong loop; the loop checks it before each half-cycle, so
    /// the running 0.7 s tween still finishes.
    /// </summary>
    private bool unScaleRuong;

    private int numberCoin;

    [SerializeField]
    private GameObject flare1;

    [SerializeField]
    private GameObject flare2;

    [SerializeField]
    private GameObject light;

    private int percentCount;

    private void OnEnable()
    {
        PlayMusic(soundActive);
        iconReward.rectTransform.anchoredPosition = startPosIconReward;
        // Only the box takes taps until the reveal: the root's trigger stays off here, and
        // ShowReward swaps the two.
        base.gameObject.GetComponent<EventTrigger>().enabled = false;
        iconLuckyBox.gameObject.GetComponent<EventTrigger>().enabled = true;
        iconLuckyBox.transform.localScale = Vector3.zero;
        // Pop-in: 0 to 1.2 in 0.5 s, then 0.9 and 1, then a 0.2 s tween to the same scale that
        // works as a pause before the wobble, about 1.1 s in all.
        iconLuckyBox.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f).OnComplete(delegate
        {
            iconLuckyBox.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).OnComplete(delegate
            {
                iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).OnComplete(delegate
                {
                    iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).OnComplete(delegate
                    {
                        ScaleRuong();
                    });
                });
            });
        });
        percentBox = GameSetting.percentRewardIAP;
        numReward = GameSetting.rewardDailyRewardIAP;
        // The reward is rolled and credited here on enable, not when the box is opened; ShowReward
        // only reveals the icon and text set now.
        OnChooseReward();
    }

    /// <summary>
    /// Reverse sequence: hides the claim button, lifts the icon to local Y 330 in 0.2 s and hides
    /// it, then swells the box to 1.4 and shrinks it to zero before deactivating, about 0.6 s
    /// total.
    /// </summary>
    public void ClosePopup()
    {
        btnClaim.SetActive(value: false);
        iconReward.gameObject.transform.DOLocalMoveY(330f, 0.2f).OnComplete(delegate
        {
            iconReward.gameObject.SetActive(value: false);
            iconLuckyBox.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1f), 0.2f).OnComplete(delegate
            {
                iconLuckyBox.gameObject.transform.DOScale(Vector3.zero, 0.2f).OnComplete(delegate
                {
                    iconLuckyBox.transform.localScale = Vector3.one;
                    base.gameObject.SetActive(value: false);
                });
            });
        });
    }

    /// <summary>
    /// Uses one roll in 0..99 (the int upper bound of Random.Range is exclusive). Example: with
    /// thresholds 40 and 60 at indexes 0 and 1, a roll of 50 fails 50 &lt;= 40, passes 50 &lt;= 60
    /// and grants numReward[1] gems. Boost branches need a minimum GameData level and otherwise
    /// call OnRewardCoin. A roll above percentBox[7] matches no branch, so nothing is credited and
    /// the icon and text keep their old values.
    /// </summary>
    private void OnChooseReward()
    {
        int num = UnityEngine.Random.Range(0, 100);
        if (num <= percentBox[0])
        {
            iconReward.sprite = imgCoin;
            GameConstan.AddCoin(numReward[0], IsAnalytics: true);
            UnityAnalyticsManager.Coin_earning(numReward[0]);
            numberClaim.text = "x" + numReward[0];
        }
        else if (num <= percentBox[1])
        {
            iconReward.sprite = imgGem;
            GameConstan.AddGem(numReward[1], IsAnalytics: true);
            UnityAnalyticsManager.Whisk_earning(numReward[1]);
            numberClaim.text = "x" + numReward[1];
        }
        else if (num <= percentBox[2])
        {
            if (GameSupport.GameData.OnGetLevel() >= 10)
            {
                iconReward.sprite = boostIce;
                GameConstan.AddNumberBoostStopTime(numReward[2]);
                numberClaim.text = "x" + numReward[2];
            }
            else
            {
                OnRewardCoin();
            }
        }
        else if (num <= percentBox[3])
        {
            if (GameSupport.GameData.OnGetLevel() >= 8)
            {
                iconReward.sprite = boostCake;
                GameConstan.AddNumberCupcake(numReward[3]);
                numberClaim.text = "x" + numReward[3];
                // The (bool) cast is Unity's object check, so the cupcake display is refreshed
                // only when a manager instance exists.
                if ((bool)CupcakeManage.intance)
                {
                    CupcakeManage.intance.UpdateCupcake();
                }
            }
            else
            {
                OnRewardCoin();
            }
        }
        else if (num <= percentBox[4])
        {
            if (GameSupport.GameData.OnGetLevel() >= 15)
            {
                iconReward.sprite = boostServer;
                GameConstan.AddNumberBoostServeFast(numReward[4]);
                numberClaim.text = "x" + numReward[4];
            }
            else
            {
                OnRewardCoin();
            }
        }
        else if (num <= percentBox[5])
        {
            if (GameSupport.GameData.OnGetLevel() >= 12)
            {
                // Here and in the next two branches a boost sprite is shown while the amount is
                // credited through AddCoin and logged as coin earning.
                iconReward.sprite = boostNoFire;
                GameConstan.AddCoin(numReward[5], IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numReward[5]);
                numberClaim.text = "x" + numReward[5];
            }
            else
            {
                OnRewardCoin();
            }
        }
        else if (num <= percentBox[6])
        {
            if (GameSupport.GameData.OnGetLevel() >= 6)
            {
                iconReward.sprite = boostX2;
                GameConstan.AddCoin(numReward[6], IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numReward[6]);
                numberClaim.text = "x" + numReward[6];
            }
            else
            {
                OnRewardCoin();
            }
        }
        else if (num <= percentBox[7])
        {
            if (GameSupport.GameData.OnGetLevel() >= 19)
            {
                iconReward.sprite = boostTime;
                GameConstan.AddCoin(numReward[7], IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numReward[7]);
                numberClaim.text = "x" + numReward[7];
            }
            else
            {
                OnRewardCoin();
            }
        }
    }

    /// <summary>
    /// Fallback for every level-gated branch above: grants numReward[0] coins, the same as the
    /// first band.
    /// </summary>
    private void OnRewardCoin()
    {
        iconReward.sprite = imgCoin;
        GameConstan.AddCoin(numReward[0], IsAnalytics: true);
        UnityAnalyticsManager.Coin_earning(numReward[0]);
        numberClaim.text = "x" + numReward[0];
    }

    /// <summary>
    /// Splits a 0..99 roll into bands 0–33, 34–66 and 67–99 for double-coin, fast-cook and no-fire
    /// boosts, each granting GameSetting.rewardLuckyBox[5]. The level gates (6, 19, 12) read the
    /// "Levels" PlayerPrefs key, not GameData; below a gate numberCoin coins are granted instead.
    /// </summary>
    private void randomBoost()
    {
        int num = UnityEngine.Random.Range(0, 100);
        if (num <= 33)
        {
            if (PlayerPrefs.GetInt("Levels") >= 6)
            {
                iconReward.sprite = boostX2;
                GameConstan.AddNumberDoubleCoin(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
            }
        }
        else if (num <= 66)
        {
            if (PlayerPrefs.GetInt("Levels") >= 19)
            {
                iconReward.sprite = boostTime;
                GameConstan.AddNumberFastCook(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
            }
        }
        else if (PlayerPrefs.GetInt("Levels") >= 12)
        {
            iconReward.sprite = boostNoFire;
            GameConstan.AddNumberNotFire(GameSetting.rewardLuckyBox[5]);
            numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
        }
        else
        {
            iconReward.sprite = imgCoin;
            GameConstan.AddCoin(numberCoin, IsAnalytics: true);
            UnityAnalyticsManager.Coin_earning(numberCoin);
            numberClaim.text = "x" + numberCoin;
        }
    }

    /// <summary>
    /// Switches the box to box3 and shows flare2 and light before rolling. Indexes 3–5 of
    /// percentBox are skipped, so rolls between percentBox[2] and percentBox[6] go to randomBoost,
    /// and rolls above percentBox[8] reach the server-boost branch. Amounts come from
    /// GameSetting.rewardLuckyBox or numberCoin.
    /// </summary>
    private void OnChooseReward2()
    {
        iconLuckyBox.sprite = box3;
        flare2.SetActive(value: true);
        light.SetActive(value: true);
        int num = UnityEngine.Random.Range(0, 100);
        if (num <= percentBox[0])
        {
            iconReward.sprite = imgGem;
            GameConstan.AddGem(GameSetting.rewardLuckyBox[0], IsAnalytics: true);
            UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[0]);
            numberClaim.text = "x" + GameSetting.rewardLuckyBox[0];
        }
        else if (num <= percentBox[1])
        {
            iconReward.sprite = imgGem;
            GameConstan.AddGem(GameSetting.rewardLuckyBox[1], IsAnalytics: true);
            UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[1]);
            numberClaim.text = "x" + GameSetting.rewardLuckyBox[1];
        }
        else if (num <= percentBox[2])
        {
            iconReward.sprite = imgCoin;
            GameConstan.AddCoin(numberCoin, IsAnalytics: true);
            UnityAnalyticsManager.Coin_earning(numberCoin);
            numberClaim.text = "x" + numberCoin;
        }
        else if (num <= percentBox[6])
        {
            randomBoost();
        }
        else if (num <= percentBox[7])
        {
            if (PlayerPrefs.GetInt("Levels") >= 8)
            {
                iconReward.sprite = boostCake;
                SupportCupcake.AddNumberCupcake(GameSetting.rewardLuckyBox[7]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[7];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
            }
        }
        else if (num <= percentBox[8])
        {
            if (PlayerPrefs.GetInt("Levels") >= 10)
            {
                iconReward.sprite = boostIce;
                GameConstan.AddNumberBoostStopTime(GameSetting.rewardLuckyBox[8]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[8];
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, IsAnalytics: true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
            }
        }
        else if (PlayerPrefs.GetInt("Levels") >= 15)
        {
            iconReward.sprite = boostServer;
            GameConstan.AddNumberBoostServeFast(GameSetting.rewardLuckyBox[9]);
            numberClaim.text = "x" + GameSetting.rewardLuckyBox[9];
        }
        else
        {
            iconReward.sprite = imgCoin;
            GameConstan.AddCoin(numberCoin, IsAnalytics: true);
            UnityAnalyticsManager.Coin_earning(numberCoin);
            numberClaim.text = "x" + numberCoin;
        }
    }

    /// <summary>
    /// Squashes to 1.02 by 0.97, then 0.97 by 1.02, 0.7 s each, and calls itself from the last
    /// completion callback, looping until unScaleRuong is set.
    /// </summary>
    private void ScaleRuong()
    {
        if (!unScaleRuong)
        {
            iconLuckyBox.transform.DOScale(new Vector3(1.02f, 0.97f, 1f), 0.7f).OnComplete(delegate
            {
                if (!unScaleRuong)
                {
                    iconLuckyBox.transform.DOScale(new Vector3(0.97f, 1.02f, 1f), 0.7f).OnComplete(delegate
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

    /// <summary>
    /// Sets unScaleRuong first so pending wobble callbacks stop, then swaps the box sprite and tap
    /// targets and grows the icon from zero width through 1.2 and 0.9 to 1 while moving it to local
    /// (0, 150).
    /// </summary>
    public void ShowReward()
    {
        unScaleRuong = true;
        PlayMusic(soundOpen);
        iconLuckyBox.sprite = open3;
        iconLuckyBox.gameObject.GetComponent<EventTrigger>().enabled = false;
        base.gameObject.GetComponent<EventTrigger>().enabled = true;
        iconReward.gameObject.SetActive(value: true);
        iconReward.gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
        iconReward.gameObject.transform.DOLocalMove(new Vector3(0f, 150f, 0f), 0.3f);
        iconReward.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f).OnComplete(delegate
        {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).OnComplete(delegate
            {
                iconReward.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
            });
        });
        // Invoke looks the method up by its name string, so renaming ScaleButtonClaim silently
        // stops the button appearing; the 0.2 s delay lets the icon start rising first.
        Invoke("ScaleButtonClaim", 0.2f);
    }

    /// <summary>
    /// Volume is reread from SettingSoundMusic.volumSound on every play, so a settings change
    /// applies to the next sound.
    /// </summary>
    private void PlayMusic(AudioClip clip)
    {
        audio.clip = clip;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    /// <summary>
    /// Pops the claim button in from zero: 1.2 in 0.15 s, then 0.9, then 1, about 0.6 s total.
    /// </summary>
    private void ScaleButtonClaim()
    {
        btnClaim.gameObject.SetActive(value: true);
        btnClaim.transform.localScale = new Vector3(0f, 0f, 1f);
        btnClaim.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.15f).OnComplete(delegate
        {
            btnClaim.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).OnComplete(delegate
            {
                btnClaim.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
            });
        });
    }
}
