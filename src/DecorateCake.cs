/*
 * Runs the popup where the player buys or chooses a decoration for one cake shop slot. On enable
 * it animates in, fills three item cells from the DecorateCakeData price arrays that
 * ClickDecorateCake.LoadPriceItem fills just before opening it, and marks the item in use. Buying
 * checks coins, then gems: a coin shortfall opens a coin-to-gem conversion popup, a gem shortfall
 * opens the purchase confirmation, and success saves ownership and a wait timer in PlayerPrefs,
 * updates the scene object and closes. Choosing an owned item saves it as the slot's in-use index.
 * _typeName, set by the tapped slot, chooses the data key, scene object and sprite prefix for
 * every action.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DecorateCake : MonoBehaviour
{
    public static DecorateCake instance;
    /// <summary>
    /// Written by ClickDecorateCake before the popup is activated.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField] private Image imgBlack;
    /// <summary>
    /// The item arrays are indexed by zero-based item, item 1 at 0. check has four entries, where 0
    /// means no decoration and 1 to 3 are the items.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    public GameObject[] check;
    public GameObject _leftCounter;
    public GameObject _rightCounter;
    public GameObject _table;
    public GameObject _flower;
    public GameObject _machine;
    private string nameImage;

    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    public Text txtCoin;
    public Text txtGem;
    bool isLock = false;
    /// <summary>
    /// Restarts at scale one with a transparent overlay, pops to startScale with OutBack, then
    /// settles to realScale while the overlay fades in. SetUpdate(true) keeps the tweens running
    /// while Time.timeScale is zero.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        this.transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack,0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete(() =>
            {
                transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
            });
        // Relies on the price arrays already being filled for the current _typeName.
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {
    }

    /// <summary>
    /// The overlay hides at once, but the object is deactivated only when the shrink finishes, so
    /// the next activation runs OnEnable again.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// For table, flower and machine the popup cells use different sprite prefixes from the ones
    /// the scene object uses.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateCakeData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateCakeData._nameFlower, "flow");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateCakeData._nameMachine, "pic");
                break;
        }
    }

    /// <summary>
    /// indexItem is one-based (1 to 3), because CheckPriceItem reads the price arrays at index - 1.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateCakeData._nameCrown, _leftCounter, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateCakeData._nameBag, _rightCounter, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateCakeData._nameTable, _table, "table");
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateCakeData._nameFlower, _flower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateCakeData._nameMachine, _machine, "picture");
                break;
        }

        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Coins are checked first. On a shortfall the conversion offer spends all current coins plus
    /// gems for the gap, using integer division: price 500, 200 coins and a rate of 10 gives 200
    /// coins and 30 gems.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        if (GameConstan.GetCoin() < DecorateCakeData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            int gemConvert = (DecorateCakeData.PriceCoin[index - 1] - GameConstan.GetCoin())/GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();
            // Old listeners are removed so that repeated openings do not stack several purchases
            // on one button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(()=>
            {
                BuySuccess( index,  nameKey,  obj,  nameImage,coinConvert,gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateCakeData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // Both prices are deducted; for an item that shows only one price the other is zero.
            GameConstan.AddCoin(-DecorateCakeData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateCakeData.PriceGem[index - 1], true);
            
            UnityAnalyticsManager.Coin_spending_customization(DecorateBurgerData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateBurgerData.PriceGem[index - 1]);
            
            UnityAnalyticsManager.Coin_spending(DecorateBurgerData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateBurgerData.PriceGem[index - 1]);
            
            UnityAnalyticsManager.Decoration_made(2);
            
            // Ownership is stored under the data key plus the one-based index, the same form
            // ClickDecorateCake and LoadInforItem read.
            DecorateCakeData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string keyTime = nameKey + "" + index;
            // The key "Dem2" plus data key plus index is what ClickDecorateCake.CheckItemToUse
            // looks for. The value is the local time now plus TimeWait hours, written as a
            // DateTime string.
            PlayerPrefs.SetString("Dem2" + keyTime, System.DateTime.Now.AddHours(DecorateCakeData.TimeWait[index - 1]).ToString());
            // Child 1 of the scene object holds its CountTimeDecorate, which gets the same key,
            // and child 0 holds its ClickDecorateCake button.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyTime;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCake>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index-1]);
            // check is indexed by item id with 0 meaning none, so the one-based index selects the
            // bought item's mark directly.
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                    check[i].SetActive(false);
            }

            SoundManager.instance.Sound_Buy_Decorate();
            // Refreshes the slot held by ClickDecorateCake.instance so it picks up the new
            // ownership and timer.
            ClickDecorateCake.instance.RefeshItem();
            DecorateCakeData.AddLevelDecorate(1);
            Close();
        }
    }

    /// <summary>
    /// coin and gem are the amounts fixed when the conversion popup opened. Balances are checked
    /// again at click time, and if either is now too low the purchase confirmation opens and
    /// nothing is spent.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage,int coin , int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            
            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);

            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            
            UnityAnalyticsManager.Decoration_made(2);
            
            DecorateCakeData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string keyTime = nameKey + "" + index;
            PlayerPrefs.SetString("Dem2" + keyTime, System.DateTime.Now.AddHours(DecorateCakeData.TimeWait[index - 1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyTime;
            obj.transform.GetChild(0).GetComponent<ClickDecorateCake>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index-1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                    check[i].SetActive(false);
            }

            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateCake.instance.RefeshItem();
            DecorateCakeData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Loads the three item sprites with suffixes 1 to 3, then sets up each cell's price group. A
    /// zero coin price shows the gem group and a zero gem price shows the coin group. When both are
    /// zero the third check runs last and overwrites the coin text with "Free". An owned item hides
    /// the whole price area.
    /// </summary>
    public void LoadInforItem(string nameKey, string nameImage)
    {
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }

        for (int i = 0; i < 3; i++)
        {
            if (DecorateCakeData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateCakeData.PriceGem[i].ToString();
            }

            if (DecorateCakeData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateCakeData.PriceCoin[i].ToString();
            }

            if (DecorateCakeData.PriceGem[i] == 0 && DecorateCakeData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }

            if (DecorateCakeData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }

        // The mark follows the saved in-use index, where 0 marks the no-decoration entry.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateCakeData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
                check[i].SetActive(false);
        }
    }

    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listCake.TryGetValue(name, out sprite);
        }
        catch (System.Exception)
        {
        }

        return sprite;
    }

    /// <summary>
    /// Pulses the image to 1.2 and back in two 0.2 second steps; setUseEstimatedTime keeps it
    /// running while the game is paused by timeScale.
    /// </summary>
    void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }

    /// <summary>
    /// idItem 0 removes the decoration and 1 to 3 choose an item; the slot type decides which key
    /// and scene object change.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateCakeData._nameTable, "table");
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateCakeData._nameFlower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateCakeData._nameMachine, "picture");
                break;
        }
    }

    /// <summary>
    /// For id 0, the suffix 0 sprite is shown if it exists, otherwise the image is hidden, and 0 is
    /// saved as in use. Ids 1 to 3 change the sprite, mark and saved index only when that item is
    /// owned; unowned ids and any other id change nothing.
    /// </summary>
    void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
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
                        DecorateCakeData.SetImageUse(nameKey, 0);
                    }
                    else
                        check[i].SetActive(false);
                }

                break;
            case 1:
            case 2:
            case 3:
                if (DecorateCakeData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateCakeData.SetImageUse(nameKey, i);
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
    /// Returns the slot type's hash code plus 5 for each position in the manager order: the first
    /// manager with a live instance sets the offset. If none is live, it returns 0.
    /// </summary>
    private int GetIDPN()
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
        return 0;
    }
  

    /// <summary>
    /// Shows the current coin and gem balances from GameConstan; it runs on each opening.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
