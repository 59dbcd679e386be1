/// <summary>Whether the endless mode is played plainly or with its upgrades (SupportEndless.StateEndless).</summary>
public enum State_Endless
{
    Normal,
    Upgrade
}
