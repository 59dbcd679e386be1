/*
 * Test helpers assemble a bare restaurant gameplay scene in code, and the tests below drive its
 * sushi, seafood, pizza and ice-cream kitchens. Play3Scene builds the parts the kitchens share.
 * PickLevel sets the level before anything loads. Services creates the audio, UI and camera
 * objects and keeps the top bar, which Controller then gives to the GameManage it builds.
 * Controller also stores that GameManage in the static Manage, which Wanted, Waiting, Play and
 * AssertWon all read. So each test calls PickLevel, Services and Controller in that order, adds
 * its own stations, calls Finish, activates the objects, and then either plays the level to a win
 * through Play or taps single stations and checks the resulting state or price.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a gameplay scene of one restaurant holds (the parts every kitchen shares), built for the
/// sushi, pizza, seafood and ice-cream tests.
/// </summary>
internal static class Play3Scene
{
    /// <summary>
    /// Static, so it keeps the controller from the last Controller call across tests until
    /// Controller replaces it; Wanted, Waiting, Play, AssertWon and the test helper Waiting all
    /// read it and throw if no Controller call has happened.
    /// </summary>
    public static GameManage Manage;

    /// <summary>
    /// The map's part: a player past the kitchen tutorials picks the level, the level data is read
    /// and the kitchen's upgrade levels are set.
    /// </summary>
    public static void PickLevel(int level)
    {
        // Every listed tutorial key is marked done so no tutorial flow starts during the run; the
        // two isTutorial statics below are cleared for the same reason, because statics outlive a
        // single test.
        GameplayScene.TutorialsDone("TutorialSeaweed", "TutorialOnion", "TutorialPepperoni", "TutorialTrash", "TutorialCustomer",
            "TutorialDay1Res4", "TutorialDay1Res6", "TutorialDay1Res8", "TutorialDay1Res9", "TutorialBurn", "TutorialCustomerAngry",
            "TutorialPizzaDay1", "CreamDay1", "CreamSprinkes");
        TutorialRes6.isTutorial = false;
        TutorialRes9.isTutorial = false;
        // The level is written both to the "Levels" preference and to GameSetting. AssertWon later
        // expects the preference to have moved from this value to level + 1.
        PlayerPrefs.SetInt("Levels", level);
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = 1;
        // The scene state is prepared first, then the level data is read for this level, and then
        // LevelScreen takes its data; tests check menu lists and prices right after this call, so
        // all of them must be in place by the time it returns.
        GameplayScene.PlainLevel();
        Host.Make<LoadData>().LoadInfoGameplay(level);
        LevelScreen.SetData();
    }

    /// <summary>
    /// Set by Services and copied into each controller's topBar by Controller, so Services must run
    /// before Controller in a test.
    /// </summary>
    public static TopBar Top;

    public static void Services()
    {
        Host.Wire(Host.Part<SoundManager>());
        Host.Wire(Host.Part<BackgroudMusic>());
        UIGamePlay ui = Host.Part<UIGamePlay>();
        // The bonus object is created and given to the UI before the UI itself is wired, so
        // Host.Wire(ui) sees coin_bonus already set.
        ui.coin_bonus = Host.Obj("CoinBonus", null, false);
        Host.Wire(ui.coin_bonus.AddComponent<BonusController>());
        Host.Wire(ui);
        UIGamePlayHandle handle = Host.Make<UIGamePlayHandle>();
        handle.Combo = Host.Obj("Combo", null, false);
        Host.Wire(handle.Combo.AddComponent<ComboController>());
        // Instance is set by reflection with a null target, which only works because it is a
        // static property; from here on, code that reads UIGamePlayHandle.Instance gets this
        // handle.
        typeof(UIGamePlayHandle).GetProperty("Instance").SetValue(null, handle);
        Top = GameplayScene.Bar(null);
        Camera cam = Host.Part<Camera>("Main Camera");
        // The "MainCamera" tag is what Unity's Camera.main looks up, so code that uses Camera.main
        // finds this camera.
        cam.gameObject.tag = "MainCamera";
    }

    /// <summary>The level controller with its customers, counters and popups; left inactive.</summary>
    public static GameManage Controller(int customers = 8)
    {
        GameManage gm = Host.Make<GameManage>("GameController");
        gm.gameObject.tag = "GameController";
        gm.Background = Host.Obj("Background", gm.transform);
        // Four order slots are built, each with a coin object whose CoinsEffect gets the slot
        // index as its id (0 to 3) and its own inactive star effect; ListOrders[i] and coins[i]
        // always refer to the same slot i.
        gm.ListOrders = new GameObject[4];
        gm.coins = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ListOrder slot = Host.Part<ListOrder>("ListOrder" + i, gm.Background.transform);
            GameObject coin = Host.Obj("Coin" + i, slot.transform, false);
            coin.AddComponent<AudioSource>();
            CoinsEffect effect = coin.AddComponent<CoinsEffect>();
            effect.id = i;
            effect.StarEffect = Host.Obj("Star", null, false);
            Host.Part<StarEffect>("StarEffect", effect.StarEffect.transform);
            Host.Wire(effect);
            slot.Coins = coin;
            gm.ListOrders[i] = slot.gameObject;
            gm.coins[i] = coin;
        }
        // One inactive customer object per requested customer, eight by default; the test helper
        // Waiting indexes this array, so it can add at most this many customers.
        gm.Player = new GameObject[customers];
        for (int i = 0; i < customers; i++) gm.Player[i] = Customer(gm.Background.transform, i).gameObject;
        gm.closed = Host.Obj("Closed", gm.transform, false);
        gm.closed.AddComponent<AudioSource>();
        GameWin win = Host.Make<GameWin>("GameWin");
        Host.Wire(win);
        win.Level.gameObject.AddComponent<AutoTranslate>();
        gm._gameWin = win.gameObject;
        gm._gameLose = Host.Obj("GameLost", null, false);
        gm.topBar = Top;
        // The drink and clock objects are created as children of the controller, so the Find calls
        // below, which search only direct children by name, locate them; a renamed entry here
        // makes the matching Find return null and its .gameObject throw.
        foreach (string name in new[] { "Coke1", "Coke2", "Coke3", "ClockCoke", "ClockMachine", "Soda" })
            Host.Obj(name, gm.transform, false).AddComponent<Image>();
        gm.Coke1 = gm.transform.Find("Coke1").gameObject;
        gm.Coke2 = gm.transform.Find("Coke2").gameObject;
        gm.Coke3 = gm.transform.Find("Coke3").gameObject;
        gm.Soda = gm.transform.Find("Soda").gameObject;
        Manage = gm;
        return gm;
    }

    /// <summary>
    /// Builds one inactive customer with an inactive order banner whose timer points back at the
    /// customer, a MenuOrder holding four child slots, and an idFood array of three entries, the
    /// same length the tests compare against.
    /// </summary>
    static PlayerController Customer(Transform parent, int i)
    {
        GameObject go = Host.Obj("Customer" + i, parent, false);
        PlayerController pc = go.AddComponent<PlayerController>();
        GameObject banner = Host.Obj("OrderBanner", go.transform, false);
        banner.AddComponent<Image>();
        CountTimeOrder bar = banner.AddComponent<CountTimeOrder>();
        bar._playerControl = pc;
        Host.Wire(bar);
        pc._OrderBanner = banner;
        GameObject menu = Host.Obj("MenuOrder", go.transform);
        for (int k = 0; k < 4; k++) Host.Obj("Slot" + k, menu.transform);
        pc.MenuOrder = menu.transform;
        pc.idFood = new int[3];
        pc._countTimeOrder = bar;
        Host.Wire(pc);
        // animationSpine is read only after Host.Wire(pc) has run, so the wiring must stay before
        // this line.
        pc.animationSpine.gameObject.AddComponent<MeshRenderer>();
        return pc;
    }

    /// <summary>Order bubble templates, inactive: a MenuOrder with three food icons, each in its own slot.</summary>
    public static GameObject[] Bubbles(int count, Type icon = null) =>
        GameplayScene.Bubbles(Enumerable.Repeat(3, count).ToArray(), icon, name => Host.Obj(name, null, false));

    /// <summary>Flying-dish templates carrying the mover the serving class looks for.</summary>
    public static GameObject[] Flyers<TMove>(int count, Type extra = null) where TMove : Component
    {
        // Each template is inactive and carries an Image, a Canvas, the wired mover TMove and, if
        // given, a second wired component of type extra; the list index is also the number in the
        // object's "Dish" name.
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = Host.Obj("Dish" + i, null, false);
            go.AddComponent<Image>();
            go.AddComponent<Canvas>();
            Host.Wire(go.AddComponent<TMove>());
            if (extra != null) Host.Wire((Component)go.AddComponent(extra));
            list[i] = go;
        }
        return list;
    }

    /// <summary>
    /// Returns n new, empty sprite atlases, enough to fill array fields that the kitchen code
    /// indexes.
    /// </summary>
    public static SpriteAtlas[] Atlases(int n) => Enumerable.Range(0, n).Select(_ => new SpriteAtlas()).ToArray();

    /// <summary>
    /// The station starts inactive with an Image beside the requested component; tests set its
    /// fields first and activate it only when the scene is complete.
    /// </summary>
    public static T Station<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Host.Obj(name, parent, false);
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    /// <summary>Fills the controller's remaining scene references; the customer list starts empty.</summary>
    public static void Finish(GameManage gm)
    {
        // Uses the reflective Wire below rather than Host.Wire directly, so the controller's
        // customer lists end up empty instead of holding wired objects.
        Wire(gm, 4);
    }

    /// <summary>Host.Wire, leaving customer lists (filled at run time) empty.</summary>
    public static T Wire<T>(T c, int n = 3) where T : Component
    {
        // Collects every instance field whose type is exactly List<PlayerController>. GetFields on
        // the runtime type does not return private fields declared on its base classes, so those
        // lists are left alone.
        var lists = c.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Where(f => f.FieldType == typeof(System.Collections.Generic.List<PlayerController>)).ToList();
        // Each list holds one null entry while Host.Wire runs and is cleared afterward. The
        // component therefore ends with non-null, empty lists; if Host.Wire set a list to null,
        // the Clear below would throw.
        foreach (var f in lists) f.SetValue(c, new System.Collections.Generic.List<PlayerController> { null });
        Host.Wire(c, n);
        foreach (var f in lists) ((System.Collections.Generic.List<PlayerController>)f.GetValue(c)).Clear();
        return c;
    }

    /// <summary>A tap on an object: every pointer-down handler on it gets the event, as the event system sends it.</summary>
    public static void Press(GameObject go)
    {
        // Each IPointerDownHandler component on the object receives its own PointerEventData built
        // with no event system. A tap on an object with several handlers, such as the pizza oven's
        // two station components, reaches all of them in the order GetComponents returns them.
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(null));
    }

    /// <summary>Whether a customer at the counter still waits for this food id.</summary>
    public static bool Wanted(int idFood) =>
        idFood > 0 && Manage._List_Player.Any(p => p != null && p.isOrder && p.tag == "Player" && p.idFood.Contains(idFood));

    /// <summary>The waiting customer (at the counter, order shown, not yet served).</summary>
    public static PlayerController Waiting() =>
        Manage._List_Player.FirstOrDefault(p => p != null && p.isOrder && !p.hideOrderBanner && p.tag == "Player" && p.idFood.Any(f => f != 0));

    /// <summary>
    /// Plays until the level ends (win popup or the buy-more-customers offer): each frame the
    /// player looks at the customer waiting longest; <paramref name="serve"/> taps a finished dish
    /// that customer ordered (true when served), <paramref name="cook"/> makes the next tap at the
    /// stations, at most one every 0.4 s. Returns the number of dishes served.
    /// </summary>
    public static int Play(Func<PlayerController, bool> serve, Action<PlayerController> cook, float maxSeconds = 400f)
    {
        // lastTap starts at -1 so the first cook call goes through at once: at Time.time 0, 0 -
        // (-1) = 1 is not below 0.4.
        int served = 0;
        float lastTap = -1f;
        Assert.True(EngineHost.RunUntil(() =>
        {
            // The run ends as soon as either the win popup or the _CusBuy object is active, so
            // AssertWon has to tell a win from the offer.
            if (Manage._gameWin.activeSelf || Manage._CusBuy.activeSelf) return true;
            PlayerController c = Waiting();
            if (c == null) return false;
            // Serving is tried on every call and is not limited by the 0.4 s gap; a successful
            // serve skips cooking for that call, so a tap at 0.0 is followed by the next cook tap
            // no earlier than 0.4.
            if (serve(c)) { served++; return false; }
            if (Time.time - lastTap < 0.4f) return false;
            lastTap = Time.time;
            cook(c);
            return false;
        }, maxSeconds), "the level ends");
        return served;
    }

    public static void AssertWon(int level, int served)
    {
        // The served count from Play must reach the level's customer number, the win popup must be
        // showing and the coins must reach the one-star mark; then the saved level must be level +
        // 1 and "LevelUp" plus the level number must be 1.
        Assert.True(served >= GameSetting.CUS_NUM, "served " + served);
        Assert.True(Manage._gameWin.activeSelf, "coins " + GameSetting.Current_Coins + " of " + GameSetting.STAR1);
        Assert.True(GameSetting.Current_Coins >= GameSetting.STAR1);
        Assert.Equal(level + 1, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp" + level));
    }
}

/// <summary>
/// Each test starts from Host.Fresh and builds only the stations its kitchen needs; full-level
/// tests finish through Play3Scene.Play and AssertWon, the others tap stations directly and check
/// state or prices.
/// </summary>
public class PlayRestaurantsBTests
{
    [Fact]
    public void SushiLevelReadsItsMenuCooksRiceRollsSushiServesItAndIsWon()
    {
        Host.Fresh();
        // isCall is set before PickLevel, which reads the level data; the next asserts then check
        // the menu list IndexFood4 holds and the first food id for level 131.
        IndexFood4.isCall = true;
        Play3Scene.PickLevel(131);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, IndexFood4.listOrderFood.ToArray());
        Assert.Equal(1, GameSetting.FoodID1);

        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Transform k = gm.transform;
        FoodManage4 food = Host.Make<FoodManage4>();
        // The food manager is wired before its atlas and template fields are set, so these
        // assignments are not overwritten by the wiring.
        Play3Scene.Wire(food, 4);
        Host.Set(food, "spriteAtlasSushi", Play3Scene.Atlases(4));
        food.List_Food_Order = Play3Scene.Bubbles(12, typeof(SushiOrder));
        food.List_Food = Play3Scene.Flyers<MoveOrder4>(4, typeof(SushiOrder));
        Host.Part<IndexFood4>();

        // Rice cooker with its cooking animation and clock.
        DragButton4 pan = Play3Scene.Station<DragButton4>("PanSushi", k);
        pan.FoodID = DragButton4.Function.PanSushi;
        GameObject riceAnim = Host.Obj("RiceAnim", pan.transform, false);
        Play3Scene.Wire(riceAnim.AddComponent<CookRice>());
        // The same animation object fills all three skeleton slots, so any index the pan uses
        // reaches the one CookRice component.
        pan.animationSkeleton = new[] { riceAnim, riceAnim, riceAnim };
        pan.spriteAtlasSushi = Play3Scene.Atlases(3);
        TimeCooking4 riceClock = GameplayScene.Clock<TimeCooking4>("ClockRice", pan.transform);
        riceClock._foodOption = TimeCooking4.FoodOption.Rice;
        // The pan and its clock sit at index 0 of the controller's round-pan and clock arrays; the
        // cook lambda below checks the pan through the "Meat0" state key.
        gm.Round_Pan = new[] { pan.gameObject };
        gm.Clock_Round = new[] { riceClock.gameObject };

        // The rolling mat with its rice portions, and the ingredients.
        ItemFood mat = Host.Make<ItemFood>("Mat");
        Play3Scene.Wire(mat);
        mat.spriteAtlasSushi = new SpriteAtlas();
        mat.animate.enabled = false;
        DragButton4 rice = Play3Scene.Station<DragButton4>("Rice", mat.transform);
        rice.FoodID = DragButton4.Function.Rice;
        // riceCook[0] is the tappable rice station; the cook lambda checks its activeSelf to
        // choose between tapping the pan and tapping the rice.
        mat.riceCook = new[] { rice.gameObject, Host.Obj("Rice1", mat.transform, false), Host.Obj("Rice2", mat.transform, false) };
        DragButton4 tuna = Play3Scene.Station<DragButton4>("Tuna", k);
        tuna.FoodID = DragButton4.Function.Tuna;
        DragButton4 dishes = Play3Scene.Station<DragButton4>("Dishes", k);
        dishes.FoodID = DragButton4.Function.Dish;

        // Plates, and a tea cup under the tea machine.
        int plates = GameSetting.Dish_Bugger_Num;
        gm.ListDish_Bugger = new GameObject[plates];
        gm.Bugger = new Image[plates];
        for (int i = 0; i < plates; i++)
        {
            DragOderFood4 plate = Play3Scene.Station<DragOderFood4>("Plate" + i, k);
            plate._listFoodOrder = DragOderFood4.ListFood.Sushi;
            plate.PanMeatID = i;
            plate.sushi = Host.Obj("Sushi", plate.transform, false);
            plate.sushi.AddComponent<Image>();
            // The plate is wired after its sushi child is added, and its wasabi, ginger and dish
            // objects are used only after this call.
            Play3Scene.Wire(plate);
            plate.wasabi.AddComponent<Image>();
            plate.ginger.AddComponent<Image>();
            plate.spriteAtlasSushi = Play3Scene.Atlases(4);
            gm.ListDish_Bugger[i] = plate.gameObject;
            gm.Bugger[i] = plate.dish.AddComponent<Image>();
        }
        DragOderFood4 cup = Play3Scene.Station<DragOderFood4>("TeaCup", k);
        cup._listFoodOrder = DragOderFood4.ListFood.Tea;
        Host.Obj("Glass", cup.transform).AddComponent<Image>();
        TimeCooking4 teaClock = GameplayScene.Clock<TimeCooking4>("Clock", cup.transform);
        teaClock._foodOption = TimeCooking4.FoodOption.Coke;
        cup.skeletonTea = Host.Obj("TeaAnim", cup.transform, false);
        gm.ClockCoke = teaClock.gameObject;
        // Only the tea cup is activated here, before Finish; the other stations are activated
        // together after Finish below.
        cup.gameObject.SetActive(true);
        DragButton4 teaMachine = Play3Scene.Station<DragButton4>("TeaMachine", k);
        teaMachine.FoodID = DragButton4.Function.Tea;
        // Finish comes after every controller array is assigned, so its wiring sees the complete
        // scene.
        Play3Scene.Finish(gm);

        foreach (GameObject go in new GameObject[] { gm.gameObject, food.gameObject, pan.gameObject, mat.gameObject, tuna.gameObject, dishes.gameObject, teaMachine.gameObject })
            go.SetActive(true);

        int served = Play3Scene.Play(c =>
        {
            // The cup is checked first: it is served when the id it holds, 35, is also in the
            // customer's order. After that comes the first plate holding food id 1.
            if (cup.idFood == 35 && c.idFood.Contains(35)) { GameplayScene.Tap(cup); return true; }
            DragOderFood4 ready = gm.ListDish_Bugger.Select(p => p.GetComponent<DragOderFood4>()).FirstOrDefault(p => p.idFood == 1);
            if (ready != null && c.idFood.Contains(1)) { GameplayScene.Tap(ready); return true; }
            return false;
        }, c =>
        {
            // Cooking is skipped for customers whose order lacks food 1. Otherwise the else-if
            // chain makes at most one tap per call, chosen by the Bugger0 and Meat0 states, the
            // rice visibility and the mat's state and animation flag.
            if (!c.idFood.Contains(1)) return;
            if (gm.SetState_ListDish_Bugger["Bugger0"] == 0) GameplayScene.Tap(dishes);
            else if (mat.state == 0 && !rice.gameObject.activeSelf && gm.SetState_Round_Pan["Meat0"] == 0) GameplayScene.Tap(pan);
            else if (mat.state == 0 && rice.gameObject.activeSelf) GameplayScene.Tap(rice);
            else if (mat.state == 2) GameplayScene.Tap(tuna);
            else if (mat.state == 4 && !mat.isRunAnimation) GameplayScene.Tap(mat);
        });

        // Level 131 is won when AssertWon's checks pass with the served count returned by Play.
        Play3Scene.AssertWon(131, served);
    }

    [Fact]
    public void SeafoodLevelGrillsFishPoursColaServesThemAndIsWon()
    {
        Host.Fresh();
        // As in the sushi test, isCall is set before the level is read so that the menu assert
        // checks the level's IndexFood1 list.
        IndexFood1.isCall = true;
        Play3Scene.PickLevel(191);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, IndexFood1.listOrderFood.ToArray());

        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Transform k = gm.transform;
        FoodManager5 food = Host.Make<FoodManager5>();
        Play3Scene.Wire(food, 4);
        food.List_Food_Order = Play3Scene.Bubbles(18);
        // Four flying-dish templates, each with a MoveOrder1 and no extra component.
        food.List_Food = Play3Scene.Flyers<MoveOrder1>(4);

        DragButton5 fish = Play3Scene.Station<DragButton5>("Fish", k);
        fish.FoodID = DragButton5.Function.Fish;
        DragButton5 pan = Play3Scene.Station<DragButton5>("PanFish", k);
        pan.FoodID = DragButton5.Function.PanFish;
        Host.Obj("Grill", pan.transform, false);
        TimeCooking5 panClock = GameplayScene.Clock<TimeCooking5>("Clock", pan.transform);
        panClock._foodOption = TimeCooking5.FoodOption.Fish;
        gm.Round_Pan = new[] { pan.gameObject };
        gm.Clock_Round = new[] { panClock.gameObject };
        DragOrderFood5 dish = Play3Scene.Station<DragOrderFood5>("DishFish", k);
        dish._listFoodOrder = DragOrderFood5.ListFood.FishOrder;
        // The single fish dish is Bugger index 0, which the cook lambda checks through "Bugger0".
        gm.ListDish_Bugger = new[] { dish.gameObject };
        DragOrderFood5 glass = Play3Scene.Station<DragOrderFood5>("Glass", k);
        glass._listFoodOrder = DragOrderFood5.ListFood.Coke;
        TimeCooking5 glassClock = GameplayScene.Clock<TimeCooking5>("Clock", glass.transform);
        glassClock._foodOption = TimeCooking5.FoodOption.Coke;
        gm.ClockCoke = glassClock.gameObject;
        glass.gameObject.SetActive(true);
        DragButton5 cola = Play3Scene.Station<DragButton5>("ColaMachine", k);
        cola.FoodID = DragButton5.Function.Coke;
        Play3Scene.Finish(gm);
        foreach (GameObject go in new GameObject[] { gm.gameObject, food.gameObject, fish.gameObject, pan.gameObject, cola.gameObject })
            go.SetActive(true);

        int served = Play3Scene.Play(c =>
        {
            // The glass is offered before the dish; a spot with idFood 0 is empty and is never
            // tapped.
            foreach (DragOrderFood5 spot in new[] { glass, dish })
                if (spot.idFood != 0 && c.idFood.Contains(spot.idFood)) { GameplayScene.Tap(spot); return true; }
            return false;
        }, c =>
        {
            // A cooked pan is tapped only while the dish slot state is 0. A new fish is started
            // only when the customer wants food 1, the pan state is 0 and the dish holds nothing,
            // so no second fish is started while one is still on the dish.
            if (pan.MeatCompletel && gm.SetState_ListDish_Bugger["Bugger0"] == 0) GameplayScene.Tap(pan);
            else if (c.idFood.Contains(1) && gm.SetState_Round_Pan["Meat0"] == 0 && dish.idFood == 0) GameplayScene.Tap(fish);
        });

        Play3Scene.AssertWon(191, served);
    }

    [Fact]
    public void LobsterWithSauceIsPaidTheSaucePrice()
    {
        Host.Fresh();
        // Both upgrade preferences are written before PickLevel, which is where the kitchen's
        // upgrade levels are set, so the prices asserted below come from them.
        PlayerPrefs.SetInt("SaladsUp", 3);
        PlayerPrefs.SetInt("Lettuce2Up", 1);
        Play3Scene.PickLevel(191);
        // FoodID2 is overwritten after the level is read, so the later steps use 3 whatever the
        // level data gave.
        GameSetting.FoodID2 = 3;
        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        FoodManager5 food = Host.Make<FoodManager5>();
        Play3Scene.Wire(food, 4);
        food.List_Food_Order = Play3Scene.Bubbles(18);
        DragButton5 pan = Play3Scene.Station<DragButton5>("PanShrimp", gm.transform);
        pan.FoodID = DragButton5.Function.PanShrimp;
        DragButton5 sauce = Play3Scene.Station<DragButton5>("SauceLobster", gm.transform);
        sauce.FoodID = DragButton5.Function.SauceLobster;
        DragButton5 lettuce = Play3Scene.Station<DragButton5>("Lettuce", gm.transform);
        lettuce.FoodID = DragButton5.Function.Lettuces;
        DragOrderFood5 dish = Play3Scene.Station<DragOrderFood5>("DishLobster", gm.transform);
        dish._listFoodOrder = DragOrderFood5.ListFood.LobsterOrder;
        gm.Square_Pan = new[] { pan.gameObject };
        gm.ListDish_Hotdog = new[] { dish.gameObject };
        Play3Scene.Finish(gm);
        foreach (GameObject go in new GameObject[] { gm.gameObject, food.gameObject, pan.gameObject, sauce.gameObject, lettuce.gameObject, dish.gameObject })
            go.SetActive(true);
        // One second of frames lets the activated objects run their start-up code before the taps.
        EngineHost.RunSeconds(1f);

        // The pan's complete flag is set directly instead of waiting for a cook timer, so the pan
        // tap then the sauce tap finish a lobster dish at once.
        pan.SucsageComplete = true;
        GameplayScene.Tap(pan);
        GameplayScene.Tap(sauce);

        Assert.Equal(9, GameSetting.PriceSalads);
        Assert.Equal(5, GameSetting.PriceLettuce2);
        // The dish's price must equal the shrimp price plus the salads price, so the sauce is
        // charged the salads price.
        Assert.Equal(GameSetting.PriceShrimp + GameSetting.PriceSalads, PriceController.PriceOder(dish.idFood, 0, 0, false));
    }

    [Fact]
    public void PizzaLevelBakesSaucePizzasPoursSodaServesThemAndIsWon()
    {
        Host.Fresh();
        Play3Scene.PickLevel(161);
        // Level 161 is read with no isCall flag set first, and its pizza menu list and first food
        // id are checked right away.
        Assert.Equal(new[] { 1, 2, 3, 4, 8, 12, 13 }, IndexFood6.listOrderFood.ToArray());
        Assert.Equal(1, GameSetting.FoodID1);

        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Transform k = gm.transform;
        FoodManager6 food = Host.Make<FoodManager6>();
        food.atlas = new SpriteAtlas();
        food.List_Food_Order = Play3Scene.Bubbles(15, typeof(PizzaOrder));
        food.List_Food = Play3Scene.Flyers<MoveOrder6>(3, typeof(PizzaOrder));
        Host.Part<IndexFood6>();

        // The table where the dough gets its sauce; a tap on it sends the pizza to the oven.
        DragButton6 table = Play3Scene.Station<DragButton6>("Table", k);
        table.FoodID = DragButton6.Function.PizzaDone;
        Host.Wire(table.gameObject.AddComponent<TablePizza>());
        gm.ListDish_Bugger = new[] { table.gameObject };
        // The table is Bugger index 0; its Dough image is the Bugger entry and its state is read
        // through "Bugger0" in the cook lambda.
        gm.Bugger = new[] { Host.Obj("Dough", table.transform, false).AddComponent<Image>() };
        DragButton6 dough = Play3Scene.Station<DragButton6>("BunPizza", k);
        dough.FoodID = DragButton6.Function.BunPizza;
        DragButton6 sauce = Play3Scene.Station<DragButton6>("Sauce", k);
        sauce.FoodID = DragButton6.Function.Sauce;
        food.Sauce = sauce.gameObject;

        // The oven, which bakes the pizza and serves it, and the plate a pizza nobody waits for goes to.
        DragButton6 oven = Play3Scene.Station<DragButton6>("Oven", k);
        oven.FoodID = DragButton6.Function.OvenPizza;
        // The oven carries both the button and a DragOrderFood6 slot, so the serve lambda reads
        // the finished pizza from ovenSlot and taps the oven object.
        DragOrderFood6 ovenSlot = oven.gameObject.AddComponent<DragOrderFood6>();
        ovenSlot._listFoodOrder = DragOrderFood6.ListFood.HotdogOrder;
        GameObject baking = Host.Obj("PizzaCook", oven.transform, false);
        gm.Sausage = new[] { baking.AddComponent<Image>() };
        PizzaCook pizza = Host.Wire(baking.AddComponent<PizzaCook>());
        // ResetOvenPizza is called once right after wiring, so the oven's baking part starts from
        // its reset state before the level runs.
        pizza.ResetOvenPizza();
        TimeCooking6 ovenClock = GameplayScene.Clock<TimeCooking6>("Clock", oven.transform);
        ovenClock._foodOption = TimeCooking6.FoodOption.Oven;
        gm.Square_Pan = new[] { oven.gameObject };
        gm.Clock_Square = new[] { ovenClock.gameObject };
        DragOrderFood6 plate = Play3Scene.Station<DragOrderFood6>("Plate", k);
        plate._listFoodOrder = DragOrderFood6.ListFood.HotdogOrder;
        GameObject held = Host.Obj("Pizza", plate.transform, false);
        gm.Hotdog = new[] { held.AddComponent<Image>() };
        Host.Wire(held.AddComponent<PizzaOrder>());
        gm.ListDish_Hotdog = new[] { plate.gameObject };

        // The soda glass under its machine.
        DragOrderFood6 glass = Play3Scene.Station<DragOrderFood6>("SodaGlass", k);
        glass._listFoodOrder = DragOrderFood6.ListFood.Coke;
        Host.Obj("Glass", glass.transform).AddComponent<Image>();
        TimeCooking6 sodaClock = GameplayScene.Clock<TimeCooking6>("Clock", glass.transform);
        sodaClock._foodOption = TimeCooking6.FoodOption.Coke;
        gm.ClockCoke = sodaClock.gameObject;
        glass.gameObject.SetActive(true);
        DragButton6 sodaMachine = Play3Scene.Station<DragButton6>("SodaMachine", k);
        sodaMachine.FoodID = DragButton6.Function.SodaPizza;
        Play3Scene.Finish(gm);

        foreach (GameObject go in new GameObject[] { food.gameObject, gm.gameObject, table.gameObject, dough.gameObject, sauce.gameObject, oven.gameObject, sodaMachine.gameObject })
            go.SetActive(true);
        // The dough and sauce prices must add up to 10 with the level's current settings.
        Assert.Equal(10, GameSetting.PriceBunPizza + GameSetting.PriceSauce);

        int served = Play3Scene.Play(c =>
        {
            // Press is used here rather than Tap, so every pointer-down handler on the glass or
            // the oven receives the event; Wanted searches all customers, not just the one Play
            // passed in.
            if (glass.idFood == 13 && Play3Scene.Wanted(13)) { Play3Scene.Press(glass.gameObject); return true; }
            if (ovenSlot.idFood == 1 && Play3Scene.Wanted(1)) { Play3Scene.Press(oven.gameObject); return true; }
            return false;
        }, c =>
        {
            // A burning oven is handled first. After that the table's state decides between adding
            // sauce (state 1) and sending the pizza on (state 2); new dough is started only while
            // food 1 is wanted and the oven's "Sausage0" state is 0.
            if (oven.burn) Play3Scene.Press(oven.gameObject);
            else if (gm.SetState_ListDish_Bugger["Bugger0"] == 1) GameplayScene.Tap(sauce);
            else if (gm.SetState_ListDish_Bugger["Bugger0"] == 2) Play3Scene.Press(table.gameObject);
            else if (Play3Scene.Wanted(1) && gm.SetState_Square_Pan["Sausage0"] == 0) GameplayScene.Tap(dough);
        });

        Play3Scene.AssertWon(161, served);
    }

    [Fact]
    public void IceCreamLevelBakesWafflesTopsThemWithCreamPoursFloatsServesThemAndIsWon()
    {
        Host.Fresh();
        Play3Scene.PickLevel(221);
        // Level 221 has a first food id of 0, unlike the other kitchens, and its menu list is
        // checked before any scene objects exist.
        Assert.Equal(new[] { 1, 2, 4, 5, 7, 15, 16 }, IndexFood9.listOrderFood.ToArray());
        Assert.Equal(0, GameSetting.FoodID1);

        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Transform k = gm.transform;
        FoodManager9 food = Host.Make<FoodManager9>();
        food.List_Food_Order = Play3Scene.Bubbles(16, typeof(WaffleOrder));
        food.List_Food = Play3Scene.Flyers<MoveOrder9>(3);
        // Only the third flying template gets a WaffleOrder, while the first two carry just the
        // mover.
        Host.Wire(food.List_Food[2].AddComponent<WaffleOrder>());
        Host.Part<IndexFood9>();

        // The waffle iron with its clock, the dish the waffle goes to, and the cream.
        DragButton9 waffle = Play3Scene.Station<DragButton9>("Waffle", k);
        waffle.FoodID = DragButton9.Function.Waffle;
        DragButton9 pan = Play3Scene.Station<DragButton9>("PanWaffle", k);
        pan.FoodID = DragButton9.Function.PanWaffle;
        food.Pan_Waffle = new[] { Host.Part<SkeletonGraphic>("PanSpine", pan.transform) };
        TimeCooking9 panClock = GameplayScene.Clock<TimeCooking9>("Clock", pan.transform);
        panClock._foodOption = TimeCooking9.FoodOption.Waffle;
        gm.Round_Pan = new[] { pan.gameObject };
        gm.Clock_Round = new[] { panClock.gameObject };
        DragOrderFood9 dish = Play3Scene.Station<DragOrderFood9>("DishWaffle", k);
        dish._listFoodOrder = DragOrderFood9.ListFood.WaffleOrder;
        GameObject spine = Host.Obj("WaffleSpine", dish.transform, false);
        food.Dish_Waffle = new[] { spine.AddComponent<SkeletonGraphic>() };
        gm.ListDish_Bugger = new[] { dish.gameObject };
        DragButton9 cream = Play3Scene.Station<DragButton9>("CreamWaffle", k);
        cream.FoodID = DragButton9.Function.CreamWaffle;
        DragOrderFood9 cookieDish = Play3Scene.Station<DragOrderFood9>("DishCookie", k);
        cookieDish._listFoodOrder = DragOrderFood9.ListFood.CookieOrder;
        gm.ListDish_Hotdog = new[] { cookieDish.gameObject };

        // The float glass under its machine.
        DragOrderFood9 glass = Play3Scene.Station<DragOrderFood9>("FloatGlass", k);
        glass._listFoodOrder = DragOrderFood9.ListFood.BeerOrder;
        Host.Obj("Glass", glass.transform).AddComponent<Image>();
        glass.BeerSpine = Host.Part<SkeletonGraphic>("BeerSpine", glass.transform);
        TimeCooking9 floatClock = GameplayScene.Clock<TimeCooking9>("Clock", glass.transform);
        floatClock._foodOption = TimeCooking9.FoodOption.Coke;
        gm.ClockCoke = floatClock.gameObject;
        glass.gameObject.SetActive(true);
        DragButton9 machine = Play3Scene.Station<DragButton9>("BeerMachine", k);
        machine.FoodID = DragButton9.Function.BeerMachine;
        DragButton9 beer = Play3Scene.Station<DragButton9>("Beer", k);
        beer.FoodID = DragButton9.Function.Beer;
        // The food manager is wired only after its waffle pan and dish skeletons are assigned,
        // later than in the other kitchens.
        Play3Scene.Wire(food, 4);
        Play3Scene.Finish(gm);

        foreach (GameObject go in new GameObject[] { food.gameObject, gm.gameObject, waffle.gameObject, pan.gameObject, cream.gameObject, machine.gameObject, beer.gameObject })
            go.SetActive(true);
        // The waffle and its cream must be priced at 10 together in the ice-cream data.
        Assert.Equal(10, CreamData.PriceWaffle + CreamData.PriceCreamWaffle);

        int served = Play3Scene.Play(c =>
        {
            if (glass.idFood == 7 && Play3Scene.Wanted(7)) { Play3Scene.Press(glass.gameObject); return true; }
            if (dish.idFood == 1 && Play3Scene.Wanted(1)) { Play3Scene.Press(dish.gameObject); return true; }
            return false;
        }, c =>
        {
            // The pan is tapped when it is done and the dish is empty, or whenever it burns. Cream
            // goes on at dish state 1, and a new waffle starts only when food 1 is wanted and both
            // pan and dish states are 0.
            if ((pan.MeatCompletel && gm.SetState_ListDish_Bugger["Bugger0"] == 0) || pan.burn) GameplayScene.Tap(pan);
            else if (gm.SetState_ListDish_Bugger["Bugger0"] == 1) GameplayScene.Tap(cream);
            else if (Play3Scene.Wanted(1) && gm.SetState_Round_Pan["Meat0"] == 0 && gm.SetState_ListDish_Bugger["Bugger0"] == 0) GameplayScene.Tap(waffle);
        });

        Play3Scene.AssertWon(221, served);
    }

    [Fact]
    public void ServedAtOnceAPizzaIsPaidTheToppingsOnIt()
    {
        Host.Fresh();
        Play3Scene.PickLevel(182);
        // Level 182 reads 5 as its first food id, and 5 is also the first order id priced below.
        Assert.Equal(5, GameSetting.FoodID1);
        FoodManager6 food = Host.Make<FoodManager6>();
        food.atlas = new SpriteAtlas();
        // Each topping station is a root object named after its enum value, holding that value as
        // its FoodID; the food manager keeps references to these stations.
        DragButton6 Topping(DragButton6.Function f)
        {
            DragButton6 station = Play3Scene.Station<DragButton6>(f.ToString(), null);
            station.FoodID = f;
            return station;
        }
        DragButton6 bun = Topping(DragButton6.Function.BunPizza);
        food.Sauce = Topping(DragButton6.Function.Sauce).gameObject;
        food.Mozarella = Topping(DragButton6.Function.Mozarella).gameObject;
        food.Peppers = Topping(DragButton6.Function.Peppers).gameObject;
        food.Mushrooms = Topping(DragButton6.Function.Mushrooms).gameObject;
        food.Pepperoni = Topping(DragButton6.Function.Pepperoni).gameObject;
        food.Chicken = Topping(DragButton6.Function.Chicken).gameObject;
        // The food manager is wired after all topping fields are set, and only it and the dough
        // station are activated.
        Host.Wire(food);
        food.gameObject.SetActive(true);
        bun.gameObject.SetActive(true);

        int dough = GameSetting.PriceBunPizza, sauce = GameSetting.PriceSauce, cheese = GameSetting.PriceMozarella;
        int peppers = GameSetting.PricePeppers, mushrooms = GameSetting.PriceMushrooms, pepperoni = GameSetting.PricePepperoni;
        // Each order id is priced as the sum of its parts. For example, id 5 must equal dough +
        // sauce + cheese + peppers, and id 12 adds pepperoni and mushrooms to that.
        Assert.Equal(dough + sauce + cheese + peppers, PriceController.PriceOder(5, 0, 0, false));
        Assert.Equal(dough + sauce + cheese + peppers + mushrooms, PriceController.PriceOder(8, 0, 0, false));
        Assert.Equal(dough + sauce + cheese + pepperoni, PriceController.PriceOder(9, 0, 0, false));
        Assert.Equal(dough + sauce + cheese + pepperoni + peppers + mushrooms, PriceController.PriceOder(12, 0, 0, false));
    }

    /// <summary>An ice-cream kitchen with only its float glass, the level's customers cleared out.</summary>
    static DragOrderFood9 FloatGlass()
    {
        // Builds a level 221 scene with only the float glass as a station, so only the glass can
        // take part in a serve.
        Host.Fresh();
        Play3Scene.PickLevel(221);
        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        FoodManager9 food = Host.Make<FoodManager9>();
        food.List_Food = Play3Scene.Flyers<MoveOrder9>(3);
        DragOrderFood9 glass = Play3Scene.Station<DragOrderFood9>("FloatGlass", gm.transform);
        glass._listFoodOrder = DragOrderFood9.ListFood.BeerOrder;
        Host.Obj("Glass", glass.transform).AddComponent<Image>();
        glass.BeerSpine = Host.Part<SkeletonGraphic>("BeerSpine", glass.transform);
        GameplayScene.Clock<TimeCooking9>("Clock", glass.transform)._foodOption = TimeCooking9.FoodOption.Coke;
        Play3Scene.Wire(food, 4);
        Play3Scene.Finish(gm);
        food.gameObject.SetActive(true);
        gm.gameObject.SetActive(true);
        glass.gameObject.SetActive(true);
        // One step lets the started objects run, and then the customer list is emptied so that
        // each test controls exactly which customers wait.
        EngineHost.Step();
        gm._List_Player.Clear();
        return glass;
    }

    /// <summary>A customer at the counter who wants a float and a waffle and has waited this long.</summary>
    static PlayerController Waiting(float waited)
    {
        // Each call takes the next unused customer object, index = current list count, so the
        // first call uses Player[0]; more calls than Controller created customers (eight by
        // default) go past the end of the array.
        PlayerController pc = Play3Scene.Manage.Player[Play3Scene.Manage._List_Player.Count].GetComponent<PlayerController>();
        // Every such customer orders food 7 and food 1, leaving the third slot empty; _timeLeft is
        // set to the waited value the caller passes.
        pc.idFood = new[] { 7, 1, 0 };
        pc.tag = "Player";
        pc.isOrder = true;
        pc._timeLeft = waited;
        Play3Scene.Manage._List_Player.Add(pc);
        return pc;
    }

    [Fact]
    public void EachFloatGoesToTheCustomerWhoHasWaitedLongest()
    {
        DragOrderFood9 glass = FloatGlass();
        // a has waited 30 and b 10, so the first float clears a's 7 to 0 and leaves b's order
        // unchanged.
        PlayerController a = Waiting(30f), b = Waiting(10f);
        glass.idFood = 7;
        Play3Scene.Press(glass.gameObject);
        Assert.Equal(new[] { 0, 1, 0 }, a.idFood);
        Assert.Equal(new[] { 7, 1, 0 }, b.idFood);

        // c has waited 20. With a's 7 already cleared, the second float must go to c (20) rather
        // than b (10).
        PlayerController c = Waiting(20f);
        glass.idFood = 7;
        Play3Scene.Press(glass.gameObject);
        Assert.Equal(new[] { 0, 1, 0 }, c.idFood);
        Assert.Equal(new[] { 7, 1, 0 }, b.idFood);
    }

    [Fact]
    public void TappingThePizzaFryerBeforeItsChickenCanComeOutLeavesItCooking()
    {
        Host.Fresh();
        Play3Scene.PickLevel(182);
        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Play3Scene.Finish(gm);
        gm.gameObject.SetActive(true);
        FoodManager6.instance = Host.Make<FoodManager6>();
        DragButton6 fryer = Play3Scene.Station<DragButton6>("ChickenMachine", null);
        fryer.FoodID = DragButton6.Function.ChickenMachine;
        Host.Obj("Machine", fryer.transform).AddComponent<Image>();
        // The fryer starts in "Machine" state 1; an uncooked tap must leave it there.
        gm.StateMachine["Machine"] = 1;

        GameplayScene.Tap(fryer);
        Assert.Equal(1, gm.StateMachine["Machine"]);

        // Cooked, but all three side-dish slots are taken: the chicken stays in the fryer.
        fryer.burn = true;
        // All three fried slots, "Fried0" to "Fried2", are marked taken, so even a cooked chicken
        // has nowhere to go and the state stays 1.
        for (int i = 0; i < 3; i++) gm.List_Fried["Fried" + i] = 1;
        GameplayScene.Tap(fryer);
        Assert.Equal(1, gm.StateMachine["Machine"]);

        // Freeing slot 1 lets the next tap move the chicken out: the machine state returns to 0
        // and the Fried object at index 1 becomes active.
        gm.List_Fried["Fried1"] = 0;
        GameplayScene.Tap(fryer);
        Assert.Equal(0, gm.StateMachine["Machine"]);
        Assert.True(gm.Fried[1].activeSelf);
    }

    [Fact]
    public void DuringTheCakeTutorialADoubleTappedCakeIsNotThrownAway()
    {
        Host.Fresh();
        Play3Scene.PickLevel(16);
        Play3Scene.Services();
        GameManage gm = Play3Scene.Controller();
        Play3Scene.Finish(gm);
        gm.gameObject.SetActive(true);
        DragOrderFood8 dish = Play3Scene.Station<DragOrderFood8>("DishCake", null);
        dish._listFoodOrder = DragOrderFood8.ListFood.CakeOrder;
        // The dish gets an empty customer list of its own, so a press finds no customer to serve.
        dish._list_player = new System.Collections.Generic.List<PlayerController>();
        GameObject cake = Host.Obj("CakeSpine", dish.transform);
        dish.idFood = 1;
        TutorialRes8.isTutorial = true;

        Play3Scene.Press(dish.gameObject);
        Play3Scene.Press(dish.gameObject);
        // The tutorial flag is cleared before the asserts, so a failing assert cannot leave it set
        // for later tests; after two presses, the cake must still hold food id 1 and stay visible.
        TutorialRes8.isTutorial = false;
        Assert.Equal(1, dish.idFood);
        Assert.True(cake.activeSelf);
    }
}
