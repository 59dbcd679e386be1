using System;
using System.Collections.Generic;
using System.Linq;
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Issue #9 for the cake shop (levels 16-40), the Mexican restaurant (41-70), the donut shop
/// (71-100) and the deli (101-130): a level read as the map reads it, customers ordering from the
/// restaurant's menu, the player's taps cooking and serving, and the level won.
/// </summary>
public class PlayRestaurantsATests
{
    [Fact]
    public void CakeShopLevelOrdersFromItsMenuCooksIcesAndServesCakesAndIsWon()
    {
        Play2.Fresh();
        Play2.Level(16);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 10, 12, 16 }, IndexFood8.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        Cake cake = new Cake(k);
        k.Open();

        Assert.True(k.PlayUntilEnd(cake.Cook, 300f), k.Status());
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
        Assert.All(k.Served, id => Assert.Contains(id, new[] { 11, 14 }));
        Assert.True(GameSetting.Current_Coins >= GameSetting.STAR1);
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
        Play2.Level(17);

        Play2Kitchen k = Play2.Scene();
        new Cake(k);
        k.Open();

        Func<PlayerController[]> ordered = () => k.Customers.Where(c => c.gameObject.activeInHierarchy && c.isOrder).ToArray();
        Assert.True(EngineHost.RunUntil(() => ordered().Length >= 3, 60f), k.Status());
        Assert.All(ordered(), c => Assert.Equal(c.objInitFood.GetComponent<MenuOrder>().listFood.Length, c.idFood.Count(id => id != 0)));
    }

    [Fact]
    public void MexicanLevelOrdersFromItsMenuCooksBurritosPoursSodaAndIsWon()
    {
        Play2.Fresh();
        PlayerPrefs.SetInt("TutorialCheeseMexcian", 1);
        Play2.Level(42);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 12, 14 }, IndexFood2.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        Mexican mex = new Mexican(k);
        k.Open();

        Assert.True(k.PlayUntilEnd(mex.Cook, 300f), k.Status());
        Assert.True(k.Win.gameObject.activeSelf, k.Status());
        Assert.True(k.Served.Count >= GameSetting.CUS_NUM);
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
            Play2.Add<IndexFood2>("IndexFood2", t);
            FoodManage1 food = Play2.Add<FoodManage1>("FoodManage1", t, false);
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
                food.ListMeatBurrito[i] = Play2.Add<SkeletonGraphic>("MeatBurSpine", pan.transform, false);
                m.Clock_Round[i] = Play2.Clock<TimeCooking1>("Clock", pan.transform).gameObject;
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
                food.ListDishBurrito[i] = Play2.Add<SkeletonGraphic>("BurritoSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }
            food.ListDishTaco = food.ListMeatTaco = new SkeletonGraphic[0];

            GameObject glass = Host.Obj("Soda", t, false);
            glass.AddComponent<Image>();
            soda = glass.AddComponent<DragOderFood1>();
            soda._listFoodOrder = DragOderFood1.ListFood.Coke;
            soda.sodaSpine = Play2.Add<SkeletonGraphic>("SodaSpine", glass.transform);
            soda.machineSpine = Play2.Add<SkeletonGraphic>("MachineSpine", glass.transform);
            Host.Obj("Glass", glass.transform);
            TimeCooking1 clock = Play2.Clock<TimeCooking1>("Clock", glass.transform);
            clock._foodOption = TimeCooking1.FoodOption.Coke;
            m.Soda = glass;
            m.ClockCoke = clock.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            tortilla = Station(DragButton1.Function.Burrito);
            meat = Station(DragButton1.Function.MeatBurrito);
            Station(DragButton1.Function.Coke);

            // Combos 1-19: slots each bubble holds.
            food.List_Food_Order = Play2.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 2, 3, 3, 3, 3, 3, 1, 2, 2, 2, 3 });
            food.List_Food = Play2.Flyers<MoveOrder2>(4);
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
            DragButton1 b = Play2.Add<DragButton1>(f.ToString(), k.Kitchen);
            b.gameObject.AddComponent<Image>();
            b.FoodID = f;
            return b;
        }

        int Dish(int i) => k.Manage.SetState_ListDish_Bugger["Bugger" + i];
        int Pan(int i) => k.Manage.SetState_Round_Pan["Meat" + i];

        /// <summary>
        /// Serve a wanted burrito or soda, fill a tortilla from a ready pan, grill meat for a
        /// waiting tortilla, or lay a tortilla while more burritos are wanted than are on the way.
        /// </summary>
        public void Cook()
        {
            List<int> wanted = k.Wanted();
            foreach (DragOderFood1 d in dishes.Append(soda))
                if (d.idFood != 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            int n = dishes.Length;
            IEnumerable<int> all = Enumerable.Range(0, n);
            foreach (DragButton1 p in pans)
                if (p.BurritoComplete && all.Any(i => Dish(i) == 1)) { Play2.Tap(p); return; }
            if (all.Count(i => Dish(i) == 1) > Enumerable.Range(0, pans.Length).Count(i => Pan(i) == 1)
                && Enumerable.Range(0, pans.Length).Any(i => Pan(i) == 0)) { Play2.Tap(meat); return; }
            if (wanted.Count(id => id == 1) > all.Count(i => Dish(i) != 0) && all.Any(i => Dish(i) == 0))
                Play2.Tap(tortilla);
        }
    }

    [Fact]
    public void DonutLevelOrdersFromItsMenuFriesDonutsBrewsCoffeeAndIsWon()
    {
        Play2.Fresh();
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
            Play2.Add<IndexFood3>("IndexFood3", t);
            FoodManage2 food = Play2.Add<FoodManage2>("FoodManage2", t, false);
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
                food.SpineVanillaCook[i] = Play2.Add<SkeletonGraphic>("VanillaCook", pan.transform, false);
                TimeCooking2 clock = Play2.Clock<TimeCooking2>("Clock", pan.transform);
                clock._foodOption = TimeCooking2.FoodOption.VanillaPan;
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
                food.SpineDishDonut[i] = Play2.Add<SkeletonGraphic>("DonutSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }

            GameObject cup = Host.Obj("Coffee", t, false);
            cup.AddComponent<Image>();
            coffee = cup.AddComponent<DragOderFood2>();
            coffee._listFoodOrder = DragOderFood2.ListFood.Coffe;
            coffee.coffeSpine = Play2.Add<SkeletonGraphic>("CoffeeSpine", cup.transform);
            Host.Obj("Glass", cup.transform);
            TimeCooking2 brew = Play2.Clock<TimeCooking2>("Clock", cup.transform);
            brew._foodOption = TimeCooking2.FoodOption.Coffe;
            m.Soda = cup;
            m.ClockCoke = brew.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            vanilla = Play2.Add<DragButton2>("Vanilla", t);
            vanilla.FoodID = DragButton2.Function.Vanilla;
            Play2.Add<DragButton2>("CoffeeMachine", t).FoodID = DragButton2.Function.Coffe;

            // Combos 1-19: slots each bubble holds.
            food.List_Food_Order = Play2.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 1, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3 });
            food.List_Food = Play2.Flyers<MoveOrder3>(3);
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
            bool freeDish = dishes.Any(d => k.Manage.SetState_ListDish_Bugger["Bugger" + d.PanMeatID] == 0);
            foreach (DragButton2 p in pans)
                if (p.MeatCompletel && freeDish) { Play2.Tap(p); return; }
            int onTheWay = dishes.Count(d => d.idFood != 0) + Enumerable.Range(0, pans.Length).Count(i => Pan(i) == 1);
            if (wanted.Count(id => id == 1) > onTheWay && Enumerable.Range(0, pans.Length).Any(i => Pan(i) == 0))
                Play2.Tap(vanilla);
        }
    }

    [Fact]
    public void DeliLevelOrdersFromItsMenuToastsBunsFillsSandwichesPoursSodaAndIsWon()
    {
        Play2.Fresh();
        PlayerPrefs.SetInt("TutorialSoup7", 1);
        Play2.Level(102);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, IndexFood7.listOrderFood.OrderBy(x => x).ToArray());

        Play2Kitchen k = Play2.Scene();
        Deli deli = new Deli(k);
        k.Open();

        Assert.True(k.PlayUntilEnd(deli.Cook, 300f), k.Status());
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
            Play2.Add<IndexFood7>("IndexFood7", t);
            FoodManager7 food = Play2.Add<FoodManager7>("FoodManager7", t, false);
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
                m.Meat[i] = Play2.Add<Image>("Bun", oven.transform, false);
                TimeCooking7 clock = Play2.Clock<TimeCooking7>("Clock", oven.transform);
                clock._foodOption = TimeCooking7.FoodOption.Bun;
                clock.IDClock = i;
                m.Clock_Round[i] = clock.gameObject;
                m.Round_Pan[i] = oven;
            }
            plates = new DragOrderFood7[platesN];
            m.ListDish_Bugger = new GameObject[platesN];
            m.Bugger = new Image[platesN];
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
                sw.meat1 = Play2.Add<Image>("Meat1", sandwich.transform, false);
                sw.meat2 = Play2.Add<Image>("Meat2", sandwich.transform, false);
                sw.salad = Play2.Add<Image>("Salad", sandwich.transform, false);
                sw.tomato = Play2.Add<Image>("Tomato", sandwich.transform, false);
                sw.cheese = Play2.Add<Image>("Cheese", sandwich.transform, false);
                sw.topSW = Play2.Add<Image>("Top", sandwich.transform);
                sw.subway = Play2.Add<Image>("Bread", sandwich.transform);
                m.ListDish_Bugger[i] = plate;
            }
            m.ListDish_Hotdog = new[] { Play2.Add<Image>("DonutPlate", t, false).gameObject };
            foreach (GameObject coke in new[] { m.Coke1, m.Coke2, m.Coke3 }) coke.AddComponent<Image>();

            GameObject cup = Host.Obj("Soda", t, false);
            soda = cup.AddComponent<DragOrderFood7>();
            soda._listFoodOrder = DragOrderFood7.ListFood.Coke;
            Play2.Add<Image>("Glass", cup.transform);
            TimeCooking7 pour = Play2.Clock<TimeCooking7>("Clock", cup.transform);
            pour._foodOption = TimeCooking7.FoodOption.Coke;
            m.Soda = cup;
            m.ClockCoke = pour.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            bun = Play2.Add<DragButton7>("BunBox", t);
            bun.FoodID = DragButton7.Function.Bun;
            meat = Play2.Add<DragButton7>("MeatJar", t);
            meat.FoodID = DragButton7.Function.Meat;
            meat.sw = sandwiches;
            Play2.Add<DragButton7>("SodaMachine", t).FoodID = DragButton7.Function.Soda;

            // Combos 1-21: slots each bubble holds; a sandwich slot shows a SubwayOrder.
            food.List_Food_Order = Play2.Bubbles(new[] { 1, 1, 2, 2, 2, 3, 3, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 }, typeof(SubwayOrder));
            food.List_Food = Play2.Flyers<MoveOrder7>(4);
            foreach (GameObject f in food.List_Food)
            {
                f.AddComponent<Image>();
                f.AddComponent<Canvas>();
            }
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
            foreach (DragOrderFood7 d in plates.Append(soda))
                if (d.idFood > 0 && wanted.Contains(d.idFood)) { k.Serve(d, d.idFood); return; }
            IEnumerable<int> all = Enumerable.Range(0, plates.Length);
            foreach (DragButton7 o in ovens)
                if (o.MeatCompletel && all.Any(i => Plate(i) == 0)) { Play2.Tap(o); return; }
            if (all.Any(i => Plate(i) == 1) && wanted.Contains(1)) { Play2.Tap(meat); return; }
            int onTheWay = all.Count(i => Plate(i) != 0) + Enumerable.Range(0, ovens.Length).Count(i => Oven(i) == 1);
            if (wanted.Count(id => id == 1) > onTheWay && Enumerable.Range(0, ovens.Length).Any(i => Oven(i) == 0))
                Play2.Tap(bun);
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
            FoodManager8 food = Play2.Add<FoodManager8>("FoodManager8", t);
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
                pans[i].PanCakeID = i;
                food.cakeCookSpine[i] = Play2.Add<SkeletonGraphic>("CakeCook", pan.transform, false);
                m.Clock_Round[i] = Play2.Clock<TimeCooking8>("Clock", pan.transform).gameObject;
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
                food.cakeSpine[i] = Play2.Add<SkeletonGraphic>("CakeSpine", dish.transform, false);
                m.ListDish_Bugger[i] = dish;
            }
            food.canolliSpine = new SkeletonGraphic[0];
            food.canolliCookSpine = Play2.Add<SkeletonGraphic>("CanolliCook", t, false);

            GameObject glass = Host.Obj("CreamGlass", t, false);
            cream = glass.AddComponent<DragOrderFood8>();
            cream._listFoodOrder = DragOrderFood8.ListFood.Cream;
            cream.CreamSpine = Play2.Add<SkeletonGraphic>("CreamSpine", glass.transform);
            Host.Obj("Glass", glass.transform);
            TimeCooking8 clock = Play2.Clock<TimeCooking8>("Clock", glass.transform);
            clock._foodOption = TimeCooking8.FoodOption.Coke;
            m.Soda = glass;
            m.ClockCoke = clock.gameObject;
            m.AllClockCook = m.Clock_Round.Concat(new[] { m.ClockCoke }).ToArray();

            vanilla = Station(DragButton8.Function.Vanilla);
            chocolateIcing = Station(DragButton8.Function.ChocolateIcing);
            foreach (DragButton8.Function f in new[] { DragButton8.Function.PinkIcing, DragButton8.Function.WhiteIcing, DragButton8.Function.Strawberry,
                DragButton8.Function.ChocolateFlake, DragButton8.Function.BlueBurry, DragButton8.Function.Cream })
                Station(f);

            // Combos 1-16: slots each bubble holds; a cake slot shows a CakeImage.
            food.List_Food_Order = Play2.Bubbles(new[] { 1, 1, 2, 2, 2, 1, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3 }, typeof(CakeImage));
            food.List_Food = Play2.Flyers<MoveOrder8>(3);
            food.List_Food[0].AddComponent<Image>();
            Host.Wire(food.List_Food[0].AddComponent<CakeImage>());
        }

        DragButton8 Station(DragButton8.Function f)
        {
            DragButton8 b = Play2.Add<DragButton8>(f.ToString(), k.Kitchen);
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
                if (p.MeatCompletel && Enumerable.Range(0, n).Any(i => Dish(i) == 0)) { Play2.Tap(p); return; }
            if (Enumerable.Range(0, n).Any(i => Dish(i) == 1) && wanted.Contains(11)) { Play2.Tap(chocolateIcing); return; }
            int onTheWay = Enumerable.Range(0, n).Count(i => Dish(i) != 0)
                + pans.Count(p => k.Manage.SetState_Round_Pan["Meat" + p.PanCakeID] == 1);
            if (wanted.Count(id => id == 11) > onTheWay && pans.Any(p => k.Manage.SetState_Round_Pan["Meat" + p.PanCakeID] == 0))
                Play2.Tap(vanilla);
        }
    }
}

