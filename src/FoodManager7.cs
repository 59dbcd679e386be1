/*
 * Loads the sprites for this restaurant screen by name from GameSetting.listSubway and sets up its
 * buttons, ovens and machines from the GameSetting upgrade levels and food flags. Awake stores the
 * component in the static intance field and fetches the base ingredient, bun and soda sprites.
 * OnEnable then applies the screen art and turns on the ingredient, donut and soup controls that
 * the flags allow. Start applies the soup machine skin, hides slot locks, may spawn the tutorial
 * and places the trash. ImageSW and MoveOrder7 read sprites from intance, so this Awake and
 * OnEnable must run before their code does.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class FoodManager7 : MonoBehaviour
{
    /// <summary>
    /// Set to the latest instance in Awake. It stays null until some FoodManager7 has woken, and
    /// any reader that runs earlier fails.
    /// </summary>
    public static FoodManager7 intance;
    public Sprite meat;
    public Sprite salad;
    public Sprite tomato;
    public Sprite cheese;
    public Sprite bunFire;
    public Sprite bun;
    public Sprite bunDone;
    public Sprite soda0;
    public Sprite soda1;
    public Sprite topSW;
    public Sprite soup;
    public Sprite subway;
    public Sprite donutDone;
    public Sprite donutFire;
    public Sprite donut;
    public Sprite sodaMachine;
    public Sprite diskDonut;
    public Sprite dishSubway;

    public Image btnSalad;
    public Image btnTomato;
    public Image btnCheese;
    public Image btnMeat;
    public Image btnSoup;
    public Image btnDonut;
    public Image bg;
    public Image table;
    public Image btnBun;
    public Image btnOven;
    public Image barOven;
    public Image btnPanDonut;
    public Image barOven2;
    public GameObject btnSoupMachine;
    public static WWW www1;
    public static AssetBundle bundle1;

    /// <summary>
    /// lock1 and lock2 are hidden from GameSetting.Dish_Bugger_Num, and lock3 and lock4 from
    /// GameSetting.Round_Pan_Num; see Start.
    /// </summary>
    [SerializeField] private GameObject lock1;
    [SerializeField] private GameObject lock2;
    [SerializeField] private GameObject lock3;
    [SerializeField] private GameObject lock4;

    public SkeletonGraphic soupSpine;
    public SkeletonGraphic timeBreadSpine;

    [SerializeField] private GameObject Trash;

    public Image top;
    public Image bot;

    public GameObject tutorialGamePlay;

    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    private void Awake()
    {
        intance = this;
        // Keys with a level suffix select upgraded art: if Soda7Up were 2 the key would be
        // "soda2". A key missing from the table gives a null sprite.
        soda1 = LoadImage("soda" + GameSetting.Soda7Up);
        meat = LoadImage("meat");
        salad = LoadImage("salad");
        subway = LoadImage("bun" + GameSetting.Bun7Up);
        bunFire = LoadImage("bunFire");
        bun = LoadImage("bun");
        bunDone = LoadImage("bunDone");
        soda0 = LoadImage("sodaEmpty" + GameSetting.Soda7Up);
        topSW = LoadImage("top" + GameSetting.Bun7Up);
        sodaMachine = LoadImage("sodaMachine" + GameSetting.MachineSoda7Up);
        dishSubway = LoadImage("dish-subway");
    }

    /// <summary>
    /// Runs on every enable, so screen sprites and ingredient buttons are reapplied each time.
    /// Unity calls it right after Awake, so the sprites loaded there already exist.
    /// </summary>
    private void OnEnable()
    {
        LoadImageOnScreen();
    }

    // Use this for initialization
    private void Start()
    {
        // Setting initialSkinName alone does not change a skeleton that is already built;
        // Initialize(true) rebuilds it so the skin for the soup machine level shows.
        soupSpine.initialSkinName = GameSetting.MachineSoup7Up + string.Empty;
        soupSpine.Initialize(true);

        // Lock máy xoay bánh mì
        if (GameSetting.Dish_Bugger_Num == 2)
        {
            lock1.SetActive(false);
        }
        else if (GameSetting.Dish_Bugger_Num == 3)
        {
            lock1.SetActive(false);
            lock2.SetActive(false);
        }

        // lock bếp donut
        if (GameSetting.Round_Pan_Num == 2)
        {
            lock3.SetActive(false);
        }
        else if (GameSetting.Round_Pan_Num == 3)
        {
            lock3.SetActive(false);
            lock4.SetActive(false);
        }

        // Spawned only outside decoration mode and when TutorialRes7 reports that the soup
        // tutorial is pending.
        if (!GameSetting.isDecorate && TutorialRes7.HasTutorial("TutorialSoup7"))
        {
            GameObject o = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
            // Requires an object at Canvas/Panel. Scale and zero offsets are reset after
            // reparenting so the tutorial fills the rect set by its anchors inside that panel.
            o.transform.parent = GameObject.Find("Canvas/Panel").transform;
            o.transform.localScale = Vector3.one;
            o.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            o.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            o.SetActive(true);
        }

        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");

        // On iPad-shaped screens the trash moves to a fixed local position; elsewhere it keeps its
        // placed position.
        if (GameSetting.ScreenIpad())
        {
            Trash.transform.localPosition = new Vector3(476, -453, 1);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Returns the sprite stored under name, or null when the key is absent or the lookup throws,
    /// for example when the table itself is null. Callers then assign that null sprite.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite sp = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out sp);
        }
        catch (Exception)
        {
        }

        return sp;
    }

    /// <summary>
    /// Ingredient buttons are only switched on here, never off, so a button that starts hidden
    /// stays hidden unless its FoodID branch runs.
    /// </summary>
    private void LoadImageOnScreen()
    {
        btnBun.sprite = LoadImage("btnBun" + GameSetting.Bun7Up);
        bg.sprite = LoadImage("bgRes7");
        table.sprite = LoadImage("tableRes7");
        // Oven art follows the pan count: with Round_Pan_Num 2 the keys are "bread-oven-2", "bar2"
        // and "lo2".
        btnOven.sprite = LoadImage("bread-oven-" + GameSetting.Round_Pan_Num);
        barOven.sprite = LoadImage("bar" + GameSetting.Round_Pan_Num);
        barOven2.sprite = LoadImage("lo" + GameSetting.Round_Pan_Num);
        // Each FoodID1 level adds one topping: 2 shows meat and salad, 3 adds cheese, and 4 adds
        // tomato. Values outside 2 to 4 show no ingredient buttons. In that case cheese and tomato
        // keep whatever sprite they already hold, and ImageSW copies that sprite.
        switch (GameSetting.FoodID1)
        {
            case 2:
                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);
                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);
                break;

            case 3:
                cheese = LoadImage("cheese");
                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);
                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);
                btnCheese.gameObject.SetActive(true);
                btnCheese.sprite = LoadImage("btnCheese" + GameSetting.Cheese7Up);
                break;

            case 4:
                cheese = LoadImage("cheese");
                tomato = LoadImage("tomato");
                btnMeat.gameObject.SetActive(true);
                btnMeat.sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);
                btnCheese.gameObject.SetActive(true);
                btnCheese.sprite = LoadImage("btnCheese" + GameSetting.Cheese7Up);
                btnSalad.gameObject.SetActive(true);
                btnSalad.sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);
                btnTomato.gameObject.SetActive(true);
                btnTomato.sprite = LoadImage("btnTomato" + GameSetting.Tomato7Up);
                break;
        }

        diskDonut = LoadImage("dish-donut");
        // The donut and soup stations are each enabled only when their FoodID flag equals 1.
        if (GameSetting.FoodID2 == 1)
        {
            donutDone = LoadImage("donutDone" + GameSetting.Donut7Up);
            donutFire = LoadImage("donutBurn" + GameSetting.Donut7Up);
            donut = LoadImage("donutCooking" + GameSetting.Donut7Up);
            btnDonut.gameObject.SetActive(true);
            btnDonut.sprite = LoadImage("btnDonut" + GameSetting.Donut7Up);
            btnPanDonut.gameObject.SetActive(true);
            btnPanDonut.sprite = LoadImage("panDonut" + GameSetting.DonutMachine7Up);
        }

        if (GameSetting.FoodID3 == 1)
        {
            soup = LoadImage("soup" + GameSetting.Soup7Up);
            btnSoupMachine.gameObject.SetActive(true);
            // The machine object is shown through btnSoupMachine, while its sprite is set on the
            // btnSoup image.
            btnSoup.sprite = LoadImage("soupMachine" + GameSetting.MachineSoup7Up);
        }
    }
}
