/*
 * Drives one row of the boost shop, chosen by kind_Boost. OnInitData works out the gem price,
 * applying the sale percent when this kind is the stored sale item. It also shows the owned count
 * and switches the buy button between its locked and unlocked looks, depending on PlayerPrefs
 * keys. Button handlers go to ShowInfo, ClickBoostBtn, ShowPopUpBuy or BuyHeart. A successful
 * purchase spends gems, adds three units, reruns updateState and refreshes any in-game widget
 * whose static instance exists. whiskCost is the state shared between display and purchase, so
 * OnInitData has to run before ShowPopUpBuy charges anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemBoostShop : MonoBehaviour
{
    /// <summary>
    /// Popup object that must carry an InfoBoost component. ShowInfo and ShowLevelUnlock activate
    /// it first, which triggers its pop-in animation, and then write into its icon, title and text
    /// fields.
    /// </summary>
    public GameObject infoBoost;
    public GameObject buyPopUp;
    /// <summary>
    /// Needs both an Image and a Button component. For BoostHeart its first three children are
    /// toggled by index, and child 2 is shown only when hearts are full.
    /// </summary>
    public GameObject buttonBuy;
    /// <summary>
    /// Shown while this kind's unlock key is missing from PlayerPrefs; hidden once the key exists.
    /// </summary>
    public GameObject iConLock;
    public GameObject iconBoost;
    public KindBoost kind_Boost;
    public Image icon;
    public Text title;
    public Text numberCurrent;
    public Text txtCost;
    public Sprite iconType;
    /// <summary>
    /// The buy button uses this sprite once the kind is unlocked and disactiveBuy while it is still
    /// locked.
    /// </summary>
    public Sprite activeBuy;      //khi bat
    public Sprite disactiveBuy;   //khi tat
    /// <summary>
    /// Prefab cloned once per successful purchase by EffectBuyBoost. The clone is placed under
    /// iconEffect.
    /// </summary>
    [SerializeField] private GameObject effectFly;
    [SerializeField] private GameObject iconEffect;
    public Image imgSale;
    public Text txtSale;
    
    private KindBoost randomBoost;
    /// <summary>
    /// Gem price last computed by OnInitData, possibly discounted. ShowPopUpBuy truncates it to int
    /// and charges that amount. It stays 0 until OnInitData has run for this row.
    /// </summary>
    private float whiskCost;
    /// <summary>
    /// Localized sale label, cached in OnEnable and put in front of the percentage in OnInitData.
    /// </summary>
    private string sale;
    private List<KindBoost> listKindBoost = new List<KindBoost>();

    /// <summary>
    /// Runs on every activation, so the sale label follows the current language before OnInitData
    /// reads it.
    /// </summary>
    private void OnEnable()
    {
        LocalizationText.GetLanguage();
        sale = LocalizationText.GetText("ui_43");
    }
    /// <summary>
    /// Not called from OnEnable, so whoever owns the row must call it. It has to run again after
    /// any change to gems, counts or unlock keys; updateState and BuyHeart do that. Each kind
    /// follows the same pattern: price, count text, then the locked or unlocked look.
    /// </summary>
    public void OnInitData()
    {
        // The text is set for every kind, but imgSale is only made visible by OnShowSales, for the
        // kind that is on sale.
        txtSale.text = sale + " " + GameSetting.percentSaleBoost + "%";

        switch (kind_Boost)
        {
            // BoostTimer and BoostCustomer rows keep whatever price, count and button state the
            // scene gave them.
            case KindBoost.BoostTimer: break;
            case KindBoost.BoostCustomer: break;
            case KindBoost.Boost1:
                // Discount example: a price of 40 with percentSaleBoost 25 gives 40 - 40 * 0.25 =
                // 30. Dividing by 100f keeps the fraction even when the percentage is an integer.
                if (OnCheckSalesItem(kind_Boost))
                {
                    whiskCost = GameSetting.priceBoostNoBurnX3 - (GameSetting.priceBoostNoBurnX3 * (GameSetting.percentSaleBoost / 100f));
                    OnShowSales();
                }
                else
                {   
                    OnHideSales();
                    whiskCost = GameSetting.priceBoostNoBurnX3;
                }
                // The int cast truncates, so 25.5 would read 25. For Boost1 the ToString
                // assignment that follows replaces this text, so this kind shows the float as
                // formatted.
                txtCost.text = (int)whiskCost + "";                
                numberCurrent.text = "" + GameConstan.GetNumberNotFire();
                txtCost.text = whiskCost.ToString();
                // A missing key means locked: grey sprite, lock icon on, boost icon off. The
                // Button's enabled flag is left as it was, and the purchase path checks the same
                // key again.
                if (!PlayerPrefs.HasKey("TutorialLevel12"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    // The Contains check keeps the shared static list free of duplicates, because
                    // OnInitData reruns after every purchase through updateState.
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.Boost2:
                // Same flow as Boost1, using the double-coin price, the double-coin count and the
                // TutorialLevel6 key.
                if (OnCheckSalesItem(kind_Boost))
                {
                    OnShowSales();
                    whiskCost = GameSetting.priceBoostDoubleCoinX3 - (GameSetting.priceBoostDoubleCoinX3 * (GameSetting.percentSaleBoost / 100f));
                }
                else
                {       
                    OnHideSales();
                    whiskCost = GameSetting.priceBoostDoubleCoinX3;
                }
                
                txtCost.text = (int)whiskCost + "";
                numberCurrent.text = "" + GameConstan.GetNumberDoubleCoin();
                if (!PlayerPrefs.HasKey("TutorialLevel6"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.Boost3:
                // Same flow, using the fast-cook price and count and the TutorialLevel19 key.
                if (OnCheckSalesItem(kind_Boost))
                {
                    OnShowSales();
                    whiskCost = GameSetting.priceBoostFastCookX3 - (GameSetting.priceBoostFastCookX3 * (GameSetting.percentSaleBoost / 100f));
                }
                else
                {
                    OnHideSales();
                    whiskCost = GameSetting.priceBoostFastCookX3;
                }


                txtCost.text = (int)whiskCost + "";               
                numberCurrent.text = "" + GameConstan.GetNumberFastCook();
                if (!PlayerPrefs.HasKey("TutorialLevel19"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.BoostHeart:

                // Hearts cost a fixed 5 gems and are never discounted, matching the 5 gems
                // BuyHeart checks and charges. whiskCost is not updated for this kind.
                txtCost.text = 5.ToString();
                int heart = GameConstan.GetHeart();
                numberCurrent.text = "" + heart;
                // At maxHeart, children 0 and 1 are hidden, child 2 is shown and the Button is
                // disabled. Any lower count restores children 0 and 1 and re-enables the Button.
                if (heart == GameConstan.maxHeart)
                {
                    buttonBuy.transform.GetChild(0).gameObject.SetActive(false);
                    buttonBuy.transform.GetChild(1).gameObject.SetActive(false);
                    buttonBuy.transform.GetChild(2).gameObject.SetActive(true);
                    buttonBuy.GetComponent<Button>().enabled = false;
                }
                else
                {
                    buttonBuy.transform.GetChild(0).gameObject.SetActive(true);
                    buttonBuy.transform.GetChild(1).gameObject.SetActive(true);
                    buttonBuy.transform.GetChild(2).gameObject.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                }
                break;
            case KindBoost.BoostIce:
                // Ice unlocks on the TutorialBoostHappyHour key rather than a numbered level key;
                // otherwise it follows the Boost1 flow.
                if (OnCheckSalesItem(kind_Boost))
                {
                    whiskCost = GameSetting.PriceBoostIceX3 - (GameSetting.PriceBoostIceX3 * (GameSetting.percentSaleBoost / 100f));
                    OnShowSales();
                }
                else
                {
                    OnHideSales();
                    whiskCost = GameSetting.PriceBoostIceX3;
                }
                txtCost.text = (int)whiskCost + "";
                
                numberCurrent.text = "" + GameConstan.GetNumberBoostStopTime();
                if (!PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.BoostCake:
                // Cake follows the same flow with the cupcake price and count, gated by
                // TutorialLevel8.
                if (OnCheckSalesItem(kind_Boost))
                {
                    OnShowSales();
                    whiskCost = GameSetting.PriceBoostCakeX3 - (GameSetting.PriceBoostCakeX3 * (GameSetting.percentSaleBoost / 100f));
                }
                else
                {
                    OnHideSales();
                    whiskCost = GameSetting.PriceBoostCakeX3;
                }
                txtCost.text = (int)whiskCost + "";
                numberCurrent.text = "" + GameConstan.GetNumberCupcake();
                if (!PlayerPrefs.HasKey("TutorialLevel8"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.BoostServeFast:
                // Serve-fast follows the same flow, gated by the TutorialBoostGroceries key.
                if (OnCheckSalesItem(kind_Boost))
                {
                    OnShowSales();
                    whiskCost = GameSetting.PriceBoostServerX3 - (GameSetting.PriceBoostServerX3 * (GameSetting.percentSaleBoost / 100f));
                }
                else
                {
                    OnHideSales();
                    whiskCost = GameSetting.PriceBoostServerX3;
                }


                txtCost.text = (int)whiskCost + "";
                numberCurrent.text = "" + GameConstan.GetNumberBoostServeFast();
                if (!PlayerPrefs.HasKey("TutorialBoostGroceries"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    icon.gameObject.SetActive(true);
                    iConLock.SetActive(false);
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    if (!BoostShopControler.listKindBoost.Contains(kind_Boost))
                    {
                        BoostShopControler.listKindBoost.Add(kind_Boost);
                    }
                }
                break;
            case KindBoost.TicketEndless:
                // The ticket price comes straight from SupportEndless with no sale check. The
                // unlocked branch below does not add this kind to
                // BoostShopControler.listKindBoost.
                whiskCost = SupportEndless.priceBuyX3;
                txtCost.text = SupportEndless.priceBuyX3+ "";
                numberCurrent.text = "" + SupportEndless.GetTicketEndless();
                if (!PlayerPrefs.HasKey("KEY_OPEN_ENDLESS"))
                {
                    buttonBuy.GetComponent<Image>().sprite = disactiveBuy;
                    iConLock.SetActive(true);
                    iconBoost.SetActive(false);
                }
                else
                {
                    buttonBuy.GetComponent<Button>().enabled = true;
                    buttonBuy.GetComponent<Image>().sprite = activeBuy;
                    iConLock.SetActive(false);
                    icon.gameObject.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// A single stored PlayerPrefs string names the discounted kind and is compared with the enum's
    /// name, so at most one kind can be on sale at a time. For example, a stored "BoostIce" matches
    /// only KindBoost.BoostIce.
    /// </summary>
    private bool OnCheckSalesItem(KindBoost typeBoost)
    {
        string boost = PlayerPrefs.GetString("ITEM_SALE_BOOST");
        if (boost.Equals(typeBoost.ToString()))
            return true;
        else return false;
    }

    /// <summary>
    /// Activates the popup first, which runs InfoBoost.OnEnable and its animation, then copies this
    /// row's icon and fills the texts for the kind. A field that a case does not set keeps whatever
    /// the previous use of the popup wrote; BoostTimer, for instance, sets no title.
    /// </summary>
    public void ShowInfo()
    {
        SoundManager.instance.SoundButtonClick();
        infoBoost.SetActive(true);
        InfoBoost info = infoBoost.GetComponent<InfoBoost>();
        info.icon.sprite = icon.sprite;
        switch (kind_Boost)
        {
            case KindBoost.BoostTimer:
                info.textContent.text = LocalizationText.GetText("613");
                break;
            case KindBoost.BoostCustomer:
                info.textContent.text = LocalizationText.GetText("614");
                break;
            case KindBoost.Boost1:
                info.title.text = LocalizationText.GetText("ui_31");
                // Boost kinds replace the copied row icon with iconType inside the popup.
                info.icon.sprite = iconType; 
                info.textContent.text = LocalizationText.GetText("ui_32");
                break;
            case KindBoost.Boost2:
                info.title.text = LocalizationText.GetText("ui_29");
                info.icon.sprite = iconType;
                info.textContent.text = LocalizationText.GetText("ui_30");
                break;
            case KindBoost.Boost3:
                info.title.text = LocalizationText.GetText("ui_35");
                info.icon.sprite = iconType;
                info.textContent.text = LocalizationText.GetText("ui_36");
                break;
            case KindBoost.BoostHeart:
                info.title.text = LocalizationText.GetText("573");
                // When hearts are below maxHeart, textContent is not written, so it keeps its
                // previous content.
                if (GameConstan.GetHeart() == GameConstan.maxHeart)
                {
                    info.textContent.text = LocalizationText.GetText("684");
                }
                break;
            case KindBoost.BoostIce:
                info.title.text = LocalizationText.GetText("ui_33");
                info.icon.sprite = iconType;
                // The localized text is used as a format string, with GameSetting.timeStopBoost as
                // its only argument.
                info.textContent.text = string.Format(LocalizationText.GetText("ui_34"),GameSetting.timeStopBoost);
                
                break;
            case KindBoost.BoostCake:
                info.icon.sprite = iconType;
                info.title.text = LocalizationText.GetText("ui_37");
                info.textContent.text = LocalizationText.GetText("ui_38");
                break;
            case KindBoost.BoostServeFast:
                info.icon.sprite = iconType;
                info.title.text = LocalizationText.GetText("ui_39");
                info.textContent.text = LocalizationText.GetText("ui_40");
                break;
            case KindBoost.TicketEndless:
                info.icon.sprite = iconType;
                // Ticket title and body are literal English strings rather than localization keys.
                info.title.text = "TicketEndless";
                info.textContent.text = "Buy 3 TicketEndless";
                break;
        }
    }
    /// <summary>
    /// Performs the purchase directly, with no confirmation step of its own. Each kind checks its
    /// unlock key and then whether its gems cover cost. On success it adds 3 units, subtracts cost,
    /// reruns updateState, refreshes live widgets and the top bar, plays the effect and logs
    /// analytics. Too few gems hands off to ShowConfirmIAP; a locked kind shows ShowLevelUnlock.
    /// BoostHeart has no case here, because hearts are bought through BuyHeart.
    /// </summary>
    public void ShowPopUpBuy()
    {
        string product = string.Empty;
        SoundManager.instance.SoundButtonClick();
        // Truncation makes the charge match the integer price on screen: a whiskCost of 25.5
        // charges 25 gems.
        int cost = (int)whiskCost;
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                if (PlayerPrefs.HasKey("TutorialLevel12"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Teflon";
                        // Units are granted first, then AddGem with a negative amount spends the
                        // gems.
                        GameConstan.AddNumberNotFire(3);
                        GameConstan.AddGem(-cost, true);
                        // updateState runs after the gem change so the row shows the new count and
                        // a freshly computed price.
                        updateState();
                        // Each in-game widget is refreshed only if its static instance is set, so
                        // the purchase also works where that widget is absent.
                        if (NotFireBoost.instance)
                            NotFireBoost.instance.Refresh();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);

                        EffectBuyBoost(iconEffect);

                        GameSetting.LogEvent("Click_to_buy_boost_1", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_teflon_clicked(cost);
                    }
                    else
                    {
                        // Not enough gems leaves every count and the gem total unchanged and calls
                        // GameSetting.ShowConfirmIAP instead.
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost2:
                if (PlayerPrefs.HasKey("TutorialLevel6"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Organic";
                        GameConstan.AddNumberDoubleCoin(3);

                        GameConstan.AddGem(-cost, true);
                        updateState();
                        if (BoostDoubleCoin.instance)
                            BoostDoubleCoin.instance.Refresh();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);

                        EffectBuyBoost(iconEffect);

                        GameSetting.LogEvent("Click_to_buy_boost_2", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_moneymaker_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost3:
                if (PlayerPrefs.HasKey("TutorialLevel19"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Warp";
                        GameConstan.AddNumberFastCook(3);
                        GameConstan.AddGem(-cost, true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostFastCook.instance)
                            BoostFastCook.instance.Refresh();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);

                        GameSetting.LogEvent("Click_to_buy_boost_3", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_flashfry_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostIce:
                if (PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Ice";
                        GameConstan.AddNumberBoostStopTime(3);
                        GameConstan.AddGem(-cost, true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);
                        if (BoostStopTime.instance)
                            BoostStopTime.instance.Refresh();

                        GameSetting.LogEvent("Click_to_buy_boost_ice", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_happyhour_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostCake:
                if (PlayerPrefs.HasKey("TutorialLevel8"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Cake";
                        GameConstan.AddNumberCupcake(3);
                        GameConstan.AddGem(-cost, true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        // Cake also refreshes the drag button and, further down, CupcakeManage's
                        // count when that instance exists.
                        if (DragButtonCupcake.instance)
                            DragButtonCupcake.instance.UpdateStateCupcake();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);

                        GameSetting.LogEvent("Click_to_buy_boost_cake", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_lollipop_clicked(cost);
                        if (CupcakeManage.intance)
                        {
                            CupcakeManage.intance.UpdateCupcake();
                        }
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostServeFast:
                if (PlayerPrefs.HasKey("TutorialBoostGroceries"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "Groceries";
                        GameConstan.AddNumberBoostServeFast(3);
                        GameConstan.AddGem(-cost, true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostServeFast.instance)
                            BoostServeFast.instance.Refresh();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        Track(product);
                        GameSetting.LogEvent("Click_to_buy_boost_groceries", 1f);
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_groceries_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.TicketEndless:

                // A locked ticket has no else branch, so the call does nothing except the click
                // sound played above.
                if (PlayerPrefs.HasKey("KEY_OPEN_ENDLESS"))
                {
                    if (GameConstan.GetGem() >= cost)
                    {
                        product = "TicketEndless";
                        SupportEndless.AddTicketEndless(3);
                        GameConstan.AddGem(-cost, true);
                        EffectBuyBoost(iconEffect);
                        updateState();
                        if (BoostServeFast.instance)
                            BoostServeFast.instance.Refresh();
                        if (TopBarMap.instance)
                            TopBarMap.instance.updateCoinGem();
                        UnityAnalyticsManager.Whisk_spending(cost);
                        UnityAnalyticsManager.boost_store_groceries_clicked(cost);
                    }
                    else
                    {
                        GameSetting.ShowConfirmIAP(true);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Returns whether the current gems cover cost; for example, 10 gems against a cost of 10
    /// returns true.
    /// </summary>
    bool onCheckCost(int cost)
    {
        if (GameConstan.GetGem() >= cost)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Refills hearts for a flat 5 gems. Full hearts return early with no charge, which matches the
    /// disabled button OnInitData sets at maxHeart.
    /// </summary>
    public void BuyHeart()
    {
        if (GameConstan.GetHeart() == GameConstan.maxHeart)
        {
            return;
        }

        if (GameConstan.GetGem() >= 5)
        {
            // The amount passed is maxHeart itself, not the missing difference: with 2 of 5 hearts
            // this calls AddHeart(5).
            GameConstan.AddHeart(GameConstan.maxHeart);
            GameConstan.AddGem(-5, true);

            // TopBarMap.instance is used without a null check here, so BuyHeart needs the top bar
            // present.
            TopBarMap.instance.updateHeart();
            TopBarMap.instance.txtGems.text = GameConstan.GetGem().ToString();
            // Rebuilding the row switches the button to its full-hearts look if GetHeart now
            // equals maxHeart.
            OnInitData();

            GameSetting.LogEvent("Click_to_buy_heart", 1f);
            UnityAnalyticsManager.Whisk_spending(5);
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Gate for the buy button: unlocked kinds go to ShowPopUpBuy and locked ones to
    /// ShowLevelUnlock. TicketEndless and BoostHeart have no case, so this method does nothing for
    /// them.
    /// </summary>
    public void ClickBoostBtn()
    {
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                if (PlayerPrefs.HasKey("TutorialLevel12"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost2:
                if (PlayerPrefs.HasKey("TutorialLevel6"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.Boost3:
                if (PlayerPrefs.HasKey("TutorialLevel19"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostIce:
                if (PlayerPrefs.HasKey("TutorialBoostHappyHour"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostCake:
                // BoostCake checks TutorialUseCake here, while OnInitData and ShowPopUpBuy check
                // TutorialLevel8. A purchase needs both keys; with only this one, ShowPopUpBuy
                // ends in the unlock message.
                if (PlayerPrefs.HasKey("TutorialUseCake"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
            case KindBoost.BoostServeFast:
                if (PlayerPrefs.HasKey("TutorialBoostGroceries"))
                {
                    ShowPopUpBuy();
                }
                else
                {
                    ShowLevelUnlock();
                }
                break;
        }
    }

    void Track(string product)
    {
    }

    /// <summary>
    /// Called after each purchase to rebuild pricing, lock state and the owned count from the saved
    /// values.
    /// </summary>
    public void updateState()
    {
        OnInitData();
        imageTextBoost();
    }

    /// <summary>
    /// Rewrites only the owned-count text for the current kind. BoostTimer, BoostCustomer and
    /// TicketEndless are left unchanged.
    /// </summary>
    public void imageTextBoost()
    {
        switch (kind_Boost)
        {
            case KindBoost.BoostTimer:
                break;
            case KindBoost.BoostCustomer:
                break;
            case KindBoost.Boost1:
                numberCurrent.text = "" + GameConstan.GetNumberNotFire();
                break;
            case KindBoost.Boost2:
                numberCurrent.text = "" + GameConstan.GetNumberDoubleCoin();
                break;
            case KindBoost.Boost3:
                numberCurrent.text = "" + GameConstan.GetNumberFastCook();
                break;
            case KindBoost.BoostHeart:
                numberCurrent.text = "" + GameConstan.GetHeart();
                break;
            case KindBoost.BoostIce:
                numberCurrent.text = "" + GameConstan.GetNumberBoostStopTime();
                break;
            case KindBoost.BoostCake:
                numberCurrent.text = "" + GameConstan.GetNumberCupcake();
                break;
            case KindBoost.BoostServeFast:
                numberCurrent.text = "" + GameConstan.GetNumberBoostServeFast();
                break;
        }
    }
    /// <summary>
    /// Reuses the info popup for the locked message: the ui_42 text, a space, then a number fixed
    /// per kind. For Boost1, Boost2, Boost3 and BoostCake that number equals the one in the
    /// tutorial key checked elsewhere (12, 6, 19, 8). Kinds without a case only get the copied
    /// icon.
    /// </summary>
    public void ShowLevelUnlock()
    {
        SoundManager.instance.SoundButtonClick();
        infoBoost.SetActive(true);
        InfoBoost info = infoBoost.GetComponent<InfoBoost>();
        info.icon.sprite = icon.sprite;
        switch (kind_Boost)
        {
            case KindBoost.Boost1:
                info.title.text = LocalizationText.GetText("ui_31");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 12;
                info.icon.sprite = iconType;
                break;
            case KindBoost.Boost2:
                info.title.text = LocalizationText.GetText("ui_29");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 6;
                info.icon.sprite = iconType;
                break;
            case KindBoost.Boost3:
                info.title.text = LocalizationText.GetText("ui_35");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 19;
                info.icon.sprite = iconType;
                break;
            case KindBoost.BoostIce:
                info.title.text = LocalizationText.GetText("ui_33");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 10;
                info.icon.sprite = iconType;
                break;
            case KindBoost.BoostCake:
                info.title.text = LocalizationText.GetText("ui_37");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 8;
                info.icon.sprite = iconType;
                break;
            case KindBoost.BoostServeFast:
                info.title.text = LocalizationText.GetText("ui_39");
                info.textContent.text = LocalizationText.GetText("ui_42") + " " + 15;
                info.icon.sprite = iconType;
                break;
        }
    }
    /// <summary>
    /// Purchase feedback. If a UICameraHandle exists it is resized first; then a fly effect is
    /// spawned under parentObj, and the count text pulses.
    /// </summary>
    public void EffectBuyBoost(GameObject parentObj)
    {
        if (UICameraHandle.Instance)
            UICameraHandle.Instance.OnSetSizeCamera(true);
        GameObject efectFly = Instantiate(effectFly, Vector3.one, Quaternion.identity) as GameObject;
        // Assigning transform.parent keeps the world pose, but local position and scale are
        // overwritten right after, so the position passed to Instantiate has no lasting effect.
        efectFly.transform.parent = parentObj.gameObject.transform;


        efectFly.transform.localPosition = parentObj.transform.position;
        efectFly.transform.localScale = Vector3.one;

        efectFly.SetActive(true);


        // Skipping while a tween is running stops repeated purchases during the 0.4 s pulse from
        // starting overlapping scale tweens on the same text.
        if (!LeanTween.isTweening(this.numberCurrent.gameObject))
        {
            // setUseEstimatedTime(true) drives the pulse by real time, so it plays even when
            // Time.timeScale is 0. The text scales to 1.3 over 0.2 s, then back to 1 over 0.2 s.
            LeanTween.scale(this.numberCurrent.gameObject, new Vector3(1.3f, 1.3f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
            {
                LeanTween.scale(this.numberCurrent.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true);
            });
        }
    }
    /// <summary>
    /// Sale badge toggles used by OnInitData. Only the kind matching the stored sale item shows the
    /// badge.
    /// </summary>
    public void OnShowSales()
    {
        imgSale.gameObject.SetActive(true);
    }
    public void OnHideSales()
    {
        imgSale.gameObject.SetActive(false);
    }
}