/// <summary>
/// The scene parts every restaurant shares, as a gameplay scene holds them: the level controller on
/// a canvas tagged GameController, its four counters with tip coins, the customer pool, the top bar,
/// the popups, the art holders, sound and camera. Each kitchen adds its own stations.
/// </summary>
internal sealed class Play2Kitchen
{
    public GameObject Canvas;
    public Transform Kitchen;
    public GameManage Manage;
    public PlayerController[] Customers;
    public GameWin Win;
    public NeedBuyCus CusBuy, TimeBuy;
    public List<int> Served = new List<int>();

    /// <summary>Food ids wanted by the customers at the counter with their order showing.</summary>
    public List<int> Wanted() =>
        Customers.Where(c => c.gameObject.activeInHierarchy && c.isOrder && !c.hideOrderBanner && c.CompareTag("Player"))
            .SelectMany(c => c.idFood).Where(id => id != 0).ToList();

    public void Serve(Component dish, int id)
    {
        Served.Add(id);
        Play2.Tap(dish);
    }

    public void Open() => Canvas.SetActive(true);

    /// <summary>Taps at most every 0.3 s, as a player would, until the level is won or offered more customers or time.</summary>
    public bool PlayUntilEnd(Action cook, float seconds)
    {
        float last = -1f;
        return EngineHost.RunUntil(() =>
        {
            if (Win.gameObject.activeSelf || CusBuy.gameObject.activeSelf || TimeBuy.gameObject.activeSelf) return true;
            if (Time.time - last >= 0.3f)
            {
                last = Time.time;
                cook();
            }
            return false;
        }, seconds);
    }

