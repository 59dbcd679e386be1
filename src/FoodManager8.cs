using Spine.Unity;
using UnityEngine;

/// <summary>
/// Kitchen of the cake shop (scene 5): holds the Spine pieces of the cake and canolli pans and
/// dishes, the sprites the order bubbles are built from (CakeImage, CakeDish) and the order and
/// served-dish prefabs. On Awake it takes the art for the saved upgrade levels from the downloaded
/// cake pack (GameSetting.listCake / listSpineCake); a name the pack lacks keeps the Inspector's
/// art. Other scripts reach it through the static intance, which also tells them the cake kitchen
/// is the live one.
/// </summary>
public class FoodManager8 : MonoBehaviour
{
    public static FoodManager8 intance;
    public SkeletonGraphic[] cakeCookSpine;
    public SkeletonGraphic[] cakeSpine;
    public SkeletonGraphic canolliCookSpine;
    public SkeletonGraphic[] canolliSpine;
    public SkeletonDataAsset creamSpine;
    public Sprite panCake;
    public Sprite cakeMain;
    public Sprite pinkIcing;
    public Sprite whiteIcing;
    public Sprite chocolateIcing;
    public Sprite strawberryTopping;
    public Sprite chocolateFlake;
    public Sprite blueburryTopping;
    public Sprite canolli;
    public Sprite cream1;
    public GameObject[] List_Food_Order;
    /// <summary>
    /// Served-dish prefabs that fly to the customer: 0 cake, 1 canolli, 2 cream.
    /// </summary>
    public GameObject[] List_Food;

    /// <summary>
    /// Runs before any Start, so GameManage, the order bubbles and the glasses find the art.
    /// </summary>
    private void Awake()
    {
        intance = this;
        panCake = LoadImage("pan-cake", panCake);
        cakeMain = LoadImage("vanilla" + CakeShopData.VanillaUp, cakeMain);
        pinkIcing = LoadImage("pink" + CakeShopData.PinkUp, pinkIcing);
        whiteIcing = LoadImage("white" + CakeShopData.WhiteUp, whiteIcing);
        chocolateIcing = LoadImage("socola" + CakeShopData.ChocolateIcingUp, chocolateIcing);
        strawberryTopping = LoadImage("strawberry" + CakeShopData.StrawBerryUp, strawberryTopping);
        chocolateFlake = LoadImage("chocolate" + CakeShopData.ChocolateFlakeUp, chocolateFlake);
        blueburryTopping = LoadImage("blueburry" + CakeShopData.BlueBurryUp, blueburryTopping);
        canolli = LoadImage("canolli" + CakeShopData.CanolliUp, canolli);
        cream1 = LoadImage("cream" + CakeShopData.CreamUp, cream1);
        SkeletonDataAsset cream;
        if (GameSetting.listSpineCake.TryGetValue("Cream", out cream) && cream != null)
        {
            creamSpine = cream;
        }
    }

    private Sprite LoadImage(string name, Sprite fallback)
    {
        Sprite sprite;
        if (GameSetting.listCake.TryGetValue(name, out sprite) && sprite != null)
        {
            return sprite;
        }
        return fallback;
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }
}
