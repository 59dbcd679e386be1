/*
 * Builds the donut scene's visuals from two lookup tables, GameSetting.listDonut for sprites and
 * GameSetting.listSpineDonut for Spine skeleton assets, using keys made by appending the player's
 * stored upgrade levels to a base name: for example "sugar" with SugarUp 2 gives "sugar2". Awake
 * publishes the static instance and resolves the coffee sprite and asset. OnEnable shows only the
 * topping, chocolate, hole and coffee-machine controls that the unlock values allow. Start sets
 * the backgrounds, may spawn a tutorial and fills the vanilla and chocolate sprite arrays, which
 * MoveOrder3 later reads by index. A key missing from a table yields a null sprite or asset.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Spine.Unity;

public class FoodManage2 : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other components such as MoveOrder3 can only read sprites through it
    /// once this object has woken.
    /// </summary>
    public static FoodManage2 instance;
    public Sprite coffe1, donutHole, holeMachine0;
    /// <summary>
    /// Filled in Start by LoadChocolateFood at indexes 0 to 2. MoveOrder3 reads it as
    /// ListChocolate[idFood - 6].
    /// </summary>
    public Sprite[] ListChocolate;
    /// <summary>
    /// LoadVanillaFood writes only indexes 0, 3 and 4, so the other slots keep whatever was
    /// assigned before. MoveOrder3 reads it as ListVanilla[idFood - 1].
    /// </summary>
    public Sprite[] ListVanilla;

    [SerializeField] Image[] ListCoffeMachine;
    public Image btnHoleMachine;
    public Image[] ListDonut;
    [SerializeField] Image btnVanilla;
    [SerializeField] Image btnChocolate;
    [SerializeField] Image btnChocolateIcing;
    [SerializeField] Image btnSugar;
    [SerializeField] Image btnJelly;
    [SerializeField] Image btnSwirl;
    [SerializeField] Image table;
    [SerializeField] Image trayDonut;
    [SerializeField] Image bg;
    [SerializeField] Image panVanilla;
    [SerializeField] Image panChocolate;

    public SkeletonDataAsset coffe;
    public SkeletonGraphic[] SpineVanillaCook;
    public SkeletonGraphic[] SpineSocolaCook;
    public SkeletonGraphic[] SpineDishDonut;
    public SkeletonGraphic SpineHoles;
    public Image top, bot;
    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    void Awake()
    {
        FoodManage2.instance = this;
        coffe1 = LoadImage("coffe" + DonutData.CoffeUp);
        coffe = LoadDataAssetGame("Coffe");
    }

    void OnEnable()
    {
        btnVanilla.sprite = LoadImage("vanilla-donut" + DonutData.VanillaUp);
        // The unlocks build on each other: FoodID1 = n shows the first n of icing, sugar, jelly
        // and swirl in that order, so 3 shows icing, sugar and jelly. Any value outside 1 to 4
        // shows none of them.
        switch (GameSetting.FoodID1)
        {
            case 1:
                LoadChocolateIcing();
                break;
            case 2:
                LoadChocolateIcing();
                LoadSugar();
                break;
            case 3:
                LoadChocolateIcing();
                LoadSugar();
                LoadJelly();
                break;
            case 4:
                LoadChocolateIcing();
                LoadSugar();
                LoadJelly();
                LoadSwirl();
                break;
            default:
                break;
        }

        // Any value of 1 or more shows the chocolate button and the second pan. The pan sprite
        // comes from the stored PanDonut count, so it matches the pan upgrade level.
        if (GameSetting.FoodID2 >= 1)
        {
            btnChocolate.transform.parent.gameObject.SetActive(true);
            btnChocolate.sprite = LoadImage("chocolate-donut" + DonutData.ChocolateUp);
            panChocolate.gameObject.SetActive(true);
            panChocolate.sprite = LoadImage("pan-donut" + DonutData.GetValues("PanDonut"));
        }

        // Only exactly 1 turns on the hole machine. donutHole is set only here, and MoveOrder3
        // uses it for idFood 11.
        if (GameSetting.FoodID3 == 1)
        {
            holeMachine0 = LoadImage("machine0");
            btnHoleMachine.transform.parent.gameObject.SetActive(true);
            btnHoleMachine.sprite = holeMachine0;
            donutHole = LoadImage("donut-hole" + DonutData.HoleUp);
        }

        // Shows only the machine whose index is CoffeMachineUp - 1 and hides the rest. For
        // example, level 2 shows ListCoffeMachine[1] with "coffe-machine2", while a level outside
        // 1 to 3 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == DonutData.CoffeMachineUp - 1)
            {
                ListCoffeMachine[i].gameObject.SetActive(true);
                ListCoffeMachine[i].sprite = LoadImage("coffe-machine" + DonutData.CoffeMachineUp);
            }
            else
            {
                ListCoffeMachine[i].gameObject.SetActive(false);
            }
        }

        trayDonut.sprite = LoadImage("tray-donut");
    }

    void Start()
    {
        table.sprite = LoadImage("table-donut");
        bg.sprite = LoadImage("bg-donut");
        panVanilla.sprite = LoadImage("pan-donut" + DonutData.GetValues("PanDonut"));
        // The tutorial is spawned only outside decorate mode and only when TutorialController
        // reports "TutorialDonutHole" as pending.
        if (!GameSetting.isDecorate)
        {
            if (TutorialController.HasTutorial("TutorialDonutHole"))
            {
                var tutorial = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                // Setting transform.parent keeps the world transform. Resetting the local scale
                // and zeroing both offsets afterwards makes the tutorial stretch to fill
                // Canvas/Panel.
                tutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
                tutorial.name = "TutorialRes3";
                tutorial.transform.localScale = Vector3.one;
                tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                tutorial.SetActive(true);
            }
        }
        LoadFoodItem();
        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// TryGetValue leaves result null when the key is absent. Any exception thrown by the lookup is
    /// swallowed, so callers always get either a sprite or null and must cope with null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite result = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out result);
        }
        catch (Exception)
        {
        }

        return result;
    }

    private void LoadSugar()
    {
        btnSugar.transform.parent.gameObject.SetActive(true);
        btnSugar.sprite = LoadImage("sugar" + DonutData.SugarUp);
    }

    private void LoadChocolateIcing()
    {
        btnChocolateIcing.transform.parent.gameObject.SetActive(true);
        btnChocolateIcing.sprite = LoadImage("chocolate-icing" + DonutData.ChocolateIcingUp);
    }

    private void LoadJelly()
    {
        btnJelly.transform.parent.gameObject.SetActive(true);
        btnJelly.sprite = LoadImage("jelly" + DonutData.JellyUp);
    }

    private void LoadSwirl()
    {
        btnSwirl.transform.parent.gameObject.SetActive(true);
        btnSwirl.sprite = LoadImage("swirl" + DonutData.SwirlUp);
    }


    /// <summary>
    /// The pan and dish loops run up to Round_Pan_Num and Dish_Bugger_Num, so the Spine arrays must
    /// be at least that long. Of these graphics, only SpineHoles is re-initialized here.
    /// </summary>
    void LoadFoodItem()
    {
        LoadChocolateFood();
        LoadVanillaFood();
        for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
        {
            SpineVanillaCook[i].skeletonDataAsset = LoadDataAssetGame("Donut_Cook");
            SpineSocolaCook[i].skeletonDataAsset = LoadDataAssetGame("Donut_Cook");
        }

        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            SpineDishDonut[i].skeletonDataAsset = LoadDataAssetGame("Donuts");
        }

        SpineHoles.skeletonDataAsset = LoadDataAssetGame("Holes");
        SpineHoles.Initialize(true);
    }

    /// <summary>
    /// With VanillaUp 2 and JellyUp 1, the keys are "v2", "v2-s2" and "v2-s2-j1".
    /// </summary>
    private void LoadVanillaFood()
    {
        ListVanilla[0] = LoadImage("v" + DonutData.VanillaUp);
        ListVanilla[3] = LoadImage("v" + DonutData.VanillaUp + "-s" + DonutData.VanillaUp);
        ListVanilla[4] = LoadImage("v" + DonutData.VanillaUp + "-s" + DonutData.VanillaUp + "-j" + DonutData.JellyUp);
    }

    private void LoadChocolateFood()
    {
        int value;
        // The icing part of the key is "-c3" only at icing level 3 and "-c1" at any other level.
        // With ChocolateUp 2 and icing level 2, the keys are "s2", "s2-c1" and "s2-c1-t".
        if (DonutData.ChocolateIcingUp == 3)
        {
            value = 3;
        }
        else
        {
            value = 1;
        }

        ListChocolate[0] = LoadImage("s" + DonutData.ChocolateUp);
        ListChocolate[1] = LoadImage("s" + DonutData.ChocolateUp + "-c" + value);
        ListChocolate[2] = LoadImage("s" + DonutData.ChocolateUp + "-c" + value + "-t");
    }


    /// <summary>
    /// Works like LoadImage on the Spine table: null is returned for a missing key or when the
    /// lookup throws.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        SkeletonDataAsset result = null;
        try
        {
            GameSetting.listSpineDonut.TryGetValue(name, out result);
        }
        catch (Exception)
        {
        }

        return result;
    }
    void OnDestroy()
    {
        // Replacing the arrays with empty ones drops this component's references to the sprites
        // and skeleton graphics when the scene object goes away.
        ListChocolate = new Sprite[0];
        ListVanilla = new Sprite[0];
        SpineVanillaCook = new SkeletonGraphic[0];
        SpineSocolaCook = new SkeletonGraphic[0];
    }
}
