/// <summary>Boosts reported when used during an endless run (UnityAnalyticsManager.Endless_boost_used).</summary>
public enum During_boost
{
    happyHour,
    grocery
}
