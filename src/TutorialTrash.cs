using UnityEngine;

/// <summary>
/// The overlay (Resources "Prefab/Tutorial/TutorialTrash") that TopBar opens, with the game paused,
/// the first time food is thrown away. Closing it records "TutorialTrash" and resumes play; the
/// win, lose and pay-to-continue screens destroy it when they open.
/// </summary>
public class TutorialTrash : MonoBehaviour
{
    public static TutorialTrash intance;
    public static bool isTutorial;

    private void Awake()
    {
        intance = this;
    }

    /// <summary>
    /// Called by the overlay's button.
    /// </summary>
    public void FinishTutorial()
    {
        PlayerPrefs.SetInt("TutorialTrash", 1);
        isTutorial = false;
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }
}
