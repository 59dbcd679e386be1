using UnityEngine;
using UnityEngine.UI;

/// <summary>The weekend quest line of the win popup: this weekend's wins out of the 12 of the gift.</summary>
public class UIQuestWeekend : MonoBehaviour
{
    public Text txtProgress;
    public Image imgProgress;

    void OnEnable()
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
    }
}
