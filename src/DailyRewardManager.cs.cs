/*
 * Decides whether the daily reward and the rotational sale are available by comparing times stored
 * through TimeUtils with the local clock. The daily reward needs its time to have passed and at
 * least two won levels. The rotational sale needs its end time to have passed and the
 * TutorialLevel6 PlayerPrefs key to exist. The two TimeSpan fields are shared by all three methods
 * and keep whatever the last call stored.
 */
using UnityEngine;
using System;
using DG.Tweening;
using GameSupport;

public class DailyRewardManager : Singleton<DailyRewardManager>
{
    TimeSpan deltaTimeDailyReward;
    TimeSpan deltaTimeRotationalSale;

    public bool CanDailyRewardAndRotationalSales()
    {
        bool flagDailyReward;
        bool flagRotationalSale=false;

        DateTime dailyRewardTime = TimeUtils.OnGetTimeDailyRewardIAP();
        DateTime rotationalSaleEndTime = TimeUtils.OnGetTimeRotationalSaleIAP();
        // A negative difference means the stored time is already in the past; a time ten seconds
        // ago gives TotalSeconds of -10, which passes the check, while one ten seconds ahead gives
        // 10 and fails.
        deltaTimeDailyReward = dailyRewardTime - DateTime.Now;
        deltaTimeRotationalSale = rotationalSaleEndTime - DateTime.Now;
        if (deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel >= 2)
        {
            flagDailyReward = true;
        }
        else
        {
            flagDailyReward = false;
        }

        if (deltaTimeRotationalSale.TotalSeconds < 0)
        {
            // The sale is offered only after the TutorialLevel6 key has been saved, whatever its
            // value.
            if (PlayerPrefs.HasKey("TutorialLevel6"))
            {
                flagRotationalSale = true;
            }
            else
            {
                flagRotationalSale = false;
            }  
        }
        else
        {
            flagRotationalSale = false;
        }

        // Returns true when at least one of the two offers is available.
        return flagDailyReward || flagRotationalSale;
    }
    /// <summary>
    /// Runs the same daily-reward test as the combined check, without looking at the sale.
    /// </summary>
    public bool HasDailyReward()
	{
        bool flag = false;
        DateTime dailyRewardTime = TimeUtils.OnGetTimeDailyRewardIAP();
        deltaTimeDailyReward = dailyRewardTime - DateTime.Now;
        if (deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel >= 2)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    public bool HasRotationalSale()
    {
        bool flag = false;
        DateTime dailyRewardTime = TimeUtils.OnGetTimeRotationalSaleIAP();
        deltaTimeRotationalSale = dailyRewardTime - DateTime.Now;
        if (deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel >= 2)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }

        if (deltaTimeRotationalSale.TotalSeconds < 0)
        {
            if (PlayerPrefs.HasKey("TutorialLevel6"))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            flag = false;
        }

        return flag;
    }
}
