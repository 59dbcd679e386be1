/*
 * Runs the burger restaurant's levels and the win, loss, offer, pause and restart rules every
 * restaurant shares, in a hosted engine. Each test resets statics and prefs with PlayScene.Fresh
 * and picks a level through the map's button or GameplayScene.Level. It then builds scene 3's
 * kitchen with PlayScene.Burger, advances frames with EngineHost, and asserts on popups,
 * Time.timeScale, GameSetting statics and prefs read back by ReloadPrefs. Kitchen.PlayUntil plays
 * for the player: each frame until its condition holds, Cook makes at most one tap, chosen from
 * the wanted orders and the pan and dish states GameManage keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing the burger restaurant (levels 1-15, scene 3) and the rules every restaurant shares:
/// a level chosen on the map, played through GameManage, FoodManage, DragButton, DragOderFood and
/// PlayerController, and ended by GameWin or GameLost.
/// </summary>
public class PlayBurgerTests
{
    [Fact]
    public void ALevelChosenOnTheMapIsPlayedToAWinThatTheMapReadsBack()
    {
        // Fresh comes first so that the map, the button click and the level read below all start
        // from reset statics and prefs.
        PlayScene.Fresh();
        MapController map = PlayScene.Map();
        // Clicking the unlocked level 1 in class 1 loads that level's settings into GameSetting
        // and its order list into IndexFood before the level screen opens.
        PlayScene.LevelButton(1, 1, true).ClickButton();
        // Half a second of frames lets the level screen appear before it is checked.
        EngineHost.RunSeconds(0.5f);
        Assert.True(map.levelScreen.activeSelf);
        // GameSetting now holds level 1's values: isFinish 1, TIME_LEVEL 110, CUS_NUM 5, STAR1 25;
        // the coin check after the win leans on that 25.
        Assert.Equal((1, 110, 5, 25), (GameSetting.isFinish, GameSetting.TIME_LEVEL, GameSetting.CUS_NUM, GameSetting.STAR1));
        Assert.Equal(7, IndexFood.listOrderFood.Count);
        map.levelScreen.GetComponent<LevelScreen>().ClickPlay();
        // ClickPlay loads scene 3, the burger restaurant, and the load is given 5 s of frames.
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 5f));

        Kitchen k = PlayScene.Burger();
        // PlayUntil cooks and serves for up to 200 s of game time until the win popup shows.
        Assert.True(k.PlayUntil(() => k.Win.gameObject.activeSelf, 200f));
        EngineHost.RunSeconds(1f);
        // A second after the win, IndexFood's order list holds 2 entries instead of the 7 read on
        // the map.
        Assert.Equal(2, IndexFood.listOrderFood.Count);
        // The coins cover the STAR1 target of 25, and at least one tip was counted.
        Assert.True(GameSetting.Current_Coins >= 25 && GameSetting.numTip > 0);
        int earned = GameSetting.Current_Coins;
        // Prefs are written and read back, so the asserts below see what the next start of the
        // game sees.
        PlayScene.ReloadPrefs();
        // Winning level 1 opens level 2, records 1 under LevelUp1, saves exactly the coins held at
        // the win, adds one star and leaves the 3 hearts untouched.
        Assert.Equal(2, GameConstan.GetLevelOpen());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(earned, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetStar());
        Assert.Equal(3, GameConstan.GetHeart());

        // Great leaves the win popup; two frames let scene 2, the map, load.
        k.Manage.Great();
        EngineHost.RunFrames(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ALevelLostAtTimeOutTakesAHeartAndLeavesTheNextLevelClosed()
    {
        // Nothing is cooked in level 1 class 2, so its clock runs out and the more-time offer has
        // to appear within 120 s.
        PlayScene.Fresh();
        GameplayScene.Level(1, 2);
        Kitchen k = PlayScene.Burger();
        Assert.True(EngineHost.RunUntil(() => k.TimeBuy.gameObject.activeSelf, 120f));
        // While the offer is open the game is held with Time.timeScale at 0.
        Assert.Equal(0f, Time.timeScale);
        // Declining the extra time ends the level, and the lost popup follows within 5 s.
        k.TimeBuy.ClickClose();
        Assert.True(EngineHost.RunUntil(() => k.Lost.gameObject.activeSelf, 5f));
        EngineHost.RunSeconds(1f);
        PlayScene.ReloadPrefs();
        // The loss costs one of the three hearts and saves nothing else: level 2 stays closed, no
        // LevelUp1 key is written and no coins are kept.
        Assert.Equal(2, GameConstan.GetHeart());
        Assert.Equal(1, GameConstan.GetLevelOpen());
        Assert.False(PlayerPrefs.HasKey("LevelUp1"));
        Assert.Equal(0, GameConstan.GetCoin());
        k.Lost.BackMap();
        EngineHost.RunFrames(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheMapRefusesALockedLevelALevelWithoutHeartsAndAHigherClassBeforeLevel15()
    {
        PlayScene.Fresh();
        MapController map = PlayScene.Map();
        // TIME_LEVEL is zeroed so the check at the end can show that none of the refused clicks
        // loaded a level's settings.
        GameSetting.TIME_LEVEL = 0;
        // Zeroed so that the value written by the heartless click below can be seen.
        GameConstan.LevelUnlockWhenNoHeart = 0;
        // A locked button (unlock false) is refused; the only trace checked is the untouched
        // TIME_LEVEL at the end.
        PlayScene.LevelButton(2, 1, false).ClickButton();
        // With no hearts, the unlocked level 1 opens the top bar's heart shop and records 1, the
        // level tried, in LevelUnlockWhenNoHeart.
        PlayerPrefs.SetInt("PlayerHeart", 0);
        PlayScene.LevelButton(1, 1, true).ClickButton();
        Assert.True(TopBarMap.instance.buyHeart.activeSelf);
        Assert.Equal(1, GameConstan.LevelUnlockWhenNoHeart);
        PlayerPrefs.SetInt("PlayerHeart", 3);
        // With hearts restored, level 1 in class 2 without LevelUp15 set brings up the popup about
        // completing the first 15 levels.
        PlayScene.LevelButton(1, 2, true).ClickButton();
        Assert.True(CanvasPopupMap.intance.popupComplete15level.activeSelf);
        // With LevelUp15 set, the star tutorial marked seen and LevelUp3 at 3, level 3 in class 4
        // opens the no-job popup and not the level screen.
        PlayerPrefs.SetInt("LevelUp15", 1);
        PlayerPrefs.SetInt("TutorialEnterStar1", 1);
        PlayerPrefs.SetInt("LevelUp3", 3);
        PlayScene.LevelButton(3, 4, true).ClickButton();
        Assert.True(map.popupNotJob.activeSelf);
        EngineHost.RunSeconds(0.5f);
        Assert.False(map.levelScreen.activeSelf);
        Assert.Equal(0, GameSetting.TIME_LEVEL);

        // The FREE_HOUR infinite heart lets a level open even at zero hearts.
        PlayerPrefs.SetInt("PlayerHeart", 0);
        TimerHeart.heartInfinite = HEART_INFINITE.FREE_HOUR;
        PlayScene.LevelButton(2, 1, true).ClickButton();
        EngineHost.RunSeconds(0.5f);
        Assert.True(map.levelScreen.activeSelf);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(1, 3)]
    [InlineData(3, 3)]
    public void EachGoalOfTheBurgerLevelsIsWonByReachingItsTarget(int level, int cls)
    {
        // Each case is one kind of goal; the shared setup leaves the level's own settings to
        // decide which checks apply below.
        PlayScene.Fresh();
        GameplayScene.Level(level, cls);
        Kitchen k = PlayScene.Burger();
        Assert.True(k.PlayUntil(() => k.Win.gameObject.activeSelf, 200f));
        // LevelCoin decides what the first-star target STAR1 is measured against: coins earned or
        // customers served.
        Assert.True((GameSetting.LevelCoin() ? GameSetting.Current_Coins : GameSetting.Current_Cus) >= GameSetting.STAR1);
        // Timer levels are won when the clock reaches 0; the others when all CUS_NUM customers
        // have come, as GameManage.num_customer counts them.
        if (GameSetting.LevelTimer())
        {
            Assert.Equal(0, GameSetting.TIME_LEVEL);
        }
        else
        {
            Assert.Equal(GameSetting.CUS_NUM, GameManage.num_customer);
        }
    }

    [Fact]
    public void AMissedGoalOffersMoreCustomersOrMoreTimeForGems()
    {
        PlayScene.Fresh();
        GameplayScene.Level(1, 1);
        Kitchen k = PlayScene.Burger();
        // Nothing is cooked, so the goal is missed and the more-customers offer appears, allowed
        // up to 400 s.
        Assert.True(EngineHost.RunUntil(() => k.CusBuy.gameObject.activeSelf, 400f));
        // With no gems the buy opens the in-app purchase confirmation, and the offer stays open
        // behind it.
        k.CusBuy.ClickBuy();
        Assert.True(k.CusBuy.gameObject.activeSelf);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ConfirmPopupIAP>());
        // With 10 gems the buy costs 2 (10 − 2 = 8), closes the offer and sets the customer count
        // shown to 3.
        GameConstan.AddGem(10);
        k.CusBuy.ClickBuy();
        Assert.False(k.CusBuy.gameObject.activeSelf);
        Assert.Equal(8, GameConstan.GetGem());
        Assert.Equal("3", k.Top.txtCUS_NUM.text);
        // The three bought customers arrive, and GameManage's CountCus reaches 3 within 30 s.
        Assert.True(EngineHost.RunUntil(() => k.Manage.CountCus == 3, 30f));

        // Second half: the timer level's more-time offer, bought with exactly its 2-gem price.
        PlayScene.Fresh();
        GameplayScene.Level(1, 2);
        k = PlayScene.Burger();
        Assert.True(EngineHost.RunUntil(() => k.TimeBuy.gameObject.activeSelf, 120f));
        GameConstan.AddGem(2);
        k.TimeBuy.ClickBuy();
        Assert.Equal(0, GameConstan.GetGem());
        // Buying lifts the pause the offer set, putting timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
        EngineHost.RunSeconds(5f);
        // Five seconds after the purchase the clock reads 25, and the level has not been lost.
        Assert.Equal(25, GameSetting.TIME_LEVEL);
        Assert.False(k.Lost.gameObject.activeSelf);
    }

    /// <summary>
    /// A shipped level of each rule, its rule broken as a player would: a patty left to burn (level 2
    /// class 3, goal 8), a burger thrown in the bin (level 2 class 2, goal 7), a customer left to go
    /// (level 1 class 3, goal 3). The fix offer names the fault; paid, play goes on; declined, the
    /// level is lost and a heart is taken.
    /// </summary>
    [Theory]
    [InlineData(2, 3, "ui_95", false)]
    [InlineData(2, 2, "ui_96", false)]
    [InlineData(1, 3, "ui_97", false)]
    [InlineData(2, 3, "ui_95", true)]
    [InlineData(2, 2, "ui_96", true)]
    [InlineData(1, 3, "ui_97", true)]
    public void BreakingAShippedLevelsRuleOffersAFixThatResumesPlayWhenPaidAndLosesTheLevelWhenDeclined(int level, int cls, string fault, bool pay)
    {
        // Each case plays a shipped level whose rule is then broken by the taps below; fault is
        // the localization key of the fix offer's title.
        PlayScene.Fresh();
        GameplayScene.Level(level, cls);
        // The fix price is set to 20 gems, so the paid path ends at 25 − 20 = 5 gems.
        GameSetting.priceBuyNSC1 = 20;
        Kitchen k = PlayScene.Burger();
        EngineHost.RunSeconds(1f);
        // The burn and bin faults both start a bun and a patty; for the burn nothing more is
        // tapped, so the patty stays on the pan past its cooking time.
        if (fault != "ui_97")
        {
            k.Tap(k.Bun);
            k.Tap(k.Meat);
        }
        // For the bin fault the patty is given TimeMeat plus half a second, moved onto the bun and
        // topped with tomato, and then the first dish is tapped twice, the sequence this test uses
        // to throw the burger away.
        if (fault == "ui_96")
        {
            EngineHost.RunSeconds(GameSetting.TimeMeat + 0.5f);
            k.Tap(k.Pans[0]);
            k.Tap(k.Tomato);
            k.Tap(k.Dishes[0]);
            k.Tap(k.Dishes[0]);
        }
        // The customer fault needs no taps at all: the waiting customer is simply left. Whatever
        // the fault, the offer must show within 90 s and pause the game.
        Assert.True(EngineHost.RunUntil(() => k.FixError.gameObject.activeSelf, 90f));
        Assert.Equal(0f, Time.timeScale);
        // The title is the fault's localized text with its placeholder filled by a line break.
        Assert.Equal(string.Format(LocalizationText.GetText(fault), "\n"), k.FixError.txtTile.text);
        if (!pay)
        {
            // Declined: the level is lost, the top bar's error icon shows, and one heart of three
            // is taken.
            k.FixError.Closed();
            Assert.True(EngineHost.RunUntil(() => k.Lost.gameObject.activeSelf, 5f));
            Assert.True(((GameObject)Host.Get(k.Top, "iconError")).activeSelf);
            Assert.Equal(2, GameConstan.GetHeart());
            return;
        }
        // The first try with no gems leaves the offer open behind the purchase confirmation.
        k.FixError.ClickUsed();
        EngineHost.RunSeconds(1f);
        Assert.True(k.FixError.gameObject.activeSelf);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ConfirmPopupIAP>());
        // With 25 gems, the second try pays 20 and closes the offer.
        GameConstan.AddGem(25);
        k.FixError.ClickUsed();
        EngineHost.RunSeconds(1f);
        Assert.False(k.FixError.gameObject.activeSelf);
        Assert.Equal(5, GameConstan.GetGem());
        // Play resumes: the state is back to playing and the clock counts down over the next 3 s,
        // with no loss and no heart taken.
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        int time = GameSetting.TIME_LEVEL;
        EngineHost.RunSeconds(3f);
        Assert.True(GameSetting.TIME_LEVEL < time);
        Assert.False(k.Lost.gameObject.activeSelf);
        Assert.Equal(3, GameConstan.GetHeart());
    }

    [Fact]
    public void TheFixOfferTappedTwiceWhileItClosesChargesItsPriceOnce()
    {
        PlayScene.Fresh();
        GameplayScene.Level(1, 3);
        GameSetting.priceBuyNSC1 = 20;
        Kitchen k = PlayScene.Burger();
        // Level 1 class 3 breaks its customer rule with no taps, so the offer comes up on its own.
        Assert.True(EngineHost.RunUntil(() => k.FixError.gameObject.activeSelf, 90f));
        // Two frames let the offer settle before it is tapped.
        EngineHost.RunFrames(2);
        GameConstan.AddGem(45);
        // Two taps in the same frame; the gem count shows a single charge of 20 (45 − 20 = 25).
        k.FixError.ClickUsed();
        k.FixError.ClickUsed();
        EngineHost.RunSeconds(1f);
        Assert.False(k.FixError.gameObject.activeSelf);
        Assert.Equal(25, GameConstan.GetGem());
    }

    [Theory]
    [InlineData(1, 4)]
    [InlineData(200, 18)]
    [InlineData(230, 20)]
    public void ALostLevelIsSkippedForGemsIntoItsRestaurantsUpgradeKitchen(int level, int upgradeScene)
    {
        // The level is built as level 1 class 1, then Num_Levels and the Levels pref are moved to
        // the case's level so that the loss and the skip act on that level.
        PlayScene.Fresh();
        GameplayScene.Level(1, 1);
        Kitchen k = PlayScene.Burger();
        GameSetting.Num_Levels = level;
        PlayerPrefs.SetInt("Levels", level);
        // GameOver loses the level directly; a second later one heart has gone.
        k.Manage.GameOver();
        EngineHost.RunSeconds(1f);
        Assert.Equal(2, GameConstan.GetHeart());
        // A skip price of 10 against 12 gems leaves 2.
        GameSetting.gemSkipGame = 10;
        GameConstan.AddGem(12);
        k.Lost.ButtonSkip();
        PlayScene.ReloadPrefs();
        Assert.Equal(2, GameConstan.GetGem());
        // The skip counts as passing the level: the next one opens and LevelUp for this level
        // reads 1.
        Assert.Equal(level + 1, GameConstan.GetLevelOpen());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp" + level));
        EngineHost.RunFrames(2);
        // The upgrade kitchen loaded follows the level's restaurant: level 1 goes to scene 4, 200
        // to 18 and 230 to 20.
        Assert.Equal(upgradeScene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseHoldsTheClockResumeRunsItAndLeavingCostsAHeart()
    {
        PlayScene.Fresh();
        GameplayScene.Level(1, 1);
        Kitchen k = PlayScene.Burger();
        // Three seconds of play, so the clock has moved before the pause.
        EngineHost.RunSeconds(3f);
        k.Manage.PauseGame();
        Assert.True(k.Pause.gameObject.activeSelf);
        // Five seconds of paused frames must leave TIME_LEVEL exactly where it was.
        int time = GameSetting.TIME_LEVEL;
        EngineHost.RunSeconds(5f);
        Assert.Equal(time, GameSetting.TIME_LEVEL);
        k.Pause.ContinusGame();
        EngineHost.RunSeconds(3f);
        Assert.False(k.Pause.gameObject.activeSelf);
        // After ContinusGame the clock runs again, below the value held during the pause.
        Assert.True(GameSetting.TIME_LEVEL < time);

        // Leaving from pause goes through the leave confirmation: it is built and wired here,
        // activated, and confirmed with BackMap, which loads the map and takes a heart.
        k.Manage.PauseGame();
        k.Pause.ClickBackMap();
        LostHeart leave = Host.Wire(Host.Make<LostHeart>());
        leave.gameObject.SetActive(true);
        leave.BackMap();
        EngineHost.RunFrames(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, GameConstan.GetHeart());
    }

    [Fact]
    public void RestartReloadsTheLevelInTheSceneOfItsRestaurant()
    {
        PlayScene.Fresh();
        GameplayScene.Sound();
        // Each value starts a restaurant's range of levels: 1, 16, 41, 71 and 101 as the class
        // summaries give them, then every 30 after.
        foreach (int level in new[] { 1, 16, 41, 71, 101, 131, 161, 191, 221 })
        {
            GameplayScene.Level(level, 1);
            // TIME_LEVEL is zeroed and doubleCoin set before ResetGame, so a clock above 0 and a
            // cleared doubleCoin afterwards show that the level was read again and the boost
            // dropped.
            GameSetting.TIME_LEVEL = 0;
            GameConstan.doubleCoin = true;
            Host.Wire(Host.Make<PauseGameControll>()).ResetGame();
            EngineHost.RunFrames(1);
            // The reloaded scene must be the one LevelScreen gives for that level.
            Assert.Equal(LevelScreen.GetSceneGamePlay(level), SceneManager.GetActiveScene().buildIndex);
            Assert.True(GameSetting.TIME_LEVEL > 0);
            Assert.False(GameConstan.doubleCoin);
        }
    }

    /// <summary>
    /// One burger kitchen as scene 3 holds it, plus the taps of a player who cooks what the customers
    /// at the counter ask for.
    /// </summary>
    internal sealed class Kitchen : GameplayKitchen
    {
        /// <summary>
        /// Pans and Dishes are indexed like GameManage's Round_Pan and ListDish_Bugger arrays, so
        /// index i matches the state keys "Meat"+i and "Bugger"+i.
        /// </summary>
        public FoodManage Food;
        public DragButton Bun, Meat, Cheese, Lettuce, Tomato, Bacon;
        public DragButton[] Pans;
        public DragOderFood[] Dishes;
        public DragOderFood Soda;

        /// <summary>Runs frames, cooking and serving as a player would, until done or maxSeconds.</summary>
        public bool PlayUntil(Func<bool> done, float maxSeconds)
        {
            return EngineHost.RunUntil(() =>
            {
                // done is checked before cooking, so no tap is made once the end condition holds,
                // and there is at most one Cook per frame.
                if (done())
                {
                    return true;
                }
                Cook();
                return false;
            }, maxSeconds);
        }

        /// <summary>
        /// Dish i's state from GameManage's dictionary; Cook counts 0 as a free dish, 1 as withBun,
        /// 2 as plainReady and 9 as cheeseReady.
        /// </summary>
        int DishState(int i) => Manage.SetState_ListDish_Bugger["Bugger" + i];
        /// <summary>
        /// Pan i's state; Cook counts 1 as cooking and 0 as a free pan.
        /// </summary>
        int PanState(int i) => Manage.SetState_Round_Pan["Meat" + i];

        /// <summary>
        /// One tap, as a player would make it: serve a dish or a drink someone wants, move a cooked
        /// patty onto a bun, add cheese for a cheeseburger, or start a bun and a patty for a burger
        /// still wanted. Does nothing when nothing is to be done.
        /// </summary>
        public void Cook()
        {
            // The steps run in priority order and each returns after its one tap, so serving comes
            // first and finished food never waits behind new cooking.
            List<int> wanted = Wanted();
            // The loop bounds come from GameSetting's pan and dish counts, which have to stay
            // within the arrays Burger built (4 of each by default).
            int dishes = GameSetting.Dish_Bugger_Num, pans = GameSetting.Round_Pan_Num;
            for (int i = 0; i < dishes; i++)
            {
                // The first dish in index order holding a wanted food id is served.
                if (Dishes[i].idFood != 0 && wanted.Contains(Dishes[i].idFood))
                {
                    Tap(Dishes[i]);
                    return;
                }
            }
            // The drink is served only once it holds id 8 and someone wants 8.
            if (Soda.idFood == 8 && wanted.Contains(8))
            {
                Tap(Soda);
                return;
            }
            // A cooked patty is moved only while some dish holds a bare bun to take it.
            int withBun = Enumerable.Range(0, dishes).Count(i => DishState(i) == 1);
            for (int i = 0; i < pans; i++)
            {
                if (Pans[i].MeatCompletel && withBun > 0)
                {
                    Tap(Pans[i]);
                    return;
                }
            }
            int plainReady = Enumerable.Range(0, dishes).Count(i => DishState(i) == 2);
            int cheeseReady = Enumerable.Range(0, dishes).Count(i => DishState(i) == 9);
            // Cheese goes on when a plain burger is ready, more id 2 orders wait than
            // cheeseburgers exist, and id 1 orders do not claim every plain burger; e.g. wanted
            // [1, 2] with one plain burger and none with cheese: 1 > 0 and 1 < 2, so cheese.
            if (plainReady > 0 && wanted.Count(id => id == 2) > cheeseReady && wanted.Count(id => id == 1) < plainReady + 1)
            {
                Tap(Cheese);
                return;
            }
            // A new bun is started while wanted burgers of either id outnumber those ready or
            // waiting on a bun, and a dish is free; e.g. wanted [1, 1, 2] against one bare bun: 3
            // > 1, so another bun.
            int burgers = wanted.Count(id => id == 1 || id == 2);
            if (burgers > plainReady + cheeseReady + withBun && Enumerable.Range(0, dishes).Any(i => DishState(i) == 0))
            {
                Tap(Bun);
                return;
            }
            // A patty is started only while fewer patties cook than bare buns wait and a pan is
            // free, so no patty is cooked with no bun to go to.
            int cooking = Enumerable.Range(0, pans).Count(i => PanState(i) == 1);
            if (cooking < withBun && Enumerable.Range(0, pans).Any(i => PanState(i) == 0))
            {
                Tap(Meat);
            }
        }
    }

    /// <summary>
    /// What the scenes hold for a level: the map's level button (scene 2) and the gameplay scene of
    /// the burger restaurant (scene 3), on the parts every gameplay scene shares (<see cref="GameplayScene"/>).
    /// </summary>
    internal static class PlayScene
    {
        /// <summary>
        /// An empty engine and a player past the tutorials that would stop play, with the statics a
        /// level reads set as the boot and the map leave them (combo timing and rewards as the
        /// SingleParams row gives them, the plist's ad counters at their defaults, a 3-heart cap,
        /// no decoration bonus, no boost chosen).
        /// </summary>
        public static void Fresh()
        {
            GameplayScene.Fresh("TutorialBacon", "TutorialBurn", "TutorialCustomer", "TutorialTrash", "TutorialCombo",
                "TutorialCustomerAngry", "TutorialNoel", "TutorialTimeBar", "TutorialUseCake", "TutorialBoostHappyHour",
                "TutorialBoostGroceries", "TutorialWatchVideo", "TutorialLevel6", "TutorialLost", "TutorialUpgrade", "TutorialDay1");
            // The tutorial flags are static and are cleared so that no tutorial takes over a
            // test's taps.
            TutorialController.isTutorial = TutorialRestaurant1.isTutorial = TutorialBurn.isTutorial = TutorialNoel.isTutorial = false;
            TutorialVipEndless.isTutorial = TutorialBoostGamePlay.isTutorial = TutorialCustomer.isTutorial = TutorialTrash.isTutorial = false;
            TutorialRes2.isTutorial = TutorialRes3.isTutorial = TutorialRes4.isTutorial = TutorialRes6.isTutorial = false;
            TutorialRes7.isTutorial = TutorialRes8.isTutorial = TutorialRes9.isTutorial = false;
            NotFireBoost.isUsedFromPause = BoostDoubleCoin.isUsedFromPause = BoostFastCook.isUsedFromPause = false;
            IndexFood.isCall = true;
            MenuController.AdsCounter = 5;
            MenuController.SPCounter = 4;
            GameConstan.maxHeart = 3;
            GameSetting.timeCoutCombo = 3f;
            GameSetting.rewardCombo3 = 10;
            GameSetting.rewardCombo4 = 20;
            GameSetting.rewardCombo5 = 30;
            GameSetting.PercentTotalCoin = GameSetting.PercentTotalWisk = GameSetting.WiskEarnDecorate = 0;
            TutorialMap.isTutorialMap = false;
            GameSetting.unlock_aLl_level = false;
        }

        /// <summary>A component that is present but not running (its object is active for coroutines).</summary>
        public static T Idle<T>(string name) where T : Behaviour
        {
            // The object is created inactive and the component disabled before activation, so its
            // OnEnable, Start and Update do not run while the object stays active.
            GameObject go = Host.Obj(name, null, false);
            T c = go.AddComponent<T>();
            c.enabled = false;
            go.SetActive(true);
            return c;
        }

        /// <summary>
        /// The map (scene 2) as a level button uses it: the map controller (present, not running) with
        /// its level screen and "no job" popup, the data reader, the top bar's heart shop and the
        /// popup canvas.
        /// </summary>
        public static MapController Map()
        {
            GameplayScene.Sound();
            // The object named Canvas is the one LevelButton looks up by name, so Map has to be
            // called before LevelButton.
            GameObject canvas = Host.Obj("Canvas");
            LoadData.instance = Host.Make<LoadData>();
            MapController map = Idle<MapController>("Map");
            map.levelScreen = Host.Make<LevelScreen>().gameObject;
            map.popupNotJob = Host.Obj("PopupNotJob", canvas.transform, false);
            // These statics are set so that the button's code reaches this map, its data reader
            // and the top bar through their instance fields.
            MapController.instance = map;
            TopBarMap.instance = Host.Make<TopBarMap>();
            TopBarMap.instance.buyHeart = Host.Obj("BuyHeart", canvas.transform, false);
            GameplayScene.Add<CanvasPopupMap>("CanvasPopupMap", canvas.transform).popupComplete15level = Host.Obj("PopupComplete15", canvas.transform, false);
            return map;
        }

        /// <summary>A level button of the map, with the class the map gives it (stars earned + 1).</summary>
        public static DragSelectLevel LevelButton(int level, int cls, bool unlock)
        {
            // The button is built inactive so that every field is set before its components wake
            // on SetActive.
            GameObject button = Host.Obj("Level" + level, GameObject.Find("Canvas").transform, false);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            DragSelectLevel select = button.AddComponent<DragSelectLevel>();
            select.idLevel = level;
            select.idClass = cls;
            select.unlock = unlock;
            button.SetActive(true);
            return select;
        }

        /// <summary>PlayerPrefs written to disk and read back, as the next start of the game reads them.</summary>
        public static void ReloadPrefs()
        {
            // One frame runs first, then the data path is set again, so the prefs are saved and
            // read back from it.
            EngineHost.RunFrames(1);
            EngineHost.SetPersistentDataPath(Application.persistentDataPath);
        }


        /// <summary>
        /// The burger gameplay scene for the level GameSetting holds: the shared scene with the
        /// burger kitchen's stations, enabled at the end as a loaded scene is.
        /// </summary>
        public static Kitchen Burger(int pans = 4, int dishes = 4, int customers = 8)
        {
            // Build makes the shared scene with room for the given customers; its canvas stays
            // inactive until the stations are in place.
            Kitchen k = GameplayScene.Build<Kitchen>(customers);
            Host.Obj("Panel", k.Canvas.transform);
            Stations(k, pans, dishes);
            // Activating last wakes all the components together, as a loaded scene does.
            k.Canvas.SetActive(true);
            return k;
        }

        /// <summary>
        /// FoodManage with the ingredient stations (DragButton), the round pans with their patty and
        /// cooking clock (TimeCooking), the burger dishes (DragOderFood), the drink machine and glass,
        /// the order bubbles and served-dish prefabs, and the stock IndexFood keeps.
        /// </summary>
        static void Stations(Kitchen k, int pans, int dishes)
        {
            GameManage m = k.Manage;
            GameObject kitchen = k.Kitchen.gameObject;
            kitchen.AddComponent<IndexFood>();
            FoodManage food = k.Food = kitchen.AddComponent<FoodManage>();
            food.Trash = GameplayScene.Add<SkeletonGraphic>("Trash", kitchen.transform);
            food.tutorialDecorate = Host.Obj("TutorialDecorate", kitchen.transform, false);
            food.tutorialGamePlay = GameplayScene.Prefab("TutorialGamePlay");
            food.List_Burger = new Sprite[5];

            // The bun, meat and soda machine stations start active; cheese, lettuce, tomato and
            // bacon start inactive, and their objects are also handed to FoodManage.
            k.Bun = Station("Bun", DragButton.Function.Bun1, kitchen.transform, out food.imgBun, true);
            k.Meat = Station("Meat", DragButton.Function.Meat, kitchen.transform, out food.imgMeat, true);
            k.Cheese = Station("Cheese", DragButton.Function.Chesse, kitchen.transform, out food.imgCheese, false);
            k.Lettuce = Station("Lettuce", DragButton.Function.Lectuce, kitchen.transform, out food.imgLettuce, false);
            k.Tomato = Station("Tomato", DragButton.Function.Tomato, kitchen.transform, out food.imgTomato, false);
            k.Bacon = Station("Bacon", DragButton.Function.Bacon, kitchen.transform, out food.imgBacon, false);
            food.Chesse = k.Cheese.gameObject;
            food.Lettuce = k.Lettuce.gameObject;
            food.Tomato = k.Tomato.gameObject;
            food.Bacon = k.Bacon.gameObject;

            // The pan arrays on GameManage, FoodManage and the kitchen are sized alike, and
            // PanMeatID ties each pan button to its index and its "Meat" state key.
            m.Round_Pan = new GameObject[pans];
            m.Clock_Round = new GameObject[pans];
            m.Meat = new Image[pans];
            food.Meat = new SkeletonGraphic[pans];
            k.Pans = new DragButton[pans];
            for (int i = 0; i < pans; i++)
            {
                GameObject pan = Host.Obj("RoundPan" + i, kitchen.transform, false);
                Host.Obj("NoFire", pan.transform, false);
                DragButton b = pan.AddComponent<DragButton>();
                b.FoodID = DragButton.Function.PanMeat;
                b.PanMeatID = i;
                food.Meat[i] = GameplayScene.Add<SkeletonGraphic>("MeatSpine", pan.transform, false);
                m.Meat[i] = GameplayScene.Add<Image>("Meat", pan.transform, false);
                m.Clock_Round[i] = Clock("Clock", pan.transform, TimeCooking.FoodOption.Meat).gameObject;
                m.Round_Pan[i] = pan;
                k.Pans[i] = b;
            }

            // The dishes work the same way: each DragOderFood's PanMeatID is its slot in
            // ListDish_Bugger and in the "Bugger"+i state key.
            m.ListDish_Bugger = new GameObject[dishes];
            m.Bugger = new Image[dishes];
            food.SpineBurger = new SkeletonGraphic[dishes];
            k.Dishes = new DragOderFood[dishes];
            for (int i = 0; i < dishes; i++)
            {
                GameObject dish = Host.Obj("DishBurger" + i, kitchen.transform, false);
                Host.Obj("X2", dish.transform, false);
                DragOderFood d = dish.AddComponent<DragOderFood>();
                d._listFoodOrder = DragOderFood.ListFood.BurgerOrder;
                d.PanMeatID = i;
                food.SpineBurger[i] = GameplayScene.Add<SkeletonGraphic>("BurgerSpine", dish.transform, false);
                m.Bugger[i] = dish.AddComponent<Image>();
                m.ListDish_Bugger[i] = dish;
                k.Dishes[i] = d;
            }

            GameObject soda = Host.Obj("Soda", kitchen.transform, false);
            k.Soda = soda.AddComponent<DragOderFood>();
            k.Soda._listFoodOrder = DragOderFood.ListFood.Coke;
            k.Soda.glassSpine = GameplayScene.Add<SkeletonGraphic>("GlassSpine", soda.transform);
            k.Soda.machineSpine = GameplayScene.Add<SkeletonGraphic>("MachineSpine", soda.transform);
            TimeCooking glass = Clock("Clock", soda.transform, TimeCooking.FoodOption.Coke);
            glass.img = soda.AddComponent<Image>();
            m.Soda = soda;
            m.ClockCoke = glass.gameObject;
            // The machine button is kept only for its tap, so its image is discarded.
            Station("SodaMachine", DragButton.Function.Coke, kitchen.transform, out Image _, true);
            // AllClockCook lists every pan clock first and the drink clock last.
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            // Bubble layouts of combos 1-7: how many items each asks for.
            food.List_Food_Order = GameplayScene.Bubbles(new[] { 1, 1, 2, 2, 2, 3, 3 });
            // Six flying serve objects driven by MoveOrder1.
            food.List_Food = GameplayScene.Flyers<MoveOrder1>(6);
        }

        static DragButton Station(string name, DragButton.Function id, Transform parent, out Image image, bool active)
        {
            GameObject go = Host.Obj(name, parent, active);
            image = go.AddComponent<Image>();
            DragButton b = go.AddComponent<DragButton>();
            b.FoodID = id;
            return b;
        }

        static TimeCooking Clock(string name, Transform parent, TimeCooking.FoodOption option)
        {
            GameObject go = Host.Obj(name, parent, false);
            TimeCooking clock = go.AddComponent<TimeCooking>();
            clock._foodOption = option;
            clock.imgClock = GameplayScene.Add<Image>("Clock", Host.Obj("Dial", go.transform).transform);
            clock.imgClockEmpty = GameplayScene.Add<Image>("Empty", go.transform);
            clock.imgClockFull = GameplayScene.Add<Image>("Full", go.transform);
            clock.audio = go.AddComponent<AudioSource>();
            // fastCook is not public, so Host.Set writes it by name.
            Host.Set(clock, "fastCook", Host.Obj("FastCook", go.transform, false));
            return clock;
        }
    }
}
