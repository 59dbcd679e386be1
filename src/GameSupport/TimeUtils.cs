using System;
using System.Globalization;
using UnityEngine;

namespace GameSupport
{
    /// <summary>
    /// Day boundaries and deadlines kept in PlayerPrefs. Two storage forms are in use: a Unix
    /// timestamp in seconds (OnGetTomorrowTimestamp: "TIME_ACHIEVEMENT", "TIME_DAILY_REWARD_IAP",
    /// "time_daily_bonus") and DateTime.ToString() text in the current culture (everything else,
    /// e.g. "TIME_ROTATIONAL_SALE_IAP", "time_complete_daily_goal_in_day");
    /// OnGetDateTimeByKey reads both. All times are local.
    /// </summary>
    public static class TimeUtils
    {
        const string KEY_TIME_DAILY_REWARD_IAP = "TIME_DAILY_REWARD_IAP";
        const string KEY_TIME_ROTATIONAL_SALE_IAP = "TIME_ROTATIONAL_SALE_IAP";
        const string KEY_TIME_ACHIEVEMENT = "TIME_ACHIEVEMENT";

        /// <summary>True once the moment has been reached (the stored day is over).</summary>
        public static bool IsPastDay(DateTime date)
        {
            return DateTime.Now >= date;
        }

        /// <summary>True once the deadline has been reached.</summary>
        public static bool OnCompareDeltaTime(DateTime date)
        {
            return (date - DateTime.Now).TotalSeconds <= 0;
        }

        /// <summary>Midnight at the start of the day after date.</summary>
        public static DateTime OnGetTomorrowByDate(DateTime date)
        {
            return date.Date.AddDays(1);
        }

        /// <summary>Tomorrow's local midnight as a Unix timestamp in seconds.</summary>
        public static long OnGetTomorrowTimestamp()
        {
            return new DateTimeOffset(OnGetTomorrowByDate(DateTime.Now)).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Reads a stored time value: a Unix timestamp in seconds, or DateTime text in the current
        /// culture. Text that is neither gives now.
        /// </summary>
        public static DateTime OnGetDateTimeByKey(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.Now;
            }
            long seconds;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
            {
                return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
            }
            DateTime date;
            if (DateTime.TryParse(value, out date))
            {
                return date;
            }
            Debug.LogWarning("TimeUtils: unreadable time value \"" + value + "\"");
            return DateTime.Now;
        }

        /// <summary>The first date on or after start that falls on day.</summary>
        public static DateTime GetNextWeekday(DateTime start, DayOfWeek day)
        {
            int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;
            return start.AddDays(daysToAdd);
        }

        /// <summary>Minutes from now until hour:minute:second on the day of date (negative when past).</summary>
        public static double OnGetMinutes(DateTime date, int hour, int minute, int second)
        {
            DateTime target = new DateTime(date.Year, date.Month, date.Day, hour, minute, second);
            return (target - DateTime.Now).TotalMinutes;
        }

        /// <summary>
        /// When the next free daily reward of the shop opens. Never claimed: today's midnight, so
        /// it is open now.
        /// </summary>
        public static DateTime OnGetTimeDailyRewardIAP()
        {
            if (!PlayerPrefs.HasKey(KEY_TIME_DAILY_REWARD_IAP))
            {
                return DateTime.Now.Date;
            }
            return OnGetDateTimeByKey(PlayerPrefs.GetString(KEY_TIME_DAILY_REWARD_IAP));
        }

        /// <summary>
        /// When the running boost sale ends (ShopManager writes now + 6 h on each click). Never
        /// started: today's midnight, so a sale can open now.
        /// </summary>
        public static DateTime OnGetTimeRotationalSaleIAP()
        {
            if (!PlayerPrefs.HasKey(KEY_TIME_ROTATIONAL_SALE_IAP))
            {
                return DateTime.Now.Date;
            }
            return OnGetDateTimeByKey(PlayerPrefs.GetString(KEY_TIME_ROTATIONAL_SALE_IAP));
        }

        /// <summary>
        /// When the daily achievement progress resets. AchievementControl writes tomorrow's
        /// timestamp; while no deadline is stored the reset is tomorrow.
        /// </summary>
        public static DateTime OnGetTimeAchievement()
        {
            if (!PlayerPrefs.HasKey(KEY_TIME_ACHIEVEMENT))
            {
                return OnGetTomorrowByDate(DateTime.Now);
            }
            return OnGetDateTimeByKey(PlayerPrefs.GetString(KEY_TIME_ACHIEVEMENT));
        }

        /// <summary>
        /// End of the quest weekend: the Monday 00:00 after the most recent Saturday. From Saturday
        /// to Sunday this lies ahead (the quest runs); from Monday to Friday it has passed.
        /// </summary>
        public static DateTime OnGetTimeQuestWeekend()
        {
            DateTime today = DateTime.Now.Date;
            int daysSinceSaturday = ((int)today.DayOfWeek - (int)DayOfWeek.Saturday + 7) % 7;
            return today.AddDays(-daysSinceSaturday).AddDays(2);
        }

        /// <summary>Start of the next quest weekend (the coming Saturday 00:00), the time to announce it.</summary>
        public static DateTime OnGetTimePNQuestWeekend()
        {
            return GetNextWeekday(DateTime.Now.Date.AddDays(1), DayOfWeek.Saturday);
        }
    }
}
