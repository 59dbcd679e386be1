/*
 * Shows one achievement alert at a time on the map. OnSetData fills in the name; enabling the
 * object plays a two-step pop-in (an OutBack scale to startScale, then a settle to realScale while
 * the dark backdrop fades in) and starts a 3-second timer whose hide animation ends by asking
 * LoadData for the next alert. Tapping the overlay hides the alert at once through
 * LoadData.onClearAchievementAlert. The button does the same, then shows the achievement panel and
 * selects tab 2 when those objects exist.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The "achievement reached" alert of the map, built like UIDailyTaskAlert: it pops in, hides by
/// itself after 3 seconds and then lets LoadData show the next alert; its button opens the
/// achievements tab.
/// </summary>
public class UIAchievementAlert : MonoBehaviour
{
    public Text txtAchievementName;

    public Button btnClick;

    public EventTrigger btnOverlay;

    public Image imgBlack;

    private Tween tweener;

    /// <summary>Input stays off until the pop-in ends; tweens run on unscaled time.</summary>
    private void OnEnable()
    {
        btnOverlay.enabled = false;
        btnClick.enabled = false;
        // Position and scale are reset on each enable, because a hide through OnHide leaves the
        // object scaled to endScale.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        // The backdrop starts fully transparent and reaches fadeAmount only after the first scale
        // step completes.
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart + 0.2f).SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete(delegate
            {
                transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
                btnOverlay.enabled = true;
                btnClick.enabled = true;
            });
        // The timer is kept so OnDisable can kill it when the alert goes away early; OnHide's
        // scale tween is not stored.
        tweener = DOVirtual.DelayedCall(3f, delegate
        {
            OnHide(delegate
            {
                LoadData.instance.OnCheckShowAchievement();
            });
        });
        if (SoundManager.instance)
        {
            SoundManager.instance.Achievement_Alert();
        }
    }

    private void Start()
    {
        btnClick.onClick.AddListener(OnClickClaimButton);
        GameSupport.GameSupportUI.OnInitButton(btnOverlay, OnClickOverlay);
    }

    private void OnDisable()
    {
        if (tweener != null)
        {
            tweener.Kill(true);
        }
    }

    /// <summary>
    /// The callback runs after SetActive(false), so the next alert is requested only once this one
    /// is hidden.
    /// </summary>
    private void OnHide(Action callBack = null)
    {
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
        {
            gameObject.SetActive(false);
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    private void OnClickOverlay()
    {
        LoadData.instance.onClearAchievementAlert();
        gameObject.SetActive(false);
    }

    /// <summary>Clears the pending alerts and opens the achievements tab.</summary>
    private void OnClickClaimButton()
    {
        OnClickOverlay();
        if (LoadData.instance.achievementData)
        {
            LoadData.instance.achievementData.gameObject.SetActive(true);
        }
        if (DailyTaskControl.intance)
        {
            DailyTaskControl.intance.ClickButtonTab(2);
        }
    }

    public void OnSetData(AchievementItem item)
    {
        txtAchievementName.text = item.name;
    }
}
