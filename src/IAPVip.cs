/*
 * Drives the VIP subscription popup: it shows two plans, each with a buy button, plus one shared
 * claim button. OnEnable plays the opening scale animation, clears every static VIP flag, fills
 * the reward labels, and then starts GetDateTimeServer. That coroutine always ends in InitData,
 * which sets the current UTC time and calls IAPControler.instance.OnInitializedAgain. InitData
 * then decides, from the static flags and the stored DayBuyVip keys, which buttons are enabled and
 * what they say. RewardVip1 and RewardVip2 mark a reward as pending, and ClickClaim pays it out
 * one click at a time through a spawned reward box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;
using DG.Tweening;
using GameSupport;

public class IAPVip : MonoBehaviour
{

    /// <summary>
    /// These flags are static and public, and OnEnable sets them all to false. InitData reads them
    /// only after the OnInitializedAgain call.
    /// </summary>
    public static bool hasVip1;
    public static bool hasVip2;
    public static bool isFreeTrialVip1;
    public static bool isFreeTrialVip2;
    public static bool hasRewardVip1;
    public static bool hasRewardVip2;
    public static bool isBuyedByDeviceOtherVip1;
    public static bool isBuyedByDeviceOtherVip2;

    public static int numberRewardVip1;
    public static int numberRewardVip2;

    /// <summary>
    /// Count of pending claims for each plan. RewardVip1 and RewardVip2 set it to 1, and ClickClaim
    /// lowers it by one.
    /// </summary>
    public static int totalReward1;
    public static int totalReward2;

    public Text rewardGem1, rewardGem2;

    public Text rewardticket1, rewardticket2;
    public Image imgVip1, imgVip2, imgbtnClaim;
    public Text txtVip1, txtVip2;

    public Sprite spriteActive, spriteDeActive;

    /// <summary>
    /// Gates for the click handlers. InitData and the Reward methods set them, and the handlers do
    /// nothing while they are false.
    /// </summary>
    public bool isClickVip1, isClickVip2, isClickClaim;

    public Image imgBlack;

    public GameObject panelObject;

    public GameObject loadingWaitIapInit;
    public GameObject popupErorrIAP;
    public GameObject loadingObject;

    public static IAPVip intance;

    /// <summary>
    /// Current UTC time, taken from the server response, or from the device clock when that
    /// response cannot be parsed. It is static, so other classes can read it once InitData has run.
    /// </summary>
    public static DateTime dateTimeNowUtc;
    /// <summary>
    /// Raw body of the last successful time request. It stays unchanged on a failed request, so
    /// InitData then parses the previous value, or null on the first failure.
    /// </summary>
    private string txtdateTimeUtc;

    public Text txtSave1, txtSave2;
    public string txtVipButtonFree, txtVipButton;
    GameObject box;
    // Use this for initialization

    void OnEnable()
    {
        // Registered on every enable, so IAPVip.intance always points to the most recently shown
        // popup.
        intance = this;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Two-stage pop: the panel grows from zero to startScale with an overshoot, then settles
        // to realScale. SetUpdate(true) makes DOTween use unscaled time, so the animation runs
        // even when the game is paused.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        txtSave1.text = LocalizationText.GetText("ui_18") + " 50%";
        txtSave2.text = LocalizationText.GetText("ui_18") + " 75%";

        // The status is cleared on every enable, so the buttons start as if there were no
        // subscription until InitData rebuilds their state.
        hasVip1 = false;
        hasVip2 = false;
        isFreeTrialVip1 = false;
        isFreeTrialVip2 = false;
        hasRewardVip1 = false;
        hasRewardVip2 = false;
        isBuyedByDeviceOtherVip1 = false;
        isBuyedByDeviceOtherVip2 = false;

        // Element 0 of each reward array is shown as the gem amount and element 7 as the ticket
        // amount. ClickClaim pays out the same two elements.
        rewardGem1.text = "x" + GameSetting.rewardIAPVip1[0];
        rewardticket1.text = "x" + GameSetting.rewardIAPVip1[7];
        rewardGem2.text = "x" + GameSetting.rewardIAPVip2[0];
        rewardticket2.text = "x" + GameSetting.rewardIAPVip2[7];

        StartCoroutine(GetDateTimeServer());
    }

    private void InitData()
    {
        // DateTime.TryParse returns false for null or malformed text, so a failed request falls
        // back to the device's UtcNow.
        bool isSuccess = DateTime.TryParse(txtdateTimeUtc, out dateTimeNowUtc);
        if (!isSuccess)
        {
            dateTimeNowUtc = DateTime.UtcNow;
        }

        IAPControler.instance.OnInitializedAgain();

        txtVipButtonFree = LocalizationText.GetText("992");
        txtVipButton = LocalizationText.GetText("993");

        // A plan's button is locked while that plan is owned or in trial, or while the other plan
        // is in trial. In all other cases it can be clicked. PlayerPrefs.GetString returns an
        // empty string for a missing key, so the free-trial label appears until a DayBuyVip1 date
        // has been stored.
        if (isFreeTrialVip1 || hasVip1)
        {
            // The localised template holds a "[]" placeholder, which is replaced by the price at
            // index 24 for VIP1 and index 25 for VIP2.
            txtVip1.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[24]);
            imgVip1.sprite = spriteDeActive;
            isClickVip1 = false;
        }
        else if (isFreeTrialVip2)
        {
            if (PlayerPrefs.GetString("DayBuyVip1") == string.Empty)
            {
                txtVip1.text = txtVipButtonFree.Replace("[]", GameSetting.localPriceArray[24]);
                imgVip1.sprite = spriteDeActive;
                isClickVip1 = false;
            }
            else
            {
                txtVip1.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[24]);
                imgVip1.sprite = spriteDeActive;
                isClickVip1 = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetString("DayBuyVip1") == string.Empty)
            {
                txtVip1.text = txtVipButtonFree.Replace("[]", GameSetting.localPriceArray[24]);
                imgVip1.sprite = spriteActive;
                isClickVip1 = true;
            }
            else
            {
                txtVip1.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[24]);
                imgVip1.sprite = spriteActive;
                isClickVip1 = true;
            }
        }

        if (isFreeTrialVip2 || hasVip2)
        {
            txtVip2.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[25]);
            imgVip2.sprite = spriteDeActive;
            isClickVip2 = false;
        }
        else if (isFreeTrialVip1)
        {
            if (PlayerPrefs.GetString("DayBuyVip2") == string.Empty)
            {
                txtVip2.text = txtVipButtonFree.Replace("[]", GameSetting.localPriceArray[25]);
                imgVip2.sprite = spriteDeActive;
                isClickVip2 = false;
            }
            else
            {
                txtVip2.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[25]);
                imgVip2.sprite = spriteDeActive;
                isClickVip2 = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetString("DayBuyVip2") == string.Empty)
            {
                txtVip2.text = txtVipButtonFree.Replace("[]", GameSetting.localPriceArray[25]);
                imgVip2.sprite = spriteActive;
                isClickVip2 = true;
            }
            else
            {
                txtVip2.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[25]);
                imgVip2.sprite = spriteActive;
                isClickVip2 = true;
            }
        }

        // Turns the logical state into visuals: a clickable button gets white text with an outline
        // and an enabled Button component, and a locked one gets the other colour with no outline
        // and a disabled Button.
        if (isClickVip1)
        {
            txtVip1.color = GameSupportUI.HexToColor("FFFFFF");
            txtVip1.GetComponent<Outline>().enabled = true;
            imgVip1.gameObject.GetComponent<Button>().enabled = true;
        }
        else
        {
            txtVip1.color = GameSupportUI.HexToColor("9897A3");
            txtVip1.GetComponent<Outline>().enabled = false;
            imgVip1.gameObject.GetComponent<Button>().enabled = false;
        }

        if (isClickVip2)
        {
            txtVip2.color = GameSupportUI.HexToColor("FFFFFF");
            txtVip2.GetComponent<Outline>().enabled = true;
            imgVip2.gameObject.GetComponent<Button>().enabled = true;
        }
        else
        {
            txtVip2.color = GameSupportUI.HexToColor("9897A3");

            txtVip2.GetComponent<Outline>().enabled = false;
            imgVip2.gameObject.GetComponent<Button>().enabled = false;
        }

        // A purchase made on another device always forces the paid label, even over a free-trial
        // label chosen above. It does not change whether the button can be clicked.
        if (isBuyedByDeviceOtherVip1)
        {
            txtVip1.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[24]);
        }

        if (isBuyedByDeviceOtherVip2)
        {
            txtVip2.text = txtVipButton.Replace("[]", GameSetting.localPriceArray[25]);
        }

        // A single claim button serves both plans, so it becomes active if either plan has a
        // reward pending.
        if (hasRewardVip1 || hasRewardVip2)
        {
            imgbtnClaim.sprite = spriteActive;
            isClickClaim = true;
        }
        else
        {
            imgbtnClaim.sprite = spriteDeActive;
            isClickClaim = false;
        }

    }

    IEnumerator GetDateTimeServer()
    {
        UnityWebRequest www = UnityWebRequest.Get("https://us-central1-belsanor-4e212.cloudfunctions.net/date?format=YYYY-MM-DDTHH:mm:ss.SSS");
        yield return www.SendWebRequest();

        // Both branches end in InitData, so the popup is always filled even without a network
        // connection. Only the source of the time differs.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError(www.error);
            InitData();
        }
        else
        {
            txtdateTimeUtc = www.downloadHandler.text;
            InitData();
        }
    }

    /// <summary>
    /// Runs the whole enable sequence again: the animation, the flag reset and a new time request.
    /// </summary>
    public void UpdateState()
    {
        OnEnable();
    }

    /// <summary>
    /// When allowed, it hides this popup, sets IAPVipIOS.parkVip to 1 to mark which plan to buy,
    /// and asks CanvasPopupMap to open the purchase popup. ClickBuyVip2 does the same with plan 2.
    /// </summary>
    public void ClickBuyVip1()
    {
        if (isClickVip1)
        {
            SoundManager.instance.SoundButtonClosed();
            gameObject.SetActive(false);
            IAPVipIOS.parkVip = 1;
            CanvasPopupMap.intance.ShowVipIOS();

        }
    }

    public void ClickBuyVip2()
    {
        if (isClickVip2)
        {
            SoundManager.instance.SoundButtonClosed();
            gameObject.SetActive(false);
            IAPVipIOS.parkVip = 2;
            CanvasPopupMap.intance.ShowVipIOS();

        }
    }

    /// <summary>
    /// Pays out one reward per click, and VIP1 comes first when both plans have one pending. The
    /// PlayerPrefs counter is read with a default of -1, so the first claim stores 0 and the next
    /// one stores 1. Once both totals reach 0, the popup refreshes through UpdateState and the
    /// claim button is dimmed. A box is spawned even when the amounts stay at 0. When claiming is
    /// not allowed, the click closes the popup instead.
    /// </summary>
    public void ClickClaim()
    {
        //btn claim
        if (isClickClaim)
        {
            int gem = 0;
            int ticket = 0;
            if (hasRewardVip1 && totalReward1 > 0)
            {
                
                totalReward1--;
                Debug.LogError("totalReward1=" + totalReward1);
                gem = GameSetting.rewardIAPVip1[0];
                ticket = GameSetting.rewardIAPVip1[7];
                PlayerPrefs.SetInt("com.fenroza.cookit.vip1new", PlayerPrefsX.GetInt("com.fenroza.cookit.vip1new", -1) + 1);
                UnityAnalyticsManager.Subscription_reward_claimed(SubscriptionType.chef);
            }
            else if (hasRewardVip2 && totalReward2 > 0)
            {
                totalReward2--;
                Debug.LogError("totalReward2=" + totalReward2);
                gem = GameSetting.rewardIAPVip2[0];
                ticket = GameSetting.rewardIAPVip2[7];
                PlayerPrefs.SetInt("com.fenroza.cookit.vip2", PlayerPrefsX.GetInt("com.fenroza.cookit.vip2", -1) + 1);
                UnityAnalyticsManager.Subscription_reward_claimed(SubscriptionType.masterChef);
            }
            else
            {
                Debug.LogError("No hasReward");
            }
            if(totalReward1 == 0 && totalReward2 == 0)
            {
                isClickClaim = false;
                UpdateState();
                imgbtnClaim.sprite = spriteDeActive;
            }
            CreateBoxReward(gem, ticket);
        }
        else
            ClosedPopup();
    }

    /// <summary>
    /// Clones the box effect from EndlessMapControl into this popup at local origin and scale one.
    /// It passes the gems as the whisk amount and the tickets as the ticket amount. When the
    /// effect's claim callback fires, DestroyBoxReward removes the box.
    /// </summary>
    void CreateBoxReward(int numGem, int numTicket)
    {
        ModelReward dataReward = new ModelReward();
        dataReward.whisk = numGem;
        dataReward.tickets = numTicket;
        box = Instantiate(EndlessMapControl.instance.boxEffect.gameObject);
        box.transform.parent = gameObject.transform;
        box.transform.localScale = Vector3.one;
        box.transform.localPosition = Vector3.zero;
        box.SetActive(true);
        box.GetComponent<UIEffectHandle>().OnStartEffect(dataReward, 10, null, false);
        box.GetComponent<UIEffectHandle>().callBackClaim = DestroyBoxReward;
    }

    /// <summary>
    /// Removes only the box stored in the box field, which is the one spawned most recently.
    /// </summary>
    void DestroyBoxReward()
    {
        Destroy(box);
    }

    /// <summary>
    /// Marks a VIP1 reward as pending with a single claim and activates the claim button. It also
    /// relabels VIP1 with "ui_234" and locks it. The Button component stays enabled, so only the
    /// isClickVip1 check stops a purchase. RewardVip2 does the same for plan 2.
    /// </summary>
    public void RewardVip1()
    {
        hasRewardVip1 = true;

        isClickClaim = true;
        imgbtnClaim.sprite = spriteActive;

        txtVip1.text = LocalizationText.GetText("ui_234");
        txtVip1.color = GameSupportUI.HexToColor("9897A3");
        txtVip1.GetComponent<Outline>().enabled = false;
        imgVip1.sprite = spriteDeActive;
        isClickVip1 = false;
        totalReward1 = 1;
    }

    public void RewardVip2()
    {
        hasRewardVip2 = true;

        isClickClaim = true;
        imgbtnClaim.sprite = spriteActive;

        txtVip2.text = LocalizationText.GetText("ui_234");
        txtVip2.color = GameSupportUI.HexToColor("9897A3");
        txtVip2.GetComponent<Outline>().enabled = false;
        imgVip2.sprite = spriteDeActive;
        isClickVip2 = false;
        totalReward2 = 1;
    }

    /// <summary>
    /// The backdrop is hidden at once, then the root shrinks to endScale and is deactivated when
    /// the tween completes. The next OnEnable rebuilds the popup from scratch.
    /// </summary>
    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            StopCoroutine(GetDateTimeServer());
            transform.gameObject.SetActive(false);
        });
    }
}
