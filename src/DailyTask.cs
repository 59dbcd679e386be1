/// <summary>Task names reported by UnityAnalyticsManager.Daily_task_completion; the game reports none yet.</summary>
public enum DailyTask
{
}
