using System;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weekend quest panel of the map: progress, the claim button for an earned reward (paid
/// through the reward box) and closing, which runs m_CallBack.
/// </summary>
public class UIQuestWeekendHandle : MonoBehaviour
{
    public Text txtProgress;
    public Image imgProgress;
    public Button btnClaim;
    public Button btnClose;
    public UIEffectHandle uiEffectHandle;

    /// <summary>Runs when the panel closes (the map goes on with its tutorial checks).</summary>
    public Action m_CallBack;

    void Start()
    {
        if (btnClaim)
        {
            btnClaim.onClick.AddListener(OnClickClaim);
        }
        if (btnClose)
        {
            btnClose.onClick.AddListener(OnClose);
        }
    }

    void OnEnable()
    {
        OnRefresh();
    }

    void OnRefresh()
    {
        int wins = Mathf.Min(QuestWeekendManager.totalWinLevel, QuestWeekendManager.WIN_LEVEL_GIFT);
        if (txtProgress)
        {
            txtProgress.text = wins + "/" + QuestWeekendManager.WIN_LEVEL_GIFT;
        }
        if (imgProgress)
        {
            imgProgress.fillAmount = (float)wins / QuestWeekendManager.WIN_LEVEL_GIFT;
        }
        if (btnClaim)
        {
            btnClaim.interactable = QuestWeekendManager.Instance.OnGetRewardToClaim() != null;
        }
    }

    void OnClickClaim()
    {
        ModelReward reward = QuestWeekendManager.Instance.OnGetRewardToClaim();
        if (reward == null)
        {
            return;
        }
        QuestWeekendManager.Instance.OnSetRewardClaimed();
        if (uiEffectHandle)
        {
            uiEffectHandle.OnStartEffect(reward, 10);
            uiEffectHandle.callBackClaim = () =>
            {
                uiEffectHandle.gameObject.SetActive(false);
                OnRefresh();
            };
        }
        else
        {
            UIEffectHandle.GiveReward(reward);
        }
        OnRefresh();
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
        if (m_CallBack != null)
        {
            m_CallBack();
        }
    }
}
