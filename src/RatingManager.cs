/// <summary>Rating prompt state.</summary>
public static class RatingManager
{
    /// <summary>Whether the in-game rating stand may be shown after this level (GameManage decides).</summary>
    public static bool showRateStand;
}