    public string Status() =>
        "t " + Time.time + " coins " + GameSetting.Current_Coins + "/" + GameSetting.STAR1 + " customers " + GameManage.num_customer + "/" + GameSetting.CUS_NUM
        + " served " + string.Join(",", Served) + " wanted " + string.Join(",", Wanted()) + " win " + Win.gameObject.activeSelf + " buy " + CusBuy.gameObject.activeSelf;
}

internal static class Play2
{
    static GameObject s_prefabs;

    /// <summary>An empty engine and a player past the tutorials, with the statics the map leaves set.</summary>
    public static void Fresh()
    {
        Host.Fresh();
        foreach (string done in new[] { "TutorialBurn", "TutorialCustomer", "TutorialTrash", "TutorialCombo", "TutorialCustomerAngry",
            "TutorialNoel", "TutorialTimeBar", "TutorialUseCake", "TutorialLost", "TutorialUpgrade", "TutorialDay1" })
            PlayerPrefs.SetInt(done, 1);
        TimerHeart.heartInfinite = HEART_INFINITE.NONE;
        GameSetting.isDecorate = false;
        GameSetting.isEndlessLv = false;
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        GameConstan.notFire = GameConstan.doubleCoin = GameConstan.fastCooking = false;
        BoostStopTime.isUsed = false;
        s_prefabs = Host.Obj("Prefabs", null, false);
        IndexFood.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood7.isCall = IndexFood8.isCall = false;
        IndexFood2.listOrderFood.Clear();
        IndexFood3.listOrderFood.Clear();
        IndexFood7.listOrderFood.Clear();
        IndexFood8.listOrderFood.Clear();
    }

