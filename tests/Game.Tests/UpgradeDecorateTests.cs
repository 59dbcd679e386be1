/*
 * Drives the upgrade, decoration and map-unlock screens through their own handlers, then checks
 * coins, gems, stars and saved ranks. UpgradeScene, DecorateScene and MapScene each assemble the
 * minimum scene a screen reads and keep its parts in static fields. Activation is left to an Open
 * call or to the test, because turning objects on runs their startup code. Every test starts with
 * Host.Fresh, seeds the save through PlayerPrefs and GameSetting, builds a scene and taps buttons
 * by calling their handlers. It then advances time with EngineHost before asserting. Each Build
 * overwrites the static fields, so only the latest scene is reachable through them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What an upgrade scene holds besides its cards: the top bar, the shared sprites, the popups.</summary>
internal static class UpgradeScene
{
    /// <summary>
    /// The last upgrade manager built; Open turns it on after the cards.
    /// </summary>
    public static UpgradeManage Manage;
    /// <summary>
    /// The shared shortage popup; Card hands it to each card it makes.
    /// </summary>
    public static UIPopupNotEnough NotEnough;

    /// <summary>The player's save, and the kitchen levels the map sets from it (LevelScreen.SetData).</summary>
    public static void Money(int level, int coins, int gems)
    {
        PlayerPrefs.SetInt("Levels", level);
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        GameSetting.Num_Levels = level;
        // SetData runs after Num_Levels is set, so it sees the level just saved. The two static
        // flags are cleared so state from an earlier test does not carry over.
        LevelScreen.SetData();
        UpgradeManage.isEffectUpgrade = false;
        TutorialUpgrade.isTutorial = false;
    }

    /// <summary>The scene's common parts; the cards are put in by the caller before Start runs.</summary>
    public static UpgradeManage Build()
    {
        Host.Wire(Host.Part<SoundManager>());
        Host.Wire(Host.Part<UIUpgrade>());
        UIUpgradeHandle handle = Host.Make<UIUpgradeHandle>();
        handle.shopManager = Host.Make<ShopManager>();
        Host.Wire(handle).gameObject.SetActive(true);
        TopBarMap top = Host.Make<TopBarMap>();
        top.shopManager = Host.Make<ShopManager>();
        Host.Wire(top, 5);
        top.gameObject.SetActive(true);
        NotEnough = Host.Wire(Host.Make<UIPopupNotEnough>());
        UpgradeManage m = Host.Make<UpgradeManage>();
        m.audio = m.gameObject.AddComponent<AudioSource>();
        m.btnDecorate = Host.Obj("btnDecorate", m.transform, false);
        m.PopupInfo = Host.Obj("PopupInfo", null, false);
        m.PopupInfo.AddComponent<PopupInfoUpgrade>().txtTitle = Host.Part<Text>("Title", m.PopupInfo.transform);
        // Every product list starts empty, and the caller swaps in the list for the restaurant
        // under test, so no list is left null.
        m.productUpgrade = new DragProductUpgrade[0];
        m.productUpgrade1 = new DragProductUpgrade1[0];
        m.productUpgrade2 = new DragProductUpgrade2[0];
        m.productUpgrade4 = new DragProductUpgrade4[0];
        m.productUpgrade5 = new DragProductUpgrade5[0];
        m.productUpgrade6 = new DragProductUpgrade6[0];
        m.productUpgrade7 = new DragProductUpgrade7[0];
        m.productUpgrade8 = new DragProductUpgrade8[0];
        m.productUpgrade9 = new DragProductUpgrade9[0];
        Manage = m;
        return m;
    }

    /// <summary>A card: price texts sit on a priced background (an Image on the card).</summary>
    public static T Card<T>(int idProduct) where T : Component
    {
        T card = Host.Make<T>();
        card.gameObject.AddComponent<Image>();
        Host.Set(card, "idProduct", idProduct);
        // NotEnough is read when Card is called, so Build must come first. Otherwise the card gets
        // whatever popup the previous Build left.
        Host.Set(card, "uiPopupNotEnough", NotEnough);
        return card;
    }

    /// <summary>
    /// Finishes and starts the given cards. Every GameObject array field, public or private, gets
    /// an Image on each element; a null field fails the is-test and is skipped. Cards go live
    /// before the manager, then three frames pass so startup code on all of them has run.
    /// </summary>
    public static void Open(params Component[] cards)
    {
        foreach (Component c in cards)
        {
            Host.Wire(c, 5);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (f.GetValue(c) is GameObject[] icons)
                    foreach (GameObject icon in icons) icon.AddComponent<Image>();
        }
        // SetActive runs Awake and OnEnable at once, so the cards have done theirs before the
        // manager is turned on.
        foreach (Component c in cards) c.gameObject.SetActive(true);
        Manage.gameObject.SetActive(true);
        EngineHost.RunFrames(3);
    }
}

/// <summary>
/// The burger restaurant scene as the decorate screen (isDecorate) or play shows it: the decoration
/// bar, the left-counter spot with its button and build-timer badge, the shop and skip popups.
/// </summary>
internal static class DecorateScene
{
    /// <summary>
    /// The last scene built; each Build overwrites all of these.
    /// </summary>
    public static UIDecorateControl Ui;
    public static DecorateBurger Shop;
    public static BuyTimeDecorate BuyTime;
    public static ClickDecorateBurger Spot;
    public static CountTimeDecorate Badge;
    public static GameObject Slot;
    /// <summary>The spot and shop of whichever restaurant was built (Spot/Shop are the burger's).</summary>
    public static MonoBehaviour AnySpot, AnyShop;

    /// <summary>
    /// Builds with the burger classes and manager, then casts the generic parts back to burger
    /// types so tests can call their members directly.
    /// </summary>
    public static void Build(bool decorating)
    {
        Build(decorating, typeof(ClickDecorateBurger), typeof(DecorateBurger), () => FoodManage.instance = Host.Make<FoodManage>());
        Spot = (ClickDecorateBurger)AnySpot;
        Shop = (DecorateBurger)AnyShop;
    }

    /// <summary>Another restaurant's scene: its spot and shop classes, and its kitchen manager made live.</summary>
    public static void Build(bool decorating, Type spotType, Type shopType, Action kitchen)
    {
        // Decorate mode, endless mode and the decorate tutorial are static, so they are reset
        // before any part is built.
        GameSetting.isDecorate = decorating;
        GameSetting.isEndlessLv = false;
        TutorialDecorate.isTutorial = false;
        TutorialDecorate.CurrentStep = 0;
        Host.Wire(Host.Part<SoundManager>());
        // The caller's action makes the restaurant's manager and stores it in that restaurant's
        // static instance field.
        kitchen();

        Ui = Host.Make<UIDecorateControl>();
        Ui.boxDecorateFull = Host.Wire(Host.Make<UIEffectHandle>());
        Ui._effect_decorate = Host.Make<OpenDecorateDone>();
        GameObject box = Host.Obj("BoxTopBar", Ui.transform, false);
        box.AddComponent<Image>();
        Host.Set(Ui, "boxTopBar", box);
        Ui.boostItem = Host.Obj("BoostItem", Ui.transform);
        Ui.boostItem.AddComponent<RectTransform>();
        Host.Wire(Ui);

        BuyTime = Host.Wire(Host.Make<BuyTimeDecorate>());

        Slot = Host.Obj("LeftCounter", null, false);
        Slot.AddComponent<Image>();
        GameObject button = Host.Obj("Button", Slot.transform);
        button.AddComponent<Image>();
        // The spot is added by type, so any restaurant's click class can sit on the same button.
        AnySpot = (MonoBehaviour)button.AddComponent(spotType);
        GameObject timer = Host.Obj("Timer", Slot.transform, false);
        Badge = timer.AddComponent<CountTimeDecorate>();
        Badge.txtTime = Host.Part<Text>("Time", timer.transform);
        // The done box hangs under the slot rather than the timer and starts hidden; the
        // build-timer test expects it to show once a timer completes.
        Badge.imgBox = Host.Part<Button>("Box", Slot.transform);
        Badge.imgBox.gameObject.SetActive(false);
        Host.Set(Badge, "imgParent", Slot.GetComponent<Image>());

        AnyShop = (MonoBehaviour)Host.Obj(shopType.Name, null, false).AddComponent(shopType);
        // Three price rows, each with a coin group and a gem group holding a Price text. Index j
        // of every array is row j, so txtPriceCoin[0] is the first row's coin price.
        Text[] coinPrices = new Text[3], gemPrices = new Text[3];
        GameObject[] coinGroups = new GameObject[3], gemGroups = new GameObject[3];
        for (int j = 0; j < 3; j++)
        {
            GameObject row = Host.Obj("Row" + j, AnyShop.transform);
            coinGroups[j] = Host.Obj("Coin", row.transform);
            gemGroups[j] = Host.Obj("Gem", row.transform);
            coinPrices[j] = Host.Part<Text>("Price", coinGroups[j].transform);
            gemPrices[j] = Host.Part<Text>("Price", gemGroups[j].transform);
        }
        Host.Set(AnyShop, "_leftCounter", Slot);
        Host.Set(AnyShop, "txtPriceCoin", coinPrices);
        Host.Set(AnyShop, "txtPriceGem", gemPrices);
        Host.Set(AnyShop, "groupCoin", coinGroups);
        Host.Set(AnyShop, "groupGem", gemGroups);
        Host.Set(AnyShop, "PopupConvert", Host.Wire(Host.Make<ConvertDecorate>()));
        Host.Wire(AnyShop, 4);

        Host.Set(AnySpot, "_type", Decorate_Type.LeftCounter);
        Host.Set(AnySpot, "popupDecorate", AnyShop.gameObject);
        Host.Set(AnySpot, "iconTime", timer);
        Host.Set(AnySpot, "_buyTimeDecorate", BuyTime);
    }

    /// <summary>Calls a handler of the built shop as its button would.</summary>
    public static void Tap(string handler, int item)
    {
        // GetMethod finds a public method by name. If the shop class overloads the handler,
        // reflection throws an ambiguity error, and the single item argument must fit the
        // parameter type.
        AnyShop.GetType().GetMethod(handler).Invoke(AnyShop, new object[] { item });
    }

    /// <summary>
    /// Turns on the decoration UI and the slot, then runs three frames so their startup, including
    /// any running build timer, is live before the test taps.
    /// </summary>
    public static void Open()
    {
        Ui.gameObject.SetActive(true);
        Slot.SetActive(true);
        EngineHost.RunFrames(3);
    }
}

/// <summary>The map as the unlock job sees it: level buttons, the restaurants' building sites and star cards, the unlock popup.</summary>
internal static class MapScene
{
    public static UnlockRestaurant Popup;
    public static CanvasPopupMap Popups;

    /// <summary>The map's parts; the map controller (LoadData) is left to start when the caller turns it on.</summary>
    public static void Build()
    {
        Host.Wire(Host.Part<SoundManager>());
        LoadData load = Host.Make<LoadData>();
        load.gameObject.AddComponent<RectTransform>();
        load.rectMap = Host.Obj("Map").AddComponent<RectTransform>();
        load.prefabTutorialMap = Host.Obj("TutorialMap", null, false);
        load.buleBg = Host.Obj("BlueBg", load.transform, false);
        load.iconLevel = new Sprite[3];
        // 250 level buttons; Drag_Level[i] is level i + 1, so index 70 is level 71 and index 99 is
        // level 100.
        load.Drag_Level = new DragSelectLevel[250];
        GameObject grid = Host.Obj("Grid");
        load.grid = grid;
        for (int i = 0; i < 250; i++)
        {
            GameObject go = Host.Obj("Level" + (i + 1), grid.transform, false);
            go.AddComponent<Button>();
            DragSelectLevel level = go.AddComponent<DragSelectLevel>();
            level.idLevel = i + 1;
            level.imageButton = go.AddComponent<Image>();
            level.animButton = go.AddComponent<AnimationButton>();
            Host.Wire(level);
            load.Drag_Level[i] = level;
        }
        LoadData.instance = load;

        MapController map = Host.Make<MapController>();
        // Eight restaurant slots named 2 to 9: index k belongs to restaurant k + 2, so
        // congtruongRes[2] is the site of restaurant 4.
        map.iconRestaurant = new GameObject[8];
        map.congtruongRes = new GameObject[8];
        map.skeletonCongtruong = new Spine.Unity.SkeletonGraphic[8];
        for (int i = 0; i < 8; i++)
        {
            map.iconRestaurant[i] = Host.Obj("Icon" + (i + 2), map.transform, false);
            map.congtruongRes[i] = Host.Obj("Site" + (i + 2), map.transform);
            map.congtruongRes[i].AddComponent<Button>();
            Host.Obj("Sign", map.congtruongRes[i].transform);
            map.skeletonCongtruong[i] = Host.Part<Spine.Unity.SkeletonGraphic>("Spinecongtruong", map.congtruongRes[i].transform);
        }
        // No star cards, so code that walks them sees an empty array rather than null.
        map.starUnlock = new UnlockLevel[0];
        MapController.instance = map;

        Popup = Host.Wire(Host.Make<UnlockRestaurant>());
        CanvasPopupMap popups = Host.Make<CanvasPopupMap>();
        popups.popupUnlockRes = Popup.gameObject;
        // This reward popup is the UIRewardSushi the old-save test looks up after renumbering.
        UIRewardSushi reward = Host.Make<UIRewardSushi>("PopupChangeRestaurant");
        Host.Wire(reward);
        popups.popupChangeRestaurant = reward.gameObject;
        popups.gameObject.SetActive(true);
        Popups = popups;
        // Only the popups canvas is turned on here; two frames let its startup finish before the
        // caller starts the map.
        EngineHost.RunFrames(2);
    }
}

public class UpgradeDecorateTests
{
    [Fact]
    public void BurgerMeatUpgradeIsPaidWithCoinsSavedAndPricedHigherInTheKitchen()
    {
        Host.Fresh();
        // Level 5 with 1000 coins and no gems. The meat card's next rank costs 200, so one
        // purchase leaves 800, raises MeatUp from 1 to 2, and the card then shows the next price,
        // 500.
        UpgradeScene.Money(5, 1000, 0);
        DragProductUpgrade card = BurgerCard(Product_Type.Meat, 4, out SetInfoProduct popup);
        Assert.Equal("200", card.txtPrice.text);

        // The click only opens the info popup; coins move when the popup's Upgrade is called.
        card.ClickButton();
        Assert.True(popup.gameObject.activeSelf);
        popup.Upgrade();
        EngineHost.RunSeconds(2f);

        Assert.Equal(800, GameConstan.GetCoin());
        Assert.Equal(2, PlayerPrefs.GetInt("MeatUp"));
        Assert.Equal("500", card.txtPrice.text);
        Assert.False(popup.gameObject.activeSelf);

        // The static rank is set back to 1 before SetData, so a price of 7 must come from what
        // SetData reloads, not from a value left by the purchase.
        GameSetting.MeatUp = 1;
        LevelScreen.SetData();
        DragButton meat = Host.Make<DragButton>();
        meat.FoodID = DragButton.Function.Meat;
        meat.gameObject.SetActive(true);
        EngineHost.RunSeconds(1f);
        Assert.Equal(7, GameSetting.PriceMeat);
    }

    /// <summary>
    /// Builds the upgrade scene with one burger card of the given type and id, linked both ways to
    /// its info popup, and starts it. The popup is passed out so the test can press Upgrade.
    /// </summary>
    static DragProductUpgrade BurgerCard(Product_Type type, int id, out SetInfoProduct popup)
    {
        UpgradeManage m = UpgradeScene.Build();
        popup = Host.Make<SetInfoProduct>();
        DragProductUpgrade card = UpgradeScene.Card<DragProductUpgrade>(id);
        popup.dragProduct = card;
        Host.Wire(popup);
        card._type = type;
        card.popupInfo = popup.gameObject;
        m.productUpgrade = new[] { card };
        UpgradeScene.Open(card);
        return card;
    }

    [Fact]
    public void TooFewCoinsOffersTheGemConversionOnlyWhenGemsCoverItAndTakesNothingUntilAccepted()
    {
        Host.Fresh();
        // 100 coins against a 200 price. With no gems the upgrade does nothing and no popup shows.
        // With 2 gems the conversion popup appears but takes nothing until its button is pressed,
        // which then takes all 100 coins and one gem for rank 2.
        UpgradeScene.Money(5, 100, 0);
        DragProductUpgrade card = BurgerCard(Product_Type.Meat, 4, out SetInfoProduct popup);

        card.ClickButton();
        popup.Upgrade();
        EngineHost.RunSeconds(1f);
        Assert.False(UpgradeScene.NotEnough.gameObject.activeSelf);
        Assert.Equal(100, GameConstan.GetCoin());

        PlayerPrefs.SetInt("PlayerGems1", 2);
        card.ClickButton();
        popup.Upgrade();
        EngineHost.RunSeconds(1f);
        Assert.True(UpgradeScene.NotEnough.gameObject.activeSelf);
        Assert.Equal(100, GameConstan.GetCoin());
        Assert.Equal(2, GameConstan.GetGem());
        Assert.Equal(1, PlayerPrefs.GetInt("MeatUp"));

        ((Button)Host.Get(UpgradeScene.NotEnough, "btnUpgrade")).onClick.Invoke();
        EngineHost.RunSeconds(2f);
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.Equal(2, PlayerPrefs.GetInt("MeatUp"));
    }

    [Fact]
    public void AnItemAtItsTopRankShowsNoPriceAndCannotBeBoughtAgain()
    {
        Host.Fresh();
        // Rank 3 is saved before the scene is built, so the card starts at its top rank. Both
        // price displays are off, and Upgrade leaves 5000 coins and rank 3 unchanged.
        PlayerPrefs.SetInt("MeatUp", 3);
        UpgradeScene.Money(5, 5000, 0);
        DragProductUpgrade card = BurgerCard(Product_Type.Meat, 4, out SetInfoProduct popup);
        Assert.False(card.objPrice.activeSelf);
        Assert.False(card.objPriceAll.activeSelf);

        card.ClickButton();
        popup.Upgrade();
        EngineHost.RunSeconds(1f);
        Assert.Equal(5000, GameConstan.GetCoin());
        Assert.Equal(3, PlayerPrefs.GetInt("MeatUp"));
    }

    [Fact]
    public void SushiRiceCookerIsBoughtOnATapAndCooksFasterInPlay()
    {
        Host.Fresh();
        // The sushi cooker card has no info popup, so ClickButton itself buys. That costs 200
        // coins, takes PanSushiUp from 1 to 2 and sets the next price to 500; in play the rice
        // time then reads 6.
        UpgradeScene.Money(140, 1000, 0);
        UpgradeManage m = UpgradeScene.Build();
        DragProductUpgrade4 cooker = UpgradeScene.Card<DragProductUpgrade4>(1);
        DragProductUpgrade4 plates = UpgradeScene.Card<DragProductUpgrade4>(2);
        m.productUpgrade4 = new[] { cooker, plates };
        UpgradeScene.Open(cooker, plates);
        Assert.Equal("200", cooker.txtPrice.text);

        cooker.ClickButton();
        EngineHost.RunSeconds(2f);

        Assert.Equal(800, GameConstan.GetCoin());
        Assert.Equal(2, PlayerPrefs.GetInt("PanSushiUp"));
        Assert.Equal("500", cooker.txtPrice.text);
        LevelScreen.SetData();
        DragButton4 rice = Host.Make<DragButton4>();
        rice.FoodID = DragButton4.Function.Rice;
        rice.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.Equal(6, GameSetting.TimeRice);
    }

    [Fact]
    public void TheTopRankAsksGemsAsWellAsCoinsAndTooFewGemsOpenTheNotEnoughPopupTakingNothing()
    {
        Host.Fresh();
        // From rank 2 the last rank costs 500 coins and 5 gems, shown together in the combined
        // price group. With 500 coins but no gems, the shortage popup asks for 5 gems, and coins,
        // gems and rank all stay as they were.
        PlayerPrefs.SetInt("PanSushiUp", 2);
        UpgradeScene.Money(140, 500, 0);
        UpgradeManage m = UpgradeScene.Build();
        DragProductUpgrade4 cooker = UpgradeScene.Card<DragProductUpgrade4>(1);
        m.productUpgrade4 = new[] { cooker };
        UpgradeScene.Open(cooker);
        Assert.True(cooker.objPriceAll.activeSelf);
        Assert.Equal(("500", "5"), (cooker.txtPriceCoin.text, cooker.txtPriceGem.text));

        cooker.ClickButton();
        EngineHost.RunSeconds(1f);
        Assert.True(UpgradeScene.NotEnough.gameObject.activeSelf);
        Assert.Equal("5", ((Text)Host.Get(UpgradeScene.NotEnough, "txtGem")).text);
        Assert.Equal((500, 0, 2), (GameConstan.GetCoin(), GameConstan.GetGem(), PlayerPrefs.GetInt("PanSushiUp")));
    }

    [Fact]
    public void IceCreamWaffleUpgradeGoesThroughItsPopupAndRaisesTheKitchenPrice()
    {
        Host.Fresh();
        // Same popup flow for the ice-cream card with id 2: coins go from 1000 to 800,
        // CreamWaffleUp from 1 to 2, and the waffle price in play is 7.
        UpgradeScene.Money(230, 1000, 0);
        UpgradeManage m = UpgradeScene.Build();
        SetInforProduct9 popup = Host.Make<SetInforProduct9>();
        DragProductUpgrade9 card = UpgradeScene.Card<DragProductUpgrade9>(2);
        popup.dragProduct = card;
        Host.Wire(popup);
        card._type9 = Product_Type9.Waffle;
        card.popupInfo = popup.gameObject;
        m.productUpgrade9 = new[] { card };
        UpgradeScene.Open(card);

        card.ClickButton();
        Assert.True(popup.gameObject.activeSelf);
        popup.Upgrade();
        EngineHost.RunSeconds(2f);

        Assert.Equal(800, GameConstan.GetCoin());
        Assert.Equal(2, PlayerPrefs.GetInt("CreamWaffleUp"));
        LevelScreen.SetData();
        DragButton9 waffle = Host.Make<DragButton9>();
        waffle.FoodID = DragButton9.Function.Waffle;
        waffle.gameObject.SetActive(true);
        EngineHost.RunSeconds(1f);
        Assert.Equal(7, CreamData.PriceWaffle);
    }

    /// <summary>One ingredient card of a restaurant's upgrade screen with its popup, and the kitchen button that reads its level.</summary>
    sealed class UpgradeRig
    {
        public Text Price;
        public Action Click, Buy;
        public GameObject Popup;
        /// <summary>
        /// KitchenPrice runs only when called, so the kitchen button is made after the purchase and
        /// sees the new rank.
        /// </summary>
        public Func<int> KitchenPrice;
    }

    /// <summary>
    /// Builds the upgrade scene for the restaurant named by shop, placing one card of that
    /// restaurant's class and type with its popup, and returns the handles. Any unmatched name,
    /// "CakeShop" included, takes the cake-shop case.
    /// </summary>
    static UpgradeRig OpenUpgrade(string shop)
    {
        UpgradeManage m = UpgradeScene.Build();
        switch (shop)
        {
            case "Mexican":
            {
                SetInfoProduct1 popup = Host.Make<SetInfoProduct1>();
                DragProductUpgrade1 card = UpgradeScene.Card<DragProductUpgrade1>(17);
                popup.dragProduct = card;
                card._type1 = Product_Type1.Burrito;
                card.popupInfo = Host.Wire(popup).gameObject;
                m.productUpgrade1 = new[] { card };
                UpgradeScene.Open(card);
                return new UpgradeRig { Price = card.txtPrice, Click = card.ClickButton, Buy = popup.Upgrade, Popup = popup.gameObject,
                    KitchenPrice = () => Kitchen<DragButton1>(k => k.FoodID = DragButton1.Function.Burrito, () => MexicanData.PriceBurrito) };
            }
            case "Donut":
            {
                SetInfoProduct2 popup = Host.Make<SetInfoProduct2>();
                DragProductUpgrade2 card = UpgradeScene.Card<DragProductUpgrade2>(3);
                popup.dragProduct = card;
                card._type = Product_Type2.Vanilla;
                card.popupInfo = Host.Wire(popup).gameObject;
                m.productUpgrade2 = new[] { card };
                UpgradeScene.Open(card);
                return new UpgradeRig { Price = card.txtPrice, Click = card.ClickButton, Buy = popup.Upgrade, Popup = popup.gameObject,
                    KitchenPrice = () => Kitchen<DragButton2>(k => k.FoodID = DragButton2.Function.Vanilla, () => DonutData.PriceVanilla) };
            }
            case "Seafood":
            {
                SetInforProduct5 popup = Host.Make<SetInforProduct5>();
                DragProductUpgrade5 card = UpgradeScene.Card<DragProductUpgrade5>(5);
                popup.dragProduct = card;
                card._type5 = Product_Type5.Fish;
                card.popupInfo = Host.Wire(popup).gameObject;
                m.productUpgrade5 = new[] { card };
                UpgradeScene.Open(card);
                return new UpgradeRig { Price = card.txtPrice, Click = card.ClickButton, Buy = popup.Upgrade, Popup = popup.gameObject,
                    KitchenPrice = () => Kitchen<DragButton5>(k => k.FoodID = DragButton5.Function.Fish, () => GameSetting.PriceFish) };
            }
            case "Subway":
            {
                SetInforProduct7 popup = Host.Make<SetInforProduct7>();
                DragProductUpgrade7 card = UpgradeScene.Card<DragProductUpgrade7>(5);
                popup.dragProduct = card;
                card._type7 = Product_Type7.Bun;
                card.popupInfo = Host.Wire(popup).gameObject;
                m.productUpgrade7 = new[] { card };
                UpgradeScene.Open(card);
                return new UpgradeRig { Price = card.txtPrice, Click = card.ClickButton, Buy = popup.Upgrade, Popup = popup.gameObject,
                    KitchenPrice = () => Kitchen<DragButton7>(k => k.FoodID = DragButton7.Function.Bun, () => GameSetting.PriceBun7) };
            }
            default:
            {
                SetInforProduct8 popup = Host.Make<SetInforProduct8>();
                DragProductUpgrade8 card = UpgradeScene.Card<DragProductUpgrade8>(1);
                popup.dragProduct = card;
                card._type8 = Product_Type8.Vanilla;
                card.popupInfo = Host.Wire(popup).gameObject;
                m.productUpgrade8 = new[] { card };
                UpgradeScene.Open(card);
                return new UpgradeRig { Price = card.txtPrice, Click = card.ClickButton, Buy = popup.Upgrade, Popup = popup.gameObject,
                    KitchenPrice = () => Kitchen<DragButton8>(k => k.FoodID = DragButton8.Function.Vanilla, () => CakeShopData.PriceVanilla) };
            }
        }
    }

    /// <summary>
    /// Reloads the saved ranks, makes a kitchen button and sets its food before turning it on, so
    /// its startup sees that food. It then runs one second and returns what the price getter reads.
    /// </summary>
    static int Kitchen<T>(Action<T> food, Func<int> price) where T : Component
    {
        LevelScreen.SetData();
        T button = Host.Wire(Host.Make<T>());
        food(button);
        button.gameObject.SetActive(true);
        EngineHost.RunSeconds(1f);
        return price();
    }

    /// <summary>
    /// Each row pairs a restaurant with a saved level and its ingredient's save key. All rows
    /// expect the same table: 200 buys rank 2, 800 coins remain, the next price is 500 and the
    /// price in play is 7.
    /// </summary>
    [Theory]
    [InlineData("CakeShop", 16, "CakeShopVanillaUp")]
    [InlineData("Mexican", 41, "MexicanBurritoUp")]
    [InlineData("Donut", 71, "DonutVanillaUp")]
    [InlineData("Subway", 101, "Bun7Up")]
    [InlineData("Seafood", 191, "FishUp")]
    public void AnIngredientOfEachOtherKitchenIsBoughtWithCoinsAtTheTablePriceAndPricedHigherInPlay(string shop, int level, string key)
    {
        Host.Fresh();
        UpgradeScene.Money(level, 1000, 0);
        UpgradeRig rig = OpenUpgrade(shop);
        Assert.Equal("200", rig.Price.text);

        rig.Click();
        Assert.True(rig.Popup.activeSelf);
        rig.Buy();
        EngineHost.RunSeconds(2f);

        Assert.Equal(800, GameConstan.GetCoin());
        Assert.Equal(2, PlayerPrefs.GetInt(key));
        Assert.Equal("500", rig.Price.text);
        Assert.False(rig.Popup.activeSelf);
        Assert.Equal(7, rig.KitchenPrice());
    }

    /// <summary>
    /// A lighter save than Money: level 10 and the given wallet, without SetData or clearing the
    /// upgrade flags.
    /// </summary>
    static void Player(int coins, int gems)
    {
        PlayerPrefs.SetInt("Levels", 10);
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        GameSetting.Num_Levels = 10;
    }

    [Fact]
    public void BurgerCounterDecorationIsBoughtBuiltForGemsAndAddsItsBonus()
    {
        Host.Fresh();
        // 1000 coins and 10 gems. The first left-counter item costs 300 coins and starts a build
        // timer over 50 minutes long, during which the bonus stays +0%. A second tap on the spot
        // offers a skip for 5 gems, which ends the timer, puts item 1 in use and shows +2%.
        Player(1000, 10);
        DecorateScene.Build(true);
        DecorateScene.Open();

        // The pointer event is null, so the spot's handler must not read it.
        DecorateScene.Spot.OnPointerClick(null);
        EngineHost.RunFrames(2);
        Assert.True(DecorateScene.Shop.gameObject.activeSelf);
        Assert.Equal("300", DecorateScene.Shop.txtPriceCoin[0].text);

        DecorateScene.Shop.ClickBuyItem(1);
        EngineHost.RunSeconds(1f);
        Assert.Equal(700, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.True(DateTime.Parse(PlayerPrefs.GetString("Dem1car1")) > DateTime.Now.AddMinutes(50));
        Assert.True(DecorateScene.Badge.gameObject.activeSelf);
        Assert.Equal("+0%", DecorateScene.Ui.txtPercentCoin.text);

        DecorateScene.Spot.OnPointerClick(null);
        EngineHost.RunFrames(2);
        Assert.True(DecorateScene.BuyTime.gameObject.activeSelf);
        Assert.Equal("5", DecorateScene.BuyTime.txtPrice.text);
        DecorateScene.BuyTime.ClickButtonBuy();
        EngineHost.RunSeconds(1f);

        Assert.Equal(5, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgerUsecar"));
        Assert.Equal("+2%", DecorateScene.Ui.txtPercentCoin.text);
        Assert.Equal(1, GameSetting.PercentTotalWisk);
    }

    [Theory]
    [InlineData("Cake", "DecorateCakecrown", "Dem2crown1", "DecorateCakeUsecrown")]
    [InlineData("Sushi", "DecorateSushitree", "Dem3tree1", "DecorateSushiUsetree")]
    [InlineData("Mexican", "DecorateMexicananimal", "Dem4animal1", "DecorateMexicanUseanimal")]
    [InlineData("Donut", "DecorateDonutcandy", "Dem5candy1", "DecorateDonutUsecandy")]
    [InlineData("Subway", "DecorateSubwaycandy", "Dem6candy1", "DecorateSubwayUsecandy")]
    [InlineData("Pizza", "DecoratePizzaleft", "Dem7left1", "DecoratePizzaUseleft")]
    [InlineData("Seafood", "DecorateSeafoodbottle", "Dem8bottle1", "DecorateSeafoodUsebottle")]
    [InlineData("Cream", "DecorateCreamcandy", "Dem9candy1", "DecorateCreamUsecandy")]
    public void EachOtherRestaurantsCounterDecorationIsBoughtAtTheTablePriceBuiltAndThenAddsItsBonus(string shop, string owned, string timerKey, string inUse)
    {
        // Each row names a restaurant and three save keys: the owned flag (item number appended),
        // the build-timer key and the in-use key.
        Host.Fresh();
        Player(1000, 0);
        // Each case gives the restaurant's spot and shop types and stores a new kitchen manager in
        // that restaurant's static field; unmatched names take the cream case.
        switch (shop)
        {
            case "Cake": DecorateScene.Build(true, typeof(ClickDecorateCake), typeof(DecorateCake), () => FoodManager8.intance = Host.Make<FoodManager8>()); break;
            case "Sushi": DecorateScene.Build(true, typeof(ClickDecorateSushi), typeof(DecorateSushi), () => FoodManage4.instance = Host.Make<FoodManage4>()); break;
            case "Mexican": DecorateScene.Build(true, typeof(ClickDecorateMexican), typeof(DecorateMexican), () => FoodManage1.instance = Host.Make<FoodManage1>()); break;
            case "Donut": DecorateScene.Build(true, typeof(ClickDecorateDonut), typeof(DecorateDonut), () => FoodManage2.instance = Host.Make<FoodManage2>()); break;
            case "Subway": DecorateScene.Build(true, typeof(ClickDecorateSubway), typeof(DecorateSubway), () => FoodManager7.intance = Host.Make<FoodManager7>()); break;
            case "Pizza": DecorateScene.Build(true, typeof(ClickDecoratePizza), typeof(DecoratePizza), () => FoodManager6.instance = Host.Make<FoodManager6>()); break;
            case "Seafood": DecorateScene.Build(true, typeof(ClickDecorateSeafood), typeof(DecorateSeafood), () => FoodManager5.instance = Host.Make<FoodManager5>()); break;
            default: DecorateScene.Build(true, typeof(ClickDecorateCream), typeof(DecorateCream), () => FoodManager9.instance = Host.Make<FoodManager9>()); break;
        }
        DecorateScene.Open();

        ((UnityEngine.EventSystems.IPointerClickHandler)DecorateScene.AnySpot).OnPointerClick(null);
        EngineHost.RunFrames(2);
        Assert.True(DecorateScene.AnyShop.gameObject.activeSelf);
        Assert.Equal("300", ((Text[])Host.Get(DecorateScene.AnyShop, "txtPriceCoin"))[0].text);

        DecorateScene.Tap("ClickBuyItem", 1);
        EngineHost.RunSeconds(1f);
        Assert.Equal(700, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt(owned + "1"));
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(timerKey)) > DateTime.Now.AddMinutes(50));
        Assert.True(DecorateScene.Badge.gameObject.activeSelf);
        Assert.Equal("+0%", DecorateScene.Ui.txtPercentCoin.text);

        // The finish time is rewritten 5 seconds in the past, in the same string form parsed
        // above, so the timer completes within the 2-second run.
        PlayerPrefs.SetString(timerKey, DateTime.Now.AddSeconds(-5).ToString());
        EngineHost.RunSeconds(2f);
        Assert.False(DecorateScene.Badge.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey(timerKey));
        Assert.Equal(1, PlayerPrefs.GetInt(inUse));
        Assert.Equal("+2%", DecorateScene.Ui.txtPercentCoin.text);

        // Choosing item 0, the default, takes the in-use key back to 0.
        DecorateScene.Tap("ClickUseItem", 0);
        Assert.Equal(0, PlayerPrefs.GetInt(inUse));
    }

    [Fact]
    public void AFinishedDecorationRaisesTheCoinsOfAWonLevel()
    {
        Host.Fresh();
        Player(1000, 0);
        PlayerPrefs.SetInt("DecorateBurgercar1", 1);
        PlayerPrefs.SetInt("DecorateBurgerUsecar", 1);
        DecorateScene.Build(false);
        DecorateScene.Open();
        Assert.Equal(2, GameSetting.PercentTotalCoin);

        GameManage.instance = Host.Make<GameManage>();
        GameWin win = Host.Make<GameWin>();
        Host.Wire(win);
        win.Level.gameObject.AddComponent<AutoTranslate>();
        // These statics are what the win screen reads when turned on, so they are set before
        // activation.
        GameSetting.Num_Class = 1;
        GameSetting.Current_Coins = 100;
        GameSetting.WiskEarnDecorate = 0;
        win.gameObject.SetActive(true);
        EngineHost.RunFrames(2);
        Assert.Equal(1102, GameConstan.GetCoin());
    }

    [Fact]
    public void ABuildTimerThatRunsOutPutsTheDecorationInUseWithItsBonusAndShowsTheDoneBox()
    {
        // Item 2 is owned with 30 minutes left, so after 1.5 s the badge stays and the bonus is 0.
        // Backdating the timer ends it within 2 s: item 2 goes in use (key value 2), the bonus
        // becomes 2 and the done box shows.
        Host.Fresh();
        Player(1000, 0);
        PlayerPrefs.SetInt("DecorateBurgercar2", 1);
        PlayerPrefs.SetString("Dem1car2", DateTime.Now.AddMinutes(30).ToString());
        DecorateScene.Build(true);
        DecorateScene.Open();
        Assert.True(DecorateScene.Badge.gameObject.activeSelf);
        EngineHost.RunSeconds(1.5f);
        Assert.True(DecorateScene.Badge.gameObject.activeSelf);
        Assert.Equal(0, GameSetting.PercentTotalCoin);

        PlayerPrefs.SetString("Dem1car2", DateTime.Now.AddSeconds(-5).ToString());
        EngineHost.RunSeconds(2f);
        Assert.False(DecorateScene.Badge.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Dem1car2"));
        Assert.Equal(2, PlayerPrefs.GetInt("DecorateBurgerUsecar"));
        Assert.Equal(2, GameSetting.PercentTotalCoin);
        Assert.True(DecorateScene.Badge.imgBox.gameObject.activeSelf);
    }

    [Fact]
    public void ADecorationShortOfCoinsIsPaidWithGemsOnlyOnceTheConversionIsAccepted()
    {
        Host.Fresh();
        // 100 coins against a 300 price, with 5 gems. The conversion popup asks for 2 gems and
        // takes nothing. Accepting takes all 100 coins and 2 gems (5 down to 3) and grants item 1.
        Player(100, 5);
        DecorateScene.Build(true);
        DecorateScene.Open();
        DecorateScene.Spot.OnPointerClick(null);
        EngineHost.RunFrames(2);

        DecorateScene.Shop.ClickBuyItem(1);
        EngineHost.RunFrames(2);
        Assert.True(DecorateScene.Shop.PopupConvert.gameObject.activeSelf);
        Assert.Equal("2", DecorateScene.Shop.PopupConvert.txtGem.text);
        Assert.Equal(100, GameConstan.GetCoin());
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgercar1"));

        DecorateScene.Shop.btnBuyConvert.onClick.Invoke();
        EngineHost.RunSeconds(1f);
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(3, GameConstan.GetGem());
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
    }

    [Fact]
    public void OnlyAnOwnedDecorationCanBeSelectedAndTheDefaultAlwaysCan()
    {
        Host.Fresh();
        // Only item 1 is owned and the wallet is empty. Item 2 is refused, item 1 is accepted and
        // checked, and item 0 is accepted without ownership.
        Player(0, 0);
        PlayerPrefs.SetInt("DecorateBurgercar1", 1);
        DecorateScene.Build(true);
        DecorateScene.Open();
        DecorateScene.Spot.OnPointerClick(null);
        EngineHost.RunFrames(2);

        DecorateScene.Shop.ClickUseItem(2);
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgerUsecar"));
        DecorateScene.Shop.ClickUseItem(1);
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgerUsecar"));
        Assert.True(DecorateScene.Shop.check[1].activeSelf);
        DecorateScene.Shop.ClickUseItem(0);
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgerUsecar"));
    }

    [Fact]
    public void TheCompletionBoxPaysTheGiftOnceTheRestaurantIsFullyDecoratedAndOnlyOnce()
    {
        // At decoration level 14 the top-bar box pays nothing and writes no claim key. One more
        // level makes it pay 1000 coins, 10 gems and one double-coin item, set the claim key and
        // hide the box. After a rebuild the box is still hidden, so the gift cannot be claimed
        // twice.
        Host.Fresh();
        Player(0, 0);
        PlayerPrefs.SetInt("DecorateBurgerLevel", 14);
        DecorateScene.Build(true);
        DecorateScene.Open();
        DecorateScene.Ui.ClickBoxTopBar();
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.False(PlayerPrefs.HasKey("KEY_CLAIM_BURGER"));

        DecorateBurgerData.AddLevelDecorate(1);
        DecorateScene.Ui.ClickBoxTopBar();
        EngineHost.RunFrames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLAIM_BURGER"));
        Assert.Equal(1000, GameConstan.GetCoin());
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal(1, GameConstan.GetNumberDoubleCoin());
        Assert.False(((GameObject)Host.Get(DecorateScene.Ui, "boxTopBar")).activeSelf);

        EngineHost.Reset();
        DecorateScene.Build(true);
        DecorateScene.Open();
        Assert.False(((GameObject)Host.Get(DecorateScene.Ui, "boxTopBar")).activeSelf);
    }

    [Fact]
    public void PassingTheMexicanCapWithEnoughStarsUnlocksTheDonutShopAndOpensItsLevels()
    {
        Host.Fresh();
        PlayerPrefs.SetInt("Levels", 71);
        GameConstan.SetlevelUnlock(70);
        GameConstan.AddStar(70);
        MapScene.Build();

        LoadData.instance.CallLevelScreen();
        EngineHost.RunFrames(2);
        Assert.True(MapScene.Popup.gameObject.activeSelf);
        Assert.Equal(4, GameSetting.idRestaurant);
        Assert.Equal("70/65", MapScene.Popup.txtStarCollect.text);

        MapScene.Popup.ClickButton();
        EngineHost.RunSeconds(4f);
        Assert.Equal(5, GameConstan.GetStar());
        Assert.Equal(100, GameConstan.GetLevelUnlock());
        Assert.False(MapScene.Popup.gameObject.activeSelf);
        Assert.True(LoadData.instance.Drag_Level[70].unlock);
        Assert.True(LoadData.instance.Drag_Level[99].gameObject.activeSelf);
        Assert.False(LoadData.instance.Drag_Level[100].gameObject.activeSelf);
        Assert.False(MapController.instance.congtruongRes[2].activeSelf);
        Assert.True(MapController.instance.iconRestaurant[2].activeSelf);
    }

    [Fact]
    public void TooFewStarsLeaveTheNextRestaurantLocked()
    {
        // 16 stars against the 17 needed: accepting changes nothing and closes the popup. With one
        // more star, accepting spends all 17 and raises the cap from 15 to 40.
        Host.Fresh();
        PlayerPrefs.SetInt("Levels", 16);
        GameConstan.AddStar(16);
        MapScene.Build();
        // A site button for restaurant 2 opens the unlock popup directly.
        RestaurantId site = Host.Part<RestaurantId>();
        site.idRestaurant = 2;

        site.ClickButton();
        EngineHost.RunFrames(2);
        Assert.Equal("16/17", MapScene.Popup.txtStarCollect.text);
        MapScene.Popup.ClickButton();
        EngineHost.RunSeconds(4f);
        Assert.Equal(16, GameConstan.GetStar());
        Assert.Equal(15, GameConstan.GetLevelUnlock());
        Assert.False(MapScene.Popup.gameObject.activeSelf);

        GameConstan.AddStar(1);
        site.ClickButton();
        EngineHost.RunFrames(2);
        MapScene.Popup.ClickButton();
        EngineHost.RunSeconds(4f);
        Assert.Equal(0, GameConstan.GetStar());
        Assert.Equal(40, GameConstan.GetLevelUnlock());
    }

    [Fact]
    public void AnOldSaveIsRenumberedToTheNewRestaurantOrderAndRewardedOnce()
    {
        // A save at level 85 with cap 100 and LevelUp keys 71 and 84. Starting the map moves these
        // down by 30: level 55, keys 41 and 54, cap 70. The old key is removed, and the reward
        // popup opens with its coins and gems already paid. After claiming, a second map start
        // leaves level, cap and coins unchanged.
        Host.Fresh();
        GameSetting.Num_Levels = 85;
        PlayerPrefs.SetInt("Levels", 85);
        PlayerPrefs.SetInt("LevelUp71", 3);
        PlayerPrefs.SetInt("LevelUp84", 1);
        GameConstan.SetlevelUnlock(100);
        MapScene.Build();
        LoadData.instance.gameObject.SetActive(true);
        EngineHost.RunFrames(3);

        Assert.Equal(55, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUp41"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp54"));
        Assert.False(PlayerPrefs.HasKey("LevelUp71"));
        Assert.Equal(70, GameConstan.GetLevelUnlock());
        UIRewardSushi reward = UnityEngine.Object.FindObjectOfType<UIRewardSushi>();
        Assert.True(reward != null && reward.gameObject.activeInHierarchy);
        Assert.Equal(UIRewardSushi.NumCoin, GameConstan.GetCoin());
        Assert.Equal(UIRewardSushi.NumGem, GameConstan.GetGem());

        reward.ClickClaim();
        EngineHost.RunFrames(2);
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        MapScene.Build();
        LoadData.instance.gameObject.SetActive(true);
        EngineHost.RunFrames(3);
        Assert.Equal(55, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(70, GameConstan.GetLevelUnlock());
        Assert.Equal(UIRewardSushi.NumCoin, GameConstan.GetCoin());
    }

    [Fact]
    public void ANewPlayerIsNeitherRenumberedNorRewarded()
    {
        // A new save at level 1: starting the map only marks the change done
        // (rewardChangeRestaurant = 1), keeps cap 15 and pays nothing.
        Host.Fresh();
        GameSetting.Num_Levels = 1;
        MapScene.Build();
        LoadData.instance.gameObject.SetActive(true);
        EngineHost.RunFrames(3);

        Assert.Equal(1, PlayerPrefs.GetInt("rewardChangeRestaurant"));
        Assert.Equal(15, GameConstan.GetLevelUnlock());
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.True(UnityEngine.Object.FindObjectOfType<UIRewardSushi>() == null || !UnityEngine.Object.FindObjectOfType<UIRewardSushi>().gameObject.activeInHierarchy);
    }

    [Theory]
    [InlineData(140, 14, 3)]
    [InlineData(170, 12, 7)]
    public void EveryItemOfTheSushiOrPizzaKitchenStopsAtRankThreeAndThenTheRestaurantCountsAsFullyUpgraded(int level, int items, int shop)
    {
        // Rows are sushi (level 140, 14 cards, restaurant 3) and pizza (level 170, 12 cards,
        // restaurant 7). Each card climbs from rank 1 to 3: 200 coins, then 500 coins plus 5 gems.
        // On the third pass each tap hits the top rank and buys nothing, so each card costs 700
        // coins and every gem is spent. For sushi that is 14 × 700 = 9800 coins and 70 gems.
        Host.Fresh();
        UpgradeScene.Money(level, 100000, items * 5);
        UpgradeManage m = UpgradeScene.Build();
        Component[] cards = new Component[items];
        for (int i = 0; i < items; i++)
            cards[i] = shop == 3 ? UpgradeScene.Card<DragProductUpgrade4>(i + 1) : UpgradeScene.Card<DragProductUpgrade6>(i + 1);
        if (shop == 3) m.productUpgrade4 = Array.ConvertAll(cards, c => (DragProductUpgrade4)c);
        else m.productUpgrade6 = Array.ConvertAll(cards, c => (DragProductUpgrade6)c);
        UpgradeScene.Open(cards);

        for (int tap = 0; tap < 3; tap++)
            foreach (Component c in cards)
            {
                if (c is DragProductUpgrade4 sushi) sushi.ClickButton(); else ((DragProductUpgrade6)c).ClickButton();
                EngineHost.RunSeconds(2f);
            }

        Assert.Equal(100000 - items * 700, GameConstan.GetCoin());
        Assert.Equal(0, GameConstan.GetGem());
        Assert.True(GameSetting.isFullUpgradeInRestaurant(shop));
    }
}
