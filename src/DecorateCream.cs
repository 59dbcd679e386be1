/*
 * Runs the decoration shop popup for the category set in _typeName before activation. On enable it
 * animates in, fills three item slots with sprites and coin, gem or Free prices from
 * DecorateCreamData, marks the image in use and shows the balances. Buying item 1 to 3 spends
 * currency, either directly or through a coin-to-gem conversion offer when coins fall short. The
 * item is then marked owned, its PlayerPrefs timer starts, the scene decoration object updates and
 * the popup closes. Choosing an owned item or the default (0) switches the scene sprite and the
 * stored image in use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class DecorateCream : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every OnEnable.
    /// </summary>
    public static DecorateCream instance;
    public Decorate_Type _typeName;
    /// <summary>
    /// Backdrop that fades in with the popup and is hidden at once on Close.
    /// </summary>
    [SerializeField] UnityEngine.UI.Image imgBlack;
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    /// <summary>
    /// check has four entries, 0 for the default look and 1 to 3 for the items; the per-item arrays
    /// use index item-1.
    /// </summary>
    public GameObject[] groupCoin, groupGem, check;
    /// <summary>
    /// Scene decoration objects: a purchase uses child 0 as the ClickDecorateCream button and child
    /// 1 as the CountTimeDecorate.
    /// </summary>
    public GameObject _leftCounter, _rightCounter, _table,_flower,_machine;
    private string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    public Text txtCoin,txtGem;
    bool isLock;

    /// <summary>
    /// SetUpdate(true) runs the tweens on unscaled time, so they play even with timeScale at 0.
    /// CreatListItem uses the prices that ClickDecorateCream.LoadPriceItem loaded just before
    /// activating this popup.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        this.transform.localScale = Vector3.one;
       
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    // Use this for initialization
    void Start()
    {        
    }

    /// <summary>
    /// The object is deactivated only when the shrink tween ends, so the next activation replays
    /// OnEnable.
    /// </summary>
    public void Close()
    {      
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    //Loading info 3 item
    /// <summary>
    /// Loading Name Item
    /// </summary>
    public void CreatListItem()
    {
        // Three categories use sprite prefixes that differ from their name keys: chair, flow and
        // pic.
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateCreamData._nameCandy, DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateCreamData._nameAnimal, DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateCreamData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateCreamData._nameFlower, "flow");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateCreamData._namePicture, "pic");
                break;
        }
    }
    /// <summary>
    /// Click button buy item
    /// </summary>
    /// <param name="indexItem"></param>
    public void ClickBuyItem(int indexItem)
    {
        // indexItem is 1-based (1 to 3); CheckPriceItem reads price slot index-1.
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateCreamData._nameCandy, _leftCounter,DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateCreamData._nameAnimal, _rightCounter,DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateCreamData._nameTable, _table,DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateCreamData._nameFlower, _flower, DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateCreamData._namePicture, _machine, DecorateCreamData._namePicture);
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Check price and buy item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="nameKey"></param>
    /// <param name="obj"></param>
    /// <param name="nameImage"></param>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        // Coins short: the offer spends all current coins plus the shortfall converted to gems,
        // rounded down. For example, with a price of 500, 320 coins and exchangeRate 10, 180 / 10
        // gives 18 gems; only the coin price enters this offer.
        if (GameConstan.GetCoin() < DecorateCreamData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateCreamData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Clearing the listeners keeps repeated opens from stacking purchases; the lambda
            // captures the offer values, and BuySuccess rechecks the balances when it is pressed.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert,gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
            return;
        }
        // Gems are checked only once coins suffice; a shortfall opens the IAP confirmation and
        // records the store-opened state.
        if (GameConstan.GetGem() < DecorateCreamData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
            return;
        }
        // Both prices are deducted, spending is reported to analytics, and the item is stored as
        // owned under nameKey+index.
        GameConstan.AddCoin(-DecorateCreamData.PriceCoin[index - 1], true);
        GameConstan.AddGem(-DecorateCreamData.PriceGem[index - 1], true);
        UnityAnalyticsManager.Coin_spending_customization(DecorateCreamData.PriceCoin[index - 1]);
        UnityAnalyticsManager.Whisk_spending_customization(DecorateCreamData.PriceGem[index - 1]);
        UnityAnalyticsManager.Coin_spending(DecorateCreamData.PriceCoin[index - 1]);
        UnityAnalyticsManager.Whisk_spending(DecorateCreamData.PriceGem[index - 1]);
        UnityAnalyticsManager.Decoration_made(2);
        DecorateCreamData.SetValues(nameKey + string.Empty+index, 1);
        obj.SetActive(true);
        obj.GetComponent<Image>().enabled = true;
        obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
        txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
        string key = nameKey + string.Empty + index;
        // The wait ends at now plus TimeWait hours, stored as a DateTime.ToString string under
        // Dem9+key. ClickDecorateCream treats the presence of this key as a running timer.
        PlayerPrefs.SetString("Dem9" + key, DateTime.Now.AddHours(DecorateCreamData.TimeWait[index - 1]).ToString());
        // Child 1 counts down for this key, while child 0, the slot's button, moves to its corner.
        obj.transform.GetChild(1).gameObject.SetActive(true);
        obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = key;
        obj.transform.GetChild(0).GetComponent<ClickDecorateCream>().SetPositionButtonDecorate();
        
        groupGem[index - 1].SetActive(false);
        groupCoin[index - 1].SetActive(false);
        ScaleImageBuyDone(ListImageItem[index - 1]);
        // check[0] is the default look, so check[index] marks the bought item.
        for (int i = 0; i < 4; i++)
        {
            if (i == index)
                check[i].SetActive(true);
            else
                check[i].SetActive(false);
        }
        SoundManager.instance.Sound_Buy_Decorate();
        // Refreshes the slot held in ClickDecorateCream.instance, the one that woke last.
        ClickDecorateCream.instance.RefeshItem();
        DecorateCreamData.AddLevelDecorate(1);
        Close();
    }

    /// <summary>
    /// Completes a converted purchase with the coin and gem amounts fixed when the offer opened. If
    /// either balance is now below those amounts, it opens the IAP confirmation instead; otherwise
    /// it follows the direct purchase path, including the timer key and closing the popup.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin,int gem)
    {
        if (GameConstan.GetCoin()>=coin && GameConstan.GetGem()>=gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(2);
            DecorateCreamData.SetValues(nameKey + string.Empty + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            string key = nameKey + string.Empty + index;
            PlayerPrefs.SetString("Dem9" + key, DateTime.Now.AddHours(DecorateCreamData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCream>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                    check[i].SetActive(true);
                else
                    check[i].SetActive(false);
            }
            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateCream.instance.RefeshItem();
            DecorateCreamData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
        
    }

    /// <summary>
    /// Load Image to Button Store
    /// </summary>
    /// <param name="nameKey"></param>
    /// <param name="nameImage"></param>
    public void LoadInforItem(string nameKey,string nameImage)
    {
        // Slots 0 to 2 show sprites prefix+1 to prefix+3.
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + string.Empty + (i + 1));
            
        }
        for (int i = 0; i < 3; i++)
        {
            // A zero coin price shows the gem group and a zero gem price shows the coin group;
            // with both zero, the coin group reads Free. With both prices set, the groups keep
            // whatever state they already had.
            if (DecorateCreamData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateCreamData.PriceGem[i].ToString();
            }
            if (DecorateCreamData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateCreamData.PriceCoin[i].ToString();
            }
            if(DecorateCreamData.PriceGem[i]==0 && DecorateCreamData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // An owned item hides its whole price container.
            if (DecorateCreamData.GetValues(nameKey + string.Empty + (i + 1)) > 0)
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            else
                groupCoin[i].transform.parent.gameObject.SetActive(true);
        }
        // Marks the image in use, where 0 is the default look.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateCreamData.GetImageUse(nameKey))
                check[i].SetActive(true);
            else
                check[i].SetActive(false);
        }
    }
    /// <summary>
    /// Returns null when the name is absent from GameSetting.listCream or the lookup throws.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite _sprite = null;
        try
        {
            GameSetting.listCream.TryGetValue(name, out _sprite);
        }
        catch (Exception)
        {
        }
        return _sprite;
    }
    /// <summary>
    /// Pops the image to 1.2 over 0.2 s and back to 1 over 0.2 s; setUseEstimatedTime keeps it
    /// running while timeScale is 0.
    /// </summary>
    private void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }

    // Click button use id item
    public void ClickUseItem(int idItem)
    {
        // idItem 0 picks the default look, and 1 to 3 pick a bought item.
        switch(_typeName)
        {
            case Decorate_Type.LeftCounter:                
                CheckItemToUse(idItem, _leftCounter, DecorateCreamData._nameCandy,DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateCreamData._nameAnimal,DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateCreamData._nameTable,DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateCreamData._nameFlower, DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateCreamData._namePicture, DecorateCreamData._namePicture);
                break;
        }
    }
    /// <summary>
    /// With id 0, the image is hidden when no default sprite exists, else given that sprite without
    /// being re-enabled, and 0 is stored as in use. Ids 1 to 3 apply only if owned, enabling the
    /// image and storing the choice; an unowned or other id changes nothing.
    /// </summary>
    void CheckItemToUse(int id,GameObject obj,string nameKey,string nameImageLoad)
    {
        switch (id)
        {
            case 0:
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
                        DecorateCreamData.SetImageUse(nameKey, 0);
                    }
                    else
                    {
                        check[i].SetActive(false);
                    }
                }
                break;
            case 1:case 2 :case 3:
                if (DecorateCreamData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateCreamData.SetImageUse(nameKey, i);
                        }
                        else
                            check[i].SetActive(false);
                    }
                }
                else
                    return;
                break;
        }
    }

    /// <summary>
    /// The first food manager singleton found, in the order checked, sets an offset from 0 to 35 in
    /// steps of 5, added to the enum's underlying value that GetHashCode returns. For example, with
    /// only FoodManager8 present and a type of value 2, it returns 7; with none present it returns
    /// 0.
    /// </summary>
    private int GetIDPN()
    {
        if (FoodManage.instance)
            return _typeName.GetHashCode() + 0;
        else if (FoodManager8.intance)
            return _typeName.GetHashCode() + 5;
        else if (FoodManage4.instance)
            return _typeName.GetHashCode() + 10;
        else if (FoodManage1.instance)
            return _typeName.GetHashCode() + 15;
        else if (FoodManage2.instance)
            return _typeName.GetHashCode() + 20;
        else if (FoodManager7.intance)
            return _typeName.GetHashCode() + 25;
        else if (FoodManager6.instance)
            return _typeName.GetHashCode() + 30;
        else if (FoodManager5.instance)
            return _typeName.GetHashCode() + 35;
        else
            return 0;
    }

    /// <summary>
    /// Called on every open so the labels match the current balances.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
