using UnityEngine;

/// <summary>
/// The daily goals list: its row prefab, and the clearing of the per-task state that
/// DailyTaskControl.ResetNewDay does not remove itself.
/// </summary>
public class DailyData : MonoBehaviour
{
    public static DailyData intance;

    /// <summary>Row prefab of the daily goal list (DailyItem).</summary>
    public GameObject prefabItemDailyGoal;

    void Awake()
    {
        intance = this;
    }

    /// <summary>
    /// For today's three tasks ("rEasy", "rNormal", "rHard"): forgets the boost drawn as their
    /// reward ("RandomBoost" + type) and their shown alert ("DailyGoalAlert" + type), so the next
    /// day's tasks start fresh. Must run before the picks are redrawn.
    /// </summary>
    public void ResetScore()
    {
        string[] tiers = { "rEasy", "rNormal", "rHard" };
        foreach (string tier in tiers)
        {
            if (!PlayerPrefs.HasKey(tier))
            {
                continue;
            }
            string type = "Type" + PlayerPrefs.GetInt(tier);
            PlayerPrefs.DeleteKey("RandomBoost" + type);
            PlayerPrefs.DeleteKey("DailyGoalAlert" + type);
        }
    }
}
