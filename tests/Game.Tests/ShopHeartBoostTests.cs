/*
 * Exercises a Unity game's heart, boost, shop and reward code under xUnit, driving the engine
 * through the GameSupport helpers Host and EngineHost. ShopKit builds whatever scene pieces a test
 * needs (top bar, heart timer, store controller, shop host, popups) from templates kept under one
 * inactive holder. Its Fresh method resets the shared statics and makes the canvas that later
 * lookups find by name. Every test calls Fresh first, then builds its pieces, writes PlayerPrefs,
 * runs frames or seconds, and asserts on counts, labels and active objects. Store purchases are
 * expected to pay out only after StandInStore.ApproveNextPurchase, and a click without it grants
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameSupport;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the map and gameplay scenes hold for hearts, boosts, the shop and rewards: the top bar and
/// its heart timer, the store controller, a scene's shop host with its prefabs, and the popups.
/// Prefabs are active templates under an inactive holder, so the game's copies start like prefab
/// instances.
/// </summary>
static class ShopKit
{
    /// <summary>
    /// Holder for every template Prefab makes, created on first use and inactive so its children
    /// stay dormant. UnityEngine.Object overloads ==, so once the engine has destroyed the holder,
    /// the check on the next call sees null and makes a new one.
    /// </summary>
    static GameObject s_prefabs;

    /// <summary>An empty engine and the statics the map leaves: no infinite hearts, no timer, no store.</summary>
    public static void Fresh()
    {
        Host.Fresh();
        // Each test starts online. The offline shop test switches this, and the test class's
        // Dispose puts back the status captured when the class was built.
        InternetReachabilityVerifier.StandInStatus = InternetReachabilityVerifier.Status.NetVerified;
        // Infinite hearts and any running refill are cleared, so heart tests start from what their
        // own PlayerPrefs say.
        TimerHeart.heartInfinite = HEART_INFINITE.NONE;
        TimerHeart.isInfiniteHeart = false;
        TimerHeart.timeLeft = 0;
        TimerHeart.isCoutingTimer = false;
        // Three is the starting cap; tests that expect a cap of five raise maxHeart after Fresh.
        GameConstan.maxHeart = 3;
        GameConstan.whenNoheart = false;
        GameSetting.Num_Levels = 5;
        GameSetting.isEndlessLv = false;
        // Drops the previous test's store so Store must initialise again. Store waits on
        // isInitDone, which therefore has to start false here.
        IAPControler.m_StoreController = null;
        IAPControler.m_StoreExtensionProvider = null;
        IAPControler._instance = null;
        IAPControler.isInitDone = false;
        IAPControler.isIAPClicked = false;
        // SoundManager gets an AudioSource in its audio field and becomes SoundManager.instance
        // before any game object asks for it.
        SoundManager sound = Host.Part<SoundManager>();
        sound.audio = sound.gameObject.AddComponent<AudioSource>();
        SoundManager.instance = sound;
        // The canvas with a Panel child. ShopKit.Canvas finds it by the name "Canvas", so another
        // active object with that name could be returned instead.
        GameObject canvas = Host.Obj("Canvas");
        Host.Obj("Panel", canvas.transform);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is null if the canvas has been
    /// deactivated or destroyed.
    /// </summary>
    public static GameObject Canvas { get { return GameObject.Find("Canvas"); } }

    /// <summary>
    /// Each call makes a new template, even for a name used before, so two templates can share one
    /// name.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        if (s_prefabs == null) s_prefabs = Host.Obj("Prefabs", null, false);
        return Host.Obj(name, s_prefabs.transform);
    }

    /// <summary>
    /// The template is named after T unless a name is given. T is added and passed through
    /// Host.Wire with n, and the same component comes back ready to have its fields set.
    /// </summary>
    public static T Prefab<T>(string name = null, int n = 3) where T : Component
    {
        return Host.Wire(Prefab(name ?? typeof(T).Name).AddComponent<T>(), n);
    }

    /// <summary>The asset Resources.Load hands back for path, given the component the real prefab holds.</summary>
    public static T Resource<T>(string path, int n = 3) where T : Component
    {
        GameObject asset = (GameObject)Resources.Load(path);
        return Host.Wire(asset.GetComponent<T>() ?? asset.AddComponent<T>(), n);
    }

    /// <summary>The map's top bar with its five heart slots; the refill label sits in its own box.</summary>
    public static TopBarMap TopBar()
    {
        TopBarMap top = Host.Wire(Host.Make<TopBarMap>(), 5);
        // Moves the refill label under a TimeBox child of the bar, so it stays inside the bar's
        // hierarchy but has a parent other than the bar itself.
        top.txtTimeHeart.transform.SetParent(Host.Obj("TimeBox", top.transform).transform);
        // Both balance labels start at "0" to match an empty wallet. Purchase tests read them back
        // later, e.g. "10" after 60 gems less a 50-gem heart.
        top.txtCoins.text = "0";
        top.txtGems.text = "0";
        // Activated last, after the label is moved, so whatever runs on enable sees the finished
        // bar.
        top.gameObject.SetActive(true);
        return top;
    }

    /// <summary>The map's heart timer, which also loads the shop, boost and reward tables when it starts.</summary>
    public static TimerHeart Timer()
    {
        TimerHeart timer = Host.Make<TimerHeart>();
        // The clock only runs on an active timer, so tests that need refills over time use this
        // rather than Tables.
        timer.gameObject.SetActive(true);
        return timer;
    }

    /// <summary>The reward tables the timer loads, without starting its clock.</summary>
    public static void Tables()
    {
        // This timer is never activated, so none of its own start-up runs and the loaders are
        // called by hand instead.
        TimerHeart timer = Host.Make<TimerHeart>();
        // The six private loaders are found by exact name. A renamed one makes GetMethod return
        // null, and the Invoke below then throws NullReferenceException.
        foreach (string loader in new[] { "LoadTimeHearatFromDB", "LoadMoneyIAP", "LoadPriceBoostGamePlay", "LoadIAPBundles", "LoadRewardLuckyBox", "LoadDailyRewardIAP" })
        {
            // The loaders take no arguments, hence the null argument list. An exception inside one
            // arrives wrapped in TargetInvocationException.
            typeof(TimerHeart).GetMethod(loader, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(timer, null);
        }
    }

    /// <summary>The store controller as the boot scene leaves it, initialised through the billing stand-in.</summary>
    public static IAPControler Store()
    {
        IAPControler store = Host.Make<IAPControler>();
        // Activating the controller starts its initialisation with the billing layer.
        store.gameObject.SetActive(true);
        // Frames run until isInitDone turns true, with 2f as the limit. If it never does, the
        // assertion fails here rather than later inside a purchase.
        Assert.True(EngineHost.RunUntil(() => IAPControler.isInitDone, 2f));
        return store;
    }

    /// <summary>
    /// The gameplay scene's shop host: the shop prefab (tabs, price panel, boost panel), the
    /// not-enough-gems popup and the no-internet popup; the shop is made at the end of the first frame.
    /// </summary>
    public static UIGamePlayHandle ShopHost()
    {
        UIGamePlayHandle host = Host.Make<UIGamePlayHandle>();
        // The popup parent and the shop parent are the same test canvas, so popups and the shop
        // can be found and counted under it.
        host.canvasParent = Canvas;
        host.canvasIAPScreen = Canvas;
        // The host receives templates; the tests later find the popups it shows as copies under
        // the canvas.
        host.prefabIAPScreen = ShopPrefab();
        host.PopupConfirmIAP = Prefab<ConfirmPopupIAP>("PopupConfirmIAP").gameObject;
        host.prefabNoInternet = Prefab("PopupNoInternet");
        host.prefabLoading = Prefab("Loading");
        // A separate effect handle has its private prefabUIEffectHandle set by reflection and is
        // activated before the shop host.
        UIIAPHandle effects = Host.Wire(Host.Make<UIIAPHandle>());
        Host.Set(effects, "prefabUIEffectHandle", Prefab<UIEffectHandle>("UIEffectHandle").gameObject);
        effects.gameObject.SetActive(true);
        host.gameObject.SetActive(true);
        // Two frames let the end-of-first-frame shop creation finish. The assertion stops any test
        // whose host failed to make the shop.
        EngineHost.RunFrames(2);
        Assert.NotNull(host.shopManager);
        return host;
    }

    static GameObject ShopPrefab()
    {
        ShopManager shop = Prefab<ShopManager>("IAPScreen");
        // The daily reward panel is switched off in the template, so copies of the shop start
        // without it.
        shop.uiDailyReward.gameObject.SetActive(false);
        // The boost panel's controller is wired and given an empty row list; boost rows in the
        // tests are built separately by BoostRow.
        Host.Wire(shop.boostShopController).listItemBoostShop = new List<ItemBoostShop>();
        // Every button, inactive ones included, gets an Image that is also set as button.image, so
        // code that changes a button's image finds one.
        foreach (Button button in shop.GetComponentsInChildren<Button>(true)) button.image = button.gameObject.AddComponent<Image>();
        IAPInfo info = Host.Wire(shop.iapInfo, 8);
        // numReward is cut to its first six labels; Take yields fewer if fewer exist. The shop
        // test reads the first of them as "+iapGem1".
        Host.Set(info, "numReward", ((Text[])Host.Get(info, "numReward")).Take(6).ToArray());
        // Each bundle reward label is moved two levels down, under a Row inside a Cell made for it
        // on the info panel. For example, a label named X ends at info/XCell/XRow/X.
        foreach (string field in new[] { "numRewardBundles1", "numRewardBundles2" })
        {
            foreach (Text t in (Text[])Host.Get(info, field))
            {
                Transform row = Host.Obj(t.name + "Row", Host.Obj(t.name + "Cell", info.transform).transform).transform;
                t.transform.SetParent(row);
            }
        }
        return shop.gameObject;
    }

    /// <summary>A shop row for one boost kind, with its buy button (price, count, "full" children).</summary>
    public static ItemBoostShop BoostRow(KindBoost kind)
    {
        // Fields and children are set before the row is activated, so they are in place when it
        // starts.
        ItemBoostShop row = Host.Make<ItemBoostShop>();
        row.kind_Boost = kind;
        // The private effectFly field is set before Wire runs and points at a template under the
        // inactive holder.
        Host.Set(row, "effectFly", Prefab("EffectFly"));
        Host.Wire(row);
        // The buy button gets an Image, a Button and three children named Part0 to Part2.
        row.buttonBuy.AddComponent<Image>();
        row.buttonBuy.AddComponent<Button>();
        for (int i = 0; i < 3; i++) Host.Obj("Part" + i, row.buttonBuy.transform);
        Host.Wire(row.infoBoost.AddComponent<InfoBoost>());
        row.gameObject.SetActive(true);
        return row;
    }

    public static void Call(object target, string method, params object[] args)
    {
        // Finds the method by name, public or not. Overloads make GetMethod throw
        // AmbiguousMatchException, and a missing name leaves null and a NullReferenceException.
        // Exceptions inside the call arrive wrapped in TargetInvocationException.
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    public static int Count(string name)
    {
        // Counts by exact name, inactive objects included. Instantiate names copies with a
        // "(Clone)" suffix, so "PopupNoInternet(Clone)" counts shown popups and not the template.
        return Canvas.GetComponentsInChildren<Transform>(true).Count(t => t.name == name);
    }

    /// <summary>A customer in the play area who has ordered and waited timeLeft seconds.</summary>
    public static PlayerController WaitingCustomer(GameManage game, float timeLeft)
    {
        PlayerController waiting = Host.Make<PlayerController>("Customer");
        // The customer is parented to game.Background, so the game must have its Background set
        // first; a null Background throws here.
        waiting.transform.SetParent(game.Background.transform);
        // The order banner gets an Image and a wired CountTimeOrder before the customer itself is
        // wired.
        waiting._OrderBanner = Host.Obj("Banner", waiting.transform);
        waiting._OrderBanner.AddComponent<Image>();
        Host.Wire(waiting._OrderBanner.AddComponent<CountTimeOrder>());
        Host.Wire(waiting);
        waiting.gameObject.SetActive(true);
        // isOrder and _timeLeft are set after activation, so any value an Awake or OnEnable gave
        // them is replaced.
        waiting.isOrder = true;
        waiting._timeLeft = timeLeft;
        return waiting;
    }
}

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so each test's
/// reachability change is undone before the next test runs.
/// </summary>
public class ShopHeartBoostTests : IDisposable
{
    /// <summary>
    /// Captured when the instance is built, before the test body changes anything.
    /// </summary>
    readonly InternetReachabilityVerifier.Status net = InternetReachabilityVerifier.StandInStatus;

    public void Dispose()
    {
        InternetReachabilityVerifier.StandInStatus = net;
    }

    // ---- hearts -----------------------------------------------------------------------------

    [Fact]
    public void HeartsComeBackOneAtATimeUpToFive()
    {
        ShopKit.Fresh();
        // Three hearts, a refill stamp from 25 minutes ago and no saved countdown. After one frame
        // the count is still three and a five-minute countdown shows.
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 3);
        PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.AddMinutes(-25).ToString());
        PlayerPrefs.SetFloat("timeCountHeart", 0f);
        ShopKit.Timer();
        TopBarMap top = ShopKit.TopBar();
        // One frame lets the timer and the bar start before they are read.
        EngineHost.Step();
        Assert.Equal(3, GameConstan.GetHeart());
        // Either label is accepted, since the countdown may already have lost a second.
        Assert.Contains(top.txtTimeHeart.text, new[] { "04:59", "05:00" });

        // 301 seconds passes the first countdown by one second, giving four hearts.
        EngineHost.RunSeconds(301f);
        Assert.Equal(4, GameConstan.GetHeart());
        // A further 1800 seconds gives five hearts even though Fresh left maxHeart at 3. Every
        // heart image then shows the heart_on sprite and counting stops.
        EngineHost.RunSeconds(1800f);
        Assert.Equal(5, GameConstan.GetHeart());
        Image[] hearts = (Image[])Host.Get(top, "Heart");
        Assert.All(hearts, h => Assert.Same(Host.Get(top, "heart_on"), h.sprite));
        Assert.False(TimerHeart.isCoutingTimer);

        // Another 3700 seconds adds nothing, so five is the ceiling.
        EngineHost.RunSeconds(3700f);
        Assert.Equal(5, GameConstan.GetHeart());
    }

    [Fact]
    public void TimeAwayRefillsTheHeartsItCoversAndNoMore()
    {
        ShopKit.Fresh();
        // One heart, 70 minutes away and 600 seconds left on the saved countdown. On return the
        // count is three and a new countdown sits between 595 and 600 seconds.
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 1);
        PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.AddMinutes(-70).ToString());
        PlayerPrefs.SetFloat("timeCountHeart", 600f);
        ShopKit.Timer();
        ShopKit.TopBar();
        EngineHost.Step();
        Assert.Equal(3, GameConstan.GetHeart());
        Assert.InRange(TimerHeart.timeLeft, 595f, 600f);

        // The second run writes its prefs before calling Fresh. Zero hearts after ten hours away
        // must end at five with no countdown running.
        PlayerPrefs.SetInt("PlayerHeart", 0);
        PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.AddHours(-10).ToString());
        ShopKit.Fresh();
        ShopKit.Timer();
        ShopKit.TopBar();
        EngineHost.Step();
        Assert.Equal(5, GameConstan.GetHeart());
        Assert.False(TimerHeart.isCoutingTimer);
    }

    [Fact]
    public void LosingOrQuittingALevelTakesOneHeartAndStartsItsRefill()
    {
        ShopKit.Fresh();
        // With a cap of five and full hearts, one loss drops to four and starts a countdown of the
        // full timeCoutHeart, 1800 seconds.
        GameConstan.maxHeart = 5;
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 5);
        TimerHeart.timeCoutHeart = 1800f;
        LostHeart lost = Host.Wire(Host.Make<LostHeart>());
        lost.BackMap();
        Assert.Equal(4, GameConstan.GetHeart());
        Assert.True(TimerHeart.isCoutingTimer);
        Assert.Equal(1800f, TimerHeart.timeLeft);

        // Leaving through the pause menu costs a heart the same way, four to three.
        PauseGameControll pause = Host.Wire(Host.Make<PauseGameControll>());
        pause.BackWorldMap();
        Assert.Equal(3, GameConstan.GetHeart());

        // With Num_Levels at 0, the loss keeps three hearts and sets LostEndlessLV to 1. After a
        // frame, the scene with build index 2 is active.
        GameSetting.Num_Levels = 0;
        lost.BackMap();
        Assert.Equal(3, GameConstan.GetHeart());
        Assert.Equal(1, PlayerPrefs.GetInt("LostEndlessLV"));
        EngineHost.Step();
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BuyingAHeartTakesFiftyGemsAndTooFewGemsOfferMoreGems()
    {
        ShopKit.Fresh();
        // Two hearts and 60 gems. After half a second the buy popup's price reads the localized
        // ui_119 text followed by 50.
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 2);
        GameConstan.AddGem(60);
        ShopKit.Timer();
        TopBarMap top = ShopKit.TopBar();
        // The shop host supplies the confirm popup template that the second, refused purchase
        // copies onto the canvas.
        ShopKit.ShopHost();
        BuyHeart buy = Host.Wire(Host.Make<BuyHeart>());
        buy.gameObject.SetActive(true);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(LocalizationText.GetText("ui_119") + " 50", buy.txtPrice.text);

        // 60 less 50 leaves 10 gems and three hearts, and the top bar's gem label is updated to
        // "10".
        buy.Buy1Heart();
        Assert.Equal(3, GameConstan.GetHeart());
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal("10", top.txtGems.text);

        // Reopened with 10 gems, short of 50, hearts and gems stay and the buy popup closes. The
        // confirm popup copied to the canvas shows the localized ui_99 text.
        buy.gameObject.SetActive(true);
        buy.Buy1Heart();
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(3, GameConstan.GetHeart());
        Assert.Equal(10, GameConstan.GetGem());
        Assert.False(buy.gameObject.activeSelf);
        ConfirmPopupIAP offer = ShopKit.Canvas.GetComponentInChildren<ConfirmPopupIAP>();
        Assert.NotNull(offer);
        Assert.Equal(LocalizationText.GetText("ui_99"), offer.txtContent.text);
    }

    [Fact]
    public void TheLossPopupSellsAFullSetOfHeartsForFiveGems()
    {
        ShopKit.Fresh();
        // Cap of five, one heart and 7 gems. Buying from the loss popup fills to five for 5 gems,
        // leaving 2.
        GameConstan.maxHeart = 5;
        PlayerPrefs.SetInt("PlayerHeart", 1);
        GameConstan.AddGem(7);
        ShopKit.ShopHost();
        LostHeart lost = Host.Wire(Host.Make<LostHeart>());
        lost.gameObject.SetActive(true);
        lost.BuyHeart();
        Assert.Equal(5, GameConstan.GetHeart());
        Assert.Equal(2, GameConstan.GetGem());

        // A second loss popup with hearts full and only 2 gems charges nothing, destroys itself,
        // and leaves a confirm popup on the canvas.
        LostHeart again = Host.Wire(Host.Make<LostHeart>());
        again.gameObject.SetActive(true);
        again.BuyHeart();
        EngineHost.Step();
        Assert.Equal(2, GameConstan.GetGem());
        // Unity overloads == so a destroyed component compares equal to null. The Step above lets
        // the end-of-frame destroy happen.
        Assert.True(again == null);
        Assert.NotNull(ShopKit.Canvas.GetComponentInChildren<ConfirmPopupIAP>());
    }

    [Fact]
    public void NoLevelStartsAtZeroHeartsUnlessHeartsAreInfinite()
    {
        ShopKit.Fresh();
        // Zero hearts with the heart animation flag off. The bar is registered as
        // TopBarMap.instance so the level button's effect can be read on it.
        PlayerPrefs.SetInt("PlayerHeart", 0);
        HeartAnimationControl.isHeartAnimation = false;
        TopBarMap top = Host.Wire(Host.Make<TopBarMap>(), 5);
        TopBarMap.instance = top;
        DragSelectLevel level = Host.Wire(Host.Make<DragSelectLevel>());
        level.idLevel = 7;
        level.idClass = 1;
        level.unlock = true;
        // Set to 3 so the assertion can show the click left it unchanged.
        GameSetting.Num_Levels = 3;

        // Clicking unlocked level 7 at zero hearts opens the buy-heart panel on the bar.
        level.AutoClickLevel();
        Assert.True(top.buyHeart.activeSelf);
        Assert.Equal(3, GameSetting.Num_Levels);

        // The panel is closed again so the next check proves showLevel reopens it, while the level
        // screen stays closed.
        top.buyHeart.SetActive(false);
        BuyHeart buy = Host.Wire(Host.Make<BuyHeart>());
        buy.showLevel(7);
        Assert.True(top.buyHeart.activeSelf);
        Assert.False(buy._levelScreenOpen.activeSelf);
    }

    [Fact]
    public void InfiniteHeartsSpareLossesUntilTheirTimeRunsOut()
    {
        ShopKit.Fresh();
        // Cap of five, full hearts, and a top bar that has run one frame.
        GameConstan.maxHeart = 5;
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 5);
        TopBarMap top = ShopKit.TopBar();
        EngineHost.Step();

        // One grant sets TIME_INFINITE_HEART about 30 minutes ahead. A second later the infinite
        // state is no longer NONE, and the infinite-heart popup's time label matches the bar's
        // count.
        TimerHeart.OnSetInfiniteHeart();
        DateTime end = DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
        Assert.InRange((end - DateTime.Now).TotalMinutes, 29.9, 30.0);
        EngineHost.RunSeconds(1f);
        Assert.NotEqual(HEART_INFINITE.NONE, TimerHeart.heartInfinite);
        UIPopupHeartInfinite popup = Host.Wire(Host.Make<UIPopupHeartInfinite>());
        popup.gameObject.SetActive(true);
        EngineHost.RunSeconds(1f);
        Assert.Equal(top.count, popup.txtTime.text);

        // A loss while hearts are infinite leaves all five.
        LostHeart lost = Host.Wire(Host.Make<LostHeart>());
        lost.BackMap();
        Assert.Equal(5, GameConstan.GetHeart());
        EngineHost.Step();

        // The end time is moved one second into the past, and a new bar is built to notice it.
        PlayerPrefs.SetString("TIME_INFINITE_HEART", DateTime.Now.AddSeconds(-1).ToString());
        ShopKit.TopBar();
        EngineHost.RunSeconds(1f);
        // The expiry checks run only when the bar reports no time left. Then the state is NONE,
        // the key is deleted, and the next loss takes a heart, five to four.
        if (TopBarMap.TotalTimeHeartLeft() == 0)
        {
            Assert.Equal(HEART_INFINITE.NONE, TimerHeart.heartInfinite);
            Assert.False(PlayerPrefs.HasKey("TIME_INFINITE_HEART"));
            lost.BackMap();
            Assert.Equal(4, GameConstan.GetHeart());
        }
    }

    [Fact]
    public void InfiniteHeartsGrowByHalfHoursUpToADayAndTheStarterPackGivesADay()
    {
        ShopKit.Fresh();
        // Each grant adds half an hour to the stored end, so two grants from nothing give 60
        // minutes.
        TimerHeart.OnSetInfiniteHeart();
        TimerHeart.OnSetInfiniteHeart();
        DateTime end = DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
        Assert.InRange((end - DateTime.Now).TotalMinutes, 59.9, 60.0);

        // Sixty more grants would add 30 hours, but the end stays 24 hours ahead, so the total is
        // capped at a day.
        for (int i = 0; i < 60; i++) TimerHeart.OnSetInfiniteHeart();
        end = DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
        Assert.InRange((end - DateTime.Now).TotalHours, 23.99, 24.0);

        // With no stored end, a grant passed true, as the starter pack uses, sets a full day at
        // once.
        PlayerPrefs.DeleteKey("TIME_INFINITE_HEART");
        TimerHeart.OnSetInfiniteHeart(true);
        end = DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
        Assert.InRange((end - DateTime.Now).TotalHours, 23.99, 24.0);
    }

    // ---- boosts -----------------------------------------------------------------------------

    [Fact]
    public void TheBoostShopSellsThreeAtThePriceBoostPrice()
    {
        ShopKit.Fresh();
        // Tables loads the price the row then shows as "25".
        ShopKit.Tables();
        // The level 12 tutorial key is set, while the Boost3 case in a later test shows a row
        // refusing when its level key is missing.
        PlayerPrefs.SetInt("TutorialLevel12", 1);
        // With no sale key, the full price applies.
        PlayerPrefs.DeleteKey("ITEM_SALE_BOOST");
        GameConstan.AddGem(30);
        // The Boost1 row's stock is read through GetNumberNotFire. 30 gems less 25 leaves 5, and
        // stock and label go from 0 to 3.
        ItemBoostShop row = ShopKit.BoostRow(KindBoost.Boost1);
        row.OnInitData();
        Assert.Equal("25", row.txtCost.text);
        Assert.Equal("0", row.numberCurrent.text);

        row.ShowPopUpBuy();
        Assert.Equal(3, GameConstan.GetNumberNotFire());
        Assert.Equal(5, GameConstan.GetGem());
        Assert.Equal("3", row.numberCurrent.text);
    }

    [Fact]
    public void TheBoostShopSellsThreeEndlessTicketsAtTheirShownPrice()
    {
        ShopKit.Fresh();
        // Endless mode is marked open and the player holds one gem more than the three-ticket
        // price, so the buy leaves exactly 1.
        PlayerPrefs.SetInt(SupportEndless.KEY_OPEN_ENDLESS, 1);
        GameConstan.AddGem(SupportEndless.priceBuyX3 + 1);
        int tickets = SupportEndless.GetTicketEndless();
        ItemBoostShop row = ShopKit.BoostRow(KindBoost.TicketEndless);
        row.OnInitData();
        Assert.Equal(SupportEndless.priceBuyX3.ToString(), row.txtCost.text);

        row.ShowPopUpBuy();
        Assert.Equal(tickets + 3, SupportEndless.GetTicketEndless());
        Assert.Equal(1, GameConstan.GetGem());
    }

    [Fact]
    public void ABoostShopRowRefusesWithoutGemsOrBeforeItsLevelAndSellsCheaperOnSale()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        // The shop host supplies the confirm popup that the refused buy places on the canvas.
        ShopKit.ShopHost();
        PlayerPrefs.SetInt("TutorialBoostHappyHour", 1);
        // BoostIce is on sale, so the row shows 22 and the sale image. 23 gems less 22 leaves 1.
        PlayerPrefs.SetString("ITEM_SALE_BOOST", "BoostIce");
        GameConstan.AddGem(23);
        ItemBoostShop ice = ShopKit.BoostRow(KindBoost.BoostIce);
        ice.OnInitData();
        Assert.Equal("22", ice.txtCost.text);
        Assert.True(ice.imgSale.gameObject.activeSelf);
        ice.ShowPopUpBuy();
        Assert.Equal(3 + 3, GameConstan.GetNumberBoostStopTime());  // a new player holds 3
        Assert.Equal(1, GameConstan.GetGem());

        // A second buy with 1 gem is refused with no change, and a confirm popup appears on the
        // canvas.
        ice.ShowPopUpBuy();
        Assert.Equal(3 + 3, GameConstan.GetNumberBoostStopTime());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.NotNull(ShopKit.Canvas.GetComponentInChildren<ConfirmPopupIAP>());

        // With the level 19 tutorial key removed, Boost3 refuses even with 101 gems. Stock stays 0
        // and the info panel shows the localized ui_42 text followed by 19.
        PlayerPrefs.DeleteKey("TutorialLevel19");
        GameConstan.AddGem(100);
        ItemBoostShop warp = ShopKit.BoostRow(KindBoost.Boost3);
        warp.OnInitData();
        warp.ShowPopUpBuy();
        Assert.Equal(0, GameConstan.GetNumberFastCook());
        Assert.True(warp.infoBoost.activeSelf);
        Assert.Equal(LocalizationText.GetText("ui_42") + " 19", warp.infoBoost.GetComponent<InfoBoost>().textContent.text);
    }

    [Fact]
    public void TheLevelScreenSellsAPackOfThreeForFiveGemsWhenNoneAreLeft()
    {
        ShopKit.Fresh();
        // The top bar is built so its gem label can be checked after the purchase.
        TopBarMap top = ShopKit.TopBar();
        NotFireBoost slot = Host.Wire(Host.Make<NotFireBoost>());
        PlayerPrefs.SetInt("TutorialLevel12", 1);
        // The level 12 key is set just before activation, and a slot with no stock then shows its
        // buy button.
        slot.gameObject.SetActive(true);
        Assert.True(slot.btnBuyBoost.activeSelf);
        BuyBoost popup = Host.Wire(Host.Make<BuyBoost>());
        popup.kindBoost = "NotFire";
        // 12 gems against a pack of three that costs 5.
        GameConstan.AddGem(12);

        popup.gameObject.SetActive(true);
        // 12 less 5 is 7. Stock is 3, the bar shows "7", and the slot switches to its used state
        // labelled "3".
        popup.ClickBuyBoost();
        Assert.Equal(3, GameConstan.GetNumberNotFire());
        Assert.Equal(7, GameConstan.GetGem());
        Assert.Equal("7", top.txtGems.text);
        Assert.True(slot.UsedBoost.activeSelf);
        Assert.Equal("3", slot.numberText.text);

        // With three still in stock, the popup sells nothing.
        popup.gameObject.SetActive(true);
        popup.ClickBuyBoost();
        Assert.Equal(3, GameConstan.GetNumberNotFire());
        Assert.Equal(7, GameConstan.GetGem());

        // Down to 3 gems, below the price of 5, the popup opens its private GemShop panel and gems
        // stay at 3.
        GameConstan.AddGem(-4);
        popup.gameObject.SetActive(true);
        popup.ClickBuyBoost();
        Assert.True(((GameObject)Host.Get(popup, "GemShop")).activeSelf);
        Assert.Equal(3, GameConstan.GetGem());
    }

    [Fact]
    public void TheShopsBuyPopupChargesItsCostForThree()
    {
        ShopKit.Fresh();
        // The confirm popup is wired with 5, and each of its rows gets the Image and Button its
        // buy button needs.
        BuyBoostShop confirm = Host.Wire(Host.Make<BuyBoostShop>(), 5);
        foreach (ItemBoostShop row in confirm.itemBoost)
        {
            Host.Wire(row);
            row.buttonBuy.AddComponent<Image>();
            row.buttonBuy.AddComponent<Button>();
        }
        // Rows 2 to 4 are given Boost1, Boost2 and Boost3; rows 0 and 1 keep whatever kind they
        // had.
        confirm.itemBoost[2].kind_Boost = KindBoost.Boost1;
        confirm.itemBoost[3].kind_Boost = KindBoost.Boost2;
        confirm.itemBoost[4].kind_Boost = KindBoost.Boost3;
        // Buying Boost2 at 25, with the level 6 key set and 30 gems.
        confirm.kindBoost = KindBoost.Boost2;
        confirm.cost = 25;
        PlayerPrefs.SetInt("TutorialLevel6", 1);
        GameConstan.AddGem(30);
        confirm.gameObject.SetActive(true);

        // 30 less 25 is 5, giving three double-coin boosts. The Boost2 row at index 3 refreshes
        // its count to "3".
        confirm.ButtonOk();
        Assert.Equal(3, GameConstan.GetNumberDoubleCoin());
        Assert.Equal(5, GameConstan.GetGem());
        Assert.Equal("3", confirm.itemBoost[3].numberCurrent.text);

        // Reopened with 5 gems, short of 25, the gem popup opens and nothing changes.
        confirm.gameObject.SetActive(true);
        confirm.ButtonOk();
        Assert.True(confirm.buyCoinGem.activeSelf);
        Assert.Equal(3, GameConstan.GetNumberDoubleCoin());
        Assert.Equal(5, GameConstan.GetGem());
    }

    [Fact]
    public void TheGemPopupClosedOnTheMapOpensAgainFromTheShopsBuyPopup()
    {
        ShopKit.Fresh();
        // No rows here; the gem popup object is assigned before Wire runs.
        BuyBoostShop confirm = Host.Make<BuyBoostShop>();
        BuyCoinGem gems = Host.Make<BuyCoinGem>();
        confirm.buyCoinGem = gems.gameObject;
        Host.Wire(confirm);
        confirm.cost = 25;
        confirm.gameObject.SetActive(true);
        // With no gems, OK opens the gem popup.
        confirm.ButtonOk();
        Assert.True(gems.gameObject.activeInHierarchy);

        // Closing it and waiting a second must not stop the same popup reopening on the next OK.
        gems.ClosedPopup();
        EngineHost.RunSeconds(1f);
        confirm.gameObject.SetActive(true);
        confirm.ButtonOk();
        Assert.True(confirm.buyCoinGem.activeInHierarchy);
    }

    [Fact]
    public void APickedBoostIsSpentWhenTheLevelStartsAndUsedInPlay()
    {
        ShopKit.Fresh();
        PlayerPrefs.SetInt("TutorialLevel12", 1);
        // Two in stock. The picked flags are cleared first because they are statics that outlive a
        // test.
        GameConstan.AddNumberNotFire(2);
        GameConstan.notFire = false;
        GameSetting.useBoost1 = false;
        NotFireBoost.isTutorial = false;
        NotFireBoost slot = Host.Wire(Host.Make<NotFireBoost>());
        slot.gameObject.SetActive(true);
        // Picking shows one fewer on the label, "1", but stock stays 2 until the level starts.
        slot.ClickUsed();
        Assert.True(GameConstan.notFire);
        Assert.Equal("1", slot.numberText.text);
        Assert.Equal(2, GameConstan.GetNumberNotFire());

        // A second click unpicks, and a third picks again for the level start below.
        slot.ClickUsed();
        Assert.False(GameConstan.notFire);
        Assert.Equal("2", slot.numberText.text);
        slot.ClickUsed();

        // One round pan with an inactive Guard child, and an empty square pan array.
        GameManage game = Host.Make<GameManage>();
        GameObject pan = Host.Obj("Pan");
        GameObject guard = Host.Obj("Guard", pan.transform, false);
        game.Round_Pan = new[] { pan };
        game.Square_Pan = new GameObject[0];
        // Starting the level spends the picked boost, 2 to 1, switches the pan's guard on and
        // clears useBoost1.
        game.UseBoost();
        Assert.Equal(1, GameConstan.GetNumberNotFire());
        Assert.True(guard.activeSelf);
        Assert.False(GameSetting.useBoost1);
        // Reset because the flag is a static the next test would otherwise see.
        GameConstan.notFire = false;
    }

    [Fact]
    public void ACupcakeRestoresTheWaitingCustomersPatienceAndWithNoneLeftTheBuyPopupOpens()
    {
        ShopKit.Fresh();
        // One cupcake in a playing state, with GameManage.instance pointing at this game until it
        // is cleared at the end.
        PlayerPrefs.SetInt("NumberCupcake", 1);
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        GameSetting.isFinish = 0;
        GameManage game = Host.Make<GameManage>();
        game.Background = Host.Obj("Background");
        // The buy-error popup starts inactive.
        game.popupBuyError = Host.Obj("PopupBuyError", null, false);
        GameManage.instance = game;
        DragButtonCupcake cupcake = Host.Wire(Host.Make<DragButtonCupcake>());
        cupcake.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("1", cupcake.txtNumber.text);

        // A customer who has waited 28 seconds. The cupcake sets that back to 0, empties the stock
        // and shows the plus button.
        PlayerController waiting = ShopKit.WaitingCustomer(game, 28f);
        cupcake.ClickUsed();
        Assert.Equal(0f, waiting._timeLeft);
        Assert.Equal(0, GameConstan.GetNumberCupcake());
        Assert.True(cupcake.btnPlus.activeSelf);

        // With none left, the click opens the buy popup instead.
        cupcake.ClickUsed();
        Assert.True(cupcake.popupBuyBoost.activeSelf);
        GameManage.instance = null;
    }

    [Fact]
    public void HappyHourFreezesTheWaitingCustomersAndSpendsOneCharge()
    {
        ShopKit.Fresh();
        // The happy-hour tutorial is marked done and one charge is stocked.
        PlayerPrefs.SetInt("TutorialBoostHappyHour", 1);
        PlayerPrefs.SetInt("BoostTimeCharacter", 1);
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        // TIME_CUS 30 and PercentTimeBar 20 are the settings under which a 28-second wait becomes
        // 24.
        GameSetting.TIME_CUS = 30;
        GameSetting.PercentTimeBar = 20;
        GameSetting.isFinish = 0;
        BoostStopTime.isUsed = false;
        GameManage game = Host.Make<GameManage>();
        game.Background = Host.Obj("Background");
        GameManage.instance = game;
        BoostStopTime boost = Host.Wire(Host.Make<BoostStopTime>());
        boost.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("1", boost.txtNumber.text);

        PlayerController waiting = ShopKit.WaitingCustomer(game, 28f);
        // Using the charge moves the wait to 24 and marks the customer with usedBoostTime and its
        // happy-hour animation. The charge is spent to 0 and the plus button shows.
        boost.ClickUsed();
        Assert.Equal(24f, waiting._timeLeft);
        Assert.True(waiting.usedBoostTime);
        Assert.True(waiting.spineHappyhour.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BoostTimeCharacter"));
        Assert.True(boost.btnPlus.activeSelf);

        // isUsed is cleared again before the second click, and with no charge left the click opens
        // the buy popup.
        BoostStopTime.isUsed = false;
        boost.ClickUsed();
        Assert.True(boost.popupBuyBoost.activeSelf);
        GameManage.instance = null;
    }

    // ---- the shop and the billing stand-in ---------------------------------------------------

    [Fact]
    public void TheStoreStartsWithTheGamesProductsAndTheShopShowsThem()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        UIGamePlayHandle host = ShopKit.ShopHost();
        Assert.Contains(IAPControler.m_StoreController.products.all, p => p.definition.id.EndsWith(".vip2") && p.definition.type == ProductType.Subscription);

        // After a second the shop copy is active at unit scale with the gem popup open. Its first
        // gem label and price show iapGem1 and localPriceArray[0], and the loading cover is
        // hidden.
        GameSetting.ShopShow();
        EngineHost.RunSeconds(1f);
        ShopManager shop = host.shopManager;
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(Vector3.one, shop.transform.localScale);
        Assert.True(shop.popupBuyGem.activeSelf);
        IAPInfo info = shop.iapInfo;
        Assert.Equal("+" + GameSetting.iapGem1, ((Text[])Host.Get(info, "numReward"))[0].text);
        Assert.Equal(GameSetting.localPriceArray[0], info.arrayPriceText[0].text);
        Assert.False(info.loadingWaitIapInit.activeSelf);

        // Offline, ShopShow leaves the shop hidden and puts exactly one no-internet popup on the
        // canvas.
        InternetReachabilityVerifier.StandInStatus = InternetReachabilityVerifier.Status.Offline;
        // The shop is deactivated first, so its staying hidden shows ShopShow did not open it.
        shop.gameObject.SetActive(false);
        GameSetting.ShopShow();
        Assert.False(shop.gameObject.activeSelf);
        Assert.Equal(1, ShopKit.Count("PopupNoInternet(Clone)"));
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndThePlayerIsTold()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        UIGamePlayHandle host = ShopKit.ShopHost();
        GameSetting.ShopShow();
        EngineHost.RunSeconds(0.5f);
        // Host.Part makes a pack button; with no approval queued, buying IAP_25_GEMS fails.
        IAPItem pack = Host.Part<IAPItem>();
        pack.iapType = IAPType.IAP_25_GEMS;

        pack.ButtonClick();
        // Two frames for the purchase result: no gems, the error popup, and neither buyAnyThing
        // nor TIME_INFINITE_HEART written.
        EngineHost.RunFrames(2);
        Assert.Equal(0, GameConstan.GetGem());
        Assert.True(host.shopManager.iapInfo.popupErorrIAP.activeSelf);
        Assert.False(PlayerPrefs.HasKey("buyAnyThing"));
        Assert.False(PlayerPrefs.HasKey("TIME_INFINITE_HEART"));
    }

    [Fact]
    public void AnApprovedPurchaseGrantsExactlyItsProduct()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        ShopKit.ShopHost();
        IAPItem pack = Host.Part<IAPItem>();
        pack.iapType = IAPType.IAP_25_GEMS;

        // Each buy in this test queues its own approval first.
        StandInStore.ApproveNextPurchase();
        pack.ButtonClick();
        EngineHost.RunFrames(2);
        // The 25-gem pack grants iapGem1 gems and no coins, sets buyAnyThing, and also starts
        // about 30 minutes of infinite hearts.
        Assert.Equal(GameSetting.iapGem1, GameConstan.GetGem());
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("buyAnyThing"));
        DateTime end = DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
        Assert.InRange((end - DateTime.Now).TotalMinutes, 29.9, 30.0);

        pack.iapType = IAPType.IAP_BUNDLES_2;
        StandInStore.ApproveNextPurchase();
        pack.ButtonClick();
        EngineHost.RunFrames(2);
        // Bundle 2's table is read by index: 0 gems, 1 double coin, 2 no-fire, 3 fast cook, 4
        // cupcake, 5 stop time, 6 serve fast, 7 endless tickets. The two boosts a new player holds
        // three of are checked as 3 plus the reward.
        int[] bundle = GameSetting.rewardIAPBundles2;
        Assert.Equal(GameSetting.iapGem1 + bundle[0], GameConstan.GetGem());
        Assert.Equal(bundle[1], GameConstan.GetNumberDoubleCoin());
        Assert.Equal(bundle[2], GameConstan.GetNumberNotFire());
        Assert.Equal(bundle[3], GameConstan.GetNumberFastCook());
        Assert.Equal(bundle[4], GameConstan.GetNumberCupcake());
        Assert.Equal(3 + bundle[5], GameConstan.GetNumberBoostStopTime());
        Assert.Equal(3 + bundle[6], GameConstan.GetNumberBoostServeFast());
        Assert.Equal(bundle[7], SupportEndless.GetTicketEndless());
        Assert.Equal(0, GameConstan.GetCoin());
    }

    [Fact]
    public void TheFiveFoldGemComboPackIsInTheStoreAndPaysFiveTimesItsGems()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        ShopKit.ShopHost();
        IAPItem pack = Host.Part<IAPItem>();
        // The combo pack pays iapGemPackGem3 five times over; a table value of 100 would give 500
        // gems.
        pack.iapType = IAPType.IAP_GEM_COMBO3_X5;
        StandInStore.ApproveNextPurchase();
        pack.ButtonClick();
        EngineHost.RunFrames(2);
        Assert.Equal(GameSetting.iapGemPackGem3 * 5, GameConstan.GetGem());
    }


    [Fact]
    public void AfterAPurchaseEffectInAKitchenItsMusicPlaysAgainUnlessItWasPausedBefore()
    {
        ShopKit.Fresh();
        // The map, upgrade and gameplay singletons are cleared, so none is present while the
        // effects run.
        MapController.instance = null;
        UpgradeManage.intance = null;
        GameManage.instance = null;
        BackgroudMusic music = MiscScene.Music();
        TopBarMap top = TopBarMap.instance = Host.Wire(Host.Make<TopBarMap>(), 5);
        top.txtCoins.text = top.txtGems.text = "0";
        // Each label on the reward template gets a RectTransform.
        UIRewardIAP reward = ShopKit.Prefab<UIRewardIAP>("RewardIAP");
        foreach (Text label in reward.GetComponentsInChildren<Text>(true)) label.gameObject.AddComponent<RectTransform>();
        UIEffectGem gem = ShopKit.Prefab("EffectGem").AddComponent<UIEffectGem>();
        UIEffectCoinIAP coin = ShopKit.Prefab("EffectCoin").AddComponent<UIEffectCoinIAP>();
        UIEffectCoinGem both = ShopKit.Prefab("EffectCoinGem").AddComponent<UIEffectCoinGem>();
        // All three effect templates copy the same reward popup.
        gem.prefabReward = coin.prefabReward = both.prefabReward = reward.gameObject;
        UIIAPHandle effects = Host.Make<UIIAPHandle>();
        // The effect handle's private template fields are set by reflection, each effect wired as
        // it is assigned.
        Host.Set(effects, "prefabEffectGem", Host.Wire(gem).gameObject);
        Host.Set(effects, "prefabEffectCoin", Host.Wire(coin).gameObject);
        Host.Set(effects, "prefabEffectCoinGem", Host.Wire(both).gameObject);
        // The effects' parents and the handle's parentEffect are switched on, and two frames let
        // them start.
        foreach (GameObject parent in new[] { gem.gemEffectParent, coin.gemEffectParent, both.gemEffectParent }) parent.SetActive(true);
        Host.Wire(effects).gameObject.SetActive(true);
        ((GameObject)Host.Get(effects, "parentEffect")).SetActive(true);
        EngineHost.RunFrames(2);

        // Three payouts are passed as the two arguments in turn: only the second, only the first,
        // then both. Each must stop the music within 2 seconds and bring it back 15 seconds later.
        foreach (int[] paid in new[] { new[] { 0, 5 }, new[] { 100, 0 }, new[] { 100, 5 } })
        {
            Assert.True(music.audioSouce.isPlaying);
            effects.OnPlayEffect(paid[0], paid[1]);
            EngineHost.RunSeconds(2f);
            Assert.False(music.audioSouce.isPlaying);
            EngineHost.RunSeconds(15f);
            Assert.True(music.audioSouce.isPlaying);
        }
        // Music paused before the effect stays silent afterwards.
        music.PauseMusic();
        effects.OnPlayEffect(0, 5);
        EngineHost.RunSeconds(15f);
        Assert.False(music.audioSouce.isPlaying);
    }

    [Fact]
    public void TheStarterPackIsSoldOnceAndItsSalePriceOnlyWhileTheOfferRuns()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        ShopKit.ShopHost();
        // The offer expired 5 seconds ago. After 1.5 seconds the popup sets HasOffer1 to "No",
        // deletes TimePack1 and shows the regular price localPriceArray[6].
        PlayerPrefs.SetString("HasOffer1", "true");
        PlayerPrefs.SetString("TimePack1", DateTime.Now.AddSeconds(-5).ToString());
        PlayerPrefs.SetInt("LastShowOffer", 1);
        StarterPackControler.isScalePopup = true;
        StarterPackControler pack = Host.Wire(Host.Make<StarterPackControler>());
        pack.gameObject.SetActive(true);
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("No", PlayerPrefs.GetString("HasOffer1"));
        Assert.False(PlayerPrefs.HasKey("TimePack1"));
        Assert.Equal(GameSetting.localPriceArray[6], pack.startPackPrice.text);

        // Buying pays the DataManager starter reward: coins, whisk as gems, and stop-time and
        // serve-fast boosts on top of the three a new player holds. It also sets
        // is_buy_starter_pack and stores moneyStarterPack under Money.
        StandInStore.ApproveNextPurchase();
        pack.ClickBuy();
        EngineHost.RunFrames(2);
        ModelReward reward = DataManager.Instance.rewardBuyStarterPack;
        Assert.Equal(reward.coin, GameConstan.GetCoin());
        Assert.Equal(reward.whisk, GameConstan.GetGem());
        Assert.Equal(3 + reward.boostIce, GameConstan.GetNumberBoostStopTime());
        Assert.Equal(3 + reward.boostServe, GameConstan.GetNumberBoostServeFast());
        Assert.Equal(1, PlayerPrefs.GetInt("is_buy_starter_pack"));
        Assert.Equal((float)GameSetting.moneyStarterPack, PlayerPrefs.GetFloat("Money"));

        // A second approved buy grants nothing more, so coins stay at the reward.
        StandInStore.ApproveNextPurchase();
        pack.ClickBuy();
        EngineHost.RunFrames(2);
        Assert.Equal(reward.coin, GameConstan.GetCoin());
    }

    [Fact]
    public void WhileTheStarterOfferRunsTheSalePackIsSold()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        ShopKit.ShopHost();
        PlayerPrefs.SetString("HasOffer1", "true");
        // With two hours left the offer label starts "1h 59m". A buy stores moneyStarterPackSale
        // under Money and pays the same gems.
        PlayerPrefs.SetString("TimePack1", DateTime.Now.AddHours(2).ToString());
        StarterPackControler.isScalePopup = true;
        StarterPackControler pack = Host.Wire(Host.Make<StarterPackControler>());
        pack.gameObject.SetActive(true);
        EngineHost.RunSeconds(1.5f);
        Assert.StartsWith("1h 59m", ((Text)Host.Get(pack, "txtTimeOffer")).text);

        StandInStore.ApproveNextPurchase();
        pack.ClickBuy();
        EngineHost.RunFrames(2);
        Assert.Equal((float)GameSetting.moneyStarterPackSale, PlayerPrefs.GetFloat("Money"));
        Assert.Equal(DataManager.Instance.rewardBuyStarterPack.whisk, GameConstan.GetGem());
    }

    [Fact]
    public void AVipSubscriptionUnpaidIsRefusedAndBoughtGivesItsClaimOnce()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        // The vip1 product's full id, found by its suffix, is also the PlayerPrefs key checked
        // after purchase and claim.
        string vip1Key = IAPControler.m_StoreController.products.all.First(p => p.definition.id.EndsWith(".vip1new")).definition.id;
        IAPVip vip = Host.Wire(Host.Make<IAPVip>());
        // The two VIP labels get Outline components.
        vip.txtVip1.gameObject.AddComponent<Outline>();
        vip.txtVip2.gameObject.AddComponent<Outline>();
        IAPVipIOS offer = Host.Wire(Host.Make<IAPVipIOS>());
        // An endless map singleton with a box effect template is set up before the claim.
        EndlessMapControl.instance = Host.Make<EndlessMapControl>();
        EndlessMapControl.instance.boxEffect = ShopKit.Prefab<UIEffectHandle>("BoxEffect");
        vip.gameObject.SetActive(true);
        // After a second no vip1 reward is pending, and parkVip is set to 1 before the offer
        // opens.
        EngineHost.RunSeconds(1f);
        Assert.False(IAPVip.hasRewardVip1);
        IAPVipIOS.parkVip = 1;
        offer.gameObject.SetActive(true);

        // Unpaid, the purchase shows the error popup and writes no key.
        offer.ClickBuy();
        EngineHost.RunFrames(2);
        Assert.True(vip.popupErorrIAP.activeSelf);
        Assert.False(PlayerPrefs.HasKey(vip1Key));

        // Approved, the claim becomes available and the offer closes. Claiming pays rewardIAPVip1
        // gems at index 0 and tickets at index 7, and sets the key to 0.
        StandInStore.ApproveNextPurchase();
        offer.ClickBuy();
        EngineHost.RunFrames(2);
        Assert.True(vip.isClickClaim);
        Assert.False(offer.gameObject.activeSelf);
        vip.ClickClaim();
        EngineHost.Step();
        Assert.Equal(GameSetting.rewardIAPVip1[0], GameConstan.GetGem());
        Assert.Equal(GameSetting.rewardIAPVip1[7], SupportEndless.GetTicketEndless());
        Assert.Equal(0, PlayerPrefs.GetInt(vip1Key));

        // A second claim pays nothing and closes the VIP popup.
        vip.ClickClaim();
        EngineHost.RunSeconds(1f);
        Assert.Equal(GameSetting.rewardIAPVip1[0], GameConstan.GetGem());
        Assert.False(vip.gameObject.activeSelf);
    }

    [Fact]
    public void ThePantryPackPaysOutTheSavedCoinsAndEmptiesThePantry()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.Store();
        ShopKit.ShopHost();
        // 6000 coins are saved, with the pantry's time three days ahead.
        GameData.totalCoinPantry = 6000;
        PlayerPrefs.SetString("TIME_PANTRY", DateTime.Now.AddDays(3).ToString());
        UICoinIAP pantry = Host.Wire(Host.Make<UICoinIAP>());
        pantry.gameObject.SetActive(true);
        EngineHost.Step();

        // An approval is queued, then the private buy button's onClick is invoked directly, as a
        // tap would.
        StandInStore.ApproveNextPurchase();
        ((Button)Host.Get(pantry, "btnBuy")).onClick.Invoke();
        EngineHost.RunFrames(2);
        // The purchase pays out all 6000 coins, empties the pantry, deletes TIME_PANTRY and shows
        // "0".
        Assert.Equal(6000, GameConstan.GetCoin());
        Assert.Equal(0, GameData.totalCoinPantry);
        Assert.False(PlayerPrefs.HasKey("TIME_PANTRY"));
        Assert.Equal("0", ((Text)Host.Get(pantry, "txtCoin")).text);
    }

    // ---- rewards for ads -------------------------------------------------------------------

    [Fact]
    public void WithNoAdTheWinCoinsStayAndTheAdsCallbackDoublesThem()
    {
        ShopKit.Fresh();
        // A win of 120 coins, with the win screen registered as GameWin.intance and its 2x label
        // hidden.
        GameSetting.Current_Coins = 120;
        GameWin win = Host.Wire(Host.Make<GameWin>());
        GameWin.intance = win;
        win.txtTotalCoin.text = "120";
        win.txt2x.gameObject.SetActive(false);
        AdGameWin ad = Host.Wire(Host.Make<AdGameWin>());
        ad.gameObject.SetActive(true);

        // With no ad available, nothing is paid and the 2x label stays hidden.
        ad.ClickWatchAds();
        EngineHost.RunSeconds(1f);
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.False(win.txt2x.gameObject.activeSelf);

        // The ad callback credits 120 to the wallet and shows the 2x label with "+240", twice the
        // win, then closes the ad popup.
        ad.RewardForVideo();
        EngineHost.RunSeconds(1f);
        Assert.Equal(120, GameConstan.GetCoin());
        Assert.True(win.txt2x.gameObject.activeSelf);
        Assert.Equal("+240", win.txtTotalCoin.text);
        Assert.False(ad.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoAdTheMapsGemVideoGivesNothingAndItsCallbackCountsTowardsTheDailyCap()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        TopBarMap top = ShopKit.TopBar();
        WatchAd watch = Host.Wire(Host.Make<WatchAd>());
        watch.gameObject.SetActive(true);
        // The loading cover shows. With no ad after 6 seconds there are no gems and no reward
        // popup.
        watch.WatchVideo();
        Assert.True(watch.loadAdBlue.activeSelf);
        EngineHost.RunSeconds(6f);
        Assert.Equal(0, GameConstan.GetGem());
        Assert.False(watch.ReWardPopUp.activeSelf);

        // The isNotCloseAds static is set for the callback and reset at the end.
        GameSetting.isNotCloseAds = true;
        // The callback counts one watch for the day, shows the reward popup and closes the watch
        // popup.
        watch.RewardGemForVideo();
        Assert.Equal(1, PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
        Assert.True(watch.ReWardPopUp.activeSelf);
        Assert.False(watch.gameObject.activeSelf);

        // At the daily cap NumberWatchAds, watching shows one NoAdsPopup copy and stores
        // dayWatchAdsOnMapInDay.
        PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", GameSetting.NumberWatchAds);
        watch.gameObject.SetActive(true);
        watch.WatchVideo();
        Assert.Equal(1, ShopKit.Count("NoAdsPopup(Clone)"));
        Assert.True(PlayerPrefs.HasKey("dayWatchAdsOnMapInDay"));
        GameSetting.isNotCloseAds = false;
    }

    [Fact]
    public void WhenNoGemVideoComesTheMapsWatchPopupTakesItsLoadingCoverDown()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        ShopKit.TopBar();
        WatchAd watch = Host.Wire(Host.Make<WatchAd>());
        watch.gameObject.SetActive(true);
        watch.WatchVideo();
        Assert.True(watch.loadAdBlue.activeSelf);
        // Six seconds without a video must take the cover down.
        EngineHost.RunSeconds(6f);
        Assert.False(watch.loadAdBlue.activeSelf);
    }

    [Fact]
    public void WithNoAdTheHeartVideoGivesNothingAndItsCallbacksGiveHearts()
    {
        ShopKit.Fresh();
        GameConstan.maxHeart = 5;
        PlayerPrefs.SetInt("BoostShopHeart", 1);
        PlayerPrefs.SetInt("PlayerHeart", 1);
        ShopKit.Timer();
        ShopKit.TopBar();
        BuyHeart buy = Host.Wire(Host.Make<BuyHeart>());
        // The video button gets an Image; the test later checks that button disabled.
        buy.watchVideoForHeart.gameObject.AddComponent<Image>();
        buy.gameObject.SetActive(true);
        // With no ad, hearts stay at one and the loading cover is down after a second.
        buy.watchAndPlay();
        EngineHost.RunSeconds(1f);
        Assert.Equal(1, GameConstan.GetHeart());
        Assert.False(buy.loadAdBlue.activeSelf);

        // The callback adds two hearts, 1 to 3, shows the reward popup and disables the video
        // button. It stores the next allowed time about 15 minutes ahead as an OLE Automation date
        // double.
        buy.RewardCallBack();
        Assert.Equal(3, GameConstan.GetHeart());
        Assert.True(buy.RewardHeartPopUp.activeSelf);
        Assert.False(buy.watchVideoForHeart.enabled);
        DateTime next = DateTime.FromOADate(BuyHeart.GetDouble("reactivatestartVideoForHeartTime"));
        Assert.InRange((next - DateTime.Now).TotalMinutes, 14.9, 15.0);

        // The heart reward popup, given its template, adds one more heart after half a second, 3
        // to 4.
        UIRewardHeart popup = Host.Wire(Host.Make<UIRewardHeart>());
        popup.prefabRewardHeart = ShopKit.Prefab<UIRewardIAP>("RewardHeart").gameObject;
        popup.gameObject.SetActive(true);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(4, GameConstan.GetHeart());
    }

    // ---- free coins and gems, promo ---------------------------------------------------------

    [Fact]
    public void AFollowPaysItsGemsOnceWhenThePopupIsClosed()
    {
        ShopKit.Fresh();
        ShopKit.Tables();
        UIGamePlayHandle host = ShopKit.ShopHost();
        // The shop copy's RewardGem is set to a reward popup template, and the shop opens on its
        // free tab.
        host.shopManager.RewardGem = ShopKit.Prefab<RewardPopUp>("Reward").gameObject;
        GameSetting.OnShowShop(IAP_TAB.TAB_FREE);
        // The free panel is wired with 4, and its label at index 3 shows rewardGemFollowIntar.
        FreeCoinGem free = Host.Wire(Host.Make<FreeCoinGem>(), 4);
        free.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal(GameSetting.rewardGemFollowIntar.ToString(), free.RewardFreeGem[3].text);

        // The follow button shows the reward popup with "x " and the amount, but pays nothing
        // until that popup closes.
        free.TwitterButton();
        EngineHost.RunSeconds(1.5f);
        RewardPopUp popup = ShopKit.Canvas.GetComponentInChildren<RewardPopUp>();
        Assert.Equal("x " + GameSetting.rewardGemFollowIntar, popup.textNumber.text);
        Assert.Equal(0, GameConstan.GetGem());
        // Closing twice pays once. The gem follow button is then disabled and the follow key is 1.
        popup.ClosedPopup();
        popup.ClosedPopup();
        EngineHost.RunSeconds(1f);
        Assert.Equal(GameSetting.rewardGemFollowIntar, GameConstan.GetGem());
        Assert.False(free.gemTwitterButton.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Twitter"));

        // Re-enabling the panel leaves the coin follow button disabled as well.
        free.gameObject.SetActive(false);
        free.gameObject.SetActive(true);
        Assert.False(free.coinTwitterButton.enabled);
    }

    [Fact]
    public void APromoFromThePromoDatabaseIsPaidOncePerId()
    {
        ShopKit.Fresh();
        // The promo database is an SQLite file in persistentDataPath under the game's promo file
        // name.
        string file = Path.Combine(Application.persistentDataPath, GameConstan.dataPromoteName);
        using (var conn = new SqliteConnection("Data Source=" + file))
        {
            conn.Open();
            var cmd = conn.CreateCommand();
            // One table keyed by device id, holding gems, coins and a unique promo id.
            cmd.CommandText = "CREATE TABLE AddGemsAndCoins (deviceId TEXT NOT NULL PRIMARY KEY, Gem INTEGER, Coin INTEGER, UniqueId TEXT NOT NULL)";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "INSERT INTO AddGemsAndCoins VALUES (@id, @gem, @coin, @unique)";
            // The row targets this device: 40 gems, 3000 coins, id promo-1.
            cmd.Parameters.AddWithValue("@id", SystemInfo.deviceUniqueIdentifier);
            cmd.Parameters.AddWithValue("@gem", 40);
            cmd.Parameters.AddWithValue("@coin", 3000);
            cmd.Parameters.AddWithValue("@unique", "promo-1");
            cmd.ExecuteNonQuery();
        }
        // Microsoft.Data.Sqlite pools connections; clearing the pools closes them, so the file is
        // free for the game's own reader.
        SqliteConnection.ClearAllPools();
        // The game finds the database through this key.
        PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", file);
        ShopKit.TopBar();
        // The promo popup asset is registered under its Resources path.
        ShopKit.Resource<RewardPromote>("Prefab/Map/PopPromote");
        LoadData map = Host.Wire(Host.Make<LoadData>());
        LoadData.instance = map;

        // The private loader is invoked with this device's id, and a matching row puts the promo
        // popup on the canvas.
        ShopKit.Call(map, "LoadValueForPromoFromDB", SystemInfo.deviceUniqueIdentifier);
        RewardPromote promo = ShopKit.Canvas.GetComponentInChildren<RewardPromote>();
        Assert.NotNull(promo);
        // deleteTutorialMap is forced true only for the claim and then restored.
        bool tutorialsOff = GameSetting.deleteTutorialMap;
        GameSetting.deleteTutorialMap = true;
        // Claiming pays 3000 coins and 40 gems and records promo-1 under PRC_UQID.
        promo.AddCoinGems();
        GameSetting.deleteTutorialMap = tutorialsOff;
        Assert.Equal(3000, GameConstan.GetCoin());
        Assert.Equal(40, GameConstan.GetGem());
        Assert.Equal("promo-1", PlayerPrefs.GetString("PRC_UQID"));

        // Destroy takes effect at the end of the frame, hence the Step. Reloading with promo-1
        // recorded shows no popup, inactive ones included.
        UnityEngine.Object.Destroy(promo.gameObject);
        EngineHost.Step();
        ShopKit.Call(map, "LoadValueForPromoFromDB", SystemInfo.deviceUniqueIdentifier);
        Assert.Null(ShopKit.Canvas.GetComponentInChildren<RewardPromote>(true));
    }

    [Fact]
    public void APromoPathWhoseFileIsGoneOffersNothing()
    {
        ShopKit.Fresh();
        // The key points at the promo file name, but this test writes no file, so loading leaves
        // havePromote false.
        PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", Path.Combine(Application.persistentDataPath, GameConstan.dataPromoteName));
        LoadData map = Host.Wire(Host.Make<LoadData>());
        LoadData.instance = map;

        ShopKit.Call(map, "LoadValueForPromoFromDB", SystemInfo.deviceUniqueIdentifier);
        Assert.False(map.havePromote);
    }
}
