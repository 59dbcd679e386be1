using System;
using System.Collections.Generic;
using System.Linq;
using GameSupport;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The parts of a gameplay scene every restaurant holds: the level controller on its canvas, the
/// customer pool, the top bar and the popups. Each kitchen adds its own stations under
/// <see cref="Kitchen"/>.
/// </summary>
internal class GameplayKitchen
{
    public GameObject Canvas;
    public Transform Kitchen;
    public GameManage Manage;
    public PlayerController[] Customers;
    public TopBar Top;
    public GameWin Win;
    public GameLost Lost;
    public NeedBuyCus CusBuy, TimeBuy;
    public BoostFixError FixError;
    public PauseGameControll Pause;

    public void Tap(Component target) => GameplayScene.Tap(target);

    /// <summary>Food ids still wanted by the customers at the counter with their order showing.</summary>
    public List<int> Wanted() =>
        Customers.Where(c => c.gameObject.activeInHierarchy && c.isOrder && !c.hideOrderBanner && c.CompareTag("Player"))
            .SelectMany(c => c.idFood).Where(id => id != 0).ToList();
}

/// <summary>
/// What the gameplay scenes share, built from the game's own classes with the objects their
/// serialized fields need: the player and statics the map leaves, the level read as the map reads
/// it, and the scene itself. Prefabs are active templates under an inactive holder, so a copy the
/// game makes starts like a prefab instance.
/// </summary>
internal static class GameplayScene
{
    static GameObject s_prefabs;

    /// <summary>An empty engine and a player past the given tutorials, on a plain level with no infinite hearts.</summary>
    public static void Fresh(params string[] tutorialsDone)
    {
        Host.Fresh();
        s_prefabs = null;
        TutorialsDone(tutorialsDone);
        TimerHeart.heartInfinite = HEART_INFINITE.NONE;
        PlainLevel();
    }

    public static void TutorialsDone(params string[] keys)
    {
        foreach (string key in keys)
        {
            PlayerPrefs.SetInt(key, 1);
        }
    }

    /// <summary>The statics the map leaves for a plain level: not decorating, not endless, playing, no boost in use.</summary>
    public static void PlainLevel()
    {
        GameSetting.isDecorate = false;
        GameSetting.isEndlessLv = false;
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        GameConstan.notFire = GameConstan.doubleCoin = GameConstan.fastCooking = false;
        BoostStopTime.isUsed = false;
    }

    /// <summary>The level's rows read as the map reads them, and the kitchen set up as the level screen does.</summary>
    public static void Level(int level, int cls)
    {
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = cls;
        LoadData.instance = Host.Make<LoadData>();
        LoadData.instance.LoadInfoGameplay(level);
        LevelScreen.SetData();
    }

