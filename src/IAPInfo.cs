/*
 * Fills the in-app purchase shop's reward and price labels from GameSetting values. SetData is the
 * single entry point. It resets the purchase flag and writes "+N" reward labels for the gem packs
 * and four bundles. Only once IAPControler reports initialization done does it copy localized
 * price strings into the price labels and choose a text-fitting mode from the store currency.
 * Until then it shows a waiting overlay, so SetData has to run again after initialization before
 * prices appear. Start and SetData both publish the component through the static intance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IAPInfo : MonoBehaviour
{
    /// <summary>
    /// Entry i receives localPriceArray[i] at the same index, so the order of these labels must
    /// match the price array.
    /// </summary>
    public Text[] arrayCurrencyText;
    public Text[] arrayPriceText;
    /// <summary>
    /// Filled from the fixed price indices 1, 3, 20, 21, 22 and 23, so it needs at least six
    /// entries and localPriceArray needs at least twenty-four; these entries are not null-checked.
    /// </summary>
    public Text[] arrayPriceText1;
    /// <summary>
    /// Entry i shows vs[i] in SetData, so this array may hold at most six labels; null entries are
    /// skipped.
    /// </summary>
    [SerializeField] Text[] numReward;
    [SerializeField] Text[] numReward1;
    /// <summary>
    /// The bundle 1 and bundle 2 label arrays need eight entries each, one per reward slot, and
    /// none may be null.
    /// </summary>
    [SerializeField] Text[] numRewardBundles1;
    [SerializeField] Text[] numRewardBundles2;
    /// <summary>
    /// For bundles 3 and 4 only entries 0 and 1 are used, showing reward slots 0 and 7.
    /// </summary>
    [SerializeField] Text[] numRewardBundles3;
    [SerializeField] Text[] numRewardBundles4;
    /// <summary>
    /// Reset to false by every SetData call.
    /// </summary>
    public static bool isBuyIAP;
    public static IAPInfo intance;
    public Text priceStarterPack;
    public GameObject buttonBuyLife;
    public GameObject loadingObject;
    public GameObject popupErorrIAP;
    public GameObject loadingWaitIapInit;
    void Start()
    {
        intance = this;
        // This is a global Input setting, so it affects the whole app, not just this panel.
        Input.multiTouchEnabled = false;
    }
    public void SetData()
    {
        // Assigned here as well, so the static is set even when SetData runs before Start.
        intance = this;
        isBuyIAP = false;
        popupErorrIAP.SetActive(false);
        // Position matters: indices 0-2 hold the single gem amounts and 3-5 the gem-pack amounts,
        // and both loops below read them by index. For example, iapGem1 = 25 becomes the label
        // "+25".
        int[] vs = new int[] { GameSetting.iapGem1, GameSetting.iapGem2, GameSetting.iapGem3, GameSetting.iapGemPackGem1, GameSetting.iapGemPackGem2, GameSetting.iapGemPackGem3 };
        for (int i = 0; i < numReward.Length; i++)
        {
            if (numReward[i])
            {
                numReward[i].text = "+" + vs[i];
            }
        }
        // This second set of labels repeats the second gem amount (index 1) and the first gem-pack
        // amount (index 3).
        numReward1[0].text = "+" + vs[1];
        numReward1[1].text = "+" + vs[3];

        int[] rewardBundle1 = new int[] { GameSetting.rewardIAPBundles1[0], GameSetting.rewardIAPBundles1[1], GameSetting.rewardIAPBundles1[2], GameSetting.rewardIAPBundles1[3], GameSetting.rewardIAPBundles1[4], GameSetting.rewardIAPBundles1[5], GameSetting.rewardIAPBundles1[6], GameSetting.rewardIAPBundles1[7] };
        for (int i = 0; i < rewardBundle1.Length; i++)
        {
            // A zero or negative slot hides the label's grandparent object, so the bundle card
            // lists only the rewards it grants; a positive slot re-activates it in case an earlier
            // call hid it.
            if (rewardBundle1[i] > 0)
            {
                numRewardBundles1[i].text = "+" + rewardBundle1[i];
                numRewardBundles1[i].transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                numRewardBundles1[i].transform.parent.parent.gameObject.SetActive(false);
            }
        }
        int[] rewardBundle2 = new int[] { GameSetting.rewardIAPBundles2[0], GameSetting.rewardIAPBundles2[1], GameSetting.rewardIAPBundles2[2], GameSetting.rewardIAPBundles2[3], GameSetting.rewardIAPBundles2[4], GameSetting.rewardIAPBundles2[5], GameSetting.rewardIAPBundles2[6], GameSetting.rewardIAPBundles2[7] };
        for (int i = 0; i < rewardBundle2.Length; i++)
        {
            if (rewardBundle2[i] > 0)
            {
                numRewardBundles2[i].text = "+" + rewardBundle2[i];
                numRewardBundles2[i].transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                numRewardBundles2[i].transform.parent.parent.gameObject.SetActive(false);
            }
        }
        // Only the first and last of the eight reward slots are shown for bundles 3 and 4, and no
        // slot is hidden for being zero.
        int[] rewardBundle3 = new int[] { GameSetting.rewardIAPBundles3[0], GameSetting.rewardIAPBundles3[7] };
        for (int i = 0; i < rewardBundle3.Length; i++)
        {
            if (numRewardBundles3[i])
            {
                numRewardBundles3[i].text = "+" + rewardBundle3[i];
            }
        }
        int[] rewardBundle4 = new int[] { GameSetting.rewardIAPBundles4[0], GameSetting.rewardIAPBundles4[7] };
        for (int i = 0; i < rewardBundle4.Length; i++)
        {
            if (numRewardBundles4[i])
            {
                numRewardBundles4[i].text = "+" + rewardBundle4[i];
            }
        }

        // Store prices are read only after initialization; OnInitializedAgain is called before
        // localPriceArray is read.
        if (IAPControler.instance && IAPControler.isInitDone)
        {
            IAPControler.instance.OnInitializedAgain();
            for (int i = 0; i < arrayPriceText.Length; i++)
            {
                if (arrayPriceText[i])
                {
                    arrayPriceText[i].text = GameSetting.localPriceArray[i];
                    OnSetBestFit(arrayPriceText[i]);
                }
            }
            arrayPriceText1[0].text = GameSetting.localPriceArray[1];
            OnSetBestFit(arrayPriceText1[0]);
            arrayPriceText1[1].text = GameSetting.localPriceArray[3];
            OnSetBestFit(arrayPriceText1[1]);
            arrayPriceText1[2].text = GameSetting.localPriceArray[20];
            OnSetBestFit(arrayPriceText1[2]);
            arrayPriceText1[3].text = GameSetting.localPriceArray[21];
            OnSetBestFit(arrayPriceText1[3]);
            arrayPriceText1[4].text = GameSetting.localPriceArray[22];
            OnSetBestFit(arrayPriceText1[4]);
            arrayPriceText1[5].text = GameSetting.localPriceArray[23];
            OnSetBestFit(arrayPriceText1[5]);
            loadingWaitIapInit.SetActive(false);
        }
        else
        {
            // The price labels keep their previous text; SetData must run again after
            // initialization finishes to fill them.
            loadingWaitIapInit.SetActive(true);
        }
    }
    /// <summary>
    /// For "$" or "€" the label keeps its fixed font size. Any other currency turns on best fit, so
    /// longer localized price strings shrink to fit the label instead of overflowing.
    /// </summary>
    void OnSetBestFit(Text txtToSet)
    {
        if (GameSetting.IAP_Currency.Equals("$") || GameSetting.IAP_Currency.Equals("€"))
        {
            txtToSet.resizeTextForBestFit = false;
        }
        else
        {
            txtToSet.resizeTextForBestFit = true;
        }
    }
}
