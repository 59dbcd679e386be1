/*
 * Sets up the restaurant scene's food art and Spine animations from lookup tables in GameSetting,
 * keyed by a name plus an upgrade level from MexicanData. Awake publishes the static instance and
 * sets the burrito, table and soda machine art. OnEnable shows the ingredient buttons and unlocks
 * the pans that GameSetting's food ids and counts allow, then binds the Spine data. Start fills
 * the taco sprite table and may spawn the tutorial. Scripts such as MoveOrder2 read these sprites
 * through instance, so each sprite reflects the load step that has already run.
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FoodManage1 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and each Awake overwrites it, so the last component to wake is the one other
    /// scripts reach.
    /// </summary>
    public static FoodManage1 instance;

    public Image bg, table;
    public Image trayTopping, trayGuacamol, btnCheese, btnTomato, btnMeatTaco, btnMeatBurrito, btnSalad, btnRice, btnGuacamol;
    [SerializeField]
    Image btnBurrito, btnTaco;

    [SerializeField]
    GameObject[] ListSodaMachine;
    [SerializeField]
    public Sprite imgSoda1, imgSoda0, burrito1, burrito2, burrito0, imgGuacamol;
    public Sprite[] tacoFood;
    [SerializeField]
    public Sprite pan, disk;
    [SerializeField]
    public Sprite meatTacoDone, meatTacoBurn, meatTacoCook;
    [SerializeField]
    public Sprite meatBurritoDone, meatBurritoBurn, meatBurritoCook;
    [SerializeField]
    GameObject[] LockPanBurrito;
    [SerializeField]
    GameObject[] LockPanTaco;

    public SkeletonGraphic[] ListDishBurrito;
    public SkeletonGraphic[] ListDishTaco;
    public SkeletonGraphic[] ListMeatBurrito;
    public SkeletonGraphic[] ListMeatTaco;

    public SkeletonDataAsset drinkMachine;
    public SkeletonDataAsset sodaCup;

    public SkeletonGraphic Trash;
    public Image top, bot;

    public GameObject tutorialGamePlay;
    public GameObject[] List_Food_Order;
    public GameObject[] List_Food;

    private void Awake()
    {
        instance = this;
        LoadAllImageOnScene();
        // The key is the prefix with the level appended, so SodaUp 2 looks up "soda2"; a missing
        // key leaves imgSoda1 null.
        imgSoda1 = LoadImage("soda" + MexicanData.SodaUp);
        disk = LoadImage("dish-food");
    }
    
    private void OnEnable()
    {
        // Only id 2 does anything here: it loads the second burrito sprite and shows the rice
        // button.
        int foodType1 = GameSetting.FoodID1;
        switch (foodType1)
        {
            case 1:
                break;
            case 2:
                burrito2 = LoadImage("burrito2");
                btnRice.sprite = LoadImage("rice" + MexicanData.RiceUp);
                btnRice.gameObject.SetActive(true);
                break;
            default:
                break;
        }
        int foodType2 = GameSetting.FoodID2;
        // Each case shows the buttons of the one before plus one more: 1 gives taco and taco meat,
        // 2 adds salad, 3 adds tomato and 4 adds cheese. Ids outside 1 to 4 leave these buttons
        // untouched.
        switch (foodType2)
        {
            case 1:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                break;

            case 2:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);
                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                break;

            case 3:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);
                btnTomato.sprite = LoadImage("tomato" + MexicanData.TomatoUp);
                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                btnTomato.gameObject.SetActive(true);
                break;

            case 4:
                btnTaco.sprite = LoadImage("btnTaco" + MexicanData.TacoUp);
                btnMeatTaco.sprite = LoadImage("meat-taco" + MexicanData.MeatTacoUp);
                btnSalad.sprite = LoadImage("salad" + MexicanData.SaladUp);
                btnTomato.sprite = LoadImage("tomato" + MexicanData.TomatoUp);
                btnCheese.sprite = LoadImage("btnCheese" + MexicanData.CheeseUp);
                btnTaco.gameObject.SetActive(true);
                btnMeatTaco.gameObject.SetActive(true);
                btnSalad.gameObject.SetActive(true);
                btnTomato.gameObject.SetActive(true);
                btnCheese.gameObject.SetActive(true);
                break;
        }
        if (GameSetting.FoodID3 == 1)
        {
            btnGuacamol.sprite = LoadImage("btnGuacamole" + MexicanData.GuacamolMachineUp);
            btnGuacamol.transform.parent.gameObject.SetActive(true);
            imgGuacamol = LoadImage("guacamol" + MexicanData.GuacamolUp);
        }

        // Unlocks one fewer burrito pan than Round_Pan_Num, so with 3 pans locks 0 and 1 are
        // hidden and lock 2 stays.
        for (int i = 0; i < GameSetting.Round_Pan_Num-1; i++)
        {
            LockPanBurrito[i].SetActive(false);
        }

        // Taco pan locks open only when FoodID2 is positive, and then all Square_Pan_Num of them
        // are opened.
        if (GameSetting.FoodID2 > 0)
        {
            for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
            {
                LockPanTaco[i].SetActive(false);
            }
        }
        
        trayTopping.sprite = LoadImage("tray-topping");
        trayGuacamol.sprite = LoadImage("tray-topping2");
        LoadSpineOnScene();
    }
    void Start()
    {
        // Fills tacoFood and burrito1, which MoveOrder2 reads when it picks an order sprite.
        LoadFoodImage();

        if (!GameSetting.isDecorate && TutorialController.HasTutorial("TutorialCheeseMexcian"))
        {
            GameObject tutorial = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
            // Assigning transform.parent keeps the world transform, so the scale is reset
            // afterwards. The zero offsets put the RectTransform's edges on its anchors.
            tutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
            tutorial.name = "TutorialRes2";
            tutorial.transform.localScale = Vector3.one;
            tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            tutorial.SetActive(true);
        }
        top.sprite = LoadImage("a1");
        bot.sprite = LoadImage("a2");
    }

    /// <summary>
    /// A missing key gives null through TryGetValue. Any exception from the lookup, such as one
    /// from an unset table, is swallowed, so the caller also gets null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite img = null;
        try
        {
            GameSetting.listMexican.TryGetValue(name, out img);
        }
        catch (Exception)
        {
        }
        return img;
    }

    /// <summary>
    /// Uses the same pattern on listSpineMexican and returns null on a missing key or a failed
    /// lookup.
    /// </summary>
    public SkeletonDataAsset LoadDataAssetGame(string name)
    {
        SkeletonDataAsset skeletonDataAsset = null;
        try
        {
            GameSetting.listSpineMexican.TryGetValue(name, out skeletonDataAsset);
        }
        catch (Exception)
        {
        }
        return skeletonDataAsset;
    }

    public void LoadAllImageOnScene()
    {
        btnBurrito.sprite = LoadImage("btnBurrito" + MexicanData.BurritoUp);
        btnMeatBurrito.sprite = LoadImage("meat-burrito" + MexicanData.MeatBurritoUp);
        btnBurrito.gameObject.SetActive(true);
        btnMeatBurrito.gameObject.SetActive(true);

        bg.sprite = LoadImage("bg-res2");
        table.sprite = LoadImage("bg-table");

        
        // Only the machine at index SodaMachineUp - 1 is shown. Level 2 shows index 1, and a level
        // outside 1 to 3 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == MexicanData.SodaMachineUp - 1)
            {
                ListSodaMachine[i].SetActive(true);
            }
            else
            {
                ListSodaMachine[i].SetActive(false);
            }
        }
    }

    public void LoadFoodImage()
    {
        // tacoFood must already hold at least nine slots. Keys taco0 to taco8 fill indices 0 to 8,
        // and a missing key leaves that slot null.
        for (int i = 0; i < 9; i++)
        {
            tacoFood[i] = LoadImage("taco" + i);
        }
        burrito1 = LoadImage("burrito1");
    }

    private void LoadSpineOnScene()
    {
        // Only the first GameSetting-count entries of each array get a new asset. Initialize(true)
        // then rebuilds each graphic from that asset.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            ListDishBurrito[i].skeletonDataAsset = LoadDataAssetGame("kass");
            ListDishBurrito[i].Initialize(true); 
        }

        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
        {
            ListDishTaco[i].skeletonDataAsset = LoadDataAssetGame("Tako");
            ListDishTaco[i].Initialize(true);
        }

        for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
        {
            ListMeatBurrito[i].skeletonDataAsset = LoadDataAssetGame("MeatBurrito");
            ListMeatBurrito[i].Initialize(true);
        }

        for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
        {
            ListMeatTaco[i].skeletonDataAsset = LoadDataAssetGame("MeatTaco");
            ListMeatTaco[i].Initialize(true);
        }

        drinkMachine = LoadDataAssetGame("drink");
        sodaCup = LoadDataAssetGame("sodaCup");
    }

    /// <summary>
    /// There is no range check, so an index outside tacoFood throws IndexOutOfRangeException.
    /// </summary>
    public Sprite CheckIdTaco(int idTaco)
    {
        return tacoFood[idTaco];
    }

    private void OnDestroy()
    {
        // Later reads through instance see zero-length arrays, so CheckIdTaco throws for any
        // index.
        ListDishBurrito = new SkeletonGraphic[0];
        ListDishTaco = new SkeletonGraphic[0];
        ListMeatBurrito = new SkeletonGraphic[0];
        ListMeatTaco = new SkeletonGraphic[0];
        tacoFood = new Sprite[0];
    }
}
