using System;
using GameSupport;
using UnityEngine;

/// <summary>
/// The weekend quest: from Saturday 00:00 to Monday 00:00 (TimeUtils.OnGetTimeQuestWeekend)
/// every won level counts; 6 wins earn DataManager.reward6LevelsQuestWeekend and 12 wins
/// reward12LevelsQuestWeekend, which is the quest's gift. Progress belongs to one weekend: it is
/// kept in PlayerPrefs with that weekend's end date and starts over the next weekend.
/// </summary>
public class QuestWeekendManager : Singleton<QuestWeekendManager>
{
    public const int WIN_LEVEL_SMALL_REWARD = 6;
    public const int WIN_LEVEL_GIFT = 12;
    /// <summary>The quest is offered from the first level of the cake shop on.</summary>
    public const int MIN_LEVEL = 16;

    const string KEY_WEEKEND = "QUEST_WEEKEND_ID";
    const string KEY_WIN_LEVEL = "QUEST_WEEKEND_WIN_LEVEL";
    const string KEY_CLAIMED = "QUEST_WEEKEND_CLAIMED";
    const string KEY_POPUP_SHOWN = "QUEST_WEEKEND_POPUP_SHOWN";

    /// <summary>Levels won during this weekend's quest.</summary>
    public static int totalWinLevel
    {
        get
        {
            OnCheckNewWeekend();
            return PlayerPrefs.GetInt(KEY_WIN_LEVEL, 0);
        }
        set
        {
            OnCheckNewWeekend();
            PlayerPrefs.SetInt(KEY_WIN_LEVEL, value);
        }
    }

    /// <summary>Rewards already taken this weekend: 0, 1 (the 6-win reward) or 2 (also the gift).</summary>
    public static int rewardsClaimed
    {
        get
        {
            OnCheckNewWeekend();
            return PlayerPrefs.GetInt(KEY_CLAIMED, 0);
        }
    }

    /// <summary>Forgets the last weekend's progress once a new quest weekend has begun.</summary>
    static void OnCheckNewWeekend()
    {
        string weekend = TimeUtils.OnGetTimeQuestWeekend().ToString("yyyyMMdd");
        if (PlayerPrefs.GetString(KEY_WEEKEND, string.Empty) != weekend)
        {
            PlayerPrefs.SetString(KEY_WEEKEND, weekend);
            PlayerPrefs.SetInt(KEY_WIN_LEVEL, 0);
            PlayerPrefs.SetInt(KEY_CLAIMED, 0);
            PlayerPrefs.DeleteKey(KEY_POPUP_SHOWN);
        }
    }

    /// <summary>The quest runs now (Saturday or Sunday) and the player has reached it.</summary>
    public bool CanShowQuestWeekend()
    {
        return DateTime.Now < TimeUtils.OnGetTimeQuestWeekend() && GameData.OnGetLevel() >= MIN_LEVEL;
    }

    /// <summary>A won level still counts: the quest runs and its gift is not taken.</summary>
    public bool OnCheckQuestWeekend()
    {
        return CanShowQuestWeekend() && !IsRecievedGift() && totalWinLevel < WIN_LEVEL_GIFT;
    }

    /// <summary>The 12-win gift of this weekend has been taken.</summary>
    public bool IsRecievedGift()
    {
        return rewardsClaimed >= 2;
    }

    /// <summary>
    /// On the map, opens the quest panel once per weekend while the quest runs; true when it
    /// opened it.
    /// </summary>
    public bool OnCheckAndShowQuestPopup()
    {
        if (!CanShowQuestWeekend() || IsRecievedGift() || PlayerPrefs.HasKey(KEY_POPUP_SHOWN) || UIMapHandle.Instance == null)
        {
            return false;
        }
        PlayerPrefs.SetInt(KEY_POPUP_SHOWN, 1);
        UIMapHandle.Instance.OnShowQuestWeekend();
        return true;
    }

    /// <summary>The reward earned and not yet taken, or null.</summary>
    public ModelReward OnGetRewardToClaim()
    {
        int claimed = rewardsClaimed;
        int wins = totalWinLevel;
        if (claimed == 0 && wins >= WIN_LEVEL_SMALL_REWARD)
        {
            return DataManager.Instance.reward6LevelsQuestWeekend;
        }
        if (claimed == 1 && wins >= WIN_LEVEL_GIFT)
        {
            return DataManager.Instance.reward12LevelsQuestWeekend;
        }
        return null;
    }

    /// <summary>Marks the reward returned by OnGetRewardToClaim as taken.</summary>
    public void OnSetRewardClaimed()
    {
        PlayerPrefs.SetInt(KEY_CLAIMED, Mathf.Min(2, rewardsClaimed + 1));
    }

    /// <summary>When the quest ends or its gift is taken, its win count goes back to 0.</summary>
    public void onResetData()
    {
        totalWinLevel = 0;
    }
}
