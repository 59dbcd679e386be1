using UnityEngine;

/// <summary>
/// The achievements and daily goals panel: it holds the row prefabs and opens on a given tab.
/// </summary>
public class AchievementData : MonoBehaviour
{
    public static AchievementData intance;

    /// <summary>Row prefab of the achievement list (AchievementItem.ArchivmentCreat).</summary>
    public GameObject prefabItemAchievement;

    void Awake()
    {
        intance = this;
    }

    /// <summary>Opens the panel on the daily goals tab, scrolled to item's tier.</summary>
    public void onShowDailyGoal(DailyItem item)
    {
        gameObject.SetActive(true);
        if (DailyTaskControl.intance)
        {
            DailyTaskControl.intance.ClickButtonTab(1);
            if (item != null)
            {
                DailyTaskControl.intance.OnSetChildOrder(item.dailyType);
            }
        }
    }
}
