/*
 * Runs the decoration popup for one category, chosen by `_typeName`, which the clicked spot sets
 * before activating it. On opening it animates in, shows thumbnails, prices, ownership and the
 * current selection from DecorateSubwayData, and shows the player's balance. A purchase goes
 * ClickBuyItem → CheckPriceItem, then either completes directly or goes through the conversion
 * popup into BuySuccess. A completed purchase spends the currency and saves the owned flag plus a
 * countdown deadline under "Dem6" + key + slot. It then redraws the scene object and the clicked
 * spot, and closes. ClickUseItem switches the displayed item among owned slots without spending
 * anything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

public class DecorateSubway : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable, so it refers to the popup opened most recently.
    /// </summary>
    public static DecorateSubway instance;
    /// <summary>
    /// Set by ClickDecorateSubway before activation; it selects the category in every dispatch
    /// method here.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    public Image[] ListImageItem;
    public Text[] txtPriceCoin, txtPriceGem;
    public GameObject[] groupCoin, groupGem, check;
    public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
    string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    bool isLock = false;
    public Text txtCoin, txtGem;

    private void OnEnable()
    {
        // Scale is reset to one and the backdrop to fully transparent before the opening tweens
        // start, so each opening begins from the same state.
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs the tweens on unscaled time, so the popup animates even when
        // Time.timeScale is 0. The fade starts only after the pop-in finishes.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(
        () =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    private void Start()
    {
    }
    public void Close()
    {
        // The backdrop disappears at once, while the panel is deactivated only when the shrink
        // tween completes.
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(
        () =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                // Table and flower thumbnails use their own sprite prefixes, while ownership is
                // still read under the category key.
                LoadInforItem(DecorateSubwayData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateSubwayData._nameTree, "plant");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateSubwayData._nameMachine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// `indexItem` is the one-based slot, 1 to 3, as used in the saved keys and sprite names.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateSubwayData._nameCandy, _leftCounter, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateSubwayData._nameBox, _rightCounter, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateSubwayData._nameTable, _table, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateSubwayData._nameTree, _flower, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateSubwayData._nameMachine, _machine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// `index` is one-based, so every price array and UI array is read at index − 1. Coins are
    /// checked first and gems second, and the purchase goes through only when both are enough.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        // check the amount of Coins whether enough to buy this item
        if (GameConstan.GetCoin() < DecorateSubwayData.PriceCoin[index - 1])
        {
            /* exchange Gems to Coins first when you dont have enough Coins to buy this item */
            int coinConvert = GameConstan.GetCoin();
            // Gems needed for the missing coins, using integer division. For example, a price of
            // 500 with 320 coins and a rate of 10 gives 180 / 10 = 18, and a rate of 7 gives 25.
            int gemConvert = (DecorateSubwayData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = "" + coinConvert;
            PopupConvert.txtGem.text = "" + gemConvert;
            // Old listeners are removed first so that reopening the conversion popup never stacks
            // several purchase handlers on the button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(
            () =>
            {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateSubwayData.PriceGem[index - 1])
        {
            // Not enough gems opens the store confirmation and records which screen opened it.
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // Both prices are deducted even if one of them is 0, which is the case for
            // single-currency items.
            GameConstan.AddCoin(-DecorateSubwayData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateSubwayData.PriceGem[index - 1], true);
            // unity ánalytic
            UnityAnalyticsManager.Coin_spending_customization(DecorateSubwayData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateSubwayData.PriceGem[index - 1]);

            UnityAnalyticsManager.Coin_spending(DecorateSubwayData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateSubwayData.PriceGem[index - 1]);

            UnityAnalyticsManager.Decoration_made(6);
            // Marks the slot as owned; the popup's list, ClickUseItem and the scene spot all read
            // this flag.
            DecorateSubwayData.SetValues(nameKey + "" + index, 1); //set giá trị đã mua item.

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            // The scene object shows the bought sprite right away, before the countdown ends.
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);

            // Hides the price tag of the bought entry in the list.
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);//ẩn kí hiệu tiền sau khi mua.
                                                                                 //Tính thời gian và lưu dưới dạng text vào prefbs
            string nameDem = nameKey + "" + index;
            // The deadline is now plus TimeWait hours, saved as text in the current culture's date
            // format, so whatever reads it must parse that same format.
            PlayerPrefs.SetString("Dem6" + nameDem, DateTime.Now.AddHours(DecorateSubwayData.TimeWait[index - 1]).ToString());
            // Child 1 of the scene object is expected to be the clock with CountTimeDecorate and
            // child 0 the clickable spot; the clock is pointed at the new countdown key.
            obj.transform.GetChild(1).gameObject.SetActive(true); //icon đồng hồ
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameDem;
            obj.transform.GetChild(0).GetComponent<ClickDecorateSubway>().SetPositionButtonDecorate();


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
            // Redraws through the static instance, which is the spot that awakened last.
            ClickDecorateSubway.instance.RefeshItem();
            // Each purchase raises the decoration level by one.
            DecorateSubwayData.AddLevelDecorate(1);
            Close();
        }
    }
    /// <summary>
    /// `coin` and `gem` are the conversion amounts fixed when the popup opened: all coins held at
    /// that moment, plus the gems computed for the rest.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        // Balances are checked again at click time because they may have changed while the
        // conversion popup was open. If either is short, the store is offered and nothing is
        // spent.
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            /* UnityAnalytics */
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);

            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);

            UnityAnalyticsManager.Decoration_made(6);
            DecorateSubwayData.SetValues(nameKey + "" + index, 1); //set giá trị đã mua item.

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);//load hình.

            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);//ẩn kí hiệu tiền sau khi mua.
                                                                                 //Tính thời gian và lưu dưới dạng text vào prefbs
            string nameDem = nameKey + "" + index;
            PlayerPrefs.SetString("Dem6" + nameDem, DateTime.Now.AddHours(DecorateSubwayData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true); //icon đồng hồ
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = nameDem;
            obj.transform.GetChild(0).GetComponent<ClickDecorateSubway>().SetPositionButtonDecorate();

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
            ClickDecorateSubway.instance.RefeshItem();
            DecorateSubwayData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }
    /// <summary>
    /// Thumbnails and prices cover slots 1 to 3 at array positions 0 to 2. Check marks cover 0 to
    /// 3, where 0 means the default look.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // A zero coin price shows only the gem tag, and a zero gem price shows only the coin
            // tag. If both prices are non-zero, neither branch runs and both groups keep whatever
            // state they had.
            if (DecorateSubwayData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateSubwayData.PriceGem[i] + "";
            }
            if (DecorateSubwayData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateSubwayData.PriceCoin[i] + "";
            }
            // Both zero: the earlier branches leave the gem tag hidden, and the coin tag now reads
            // "Free".
            if (DecorateSubwayData.PriceGem[i] == 0 && DecorateSubwayData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide the whole price block, which is the parent of the coin group.
            if (DecorateSubwayData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Marks the slot saved as displayed; a value of 0 marks the default entry.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateSubwayData.GetImageUse(nameKey))
                check[i].SetActive(true);
            else
                check[i].SetActive(false);
        }
    }
    public Sprite LoadSprite(string name)
    {
        Sprite _sprite = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out _sprite);
        }
        catch (Exception)
        {

        }
        return _sprite;
    }
    /// <summary>
    /// Pops the thumbnail up to 1.2× for 0.2 s and back to 1×. setUseEstimatedTime makes it ignore
    /// timeScale, like the popup tweens.
    /// </summary>
    private void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1, 1, 1), 0.2f).setUseEstimatedTime(true);
        });
    }
    /// <summary>
    /// Unlike the thumbnails, every category here, Table and Flower included, uses its key as the
    /// sprite prefix.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateSubwayData._nameTable, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateSubwayData._nameTree, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateSubwayData._nameMachine, DecorateSubwayData._nameMachine);
                break;
        }
    }
    /// <summary>
    /// Id 0 restores the default. Ids 1 to 3 apply only when owned and otherwise return with
    /// nothing changed. Any other id does nothing.
    /// </summary>
    private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                // With no default sprite, the scene image is hidden instead; either way, selection
                // 0 is saved and check mark 0 is set.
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
                        DecorateSubwayData.SetImageUse(nameKey, 0);
                    }
                    else
                    {
                        check[i].SetActive(false);
                    }
                }
                break;
            case 1:
            case 2:
            case 3:
                // Selecting an unowned slot is ignored, so neither the saved selection nor the
                // check marks change.
                if (DecorateSubwayData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateSubwayData.SetImageUse(nameKey, i);
                        }
                        else
                        {
                            check[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    return;
                }
                break;
        }
    }
    /// <summary>
    /// Adds 5 per scene manager to the category's enum value, since an enum's hash code is its
    /// underlying value. The first manager found wins; for example, value 2 under FoodManage4 gives
    /// 12. It returns 0 when no manager exists.
    /// </summary>
    private int GetIDPN()
    {
        if (FoodManage.instance)
            return _typeName.GetHashCode();
        if (FoodManager8.intance)
            return _typeName.GetHashCode() + 5;
        if (FoodManage4.instance)
            return _typeName.GetHashCode() + 10;
        if (FoodManage1.instance)
            return _typeName.GetHashCode() + 15;
        if (FoodManage2.instance)
            return _typeName.GetHashCode() + 20;
        if (FoodManager7.intance)
            return _typeName.GetHashCode() + 25;
        if (FoodManager6.instance)
            return _typeName.GetHashCode() + 30;
        if (FoodManager5.instance)
            return _typeName.GetHashCode() + 35;
        return 0;
    }

    /// <summary>
    /// Shows the current balances; it is called on each opening, so the figures are read when the
    /// popup opens.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
