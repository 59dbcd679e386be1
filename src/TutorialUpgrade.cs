/// <summary>
/// State of the upgrade-screen tutorial. isTutorial keeps the upgrade button and the not-enough
/// popup in their tutorial behaviour; hasTutorialLost is set when a lost level sends the player to
/// the upgrade screen instead of the map (GameLost.Replay).
/// </summary>
public static class TutorialUpgrade
{
    public static bool isTutorial;
    public static bool hasTutorialLost;
}
