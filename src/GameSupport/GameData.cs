using System.Collections.Generic;
using UnityEngine;

namespace GameSupport
{
    /// <summary>
    /// Game-wide state shared between the map, the gameplay scenes and the popups. The running
    /// totals (pantry coins, daily goal streak, wins of the day) are kept in PlayerPrefs so they
    /// survive a restart; the rest lives for the session.
    /// </summary>
    public static class GameData
    {
        const string KEY_TOTAL_COIN_PANTRY = "TOTAL_COIN_PANTRY";
        const string KEY_TOTAL_DAYS_DAILY_GOAL = "TOTAL_DAYS_COMPLETE_DAILY_GOAL";
        const string KEY_COUNT_TOTAL_WIN_LEVEL = "COUNT_TOTAL_WIN_LEVEL";

        /// <summary>State of the current play session (START, WIN, FAIL, FINISH_ENDLESS, BLOCK).</summary>
        public static GameState gameState = GameState.START;

        /// <summary>
        /// True once the pantry total has grown and the map has not yet shown the "+coins" float;
        /// UIMapHandle clears it after playing the effect.
        /// </summary>
        public static bool changeCoinPantry;

        /// <summary>Task ids of the daily happiness offer that are open today.</summary>
        public static List<TaskType> listTaskId = new List<TaskType>();

        /// <summary>
        /// True while the level data comes from the database rows of the selected level
        /// (LoadData.LoadInfoGameplay); false for the endless mode, whose values are set in code.
        /// </summary>
        public static bool isCallDBExactly { get; private set; }

        /// <summary>
        /// Coins saved in the pantry. Any increase raises changeCoinPantry so the map shows the
        /// gain once.
        /// </summary>
        public static int totalCoinPantry
        {
            get { return PlayerPrefs.GetInt(KEY_TOTAL_COIN_PANTRY, 0); }
            set
            {
                if (value > totalCoinPantry)
                {
                    changeCoinPantry = true;
                }
                PlayerPrefs.SetInt(KEY_TOTAL_COIN_PANTRY, value);
            }
        }

        /// <summary>Days in a row on which the hard daily goal was completed (0..7).</summary>
        public static int totalDaysCompleteDailyGoal
        {
            get { return PlayerPrefs.GetInt(KEY_TOTAL_DAYS_DAILY_GOAL, 0); }
            set { PlayerPrefs.SetInt(KEY_TOTAL_DAYS_DAILY_GOAL, value); }
        }

        /// <summary>Levels won since the last daily happiness reset.</summary>
        public static int countTotalWinLevel
        {
            get { return PlayerPrefs.GetInt(KEY_COUNT_TOTAL_WIN_LEVEL, 0); }
            set { PlayerPrefs.SetInt(KEY_COUNT_TOTAL_WIN_LEVEL, value); }
        }

        /// <summary>The language code in use ("EN", "CN", "JA" ...).</summary>
        public static string language
        {
            get { return LocalizationText.GetLanguage(); }
        }

        /// <summary>The highest level open to the player ("Levels", 1 on a new game).</summary>
        public static int OnGetLevel()
        {
            return GameConstan.GetLevelOpen();
        }

        public static void CallDBExactly()
        {
            isCallDBExactly = true;
        }

        public static void UnCallDBExactly()
        {
            isCallDBExactly = false;
        }
    }
}
