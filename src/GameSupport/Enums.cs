namespace GameSupport
{
    /// <summary>
    /// Where the current play session stands: set by GameManage (START), GameWin (WIN), GameLost
    /// (FAIL) and the endless finish (FINISH_ENDLESS); TopBar reads BLOCK to hold the clock and
    /// EndlessManager saves the reached endless stage while the state is Display.
    /// </summary>
    public enum GameState
    {
        START,
        WIN,
        FAIL,
        FINISH_ENDLESS,
        BLOCK,
        Display
    }

    /// <summary>The boost a level screen recommends; LevelScreen.OnShowBoostDescription shows its text.</summary>
    public enum BOOST_RECOMENT
    {
        PAN,
        X2,
        TIME
    }

    /// <summary>Which font family a translated text uses (TranslateUtility / TranslateUtilities).</summary>
    public enum FONT_USE
    {
        CONTENT,
        HEADER,
        NICE,
        WHITE
    }

    /// <summary>Why the player has unlimited lives right now (TimerHeart.heartInfinite).</summary>
    public enum HEART_INFINITE
    {
        NONE,
        FREE_HOUR,
        FREE_BY_IAP,
        DAILY_TASK
    }

    /// <summary>The tabs of the shop (ShopManager).</summary>
    public enum IAP_TAB
    {
        TAB_GEM,
        TAB_BOOST,
        TAB_FREE,
        TAB_BUNDLES
    }

    /// <summary>What the last purchase granted with the unlimited lives (ShopManager.iapBuyType).</summary>
    public enum IAP_BUY_TYPE
    {
        NONE,
        NORMAL,
        STARTERPACK
    }

    /// <summary>What a rewarded video is watched for (ShowRewardedVideoScript.ShowRewardedVideo).</summary>
    public enum AdsRewardType
    {
        X2,
        Spin
    }
}
