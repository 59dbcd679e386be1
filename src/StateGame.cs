/// <summary>Names for the play states of GameSetting.GameState.</summary>
public static class StateGame
{
    public const GameSetting.GameState Playing = GameSetting.GameState.isPlaying;
}
