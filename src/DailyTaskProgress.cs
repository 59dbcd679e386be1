using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The seven-day bar of the daily goals: days in a row with the hard goal done, and the streak
/// reward box shown on the seventh day.
/// </summary>
public class DailyTaskProgress : MonoBehaviour
{
    public const int DAYS_FOR_REWARD = 7;

    public Image imgProgress;
    public Text txtProgress;
    /// <summary>Label of the bar and the localization key of its text (set in the Inspector).</summary>
    public Text txtTitle;
    public string keyTitle;
    public UIEffectHandle uiEffectHandle;

    int days;

    /// <summary>Shows numberDays of the seven days as done.</summary>
    public void OnSetData(int numberDays)
    {
        days = Mathf.Clamp(numberDays, 0, DAYS_FOR_REWARD);
        if (imgProgress)
        {
            imgProgress.fillAmount = (float)days / DAYS_FOR_REWARD;
        }
        OnRefreshText();
    }

    /// <summary>Rewrites the texts in the current language.</summary>
    public void OnRefreshText()
    {
        if (txtTitle && !string.IsNullOrEmpty(keyTitle))
        {
            txtTitle.text = LocalizationText.GetText(keyTitle);
        }
        if (txtProgress)
        {
            txtProgress.text = days + "/" + DAYS_FOR_REWARD;
        }
    }

    /// <summary>
    /// Pays and shows the streak reward in the reward box (sorting order orderInLayer, placed at
    /// target when given); callBack runs when the player claims it.
    /// </summary>
    public void OnShowEffect(ModelReward reward, int orderInLayer, Transform target, Action callBack)
    {
        if (uiEffectHandle == null)
        {
            UIEffectHandle.GiveReward(reward);
            if (callBack != null)
            {
                callBack();
            }
            return;
        }
        uiEffectHandle.OnStartEffect(reward, orderInLayer, target, false);
        uiEffectHandle.callBackClaim = () =>
        {
            uiEffectHandle.gameObject.SetActive(false);
            if (callBack != null)
            {
                callBack();
            }
        };
    }
}
