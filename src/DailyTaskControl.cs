/*
 * Picks one easy, one normal and one hard daily goal per calendar day, keeps the picks and their
 * progress in PlayerPrefs, and shows them as DailyItem rows. Start filters three id pools against
 * the static listDaily catalogue, the player's level, the endless unlock and tutorial keys, then
 * draws easy, then normal, then hard, and saves the ids as rEasy, rNormal and rHard with a
 * "Task…Type<id>" = "Active" flag. OnEnable, OnApplicationPause and Update compare the saved
 * TimeDaily date with today; on a change ResetNewDay deletes the old day's keys and
 * CheckResetNewDay rebuilds the rows. Static hooks called from gameplay add to "DailyScore"+type
 * counters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
public class DailyTaskControl : MonoBehaviour
{
    /// <summary>
    /// Catalogue of every daily goal, grouped by tier in the second argument: 19 rows with 0
    /// (Type1–9, Type28–37), 20 with 1 (Type10–18, Type38–48) and 20 with 2 (Type19–27, Type49–59),
    /// 59 in all. A row's position is not its id, because Type28 follows Type9, so code looks rows
    /// up by dailyType. Each type appears once, and its int value is the id used in the pools, in
    /// PlayerPrefs keys and in rEasy, rNormal and rHard.
    /// </summary>
    public static DailyObject[] listDaily = new DailyObject[59] {

        new DailyObject(DailyType.Type1,0,20,"ui_11","ui_10",1,1,true,new int[]{11,19,49,37},new string[]{"CakeBooster", "GelatoBooster"},new int[]{20,50,200,100},1,0),
        new DailyObject(DailyType.Type2,0,50,"ui_13","ui_12",2,1,true,new int[]{13, 29,59},new string[0],new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type3,0,1,"ui_15","ui_14",1,1,true,new int[]{25,27, 28,40},new string[]{"Bolt"},new int[]{20,50,300,0},1,0),
        new DailyObject(DailyType.Type4,0,40,"ui_17","ui_16",3,1,true,new int[]{44,45,46},new string[0],new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type5,0,30,"ui_23","ui_22",1,1,true,new int[]{15,18,35,38,41,58},new string[0],new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type6,0,3,"ui_25","ui_24",3,1,true,new int[]{15,43,47,58,38,18},new string[]{},new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type7,0,3,"ui_27","ui_26",2,1,true,new int[]{48},new string[]{}, new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type8,0,150,"ui_29","ui_28",2,1,true,new int[]{6,22,32},new string[]{"RedGem"},new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type9,0,10,"ui_31","ui_30",3,1,true,new int[]{6,22,48},new string[]{"RedGem"},new int[]{20,50,200,0},1,0),
        new DailyObject(DailyType.Type28,0,3,"daily_100","daily_101",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type29,0,20,"daily_102","daily_103",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type30,0,15,"daily_104","daily_105",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type31,0,15,"daily_106","daily_107",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type32,0,15,"daily_108","daily_109",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type33,0,15,"daily_110","daily_111",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type34,0,15,"daily_112","daily_113",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type35,0,15,"daily_114","daily_115",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type36,0,15,"daily_116","daily_117",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),
        new DailyObject(DailyType.Type37,0,15,"daily_118","daily_119",1,1,true,new int[]{},new string[]{}, new int[]{20,50,200,0},1,30),

        new DailyObject(DailyType.Type10,1,20,"ui_35","ui_34",1,2,true,new int[]{21,39,50,12},new string[]{"CakeBooster", "GelatoBooster"},new int[]{0,80,300,160},1,0,11),
        new DailyObject(DailyType.Type11,1,50,"ui_37","ui_36",2,2,true,new int[]{5,30,60,14},new string[0], new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type12,1,1,"ui_39","ui_38",1,2,true,new int[]{0,9,33},new string[]{"Shake","Tea"},new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type13,1,40,"ui_41","ui_40",3,2,true,new int[]{21,39,50},new string[0],new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type14,1,30,"ui_47","ui_46",1,2,true,new int[]{3,7,16,10,4,13,30},new string[0],new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type15,1,3,"ui_49","ui_48",3,2,true,new int[]{22,32,54,8,26,36,44},new string[0],new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type16,1,3,"ui_51","ui_50",2,2,true,new int[]{15,42,55,31,12,49,30},new string[0],new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type17,1,150,"ui_53","ui_52",2,2,true,new int[]{19},new string[0],new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type18,1,10,"ui_55","ui_54",3,2,true,new int[]{3,7,16,10,4,13},new string[]{"RedGem"},new int[]{0,80,300,0},1,0,11),
        new DailyObject(DailyType.Type38,1,35,"daily_120", "daily_121",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type39,1,5,"daily_122", "daily_123",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type40,1,15,"daily_124", "daily_125",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type41,1,15,"daily_126", "daily_127",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type42,1,15,"daily_128", "daily_129",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type43,1,15,"daily_130", "daily_131",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type44,1,15,"daily_132", "daily_133",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type45,1,15,"daily_134", "daily_135",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type46,1,15,"daily_136", "daily_137",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type47,1,15,"daily_138", "daily_139",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),
        new DailyObject(DailyType.Type48,1,15,"daily_140", "daily_141",1,1,true,new int[]{},new string[]{}, new int[]{0,80,300,0},1,30),

        new DailyObject(DailyType.Type19,2,20,"ui_59","ui_58",1,3,true,new int[]{33,34,51,14},new string[]{"CakeBooster", "GelatoBooster"},new int[]{0,0,500,200},1,0,11),
        new DailyObject(DailyType.Type20,2,50,"ui_61","ui_60",2,3,true,new int[]{6,23,52,18},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type21,2,1,"ui_63","ui_62",1,3,true,new int[]{2,17,31},new string[]{"Crepe","Sushi","Taco"},new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type22,2,40,"ui_65","ui_64",3,3,true,new int[]{33,34,51},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type23,2,30,"ui_71","ui_70",1,3,true,new int[]{1,5,26,23,11,37,24},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type24,2,3,"ui_73","ui_72",3,3,true,new int[]{18,25,53,6,27,34,56},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type25,2,3,"ui_75","ui_74",2,3,true,new int[]{7,13,27,38,1,57,24},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type26,2,150,"ui_77","ui_76",2,3,true,new int[]{17},new string[0],new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type27,2,10,"ui_79","ui_78",3,3,true,new int[]{1,5,26,23,11,37},new string[]{"RedGem"},new int[]{0,0,500,0},1,0,11),
        new DailyObject(DailyType.Type49,2,35,"daily_142","daily_143",1,3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type50,2,7,"daily_144","daily_145",1,3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type51,2,15,"daily_146","daily_147",1,3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type52,2,15,"daily_148","daily_149",1,3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type53,2,15,"daily_150","daily_151",1,3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type54,2,15,"daily_152","daily_153", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type55,2,15,"daily_154","daily_155", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type56,2,15,"daily_156","daily_157", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type57,2,15,"daily_158","daily_159", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type58,2,15,"daily_160","daily_161", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),
        new DailyObject(DailyType.Type59,2,15,"daily_162","daily_163", 1, 3,true,new int[]{},new string[]{}, new int[]{0,0,500,0},1,30),

    };



    public GameObject gridView;
    /// <summary>
    /// Set to the enabled instance in OnEnable; the static OnAddScore refresh path and
    /// TranslateAllName go through it.
    /// </summary>
    public static DailyTaskControl intance;
    public static bool isLosing_Cus, isBurn;

    public Text Title;

    public GameObject achivement, dailyTask, iconNote, tapAchivement, tapDailyTask;
    /// <summary>
    /// Index 0 is the highlight of the daily tab and index 1 that of the achievement tab, as
    /// ClickButtonTab switches them.
    /// </summary>
    public GameObject[] btnActive;
    public DailyTaskProgress dailyTaskProgress;
    public UnityEngine.UI.ScrollRect scrollDailyGoal;

    /// <summary>
    /// One row per task picked today, filled by Start; CheckResetNewDay destroys the GameObjects
    /// and clears the list before Start refills it.
    /// </summary>
    private List<DailyItem> listDailyItem = new List<DailyItem>();

    /// <summary>
    /// Ids chosen in the picking branch of Start; the same values are written to the "rEasy",
    /// "rNormal" and "rHard" keys, and later code reads the keys.
    /// </summary>
    int rEasy, rNormal, rHard;

    Vector2 rectScroll = new Vector2(0, -116);

    /// <summary>
    /// Holds the last parsed "TimeDaily" value; it is parsed again on every check rather than
    /// cached across calls.
    /// </summary>
    DateTime _timeDaily;

    private AutoTranslate _autoTranslate;
    /// <summary>
    /// Unity runs OnEnable before the first Start, so if the day changed, ResetNewDay has already
    /// deleted "DailyTask" when Start runs and Start draws fresh tasks. It only resets keys here;
    /// rebuilding rows is left to Start or CheckResetNewDay.
    /// </summary>
    void OnEnable()
    {
        intance = this;

        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            // The stored string comes from DateTime.Now.ToString() in Start, so it is parsed with
            // the same current culture. Only Day and Month are compared with now, not the year.
            _timeDaily = DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            if (_timeDaily.Day != DateTime.Now.Day || _timeDaily.Month != DateTime.Now.Month)
            {
                ResetNewDay();
            }
        }

    }

    public void ResetScroll(bool top)
    {
        StartCoroutine(OnResetScroll(top));
    }
    /// <summary>
    /// Waiting for the end of the frame lets the layout settle before the scrollbar is set; 1 puts
    /// the view at the top and 0 at the bottom.
    /// </summary>
    IEnumerator OnResetScroll(bool top)
    {
        yield return new WaitForEndOfFrame();
        if (top)
        {
            scrollDailyGoal.verticalScrollbar.value = 1;
        }
        else
        {
            scrollDailyGoal.verticalScrollbar.value = 0;
        }
    }

    /// <summary>
    /// Called with false when the app resumes, so a date change that happened while paused is
    /// caught at once.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            CheckResetNewDay();
        }
    }

    /// <summary>
    /// Called every frame by Update, so it must stay cheap when the date is unchanged: it only
    /// parses the saved string. On a new day it resets the keys, destroys the current rows, closes
    /// the achievement popup and reruns Start.
    /// </summary>
    public void CheckResetNewDay()
    {
        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            _timeDaily = DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            if (_timeDaily.Day != DateTime.Now.Day || _timeDaily.Month != DateTime.Now.Month)
            {
                ResetNewDay();
                for (int i = 0; i < listDailyItem.Count; i++)
                {
                    Destroy(listDailyItem[i].gameObject);
                }
                listDailyItem.Clear();
                AchievementControl.intance.ClosedPopup();
                // ResetNewDay deleted "DailyTask", so this call to Start enters the picking branch
                // and draws three new tasks.
                Start();
            }
        }
    }

    void OnResetData()
    {
    }
    /// <summary>
    /// Rebuilds the pools, draws and saves new picks if none exist for today, then creates rows for
    /// the saved picks and starts the progress check.
    /// </summary>
    void Start()
    {
        // Pools are reset to the full id lists on every run, so on a day whose picks are reused
        // they still hold each tier's ids for the tier tests below and in OnSetChildOrder.
        listTaskEasy = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37 };
        listTaskNormal = new List<int>() { 10, 11, 12, 13, 14, 15, 16, 17, 18, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48 };
        listTaskHard = new List<int>() { 19, 20, 21, 22, 23, 24, 25, 26, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59 };

        btnActive[0].SetActive(true);
        btnActive[1].SetActive(false);
        dailyTask.SetActive(true);
        // The key exists after a draw until ResetNewDay deletes it, so the filtering and drawing
        // below run at most once per day.
        if (!PlayerPrefs.HasKey("DailyTask"))
        {
            int XboostUsed = AchievementControl.OnCountLevelTier(1, 3);

            // Highest reached level, defaulting to 1 when the key is missing; rows whose unlockAt
            // is above it cannot be drawn.
            int maxLevel = PlayerPrefs.GetInt("Levels", 1);


            for (int a = 0; a < listDaily.Length; a++)
            {

                // Each id lives in only one pool, and Remove returns false without throwing where
                // it is absent, so removing from all three covers whichever tier holds it.
                if (listDaily[a].unlockAt > maxLevel)
                {

                    listTaskNormal.Remove((int)listDaily[a].dailyType);
                    listTaskEasy.Remove((int)listDaily[a].dailyType);
                    listTaskHard.Remove((int)listDaily[a].dailyType);
                }

                else if (listDaily[a].IsEndLess == 1 && !SupportEndless.GetLevelRestaurant(0))
                {
                    // Rows flagged IsEndLess == 1 are dropped while
                    // SupportEndless.GetLevelRestaurant(0) is false.
                    listTaskNormal.Remove((int)listDaily[a].dailyType);
                    listTaskEasy.Remove((int)listDaily[a].dailyType);
                    listTaskHard.Remove((int)listDaily[a].dailyType);
                }



            }

            // This timestamp is the one OnEnable and CheckResetNewDay later compare with today.
            PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());


            // Ids 3 and 12 are dropped when GameSetting.DailyUpgrade is set or the
            // "TutorialUpgrade" key is missing.
            if (GameSetting.DailyUpgrade || !PlayerPrefs.HasKey("TutorialUpgrade"))
            {
                listTaskEasy.Remove(3);
                listTaskNormal.Remove(12);
            }

            // Id 21 is dropped once eight or more decorations are done, or when the
            // "TutorialDecorate" key is missing.
            if (UIDecorateControl.OnGetTotalDecorateDone() >= 8 || !PlayerPrefs.HasKey("TutorialDecorate"))
            {
                listTaskHard.Remove(21);
            }

            int totalAchieveEasy = AchievementControl.TotalStar(1) + AchievementControl.TotalStar(1) + AchievementControl.TotalStar(2) +
              AchievementControl.TotalStar(3) + AchievementControl.TotalStar(4) + AchievementControl.TotalStar(5) +
              AchievementControl.TotalStar(6) + AchievementControl.TotalStar(7) + AchievementControl.TotalStar(8);
            // The threshold is 11 * 60 = 660 stars; at or above it ids 5, 14 and 23 leave the
            // easy, normal and hard pools.
            if (totalAchieveEasy >= 11 * 60)
            {
                listTaskEasy.Remove(5);
                listTaskNormal.Remove(14);
                listTaskHard.Remove(23);
            }


            // Each missing tutorial key below removes the task ids tied to it; ids 1, 10 and 19 go
            // together when "TutorialLevel6" is absent.
            if (!PlayerPrefs.HasKey("TUTORIAL_DAILY_HAPPINESS"))
            {
                listTaskEasy.Remove(7);
            }

            if (!PlayerPrefs.HasKey("TutorialBoostHappyHour"))
            {
                listTaskNormal.Remove(16);
            }
            if (!PlayerPrefs.HasKey("TutorialUseCake"))
            {
                listTaskNormal.Remove(17);
            }
            if (!PlayerPrefs.HasKey("TutorialBoostGroceries"))
            {
                listTaskHard.Remove(24);
            }
            if (!PlayerPrefs.HasKey("TutorialLevel19"))
            {
                listTaskHard.Remove(25);
            }
            if (!PlayerPrefs.HasKey("TutorialLevel6"))
            {
                listTaskEasy.Remove(1);
                listTaskNormal.Remove(10);
                listTaskHard.Remove(19);

            }

            // UnityEngine.Random.Range with ints excludes the upper bound, so any index of the
            // pool can come out; the pool must not be empty, since Range(0, 0) returns 0 and the
            // indexer then throws.
            int indexEasy = UnityEngine.Random.Range(0, listTaskEasy.Count);
            DailyObject daily = OnGetDailyObject(listTaskEasy[indexEasy]);

            // Ids named in the easy pick's excludeID leave the normal pool before the normal draw.
            // For example, an easy pick of Type1 (excludeID 11, 19, 49, 37) removes 11 here, and
            // 19 and 49 from the hard pool below.
            for (int i = 0; i < listTaskNormal.Count; i++)
            {
                for (int j = 0; j < daily.excludeID.Length; j++)
                {
                    // RemoveAt shrinks the list inside the inner loop, so the count is checked
                    // again before each index read.
                    if (listTaskNormal.Count > i)
                    {
                        if (listTaskNormal[i] == daily.excludeID[j])
                        {
                            listTaskNormal.RemoveAt(i);
                        }
                    }

                }
            }

            int indexNomal = UnityEngine.Random.Range(0, listTaskNormal.Count);
            DailyObject dailyNomal = OnGetDailyObject(listTaskNormal[indexNomal]);
            // The hard pool loses the ids excluded by both the normal pick and the easy pick.
            for (int i = 0; i < listTaskHard.Count; i++)
            {
                for (int j = 0; j < dailyNomal.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i)
                    {
                        if (listTaskHard[i] == dailyNomal.excludeID[j])
                        {
                            listTaskHard.RemoveAt(i);
                        }
                    }
                }

                for (int j = 0; j < daily.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i)
                    {
                        if (listTaskHard[i] == daily.excludeID[j])
                        {
                            listTaskHard.RemoveAt(i);
                        }
                    }
                }
            }
            int indexHard = UnityEngine.Random.Range(0, listTaskHard.Count);
            // The easy pool is not changed after its draw, so indexEasy still points at the drawn
            // id; the same holds for indexNomal and the normal pool.
            rEasy = listTaskEasy[indexEasy];
            rNormal = listTaskNormal[indexNomal];
            rHard = listTaskHard[indexHard];
            // Saved so that the rows can be rebuilt later in the day without drawing again, and so
            // that ResetNewDay can delete exactly these ids' keys the next day.
            PlayerPrefs.SetInt("rEasy", rEasy);
            PlayerPrefs.SetInt("rNormal", rNormal);
            PlayerPrefs.SetInt("rHard", rHard);
            PlayerPrefs.SetInt("DailyTask", 1);
            // The keys end in the numeric id, e.g. "TaskEasyType29"; OnCheckTaskActive and
            // OnCheckAndAddScore test them for "Active".
            PlayerPrefs.SetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy"), "Active");
            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Active");
            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Active");
        }
        // Scans every possible id, which runs from 1 to 59, and creates a row for each one equal
        // to a saved pick.
        for (int i = 0; i <= DailyTaskControl.listDaily.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("rEasy") || i == PlayerPrefs.GetInt("rNormal") || i == PlayerPrefs.GetInt("rHard"))
            {
                DailyItem daily = DailyItem.DailyCreat(OnGetDailyObject(i));
                listDailyItem.Add(daily);
                // Rows are ordered easy first, normal second and hard last, matching the scroll
                // targets used by OnSetChildOrder.
                if (listTaskEasy.Contains((int)daily.dailyType))
                {
                    daily.transform.SetAsFirstSibling();
                }
                else if (listTaskNormal.Contains((int)daily.dailyType))
                {
                    daily.transform.SetSiblingIndex(1);
                }
                else
                {
                    daily.transform.SetAsLastSibling();
                }
            }
        }
        dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
        // Polls every 0.8 seconds, starting at once, for a day change that should break the
        // completed-days streak.
        InvokeRepeating("OnCheckAndResetDailyGoalProgress", 0f, 0.8f);
    }
    void Update()
    {
        CheckResetNewDay();
    }

    /// <summary>
    /// Acts only when a streak exists and a completion time was saved. Once that time lies in a
    /// past day, the streak is zeroed unless "completed_hard_task_daily_goal" is present; if it is
    /// present, the key is consumed instead.
    /// </summary>
    void OnCheckAndResetDailyGoalProgress()
    {
        if (GameSupport.GameData.totalDaysCompleteDailyGoal > 0 && PlayerPrefs.HasKey("time_complete_daily_goal_in_day"))
        {

            DateTime previousCheckingDay = GameSupport.TimeUtils.OnGetDateTimeByKey(PlayerPrefs.GetString("time_complete_daily_goal_in_day"));
            if (GameSupport.TimeUtils.IsPastDay(previousCheckingDay))
            {
                // new day come, reset 
                // We will consider if previous not complete hard task...or we will lose days complete count
                if (PlayerPrefs.HasKey("completed_hard_task_daily_goal") == false)
                {
                    GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
                    dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
                }
                else
                {
                    // reset key status checking complete days
                    PlayerPrefs.DeleteKey("completed_hard_task_daily_goal");
                }
            }
        }
    }
    /// <summary>
    /// 1 shows the daily panel and 2 the achievement panel; any other number does nothing. The
    /// panel whose Canvas gets sortingOrder 9 draws over the one with 8.
    /// </summary>
    public void ClickButtonTab(int number)
    {
        if (number == 1)
        { //Daily
            btnActive[0].SetActive(true);
            btnActive[1].SetActive(false);
            achivement.GetComponent<Canvas>().sortingOrder = 8;
            dailyTask.GetComponent<Canvas>().sortingOrder = 9;
            tapDailyTask.SetActive(true);
            tapAchivement.SetActive(false);
            Debug.Log("Daily_challenge_screen_opened");
            UnityAnalyticsManager.Daily_challenge_screen_opened();
            SoundManager.instance.SoundButtonClick();


            OnActiveDailyGoalProgress();

        }
        else if (number == 2)
        { // achivment
            btnActive[0].SetActive(false);
            btnActive[1].SetActive(true);
            achivement.GetComponent<Canvas>().sortingOrder = 9;
            dailyTask.GetComponent<Canvas>().sortingOrder = 8;
            tapDailyTask.SetActive(false);
            tapAchivement.SetActive(true);
            Debug.Log("Achievement_screen_opened");
            UnityAnalyticsManager.Achievement_screen_opened();
            AchievementControl.intance.ResetScroll();
            SoundManager.instance.SoundButtonClick();

            OnDeactiveDailyGoalProgress();
        }
    }


    public void OnDeactiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(false);
    }

    public void OnActiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(true);
    }



    /// <summary>
    /// Counts the rows whose claim is active and stores the count in "numberClaimDaily".
    /// </summary>
    public void UpdateNumberClaim()
    {
        int numberClaimDaily = 0;
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].isClaimActive) { numberClaimDaily++; }
        }

        PlayerPrefs.SetInt("numberClaimDaily", numberClaimDaily);
    }

    /// <summary>
    /// Zeroes "numberClaimDaily" and reapplies every localized label through TranslateAllName.
    /// </summary>
    public void FixScrollView()
    {
        int numberClaimDaily = 0;
        PlayerPrefs.SetInt("numberClaimDaily", numberClaimDaily);
        TranslateAllName();

    }

    /// <summary>
    /// Concatenating the enum uses its name, so DailyType.Type29 gives the key "DailyScoreType29",
    /// the same key ResetNewDay builds from the int id 29. The stored value is read, increased and
    /// written back.
    /// </summary>
    public static void AddScoreDaily(DailyType typeDaily, int number)
    {
        int score = GetScoreDaily(typeDaily) + number;
        PlayerPrefs.SetInt("DailyScore" + typeDaily, score);
    }

    /// <summary>
    /// Returns 0 for a type that has no score stored.
    /// </summary>
    public static int GetScoreDaily(DailyType typeDaily)
    {
        return PlayerPrefsX.GetInt("DailyScore" + typeDaily, 0);
    }

    public static void SetScoreDaily(DailyType typeDaily, int numScore)
    {
        PlayerPrefs.SetInt("DailyScore" + typeDaily, numScore);
    }

    public static int GetLevelDoneDaily(DailyType typeDaily)
    {
        return PlayerPrefsX.GetInt("DailyLevelDone" + typeDaily, 0);
    }

    public static void SetLevelDoneDaily(DailyType typeDaily, int levelDone)
    {
        PlayerPrefs.SetInt("DailyLevelDone" + typeDaily, levelDone);
    }

    /// <summary>
    /// Same read, add and write as AddScoreDaily, on the same key.
    /// </summary>
    public static void CheckAndAddScore(DailyType type, int score)
    {
        var instance = GetScoreDaily(type);
        int curremt = instance + score;
        PlayerPrefs.SetInt("DailyScore" + type, curremt);
    }

    /// <summary>
    /// The listDaily row of a task id. listDaily is ordered by tier, not by id, so a row is found
    /// by its type rather than at index id - 1.
    /// </summary>
    static DailyObject OnGetDailyObject(int id)
    {
        return GameSupport.Utils.ArrayFind(listDaily, (item) => { return (int)item.dailyType == id; });
    }

    /// <summary>
    /// Filled by Start and read afterwards to tell which tier an id belongs to.
    /// </summary>
    List<int> listTaskEasy = new List<int>();
    List<int> listTaskNormal = new List<int>();
    List<int> listTaskHard = new List<int>();
    /// <summary>
    /// Only the first row with the type is refreshed; if the type was not picked today there is no
    /// row and nothing happens.
    /// </summary>
    public void OnRefreshItem(DailyType dailyType)
    {
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == dailyType)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }

        }
    }

    /// <summary>
    /// Key names are built from the saved rEasy, rNormal and rHard, so this must run before Start
    /// overwrites them. For example, with rEasy = 29 it deletes "DailyScoreType29",
    /// "DailyLevelDoneType29" and "TaskEasyType29".
    /// </summary>
    void ResetNewDay()
    {
        // The UnityEngine.Object bool check skips the call when no DailyData instance exists.
        if (DailyData.intance)
            DailyData.intance.ResetScore();

        PlayerPrefs.DeleteKey("FirstClickAchi");

        PlayerPrefs.DeleteKey("numberClaimDaily");

        // With this key gone, the next Start draws new tasks.
        PlayerPrefs.DeleteKey("DailyTask");


        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rEasy"));

        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rNormal"));

        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rHard"));


        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rEasy"));

        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rNormal"));

        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rHard"));

        if (PlayerPrefs.HasKey("RandomBoost"))
            PlayerPrefs.DeleteKey("RandomBoost");

        PlayerPrefs.DeleteKey("TaskEasyType" + PlayerPrefs.GetInt("rEasy"));
        PlayerPrefs.DeleteKey("TaskNormalType" + PlayerPrefs.GetInt("rNormal"));
        PlayerPrefs.DeleteKey("TaskHardType" + PlayerPrefs.GetInt("rHard"));
    }

    public void FixOpenDailyTask()
    {
    }

    /// <summary>
    /// Only one counter gets the point: Type1 is checked first, then Type10, then Type19, and the
    /// first "Active" flag wins.
    /// </summary>
    public static void OnCheckAndAddScore()
    {
        if (PlayerPrefs.GetString("TaskEasyType1") == "Active")
        {
            AddScoreDaily(DailyType.Type1, 1);
        }
        else if (PlayerPrefs.GetString("TaskNormalType10") == "Active")
        {
            AddScoreDaily(DailyType.Type10, 1);
        }
        else if (PlayerPrefs.GetString("TaskHardType19") == "Active")
        {
            AddScoreDaily(DailyType.Type19, 1);
        }
    }

    //Check task type is active
    public bool OnCheckTaskActive(DailyType type)
    {
        string typeLevel;
        int typeValue = (int)type;
        // The tier follows the id ranges of listDaily: below 10 or 28–37 is easy, below 19 or
        // 38–48 is normal, and the rest is hard. For example, 40 gives "TaskNormalType40" and 27
        // gives "TaskHardType27".
        if (typeValue < 10 || (typeValue >= 28 && typeValue < 38))
        {
            typeLevel = "TaskEasyType";
        }
        else if (typeValue < 19 || (typeValue >= 38 && typeValue < 49))
        {
            typeLevel = "TaskNormalType";
        }
        else
        {
            typeLevel = "TaskHardType";
        }
        return (PlayerPrefs.GetString(typeLevel + typeValue).Equals("Active"));
    }




    /// <summary>
    /// The hooks in this class pass no refresh flag, so they update only the stored score; a row is
    /// refreshed only when a caller passes true and an instance exists.
    /// </summary>
    public static void OnAddScore(DailyType type, int delta, bool refresh = false)
    {
        AddScoreDaily(type, delta);
        if (refresh && intance)
        {
            intance.OnRefreshItem(type);
        }
    }




    /// <summary>
    /// Scored only outside endless levels.
    /// </summary>
    public static void DailyGoalUseHappyHour()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type16, 1);
        }
    }

    public static void DailyGoalUseLollipop()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type17, 1);
        }
    }

    public static void DailyGoalUseGroceries()
    {
        if (!GameSetting.isEndlessLv)
            OnAddScore(DailyType.Type24, 1);
    }



    /// <summary>
    /// Endless-only: each serve adds 1 to the easy, normal and hard variants (Type29, Type40,
    /// Type51), so whichever one was picked today advances; the serve hooks below follow the same
    /// pattern with their own three types.
    /// </summary>
    public static void DailyGoalServeBurgers()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type29, 1);
            AddScoreDaily(DailyType.Type40, 1);
            AddScoreDaily(DailyType.Type51, 1);

        }
    }

    public static void DailyGoalServeCakes()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type30, 1);
            AddScoreDaily(DailyType.Type41, 1);
            AddScoreDaily(DailyType.Type52, 1);

        }
    }

    public static void DailyGoalServeRolls()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type31, 1);
            AddScoreDaily(DailyType.Type42, 1);
            AddScoreDaily(DailyType.Type53, 1);

        }
    }

    public static void DailyGoalServeQuesadillas()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type32, 1);
            AddScoreDaily(DailyType.Type43, 1);
            AddScoreDaily(DailyType.Type54, 1);

        }
    }

    public static void DailyGoalServeDonuts()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type33, 1);
            AddScoreDaily(DailyType.Type44, 1);
            AddScoreDaily(DailyType.Type55, 1);


        }
    }

    public static void DailyGoalServeSandWiches()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type34, 1);
            AddScoreDaily(DailyType.Type45, 1);
            AddScoreDaily(DailyType.Type56, 1);

        }

    }

    public static void DailyGoalServePizza()
    {
        if (GameSetting.isEndlessLv)
        {

            AddScoreDaily(DailyType.Type35, 1);
            AddScoreDaily(DailyType.Type46, 1);
            AddScoreDaily(DailyType.Type57, 1);

        }


    }

    public static void DailyGoalServeShrimps()
    {

        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type36, 1);
            AddScoreDaily(DailyType.Type47, 1);
            AddScoreDaily(DailyType.Type58, 1);

        }

    }

    public static void DailyGoalServeSundaes()
    {

        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type37, 1);
            AddScoreDaily(DailyType.Type48, 1);
            AddScoreDaily(DailyType.Type59, 1);

        }

    }

    /// <summary>
    /// Has no endless check; Type27, Type38 and Type49 are the variants of this goal in the three
    /// tiers.
    /// </summary>
    public static void DailyGoalCompleteLevelWithoutFailing()
    {
        AddScoreDaily(DailyType.Type27, 1);
        AddScoreDaily(DailyType.Type38, 1);
        AddScoreDaily(DailyType.Type49, 1);
    }
    /// <summary>
    /// Delegates to DailyTaskController, which keeps each score only if it reached the database
    /// target while fewer than 3 levels are done, and otherwise sets it to 0.
    /// </summary>
    public static void OnCheckAndResetCompleteLevelWithoutFailing()
    {
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type27);
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type38);
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type49);


    }




    /// <summary>
    /// Tries the easy, normal and hard variants; each one scores only if the stage equals its own
    /// level1.
    /// </summary>
    public static void DailyGoalCompleteEndlessLevelFromStage(int endlessStage)
    {
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type28);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type39);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type50);
    }
    /// <summary>
    /// Scores only when the stage equals the task's level1 exactly, and then the score is that
    /// stage, which meets the task's target (level2 = level1). A higher stage does not count.
    /// </summary>
    public static void DailyGoalCompleteEndlessLevelFromStage(int stage, DailyType dailyType)
    {
        DailyObject temp = GameSupport.Utils.ArrayFind(DailyTaskControl.listDaily, (item) => { return item.dailyType == dailyType; });

        // A type missing from the catalogue leaves the score unchanged.
        if (temp == null) return;

        if (stage == temp.level1)
        {
            SetScoreDaily(dailyType, stage);
        }

    }

    /// <summary>
    /// Outside endless levels, each served customer adds 1 to Type4, Type13 and Type22.
    /// </summary>
    public static void OnAddScoreServeCustomer()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type4, 1);
            OnAddScore(DailyType.Type13, 1);
            OnAddScore(DailyType.Type22, 1);
        }
    }
    /// <summary>
    /// Outside endless levels, each use adds 1 to Type1, Type10 and Type19.
    /// </summary>
    public static void OnAddScoreUseXBoost()
    {//Daily
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type1, 1);
            OnAddScore(DailyType.Type10, 1);
            OnAddScore(DailyType.Type19, 1);
        }
    }

    /// <summary>
    /// Outside endless levels, each topping adds 1 to Type2, Type11 and Type20.
    /// </summary>
    public static void OnAddScoreAddTopping()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type2, 1);
            OnAddScore(DailyType.Type11, 1);
            OnAddScore(DailyType.Type20, 1);
        }
    }

    /// <summary>
    /// Refreshes the first matching row, then zeroes the claim count and reapplies the labels
    /// through FixScrollView.
    /// </summary>
    public void OnUpdateDailyTask(DailyType type)
    {
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == type)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }
        }
        FixScrollView();
    }

    public void OnSetChildOrder(DailyType dailyType)
    {
        // Start must have run so that the pools are filled; the hard row sits last, so the view
        // scrolls to the bottom for it and to the top otherwise.
        int typeValue = (int)dailyType;
        if (listTaskHard.Contains(typeValue))
        {//the third item
            ResetScroll(false);
        }
        else
        {//the first item
            ResetScroll(true);
        }
    }


    /// <summary>
    /// Each row's name is the localized "DailyGoal"+type text, e.g. "DailyGoalType29", with {0}
    /// filled by the row's level1. Every row then updates its claim button.
    /// </summary>
    public void TranslateAllName()
    {
        var _language = LocalizationText.GetLanguage();
        Title.text = LocalizationText.GetText("ui_164");
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            var dailyItem = listDailyItem[i];
            dailyItem.name = string.Format(LocalizationText.GetText("DailyGoal" + dailyItem.dailyType), dailyItem.level1);
            dailyItem.txtName.text = dailyItem.name;
            dailyItem.txtRewardUI.text = LocalizationText.GetText("ui_160");
            dailyItem.txtComlete.text = LocalizationText.GetText("ui_165");
            dailyItem.OnSetClaimButton();
        }
        intance.dailyTaskProgress.OnRefreshText();
    }

}
