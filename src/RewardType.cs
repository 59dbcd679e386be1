/// <summary>Canvas sorting orders of the reward boxes (second argument of UIEffectHandle.OnStartEffect).</summary>
public static class RewardType
{
    /// <summary>The endless mode reward box, drawn like the endless finish box (FinishEndless uses 7).</summary>
    public const int SUGAR_BUFF_ENDLESS = 7;
}
