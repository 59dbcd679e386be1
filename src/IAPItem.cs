/*
 * Sits on each shop button and turns a click into a store purchase. ButtonClick switches on the
 * inspector-set iapType. For a purchasable type it first checks for internet, and if offline it
 * shows the no-internet popup and stops. Otherwise it stores the type in the shared static
 * typeIapCurrent, asks IAPControler.instance to buy a fixed product ID and logs analytics events.
 * ShowPopupIAPAfter is a separate static path: it records a PlayerPrefs flag and spawns a
 * follow-up pack popup from Resources under the scene's canvas. FlyIconReward forwards reward
 * amounts to the UI effect handler.
 */
using UnityEngine;

public class IAPItem : MonoBehaviour
{
    /// <summary>
    /// Set per button in the inspector; it decides which branch ButtonClick runs.
    /// </summary>
    public IAPType iapType;
    /// <summary>
    /// Assigned in OnEnable, so it points to whichever item was enabled most recently, and
    /// re-enabling an item registers it again.
    /// </summary>
    public static IAPItem intance;
    /// <summary>
    /// Shared by all items. It holds the last type that passed the internet check and started a
    /// purchase; a click made while offline leaves it unchanged.
    /// </summary>
    public static IAPType typeIapCurrent;

    /// <summary>
    /// Each value equals the constant's name without the "key" prefix.
    /// </summary>
    public const string keyIAP_25_GEMS = "IAP_25_GEMS";
    public const string keyIAP_45_GEMS = "IAP_45_GEMS";
    public const string keyIAP_100_GEMS = "IAP_100_GEMS";
    public const string keyIAP_2500_COINS = "IAP_2500_COINS";
    public const string keyIAP_4500_COINS = "IAP_4500_COINS";
    public const string keyIAP_10000_COINS = "IAP_10000_COINS";
    public const string keyIAP_JUNIOR_CHEF_PACK = "IAP_JUNIOR_CHEF_PACK";
    public const string keyIAP_MASTER_CHEF_PACK = "IAP_MASTER_CHEF_PACK";
    public const string keyIAP_SOUS_CHEF_PACK = "IAP_SOUS_CHEF_PACK";
    public const string keyIAP_GEM_PACK1 = "IAP_GEM_PACK1";
    public const string keyIAP_GEM_PACK2 = "IAP_GEM_PACK2";
    public const string keyIAP_GEM_PACK3 = "IAP_GEM_PACK3";
    /// <summary>
    /// PlayerPrefs key that ShowPopupIAPAfter sets to 1 each time it runs.
    /// </summary>
    public const string keyBuyIAP = "keyBuyIAP";
    public GameObject dadObj;
    void OnEnable()
    {
        intance = this;
    }
    void Start()
    {
    }
    /// <summary>
    /// Every branch that buys follows the same order: internet check, then typeIapCurrent, then the
    /// store call, then logging. Because the type is set before BuyProductID, any code reached from
    /// that call already sees which button began the purchase. Returning early when offline skips
    /// all of these steps, so no purchase starts and nothing is logged.
    /// </summary>
    public void ButtonClick()
    {
        switch (iapType)
        {
            // The X3 and X5 variants of a pack map to product IDs ending in x3 and x5, and log
            // "special" and "fancy" click events respectively.
            case IAPType.IAP_GEM_PACK1_X3:
                // HasInternet is checked separately in each branch; when it returns false the
                // popup is shown and the method returns before any state changes.
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                // Product ID strings are fixed per branch. The call needs IAPControler.instance to
                // exist already, because it is not null-checked here.
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1x3");
                GameSetting.LogEvent("Click_gem_pack1_special", 1);
                break;
            case IAPType.IAP_GEM_PACK1_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1x5");
                GameSetting.LogEvent("Click_gem_pack1_fancy", 1);
                break;
            case IAPType.IAP_GEM_PACK2_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x3");
                GameSetting.LogEvent("Click_gem_pack2_special", 1);
                break;
            case IAPType.IAP_GEM_PACK2_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x5");
                GameSetting.LogEvent("Click_gem_pack2_fancy", 1);
                break;
            case IAPType.IAP_GEM_PACK3_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x3");
                GameSetting.LogEvent("Click_gem_pack3_special", 1);
                break;
            case IAPType.IAP_GEM_PACK3_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x5");
                GameSetting.LogEvent("Click_gem_pack3_fancyl", 1);
                break;

            case IAPType.IAP_COIN_COMBO1_X3:
            case IAPType.IAP_COIN_COMBO1_X5:
            case IAPType.IAP_COIN_COMBO2_X3:
            case IAPType.IAP_COIN_COMBO2_X5:
            case IAPType.IAP_COIN_COMBO3_X3:
            case IAPType.IAP_COIN_COMBO3_X5:
                break;
            // Gem combo types 1-3 map onto gem pack numbers 4-6 in the store IDs and event names,
            // for example IAP_GEM_COMBO1_X3 buys gempack4x3.
            case IAPType.IAP_GEM_COMBO1_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4x3");
                GameSetting.LogEvent("Click_gem_pack4_special", 1);
                break;
            case IAPType.IAP_GEM_COMBO1_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4x5");
                GameSetting.LogEvent("Click_gem_pack4_fancy", 1);
                break;
            case IAPType.IAP_GEM_COMBO2_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x3");
                GameSetting.LogEvent("Click_gem_pack5_special", 1);
                break;
            case IAPType.IAP_GEM_COMBO2_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x5");
                GameSetting.LogEvent("Click_gem_pack5_fancy", 1);
                break;
            case IAPType.IAP_GEM_COMBO3_X3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x3");
                GameSetting.LogEvent("Click_gem_pack6_special", 1);
                break;
            case IAPType.IAP_GEM_COMBO3_X5:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x5");
                GameSetting.LogEvent("Click_gem_pack6_fancy", 1);
                break;
            // The bundle branches start a purchase but log no click event.
            case IAPType.IAP_BUNDLES_1:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles1");
                break;
            case IAPType.IAP_BUNDLES_2:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles2");
                break;
            case IAPType.IAP_BUNDLES_3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles3");
                break;
            case IAPType.IAP_BUNDLES_4:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;
            case IAPType.IAP_VIP1:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;
            case IAPType.IAP_VIP2:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.bundles4");
                break;
            // For the basic packs the event name depends on whether an IAPPackAfter instance
            // exists: the "basic" name when it does, the "Click_to_buy" name otherwise. The
            // UnityAnalyticsManager click event is sent in both cases.
            case IAPType.IAP_25_GEMS:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack1_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_1", 1);
                }
                // The UnityAnalyticsManager method number follows the pack number, from
                // whisk_pack_1 for this pack up to whisk_pack_6 for IAP_GEM_PACK3.
                UnityAnalyticsManager.whisk_pack_1_clicked();
                break;
            case IAPType.IAP_45_GEMS:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack2x1");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack2_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_2", 1);
                }
                UnityAnalyticsManager.whisk_pack_2_clicked();
                break;
            case IAPType.IAP_100_GEMS:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack3x1");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack3_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_3", 1);
                }
                UnityAnalyticsManager.whisk_pack_3_clicked();
                break;
            // IAP_GEM_PACK1 to IAP_GEM_PACK3 buy the fourth to sixth gem pack products, continuing
            // the numbering of the three gem amount types above.
            case IAPType.IAP_GEM_PACK1:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack4");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack4_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_4", 1);
                }
                UnityAnalyticsManager.whisk_pack_4_clicked();
                break;
            case IAPType.IAP_GEM_PACK2:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack5x1");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack5_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_5", 1);
                }
                UnityAnalyticsManager.whisk_pack_5_clicked();
                break;
            case IAPType.IAP_GEM_PACK3:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack6x1");
                if (IAPPackAfter.intance != null)
                {
                    GameSetting.LogEvent("Click_gem_pack6_basic", 1);
                }
                else
                {
                    GameSetting.LogEvent("Click_to_buy_gem_pack_6", 1);
                }
                UnityAnalyticsManager.whisk_pack_6_clicked();

                break;
            // The starter pack logs both a GameSetting event and a UnityAnalyticsManager event.
            case IAPType.STARTER_PACK:
                if (!SkeletonIRVExample.HasInternet())
                {
                    GameSetting.showNoInternetPopup();
                    return;
                }
                typeIapCurrent = iapType;
                IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpack");
                GameSetting.LogEvent("Click_button_buy_SP", 1);
                UnityAnalyticsManager.Starter_pack_purchase_clicked();
                break;
        }
    }

    /// <summary>
    /// Delegates to UIIAPHandle.Instance. gem defaults to 0, so coin-only rewards can leave it out.
    /// </summary>
    public void FlyIconReward(int coin, int gem = 0)
    {
        UIIAPHandle.Instance.OnPlayEffect(coin, gem);
    }

    public static void CheckShowIapAfter()
    {
    }

    /// <summary>
    /// typePopUp 1 loads PackCoin, 2 and 4 both load PackGem, and 3 loads PackCoinGem. Any other
    /// value spawns nothing but still sets the PlayerPrefs flag.
    /// </summary>
    public static void ShowPopupIAPAfter(int typePopUp)
    {
        // Written before the switch, so the flag is stored whatever typePopUp is.
        PlayerPrefs.SetInt(keyBuyIAP, 1);
        GameObject packUi;
        switch (typePopUp)
        {
            case 1:
                // The prefab must exist at this path inside a Resources folder for Resources.Load
                // to find it.
                packUi = Instantiate(Resources.Load("Prefab/IAP/PackCoin") as GameObject);
                // The popup is parented to the root canvas first. When a GameManage instance
                // exists it is moved under Canvas/Panel instead. GameObject.Find only locates
                // these objects while they are active in the scene.
                packUi.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    packUi.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }
                // Setting transform.parent keeps the world position and scale, so local position
                // and scale are reset afterwards to centre the popup at normal size inside its new
                // parent.
                packUi.transform.localPosition = Vector3.zero;
                packUi.transform.localScale = Vector3.one;
                packUi.SetActive(true);
                break;
            case 2:
                packUi = Instantiate(Resources.Load("Prefab/IAP/PackGem") as GameObject);
                packUi.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    packUi.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }
                packUi.transform.localPosition = Vector3.zero;
                packUi.transform.localScale = Vector3.one;
                packUi.SetActive(true);
                break;
            case 3:
                packUi = Instantiate(Resources.Load("Prefab/IAP/PackCoinGem") as GameObject);
                packUi.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    packUi.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }
                packUi.transform.localPosition = Vector3.zero;
                packUi.transform.localScale = Vector3.one;
                packUi.SetActive(true);
                break;
            case 4:
                packUi = Instantiate(Resources.Load("Prefab/IAP/PackGem") as GameObject);
                packUi.transform.parent = GameObject.Find("Canvas").transform;
                if (GameManage.instance)
                {
                    packUi.transform.parent = GameObject.Find("Canvas/Panel").transform;
                }
                packUi.transform.localPosition = Vector3.zero;
                packUi.transform.localScale = Vector3.one;
                packUi.SetActive(true);
                break;
        }
    }
}
