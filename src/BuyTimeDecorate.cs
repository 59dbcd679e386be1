/*
 * A timed-item popup: when enabled it shows the gem price to skip a decoration's wait, and it
 * ticks a countdown once a second toward an end time stored in PlayerPrefs under keyCountTime. The
 * slot script fills priceTime, keyCountTime and type before activating it, because OnEnable reads
 * them at once. Paying in ClickButtonBuy and reaching zero in CountDownTimeFirst both clear that
 * key, redraw the active scene's slot through RefreshItem and close. Both paths leave
 * GameSetting.isLockAddPercent set; FinishCountTime clears it only around its refresh so that
 * bonuses are recounted.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class BuyTimeDecorate : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every enable, so it names the popup that was enabled most recently.
    /// </summary>
    public static BuyTimeDecorate instance;
    public Decorate_Type type;
    [SerializeField]
    private Image imgBlack;
    public Text txtPrice;
    public Text txtTime;
    public Text txtCurrenCoin;
    public Text txtCurrenGem;
    public int priceTime;
    /// <summary>
    /// PlayerPrefs key whose stored string is the end time. DeleteKeyCountTime parses the item
    /// number from its last character.
    /// </summary>
    public string keyCountTime;
    public GameObject barGem;
    public GameObject barCoin;

    private void OnEnable()
    {
        instance = this;
        // The tutorial skip is free, and a price of 0 makes the label show the localized text
        // instead of a number.
        if (TutorialDecorate.isTutorial)
            priceTime = 0;
        if (priceTime > 0)
        {
            txtPrice.text = priceTime.ToString();
        }
        else
        {
            txtPrice.text = LocalizationText.GetText("ui_44");
        }
        // Scale is reset first because Close leaves the panel at endScale. The overlay starts
        // invisible and fades in only after the bounce.
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        barGem.transform.localScale = Vector3.zero;
        barCoin.transform.localScale = Vector3.zero;
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs these tweens on unscaled time, so they still play while
        // Time.timeScale is 0.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        ShowBar();
        txtCurrenCoin.text = GameConstan.GetCoin().ToString();
        txtCurrenGem.text = GameConstan.GetGem().ToString();
        // The first tick runs immediately, so the label is filled before a second passes. It then
        // repeats every second.
        InvokeRepeating("CountDownTimeFirst", 0.0f, 1f);
        SoundManager.instance.SoundButtonClick();
    }


    void Start()
    {
    }
    public void ClickButtonBuy()
    {
        // If gems are short, GameSetting.ShowConfirmIAP is shown and the popup closes. A price of
        // 0 passes this check whenever the gem balance is not negative.
        if (GameConstan.GetGem() < priceTime)
        {
            GameSetting.ShowConfirmIAP(true);
            Close();
        }
        else
        {
            // A negative AddGem spends the gems. The item is applied and its timer key removed
            // before the slot refresh, so the refresh sees no running timer.
            GameConstan.AddGem(-priceTime, true);
            UnityAnalyticsManager.Whisk_spending(priceTime);
            DeleteKeyCountTime();
            if (TutorialDecorate.isTutorial)
                TutorialDecorate.instance.SetStep(2);
            RefreshItem();
            if (UIDecorateControl.instace)
            {
                UIDecorateControl.instace.UpdatePercent();
            }
            GameSetting.isLockAddPercent = true;
            Close();
            SoundManager.instance.SoundButtonClosed();
        }
    }
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
            
        });
        SoundManager.instance.SoundButtonClosed();
    }
    /// <summary>
    /// Recovers the category and item number by dropping the four-character prefix and splitting
    /// off the last character. Example: "Dem1car1" gives "car1", so the number is "1" and the
    /// category is "car". Only single-digit numbers parse this way, and a key shorter than five
    /// characters throws.
    /// </summary>
    void DeleteKeyCountTime()
    {
        string substr = keyCountTime.Substring(4);
        int lengthStr = substr.Length;
        string numberUse = substr.Substring(lengthStr - 1);
        string typeUse = substr.Substring(0, lengthStr - 1);
        SetImageToUse(typeUse, numberUse);
        PlayerPrefs.DeleteKey(keyCountTime);
    }
    /// <summary>
    /// Runs once a second through InvokeRepeating. A missing key means the wait already ended
    /// elsewhere, so the popup hides and all invokes on this component stop.
    /// </summary>
    void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey(keyCountTime))
        {
            gameObject.SetActive(false);
            CancelInvoke();
            return;
        }
        string strHours;
        string strMinute;
        string strSecond;
        System.DateTime timeStart = System.DateTime.Parse(PlayerPrefs.GetString(keyCountTime));
        // Rebuilding the time from its date parts drops fractions of a second, so the remaining
        // time counts in whole seconds.
        System.DateTime endTime = new System.DateTime(timeStart.Year, timeStart.Month, timeStart.Day, timeStart.Hour, timeStart.Minute, timeStart.Second);
        System.TimeSpan timeCountDown = endTime - System.DateTime.Now;
        // Whole days fold into the hour count: 1 day 2 h 5 m 7 s shows as 26:05:07.
        int hours = timeCountDown.Hours + timeCountDown.Days * 24;
        strHours = hours.ToString();
        if (timeCountDown.Minutes >= 10)
        {
            int minute = timeCountDown.Minutes;
            strMinute = minute.ToString();
        }
        else
        {
            strMinute = "0" + timeCountDown.Minutes.ToString();
        }
        if (timeCountDown.Seconds >= 10)
        {
            strSecond = timeCountDown.Seconds.ToString();
        }
        else
        {
            strSecond = "0" + timeCountDown.Seconds.ToString();
        }
        // The format depends on the Hours component (0 to 23), not on the total computed above.
        // Under an hour the label is mm:ss, so 4 m 9 s shows 04:09.
        if (timeCountDown.Hours > 0)
        {
            txtTime.text = strHours + ":" + strMinute + ":" + strSecond;
        }
        else
        {
            txtTime.text = strMinute + ":" + strSecond;
        }
        // The countdown ends on an exact zero, or once any component is negative, which happens
        // after the end time has passed.
        if (timeCountDown.Days == 0 && timeCountDown.Hours == 0 && timeCountDown.Minutes == 0 && timeCountDown.Seconds == 0)
        {
            FinishCountTime();
        }
        else if (timeCountDown.Days < 0 || timeCountDown.Hours < 0 || timeCountDown.Minutes < 0 || timeCountDown.Seconds < 0)
        {
            FinishCountTime();
        }
    }
    /// <summary>
    /// The slot recounts bonus percentages only while isLockAddPercent is false, so the lock is
    /// lifted just for RefreshItem and then set again. This CancelInvoke stops only the countdown.
    /// </summary>
    void FinishCountTime()
    {
        PlayerPrefs.DeleteKey(keyCountTime);
        GameSetting.isLockAddPercent = false;
        RefreshItem();
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdatePercent();
        }
        GameSetting.isLockAddPercent = true;
        CancelInvoke("CountDownTimeFirst");
        Close();
    }
    /// <summary>
    /// Waits half a second so the balance bars pop in after the panel's own bounce. Both bars start
    /// from the zero scale set in OnEnable.
    /// </summary>
    void ShowBar()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            barGem.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
            {
                barGem.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            });
            barCoin.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
            {
                barCoin.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            });
        });
        
    }
    /// <summary>
    /// Only the first scene controller that exists is refreshed, checked in this fixed order. If
    /// none exists, nothing happens.
    /// </summary>
    void RefreshItem()
    {
        if (ClickDecorateBurger.instance)
        {
            ClickDecorateBurger.instance.RefeshItem();
            ClickDecorateBurger.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateCake.instance)
        {
            ClickDecorateCake.instance.RefeshItem();
            ClickDecorateCake.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateSushi.instance)
        {
            ClickDecorateSushi.instance.RefeshItem();
            ClickDecorateSushi.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateMexican.instance)
        {
            ClickDecorateMexican.instance.RefeshItem();
            ClickDecorateMexican.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateDonut.instance)
        {
            ClickDecorateDonut.instance.RefeshItem();
            ClickDecorateDonut.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateSubway.instance)
        {
            ClickDecorateSubway.instance.RefeshItem();
            ClickDecorateSubway.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecoratePizza.instance)
        {
            ClickDecoratePizza.instance.RefeshItem();
            ClickDecoratePizza.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateSeafood.instance)
        {
            ClickDecorateSeafood.instance.RefeshItem();
            ClickDecorateSeafood.instance.CheckPercentCoinGemAll();
        }
        else if (ClickDecorateCream.instance)
        {
            ClickDecorateCream.instance.RefeshItem();
            ClickDecorateCream.instance.CheckPercentCoinGemAll();
        }
    }
    /// <summary>
    /// Picks the data store by which food manager exists. int.Parse throws if the number is not
    /// made of digits.
    /// </summary>
    void SetImageToUse(string strKey, string strNumber)
    {
        if (FoodManage.instance)
        {
            DecorateBurgerData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManager8.intance)
        {
            DecorateCakeData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManage4.instance)
        {
            DecorateSushiData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManage1.instance)
        {
            DecorateMexicanData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManage2.instance)
        {
            DecorateDonutData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManager7.intance)
        {
            DecorateSubwayData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManager6.instance)
        {
            DecoratePizzaData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManager5.instance)
        {
            DecorateSeafoodData.SetImageUse(strKey, int.Parse(strNumber));
        }
        else if (FoodManager9.instance)
        {
            DecorateCreamData.SetImageUse(strKey, int.Parse(strNumber));
        }
    }
    /// <summary>
    /// Adds 5 per food manager to the underlying enum value of type. Example: a value of 2 with
    /// FoodManager8 gives 7. FoodManager9 has no case, so it gives 0, the same as when no manager
    /// exists.
    /// </summary>
    int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return type.GetHashCode();
        }
        else if (FoodManager8.intance)
        {
            return type.GetHashCode() + 5;
        }
        else if (FoodManage4.instance)
        {
            return type.GetHashCode() + 10;
        }
        else if (FoodManage1.instance)
        {
            return type.GetHashCode() + 15;
        }
        else if (FoodManage2.instance)
        {
            return type.GetHashCode() + 20;
        }
        else if (FoodManager7.intance)
        {
            return type.GetHashCode() + 25;
        }
        else if (FoodManager6.instance)
        {
            return type.GetHashCode() + 30;
        }
        else if (FoodManager5.instance)
        {
            return type.GetHashCode() + 35;
        }
        return 0;
    }
}
