/*
 * Drives the sushi decoration shop panel for the slot chosen by _typeName. On enable it animates
 * in, fills three item cards from DecorateSushiData's shared prices and ownership flags, marks the
 * selected variant and shows the coin and gem totals. A buy click goes through ClickBuyItem to
 * CheckPriceItem. That either opens a coin-to-gem conversion popup whose button calls BuySuccess,
 * opens the purchase confirmation when gems fall short, or pays directly. Paying stores ownership,
 * shows the bought sprite on the scene object, starts its wait timer and closes the panel. Use
 * clicks go through ClickUseItem to CheckItemToUse, which swaps the scene sprite only for owned
 * variants or the default slot 0.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class DecorateSushi : MonoBehaviour
{

    /// <summary>
    /// Assigned on every OnEnable, so it points at whichever panel was enabled last.
    /// </summary>
    public static DecorateSushi instance;
    /// <summary>
    /// Must be set before the panel is activated, because OnEnable builds the item list from it.
    /// </summary>
    public Decorate_Type _typeName;

    [SerializeField]
    Image imgBlack;

    /// <summary>
    /// Item card arrays are indexed 0 to 2 for variants 1 to 3, so the purchase code subtracts one
    /// from its 1-based item index.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// Has four entries because entry 0 marks the default variant, so these marks are indexed by
    /// the 1-based variant number directly.
    /// </summary>
    public GameObject[] check;

    /// <summary>
    /// Scene objects that show the chosen decoration; each needs an Image, a ClickDecorateSushi on
    /// child 0 and a CountTimeDecorate on child 1, which the purchase code reaches by child index.
    /// </summary>
    public GameObject _leftCounter;
    public GameObject _rightCounter;
    public GameObject _table;
    public GameObject _flower;
    public GameObject _machine;

    string nameImage;

    public GameObject popupBuyTime;

    public ConvertDecorate PopupConvert;

    public Button btnBuyConvert;

    void OnEnable()
    {
        instance = this;
        // Scale and overlay alpha are reset so each opening replays the same animation: an OutBack
        // scale to startScale, then a settle to realScale while the overlay fades to fadeAmount.
        // SetUpdate(true) makes these tweens ignore Time.timeScale.
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
            {
                transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
            });
        // Rebuilt on every opening, so the cards reflect the stored ownership and selection at
        // that moment.
        CreatListItem();

        UpdateCoinGem ();
        SoundManager.instance.SoundButtonClick();
    }

    bool isLock = false;

    void Start()
    {
    }

    public Text txtCoin;
    public Text txtGem ;
    /// <summary>
    /// Hides the overlay at once, shrinks on unscaled time and deactivates only when the tween
    /// ends, so the next OnEnable starts its animation from a fresh activation.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate{
            gameObject.SetActive(false);     
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Maps the slot to its storage key and sprite prefix. For Table the cards load sprites named
    /// chair plus the number while ownership keys still use the table name; an unlisted type loads
    /// nothing.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateSushiData._nameTree, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateSushiData._nameChar, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateSushiData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateSushiData._namePlant, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateSushiData._namePicture, DecorateSushiData._namePicture);
                break;
        }


    }

    /// <summary>
    /// indexItem is 1-based (1 to 3), matching the variant number appended to the storage key.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateSushiData._nameTree, this._leftCounter, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateSushiData._nameChar, this._rightCounter, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateSushiData._nameTable, this._table, DecorateSushiData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateSushiData._namePlant, this._flower, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateSushiData._namePicture, this._machine, DecorateSushiData._namePicture);
                break;
        }

        SoundManager.instance.SoundButtonClick();

    }

    /// <summary>
    /// Checks run in order: coins first, then gems, otherwise both prices are paid at once. When
    /// coins are short the gem check is never reached and the conversion popup opens instead.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateSushiData.PriceCoin[index - 1])
        {      
            int coinConvert = GameConstan.GetCoin();
            // Integer division truncates the shortfall: a price of 500 with 200 coins and a rate
            // of 10 gives 30 gems, and a shortfall of 305 also gives 30.
            int gemConvert = (DecorateSushiData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Clearing first keeps repeated openings from stacking handlers, which would run one
            // purchase per stacked listener on a single click.
            btnBuyConvert.onClick.RemoveAllListeners();
            // The delegate captures the coin and gem amounts computed now, and BuySuccess charges
            // exactly those figures.
            btnBuyConvert.onClick.AddListener(delegate()
            {
                BuySuccess (index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateSushiData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }   
        else
        {

            // Both prices are deducted; for a coin-only item the gem price is 0, so the second
            // call subtracts nothing.
            GameConstan.AddCoin(-DecorateSushiData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateSushiData.PriceGem[index - 1], true);

            UnityAnalyticsManager.Coin_spending_customization (DecorateSushiData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateSushiData.PriceGem[index - 1]);

            UnityAnalyticsManager.Coin_spending (DecorateSushiData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateSushiData.PriceGem[index - 1]);

            UnityAnalyticsManager.Decoration_made(3);

            // Marks ownership under the key plus variant number, for example tree2, which
            // LoadInforItem and CheckItemToUse read back.
            DecorateSushiData.SetValues(nameKey + "" + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            // If the sprite is missing, LoadSprite yields null and the Image stays enabled with no
            // sprite.
            obj.GetComponent<Image> ().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string time = nameKey + "" + index;

            // Stores when the wait ends, now plus this variant's TimeWait hours, under Dem3 plus
            // the same key that is handed to the timer child below.
            PlayerPrefs.SetString("Dem3" + time, System.DateTime.Now.AddHours(DecorateSushiData.TimeWait[index - 1]).ToString());

            // Child 1 is the countdown object and child 0 carries the ClickDecorateSushi
            // component, so the scene hierarchy must keep that order.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = time;

            obj.transform.GetChild(0).GetComponent<ClickDecorateSushi>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);

            this.ScaleImageBuyDone(this.ListImageItem [index - 1]);

            // Marks the bought variant in the shop. The stored selection read by GetImageUse is
            // not changed by this purchase path.
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }

            }

            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateSushi.instance.RefeshItem();

            // Each purchase raises the stored decoration level by one, which also refreshes the
            // progress UI and achievements.
            DecorateSushiData.AddLevelDecorate(1);          

            this.Close();

        }
    }

    /// <summary>
    /// Runs from the conversion popup's button with amounts fixed when the popup opened. Balances
    /// are checked again at click time, and a shortfall opens the purchase confirmation instead.
    /// Otherwise it repeats the direct purchase steps of CheckPriceItem, charging coin and gem
    /// rather than the item's listed prices.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        if ((GameConstan.GetCoin() < coin) || (GameConstan.GetGem() < gem))
        {
            GameSetting.ShowConfirmIAP(true);
        }
        else
        {

            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);

            UnityAnalyticsManager.Coin_spending_customization (coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);

            UnityAnalyticsManager.Coin_spending (coin);
            UnityAnalyticsManager.Whisk_spending(gem);

            UnityAnalyticsManager.Decoration_made(3);

            DecorateSushiData.SetValues(nameKey + "" + index, 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string time = nameKey + "" + index;

            PlayerPrefs.SetString("Dem3" + time, System.DateTime.Now.AddHours(DecorateSushiData.TimeWait[index - 1]).ToString());

            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = time;

            obj.transform.GetChild(0).GetComponent<ClickDecorateSushi>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);

            this.ScaleImageBuyDone(this.ListImageItem [index - 1]);

            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }

            }

            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateSushi.instance.RefeshItem();

            DecorateSushiData.AddLevelDecorate(1);

            this.Close();
        }
    }

    /// <summary>
    /// Reads the same three static price slots for every decoration type, so all types show
    /// identical prices.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }

        for (int i = 0; i < 3; i++)
        {

            // Display rules: a coin price of 0 shows the gem group, a gem price of 0 shows the
            // coin group, and both 0 shows the coin group labelled Free. When both prices are
            // nonzero no branch runs, and the groups keep their previous active state.
            if (DecorateSushiData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateSushiData.PriceGem[i].ToString();
            }
            if (DecorateSushiData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateSushiData.PriceCoin[i].ToString();
            }
            if ((DecorateSushiData.PriceGem[i] == 0) && (DecorateSushiData.PriceCoin[i] == 0))
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            
            // An owned variant hides its whole price row by deactivating the groups' parent.
            if (DecorateSushiData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
          
        }

        // GetImageUse returns 0 for a key never set, so the default slot stays marked until a
        // variant is chosen.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateSushiData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
            {
                check[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// TryGetValue leaves img null when the name is absent, and the catch turns a failing lookup,
    /// such as on a null dictionary, into a null result too.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite img = null;
        try
        {
            GameSetting.listSushi.TryGetValue(name, out img);
        }
        catch (Exception)
        {
        }
        return img;
    }

    /// <summary>
    /// Pops the card to 1.2 scale and back, 0.2 seconds each way; setUseEstimatedTime(true) runs it
    /// on real time.
    /// </summary>
    private void ScaleImageBuyDone(Image img )
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(delegate
        {
            LeanTween.scale (img.gameObject, new Vector3 (1, 1, 1), 0.2f).setUseEstimatedTime (true);
        });
    }

    /// <summary>
    /// idItem 0 selects the default variant and 1 to 3 select purchased ones.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, this._leftCounter, DecorateSushiData._nameTree, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, this._rightCounter, DecorateSushiData._nameChar, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, this._table, DecorateSushiData._nameTable, DecorateSushiData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, this._flower, DecorateSushiData._namePlant, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, this._machine, DecorateSushiData._namePicture, DecorateSushiData._namePicture);
                break;
        }
    }

    /// <summary>
    /// Slot 0 can always be chosen, and when no sprite named prefix plus 0 exists the Image is
    /// disabled so nothing shows. Slots 1 to 3 apply only when owned; an unowned slot returns
    /// without touching the sprite or the marks.
    /// </summary>
    private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                if(LoadSprite(nameImageLoad + "" + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;              
                }
                else
                {
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);
                }

                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        check[i].SetActive(true);
                        DecorateSushiData.SetImageUse(nameKey, 0);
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

                if (DecorateSushiData.GetValues(nameKey + "" + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);

                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateSushiData.SetImageUse(nameKey, i);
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
    /// Adds the type's hash code, which for an int-backed enum is its numeric value, to an offset
    /// of 5 per food manager. Managers are checked in this order and the first one present wins.
    /// For a type valued 2 with only FoodManage4 present, the result is 12; with none present it
    /// returns 0.
    /// </summary>
    private int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return this._typeName.GetHashCode();
        }
        else if (FoodManager8.intance)
        {
            return this._typeName.GetHashCode() + 5;
        }
        else if (FoodManage4.instance)
        {
            return this._typeName.GetHashCode() + 10;
        }
        else if (FoodManage1.instance)
        {
            return this._typeName.GetHashCode() + 15;
        }
        else if (FoodManage2.instance)
        {
            return this._typeName.GetHashCode() + 20;
        }
        else if (FoodManager7.intance)
        {
            return this._typeName.GetHashCode() + 25;
        }
        else if (FoodManager6.instance)
        {
            return this._typeName.GetHashCode() + 30;
        }
        else if (FoodManager5.instance)
        {
            return this._typeName.GetHashCode() + 35;
        }
        return 0;
    }

    /// <summary>
    /// Reads balances at call time; OnEnable calls it, so the labels show the totals as the panel
    /// opened.
    /// </summary>
    public void UpdateCoinGem(){
        txtCoin.text = GameConstan.GetCoin ().ToString();
        txtGem.text = GameConstan.GetGem ().ToString();
    }
}
