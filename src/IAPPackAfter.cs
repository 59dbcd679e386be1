/*
 * Fills a three-slot purchase popup that offers a base pack and its x3 and x5 variants, chosen by
 * the static IAPItem.typeIapCurrent. Start registers the static instance, calls SetData to assign
 * each slot's IAPType, price label and reward labels, and then slides the panel down from above.
 * SetData reads prices by fixed index from GameSetting.localPriceArray and multiplies the base
 * reward by 3 and 5. OnSetBestFit switches Unity's best-fit text sizing by currency symbol.
 * ClosedPopup slides the panel back up and destroys it when the tween ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IAPPackAfter : MonoBehaviour
{

    /// <summary>
    /// Backdrop that ClosedPopup hides at once, before the slide-out tween starts.
    /// </summary>
    public GameObject bgBlue;
    /// <summary>
    /// Static handle to the most recently started popup; Start overwrites it each time.
    /// </summary>
    public static IAPPackAfter intance; //instance of IAP pack

    /// <summary>
    /// The three purchase slots: index 0 gets the base type, index 1 the x3 type and index 2 the x5
    /// type. SetData writes indices 0 to 2 of this array and of the Text arrays below, so each
    /// needs at least three entries.
    /// </summary>
    public IAPItem[] iapItem;
    public Text[] arrayPriceText;
    /// <summary>
    /// Coin amount labels, filled for coin packs and chef packs only.
    /// </summary>
    public Text[] rewardCoin;
    /// <summary>
    /// Gem amount labels, filled for gem packs and chef packs only.
    /// </summary>
    public Text[] rewardGem;

    private static Action callBack;

    // Use this for initialization
    void Start()
    {
        // Destroy only takes effect at the end of the frame, so the rest of Start still runs on
        // this object after the call.
        if (IAPPackAfter.intance != null)
        {
            Destroy(this.gameObject);
        }
        IAPPackAfter.intance = this;

        // Labels are filled before the slide-in begins, so the panel never shows empty text while
        // it moves.
        SetData();
        // Resets the scale before the tween; only the local Y position is animated afterwards.
        transform.localScale = new Vector3(1f, 1, 0);
        transform.localPosition = new Vector3(0, 700, 0);
        // Moves from y 700 to 0 over 0.4 seconds with an overshoot ease. setUseEstimatedTime(true)
        // makes LeanTween use real time, so the slide still plays when Time.timeScale is 0.
        LeanTween.moveLocalY(gameObject, 0f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
        {
        });
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// deleate this popup
    /// </summary>
    public void ClosedPopup()
    {
        // The backdrop is hidden right away instead of waiting for the 0.4 second exit tween.
        bgBlue.SetActive(false);
        // Mirror of the Start animation: easeInBack pulls the panel back to y 700, and the panel
        // is destroyed only after the motion finishes.
        LeanTween.moveLocalY(gameObject, 700f, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            // Unity's bool conversion of a GameObject is false once the object has been destroyed,
            // so this skips a second Destroy if the popup was removed during the tween.
            if (gameObject)
            {
                Destroy(gameObject);
            }
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Each case follows the same pattern: set the base, x3 and x5 types, copy three prices by
    /// fixed index, apply the best-fit rule, then write the reward amounts. For a base reward of
    /// 100, the labels read 100, 300 and 500. Types with no case leave every slot as it was in the
    /// prefab.
    /// </summary>
    private void SetData()
    {
        // Static selection shared with IAPItem, so it must be set before this popup starts.
        switch (IAPItem.typeIapCurrent)
        {
            case IAPType.IAP_2500_COINS:
                iapItem[0].iapType = IAPType.IAP_2500_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK1_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK1_X5;
                // Price indices are hard-coded for each case, so they must match the order in
                // which localPriceArray is filled.
                arrayPriceText[0].text = GameSetting.localPriceArray[3];
                arrayPriceText[1].text = GameSetting.localPriceArray[15];
                arrayPriceText[2].text = GameSetting.localPriceArray[16];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                // Concatenating with string.Empty turns the int into its decimal text.
                rewardCoin[0].text = string.Empty + GameSetting.iapCoin1;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoin1 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoin1 * 5);
                break;
            case IAPType.IAP_4500_COINS:
                iapItem[0].iapType = IAPType.IAP_4500_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK2_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK2_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[4];
                arrayPriceText[1].text = GameSetting.localPriceArray[17];
                arrayPriceText[2].text = GameSetting.localPriceArray[18];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardCoin[0].text = string.Empty + GameSetting.iapCoin2;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoin2 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoin2 * 5);
                break;
            case IAPType.IAP_10000_COINS:
                iapItem[0].iapType = IAPType.IAP_10000_COINS;
                iapItem[1].iapType = IAPType.IAP_COIN_PACK3_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_PACK3_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[5];
                arrayPriceText[1].text = GameSetting.localPriceArray[19];
                arrayPriceText[2].text = GameSetting.localPriceArray[20];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardCoin[0].text = string.Empty + GameSetting.iapCoin3;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoin3 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoin3 * 5);
                break;
            case IAPType.IAP_25_GEMS:
                iapItem[0].iapType = IAPType.IAP_25_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK1_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK1_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[0];
                arrayPriceText[1].text = GameSetting.localPriceArray[8];
                arrayPriceText[2].text = GameSetting.localPriceArray[9];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGem1;
                rewardGem[1].text = string.Empty + (GameSetting.iapGem1 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGem1 * 5);
                break;
            case IAPType.IAP_45_GEMS:
                iapItem[0].iapType = IAPType.IAP_45_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK2_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK2_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[1];
                arrayPriceText[1].text = GameSetting.localPriceArray[10];
                arrayPriceText[2].text = GameSetting.localPriceArray[11];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGem2;
                rewardGem[1].text = string.Empty + (GameSetting.iapGem2 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGem2 * 5);
                break;
            case IAPType.IAP_100_GEMS:
                iapItem[0].iapType = IAPType.IAP_100_GEMS;
                iapItem[1].iapType = IAPType.IAP_GEM_PACK3_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_PACK3_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[2];
                arrayPriceText[1].text = GameSetting.localPriceArray[12];
                arrayPriceText[2].text = GameSetting.localPriceArray[13];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGem3;
                rewardGem[1].text = string.Empty + (GameSetting.iapGem3 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGem3 * 5);
                break;
            // The chef packs pay both currencies, so this case and the next two fill both the coin
            // and the gem labels with the same x1, x3 and x5 scaling.
            case IAPType.IAP_JUNIOR_CHEF_PACK:
                iapItem[0].iapType = IAPType.IAP_JUNIOR_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO1_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO1_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[6];
                arrayPriceText[1].text = GameSetting.localPriceArray[27];
                arrayPriceText[2].text = GameSetting.localPriceArray[28];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);

                rewardCoin[0].text = string.Empty + GameSetting.iapCoinPack1;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoinPack1 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoinPack1 * 5);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPack1;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPack1 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPack1 * 5);
                break;
            case IAPType.IAP_MASTER_CHEF_PACK:
                iapItem[0].iapType = IAPType.IAP_MASTER_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO2_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO2_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[7];
                arrayPriceText[1].text = GameSetting.localPriceArray[29];
                arrayPriceText[2].text = GameSetting.localPriceArray[30];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardCoin[0].text = string.Empty + GameSetting.iapCoinPack2;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoinPack2 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoinPack2 * 5);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPack2;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPack2 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPack2 * 5);
                break;
            case IAPType.IAP_SOUS_CHEF_PACK:
                iapItem[0].iapType = IAPType.IAP_SOUS_CHEF_PACK;
                iapItem[1].iapType = IAPType.IAP_COIN_COMBO3_X3;
                iapItem[2].iapType = IAPType.IAP_COIN_COMBO3_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[8];
                arrayPriceText[1].text = GameSetting.localPriceArray[31];
                arrayPriceText[2].text = GameSetting.localPriceArray[32];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardCoin[0].text = string.Empty + GameSetting.iapCoinPack3;
                rewardCoin[1].text = string.Empty + (GameSetting.iapCoinPack3 * 3);
                rewardCoin[2].text = string.Empty + (GameSetting.iapCoinPack3 * 5);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPack3;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPack3 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPack3 * 5);
                break;
            // The gem packs use their own base amounts, iapGemPackGem1 to 3, and not iapGem1 to 3
            // as in the gem cases above.
            case IAPType.IAP_GEM_PACK1:
                iapItem[0].iapType = IAPType.IAP_GEM_PACK1;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO1_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO1_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[3];
                arrayPriceText[1].text = GameSetting.localPriceArray[14];
                arrayPriceText[2].text = GameSetting.localPriceArray[15];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPackGem1;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPackGem1 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPackGem1 * 5);
                break;
            case IAPType.IAP_GEM_PACK2:
                iapItem[0].iapType = IAPType.IAP_GEM_PACK2;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO2_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO2_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[4];
                arrayPriceText[1].text = GameSetting.localPriceArray[16];
                arrayPriceText[2].text = GameSetting.localPriceArray[17];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPackGem2;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPackGem2 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPackGem2 * 5);
                break;
            case IAPType.IAP_GEM_PACK3:
                iapItem[0].iapType = IAPType.IAP_GEM_PACK3;
                iapItem[1].iapType = IAPType.IAP_GEM_COMBO3_X3;
                iapItem[2].iapType = IAPType.IAP_GEM_COMBO3_X5;
                arrayPriceText[0].text = GameSetting.localPriceArray[5];
                arrayPriceText[1].text = GameSetting.localPriceArray[18];
                arrayPriceText[2].text = GameSetting.localPriceArray[19];
                OnSetBestFit(arrayPriceText[0]);
                OnSetBestFit(arrayPriceText[1]);
                OnSetBestFit(arrayPriceText[2]);
                rewardGem[0].text = string.Empty + GameSetting.iapGemPackGem3;
                rewardGem[1].text = string.Empty + (GameSetting.iapGemPackGem3 * 3);
                rewardGem[2].text = string.Empty + (GameSetting.iapGemPackGem3 * 5);
                break;
            // Unknown types leave the types, prices and rewards at whatever values the prefab
            // holds.
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the best-fit flag on one price label from the store currency string. With best fit on,
    /// Unity shrinks the font between its min and max sizes so that longer formatted prices fit the
    /// label.
    /// </summary>
    private void OnSetBestFit(Text txtToSet)
    {
        // Only an exact "$" or "€" turns best fit off and keeps the label's fixed font size. Any
        // other currency string, including an empty one, turns it on.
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