    /// <summary>The level's rows read as the map reads them, and the kitchen set up as the level screen does.</summary>
    public static void Level(int level)
    {
        PlayerPrefs.SetInt("Levels", level);
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = 1;
        LoadData.instance = Host.Make<LoadData>();
        LoadData.instance.LoadInfoGameplay(level);
        LevelScreen.SetData();
    }

    /// <summary>An active template under the inactive prefab holder.</summary>
    public static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(s_prefabs.transform);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        GameObject go = Host.Obj(name, parent, active);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static void Tap(Component c) => ((IPointerDownHandler)c).OnPointerDown(new PointerEventData(null));

    /// <summary>A cooking clock (TimeCooking*) with its dial images and sound, inactive until started.</summary>
    public static T Clock<T>(string name, Transform parent) where T : Component
    {
        T clock = Add<T>(name, parent, false);
        Host.Wire(clock);
        return clock;
    }

    /// <summary>Order bubble templates: a MenuOrder whose food images sit in their own slots.</summary>
    public static GameObject[] Bubbles(int[] slots, Type icon = null)
    {
        GameObject[] list = new GameObject[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject go = Prefab("Order" + (i + 1));
            MenuOrder menu = go.AddComponent<MenuOrder>();
            menu.listFood = new Image[slots[i]];
            for (int s = 0; s < slots[i]; s++)
            {
                menu.listFood[s] = Add<Image>("Food", Host.Obj("Slot" + s, go.transform).transform);
                if (icon != null) Host.Wire((Component)menu.listFood[s].gameObject.AddComponent(icon));
            }
            list[i] = go;
        }
        return list;
    }

