/*
 * Drives the game's daily reward features through a headless engine host: login bonus, cupcake
 * machine, lucky box, quest weekend, daily happiness, missions, spin wheel, achievements, daily
 * tasks and the shop's daily reward box. Each test starts with Host.Fresh. It then seeds
 * PlayerPrefs with the stored state it needs, such as last-seen times, day counters and scores. It
 * builds components with Host.Make and Host.Wire, advances frames or seconds with EngineHost, and
 * asserts on UI state, pref keys and the counters read through GameConstan. DailyKit installs the
 * singletons that the code under test reaches statically (SoundManager.instance,
 * LoadData.instance, map._dailyBonus). Tests that switch CultureInfo.CurrentCulture put the saved
 * culture back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using GameSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The map-side objects the daily jobs lean on, built as the map scene would hold them.</summary>
static class DailyKit
{
    /// <summary>
    /// Builds a SoundManager, gives it its own AudioSource in the audio field and installs it as
    /// SoundManager.instance, so code that plays sounds through the singleton has one to use.
    /// </summary>
    public static SoundManager Sound()
    {
        SoundManager sound = Host.Part<SoundManager>();
        sound.audio = sound.gameObject.AddComponent<AudioSource>();
        SoundManager.instance = sound;
        return sound;
    }

    /// <summary>The map's LoadData, asleep: its database helpers and lists are what the jobs use.</summary>
    public static LoadData Map()
    {
        LoadData map = Host.Make<LoadData>();
        // Later code reaches the map through this singleton, for example Prize and the achievement
        // alert list, so each call to Map replaces the map the earlier code saw.
        LoadData.instance = map;
        return map;
    }

    /// <summary>The reward tables TimerHeart reads from the database when the map starts.</summary>
    public static void Tables(params string[] loaders)
    {
        // Each name is looked up by reflection as a public or non-public instance method of a new
        // TimerHeart and invoked with no arguments. If a name matches nothing, GetMethod returns
        // null and the Invoke call throws NullReferenceException.
        TimerHeart timer = Host.Make<TimerHeart>();
        foreach (string loader in loaders)
        {
            typeof(TimerHeart).GetMethod(loader, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(timer, null);
        }
    }

    /// <summary>
    /// Same reflection lookup, on the runtime type of target, with args passed as the parameter
    /// array; WheelRig.Stop uses it to call the non-public collision callback directly.
    /// </summary>
    public static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Invoke(target, args);
    }

    /// <summary>
    /// Builds a DailyBonus popup ready for the map: each day background gets a Button, and the
    /// popup is stored in map._dailyBonus, which ShowDailyBonus and CheckTutorial then act on.
    /// Tests that step through several days call this again so every case starts from a new popup.
    /// </summary>
    public static DailyBonus Bonus(LoadData map)
    {
        DailyBonus bonus = Host.Make<DailyBonus>();
        // One reward slot for each day of the seven-day cycle that the streak test walks through,
        // up to day 7.
        bonus.numberReward = new int[7];
        Host.Wire(bonus, 7);
        foreach (Image day in bonus.bgDailyDay) day.gameObject.AddComponent<Button>();
        map._dailyBonus = bonus;
        return bonus;
    }

    /// <summary>
    /// Presses the non-public btnClaim through its onClick, then runs half a second of engine time
    /// so that work the claim leaves for later frames is done before the caller asserts.
    /// </summary>
    public static void ClaimBonus(DailyBonus bonus)
    {
        ((Button)Host.Get(bonus, "btnClaim")).onClick.Invoke();
        EngineHost.RunSeconds(0.5f);
    }

    /// <summary>A copy of the shipped data folder, for jobs that write to the database.</summary>
    public static void OwnDataFolder()
    {
        // Copies the data file named by GameConstan.dataName from the shipped data folder into
        // persistentDataPath/data, then points the engine's data path at the copy, so database
        // writes such as Database.update_missionCurResult go to the copy.
        string from = Application.dataPath;
        string to = Path.Combine(Application.persistentDataPath, "data");
        Directory.CreateDirectory(to);
        File.Copy(Path.Combine(from, GameConstan.dataName), Path.Combine(to, GameConstan.dataName));
        EngineHost.SetDataPath(to);
    }
}

/// <summary>
/// Every test begins with Host.Fresh and then sets only the prefs and statics it depends on; coin,
/// gem and cupcake assertions assume the counters start at the values a fresh host gives.
/// </summary>
public class DailyTests
{
    // ---- daily login bonus ------------------------------------------------------------------

    [Fact]
    public void LoginBonusOpensOnTheMapOnceTheFirstDayTutorialIsDone()
    {
        Host.Fresh();
        DailyKit.Sound();
        // Both static flags are set explicitly so that CheckTutorial does not run with values left
        // over from an earlier test.
        GameSetting.deleteTutorialMap = LoadData.fromUgrade = false;
        LoadData map = DailyKit.Map();
        map.buleBg = Host.Obj("BlueBackground");
        DailyBonus bonus = DailyKit.Bonus(map);
        MapController.instance = Host.Make<MapController>();
        // Before the day-one tutorial is finished, CheckTutorial leaves the bonus popup hidden.
        map.CheckTutorial();
        Assert.False(bonus.gameObject.activeSelf);

        TutorialController tutorial = Host.Make<TutorialController>();
        TutorialController.instance = tutorial;
        // After FinishTutorialDay1 the same check opens the popup, but only once a frame has run,
        // hence the Step before the assertion.
        tutorial.FinishTutorialDay1();
        map.CheckTutorial();
        EngineHost.Step();
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(1, bonus.CurDay);
        DailyKit.ClaimBonus(bonus);
        // Claiming day one pays 250 coins, and ClosePopupClaim then hides the popup.
        Assert.Equal(250, GameConstan.GetCoin());
        bonus.ClosePopupClaim();
        Assert.False(bonus.gameObject.activeSelf);

        // Writing yesterday's time into TimeLogin, in the current culture's default DateTime
        // format, makes the next check count as the next login, so the popup reopens on day 2.
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-1).ToString());
        map.CheckTutorial();
        EngineHost.Step();
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(2, bonus.CurDay);
    }

    [Fact]
    public void LoginBonusPaysTheFirstDayOnceADay()
    {
        Host.Fresh();
        DailyKit.Sound();
        LoadData map = DailyKit.Map();
        DailyBonus bonus = DailyKit.Bonus(map);

        // With no stored login, ShowDailyBonus opens the popup on the next frame on day 1, and the
        // first reward label reads 250.
        map.ShowDailyBonus();
        EngineHost.Step();
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(1, bonus.CurDay);
        Assert.Equal("250", bonus.txtReward[0].text);

        DailyKit.ClaimBonus(bonus);
        Assert.Equal(250, GameConstan.GetCoin());
        // After a claim, the DailyBonus pref holds the number of the day just claimed.
        Assert.Equal(1, PlayerPrefs.GetInt("DailyBonus"));

        // A second claim on the same day adds nothing, so the total stays at 250, and the popup
        // closes.
        DailyKit.ClaimBonus(bonus);
        Assert.Equal(250, GameConstan.GetCoin());
        Assert.False(bonus.gameObject.activeSelf);

        // Showing the bonus again on the same day keeps it hidden.
        map.ShowDailyBonus();
        EngineHost.Step();
        Assert.False(bonus.gameObject.activeSelf);
    }

    [Fact]
    public void LoginBonusStillOpensAfterTheRegionChangesTheDateFormat()
    {
        Host.Fresh();
        DailyKit.Sound();
        LoadData map = DailyKit.Map();
        DailyBonus bonus = DailyKit.Bonus(map);
        CultureInfo region = CultureInfo.CurrentCulture;
        try
        {
            // The login time is written under en-GB, which puts the day before the month, and is
            // read back under en-US, which expects the month first; a day above 12 therefore
            // cannot be read as a month. The test expects the popup to open on day 1 anyway rather
            // than throw.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            PlayerPrefs.SetString("TimeLogin", new DateTime(2023, 12, 25, 10, 0, 0).ToString());
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            map.ShowDailyBonus();
        }
        finally
        {
            // Restoring the culture in finally keeps en-US or en-GB from reaching later tests on
            // the same thread even when ShowDailyBonus throws.
            CultureInfo.CurrentCulture = region;
        }
        // ShowDailyBonus itself ran under en-US; only the frame that shows the popup runs after
        // the culture is restored.
        EngineHost.Step();
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(1, bonus.CurDay);
    }

    [Fact]
    public void LoginBonusAdvancesDayByDayAndAMissedDayStartsOver()
    {
        Host.Fresh();
        DailyKit.Sound();
        LoadData map = DailyKit.Map();

        // Case one: one day already claimed and a login stored yesterday, so the popup opens on
        // day 2.
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("DailyBonus", 1);
        DailyBonus day2 = DailyKit.Bonus(map);
        map.ShowDailyBonus();
        EngineHost.Step();
        Assert.Equal(2, day2.CurDay);
        DailyKit.ClaimBonus(day2);
        // The day-2 claim leaves 500 coins in total, and DailyBonus advances to 2.
        Assert.Equal(500, GameConstan.GetCoin());
        Assert.Equal(2, PlayerPrefs.GetInt("DailyBonus"));

        // Case two: six days claimed, so the popup opens on day 7, whose claim adds exactly one
        // endless ticket to the count read before.
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-6).ToString());
        PlayerPrefs.SetInt("DailyBonus", 6);
        int tickets = SupportEndless.GetTicketEndless();
        DailyBonus day7 = DailyKit.Bonus(map);
        map.ShowDailyBonus();
        EngineHost.Step();
        Assert.Equal(7, day7.CurDay);
        DailyKit.ClaimBonus(day7);
        Assert.Equal(tickets + 1, SupportEndless.GetTicketEndless());

        // Case three: a login three days back with two days claimed starts the cycle over at day 1
        // and resets the DailyBonus pref to 0.
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-3).ToString());
        PlayerPrefs.SetInt("DailyBonus", 2);
        DailyBonus again = DailyKit.Bonus(map);
        map.ShowDailyBonus();
        EngineHost.Step();
        Assert.Equal(1, again.CurDay);
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBonus"));
    }

    // ---- cupcake machine --------------------------------------------------------------------

    static CupcakeManage Cupcakes()
    {
        // Builds a wired cupcake machine with its count label at "0" and gives it a fly-out cake
        // object that carries a RectTransform, stored by field name through Host.Set.
        CupcakeManage machine = Host.Wire(Host.Make<CupcakeManage>());
        machine.txtNumberCupcake.text = "0";
        Host.Set(machine, "cakeFly", Host.Obj("CakeFly", machine.transform, false).AddComponent<RectTransform>().gameObject);
        return machine;
    }

    [Fact]
    public void CupcakeMachineGivesItsBatchThenWaitsWhichGemsCanSkip()
    {
        Host.Fresh();
        DailyKit.Sound();
        // Deleting LevelCupcake makes the machine start at its first level, which shows a batch of
        // "x1".
        PlayerPrefs.DeleteKey("LevelCupcake");
        CupcakeManage machine = Cupcakes();
        machine.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.True(machine.btnCupcake.activeSelf);
        Assert.Equal("x1", machine.txtNumber.text);

        // One press followed by two seconds of engine time delivers the batch: one cupcake, and
        // the machine switches to the timer button.
        machine.ClickBtnCupcake();
        EngineHost.RunSeconds(2f);
        Assert.Equal(1, GameConstan.GetNumberCupcake());
        Assert.True(machine.btnTime.activeSelf);
        Assert.False(machine.btnCupcake.activeSelf);
        // The ready time is stored as a DateTime string in TimeCountCupcake. The 7.9 to 8.0 hour
        // range allows for the seconds that pass between the press and this check.
        DateTime ready = DateTime.Parse(PlayerPrefs.GetString("TimeCountCupcake"));
        Assert.InRange((ready - DateTime.Now).TotalHours, 7.9, 8.0);

        // The skip popup fills its price over the two frames it is given. With 10 gems and a price
        // of 8, buying leaves 2 gems, clears TimeCountCupcake and brings the cupcake button back.
        CupcakeBuy skip = Host.Wire(Host.Make<CupcakeBuy>());
        GameConstan.AddGem(10);
        skip.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.Equal("8", skip.txtPrice.text);
        skip.ClickBuy();
        Assert.Equal(2, GameConstan.GetGem());
        Assert.True(machine.btnCupcake.activeSelf);
        Assert.False(PlayerPrefs.HasKey("TimeCountCupcake"));
    }

    [Fact]
    public void CupcakeWaitEndsWhenTheStoredTimeHasPassedAndTooFewGemsCannotSkipIt()
    {
        Host.Fresh();
        DailyKit.Sound();
        // A wait three hours long is stored before the machine wakes, so it opens on the timer
        // button.
        PlayerPrefs.SetString("TimeCountCupcake", DateTime.Now.AddHours(3).ToString());
        CupcakeManage machine = Cupcakes();
        machine.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.True(machine.btnTime.activeSelf);

        CupcakeBuy skip = Host.Wire(Host.Make<CupcakeBuy>());
        // Two gems are below the skip price, so ClickBuy leaves both the gems and the timer as
        // they were.
        GameConstan.AddGem(2);
        skip.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        skip.ClickBuy();
        Assert.Equal(2, GameConstan.GetGem());
        Assert.True(machine.btnTime.activeSelf);

        // Moving the stored time a minute into the past ends the wait within 1.5 seconds of engine
        // time, with no user action.
        PlayerPrefs.SetString("TimeCountCupcake", DateTime.Now.AddMinutes(-1).ToString());
        EngineHost.RunSeconds(1.5f);
        Assert.True(machine.btnCupcake.activeSelf);
        Assert.False(machine.btnTime.activeSelf);
    }

    [Fact]
    public void CupcakeWaitWithAWholeDayLeftIsNotOverYet()
    {
        Host.Fresh();
        DailyKit.Sound();
        CupcakeManage machine = Cupcakes();
        // Starts on a whole second, so the first tick finds one day and under a second left.
        System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
        // After the sleep the target lies one day and one second ahead. At the first tick the
        // remaining TimeSpan therefore has Days = 1 while Hours, Minutes and Seconds are all 0,
        // and the test expects the wait to count as still running.
        PlayerPrefs.SetString("TimeCountCupcake", DateTime.Now.AddDays(1).AddSeconds(1).ToString());
        machine.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.True(machine.btnTime.activeSelf);
        Assert.False(machine.btnCupcake.activeSelf);
    }

    [Fact]
    public void CupcakeMachineUpgradesForTheGemsItsLevelAsksAndTooFewGemsOpenTheGemShop()
    {
        Host.Fresh();
        DailyKit.Sound();
        // Net and MapUI provide the map shop; its ConfirmPopupIAP is wired so that a shortfall of
        // gems can open it.
        MiscScene.Net(true);
        UIMapHandle shop = MiscScene.MapUI();
        Host.Wire(shop.PopupConfirmIAP.AddComponent<ConfirmPopupIAP>());
        CupcakeManage machine = Cupcakes();
        machine.gameObject.SetActive(true);
        EngineHost.Step();

        // Worked costs: 70 gems pay 20 for level 2, leaving 50, and 40 for level 3, leaving 10;
        // each purchase also closes the upgrade popup.
        GameConstan.AddGem(70);
        machine.ClickBtnUpgrade();
        Assert.True(machine.popupUpgrade.activeSelf);
        machine.ClickBuyUpgrade();
        Assert.Equal(50, GameConstan.GetGem());
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCupcake"));
        Assert.False(machine.popupUpgrade.activeSelf);
        machine.ClickBtnUpgrade();
        machine.ClickBuyUpgrade();
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCupcake"));

        // At level 3 a batch gives 3 cupcakes, and the wait shortens to about 6 hours.
        machine.ClickBtnCupcake();
        EngineHost.RunSeconds(2f);
        Assert.Equal(3, GameConstan.GetNumberCupcake());
        DateTime ready = DateTime.Parse(PlayerPrefs.GetString("TimeCountCupcake"));
        Assert.InRange((ready - DateTime.Now).TotalHours, 5.9, 6.0);

        // The 10 gems left cannot pay for the next level, so the level and gems stay the same, the
        // upgrade popup stays open, and a PopupConfirmIAP clone is added under the shop canvas.
        machine.ClickBtnUpgrade();
        machine.ClickBuyUpgrade();
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCupcake"));
        Assert.True(machine.popupUpgrade.activeSelf);
        Assert.NotNull(shop.canvasParent.transform.Find("PopupConfirmIAP(Clone)"));
        MiscScene.Net(false);
    }

    // ---- lucky box --------------------------------------------------------------------------

    [Fact]
    public void LuckyBoxPaysOneRewardFromItsTableAndOpens()
    {
        Host.Fresh();
        DailyKit.Sound();
        // Loads the lucky box reward table that the test compares the payout with.
        DailyKit.Tables("LoadRewardLuckyBox");
        PlayerPrefs.SetInt("Levels", 20);
        PlayerPrefs.SetInt("TutorialLuckyBox", 1);
        LuckyBox box = Host.Make<LuckyBox>();
        box.gameObject.AddComponent<EventTrigger>();
        Host.Wire(box);
        ((Image)Host.Get(box, "iconLuckyBox")).gameObject.AddComponent<EventTrigger>();

        box.gameObject.SetActive(true);
        EngineHost.Step();
        int[] amounts = GameSetting.rewardLuckyBox;
        // Adds up every counter the box could pay into. The BoostStopTime and BoostServeFast
        // counters read 3 before any reward, as the shop test also assumes, so after the two
        // subtractions the sum is the single payout; for example, a payout of 50 coins gives 50.
        int gained = GameConstan.GetGem() + GameConstan.GetCoin() + GameConstan.GetNumberDoubleCoin()
            + GameConstan.GetNumberFastCook() + GameConstan.GetNumberNotFire() + GameConstan.GetNumberCupcake()
            + GameConstan.GetNumberBoostStopTime() + GameConstan.GetNumberBoostServeFast() - 3 - 3;
        Assert.Equal("x" + gained, ((Text)Host.Get(box, "numberClaim")).text);
        // The label shows that same payout, and the payout must be one of the amounts in the
        // table.
        Assert.Contains(gained, amounts);

        // ShowReward shows the claim button within a second, and ClosePopup hides the whole box
        // within another second.
        box.ShowReward();
        EngineHost.RunSeconds(1f);
        Assert.True(((GameObject)Host.Get(box, "btnClaim")).activeSelf);
        box.ClosePopup();
        EngineHost.RunSeconds(1f);
        Assert.False(box.gameObject.activeSelf);
    }

    // ---- quest weekend ----------------------------------------------------------------------

    static UIQuestWeekendHandle QuestPanel()
    {
        // Wires the quest panel and the effect handle it holds, which is not wired together with
        // the panel.
        UIQuestWeekendHandle panel = Host.Wire(Host.Make<UIQuestWeekendHandle>());
        Host.Wire(panel.uiEffectHandle);
        return panel;
    }

    [Fact]
    public void QuestWeekendPaysTheSixWinRewardOnceFromItsTable()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Tables("LoadRewardQuestWeekend");
        // The stored quest id is the current quest weekend in yyyyMMdd form, so the six wins count
        // for this weekend.
        PlayerPrefs.SetString("QUEST_WEEKEND_ID", TimeUtils.OnGetTimeQuestWeekend().ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("QUEST_WEEKEND_WIN_LEVEL", 6);
        UIQuestWeekendHandle panel = QuestPanel();
        panel.gameObject.SetActive(true);
        EngineHost.Step();
        // Six of twelve wins reach a reward tier, so the claim button is interactable.
        Assert.Equal("6/12", panel.txtProgress.text);
        Assert.True(panel.btnClaim.interactable);

        // The claim pays 500 coins, 5 gems and one cupcake, then disables the button; invoking it
        // again pays nothing more.
        panel.btnClaim.onClick.Invoke();
        Assert.Equal(500, GameConstan.GetCoin());
        Assert.Equal(5, GameConstan.GetGem());
        Assert.Equal(1, GameConstan.GetNumberCupcake());
        Assert.False(panel.btnClaim.interactable);
        panel.btnClaim.onClick.Invoke();
        Assert.Equal(500, GameConstan.GetCoin());
    }

    [Fact]
    public void QuestWeekendForgetsTheWinsOfAnEarlierWeekend()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Tables("LoadRewardQuestWeekend");
        // An id one week earlier marks the twelve stored wins as stale, so the panel shows 0/12
        // and cannot be claimed.
        PlayerPrefs.SetString("QUEST_WEEKEND_ID", TimeUtils.OnGetTimeQuestWeekend().AddDays(-7).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("QUEST_WEEKEND_WIN_LEVEL", 12);
        UIQuestWeekendHandle panel = QuestPanel();
        panel.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("0/12", panel.txtProgress.text);
        Assert.False(panel.btnClaim.interactable);
    }

    // ---- daily happiness --------------------------------------------------------------------

    [Fact]
    public void HappinessChecklistPaysEachTaskOnceAndTheLastOneAfterTheOthers()
    {
        Host.Fresh();
        DailyKit.Sound();
        UIMapHandle mapUi = Host.Make<UIMapHandle>();
        UIDailyHappiness sheet = Host.Make<UIDailyHappiness>();
        PlayerPrefs.SetInt("TUTORIAL_DAILY_HAPPINESS", 1);
        sheet.imgBlack = Host.Part<Image>("Black", sheet.transform);
        sheet.imgBlack.gameObject.AddComponent<EventTrigger>();
        sheet.uiCountDown = Host.Wire(Host.Make<UICountDown>());
        // The sheet holds five happiness items. Each is wired separately and its claim button gets
        // an Image, because the test reads btnClaim.enabled on all five.
        Host.Wire(sheet, 5);
        foreach (ItemHappiness item in sheet.listItemHappiness)
        {
            Host.Wire(item);
            item.btnClaim.image = item.btnClaim.gameObject.AddComponent<Image>();
        }
        // The reward prefab is a child object with its own UIRewardDailyHappiness, wired on the
        // next line.
        Host.Set(sheet, "prefabReward", Host.Obj("Reward", sheet.transform, false).AddComponent<UIRewardDailyHappiness>().gameObject);
        Host.Wire(sheet.prefabReward.GetComponent<UIRewardDailyHappiness>());
        mapUi.uiDailyHappiness = sheet;

        // Opening the sheet through the map UI fills the labels on the next frame: the first task
        // pays x100, and the last task's claim stays disabled.
        mapUi.OnShowDailyHappiness();
        EngineHost.Step();
        ItemHappiness first = sheet.listItemHappiness[0], last = sheet.listItemHappiness[4];
        Assert.Equal("x100", first.txtReward.text);
        Assert.False(last.btnClaim.enabled);

        // Claiming the first task pays 100 coins, writes ItemDailyHappinessDone1 and disables that
        // button, so it pays only once.
        first.btnClaim.onClick.Invoke();
        Assert.Equal(100, GameConstan.GetCoin());
        Assert.True(PlayerPrefs.HasKey("ItemDailyHappinessDone1"));
        Assert.False(first.btnClaim.enabled);

        // Completing tasks two to four enables the last claim. Completing the last task pays 5
        // gems and one point of achievement Type19.
        for (int i = 1; i < 4; i++) sheet.listItemHappiness[i].OnCompleteTask();
        Assert.True(last.btnClaim.enabled);
        int gems = GameConstan.GetGem();
        last.OnCompleteTask();
        Assert.Equal(gems + 5, GameConstan.GetGem());
        Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type19));
    }

    // ---- legacy missions --------------------------------------------------------------------

    [Fact]
    public void MissionShowsClaimWhenReachedAndIsDoneOnceClaimed()
    {
        Host.Fresh();
        DailyKit.Sound();
        // Mission progress is written to the database, so the test works on its own copy of the
        // data file.
        DailyKit.OwnDataFolder();
        MisionManage missions = Host.Wire(Host.Make<MisionManage>());
        MissionInfo row = Host.Wire(Host.Make<MissionInfo>("MissionRow"));
        missions._misson = row.gameObject;

        // Twenty SERVE results are enough to complete mission 1, so it shows its active claim
        // button and the claimable count reads 1.
        Database.update_missionCurResult(20, "SERVE");
        missions.gameObject.SetActive(true);
        EngineHost.Step();
        // One row for each of the seven missions read from the database.
        Assert.Equal(7, missions._Grid.childCount);
        MissionInfo serve = missions._Grid.GetChild(0).GetComponent<MissionInfo>();
        Assert.Equal("Mission 1", serve.txtMissionName.text);
        Assert.True(serve.btnClaim_On.gameObject.activeSelf);
        Assert.Equal(1, GameConstan.getNumberMission());

        // Claiming drops the claimable count to 0. Switching the panel off and on rebuilds the
        // list.
        serve.OnClick();
        Assert.Equal(0, GameConstan.getNumberMission());
        missions.gameObject.SetActive(false);
        missions.gameObject.SetActive(true);
        EngineHost.Step();
        // Counting seven back from the end picks the first row of the newest build, whether or not
        // rows from the earlier build are still children; that row now shows as complete.
        MissionInfo done = missions._Grid.GetChild(missions._Grid.childCount - 7).GetComponent<MissionInfo>();
        Assert.True(done.imgComplete.gameObject.activeSelf);
        Assert.Equal(0, GameConstan.getNumberMission());
    }

    // ---- spin wheel -------------------------------------------------------------------------

    /// <summary>The wheel popup of the map: the wheel, its result detector and the slices named as OnReward reads them.</summary>
    sealed class WheelRig
    {
        /// <summary>
        /// The rig keeps the wheel, its scene and its result detector, with the slice objects under
        /// the wheel stored by prize name for Stop.
        /// </summary>
        public WheelScene scene;
        public SpinWheel wheel;
        public SpinResult result;
        public Dictionary<string, GameObject> slices = new Dictionary<string, GameObject>();

        /// <summary>Slice name of each prize in SpinWheel.prizes order.</summary>
        public static readonly string[] Names = { "coin1", "gems", "coin2", "teflon", "organic", "instant", "jackpot", "spin" };

        /// <summary>
        /// Builds the wheel popup in the order its parts depend on. The map controller comes first,
        /// with audio. The SpinMore button gets a Label as child 0, where tests read the gem price.
        /// The scene is then wired, and the wheel shares the scene's spin and close buttons.
        /// </summary>
        public WheelRig()
        {
            MapController map = Host.Make<MapController>();
            map.audioMap = map.gameObject.AddComponent<AudioSource>();
            MapController.instance = map;

            scene = Host.Make<WheelScene>();
            Button more = Host.Part<Button>("SpinMore", scene.transform);
            Host.Part<Text>("Label", more.transform);
            Host.Part<Image>("Gem", more.transform);
            scene.spineMore = more;
            wheel = Host.Make<SpinWheel>("Wheel");
            wheel.gameObject.AddComponent<AudioSource>();
            // A straight curve from 0 to 1, so the wheel's easing follows time evenly.
            wheel.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            wheel.spineMore = more;
            scene.spinWheel = wheel;
            Host.Wire(scene, 9);
            wheel.spinButton = scene.spinButton;
            wheel.closeButton = scene.closeButton;
            Host.Wire(wheel);

            result = Host.Part<SpinResult>("Pointer");
            result.gameObject.AddComponent<AudioSource>();
            result.spinWheel = wheel;
            result.rewardsArray = new List<GameObject>();
            // For each prize, in Names order, this adds a display object to rewardsArray and a
            // wheel child of the same name tagged "slide". Both lists therefore line up with the
            // prizes by index.
            foreach (string name in Names)
            {
                GameObject shown = Host.Obj(name, result.transform, false);
                shown.AddComponent<DG.Tweening.DOTweenAnimation>();
                result.rewardsArray.Add(shown);
                GameObject slice = Host.Obj(name, wheel.transform);
                slice.tag = "slide";
                slices[name] = slice;
            }
            Host.Wire(result);

            // The scene wakes before the wheel, and 1.2 seconds of engine time let the start-up of
            // both run before any test acts.
            scene.gameObject.SetActive(true);
            EngineHost.Step();
            wheel.gameObject.SetActive(true);
            EngineHost.RunSeconds(1.2f);
        }

        /// <summary>Turns until the wheel stops, then reports the slice under the pointer as the physics would.</summary>
        public string Stop()
        {
            // Waits up to 25 seconds of engine time for the wheel to stop, and fails the test if
            // it does not.
            Assert.True(EngineHost.RunUntil(() => wheel.hasStopped, 25f));
            // Brings the rotation into the range 0 to below 360; for example, -30 becomes 330.
            float z = ((wheel.transform.eulerAngles.z % 360f) + 360f) % 360f;
            // Turns the rotation into the angle under the pointer, rounded to a multiple of 40.
            // For z = 330, (360 - 330) / 40 = 0.75, which rounds to 1 and gives 40. For z = 0 the
            // result is 360, which the final % 360 turns into 0.
            int angle = ((int)Math.Round((360f - z) / 40f) * 40) % 360;
            // The position of that angle in wheel.angles picks the prize name. If the angle is not
            // listed, IndexOf returns -1 and the indexing throws IndexOutOfRangeException.
            string name = Names[Array.IndexOf(wheel.angles, angle)];
            // Delivers the collision with the chosen slice straight to the detector's callback, in
            // place of a physics contact.
            DailyKit.Call(result, "OnCollisionStay2D", new Collision2D(slices[name]));
            return name;
        }
    }

    /// <summary>
    /// Snapshot of six counters, in this order: coins, gems, endless tickets, NotFire, DoubleCoin
    /// and FastCook; Prize uses the same order.
    /// </summary>
    static int[] Wallet()
    {
        return new[] { GameConstan.GetCoin(), GameConstan.GetGem(), SupportEndless.GetTicketEndless(),
            GameConstan.GetNumberNotFire(), GameConstan.GetNumberDoubleCoin(), GameConstan.GetNumberFastCook() };
    }

    /// <summary>What each slice pays by SpinWheel's rows, in Wallet order.</summary>
    static int[] Prize(string slice)
    {
        // Each slice credits one slot from LoadData's reward rows. The slot follows what a claim
        // is expected to credit, not the slice name: coin1 and jackpot add tickets, coin2 adds
        // coins, and spin adds gems.
        int[] p = new int[6];
        LoadData map = LoadData.instance;
        switch (slice)
        {
            case "coin1": p[2] = map.OnGetRewardItem("Coins"); break;
            case "gems": p[1] = map.OnGetRewardItem("Gems"); break;
            case "coin2": p[0] = map.OnGetRewardItem("TryAgain"); break;
            case "teflon": p[3] = map.OnGetRewardItem("Teflon"); break;
            case "organic": p[4] = map.OnGetRewardItem("EcoBooster"); break;
            case "instant": p[5] = map.OnGetRewardItem("InstantCook"); break;
            case "jackpot": p[2] = map.OnGetRewardItem("Heart"); break;
            case "spin": p[1] = map.OnGetRewardItem("Get1Gem"); break;
        }
        return p;
    }

    [Fact]
    public void WheelGivesTheFreeDailySpinsPrizeThenOffersGemSpinsAtTheTablesPrice()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        WheelRig rig = new WheelRig();
        // The second reward label is filled from the reward rows when the rig wakes.
        Assert.Equal("x500", rig.scene.txtSpinReward[1].text);

        // With no wait stored, the free spin is open and OnCheckTimeOpen reports no pending wait.
        MapController.instance.OnShowSpinWheel();
        Assert.True(rig.scene.wheel.activeSelf);
        Assert.True(rig.scene.spinButton.interactable);
        Assert.False(MapController.instance.OnCheckTimeOpen());

        // The test connects the spin button to Spin itself before pressing it.
        rig.scene.spinButton.onClick.AddListener(rig.wheel.Spin);
        rig.scene.spinButton.onClick.Invoke();
        string slice = rig.Stop();
        Assert.True(rig.result.popup.activeSelf);
        // The free spin records WheelDate. The claim then changes the six counters by exactly the
        // prize of the slice that won and by nothing else.
        Assert.True(PlayerPrefs.HasKey("WheelDate"));
        int[] before = Wallet();
        rig.scene.Claim();
        int[] after = Wallet(), prize = Prize(slice);
        for (int i = 0; i < before.Length; i++) Assert.Equal(before[i] + prize[i], after[i]);

        Assert.True(rig.scene.spineMore.gameObject.activeSelf);
        Assert.Equal("2", rig.scene.spineMore.transform.GetChild(0).GetComponent<Text>().text);
        // Adding 10 minus the current balance sets the gems to exactly 10, so the paid spin leaves
        // 8 and SpinTime becomes 3.
        GameConstan.AddGem(10 - GameConstan.GetGem());
        rig.scene.spineMore.onClick.Invoke();
        Assert.Equal(8, GameConstan.GetGem());
        Assert.Equal(3, PlayerPrefs.GetInt("SpinTime"));
        rig.Stop();
        rig.scene.Claim();
        // After that paid spin the price label reads 4; the next test stores SpinTime 4 and
        // expects 6.
        Assert.Equal("4", rig.scene.spineMore.transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void WheelRefusesAGemSpinWithoutTheGemsAndGivesTheFreeSpinAgainADayLater()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        // Times are stored as OLE Automation date numbers written with ToString: the last free
        // spin an hour ago, and the next free spin 23 hours ahead.
        PlayerPrefs.SetString("WheelDate", DateTime.Now.AddHours(-1).ToOADate().ToString());
        PlayerPrefs.SetString("WheelTime", DateTime.Now.AddHours(23).ToOADate().ToString());
        PlayerPrefs.SetInt("SpinTime", 4);
        WheelRig rig = new WheelRig();
        rig.scene.OpenWheel();
        // While the wait runs, the free spin button is hidden and the paid spin with SpinTime 4
        // costs 6 gems.
        Assert.False(rig.scene.spinButton.gameObject.activeSelf);
        Assert.Equal("6", rig.scene.spineMore.transform.GetChild(0).GetComponent<Text>().text);

        // Five gems are below that price, so nothing is spent, SpinTime stays 4 and the wheel does
        // not turn.
        GameConstan.AddGem(5);
        rig.scene.spineMore.onClick.Invoke();
        EngineHost.RunSeconds(1f);
        Assert.Equal(5, GameConstan.GetGem());
        Assert.Equal(4, PlayerPrefs.GetInt("SpinTime"));
        Assert.False(rig.wheel.spinning);

        // Moving both stored times more than a day back brings the free spin back and deletes
        // SpinTime.
        PlayerPrefs.SetString("WheelDate", DateTime.Now.AddHours(-25).ToOADate().ToString());
        PlayerPrefs.SetString("WheelTime", DateTime.Now.AddHours(-1).ToOADate().ToString());
        rig.scene.OpenWheel();
        Assert.True(rig.scene.spinButton.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("SpinTime"));
    }

    [Fact]
    public void WhenNoVideoComesTheWheelsAdSpinTakesItsLoadingCoverDown()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        MiscScene.Net(true);
        PlayerPrefs.SetString("WheelDate", DateTime.Now.AddHours(-1).ToOADate().ToString());
        PlayerPrefs.SetString("WheelTime", DateTime.Now.AddHours(23).ToOADate().ToString());
        // With SpinTime 1, the SpinMore button starts an ad spin that first shows the loadingAds
        // cover.
        PlayerPrefs.SetInt("SpinTime", 1);
        WheelRig rig = new WheelRig();
        rig.scene.OpenWheel();
        rig.scene.spineMore.onClick.Invoke();
        GameObject cover = (GameObject)Host.Get(rig.scene, "loadingAds");
        Assert.True(cover.activeSelf);
        // When no video arrives, the cover is down after six seconds of engine time.
        EngineHost.RunSeconds(6f);
        Assert.False(cover.activeSelf);
        MiscScene.Net(false);
    }


    [Fact]
    public void TheWheelsWaitSavedUnderOneRegionIsReadUnderAnother()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        CultureInfo region = CultureInfo.CurrentCulture;
        try
        {
            // Under de-DE the wheel saves its times with a comma as the decimal separator, for
            // example 1,5 where en-US writes 1.5; the second half reads the same values back under
            // en-US.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            WheelRig rig = new WheelRig();
            MapController.instance.OnShowSpinWheel();
            rig.scene.spinButton.onClick.AddListener(rig.wheel.Spin);
            rig.scene.spinButton.onClick.Invoke();
            rig.Stop();
            rig.scene.Claim();

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            MapController.instance.OnShowSpinWheel();
            Assert.False(rig.scene.spinButton.gameObject.activeSelf);
            // Right after a claim the remaining wait must be close to a full day: 24 × 3600 =
            // 86400 seconds, with a lower bound of 86000 to allow for elapsed time.
            Assert.InRange(rig.scene.onGetTimeLeft(), 86000, 86400);
        }
        finally
        {
            CultureInfo.CurrentCulture = region;
        }
    }

    // ---- achievements -----------------------------------------------------------------------

    static AchievementControl Achievements()
    {
        // Builds the achievement panel. The row prefab carries a RewardGemAchi gem icon, and each
        // is wired separately. The three frames let the control create its rows in gridView.
        AchievementData panel = Host.Make<AchievementData>();
        AchievementItem row = Host.Make<AchievementItem>("AchievementRow");
        Host.Set(row, "gemIcon", Host.Obj("Gem", row.transform, false).AddComponent<RewardGemAchi>().gameObject);
        Host.Wire(row.gameObject.GetComponent<AchievementItem>());
        Host.Wire(((GameObject)Host.Get(row, "gemIcon")).GetComponent<RewardGemAchi>());
        panel.prefabItemAchievement = row.gameObject;
        panel.gameObject.SetActive(true);
        AchievementControl control = Host.Wire(Host.Make<AchievementControl>());
        control.gridView.SetActive(true);
        control.gameObject.SetActive(true);
        EngineHost.RunFrames(3);
        return control;
    }

    /// <summary>
    /// Finds the row for a type among active and inactive children; returns null when no row has
    /// that type.
    /// </summary>
    static AchievementItem Row(AchievementControl control, AchievementType type)
    {
        foreach (AchievementItem item in control.gridView.GetComponentsInChildren<AchievementItem>(true))
            if (item.archivnetType == type) return item;
        return null;
    }

    [Fact]
    public void AchievementTierReachedByItsEventIsClaimedForItsGemsOnce()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        // Five decorate events recorded before the panel exists reach the first Type17 target,
        // 5/5, worth 5 gems, and put the row on the map's alert list.
        for (int i = 0; i < 5; i++) AchievementControl.AchievementDecorate();

        AchievementControl control = Achievements();
        AchievementItem decorate = Row(control, AchievementType.Type17);
        Assert.Equal("5/5", decorate.txtProcess.text);
        Assert.Equal("x5", decorate.txtReward.text);
        Assert.True(decorate.btnClaim.gameObject.activeSelf);
        Assert.Contains(decorate, LoadData.instance.listAchievementAlert);

        // The second claim adds nothing, so 5 gems show that the tier pays only once.
        decorate.ClickBtnClaim();
        decorate.ClickBtnClaim();
        Assert.Equal(5, GameConstan.GetGem());
        // After the claim settles, the row moves to the next target, 5/10, with no claim button,
        // and the completed tier count is 1.
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("5/10", decorate.txtProcess.text);
        Assert.False(decorate.btnClaim.gameObject.activeSelf);
        Assert.Equal(1, AchievementControl.GetLevelDoneAchiment(AchievementType.Type17));
    }

    [Fact]
    public void AchievementTiersAreClaimedInTurnAgainstTheTablesTargets()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        // A score of 12 covers the first two targets, 5 and 10, so the row is still claimable
        // after the first claim. The two claims pay 5 + 10 = 15 gems and leave 12/15.
        AchievementControl.AddScoreAchiment(AchievementType.Type17, 12);
        AchievementControl control = Achievements();
        AchievementItem decorate = Row(control, AchievementType.Type17);
        decorate.ClickBtnClaim();
        EngineHost.RunSeconds(1.5f);
        Assert.True(decorate.btnClaim.gameObject.activeSelf);
        decorate.ClickBtnClaim();
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(15, GameConstan.GetGem());
        Assert.Equal("12/15", decorate.txtProcess.text);
        Assert.False(decorate.btnClaim.gameObject.activeSelf);

        // Three more events bring the score to 15. After EngineHost.Reset the rebuilt panel still
        // reads 15/15, so the stored scores outlast the reset.
        for (int i = 0; i < 3; i++) AchievementControl.AchievementDecorate();
        EngineHost.Reset();
        DailyKit.Sound();
        DailyKit.Map();
        control = Achievements();
        decorate = Row(control, AchievementType.Type17);
        Assert.Equal("15/15", decorate.txtProcess.text);
        // The last tier pays 20 gems, from 15 to 35, and marks the row complete with no claim
        // button left.
        decorate.ClickBtnClaim();
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(35, GameConstan.GetGem());
        Assert.True(decorate.isComplete);
        Assert.False(decorate.btnClaim.gameObject.activeSelf);
    }

    // ---- daily tasks ------------------------------------------------------------------------

    static DailyTaskControl DailyGoals()
    {
        // Builds the daily goal panel: resource handle, data holder with a row prefab, a control
        // with its two btnActive objects, and canvases on the achievement and daily task roots.
        // The two frames let the control draw or load the day's tasks and fill its rows. Calling
        // this again rebuilds the panel and reruns that check.
        Host.Make<ResourceMapHandle>().gameObject.SetActive(true);
        DailyData data = Host.Make<DailyData>();
        DailyItem row = Host.Wire(Host.Make<DailyItem>("DailyRow"));
        data.prefabItemDailyGoal = row.gameObject;
        data.gameObject.SetActive(true);
        DailyTaskControl control = Host.Make<DailyTaskControl>();
        control.btnActive = new[] { Host.Obj("On", control.transform), Host.Obj("Off", control.transform) };
        Host.Wire(control);
        control.achivement.AddComponent<Canvas>();
        control.dailyTask.AddComponent<Canvas>();
        control.gridView.SetActive(true);
        control.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        return control;
    }

    /// <summary>
    /// Finds the row for a task type among active and inactive children; returns null when there is
    /// none.
    /// </summary>
    static DailyItem Task(DailyTaskControl control, DailyType type)
    {
        foreach (DailyItem item in control.gridView.GetComponentsInChildren<DailyItem>(true))
            if (item.dailyType == type) return item;
        return null;
    }

    /// <summary>
    /// Makes today's draw look already done: TimeDaily is now, DailyTask is set, the three drawn
    /// type ids are stored, and the easy task is marked Active.
    /// </summary>
    static void DrawnToday(int easy, int normal, int hard)
    {
        PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());
        PlayerPrefs.SetInt("DailyTask", 1);
        PlayerPrefs.SetInt("rEasy", easy);
        PlayerPrefs.SetInt("rNormal", normal);
        PlayerPrefs.SetInt("rHard", hard);
        PlayerPrefs.SetString("TaskEasyType" + easy, "Active");
    }

    [Fact]
    public void DailyTaskCountsItsEventAndPaysItsRewardThenOpensTheNextTier()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        DailyKit.Tables("LoadRewardHardTypeDailyGoal");
        GameSetting.isEndlessLv = false;
        // The tasks drawn are types 4, 13 and 22, and forty serve events fill Type4 to 40/40.
        DrawnToday(4, 13, 22);
        for (int i = 0; i < 40; i++) DailyTaskControl.OnAddScoreServeCustomer();

        DailyTaskControl control = DailyGoals();
        DailyItem easy = Task(control, DailyType.Type4);
        // One row for each tier.
        Assert.Equal(3, control.gridView.transform.childCount);
        Assert.Equal("40/40", easy.txtProcess.text);
        Assert.True(easy.btnClaim.gameObject.activeSelf);

        easy.ClickBtnClaim();
        EngineHost.RunSeconds(1.5f);
        // The reward of Type4 is read at index 3, so the test expects listDaily to be ordered by
        // type starting at Type1. Its coin value pays coins and its whisk value pays gems.
        DailyObject row = DailyTaskControl.listDaily[3];
        Assert.Equal(row.reward.coin, GameConstan.GetCoin());
        Assert.Equal(row.reward.whisk, GameConstan.GetGem());
        // Claiming the easy task marks it Done and makes the normal task of the draw Active.
        Assert.Equal("Done", PlayerPrefs.GetString("TaskEasyType4"));
        Assert.Equal("Active", PlayerPrefs.GetString("TaskNormalType13"));
        Assert.True(easy.isComplete);
        Assert.Equal(3, DailyTaskControl.GetLevelDoneDaily(DailyType.Type4));
    }

    [Fact]
    public void AnEndlessRunThatReachesTheAskedStageCompletesItsDailyTask()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        DailyKit.Tables("LoadRewardHardTypeDailyGoal");
        // The easy task of this draw is type 28, which the test expects to be completed by the
        // endless stage reached.
        DrawnToday(28, 39, 50);
        GameSetting.isEndlessLv = true;
        GameSetting.isFinish = 1;
        GameSetting.Current_Coins = 0;
        SupportEndless.indexRestaurant = 0;
        TutorialVipEndless.isTutorial = false;
        GameManage.instance = Host.Make<GameManage>();
        TopBar top = TopBar.instance = Host.Wire(Host.Make<TopBar>());
        UIDecorateControl.instace = Host.Make<UIDecorateControl>();
        UIDecorateControl.instace.boxDecorateFull = Host.Wire(Host.Make<UIEffectHandle>());
        MiscScene.Active(Host.Wire(Host.Make<EndlessManager>()));
        EngineHost.Step();
        // Each coin total is passed to the top bar in turn. After the three values the endless
        // level is 3.
        foreach (int coins in new[] { 120, 260, 460 })
        {
            GameSetting.Current_Coins = coins;
            top.updateProgressCoin();
        }
        // The endless flag is cleared before the panel is built; the stage already counted for
        // Type28 shows 3/3 and can be claimed, while Type39 still reads 0/5.
        GameSetting.isEndlessLv = false;
        Assert.Equal(3, SupportEndless.LevelEndless);

        DailyTaskControl control = DailyGoals();
        DailyItem easy = Task(control, DailyType.Type28);
        Assert.Equal("3/3", easy.txtProcess.text);
        Assert.True(easy.btnClaim.gameObject.activeSelf);
        Assert.Equal("0/5", Task(control, DailyType.Type39).txtProcess.text);
        Assert.True(control.OnCheckTaskActive(DailyType.Type28));
    }

    [Fact]
    public void DailyTasksAreDrawnOncePerDayOneOfEachTierAndANewDayStartsOver()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Map();
        DailyKit.Tables("LoadRewardHardTypeDailyGoal");
        PlayerPrefs.SetInt("Levels", 20);
        DailyTaskControl control = DailyGoals();
        // With level 20, the draw picks one id from each tier's set, and every picked type has an
        // unlockAt of at most 20.
        int easy = PlayerPrefs.GetInt("rEasy"), normal = PlayerPrefs.GetInt("rNormal"), hard = PlayerPrefs.GetInt("rHard");
        Assert.Contains(easy, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37 });
        Assert.Contains(normal, new[] { 10, 11, 12, 13, 14, 15, 16, 17, 18, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48 });
        Assert.Contains(hard, new[] { 19, 20, 21, 22, 23, 24, 25, 26, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59 });
        foreach (int id in new[] { easy, normal, hard })
            Assert.True(Array.Find(DailyTaskControl.listDaily, d => (int)d.dailyType == id).unlockAt <= 20);
        Assert.Equal("Active", PlayerPrefs.GetString("TaskEasyType" + easy));
        Assert.Equal(3, control.gridView.transform.childCount);

        // Rebuilding on the same day keeps the drawn ids and the score already recorded.
        DailyTaskControl.AddScoreDaily((DailyType)easy, 5);
        DailyGoals();
        Assert.Equal(easy, PlayerPrefs.GetInt("rEasy"));
        Assert.Equal(5, DailyTaskControl.GetScoreDaily((DailyType)easy));

        // A TimeDaily from yesterday starts a new draw: the score is reset, TimeDaily is set to
        // today, and the panel shows three rows again.
        PlayerPrefs.SetString("TimeDaily", DateTime.Now.AddDays(-1).ToString());
        control = DailyGoals();
        Assert.Equal(0, DailyTaskControl.GetScoreDaily((DailyType)easy));
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("TimeDaily")).Date);
        Assert.Equal(3, control.gridView.transform.childCount);
    }

    // ---- daily reward box of the shop -------------------------------------------------------

    [Fact]
    public void DailyRewardBoxOpensAfterTwoWinsPaysFromItsTableAndWaitsForTomorrow()
    {
        Host.Fresh();
        DailyKit.Sound();
        DailyKit.Tables("LoadDailyRewardIAP");
        // The box becomes available at two total wins and not at one.
        ShopManager.totalWinLevel = 1;
        Assert.False(DailyRewardManager.Instance.HasDailyReward());
        ShopManager.totalWinLevel = 2;
        Assert.True(DailyRewardManager.Instance.HasDailyReward());

        ShopManager shop = Host.Make<ShopManager>();
        shop.uiDailyReward = Host.Make<UIDailyReward>();
        shop.boostShopController = Host.Make<BoostShopControler>();
        shop.boostShopController.listItemBoostShop = new List<ItemBoostShop>();
        // The shop needs its daily reward UI and a boost controller with an empty item list; the
        // sale button gets an Image, then one second lets the shop enable the daily reward button.
        Host.Wire(shop);
        Button sale = (Button)Host.Get(shop, "btnRotationSale");
        sale.image = sale.gameObject.AddComponent<Image>();
        shop.gameObject.SetActive(true);
        EngineHost.RunSeconds(1f);
        Button open = (Button)Host.Get(shop, "btnDailyReward");
        Assert.True(open.enabled);

        open.onClick.Invoke();
        ModelReward table = DataManager.Instance.rewardDailyRewardIAP;
        // Counter gains in the same order as the table fields on the next line, with the two
        // boosts that start at 3 reduced by 3.
        int[] paid = { GameConstan.GetCoin(), GameConstan.GetGem(), GameConstan.GetNumberBoostStopTime() - 3,
            GameConstan.GetNumberCupcake(), GameConstan.GetNumberBoostServeFast() - 3, GameConstan.GetNumberNotFire(),
            GameConstan.GetNumberDoubleCoin(), GameConstan.GetNumberFastCook() };
        int[] amounts = { table.coin, table.whisk, table.boostIce, table.boostCake, table.boostServe, table.boostPan, table.boostX2, table.boostTime };
        int given = 0;
        // Counters that stayed at 0 are skipped. Exactly one counter may change, and it must
        // change by the table amount for that reward.
        for (int i = 0; i < paid.Length; i++)
        {
            if (paid[i] == 0) continue;
            Assert.Equal(amounts[i], paid[i]);
            given++;
        }
        Assert.Equal(1, given);
        // Claiming moves the next reward to tomorrow at midnight and resets the win count; even
        // two new wins give no reward until then, and the button is disabled within a second.
        Assert.Equal(DateTime.Now.Date.AddDays(1), TimeUtils.OnGetTimeDailyRewardIAP());
        Assert.Equal(0, ShopManager.totalWinLevel);
        ShopManager.totalWinLevel = 2;
        Assert.False(DailyRewardManager.Instance.HasDailyReward());
        EngineHost.RunSeconds(1f);
        Assert.False(open.enabled);
    }
}
