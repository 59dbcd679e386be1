using UnityEngine;

/// <summary>
/// Holds what several scenes share: the fonts of the translated texts, the reward tables read
/// from the database (TimerHeart fills them), and the back key, which opens the quit dialog
/// (UIPauseHandle) unless a screen has locked it.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    [Header("Fonts")]
    public Font contentFont;
    public Font headerFont;
    public Font niceFont;
    public Font niceFont1;
    public Font whiteFont;
    /// <summary>Font for CN, JA and KO texts.</summary>
    public Font segoeFont;

    [Header("Rewards")]
    public ModelReward reward6LevelsQuestWeekend = new ModelReward();
    public ModelReward reward12LevelsQuestWeekend = new ModelReward();
    public ModelReward reward7DaysDailyGoal = new ModelReward();
    public ModelReward rewardDailyRewardIAP = new ModelReward();
    public ModelReward rewardHardTypeDailyGoal = new ModelReward();
    public ModelReward rewardBuyStarterPack = new ModelReward();

    [Header("Back key")]
    /// <summary>The quit dialog (a UIPauseHandle) opened by the back key.</summary>
    public GameObject uiPausePrefab;

    /// <summary>The quit dialog is open; UIPauseHandle clears it when it closes.</summary>
    public static bool showPauseUI;
    /// <summary>The "play offline" popup is open.</summary>
    public static bool showPopupPlayOffline;
    /// <summary>The play state at the moment the quit dialog opened; play resumes only from isPlaying.</summary>
    public static GameSetting.GameState GamePlayState = GameSetting.GameState.isPlaying;

    static bool isBackKeyLocked;

    /// <summary>Ignore the back key (while loading, or while a reward box is open).</summary>
    public static void OnLockBackKey()
    {
        isBackKeyLocked = true;
    }

    public static void OnUnlockBackKey()
    {
        isBackKeyLocked = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isBackKeyLocked && !showPauseUI && !showPopupPlayOffline)
        {
            OnShowPauseUI();
        }
    }

    /// <summary>Stops a running level and opens the quit dialog over the scene's Canvas.</summary>
    void OnShowPauseUI()
    {
        if (uiPausePrefab == null)
        {
            return;
        }
        GamePlayState = GameSetting._gameState;
        if (GameManage.instance && GameSetting._gameState == GameSetting.GameState.isPlaying)
        {
            GameManage.instance.OnPauseGame();
        }
        else if (UpgradeManage.intance)
        {
            Time.timeScale = 0f;
        }
        showPauseUI = true;
        GameObject canvas = GameObject.Find("Canvas");
        GameObject dialog = canvas != null ? Instantiate(uiPausePrefab, canvas.transform) : Instantiate(uiPausePrefab);
        dialog.SetActive(true);
    }
}
