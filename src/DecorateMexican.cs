/*
 * Drives a decoration shop popup that sells, shows and selects up to three purchasable items plus
 * a default item for one scene slot, picked by _typeName. Opening the popup fills the item list
 * from DecorateMexicanData and the current coin and gem totals. A buy click either pays directly,
 * opens a coin-to-gem conversion popup whose button later calls BuySuccess, or opens the in-app
 * purchase prompt. A successful purchase records ownership, starts a timer stored under a "Dem4"
 * key and selects the new item. A use click changes which owned sprite the slot shows and records
 * that choice.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;
using System;

public class DecorateMexican : MonoBehaviour {
    /// <summary>
    /// Last enabled popup; ClickBuyItem and the other handlers are reached through it or from UI
    /// buttons.
    /// </summary>
    public static DecorateMexican instance;
    /// <summary>
    /// Chooses which slot object, storage key and sprite prefix every handler below uses.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// Item arrays are indexed 0..2 for the three purchasable items, while the item ids passed to
    /// the buy handlers are 1..3, hence the index - 1 lookups.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// Check marks have four entries, with entry 0 for the default item and entries 1..3 for the
    /// purchasable items.
    /// </summary>
    public GameObject[] check;
    public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
    private string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    bool isLock = false;
    public Text txtCoin, txtGem;
    /// <summary>
    /// Each enable replays the open animation and reloads prices, ownership and totals, so changes
    /// made while hidden show up.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs the tween on unscaled time, so the popup still animates if the game
        // is paused with timeScale 0.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }
    // Use this for initialization
    void Start () {		
	}
    /// <summary>
    /// The overlay is hidden at once, and the object is deactivated only after the shrink tween
    /// finishes.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    /// <summary>
    /// Table, Flower and Machine list their sprites under the prefixes "chair", "plant" and "pic",
    /// while the other two slots use their storage key as the prefix.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName) {
        case (Decorate_Type.LeftCounter):            
            LoadInforItem(DecorateMexicanData._nameAnimal,DecorateMexicanData._nameAnimal);
            break;
        case (Decorate_Type.RightCounter):            
            LoadInforItem(DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
            break;
        case (Decorate_Type.Table):            
            LoadInforItem(DecorateMexicanData._nameTable, "chair");
            break;
        case (Decorate_Type.Flower):            
            LoadInforItem(DecorateMexicanData._nameTree, "plant");
            break;
        case (Decorate_Type.Machine):            
            LoadInforItem(DecorateMexicanData._namePicture, "pic");
            break;
        }
     }
    /// <summary>
    /// Called with a 1-based item id; each case passes the storage key both as the key and as the
    /// sprite prefix for the placed object.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case (Decorate_Type.LeftCounter):                
                CheckPriceItem(indexItem, DecorateMexicanData._nameAnimal, _leftCounter, DecorateMexicanData._nameAnimal);
                break;
            case (Decorate_Type.RightCounter):                
                CheckPriceItem(indexItem, DecorateMexicanData._nameChar, _rightCounter, DecorateMexicanData._nameChar);
                break;
            case (Decorate_Type.Table):                
                CheckPriceItem(indexItem, DecorateMexicanData._nameTable, _table, DecorateMexicanData._nameTable); break;
            case (Decorate_Type.Flower):               
                CheckPriceItem(indexItem, DecorateMexicanData._nameTree, _flower, DecorateMexicanData._nameTree);
                break;
            case (Decorate_Type.Machine):                
                CheckPriceItem(indexItem, DecorateMexicanData._namePicture, _machine, DecorateMexicanData._namePicture);
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// The coin price is checked first, then the gem price, and only when both are covered is the
    /// item paid for directly.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        // With too few coins, the player is offered all current coins plus gems for the shortfall
        // rather than being refused.
        if (GameConstan.GetCoin() < DecorateMexicanData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            // Integer division truncates, so for example with price 500, 200 coins and a rate of
            // 10, gemConvert is 30, and with a shortfall of 25 at rate 10 it is 2.
            int gemConvert = (DecorateMexicanData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Listeners are cleared first so that repeated clicks do not stack several purchases
            // on the one confirm button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() => {
                // The coin and gem amounts are captured now; BuySuccess checks them again when the
                // button is pressed, because the totals may have changed by then.
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
            return;
        }
        else if (GameConstan.GetGem() < DecorateMexicanData.PriceGem[index - 1])
        {
            // Enough coins but too few gems opens the purchase prompt and records that it came
            // from the customization screen.
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
            return;
        }
        else
        {
            GameConstan.AddCoin(-DecorateMexicanData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateMexicanData.PriceGem[index - 1], true);
            UnityAnalyticsManager.Coin_spending_customization(DecorateMexicanData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateMexicanData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateMexicanData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateMexicanData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(4);
            // Stores 1 under key plus id, for example "animal2", which LoadInforItem and
            // CheckItemToUse read as owned.
            DecorateMexicanData.SetValues(nameKey + "" + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);

            // Hides the price panel for this item, since it is now owned.
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);            
            string nameKeyWait = nameKey + "" + index;
            // Stores the time when the wait ends, now plus TimeWait hours, as a local-format date
            // string under "Dem4" plus the item key.
            PlayerPrefs.SetString("Dem4" + nameKeyWait, System.DateTime.Now.AddHours(DecorateMexicanData.TimeWait[index - 1]).ToString());

            // Child 1 of the slot object holds the countdown, which gets the same key, and child 0
            // holds the slot's click button.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKeyWait;
            obj.transform.GetChild(0).GetComponent<ClickDecorateMexican>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // Marks the bought item as selected, because check entry i matches item id i.
            for (int i = 0; i < 4; i++) {
                if (i == index) {
                    check[i].SetActive(true);
                }
                else check[i].SetActive(false);
            }
            SoundManager.instance.Sound_Buy_Decorate();
            // The slot refresh, the level increment and the close run only after all the state
            // above has been saved.
            ClickDecorateMexican.instance.RefeshItem();
            DecorateMexicanData.AddLevelDecorate(1);
            Close();
        }
    }
    /// <summary>
    /// Completes a converted purchase: it spends the captured amounts rather than the item prices
    /// and then runs the same unlock steps as a direct purchase.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        // If either total dropped below the captured amounts since the popup opened, nothing is
        // spent and the purchase prompt opens instead.
        if (GameConstan.GetCoin() >= (coin) && GameConstan.GetGem() >= (gem))
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(4);
            DecorateMexicanData.SetValues(nameKey + "" + index, 1);
            
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string nameKeyWait = nameKey + "" + index;
            PlayerPrefs.SetString("Dem4" + nameKeyWait, System.DateTime.Now.AddHours(DecorateMexicanData.TimeWait[index - 1]).ToString());
            
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameKeyWait;
            obj.transform.GetChild(0).GetComponent<ClickDecorateMexican>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else check[i].SetActive(false);
            }
            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateMexican.instance.RefeshItem();
            DecorateMexicanData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }
    /// <summary>
    /// nameKey is used for the ownership and selection lookups, and nameImage only as the prefix
    /// for the list sprites, numbered 1..3.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // Coin-only prices show the coin group and gem-only prices show the gem group; a gem
            // price of 0 takes precedence because its branch runs second.
            if (DecorateMexicanData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateMexicanData.PriceGem[i].ToString();
            }
            if (DecorateMexicanData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateMexicanData.PriceCoin[i].ToString();
            }
            // With both prices at 0, the gem branch above has already hidden gems, and the coin
            // label is replaced with "Free".
            if (DecorateMexicanData.PriceGem[i] == 0 && DecorateMexicanData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide the whole price panel, the parent of the coin group.
            if (DecorateMexicanData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);

            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }

        }
        // GetImageUse returns 0 when nothing was stored, so the default item is checked until a
        // choice is saved.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateMexicanData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else check[i].SetActive(false);
        }
        
    }
    /// <summary>
    /// Returns null when the name is not in the cached sprite dictionary or the lookup throws, so
    /// callers must handle null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sptCache = null;
        try
        {
            GameSetting.listMexican.TryGetValue(name, out sptCache);
        }
        catch { }
        return sptCache;
    }
    /// <summary>
    /// A short 1.2x pulse on unscaled time, to confirm the purchase on the list icon.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(()=> {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }
    /// <summary>
    /// idItem is 0 for the default item and 1..3 for the purchasable ones.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case (Decorate_Type.LeftCounter):            
                CheckItemToUse(idItem, _leftCounter, DecorateMexicanData._nameAnimal, DecorateMexicanData._nameAnimal);
                break;
            case (Decorate_Type.RightCounter):             
                CheckItemToUse(idItem, _rightCounter, DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
                break;
            case (Decorate_Type.Table):             
                CheckItemToUse(idItem, _table, DecorateMexicanData._nameTable, DecorateMexicanData._nameTable); break;
            case (Decorate_Type.Flower):            
                CheckItemToUse(idItem, _flower, DecorateMexicanData._nameTree, DecorateMexicanData._nameTree);
                break;
            case (Decorate_Type.Machine):          
                CheckItemToUse(idItem, _machine, DecorateMexicanData._namePicture, DecorateMexicanData._namePicture);
                break;
        }
    }
    /// <summary>
    /// Id 0 is always allowed; ids 1..3 take effect only if they are owned, and the selected id is
    /// saved as the slot's image choice.
    /// </summary>
    void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                // When the slot has no default sprite, the image is disabled so the slot shows
                // nothing.
                if (LoadSprite(nameImageLoad + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;
                }
                else
                {
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                }
                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        check[i].SetActive(true);
                        DecorateMexicanData.SetImageUse(nameKey, 0);
                    }
                    else check[i].SetActive(false);
                }
                break;
            case 1:case 2:case 3:
                // Unowned ids return without changing the sprite, the check marks or the saved
                // choice.
                if (DecorateMexicanData.GetValues(nameKey + id) > 0 ) 
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateMexicanData.SetImageUse(nameKey, i);
                        }
                        else check[i].SetActive(false);
                    }
                }else
                {
                    return;
                }
                break;
        }
    }
    /// <summary>
    /// Returns the enum's underlying value plus an offset of 5 for each food manager, tested in
    /// order; for example, with only FoodManage4 present, Table gives its value plus 10, and with
    /// no manager it gives 0.
    /// </summary>
    int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return _typeName.GetHashCode();
        }
        else if (FoodManager8.intance)
        {
            return _typeName.GetHashCode() + 5;
        }
        else if (FoodManage4.instance)
        {
            return _typeName.GetHashCode() + 10;
        }
        else if (FoodManage1.instance)
        {
            return _typeName.GetHashCode() + 15;
        }
        else if (FoodManage2.instance)
        {
            return _typeName.GetHashCode() + 20;
        }
        else if (FoodManager7.intance)
        {
            return _typeName.GetHashCode() + 25;
        }
        else if (FoodManager6.instance)
        {
            return _typeName.GetHashCode() + 30;
        }
        else if (FoodManager5.instance)
        {
            return _typeName.GetHashCode() + 35;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Called on enable, so the totals shown are those at the moment the popup opened.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
