/*
 * Builds the food station scene from GameSetting's preloaded lookup tables, fetching sprites and
 * Spine skeleton data by keys made from the CreamData upgrade levels, and shows only the
 * ingredient buttons the unlocked food sets allow. Awake publishes the singleton and fetches a few
 * shared assets. OnEnable redraws the buttons, soda machines and backgrounds each time the object
 * is enabled. Start loads the topping sprites, sets up the bin, dish and pan skeletons sized by
 * the GameSetting counts, and lifts the cookie pan locks. Other scripts read the topping sprites
 * through instance, and OpenTrash replays the bin animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class FoodManager9 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach it from their own Start; the copy that ran Awake
    /// last is the one stored.
    /// </summary>
    public static FoodManager9 instance;
    [SerializeField] private Image btnWaffle;
    [SerializeField] private Image btnCreamWaffle;
    [SerializeField] private Image btnCherry;
    [SerializeField] private Image btnSauce;

    [SerializeField] private Image btnCookie;
    [SerializeField] private Image btnCreamCookie;
    [SerializeField] private Image btnChocolate;
    [SerializeField] private Image btnSprinks;

    [SerializeField] private Image trayCookie;
    [SerializeField] private Image trayItemCookie;

    [SerializeField] private Image bg, table, top, bot;
    [SerializeField] private Image[] ListBeerMachine;

    /// <summary>
    /// These topping sprites are filled by LoadFoodItem during Start and read by other scripts such
    /// as MoveOrder9, which takes beer from here.
    /// </summary>
    public Sprite top_waffle;
    public Sprite top_cherry;
    public Sprite top_sauce;
    public Sprite top_chocolate;
    public Sprite top_sprinkes;
    public Sprite top_cookie;
    public Sprite beer;
    public Sprite dish_waffle;
    public Sprite dish_cookie;
    public SkeletonDataAsset beerAsset;
    public SkeletonGraphic bin;
    /// <summary>
    /// Each of these arrays needs at least as many elements as the matching GameSetting count,
    /// because the Load loops index them up to that count.
    /// </summary>
    public SkeletonGraphic[] Dish_Waffle;
    public SkeletonGraphic[] Dish_Cookie;
    public SkeletonGraphic[] Pan_Waffle;
    public SkeletonGraphic[] Pan_Cookie;
    //Tutorial
    public GameObject tutorialGamePlay;

    public GameObject[] List_Food_Order, List_Food;
    /// <summary>
    /// Lock overlays for the cookie pans; LoadLockCookie hides the first Square_Pan_Num of them.
    /// </summary>
    [SerializeField] private GameObject[] Lock_Cookie;
    private void Awake()
    {
        instance = this;
        //Asset loading
        beerAsset = LoadDataAssetGame("Drink");
        dish_waffle = LoadSprite("dish-waffle");
        dish_cookie = LoadSprite("dish-cookie");
    }
    private void OnEnable()
    {
        // Runs on every enable, so the buttons pick up upgrade levels that changed while the
        // object was inactive.
        LoadImageOnScene();
    }
    private void Start()
    {
        // In decorate mode the tutorial check is skipped, but the food sprites still load a few
        // lines below.
        if (!GameSetting.isDecorate)
        {
            LoadFoodItem();
            if (TutorialController.HasTutorial("CreamSprinkes"))
            {
                GameObject tutorial = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                // Needs an object at the path Canvas/Panel. Assigning transform.parent keeps the
                // world transform, so scale and offsets are reset afterwards.
                tutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
                tutorial.name = "Tutorial";
                tutorial.transform.localScale = Vector3.one;
                // Zero offsets put each RectTransform edge on its anchors, so a stretched prefab
                // fills the panel.
                tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
                tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
                tutorial.SetActive(true);
            }
        }

        LoadFoodItem();
        LoadAllAnimation();
        // The bin moves to a fixed local position only when ScreenIpad reports true; otherwise the
        // scene layout is kept.
        if (GameSetting.ScreenIpad())
        {
            bin.gameObject.transform.localPosition = new Vector3(30f, -515f, 1f);
        }
        LoadLockCookie();
    }
    private void LoadImageOnScene()
    {
        LoadBtnWaffle();
        LoadBtnCreamWaffle();

        // Waffle and cream waffle buttons always show. FoodID1 1 adds sauce, 2 adds cherry and
        // sauce, and any other value adds neither. Buttons are only ever switched on here, so any
        // left off in the scene stay hidden.
        switch (GameSetting.FoodID1)
        {
            case 1:
                LoadBtnSauce();
                break;
            case 2:
                LoadBtnCherry();
                LoadBtnSauce();
                break;
        }
        // FoodID2 1 shows the cookie and cream cookie buttons, 2 adds chocolate and 3 adds
        // sprinkles; 0 or any other value shows no cookie buttons.
        switch (GameSetting.FoodID2)
        {
            case 1:
                LoadBtnCookie();
                LoadBtnCreamCookie();
                break;
            case 2:
                LoadBtnCookie();
                LoadBtnCreamCookie();
                LoadBtnChocolate();
                break;
            case 3:
                LoadBtnCookie();
                LoadBtnCreamCookie();
                LoadBtnChocolate();
                LoadBtnSprinks();
                break;
        }
        LoadSodaMachine();
        trayCookie.sprite = LoadSprite("tray-cookie");
        trayItemCookie.sprite = LoadSprite("tray-item-cookie");
        bg.sprite = LoadSprite("bg-ice");
        table.sprite = LoadSprite("table-ice");
        top.sprite = LoadSprite("top");
        bot.sprite = LoadSprite("bot");
    }

    private void LoadFoodItem()
    {
        // Keys are a prefix plus the current level, so CookieUp 2 gives cookie-food2.
        top_cookie = LoadSprite("cookie-food" + CreamData.CookieUp + "");
        // WaffleUp 2 with CreamWaffleUp 1 gives the key waffle2-1.
        top_waffle = LoadSprite("waffle" + CreamData.WaffleUp + "-" + CreamData.CreamWaffleUp);
        // When cream waffle is above level 1 and cherry is at level 3, the key is top-cream4.
        // Otherwise the cherry level is used, so CherryUp 2 gives top-cream2.
        if ((CreamData.CreamWaffleUp > 1) && (CreamData.CherryUp == 3))
        {
            top_cherry = LoadSprite("top-cream4");
        }
        else
        {
            top_cherry = LoadSprite("top-cream" + CreamData.CherryUp + "");
        }

        top_sauce = LoadSprite("top-sauce" + CreamData.SauceUp + "");
        top_chocolate = LoadSprite("top-chocolate" + CreamData.ChocolateUp + "");
        top_sprinkes = LoadSprite("top-sprinkes" + CreamData.SprinkesUp + "");
        beer = LoadSprite("beer" + CreamData.BeerUp + "");


    }
    private void LoadAllAnimation()
    {
        LoadSpineBin();
        LoadSpineDishWaffle();
        LoadSpinePanWaffle();
        // Cookie skeletons are set up only when a cookie set is unlocked, which matches the
        // buttons in LoadImageOnScene.
        if (GameSetting.FoodID2 > 0)
        {
            LoadSpinePanCookie();
            LoadSpineDishCookie();
        }

    }
    private void LoadSpineBin()
    {
        // Initialize(true) rebuilds the skeleton on its starting animation, and freeze holds it on
        // that pose until OpenTrash is called.
        this.bin.skeletonDataAsset = LoadDataAssetGame("Bin");
        this.bin.startingAnimation = "animation";
        this.bin.Initialize(true);
        this.bin.freeze = true;
    }
    private void LoadSpineDishWaffle()
    {
        // Dish_Bugger_Num decides how many waffle dishes get a skeleton; elements past that count
        // are left untouched.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            Dish_Waffle[i].skeletonDataAsset = LoadDataAssetGame("WaffleFood");
            Dish_Waffle[i].Initialize(true);
        }
    }
    private void LoadLockCookie()
    {
        // Returns early when there is no cookie set, so every lock overlay stays as it was placed
        // in the scene.
        if (GameSetting.FoodID2 == 0)
        {
            return;
        }
        // With Square_Pan_Num 2, locks 0 and 1 are hidden and lock 2 keeps its current state; this
        // loop never reactivates a lock.
        for (int i = 0; i < 3; i++)
        {
            if (i < GameSetting.Square_Pan_Num)
            {
                Lock_Cookie[i].SetActive(false);
            }
        }
    }
    private void LoadSpineDishCookie()
    {
        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
        {
            Dish_Cookie[i].skeletonDataAsset = LoadDataAssetGame("CookieFood");
            Dish_Cookie[i].Initialize(true);
        }
    }
    private void LoadSpinePanWaffle()
    {
        for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
        {
            Pan_Waffle[i].skeletonDataAsset = LoadDataAssetGame("WaffleCook");
            // Pans start on Open_1, played once instead of looping.
            Pan_Waffle[i].startingAnimation = "Open_1";
            Pan_Waffle[i].startingLoop = false;
            Pan_Waffle[i].Initialize(true);
        }

    }
    private void LoadSpinePanCookie()
    {
        for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
        {
            Pan_Cookie[i].skeletonDataAsset = LoadDataAssetGame("CookiePan");
            Pan_Cookie[i].Initialize(true);
        }

    }
    private void LoadBtnWaffle()
    {
        btnWaffle.sprite = LoadSprite("waffle-bowl" + CreamData.WaffleUp + "");
        btnWaffle.gameObject.SetActive(true);
    }
    private void LoadBtnCreamWaffle()
    {
        btnCreamWaffle.sprite = LoadSprite("cream" + CreamData.CreamWaffleUp + "");
        btnCreamWaffle.gameObject.SetActive(true);
    }
    private void LoadBtnCherry()
    {
        btnCherry.sprite = LoadSprite("cherry" + CreamData.CherryUp + "");
        btnCherry.gameObject.SetActive(true);
    }
    private void LoadBtnSauce()
    {
        btnSauce.sprite = LoadSprite("sauce" + CreamData.SauceUp + "");
        btnSauce.gameObject.SetActive(true);
    }
    private void LoadBtnChocolate()
    {
        btnChocolate.sprite = LoadSprite("chocolate" + CreamData.ChocolateUp + "");
        btnChocolate.gameObject.SetActive(true);
    }
    private void LoadBtnSprinks()
    {
        btnSprinks.sprite = LoadSprite("sprinkes" + CreamData.SprinkesUp + "");
        btnSprinks.gameObject.SetActive(true);
    }
    private void LoadBtnCookie()
    {
        btnCookie.sprite = LoadSprite("btnCookie" + CreamData.CookieUp + "");
        btnCookie.gameObject.SetActive(true);

    }
    private void LoadBtnCreamCookie()
    {
        btnCreamCookie.sprite = LoadSprite("cream-cookie" + CreamData.CreamCookieUp + "");
        btnCreamCookie.gameObject.SetActive(true);
    }
    private void LoadSodaMachine()
    {
        // Only the machine at index BeerMachineUp - 1 is shown. Level 2 shows index 1 with
        // beer-machine2 and hides indexes 0 and 2; a level of 0 or above 3 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == CreamData.BeerMachineUp - 1)
            {
                ListBeerMachine[i].sprite = LoadSprite("beer-machine" + CreamData.BeerMachineUp + "");
                ListBeerMachine[i].gameObject.SetActive(true);
            }
            else
            {
                ListBeerMachine[i].gameObject.SetActive(false);
            }
        }

    }

    //load trash animation
    public void OpenTrash()
    {
        // Unfreezes the bin and reinitialises it with looping off, so the animation plays once
        // from the start; calling this again restarts it.
        this.bin.freeze = false;
        this.bin.startingAnimation = "animation";
        this.bin.startingLoop = false;
        this.bin.Initialize(true);
    }

    /// <summary>
    /// Looks the name up in GameSetting.listCream. A missing key and an exception during the lookup
    /// both give null, so callers assign a null sprite instead of failing.
    /// </summary>
    private Sprite LoadSprite(string name)
    {
        Sprite tmp = null;
        try
        {
            GameSetting.listCream.TryGetValue(name, out tmp);
        }
        catch (System.Exception)
        {
        }
        return tmp;
    }
    /// <summary>
    /// Same lookup pattern against listSpineCream for Spine skeleton data. It is public so other
    /// scripts can fetch skeleton assets by name.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        SkeletonDataAsset tmp = null;
        try
        {
            GameSetting.listSpineCream.TryGetValue(name, out tmp);
        }
        catch (System.Exception)
        {
        }
        return tmp;
    }
    void OnDestroy()
    {
        // Swaps the skeleton arrays for empty ones so this component drops its references to them
        // when destroyed.
        this.Dish_Waffle = new SkeletonGraphic[0];
        this.Dish_Cookie = new SkeletonGraphic[0];
        this.Pan_Waffle = new SkeletonGraphic[0];
        this.Pan_Cookie = new SkeletonGraphic[0];
    }
}
