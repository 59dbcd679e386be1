/// <summary>Session flags set once per launch.</summary>
public static class SetData
{
    /// <summary>
    /// True from launch until the first map entry, which plays the zoom-in and clears it
    /// (UIMapHandle).
    /// </summary>
    public static bool startGame = true;
}
