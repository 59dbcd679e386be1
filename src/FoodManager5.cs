using Spine.Unity;
using UnityEngine;

/// <summary>
/// Kitchen of the seafood restaurant (scene 17): holds the Spine pieces of the fish and lobster
/// pans and dishes, the order sprites and prefabs, and the soup machine. On Awake it takes the art
/// for the saved upgrade levels from the downloaded seafood pack (GameSetting.listSeafood /
/// listSpineSeafood); a name the pack lacks keeps the Inspector's art. Other scripts reach it
/// through the static instance, which also tells them the seafood kitchen is the live one.
/// </summary>
public class FoodManager5 : MonoBehaviour
{
    public static FoodManager5 instance;
    public SkeletonGraphic[] SpineFishCook;
    public SkeletonGraphic[] SpineLobsterCook;
    public SkeletonGraphic[] SpineDishFish;
    public SkeletonGraphic[] SpineDishLobster;
    /// <summary>
    /// Order sprites of fish dishes 1-4 and lobster dishes 5-8 (index = food id - 1, - 5).
    /// </summary>
    public Sprite[] ListFoodFish;
    public Sprite[] ListFoodLobster;
    public Sprite soda1;
    public Sprite soup;
    public SkeletonDataAsset SpineSoda;
    public SkeletonDataAsset SpineMachinCoke;
    /// <summary>
    /// The soup machine's animation, running while soup is made.
    /// </summary>
    public SkeletonGraphic soupSpine;
    public GameObject[] List_Food_Order;
    /// <summary>
    /// Served-dish prefabs that fly to the customer: 0 fish dish, 1 lobster dish, 2 cola, 3 soup.
    /// </summary>
    public GameObject[] List_Food;

    /// <summary>
    /// Runs before any Start, so the glasses, orders and clocks find the art when they start.
    /// </summary>
    private void Awake()
    {
        instance = this;
        soda1 = LoadImage("soda" + GameSetting.Soda3Up, soda1);
        soup = LoadImage("soup" + GameSetting.SoupUp2, soup);
        SpineSoda = LoadDataAsset("Soda", SpineSoda);
        SpineMachinCoke = LoadDataAsset("SodaMachine", SpineMachinCoke);
        if (ListFoodFish != null)
        {
            for (int i = 0; i < ListFoodFish.Length; i++)
            {
                ListFoodFish[i] = LoadImage("fish" + GameSetting.FishUp + "-" + (i + 1), ListFoodFish[i]);
            }
        }
        if (ListFoodLobster != null)
        {
            for (int i = 0; i < ListFoodLobster.Length; i++)
            {
                ListFoodLobster[i] = LoadImage("lobster" + GameSetting.ShrimpUp + "-" + (i + 1), ListFoodLobster[i]);
            }
        }
    }

    /// <summary>
    /// The soup machine starts cooking: its animation shows the machine's upgrade level and loops
    /// until the clock (TimeCooking5) reports the soup done.
    /// </summary>
    public void SetStateSoup()
    {
        if (soupSpine == null)
        {
            return;
        }
        soupSpine.gameObject.SetActive(true);
        soupSpine.initialSkinName = GameSetting.SoupMachineUp + string.Empty;
        soupSpine.startingAnimation = "cook";
        soupSpine.startingLoop = true;
        soupSpine.Initialize(true);
    }

    /// <summary>
    /// The soup is ready in the machine and waits for a tap to be poured.
    /// </summary>
    public void SetStateSoupDone()
    {
        if (soupSpine == null)
        {
            return;
        }
        soupSpine.startingAnimation = "done";
        soupSpine.startingLoop = false;
        soupSpine.Initialize(true);
    }

    private Sprite LoadImage(string name, Sprite fallback)
    {
        Sprite sprite;
        if (GameSetting.listSeafood.TryGetValue(name, out sprite) && sprite != null)
        {
            return sprite;
        }
        return fallback;
    }

    private SkeletonDataAsset LoadDataAsset(string name, SkeletonDataAsset fallback)
    {
        SkeletonDataAsset asset;
        if (GameSetting.listSpineSeafood.TryGetValue(name, out asset) && asset != null)
        {
            return asset;
        }
        return fallback;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
