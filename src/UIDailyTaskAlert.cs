/*
 * Shows a daily-goal alert that pops in over a fading black backdrop and hides itself after 3
 * seconds, then asks LoadData to check for the next daily goal. OnSetData must supply the item
 * before the claim button is used, because claiming passes that item to onShowDailyGoal.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDailyTaskAlert : MonoBehaviour
{
    public Text txtAchievementName;

    public Button btnClick;

    public EventTrigger btnOverlay;

    public Image imgBlack;

    private Tween tweener;

    private DailyItem dailyItem;

    private void OnEnable()
    {
        // Input stays off until the pop-in finishes; the tweens use independent update, so they
        // run even when Time.timeScale is zero.
        btnOverlay.enabled = false;
        btnClick.enabled = false;
        base.transform.localPosition = Vector3.zero;
        base.transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(value: true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        base.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart + 0.2f).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
            .OnComplete(delegate
            {
                base.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
                imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(isIndependentUpdate: true);
                btnOverlay.enabled = true;
                btnClick.enabled = true;
            });
        tweener = DOVirtual.DelayedCall(3f, delegate
        {
            OnHide(delegate
            {
                LoadData.instance.OnCheckShowDailyGoal();
            });
        });
        SoundManager.instance.Achievement_Alert();
    }

    /// <summary>
    /// Listeners are added in Start, which runs once, not in OnEnable, which runs on every show and
    /// would stack duplicates.
    /// </summary>
    private void Start()
    {
        btnClick.onClick.AddListener(OnClickClaimButton);
        GameSupport.GameSupportUI.OnInitButton(btnOverlay, OnClickOverlayAchievement);
    }

    private void OnDisable()
    {
        // Kills the pending 3-second auto-hide call when the alert is deactivated, including by a
        // tap; complete: true makes DOTween complete it instead of just dropping it.
        tweener.Kill(complete: true);
    }

    private void OnHide(Action callBack = null)
    {
        base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            base.gameObject.SetActive(value: false);
            callBack?.Invoke();
        });
    }

    private void OnClickOverlayAchievement()
    {
        LoadData.instance.onClearDailyGoalAlert();
        base.gameObject.SetActive(value: false);
    }

    private void OnClickClaimButton()
    {
        OnClickOverlayAchievement();
        base.gameObject.SetActive(value: false);
        LoadData.instance.achievementData.onShowDailyGoal(dailyItem);
    }

    public void OnSetData(DailyItem item)
    {
        dailyItem = item;
        txtAchievementName.text = item.name;
    }
}