    /// <summary>An active template under the inactive prefab holder.</summary>
    public static GameObject Prefab(string name)
    {
        if (s_prefabs == null)
        {
            s_prefabs = Host.Obj("Prefabs", null, false);
        }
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

    /// <summary>
    /// Order bubble templates "Order1".. (prefabs unless <paramref name="template"/> makes them): a
    /// MenuOrder whose food images sit in their own slots, with the icon component if given.
    /// </summary>
    public static GameObject[] Bubbles(int[] slots, Type icon = null, Func<string, GameObject> template = null)
    {
        GameObject[] list = new GameObject[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject go = (template ?? Prefab)("Order" + (i + 1));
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

    /// <summary>Sound and music players the first scene leaves behind (kept across scene loads).</summary>
    public static void Sound()
    {
        if (SoundManager.instance == null)
        {
            Host.Wire(Host.Make<SoundManager>()).gameObject.SetActive(true);
        }
    }

    /// <summary>The top bar: goal and customer counters, timer, goal and rule icons, combo bar.</summary>
    public static TopBar Bar(Transform parent)
    {
        TopBar top = Host.Make<TopBar>("TopBar");
        top.transform.SetParent(parent);
        top.shopManager = Host.Make<ShopManager>();
        Host.Wire(top);
        top.gameObject.SetActive(true);
        return top;
    }

    /// <summary>
    /// The shared part of a gameplay scene for the level GameSetting holds, left inactive: GameManage on
    /// the "Canvas" (tagged GameController) with its counters, customer pool, top bar and popups, an
    /// empty "Kitchen" for the stations, and the scene's art holders (UIGamePlay, UIGamePlayHandle),
    /// sound and camera. The kitchen adds its stations and the GameManage arrays it uses, then
    /// activates the canvas, as a loaded scene is.
    /// </summary>
    public static T Build<T>(int customers = 8) where T : GameplayKitchen, new()
    {
        Sound();
        T k = new T();
        GameObject cam = Host.Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Host.Wire(Host.Make<BackgroudMusic>()).gameObject.SetActive(true);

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
        m.ClockCokeUp1 = new GameObject[0];
        m.ClockCokeUp2 = new GameObject[0];
        m.Square_Pan = m.Clock_Square = m.ListDish_Hotdog = m.Fried = new GameObject[0];
        m.Sausage = m.Hotdog = new Image[0];
        m.playerVip = Prefab("CharacterVip");
        m.closed = Add<AudioSource>("Closed", canvas.transform, false).gameObject;
        k.Kitchen = Host.Obj("Kitchen", canvas.transform).transform;

        Counters(k, customers);
        k.Top = m.topBar = Bar(canvas.transform);
        Popups(k);
        canvas.transform.localScale = Vector3.one * 0.01f;
        return k;
    }

    /// <summary>The scene's art and prefab holders (tip coin, combo popup, purchase confirmation).</summary>
    static void Art(Transform canvas)
    {
        UIGamePlay art = Host.Make<UIGamePlay>();
        art.coin_bonus = Prefab("CoinBonus");
        art.coin_bonus.AddComponent<BonusController>().textCoin = Add<Text>("Text", art.coin_bonus.transform);
        art.gem_bonus_decorate = StarPrefab("GemBonus");
        art.food_cupcake = Prefab("FoodCupcake");
        Host.Wire(art).gameObject.SetActive(true);

        UIGamePlayHandle handle = Host.Make<UIGamePlayHandle>();
        handle.canvasParent = canvas.gameObject;
        handle.canvasIAPScreen = Host.Obj("CanvasIAP");
        handle.prefabIAPScreen = Prefab("IAPScreen");
        handle.prefabLoading = Prefab("Loading");
        handle.prefabNoInternet = Prefab("NoInternet");
        handle.PopupConfirmIAP = Prefab("PopupConfirmIAP");
        ConfirmPopupIAP confirm = handle.PopupConfirmIAP.AddComponent<ConfirmPopupIAP>();
        confirm.imgBlack = Add<Image>("Black", confirm.transform);
        confirm.txtContent = Add<Text>("Content", confirm.transform);
        GameObject combo = Prefab("Combo");
        ComboController cc = combo.AddComponent<ComboController>();
        cc.textCoin = Add<Text>("TextCoin", combo.transform);
        cc.textCombo = Add<Text>("TextCombo", combo.transform);
        Host.Wire(cc);
        handle.Combo = combo;
        handle.gameObject.SetActive(true);
    }

    static GameObject StarPrefab(string name)
    {
        GameObject star = Prefab(name);
        Add<StarEffect>("Star", star.transform);
        return star;
    }

    /// <summary>
    /// The four order counters (ListOrder, each with its tip coin), the two spawn points and the
    /// pool of customers under "Customer", the object CheckGameOver looks through.
    /// </summary>
    static void Counters(GameplayKitchen k, int customers)
    {
        GameManage m = k.Manage;
        GameObject floor = Host.Obj("Customer", k.Canvas.transform);
        m.Background = floor;
        GameObject topBarIcon = Host.Obj("TopBarCoin", k.Canvas.transform);
        m.ListOrders = new GameObject[4];
        m.coins = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ListOrder order = Add<ListOrder>("ListOrder" + i, floor.transform);
            order.transform.localPosition = new Vector3(-450 + 300 * i, 0, 0);
            CoinsEffect tip = Add<CoinsEffect>("Coins", order.transform, false);
            tip.id = i;
            tip.Topbar = topBarIcon;
            tip.StarEffect = StarPrefab("StarEffect");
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
            for (int s = 0; s < 4; s++)
            {
                Host.Obj("Slot" + s, menu.transform);
            }
            pc.MenuOrder = menu.transform;
            m.Player[i] = go;
            k.Customers[i] = pc;
        }
    }

    /// <summary>The popups of the scene, inactive until the game opens them.</summary>
    static void Popups(GameplayKitchen k)
    {
        GameManage m = k.Manage;
        GameWin win = k.Win = Host.Make<GameWin>("GameWin");
        Host.Set(win, "uiQuestWeekend", Host.Make<UIQuestWeekend>());
        Host.Wire(win);
        win.Level.gameObject.AddComponent<AutoTranslate>();

        GameLost lost = k.Lost = Host.Make<GameLost>("GameLose");
        Host.Wire(lost);
        ((GameObject)Host.Get(lost, "iconTypeLv")).AddComponent<Image>();
        lost.btnSkip.AddComponent<Button>();
        lost.skip5Gem.AddComponent<Canvas>();

        k.CusBuy = Host.Wire(Host.Make<NeedBuyCus>("CusBuy"));
        k.TimeBuy = Host.Wire(Host.Make<NeedBuyCus>("CusBuyTime"));
        k.TimeBuy.isBuyTime = true;
        k.FixError = Host.Wire(Host.Make<BoostFixError>("PopupBuyError"));
        k.Pause = Host.Wire(Host.Make<PauseGameControll>("PopupPause"));

        foreach (Component popup in new Component[] { win, lost, k.CusBuy, k.TimeBuy, k.FixError, k.Pause })
        {
            popup.transform.SetParent(k.Canvas.transform);
        }
        m._gameWin = win.gameObject;
        m._gameLose = lost.gameObject;
        m._CusBuy = k.CusBuy.gameObject;
        m._CusBuyTime = k.TimeBuy.gameObject;
        m.popupBuyError = k.FixError.gameObject;
        m.popupPause = k.Pause.gameObject;
    }
}
