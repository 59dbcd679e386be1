/// <summary>Boost names reported by UnityAnalyticsManager.Boost_lvscreen_clicked; the game reports none yet.</summary>
public enum BoostLevelScreenName
{
}