    /// <summary>Served-dish templates carrying the mover that flies them to the customer.</summary>
    public static GameObject[] Flyers<TMove>(int count) where TMove : Component
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = Prefab("Served" + (i + 1));
            list[i].AddComponent<TMove>();
        }
        return list;
    }

    /// <summary>
    /// The shared part of a gameplay scene, left inactive: the kitchen adds its stations under
    /// <see cref="Play2Kitchen.Kitchen"/> and the GameManage arrays it uses, then opens it.
    /// </summary>
    public static Play2Kitchen Scene(int customers = 8)
    {
        Play2Kitchen k = new Play2Kitchen();
        if (SoundManager.instance == null) Host.Wire(Host.Make<SoundManager>()).gameObject.SetActive(true);
        Host.Wire(Host.Make<BackgroudMusic>()).gameObject.SetActive(true);
        GameObject cam = Host.Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        GameObject canvas = k.Canvas = Host.Obj("Canvas", null, false);
        canvas.tag = "GameController";
        GameManage m = k.Manage = canvas.AddComponent<GameManage>();
        Art(canvas.transform);
        m.canvasParent = canvas;
        m.backgroundMusic = Host.Obj("BackgroundMusic", canvas.transform);
        m.RecycleBin = Add<SkeletonAnimation>("RecycleBin", canvas.transform).gameObject;
        m.ClockMachine = Host.Obj("ClockMachine", canvas.transform, false);
        m.Coke1 = Host.Obj("Coke1", canvas.transform, false);
        m.Coke2 = Host.Obj("Coke2", canvas.transform, false);
        m.Coke3 = Host.Obj("Coke3", canvas.transform, false);
        m.ClockCokeUp1 = m.ClockCokeUp2 = new GameObject[0];
        m.Square_Pan = m.Clock_Square = m.ListDish_Hotdog = m.Fried = new GameObject[0];
        m.Sausage = m.Hotdog = new Image[0];
        m.playerVip = Prefab("CharacterVip");
        m.closed = Add<AudioSource>("Closed", canvas.transform, false).gameObject;
        k.Kitchen = Host.Obj("Kitchen", canvas.transform).transform;
        Counters(k, customers);

        TopBar top = Host.Make<TopBar>("TopBar");
        top.transform.SetParent(canvas.transform);
        top.shopManager = Host.Make<ShopManager>();
        Host.Wire(top).gameObject.SetActive(true);
        m.topBar = top;

        GameWin win = k.Win = Host.Make<GameWin>("GameWin");
        Host.Set(win, "uiQuestWeekend", Host.Make<UIQuestWeekend>());
        Host.Wire(win);
        win.Level.gameObject.AddComponent<AutoTranslate>();
        GameLost lost = Host.Make<GameLost>("GameLose");
        Host.Wire(lost);
        lost.btnSkip.AddComponent<Button>();
        lost.skip5Gem.AddComponent<Canvas>();
        k.CusBuy = Host.Wire(Host.Make<NeedBuyCus>("CusBuy"));
        k.TimeBuy = Host.Wire(Host.Make<NeedBuyCus>("CusBuyTime"));
        k.TimeBuy.isBuyTime = true;
        BoostFixError fix = Host.Wire(Host.Make<BoostFixError>("PopupBuyError"));
        PauseGameControll pause = Host.Wire(Host.Make<PauseGameControll>("PopupPause"));
        foreach (Component popup in new Component[] { win, lost, k.CusBuy, k.TimeBuy, fix, pause })
            popup.transform.SetParent(canvas.transform);
        m._gameWin = win.gameObject;
        m._gameLose = lost.gameObject;
        m._CusBuy = k.CusBuy.gameObject;
        m._CusBuyTime = k.TimeBuy.gameObject;
        m.popupBuyError = fix.gameObject;
        m.popupPause = pause.gameObject;
        canvas.transform.localScale = Vector3.one * 0.01f;
        return k;
    }

    static void Art(Transform canvas)
    {
        UIGamePlay art = Host.Make<UIGamePlay>();
        art.coin_bonus = Prefab("CoinBonus");
        art.coin_bonus.AddComponent<BonusController>().textCoin = Add<Text>("Text", art.coin_bonus.transform);
        art.gem_bonus_decorate = Prefab("GemBonus");
        Add<StarEffect>("Star", art.gem_bonus_decorate.transform);
        art.food_cupcake = Prefab("FoodCupcake");
        Host.Wire(art).gameObject.SetActive(true);

        UIGamePlayHandle handle = Host.Make<UIGamePlayHandle>();
        handle.canvasParent = canvas.gameObject;
        handle.canvasIAPScreen = Host.Obj("CanvasIAP");
        handle.prefabIAPScreen = Prefab("IAPScreen");
        handle.prefabLoading = Prefab("Loading");
        handle.prefabNoInternet = Prefab("NoInternet");
        handle.PopupConfirmIAP = Prefab("PopupConfirmIAP");
        GameObject combo = Prefab("Combo");
        ComboController cc = combo.AddComponent<ComboController>();
        cc.textCoin = Add<Text>("TextCoin", combo.transform);
        cc.textCombo = Add<Text>("TextCombo", combo.transform);
        Host.Wire(cc);
        handle.Combo = combo;
        handle.gameObject.SetActive(true);
    }

    /// <summary>Four counters with their tip coins, two spawn points, and the pool of customers under "Customer".</summary>
    static void Counters(Play2Kitchen k, int customers)
    {
        GameManage m = k.Manage;
        GameObject floor = Host.Obj("Customer", k.Canvas.transform);
        m.Background = floor;
        GameObject coinIcon = Host.Obj("TopBarCoin", k.Canvas.transform);
        m.ListOrders = new GameObject[4];
        m.coins = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ListOrder order = Add<ListOrder>("ListOrder" + i, floor.transform);
            order.transform.localPosition = new Vector3(-450 + 300 * i, 0, 0);
            CoinsEffect tip = Add<CoinsEffect>("Coins", order.transform, false);
            tip.id = i;
            tip.Topbar = coinIcon;
            tip.StarEffect = Prefab("StarEffect");
            Add<StarEffect>("Star", tip.StarEffect.transform);
            tip.spineCoin = Add<SkeletonGraphic>("SpineCoin", tip.transform);
            Add<AudioSource>("Audio", tip.transform);
            order.Coins = tip.gameObject;
            m.ListOrders[i] = order.gameObject;
            m.coins[i] = tip.gameObject;
        }
        m.Spawnpoints = new[] { Host.Obj("Spawn0", floor.transform).transform, Host.Obj("Spawn1", floor.transform).transform };
        m.Spawnpoints[0].localPosition = new Vector3(1000, 0, 0);
        m.Spawnpoints[1].localPosition = new Vector3(-1000, 0, 0);

        GameObject express = Prefab("Express");
        m.Player = new GameObject[customers];
        k.Customers = new PlayerController[customers];
        for (int i = 0; i < customers; i++)
        {
            GameObject go = Host.Obj("Character" + (i + 1), floor.transform, false);
            PlayerController pc = go.AddComponent<PlayerController>();
            pc.idFood = new int[3];
            GameObject banner = Host.Obj("Order", go.transform, false);
            banner.AddComponent<Image>();
            CountTimeOrder bar = banner.AddComponent<CountTimeOrder>();
            bar._playerControl = pc;
            bar.img = Add<Image>("Bar", banner.transform);
            bar.heart = Host.Obj("Heart", banner.transform, false);
            bar.iconCupcake = Host.Obj("Cupcake", banner.transform, false);
            pc._OrderBanner = banner;
            pc.BonusGemDecorate = Host.Obj("GemDecorate", go.transform, false);
            pc.spineHappyhour = Host.Obj("HappyHour", go.transform, false);
            pc.animationSpine = Add<SkeletonAnimation>("Spine", go.transform);
            pc.animationSpine.gameObject.AddComponent<MeshRenderer>();
            Host.Set(pc, "characterSound", go.AddComponent<AudioSource>());
            Host.Set(pc, "prefabExPress", express);
            GameObject menu = Host.Obj("MenuOrder", go.transform);
            for (int s = 0; s < 4; s++) Host.Obj("Slot" + s, menu.transform);
            pc.MenuOrder = menu.transform;
            m.Player[i] = go;
            k.Customers[i] = pc;
        }
    }
}
