/*
 * Shows a coin or gem reward amount and credits it when closed. Callers set the static
 * numberReward before enabling the popup, and coin versus gem is copied from
 * FreeCoinGem.coinChoose in OnEnable. ClosedPopup credits the reward, stores Facebook flags if
 * logged in, then scales the popup to zero and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardPopUp : MonoBehaviour
{
    /// <summary>
    /// Overwritten from FreeCoinGem.coinChoose on each enable, so a value set elsewhere before
    /// enabling does not stick.
    /// </summary>
    public static bool isCoin;
    public static bool isGemVideo;
    public static bool IsHeartVideo;
    public static int numberReward;
    public Text textNumber;
    public GameObject iconCoin;
    public GameObject iconGem;
    public Button Collect;
    /// <summary>
    /// Guard that lets rewardGem or rewardCoins credit only once; checkReward sets it back to true
    /// after 0.5 s.
    /// </summary>
    public bool _checkReward = true;
    public static RewardPopUp intance;
    void OnEnable()
    {
        intance = this;
        LocalizationText.GetLanguage();
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        SoundManager.instance.SoundButtonClick();
        isCoin = FreeCoinGem.coinChoose;
        if (Collect)
        {
            Collect.enabled = true;
        }

        // Replaced right after by the "x " form in both branches.
        textNumber.text = numberReward + "";
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (Collect)
        {
            Collect.enabled = true;
        }
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }

    public void ClosedPopup()
    {
        if (isGemVideo)
        {
            // Marks that a video gem reward popup was closed and clears isGemVideo, so the mark is
            // set once per video reward.
            GameConstan.ClosePupupRewardAdsFreeMenu = true;
            isGemVideo = false;
        }
        if (isCoin)
        {
            rewardCoins();
        }
        else
        {
            rewardGem();
        }

        // Logging in through Facebook also marks the Facebook gem reward as taken, so
        // PopupFaceBook will not grant it again.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            PlayerPrefs.SetInt("isLoginFB", 1);
            PlayerPrefs.SetInt("isReward5GemFB", 1);
        }

        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
        SoundManager.instance.Sound_CollectGem();
        // Disabling the Collect button blocks further clicks while the close tween plays.
        if (Collect)
        {
            Collect.enabled = false;
        }
    }

    /// <summary>
    /// Credits numberReward gems only while _checkReward is true; a second call within 0.5 s
    /// credits nothing.
    /// </summary>
    void rewardGem()
    {
        if (_checkReward)
        {
            GameConstan.AddGem(numberReward, true);
            UnityAnalyticsManager.Whisk_earning(numberReward);
            _checkReward = false;
        }

        StartCoroutine(checkReward());
    }

    void rewardCoins()
    {
        if (_checkReward)
        {
            GameConstan.AddCoin(numberReward, true);
            UnityAnalyticsManager.Coin_earning(numberReward);
            _checkReward = false;
        }

        StartCoroutine(checkReward());
    }

    IEnumerator checkReward()
    {
        yield return new WaitForSeconds(.5f);
        _checkReward = true;
    }
}
