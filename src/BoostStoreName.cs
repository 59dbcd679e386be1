/// <summary>Boost names reported by UnityAnalyticsManager.Boost_store_clicked; the game reports none yet.</summary>
public enum BoostStoreName
{
}
