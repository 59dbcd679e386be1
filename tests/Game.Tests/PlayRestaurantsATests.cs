/*
 * Plays one level each of the cake shop, Mexican, donut and deli restaurants through the shared
 * gameplay scene. Play2 resets statics and picks the level, Play2.Scene builds the scene inactive,
 * and a builder class per restaurant fills GameManage's pan, dish and clock arrays and that
 * restaurant's food manager; then Play2Kitchen.Open enables everything. PlayUntilEnd calls the
 * builder's Cook at most every 0.3 s. Each Cook makes one tap, chosen from the customers' wanted
 * ids and GameManage's pan and dish states keyed "Meat"+i and "Bugger"+i, while Served records
 * every id handed over. A last test downloads the restaurant packs from a local folder and opens
 * their levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing the cake shop (levels 16-40), the Mexican restaurant (41-70), the donut shop
/// (71-100) and the deli (101-130): a level read as the map reads it, customers ordering from the
/// restaurant's menu, the player's taps cooking and serving, and the level won.
/// </summary>
public class PlayRestaurantsATests
{
    [Fact]
    public void CakeShopLevelOrdersFromItsMenuCooksIcesAndServesCakesAndIsWon()
    {
        // Fresh clears the static order lists, so level 16's read alone fills IndexFood8's menu.
        Play2.Fresh();
        Play2.Level(16);
        // Sorted, because only the set of ids is pinned, not the order in which they were read.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 10, 12, 16 }, IndexFood8.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        // The builder has to run after Scene and before Open, so its stations are in place when
        // the scene wakes.
        Cake cake = new Cake(k);
        k.Open();

        // PlayUntilEnd also stops on either buy offer, so the win is asserted on its own line;
        // Status gives the failure message.
        Assert.True(k.PlayUntilEnd(cake.Cook, 300f), k.Status());
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
        // Every id handed over is 11 or 14, the only two this test allows the cake kitchen to
        // serve.
        Assert.All(k.Served, id => Assert.Contains(id, new[] { 11, 14 }));
        Assert.True(GameSetting.Current_Coins >= GameSetting.STAR1);
        // Winning level 16 saves 17 as the level reached.
        Assert.Equal(17, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp16"));
    }

    [Fact]
    public void CakeCountsOfAnEarlierLevelLeaveNoOrderWithoutItsCake()
    {
        Play2.Fresh();
        Play2.Level(16);
        // Cakes of the tier-0 kind counted up to their cap while that level was played.
        IndexFood8.ArrayNumCake[11] = IndexFood8.ArrayMaxCake[11];
        // Level 17 is then read with that cake count at its cap.
        Play2.Level(17);

        Play2Kitchen k = Play2.Scene();
        new Cake(k);
        k.Open();

        // Customers that are showing and have placed an order.
        Func<PlayerController[]> ordered = () => k.Customers.Where(c => c.gameObject.activeInHierarchy && c.isOrder).ToArray();
        Assert.True(EngineHost.RunUntil(() => ordered().Length >= 3, 60f), k.Status());
        // Each order holds as many non-zero ids as its MenuOrder lists, so no slot was left empty
        // for lack of the capped cake.
        Assert.All(ordered(), c => Assert.Equal(c.objInitFood.GetComponent<MenuOrder>().listFood.Length, c.idFood.Count(id => id != 0)));
    }

    [Fact]
    public void MexicanLevelOrdersFromItsMenuCooksBurritosPoursSodaAndIsWon()
    {
        Play2.Fresh();
        // The Mexican cheese tutorial is marked seen so that it does not stop play.
        PlayerPrefs.SetInt("TutorialCheeseMexcian", 1);
        Play2.Level(42);
        // Level 42's menu must read exactly these seven ids, in any order.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 12, 14 }, IndexFood2.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        Mexican mex = new Mexican(k);
        k.Open();

        Assert.True(k.PlayUntilEnd(mex.Cook, 300f), k.Status());
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
        // Only ids 1 and 12 may be handed over in this kitchen.
        Assert.All(k.Served, id => Assert.Contains(id, new[] { 1, 12 }));
        Assert.Equal(43, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp42"));
    }

    /// <summary>The Mexican kitchen: tortilla and meat stations, burrito pans and dishes, the soda glass.</summary>
    sealed class Mexican
    {
        readonly Play2Kitchen k;
        readonly DragButton1 tortilla, meat;
        readonly DragButton1[] pans;
        readonly DragOderFood1[] dishes;
        readonly DragOderFood1 soda;

        public Mexican(Play2Kitchen kitchen)
        {
            k = kitchen;
            GameManage m = k.Manage;
            Transform t = k.Kitchen;
            GameplayScene.Add<IndexFood2>("IndexFood2", t);
            // FoodManage1 is added inactive and only activated at the end of the constructor,
            // after every array it reads is filled and Host.Wire has run.
            FoodManage1 food = GameplayScene.Add<FoodManage1>("FoodManage1", t, false);
            // Pan and dish counts come from the level GameSetting holds, so Play2.Level has to run
            // before this builder.
            int pansN = GameSetting.Round_Pan_Num, dishesN = GameSetting.Dish_Bugger_Num;

            pans = new DragButton1[pansN];
            m.Round_Pan = new GameObject[pansN];
            m.Clock_Round = new GameObject[pansN];
            food.ListMeatBurrito = new SkeletonGraphic[pansN];
            for (int i = 0; i < pansN; i++)
            {
                GameObject pan = Host.Obj("PanBurrito" + i, t, false);
                pan.AddComponent<Image>();
                pans[i] = pan.AddComponent<DragButton1>();
                pans[i].FoodID = DragButton1.Function.PanBurrito;
                pans[i].PanMeatID = i;
                food.ListMeatBurrito[i] = GameplayScene.Add<SkeletonGraphic>("MeatBurSpine", pan.transform, false);
                // Each pan's clock goes into Clock_Round at the pan's index, so AllClockCook below
                // lists the pan clocks first and the soda clock last.
                m.Clock_Round[i] = GameplayScene.Clock<TimeCooking1>("Clock", pan.transform).gameObject;
                m.Round_Pan[i] = pan;
            }
            dishes = new DragOderFood1[dishesN];
            m.ListDish_Bugger = new GameObject[dishesN];
            m.Bugger = new Image[dishesN];
            food.ListDishBurrito = new SkeletonGraphic[dishesN];
            for (int i = 0; i < dishesN; i++)
            {
                GameObject dish = Host.Obj("DishBurrito" + i, t, false);
                m.Bugger[i] = dish.AddComponent<Image>();
                dishes[i] = dish.AddComponent<DragOderFood1>();
                dishes[i]._listFoodOrder = DragOderFood1.ListFood.BurritoOrder;
                dishes[i].PanMeatID = i;
                food.ListDishBurrito[i] = GameplayScene.Add<SkeletonGraphic>("BurritoSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }
            // The taco arrays are set empty, so this kitchen has no taco stations.
            food.ListDishTaco = food.ListMeatTaco = new SkeletonGraphic[0];

            GameObject glass = Host.Obj("Soda", t, false);
            glass.AddComponent<Image>();
            soda = glass.AddComponent<DragOderFood1>();
            soda._listFoodOrder = DragOderFood1.ListFood.Coke;
            soda.sodaSpine = GameplayScene.Add<SkeletonGraphic>("SodaSpine", glass.transform);
            soda.machineSpine = GameplayScene.Add<SkeletonGraphic>("MachineSpine", glass.transform);
            Host.Obj("Glass", glass.transform);
            TimeCooking1 clock = GameplayScene.Clock<TimeCooking1>("Clock", glass.transform);
            clock._foodOption = TimeCooking1.FoodOption.Coke;
            m.Soda = glass;
            m.ClockCoke = clock.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            // Tortilla and meat are kept for Cook; the Coke station is created but not kept.
            tortilla = Station(DragButton1.Function.Burrito);
            meat = Station(DragButton1.Function.MeatBurrito);
            Station(DragButton1.Function.Coke);

            // Combos 1-19: slots each bubble holds.
            food.List_Food_Order = GameplayScene.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 2, 3, 3, 3, 3, 3, 1, 2, 2, 2, 3 });
            // Four flyers, each given an Image and a Canvas before the food manager is wired.
            food.List_Food = GameplayScene.Flyers<MoveOrder2>(4);
            foreach (GameObject f in food.List_Food)
            {
                f.AddComponent<Image>();
                f.AddComponent<Canvas>();
            }
            Host.Wire(food, 9);
            food.gameObject.SetActive(true);
        }

        DragButton1 Station(DragButton1.Function f)
        {
            DragButton1 b = GameplayScene.Add<DragButton1>(f.ToString(), k.Kitchen);
            b.gameObject.AddComponent<Image>();
            b.FoodID = f;
            return b;
        }

        /// <summary>
        /// Dish and pan states read from GameManage's dictionaries, keyed as in the burger kitchen.
        /// </summary>
        int Dish(int i) => k.Manage.SetState_ListDish_Bugger["Bugger" + i];
        int Pan(int i) => k.Manage.SetState_Round_Pan["Meat" + i];

        /// <summary>
        /// Serve a wanted burrito or soda, fill a tortilla from a ready pan, grill meat for a
        /// waiting tortilla, or lay a tortilla while more burritos are wanted than are on the way.
        /// </summary>
        public void Cook()
        {
            // One tap per call in priority order, starting with serving.
            List<int> wanted = k.Wanted();
            // Dishes are checked first, then the soda; Serve records the id and then taps.
            foreach (DragOderFood1 d in dishes.Append(soda))
                if (d.idFood != 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            int n = dishes.Length;
            IEnumerable<int> all = Enumerable.Range(0, n);
            foreach (DragButton1 p in pans)
                if (p.BurritoComplete && all.Any(i => Dish(i) == 1)) { GameplayScene.Tap(p); return; }
            // Meat is started while dishes at state 1 outnumber pans at state 1 and a pan is at 0;
            // e.g. two waiting tortillas and one pan cooking: 2 > 1, so one more.
            if (all.Count(i => Dish(i) == 1) > Enumerable.Range(0, pans.Length).Count(i => Pan(i) == 1)
                && Enumerable.Range(0, pans.Length).Any(i => Pan(i) == 0)) { GameplayScene.Tap(meat); return; }
            // A tortilla is laid while id 1 orders outnumber the dishes in use and a dish is free;
            // e.g. wanted [1, 1, 12] with one dish in use: 2 > 1, so another tortilla.
            if (wanted.Count(id => id == 1) > all.Count(i => Dish(i) != 0) && all.Any(i => Dish(i) == 0))
                GameplayScene.Tap(tortilla);
        }
    }

    [Fact]
    public void DonutLevelOrdersFromItsMenuFriesDonutsBrewsCoffeeAndIsWon()
    {
        Play2.Fresh();
        // The donut-hole tutorial is marked seen so that it does not stop play.
        PlayerPrefs.SetInt("TutorialDonutHole", 1);
        Play2.Level(72);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, IndexFood3.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        Donut donut = new Donut(k);
        k.Open();

        Assert.True(k.PlayUntilEnd(donut.Cook, 300f), k.Status());
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
        Assert.All(k.Served, id => Assert.Contains(id, new[] { 1, 12 }));
        Assert.Equal(73, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp72"));
    }

    /// <summary>The donut kitchen: vanilla dough, frying pans, donut dishes, the coffee cup.</summary>
    sealed class Donut
    {
        readonly Play2Kitchen k;
        readonly DragButton2 vanilla;
        readonly DragButton2[] pans;
        readonly DragOderFood2[] dishes;
        readonly DragOderFood2 coffee;

        public Donut(Play2Kitchen kitchen)
        {
            k = kitchen;
            GameManage m = k.Manage;
            Transform t = k.Kitchen;
            GameplayScene.Add<IndexFood3>("IndexFood3", t);
            // Added inactive like the Mexican kitchen's manager, and activated only after its
            // arrays are filled and it is wired.
            FoodManage2 food = GameplayScene.Add<FoodManage2>("FoodManage2", t, false);
            int pansN = GameSetting.Round_Pan_Num, dishesN = GameSetting.Dish_Bugger_Num;

            pans = new DragButton2[pansN];
            m.Round_Pan = new GameObject[pansN];
            m.Clock_Round = new GameObject[pansN];
            food.SpineVanillaCook = new SkeletonGraphic[pansN];
            for (int i = 0; i < pansN; i++)
            {
                GameObject pan = Host.Obj("PanVanilla" + i, t, false);
                pan.AddComponent<Image>();
                pans[i] = pan.AddComponent<DragButton2>();
                pans[i].FoodID = DragButton2.Function.PanVanilla;
                pans[i].PanMeatID = i;
                food.SpineVanillaCook[i] = GameplayScene.Add<SkeletonGraphic>("VanillaCook", pan.transform, false);
                TimeCooking2 clock = GameplayScene.Clock<TimeCooking2>("Clock", pan.transform);
                clock._foodOption = TimeCooking2.FoodOption.VanillaPan;
                // IDFood ties each frying clock to its pan's index.
                clock.IDFood = i;
                m.Clock_Round[i] = clock.gameObject;
                m.Round_Pan[i] = pan;
            }
            dishes = new DragOderFood2[dishesN];
            m.ListDish_Bugger = new GameObject[dishesN];
            m.Bugger = new Image[dishesN];
            food.SpineDishDonut = new SkeletonGraphic[dishesN];
            for (int i = 0; i < dishesN; i++)
            {
                GameObject dish = Host.Obj("DishDonut" + i, t, false);
                m.Bugger[i] = dish.AddComponent<Image>();
                dishes[i] = dish.AddComponent<DragOderFood2>();
                dishes[i]._listFoodOrder = DragOderFood2.ListFood.DonutOrder;
                dishes[i].PanMeatID = i;
                food.SpineDishDonut[i] = GameplayScene.Add<SkeletonGraphic>("DonutSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }

            GameObject cup = Host.Obj("Coffee", t, false);
            cup.AddComponent<Image>();
            coffee = cup.AddComponent<DragOderFood2>();
            coffee._listFoodOrder = DragOderFood2.ListFood.Coffe;
            coffee.coffeSpine = GameplayScene.Add<SkeletonGraphic>("CoffeeSpine", cup.transform);
            Host.Obj("Glass", cup.transform);
            TimeCooking2 brew = GameplayScene.Clock<TimeCooking2>("Clock", cup.transform);
            brew._foodOption = TimeCooking2.FoodOption.Coffe;
            m.Soda = cup;
            m.ClockCoke = brew.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            vanilla = GameplayScene.Add<DragButton2>("Vanilla", t);
            vanilla.FoodID = DragButton2.Function.Vanilla;
            GameplayScene.Add<DragButton2>("CoffeeMachine", t).FoodID = DragButton2.Function.Coffe;

            // Combos 1-19: slots each bubble holds.
            food.List_Food_Order = GameplayScene.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 1, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3 });
            food.List_Food = GameplayScene.Flyers<MoveOrder3>(3);
            foreach (GameObject f in food.List_Food)
            {
                f.AddComponent<Image>();
                f.AddComponent<Canvas>();
            }
            Host.Wire(food, 9);
            food.gameObject.SetActive(true);
        }

        int Pan(int i) => k.Manage.SetState_Round_Pan["Meat" + i];

        /// <summary>
        /// Serve a wanted donut or coffee, plate a fried donut, or put dough in a free pan while
        /// more donuts are wanted than are on the way.
        /// </summary>
        public void Cook()
        {
            List<int> wanted = k.Wanted();
            foreach (DragOderFood2 d in dishes.Append(coffee))
                if (d.idFood != 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            // A fried donut is plated only while some dish is at state 0.
            bool freeDish = dishes.Any(d => k.Manage.SetState_ListDish_Bugger["Bugger" + d.PanMeatID] == 0);
            foreach (DragButton2 p in pans)
                if (p.MeatCompletel && freeDish) { GameplayScene.Tap(p); return; }
            // Donuts on the way are the dishes holding any food plus the pans at state 1; e.g.
            // wanted [1, 1, 1] with one dish filled and one pan frying: 3 > 2, so dough goes in if
            // a pan is free.
            int onTheWay = dishes.Count(d => d.idFood != 0) + Enumerable.Range(0, pans.Length).Count(i => Pan(i) == 1);
            if (wanted.Count(id => id == 1) > onTheWay && Enumerable.Range(0, pans.Length).Any(i => Pan(i) == 0))
                GameplayScene.Tap(vanilla);
        }
    }

    [Fact]
    public void DeliLevelOrdersFromItsMenuToastsBunsFillsSandwichesPoursSodaAndIsWon()
    {
        Play2.Fresh();
        PlayerPrefs.SetInt("TutorialSoup7", 1);
        Play2.Level(102);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, IndexFood7.listOrderFood.OrderBy(x => x).ToArray());

        // Every serve falls within the combo window: five in a row show the 5-combo.
        GameSetting.timeCoutCombo = 600f;
        GameSetting.rewardCombo3 = 1;
        GameSetting.rewardCombo4 = 2;
        GameSetting.rewardCombo5 = 100;

        Play2Kitchen k = Play2.Scene();
        Deli deli = new Deli(k);
        k.Open();

        // Checked on every tick, because a ComboController may be gone by the time the level ends.
        bool combo5 = false;
        Assert.True(k.PlayUntilEnd(() =>
        {
            deli.Cook();
            combo5 |= UnityEngine.Object.FindObjectsOfType<ComboController>().Any(c => c.numberCombo == 5);
        }, 300f), k.Status());
        Assert.True(combo5, k.Status());
        // numCombo has to reach the 5-combo reward of 100, while the 3- and 4-combo rewards are
        // only 1 and 2.
        Assert.True(GameSetting.numCombo >= GameSetting.rewardCombo5, k.Status());
        // The combo window goes back to the 3 s that PlayScene.Fresh sets before the remaining
        // asserts.
        GameSetting.timeCoutCombo = 3f;
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
        Assert.All(k.Served, id => Assert.Contains(id, new[] { 1, 9 }));
        Assert.Equal(103, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp102"));
    }

    /// <summary>
    /// The deli kitchen: bun ovens and sandwich plates (one more of each than the upgrades give on
    /// these levels, as GameManage opens them), the meat jar, the soda glass.
    /// </summary>
    sealed class Deli
    {
        readonly Play2Kitchen k;
        readonly DragButton7 bun, meat;
        readonly DragButton7[] ovens;
        readonly DragOrderFood7[] plates;
        readonly DragOrderFood7 soda;

        public Deli(Play2Kitchen kitchen)
        {
            k = kitchen;
            GameManage m = k.Manage;
            Transform t = k.Kitchen;
            GameplayScene.Add<IndexFood7>("IndexFood7", t);
            FoodManager7 food = GameplayScene.Add<FoodManager7>("FoodManager7", t, false);
            // With the extra oven and plate, state keys run from 0 up to and including
            // GameSetting's count.
            int ovensN = GameSetting.Round_Pan_Num + 1, platesN = GameSetting.Dish_Bugger_Num + 1;

            ovens = new DragButton7[ovensN];
            m.Round_Pan = new GameObject[ovensN];
            m.Clock_Round = new GameObject[ovensN];
            m.Meat = new Image[ovensN];
            for (int i = 0; i < ovensN; i++)
            {
                GameObject oven = Host.Obj("Oven" + i, t, false);
                oven.AddComponent<Image>();
                ovens[i] = oven.AddComponent<DragButton7>();
                ovens[i].FoodID = DragButton7.Function.BunPan;
                ovens[i].PanBunID = i;
                m.Meat[i] = GameplayScene.Add<Image>("Bun", oven.transform, false);
                TimeCooking7 clock = GameplayScene.Clock<TimeCooking7>("Clock", oven.transform);
                clock._foodOption = TimeCooking7.FoodOption.Bun;
                // IDClock ties each toasting clock to its oven's index.
                clock.IDClock = i;
                m.Clock_Round[i] = clock.gameObject;
                m.Round_Pan[i] = oven;
            }
            plates = new DragOrderFood7[platesN];
            m.ListDish_Bugger = new GameObject[platesN];
            m.Bugger = new Image[platesN];
            // Each plate's sandwich parts are collected here and handed to the meat jar below.
            ImageSW[] sandwiches = new ImageSW[platesN];
            for (int i = 0; i < platesN; i++)
            {
                GameObject plate = Host.Obj("Plate" + i, t, false);
                plate.AddComponent<Image>();
                plates[i] = plate.AddComponent<DragOrderFood7>();
                plates[i]._listFoodOrder = DragOrderFood7.ListFood.SubwayOrder;
                plates[i].PanBunID = i;
                GameObject sandwich = Host.Obj("Subway", plate.transform, false);
                m.Bugger[i] = sandwich.AddComponent<Image>();
                ImageSW sw = sandwiches[i] = sandwich.AddComponent<ImageSW>();
                sw.meat1 = GameplayScene.Add<Image>("Meat1", sandwich.transform, false);
                sw.meat2 = GameplayScene.Add<Image>("Meat2", sandwich.transform, false);
                sw.salad = GameplayScene.Add<Image>("Salad", sandwich.transform, false);
                sw.tomato = GameplayScene.Add<Image>("Tomato", sandwich.transform, false);
                sw.cheese = GameplayScene.Add<Image>("Cheese", sandwich.transform, false);
                sw.topSW = GameplayScene.Add<Image>("Top", sandwich.transform);
                sw.subway = GameplayScene.Add<Image>("Bread", sandwich.transform);
                m.ListDish_Bugger[i] = plate;
            }
            // One hotdog dish slot is added; Coke1 to Coke3 are used as GameManage already holds
            // them and only get an Image here.
            m.ListDish_Hotdog = new[] { GameplayScene.Add<Image>("DonutPlate", t, false).gameObject };
            foreach (GameObject coke in new[] { m.Coke1, m.Coke2, m.Coke3 }) coke.AddComponent<Image>();

            GameObject cup = Host.Obj("Soda", t, false);
            soda = cup.AddComponent<DragOrderFood7>();
            soda._listFoodOrder = DragOrderFood7.ListFood.Coke;
            GameplayScene.Add<Image>("Glass", cup.transform);
            TimeCooking7 pour = GameplayScene.Clock<TimeCooking7>("Clock", cup.transform);
            pour._foodOption = TimeCooking7.FoodOption.Coke;
            m.Soda = cup;
            m.ClockCoke = pour.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            bun = GameplayScene.Add<DragButton7>("BunBox", t);
            bun.FoodID = DragButton7.Function.Bun;
            meat = GameplayScene.Add<DragButton7>("MeatJar", t);
            meat.FoodID = DragButton7.Function.Meat;
            // The meat jar is given every plate's sandwich parts.
            meat.sw = sandwiches;
            GameplayScene.Add<DragButton7>("SodaMachine", t).FoodID = DragButton7.Function.Soda;

            // Combos 1-21: slots each bubble holds; a sandwich slot shows a SubwayOrder.
            food.List_Food_Order = GameplayScene.Bubbles(new[] { 1, 1, 2, 2, 2, 3, 3, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 }, typeof(SubwayOrder));
            food.List_Food = GameplayScene.Flyers<MoveOrder7>(4);
            foreach (GameObject f in food.List_Food)
            {
                f.AddComponent<Image>();
                f.AddComponent<Canvas>();
            }
            // The fourth flyer carries a SubwayOrder, wired before the food manager is wired and
            // activated.
            Host.Wire(food.List_Food[3].AddComponent<SubwayOrder>());
            Host.Wire(food, 4);
            food.gameObject.SetActive(true);
        }

        int Plate(int i) => k.Manage.SetState_ListDish_Bugger["Bugger" + i];
        int Oven(int i) => k.Manage.SetState_Round_Pan["Meat" + i];

        /// <summary>
        /// Serve a wanted sandwich or soda, move a toasted bun to a plate, lay meat on a bare bun,
        /// or toast a bun while more sandwiches are wanted than are on the way.
        /// </summary>
        public void Cook()
        {
            List<int> wanted = k.Wanted();
            // Any id not above 0 is skipped here, not only 0.
            foreach (DragOrderFood7 d in plates.Append(soda))
                if (d.idFood > 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            IEnumerable<int> all = Enumerable.Range(0, plates.Length);
            foreach (DragButton7 o in ovens)
                if (o.MeatCompletel && all.Any(i => Plate(i) == 0)) { GameplayScene.Tap(o); return; }
            // Meat goes on whenever a plate holds a bare bun (state 1) and id 1 is wanted.
            if (all.Any(i => Plate(i) == 1) && wanted.Contains(1)) { GameplayScene.Tap(meat); return; }
            // Sandwiches on the way are the plates in use plus the ovens at state 1; e.g. wanted
            // [1, 1] with one plate in use and no oven toasting: 2 > 1, so a bun if an oven is
            // free.
            int onTheWay = all.Count(i => Plate(i) != 0) + Enumerable.Range(0, ovens.Length).Count(i => Oven(i) == 1);
            if (wanted.Count(id => id == 1) > onTheWay && Enumerable.Range(0, ovens.Length).Any(i => Oven(i) == 0))
                GameplayScene.Tap(bun);
        }
    }

    /// <summary>The cake kitchen: one pan per upgrade, dishes, icing and topping jars, the cream glass.</summary>
    sealed class Cake
    {
        readonly Play2Kitchen k;
        readonly DragButton8 vanilla, chocolateIcing;
        readonly DragButton8[] pans;
        readonly DragOrderFood8[] dishes;
        readonly DragOrderFood8 cream;

        public Cake(Play2Kitchen kitchen)
        {
            k = kitchen;
            GameManage m = k.Manage;
            Transform t = k.Kitchen;
            FoodManager8 food = GameplayScene.Add<FoodManager8>("FoodManager8", t);
            int pansN = GameSetting.Round_Pan_Num, dishesN = GameSetting.Dish_Bugger_Num;

            pans = new DragButton8[pansN];
            m.Round_Pan = new GameObject[pansN];
            m.Clock_Round = new GameObject[pansN];
            food.cakeCookSpine = new SkeletonGraphic[pansN];
            for (int i = 0; i < pansN; i++)
            {
                GameObject pan = Host.Obj("PanCake" + i, t, false);
                pan.AddComponent<Image>();
                pans[i] = pan.AddComponent<DragButton8>();
                pans[i].FoodID = DragButton8.Function.PanCake;
                // PanCakeID is the pan's index, and Cook uses it again for the pan's "Meat" state
                // key.
                pans[i].PanCakeID = i;
                food.cakeCookSpine[i] = GameplayScene.Add<SkeletonGraphic>("CakeCook", pan.transform, false);
                m.Clock_Round[i] = GameplayScene.Clock<TimeCooking8>("Clock", pan.transform).gameObject;
                m.Round_Pan[i] = pan;
            }
            dishes = new DragOrderFood8[dishesN];
            m.ListDish_Bugger = new GameObject[dishesN];
            m.Bugger = new Image[dishesN];
            food.cakeSpine = new SkeletonGraphic[dishesN];
            for (int i = 0; i < dishesN; i++)
            {
                GameObject dish = Host.Obj("DishCake" + i, t, false);
                m.Bugger[i] = dish.AddComponent<Image>();
                dishes[i] = dish.AddComponent<DragOrderFood8>();
                dishes[i]._listFoodOrder = DragOrderFood8.ListFood.CakeOrder;
                dishes[i].DishCakeID = i;
                food.cakeSpine[i] = GameplayScene.Add<SkeletonGraphic>("CakeSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }
            // No canolli dishes, and a single canolli cooking animation.
            food.canolliSpine = new SkeletonGraphic[0];
            food.canolliCookSpine = GameplayScene.Add<SkeletonGraphic>("CanolliCook", t, false);

            GameObject glass = Host.Obj("CreamGlass", t, false);
            cream = glass.AddComponent<DragOrderFood8>();
            cream._listFoodOrder = DragOrderFood8.ListFood.Cream;
            cream.CreamSpine = GameplayScene.Add<SkeletonGraphic>("CreamSpine", glass.transform);
            Host.Obj("Glass", glass.transform);
            TimeCooking8 clock = GameplayScene.Clock<TimeCooking8>("Clock", glass.transform);
            clock._foodOption = TimeCooking8.FoodOption.Coke;
            m.Soda = glass;
            m.ClockCoke = clock.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            // Vanilla and chocolate icing are kept for Cook; the other icings, toppings and cream
            // only get stations.
            vanilla = Station(DragButton8.Function.Vanilla);
            chocolateIcing = Station(DragButton8.Function.ChocolateIcing);
            foreach (DragButton8.Function f in new[] { DragButton8.Function.PinkIcing, DragButton8.Function.WhiteIcing, DragButton8.Function.Strawberry,
                DragButton8.Function.ChocolateFlake, DragButton8.Function.BlueBurry, DragButton8.Function.Cream })
                Station(f);

            // Combos 1-16: slots each bubble holds; a cake slot shows a CakeImage.
            food.List_Food_Order = GameplayScene.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3 }, typeof(CakeImage));
            food.List_Food = GameplayScene.Flyers<MoveOrder8>(3);
            // Only the first flyer gets an Image and a CakeImage.
            food.List_Food[0].AddComponent<Image>();
            Host.Wire(food.List_Food[0].AddComponent<CakeImage>());
        }

        DragButton8 Station(DragButton8.Function f)
        {
            DragButton8 b = GameplayScene.Add<DragButton8>(f.ToString(), k.Kitchen);
            b.gameObject.AddComponent<Image>();
            b.FoodID = f;
            return b;
        }

        int Dish(int i) => k.Manage.SetState_ListDish_Bugger["Bugger" + i];

        /// <summary>
        /// A player's next tap: serve a wanted cake or cream, plate a baked cake, ice a plain one
        /// with chocolate, or put a cake in the oven while more are wanted than are on the way.
        /// </summary>
        public void Cook()
        {
            List<int> wanted = k.Wanted();
            foreach (DragOrderFood8 d in dishes.Append(cream))
                if (d.idFood != 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            int n = dishes.Length;
            foreach (DragButton8 p in pans)
                if (p.MeatCompletel && Enumerable.Range(0, n).Any(i => Dish(i) == 0)) { GameplayScene.Tap(p); return; }
            // Chocolate icing goes on a dish at state 1 while id 11 is wanted.
            if (Enumerable.Range(0, n).Any(i => Dish(i) == 1) && wanted.Contains(11)) { GameplayScene.Tap(chocolateIcing); return; }
            // Cakes on the way are the dishes in use plus the pans at state 1, each pan read
            // through its PanCakeID; e.g. wanted [11, 11, 11] with two dishes in use and one cake
            // baking: 3 > 3 fails, so no new cake.
            int onTheWay = Enumerable.Range(0, n).Count(i => Dish(i) != 0)
                + pans.Count(p => k.Manage.SetState_Round_Pan["Meat" + p.PanCakeID] == 1);
            if (wanted.Count(id => id == 11) > onTheWay && pans.Any(p => k.Manage.SetState_Round_Pan["Meat" + p.PanCakeID] == 0))
                GameplayScene.Tap(vanilla);
        }
    }

    /// <summary>
    /// Offline, a cake shop level asks for the internet. With the file storage stand-in's folder,
    /// the tap downloads and loads the restaurant packs, and the levels of the cake shop, the
    /// seafood and the ice cream restaurants open and play in their scenes.
    /// </summary>
    [Fact]
    public void ARestaurantPackIsDownloadedFromTheMapAndItsLevelsOpen()
    {
        Play2.Fresh();
        PlayBurgerTests.PlayScene.Map();
        // The folder variable and the network status are saved so that finally can put them back.
        string folder = Environment.GetEnvironmentVariable("GAME_REMOTE_FILES");
        InternetReachabilityVerifier.Status net = InternetReachabilityVerifier.StandInStatus;
        // Offline, the click shows the PopudNeeddIE popup instead of opening the level.
        InternetReachabilityVerifier.StandInStatus = InternetReachabilityVerifier.Status.Offline;
        PlayBurgerTests.PlayScene.LevelButton(16, 1, true).ClickButton();
        Assert.NotNull(GameObject.Find("PopudNeeddIE(Clone)"));
        try
        {
            // The packs are read from a RemoteFiles folder next to the test binaries.
            Environment.SetEnvironmentVariable("GAME_REMOTE_FILES", System.IO.Path.Combine(AppContext.BaseDirectory, "RemoteFiles"));
            InternetReachabilityVerifier.StandInStatus = InternetReachabilityVerifier.Status.NetVerified;
            PlayBurgerTests.PlayScene.LevelButton(16, 1, true).ClickButton();
            // DownloadAsset is given up to 5 s to finish.
            Assert.True(EngineHost.RunUntil(() => !DownloadAsset.isDownloading, 5f));
            // keyDownloadAsset at 6 and a loaded cake shop bundle show that the packs were fetched
            // and read.
            Assert.Equal(6, PlayerPrefs.GetInt("keyDownloadAsset"));
            Assert.NotNull(GameSetting.bundleCakeShop);
            // Each level is opened from a fresh map and must load its restaurant's scene: 16 to 5,
            // 191 to 17, 221 to 19.
            foreach ((int level, int scene) in new[] { (16, 5), (191, 17), (221, 19) })
            {
                MapController map = PlayBurgerTests.PlayScene.Map();
                PlayBurgerTests.PlayScene.LevelButton(level, 1, true).ClickButton();
                EngineHost.RunSeconds(0.5f);
                Assert.True(map.levelScreen.activeSelf);
                map.levelScreen.GetComponent<LevelScreen>().ClickPlay();
                Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == scene, 5f));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_REMOTE_FILES", folder);
            InternetReachabilityVerifier.StandInStatus = net;
            // The bundles and read flags are static and are cleared so that later tests start
            // without packs.
            GameSetting.bundleCakeShop = GameSetting.bundleMexican = GameSetting.bundleDonut = null;
            GameSetting.bundleSubway = GameSetting.bundleSeafood = GameSetting.bundleCream = null;
            DownloadAsset.isReadCakeShop = DownloadAsset.isReadMexican = DownloadAsset.isReadDonut = false;
            DownloadAsset.isReadSubway = DownloadAsset.isReadSeafood = DownloadAsset.isReadCream = false;
        }
    }
}

/// <summary>
/// A gameplay scene of these restaurants (<see cref="GameplayScene"/>) and the dishes served in it.
/// </summary>
internal sealed class Play2Kitchen : GameplayKitchen
{
    /// <summary>
    /// Every id handed over by Serve, in the order served.
    /// </summary>
    public List<int> Served = new List<int>();

    public void Serve(Component dish, int id)
    {
        // The id is recorded before the tap, whatever the tap then leads to.
        Served.Add(id);
        Tap(dish);
    }

    public void Open() => Canvas.SetActive(true);

    /// <summary>Taps at most every 0.3 s, as a player would, until the level is won or offered more customers or time.</summary>
    public bool PlayUntilEnd(Action cook, float seconds)
    {
        // Starting at -1 makes the first tick cook at once.
        float last = -1f;
        return EngineHost.RunUntil(() =>
        {
            // Stops on either buy offer as well as on the win, so true alone does not mean the
            // level was won.
            if (Win.gameObject.activeSelf || CusBuy.gameObject.activeSelf || TimeBuy.gameObject.activeSelf) return true;
            if (Time.time - last >= 0.3f)
            {
                last = Time.time;
                cook();
            }
            return false;
        }, seconds);
    }

    /// <summary>
    /// The failure message: the clock, coins and customers against their targets, what was served
    /// and what is still wanted.
    /// </summary>
    public string Status() =>
        "t " + Time.time + " coins " + GameSetting.Current_Coins + "/" + GameSetting.STAR1 + " customers " + GameManage.num_customer + "/" + GameSetting.CUS_NUM
        + " served " + string.Join(",", Served) + " wanted " + string.Join(",", Wanted()) + " win " + Win.gameObject.activeSelf + " buy " + CusBuy.gameObject.activeSelf;
}

internal static class Play2
{
    /// <summary>An empty engine and a player past the tutorials, with the statics the map leaves set.</summary>
    public static void Fresh()
    {
        GameplayScene.Fresh("TutorialBurn", "TutorialCustomer", "TutorialTrash", "TutorialCombo", "TutorialCustomerAngry",
            "TutorialNoel", "TutorialTimeBar", "TutorialUseCake", "TutorialLost", "TutorialUpgrade", "TutorialDay1");
        // The isCall flags and order lists are static and are cleared so each test's level read
        // starts from empty lists.
        IndexFood.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood7.isCall = IndexFood8.isCall = false;
        IndexFood2.listOrderFood.Clear();
        IndexFood3.listOrderFood.Clear();
        IndexFood7.listOrderFood.Clear();
        IndexFood8.listOrderFood.Clear();
    }

    /// <summary>The level saved as the one played, read as the map reads it, in its first class.</summary>
    public static void Level(int level)
    {
        // Levels is saved before the read, as the map leaves it for the level being played.
        PlayerPrefs.SetInt("Levels", level);
        GameplayScene.Level(level, 1);
    }

    /// <summary>The shared scene, left inactive: the kitchen adds its stations, then opens it.</summary>
    public static Play2Kitchen Scene(int customers = 8) => GameplayScene.Build<Play2Kitchen>(customers);
}
