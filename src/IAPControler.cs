using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;
#pragma warning disable
/// <summary>
/// Purchase-flow states held in the static IAP_eventState field.
/// </summary>
public enum IAP_State { None, Call_IAP, Success, Fail, IAP_store_opened_during_gameplay, IAP_store_opened_upgrade_screen, IAP_store_clicked_on_map_UI, IAP_store_opened_customization_screen }

/// <summary>
/// Singleton MonoBehaviour that is also the Unity IAP store listener, so the purchasing system
/// calls its OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed methods. Its
/// store references are static, so every copy and every caller sees the same controller once any
/// initialization succeeds.
/// </summary>
public class IAPControler : MonoBehaviour, IStoreListener
{
	#region Fields - Instance
	/// <summary>
	/// Backing field for the instance property; set by OnEnable for the first enabled copy, or by
	/// the property when it has to find or create one.
	/// </summary>
	public static IAPControler _instance;
	/// <summary>
	/// Static, so IsInitialized and every purchase path share one controller. It stays null until
	/// OnInitialized runs, and Start uses that null to decide whether to initialize.
	/// </summary>
	public static IStoreController m_StoreController;          // The Unity Purchasing system.
	public static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
	private static string kProductNameAppleSubscription = "com.fenroza.cookit"; // Apple App Store Product Id.
    private static string kProductNameGooglePlaySubscription = "com.fenroza.cookit"; // Google Play Store Product Id.
    #endregion

    #region Fields - Inspector
	public Text[] arrayCurrencyText;
    public Text[] arrayPriceText;
    [SerializeField]
    private Text[] numReward;

    private string _Currency;
	#endregion

	#region Fields - Pack Life
	public Text lifeCurrency;
	public Text lifePrice;
	#endregion

	#region Fields - Starter pack
	public Text priceStarterPack;
	#endregion

	#region Fields - Public
    public GameObject buttonBuyLife;
    public GameObject loadingObject;
	/// <summary>
	/// Set true at the end of OnInitialized, after the price list and starter pack prices have been
	/// filled, so readers can tell those GameSetting values are ready.
	/// </summary>
	public static bool isInitDone = false;

    private static string itemName = String.Empty;
    public static IAP_State IAP_eventState = IAP_State.None;
    /// <summary>
    /// Marks a purchase started from BuyProductID. ProcessPurchase reads it to choose its path:
    /// true means the user-started path, validated and granted through addCoinGem; false means the
    /// promo path, which only records a pending reward. OnInitialized, OnInitializedAgain and the
    /// user-started branch of ProcessPurchase reset it to false.
    /// </summary>
    public static bool isIAPClicked = false;

    /// <summary>
    /// Set in Awake: true only on Android when the purchasing module's store is Google Play. Turns
    /// on local receipt validation in IsReceiptValid and ProcessPurchase.
    /// </summary>
    private bool m_IsGooglePlayStoreSelected;
    /// <summary>
    /// Set in Awake for Android with the AppStore.XiaomiMiPay store. It makes initialization wait
    /// 0.3 instead of 0 and makes ProcessPurchase parse the unified receipt payload.
    /// </summary>
    private bool m_IsUnityChannelSelected;
    private int m_SelectedItemIndex = -1; // -1 == no product selected
    private string m_LastTransationID;
    private string m_LastReceipt;
    private bool m_IsLoggedIn;
    /// <summary>
    /// Copied into the Unity channel configuration in Awake. Receipt validation for the Unity
    /// channel store runs only when this and m_IsUnityChannelSelected are both true.
    /// </summary>
    private bool m_FetchReceiptPayloadOnPurchase;
    private bool m_PurchaseInProgress;
    private UnityEngine.UI.Selectable m_InteractableSelectable;

    private CrossPlatformValidator validator;
    /// <summary>
    /// Store extension handles, fetched again from the extension provider by OnInitialized,
    /// OnInitializedAgain and both SaveDayBuyVip methods.
    /// </summary>
    private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
    private IAppleExtensions m_AppleExtensions;
    private IMoolahExtension m_MoolahExtensions;
    private ISamsungAppsExtensions m_SamsungExtensions;
    private IMicrosoftExtensions m_MicrosoftExtensions;
    private IUnityChannelExtensions m_UnityChannelExtensions;
    private ITransactionHistoryExtensions m_TransactionHistoryExtensions;

    /// <summary>
    /// Product id of a reward waiting to be granted. OnLevelWasLoaded and RewardPromoCodeVCs grant
    /// it through addCoinGem and reset it to empty; an empty string means nothing is pending.
    /// </summary>
    public string rewardType = String.Empty;
	#endregion

	#region Properties
	/// <summary>
	/// Returns the shared controller. If the field is empty it first looks for a copy in the loaded
	/// scenes, and if none exists it creates a GameObject with the component, so a caller gets a
	/// controller even before any scene object has been enabled.
	/// </summary>
	public static IAPControler instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<IAPControler>();

				//Tell unity not to destroy this object when loading a new scene!
				if (_instance == null)
				{
					GameObject IAPObj = new GameObject();
					IAPObj.name = "IAPControler";
					// AddComponent on an active GameObject runs the new component's Awake and
					// OnEnable at once, so OnEnable has already set _instance to this component
					// before the assignment here repeats it.
					_instance = IAPObj.AddComponent<IAPControler>();
					DontDestroyOnLoad(IAPObj);
				}
			}
			return _instance;
		}
	}
	#endregion Properties

	#region UNITY
	/// <summary>
	/// Keeps the first enabled copy as the singleton and keeps it across scene loads; any later
	/// copy destroys its own GameObject. Unity calls Awake before OnEnable, so every copy runs its
	/// Awake initialization before this check decides which one survives.
	/// </summary>
	private void OnEnable()
	{
		if (_instance == null)
		{
			_instance = this;
			//Tell unity not to destroy this object when loading a new scene!
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			//Destroy this, make sure to never have two instances of this object in the unity scene
			Destroy(this.gameObject);
		}
	}

    /// <summary>
    /// Calls InitializePurchasing only when no store controller exists yet. Awake separately
    /// schedules an initialization built from the product catalog, and each successful
    /// initialization calls OnInitialized, which overwrites the shared controller and extension
    /// provider.
    /// </summary>
    private void Start()
    {
        //If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            //Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    #endregion UNITY

    #region FUNCTIONS
    //Uses Unity's Service for IAP. Setup the items and stuffs and initialize

    public void InitializePurchasing()
    {
        //If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            //... we are done here.
            return;
        }

        //Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.
        builder.AddProduct("com.fenroza.cookit.gempack1", ProductType.Consumable);
        // Each id is registered as a consumable except the two subscriptions, vip1new and vip2.
        // The add order fixes positions that other code depends on. Counting gempack1 above as 0,
        // starterpack is at 6 and starterpacksale at 7, and these are the localPriceArray counts
        // that OnInitialized checks before adding an entry.
        builder.AddProduct("com.fenroza.cookit.gempack2x1", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack3x1", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack4", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack5x1", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack6x1", ProductType.Consumable);

        builder.AddProduct("com.fenroza.cookit.starterpack", ProductType.Consumable);

        builder.AddProduct("com.fenroza.cookit.starterpacksale", ProductType.Consumable);

        builder.AddProduct("com.fenroza.cookit.gempack1x3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack1x5", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack2x3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack2x5", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack3x3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack3x5", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack4x3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack4x5", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack5x3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack5x5", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.gempack6x3", ProductType.Consumable);

        builder.AddProduct("com.fenroza.cookit.coinspack1", ProductType.Consumable);

        builder.AddProduct("com.fenroza.cookit.bundles1", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.bundles2", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.bundles3", ProductType.Consumable);
        builder.AddProduct("com.fenroza.cookit.bundles4", ProductType.Consumable);
        // vip1new is at position 24 and vip2 at 25 in this order. SaveDayBuyVip1 and
        // SaveDayBuyVip2 read products.all at those indexes, which is why gempack6x5 is added
        // after them.
        builder.AddProduct("com.fenroza.cookit.vip1new", ProductType.Subscription);
        builder.AddProduct("com.fenroza.cookit.vip2", ProductType.Subscription);
        // Last, so that the indexes of the products above (localPriceArray, products.all) stay as they are.
        builder.AddProduct("com.fenroza.cookit.gempack6x5", ProductType.Consumable);

		// Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed on
		// this listener, so the controller and prices are not available when this method returns.
		UnityPurchasing.Initialize(this, builder);
    }


    //Returns whether Unity Purchasing has been Initialized. This means it has retrieved product pricing info, that items can be purchased and localized pricing is included
    private bool IsInitialized()
    {
        //Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Starts a store purchase for a product id. This happens only when the store is initialized
    /// and the product exists and is available to purchase. Otherwise it logs and shows the error
    /// popup on the first active panel among IAPInfo, IAPVip and IAPVipIOS, hiding that panel's
    /// loading indicator. The outcome of a started purchase arrives later in ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(string productId)
    {
        //If Purchasing has been initialized ...
        if (IsInitialized())
        {
            //... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            //If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null  && product.availableToPurchase)
            {
                // Must be set before InitiatePurchase. ProcessPurchase treats a delivery as
                // user-started only while this flag is true, and otherwise takes the promo path.
                isIAPClicked = true;
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

				// Only the first active panel in this order gets the popup. If none is active, the
				// failure is only logged.
				if (IAPInfo.intance && IAPInfo.intance.gameObject.activeSelf)
				{
					IAPInfo.intance.loadingObject.SetActive(false);
					IAPInfo.intance.popupErorrIAP.SetActive(true);
				}else if(IAPVip.intance && IAPVip.intance.gameObject.activeSelf){
					IAPVip.intance.loadingObject.SetActive(false);
					IAPVip.intance.popupErorrIAP.SetActive(true);
				}else if(IAPVipIOS.intance && IAPVipIOS.intance.gameObject.activeSelf){
					IAPVipIOS.intance.loadingObject.SetActive(false);
					IAPVipIOS.intance.popupErorrIAP.SetActive(true);
				}

			}
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");

			// Same panel order as in the case where the product is unavailable.
			if (IAPInfo.intance && IAPInfo.intance.gameObject.activeSelf)
			{
				IAPInfo.intance.loadingObject.SetActive(false);
				IAPInfo.intance.popupErorrIAP.SetActive(true);
			}else if(IAPVip.intance && IAPVip.intance.gameObject.activeSelf){
				IAPVip.intance.loadingObject.SetActive(false);
				IAPVip.intance.popupErorrIAP.SetActive(true);
			}else if(IAPVipIOS.intance && IAPVipIOS.intance.gameObject.activeSelf){
				IAPVipIOS.intance.loadingObject.SetActive(false);
				IAPVipIOS.intance.popupErorrIAP.SetActive(true);
			}
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
        //If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            //... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        //If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            //Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            //Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions
            (
                (bool result) =>{
					//The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
					Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
					// Runs when the Apple store answers, whatever the result is. It marks the
					// restore as done and hides the settings restore button even when the result
					// is false; SettingControler.intance must exist at that point.
					PlayerPrefs.SetInt("Restored", 1);
                    SettingControler.intance.btnRestore.SetActive(false);
                }
			);
        }
        else{
				// Platforms other than iOS and macOS call no restore API here. This branch only
				// checks connectivity and shows the no-internet popup when there is none.
				Product startPack = m_StoreController.products.WithID("com.fenroza.cookit.starterpack");
				if (!SkeletonIRVExample.HasInternet())
				{
					GameSetting.showNoInternetPopup();
				}
		}
    }
	#endregion FUNCTIONS

	#region IStoreListener
	//This is called when Unity Purchasing has been successfully initialized. 
	//Initialize the product prices / currency and unlockables for on-the-fly usage
	//IAP system was a success.
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
		// Receives the controller and extensions from Unity IAP and stores them in the static
		// fields, so IsInitialized becomes true. It then fetches the store extensions and rebuilds
		// GameSetting.localPriceArray from the available products, then sets isInitDone and
		// refreshes the IAPInfo and starter pack panels. Because isIAPClicked is cleared first, a
		// purchase delivered during initialization takes the promo path in ProcessPurchase.
		isIAPClicked = false;
        //Given the Store Controller and Store Extension Provider...
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        //... we also have a reference to Apple extensions, which we'll use for login and restoration.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
        m_MoolahExtensions = extensions.GetExtension<IMoolahExtension>();
        m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        // Deferred Apple purchases are passed to OnDeferred, which only logs them.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Dictionary<string, string> dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
		// A new list on each initialization, so entries are positional: one string per available
		// product, in products.all order.
		GameSetting.localPriceArray = new List<string>();

		foreach (var item in controller.products.all)
        {
			// Products that are not available are skipped entirely. They leave no slot in
			// localPriceArray, and every later product moves down one position.
			if (item.availableToPurchase)
            {
                m_AppleExtensions.SetStorePromotionVisibility(item, AppleStorePromotionVisibility.Show);
				// Overwritten for each product, so after the loop it holds the symbol of the last
				// available product.
				GameSetting.IAP_Currency = GetCurrencySymbol(item.metadata.isoCurrencyCode);

				// Chooses the format by whether the price has a fraction. The cast truncates, so
				// 1.99 differs from 1 and gets two decimals, while 20000 equals its cast and gets
				// a grouped integer.
				if (item.metadata.localizedPrice != (int)item.metadata.localizedPrice)
				{
					// The count before adding equals this product's slot. Count 6 is the seventh
					// entry, which is starterpack in the InitializePurchasing order when every
					// earlier product is available; count 7 is starterpacksale. These two fields
					// store the raw price without a currency symbol.
					if (GameSetting.localPriceArray.Count == 6)
					{
						GameSetting.priceStaterPack = item.metadata.localizedPrice.ToString();
					}
					
					if (GameSetting.localPriceArray.Count == 7)
					{
						GameSetting.priceOfferStaterPack = item.metadata.localizedPrice.ToString();
					}
					// Invariant culture keeps comma grouping and dot decimals on every device. For
					// example, USD 1234.5 becomes "$1,234.50".
					GameSetting.localPriceArray.Add(GameSetting.IAP_Currency + string.Format(CultureInfo.InvariantCulture, "{0:#,##0.00}", item.metadata.localizedPrice));
				}
				else
				{
					if (GameSetting.localPriceArray.Count == 6)
					{
						GameSetting.priceStaterPack = item.metadata.localizedPrice.ToString();
					}
					
					if (GameSetting.localPriceArray.Count == 7)
					{
						GameSetting.priceOfferStaterPack = item.metadata.localizedPrice.ToString();
					}
					// Whole prices get group separators and no decimals. For example, JPY 1200
					// becomes "¥1,200".
					GameSetting.localPriceArray.Add(GameSetting.IAP_Currency + string.Format(CultureInfo.InvariantCulture, "{0:0,0}", item.metadata.localizedPrice));
				}
			}
        }
        isInitDone = true;
        // Panels that are already open re-read prices here; panels that do not exist yet read them
        // when they set themselves up.
        if (IAPInfo.intance)
		{
            IAPInfo.intance.SetData();
		}
		if (StarterPackControler.intance)
        {
            StarterPackControler.intance.updateState();
        }
    }

    /// <summary>
    /// Decides whether a product's unified receipt carries what SubscriptionManager needs. The
    /// receipt JSON must have Store and Payload keys. For Google Play, the payload's json field
    /// must decode to an object whose developerPayload in turn decodes to an object holding both
    /// is_free_trial and has_introductory_price_trial. Apple App Store, Amazon and Mac App Store
    /// receipts pass once a payload exists. Any other store, or a null payload, returns false.
    /// </summary>
    private bool checkIfProductIsAvailableForSubscriptionManager(string receipt)
    {
        var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
        if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
        {
            Debug.Log("The product receipt does not contain enough information");
            return false;
        }
        var store = (string)receipt_wrapper["Store"];
        var payload = (string)receipt_wrapper["Payload"];

        if (payload != null)
        {
            switch (store)
            {
                case GooglePlay.Name:
                    {
                        // Google Play nests three JSON layers: the payload, then its json string,
                        // then the developerPayload string inside that.
                        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                        if (!payload_wrapper.ContainsKey("json"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                            return false;
                        }
                        var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                        if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                            return false;
                        }
                        var developerPayloadJSON = (string)original_json_payload_wrapper["developerPayload"];
                        var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                        if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                            return false;
                        }
                        return true;
                    }
                // These stores need no extra payload fields for SubscriptionManager.
                case AppleAppStore.Name:
                case AmazonApps.Name:
                case MacAppStore.Name:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
        return false;
    }
    /// <summary>
    /// Repeats the OnInitialized price rebuild using the stored controller, and also reads the
    /// vip1new and vip2 receipts to set the IAPVip subscription and reward state. It needs an
    /// earlier successful initialization, because it reads the static extension provider without
    /// checking IsInitialized.
    /// </summary>
    public void OnInitializedAgain()
    {
		isIAPClicked = false;

		//Given the Store Controller and Store Extension Provider...
		IStoreController controller =  m_StoreController;
		IExtensionProvider extensions = m_StoreExtensionProvider;
		// The extension handles are fetched again from the stored provider rather than reused from
		// OnInitialized.
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
        m_MoolahExtensions = extensions.GetExtension<IMoolahExtension>();
        m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Dictionary<string, string> dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
		// The list is cleared and then replaced, so any code still holding the old list reference
		// sees it empty.
		GameSetting.localPriceArray.Clear();
		GameSetting.localPriceArray = new List<string>();
		foreach (var item in controller.products.all)
        {
			if (item.availableToPurchase)
            {
				m_AppleExtensions.SetStorePromotionVisibility(item, AppleStorePromotionVisibility.Show);
				// Only products with a receipt are checked for subscription status. The price
				// entry below is added for every available product either way.
				if (item.receipt != null)
                {
                    Debug.LogError("item.definition.id=" + item.definition.id);
                    // Both subscriptions follow the same steps, each with its own keys. vip1new
                    // uses DayBuyVip1, its own stored counter and the Vip1 flags; the vip2 branch
                    // below uses DayBuyVip2 and the Vip2 flags.
                    if (item.definition.type == ProductType.Subscription && item.definition.id == "com.fenroza.cookit.vip1new")
                    {
                        if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
                        {
                            // The introductory price JSON is looked up by store-specific id. It is
                            // null when the dictionary is missing or has no entry for this
                            // product.
                            string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
                            // SubscriptionManager reads the product receipt together with the
                            // introductory price JSON to answer the status queries logged below.
                            SubscriptionManager p = new SubscriptionManager(item, intro_json);
                            SubscriptionInfo infor = p.getSubscriptionInfo();
                            Debug.Log("product id is: " + infor.getProductId());
                            Debug.Log("purchase date is: " + infor.getPurchaseDate());
                            Debug.Log("subscription next billing date is: " + infor.getExpireDate());
                            Debug.Log("is subscribed? " + infor.isSubscribed().ToString());
                            Debug.Log("is expired? " + infor.isExpired().ToString());
                            Debug.Log("is cancelled? " + infor.isCancelled());
                            Debug.Log("product is in free trial peroid? " + infor.isFreeTrial());
                            Debug.Log("product is auto renewing? " + infor.isAutoRenewing());
                            Debug.Log("subscription remaining valid time until next billing date is: " + infor.getRemainingTime());
                            Debug.Log("is this product in introductory price period? " + infor.isIntroductoryPricePeriod());
                            Debug.Log("the product introductory localized price is: " + infor.getIntroductoryPrice());
                            Debug.Log("the product introductory price period is: " + infor.getIntroductoryPricePeriod());
                            Debug.Log("the number of product introductory price period cycles is: " + infor.getIntroductoryPricePeriodCycles());
                            Debug.LogError("daybuysave1=" + PlayerPrefs.GetString("DayBuyVip1"));
                            // The purchase date string must equal the one SaveDayBuyVip1 stored
                            // when this device granted the purchase. A mismatch, including the
                            // case where no date was stored, marks the subscription as bought on
                            // another device and leaves the trial, VIP and reward flags unchanged.
                            if (infor.getPurchaseDate().ToString() == PlayerPrefs.GetString("DayBuyVip1"))
                            {
                                // Result is Unity IAP's True/False/Unsupported enum. Comparing
                                // names means Unsupported counts as neither true nor false.
                                if (infor.isFreeTrial().ToString() == "True")
                                {
                                    IAPVip.isFreeTrialVip1 = true;
                                }
                                else
                                {
                                    IAPVip.isFreeTrialVip1 = false;
                                }
                                // Active when the store reports subscribed, or when it reports
                                // both not expired and not cancelled.
                                if (infor.isSubscribed().ToString() == "True" || (infor.isExpired().ToString() == "False" && infor.isCancelled().ToString() == "False"))
                                {
                                    IAPVip.hasVip1 = true;
                                }
                                else
                                {
                                    IAPVip.hasVip1 = false;
                                }

                                // Days are counted toward a reward only while the subscription is
                                // in trial or active; otherwise no reward is pending.
                                if (IAPVip.isFreeTrialVip1 || IAPVip.hasVip1)
                                {
                                    // Whole days since purchase, truncated, so 3 days 5 hours
                                    // gives 3. In tester mode whole minutes are counted instead,
                                    // so the reward count advances every minute.
                                    TimeSpan spentDay = IAPVip.dateTimeNowUtc - infor.getPurchaseDate();
                                    int intDay = (int)spentDay.TotalDays;
                                    if (GameSetting.isTester)
                                    {
                                        intDay = (int)((spentDay.TotalMinutes) / 1);
                                    }
                                    // The last day already rewarded, or -1 when nothing is stored.
                                    // With a purchase 3 days ago and -1 stored, totalReward is 4:
                                    // the reward flag is set, numberRewardVip1 becomes 3 and
                                    // totalReward1 becomes 4. With 3 stored, totalReward is 0 and
                                    // no reward is pending.
                                    int saveDayComplete = PlayerPrefsX.GetInt("com.fenroza.cookit.vip1new", -1);
                                    int totalReward = intDay - saveDayComplete;
                                    Debug.LogError("intDay1=" + intDay);
                                    // numberRewardVip1 receives all elapsed days, while
                                    // totalReward1 receives only the days not yet rewarded.
                                    if (totalReward > 0)
                                    {
                                        IAPVip.numberRewardVip1 = intDay;
                                        IAPVip.hasRewardVip1 = true;
                                        Debug.LogError("has reward Vip1=" + totalReward);
                                        IAPVip.totalReward1 = totalReward;
                                    }
                                    else
                                    {
                                        IAPVip.hasRewardVip1 = false;
                                    }
                                }
                                else
                                {
                                    IAPVip.hasRewardVip1 = false;
                                }
                            }
                            else
                            {
                                IAPVip.isBuyedByDeviceOtherVip1 = true;
                            }
                        }
                        else
                        {
                            Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
                        }
                    }
                    else if (item.definition.type == ProductType.Subscription && item.definition.id == "com.fenroza.cookit.vip2")
                    {
                        if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
                        {
                            string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
                            SubscriptionManager p = new SubscriptionManager(item, intro_json);
                            SubscriptionInfo infor = p.getSubscriptionInfo();
                            Debug.Log("product id is: " + infor.getProductId());
                            Debug.Log("purchase date is: " + infor.getPurchaseDate());
                            Debug.Log("subscription next billing date is: " + infor.getExpireDate());
                            Debug.Log("is subscribed? " + infor.isSubscribed().ToString());
                            Debug.Log("is expired? " + infor.isExpired().ToString());
                            Debug.Log("is cancelled? " + infor.isCancelled());
                            Debug.Log("product is in free trial peroid? " + infor.isFreeTrial());
                            Debug.Log("product is auto renewing? " + infor.isAutoRenewing());
                            Debug.Log("subscription remaining valid time until next billing date is: " + infor.getRemainingTime());
                            Debug.Log("is this product in introductory price period? " + infor.isIntroductoryPricePeriod());
                            Debug.Log("the product introductory localized price is: " + infor.getIntroductoryPrice());
                            Debug.Log("the product introductory price period is: " + infor.getIntroductoryPricePeriod());
                            Debug.Log("the number of product introductory price period cycles is: " + infor.getIntroductoryPricePeriodCycles());
                            Debug.LogError("daybuysave2=" + PlayerPrefs.GetString("DayBuyVip2"));
                            if (infor.getPurchaseDate().ToString() == PlayerPrefs.GetString("DayBuyVip2"))
                            {
                                if (infor.isFreeTrial().ToString() == "True")
                                {
                                    IAPVip.isFreeTrialVip2 = true;
                                }
                                else
                                {
                                    IAPVip.isFreeTrialVip2 = false;
                                }
                                if (infor.isSubscribed().ToString() == "True" || (infor.isExpired().ToString() == "False" && infor.isCancelled().ToString() == "False"))
                                {
                                    IAPVip.hasVip2 =true;
                                }
                                else
                                {
                                    IAPVip.hasVip2 = false;
                                }
                                if (IAPVip.isFreeTrialVip2 || IAPVip.hasVip2)
                                {
                                    TimeSpan spentDay = IAPVip.dateTimeNowUtc - infor.getPurchaseDate();
                                    int intDay = (int)spentDay.TotalDays;
                                    if (GameSetting.isTester)
                                    {
                                        intDay = (int)((spentDay.TotalMinutes) / 1);
                                    }
                                    Debug.LogError("intDay2=" + intDay);
                                    // Same counting as vip1new, read from the vip2 key with -1 as
                                    // the default.
                                    int saveDayComplete = PlayerPrefsX.GetInt("com.fenroza.cookit.vip2", -1);
                                    int totalReward = intDay - saveDayComplete;
                                    if (totalReward > 0)
                                    {
                                        IAPVip.numberRewardVip2 = intDay;
                                        IAPVip.hasRewardVip2 = true;
                                        IAPVip.totalReward2 = totalReward;
                                        Debug.LogError("has reward Vip2=" + totalReward);
                                    }
                                    else
                                    {
                                        IAPVip.hasRewardVip2 = false;
                                    }
                                }
                                else
                                {
                                    IAPVip.hasRewardVip2 = false;
                                }
                            }
                            else
                            {
                                IAPVip.isBuyedByDeviceOtherVip2 = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("the product is not a subscription product");
                    }
                }
                else
                {
                    Debug.Log("the product should have a valid receipt");
                }
                // Price entries are built exactly as in OnInitialized, so the same positional
                // rules for starterpack and starterpacksale apply here.
                GameSetting.IAP_Currency = GetCurrencySymbol(item.metadata.isoCurrencyCode);
				if (item.metadata.localizedPrice != (int)item.metadata.localizedPrice)
				{

					if (GameSetting.localPriceArray.Count == 6)
					{
						GameSetting.priceStaterPack = item.metadata.localizedPrice.ToString();
					}
					if (GameSetting.localPriceArray.Count == 7)
					{
						GameSetting.priceOfferStaterPack = item.metadata.localizedPrice.ToString();
					}
					GameSetting.localPriceArray.Add(GameSetting.IAP_Currency + string.Format(CultureInfo.InvariantCulture, "{0:#,##0.00}", item.metadata.localizedPrice));
				}
				else
				{
					if (GameSetting.localPriceArray.Count == 6)
					{
						GameSetting.priceStaterPack = item.metadata.localizedPrice.ToString();
					}
					if (GameSetting.localPriceArray.Count == 7)
					{
						GameSetting.priceOfferStaterPack = item.metadata.localizedPrice.ToString();
					}

					GameSetting.localPriceArray.Add(GameSetting.IAP_Currency + string.Format(CultureInfo.InvariantCulture, "{0:0,0}", item.metadata.localizedPrice));
				}

			}
        }
    }
    /// <summary>
    /// Records the vip1new purchase date under DayBuyVip1, which OnInitializedAgain later compares
    /// to decide whether this device made the purchase, then sends trial or cancellation analytics.
    /// It needs an initialized store, and it saves nothing when
    /// checkIfProductIsAvailableForSubscriptionManager rejects the receipt.
    /// </summary>
    public void SaveDayBuyVip1()
    {
		//Given the Store Controller and Store Extension Provider...
		IStoreController controller = m_StoreController;
		IExtensionProvider extensions = m_StoreExtensionProvider;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
        m_MoolahExtensions = extensions.GetExtension<IMoolahExtension>();
        m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Dictionary<string, string> dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
		// Index 24 is the position of vip1new in the order InitializePurchasing adds products,
		// counting gempack1 as 0.
		Product item = controller.products.all[24];
		{
			if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
			{
				string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
				SubscriptionManager p = new SubscriptionManager(item, intro_json);
				SubscriptionInfo infor = p.getSubscriptionInfo();

				// DateTime.ToString uses the current culture. OnInitializedAgain compares its own
				// ToString output to this saved string, so both sides must run under the same
				// culture settings to match.
				PlayerPrefs.SetString("DayBuyVip1", infor.getPurchaseDate().ToString());

				Result isFreeTrial = infor.isFreeTrial();
				Result isCancelled = infor.isCancelled();
				// Analytics by case: trial and cancelled sends a cancellation with the remaining
				// whole days; trial and not cancelled sends a free-trial event; paid and cancelled
				// sends a cancellation; paid and active sends nothing.
				if (isFreeTrial.ToString() == "True")
				{
					if (isCancelled.ToString() == "True")
					{
						// Days is the whole-day part of the remaining time, so 2 days 20 hours
						// gives 2.
						int day = infor.getRemainingTime().Days;
                        UnityAnalyticsManager.Subscription_canceled(SubscriptionType.chef,day,true);
                    }
                    else
                    {
                        UnityAnalyticsManager.Subscription_free_trial(SubscriptionType.chef);
                    }
                }
                else
                {
                    if (isCancelled.ToString() == "True")
                    {
						int day = infor.getRemainingTime().Days;
                    UnityAnalyticsManager.Subscription_canceled(SubscriptionType.chef, day,true);

                }
                }
            }
        }
    }
    /// <summary>
    /// Same steps as SaveDayBuyVip1, applied to vip2. The date is stored under DayBuyVip2 and
    /// analytics report the masterChef type.
    /// </summary>
    public void SaveDayBuyVip2()
    {

		//Given the Store Controller and Store Extension Provider...
		IStoreController controller = m_StoreController;
		IExtensionProvider extensions = m_StoreExtensionProvider;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
        m_MoolahExtensions = extensions.GetExtension<IMoolahExtension>();
        m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Dictionary<string, string> dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
		// Index 25 is the position of vip2 in the InitializePurchasing add order, right after
		// vip1new.
		Product item = controller.products.all[25];
		{
			if (checkIfProductIsAvailableForSubscriptionManager(item.receipt))
			{
				string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict[item.definition.storeSpecificId];
				SubscriptionManager p = new SubscriptionManager(item, intro_json);
				SubscriptionInfo infor = p.getSubscriptionInfo();

				PlayerPrefs.SetString("DayBuyVip2", infor.getPurchaseDate().ToString());

				Result isFreeTrial = infor.isFreeTrial();
				Result isCancelled = infor.isCancelled();
                if (isFreeTrial.ToString() == "True")
				{
					if (isCancelled.ToString() == "True")
					{

						int day = infor.getRemainingTime().Days;
                        UnityAnalyticsManager.Subscription_canceled(SubscriptionType.masterChef, day,true);
                    }
                    else
                    {
                        UnityAnalyticsManager.Subscription_free_trial(SubscriptionType.masterChef);
                    }
                }
                else
                {
                    if (isCancelled.ToString() == "True")
                    {
                        int day = infor.getRemainingTime().Days;
                        UnityAnalyticsManager.Subscription_canceled(SubscriptionType.masterChef, day,true);

                     }
                }

            }
        }
    }
    //This is called when Unity Purchasing fails to initialize.
    //IAP system failed.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // A failed initialization is only logged. m_StoreController stays null, so a later
        // InitializePurchasing call, such as the one in OnApplicationPause, tries again.
        Debug.LogError("OnInitializeFailed call");
	}

    /// <summary>
    /// Returns the gem count for the six single gem packs from GameSetting. Any other id, including
    /// the x3 and x5 packs, returns 0.
    /// </summary>
    public int GetGemsRewardCount(string name)
    {
        int gems = 0;
        switch (name)
        {
            case "com.fenroza.cookit.gempack1":
                gems = GameSetting.iapGem1;
                break;
            case "com.fenroza.cookit.gempack2x1":
                gems = GameSetting.iapGem2;
                break;
            case "com.fenroza.cookit.gempack3x1":
                gems = GameSetting.iapGem3;
                break;
            case "com.fenroza.cookit.gempack4":
                gems = GameSetting.iapGemPackGem1;
                break;
            case "com.fenroza.cookit.gempack5x1":
                gems = GameSetting.iapGemPackGem2;
                break;
            case "com.fenroza.cookit.gempack6x1":
                gems = GameSetting.iapGemPackGem3;
                break;
            default:
                break;
        }
        return gems;
    }

	#region onApplicationPause
	/// <summary>
	/// Unity passes true when the application is paused. That re-runs InitializePurchasing, which
	/// returns at once when the store is already initialized.
	/// </summary>
	void OnApplicationPause(bool focusStatus)
    {
        if (focusStatus)
        {
            InitializePurchasing();
            print("wohoo");
            
        }
    }
	#endregion onApplicationPause

	#region OnLevelWasLoaded
	/// <summary>
	/// When the scene with build index 2 loads and a reward is pending, this shows the top bar gem
	/// popup, grants the reward through addCoinGem and clears rewardType. If TopBarMap is not
	/// present, the reward stays pending, and loads of other scenes never grant it.
	/// </summary>
	void OnLevelWasLoaded(int level)
    {
		if (level == 2)
		{
			if (rewardType != String.Empty)
			{
				if (TopBarMap.instance)
				{
					TopBarMap.instance.ShowGemPopup();
					TopBarMap.isUpdateTopBar = false;
					if (rewardType.Equals("com.fenroza.cookit.starterpack"))
					{
						// The starter pack also plays the fly-in icons with the starter coin and
						// gem amounts before granting. IAPItem.intance must exist here.
						IAPItem.intance.FlyIconReward(GameSetting.iapCoinStarterPack, GameSetting.iapGemStarterPack);
						addCoinGem(rewardType);
					}
					else
					{
						addCoinGem(rewardType);

					}
					rewardType = String.Empty;
				}
			}
			
		}
	}
	#endregion OnLevelWasLoaded

	/// <summary>
	/// Grants a pending rewardType the way OnLevelWasLoaded does, but also when TopBarMap is
	/// absent. It always clears rewardType at the end, even when it was already empty.
	/// </summary>
	private void RewardPromoCodeVCs()
	{
		if (rewardType != String.Empty)
		{
			if (TopBarMap.instance)
			{
				TopBarMap.instance.ShowGemPopup();
				TopBarMap.isUpdateTopBar = false;
				if (rewardType.Equals("com.fenroza.cookit.starterpack"))
				{
					IAPItem.intance.FlyIconReward(GameSetting.iapCoinStarterPack, GameSetting.iapGemStarterPack);
					addCoinGem(rewardType);
				}
				else
				{
					addCoinGem(rewardType);

				}
			}
			else
			{
				// Without TopBarMap, both branches grant the same way, with no popup and no fly-in
				// icons.
				if (rewardType.Equals("com.fenroza.cookit.starterpack"))
				{
					addCoinGem(rewardType);
				}
				else
				{
					addCoinGem(rewardType);

				}
			}
		}
		rewardType = String.Empty;
	}

	// Local validation is available for GooglePlay and Apple stores; other platforms are presumed valid.
	private bool IsReceiptValid(Product product)
	{
		// Validates locally only for Google Play, for the Unity channel store when it fetches
		// receipt payloads, and on iOS, macOS and tvOS. The validator is built from the
		// GooglePlayTangle and AppleTangle data together with the app identifier.
		if (m_IsGooglePlayStoreSelected ||
		(m_IsUnityChannelSelected && m_FetchReceiptPayloadOnPurchase) ||
		Application.platform == RuntimePlatform.OSXPlayer ||
		Application.platform == RuntimePlatform.IPhonePlayer ||
		Application.platform == RuntimePlatform.tvOS)
		{
			var receiptValidator =
			new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
				Application.identifier);
			try
			{
				// Validate throws IAPSecurityException for a receipt that fails. Only whether it
				// throws matters here, so its return value is not kept.
				receiptValidator.Validate(product.receipt);
			}
			catch (IAPSecurityException securityException)
			{
				Debug.Log("Invalid receipt, not unlocking content. " + securityException);
				return false;
			}
		}
		return true;
	}

	//This is called when Unity Purchasing works perfectly. This is the APP handling IAP process.
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		// Handles each delivered purchase. If isIAPClicked is false, meaning no BuyProductID call
		// started it, the receipt is validated and the reward is written to
		// GameSetting.modelRewardProme. If it is true, the receipt is validated, the reward is
		// granted through addCoinGem and the revenue is reported. Every path, including a caught
		// exception, returns Complete, so Unity IAP treats each delivery as finished, even one
		// that failed validation.
		Debug.LogError("id IAP=" + args.purchasedProduct.definition.id);
        print("Purchase OK: " + args.purchasedProduct.definition.id);

		try
		{
			if (isIAPClicked == false)
			{
				if (!IsReceiptValid(args.purchasedProduct))
				{
					// An invalid receipt ends processing with Complete and no recorded reward.
					return PurchaseProcessingResult.Complete;
				}
				print("IAP PROMOCODE UNPROTECTED");
				// A new model for each promo delivery, so it replaces any model an earlier
				// delivery left in GameSetting.
				GameSetting.modelRewardProme = new ModelReward();
				// Ordinal comparisons, so ids must match exactly, including case.
				if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack1");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem1;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x1", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack2x1");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem2;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x1", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack3x1");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem3;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack4");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem1;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x1", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack5x1");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem2;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x1", StringComparison.Ordinal))
				{
					AddPromoCoinsGems("com.fenroza.cookit.gempack6x1");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem3;
				} else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.starterpack",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.starterpack");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.coin = 4000;
					GameSetting.modelRewardProme.whisk = 300;
					GameSetting.modelRewardProme.boostIce = 10;
					GameSetting.modelRewardProme.boostCake = 3;
					GameSetting.modelRewardProme.boostServe = 5;
					GameSetting.modelRewardProme.infiniteHeart = 86400;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.starterpacksale",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.starterpacksale");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.coin = 4000;
					GameSetting.modelRewardProme.whisk = 300;
					GameSetting.modelRewardProme.boostIce = 10;
					GameSetting.modelRewardProme.boostCake = 3;
					GameSetting.modelRewardProme.boostServe = 5;
					GameSetting.modelRewardProme.infiniteHeart = 86400;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack1x3");
					GameSetting.hasPromo = true;
					// Multi packs scale the base gem amount. For example, gempack1x3 records three
					// times iapGem1.
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem1 * 3;
				}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack1x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem1 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack2x3");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem2 * 3;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack2x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem2 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack3x3");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem3 * 3;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack3x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGem3 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack4x3");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem1 * 3;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack4x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem1 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack5x3");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem2 * 3;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack5x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem2 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x3",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack6x3");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem3 * 3;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x5",StringComparison.Ordinal)){
					AddPromoCoinsGems("com.fenroza.cookit.gempack6x5");
					GameSetting.hasPromo = true;
					GameSetting.modelRewardProme.whisk = GameSetting.iapGemPackGem3 * 5;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.coinspack1",StringComparison.Ordinal)){
					// This branch and the bundle branches below leave GameSetting.hasPromo at its
					// current value.
					GameSetting.modelRewardProme.coin = 10000;
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles1",StringComparison.Ordinal)){
					// Bundle arrays are read by position 0 to 7: whisk, boostX2, boostPan,
					// boostTime, boostCake, boostIce, boostServe, tickets. Each array therefore
					// needs at least eight entries, here and in addCoinGem.
					GameSetting.modelRewardProme.whisk = GameSetting.rewardIAPBundles1[0];
					GameSetting.modelRewardProme.boostX2 = GameSetting.rewardIAPBundles1[1];
					GameSetting.modelRewardProme.boostPan = GameSetting.rewardIAPBundles1[2];
					GameSetting.modelRewardProme.boostTime = GameSetting.rewardIAPBundles1[3];
					GameSetting.modelRewardProme.boostCake = GameSetting.rewardIAPBundles1[4];
					GameSetting.modelRewardProme.boostIce = GameSetting.rewardIAPBundles1[5];
					GameSetting.modelRewardProme.boostServe = GameSetting.rewardIAPBundles1[6];
					GameSetting.modelRewardProme.tickets = GameSetting.rewardIAPBundles1[7];
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles2",StringComparison.Ordinal)){
					GameSetting.modelRewardProme.whisk = GameSetting.rewardIAPBundles2[0];
					GameSetting.modelRewardProme.boostX2 = GameSetting.rewardIAPBundles2[1];
					GameSetting.modelRewardProme.boostPan = GameSetting.rewardIAPBundles2[2];
					GameSetting.modelRewardProme.boostTime = GameSetting.rewardIAPBundles2[3];
					GameSetting.modelRewardProme.boostCake = GameSetting.rewardIAPBundles2[4];
					GameSetting.modelRewardProme.boostIce = GameSetting.rewardIAPBundles2[5];
					GameSetting.modelRewardProme.boostServe = GameSetting.rewardIAPBundles2[6];
					GameSetting.modelRewardProme.tickets = GameSetting.rewardIAPBundles2[7];
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles3",StringComparison.Ordinal)){
					GameSetting.modelRewardProme.whisk = GameSetting.rewardIAPBundles3[0];
					GameSetting.modelRewardProme.boostX2 = GameSetting.rewardIAPBundles3[1];
					GameSetting.modelRewardProme.boostPan = GameSetting.rewardIAPBundles3[2];
					GameSetting.modelRewardProme.boostTime = GameSetting.rewardIAPBundles3[3];
					GameSetting.modelRewardProme.boostCake = GameSetting.rewardIAPBundles3[4];
					GameSetting.modelRewardProme.boostIce = GameSetting.rewardIAPBundles3[5];
					GameSetting.modelRewardProme.boostServe = GameSetting.rewardIAPBundles3[6];
					GameSetting.modelRewardProme.tickets = GameSetting.rewardIAPBundles3[7];
				}
				else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles4",StringComparison.Ordinal)){
					GameSetting.modelRewardProme.whisk = GameSetting.rewardIAPBundles4[0];
					GameSetting.modelRewardProme.boostX2 = GameSetting.rewardIAPBundles4[1];
					GameSetting.modelRewardProme.boostPan = GameSetting.rewardIAPBundles4[2];
					GameSetting.modelRewardProme.boostTime = GameSetting.rewardIAPBundles4[3];
					GameSetting.modelRewardProme.boostCake = GameSetting.rewardIAPBundles4[4];
					GameSetting.modelRewardProme.boostIce = GameSetting.rewardIAPBundles4[5];
					GameSetting.modelRewardProme.boostServe = GameSetting.rewardIAPBundles4[6];
					GameSetting.modelRewardProme.tickets = GameSetting.rewardIAPBundles4[7];
				}
			}
            else
            {
				// Cleared first, so the next delivery that no click started takes the promo path
				// again.
				isIAPClicked = false;
				if (IAPInfo.intance)
				{
					IAPInfo.intance.loadingObject.SetActive(false);
				}
				bool validPurchase = true; // Presume valid for platforms with no R.V.
				// The store-specific id, currency and title are captured before granting so that
				// the revenue report at the end can use them.
				string pricefullName = args.purchasedProduct.definition.storeSpecificId;
				string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
				string localizedTitle = args.purchasedProduct.metadata.localizedTitle;

                // Save purchased product info
                m_LastTransationID = args.purchasedProduct.transactionID;
				m_LastReceipt = args.purchasedProduct.receipt;
				m_PurchaseInProgress = false;

				if (m_IsUnityChannelSelected)
				{
					// For the Unity channel store, the receipt is a unified JSON whose Payload
					// holds the channel receipt. Its fields are only logged.
					var unifiedReceipt = JsonUtility.FromJson<UnifiedReceipt>(args.purchasedProduct.receipt);
					if (unifiedReceipt != null && !String.IsNullOrEmpty(unifiedReceipt.Payload))
					{
						var purchaseReceipt = JsonUtility.FromJson<UnityChannelPurchaseReceipt>(unifiedReceipt.Payload);

						Debug.LogFormat("UnityChannel receipt: storeSpecificId = {0}, transactionId = {1}, orderQueryToken = {2}",
							purchaseReceipt.storeSpecificId, purchaseReceipt.transactionId, purchaseReceipt.orderQueryToken);
					}
				}

				// Local validation is available for GooglePlay and Apple stores
				if (m_IsGooglePlayStoreSelected ||
				(m_IsUnityChannelSelected && m_FetchReceiptPayloadOnPurchase) ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.tvOS)
				{
					// Validates the same way as IsReceiptValid but keeps the parsed receipts so
					// each one can be logged. A failure returns before any reward is granted.
					var validator =
					new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
						Application.identifier);
					try
					{
						// On Google Play, result has a single product ID.
						// On Apple stores, receipts contain multiple products.
						var result = validator.Validate(args.purchasedProduct.receipt);

						// Each parsed receipt is tested against the store-specific receipt types
						// and their extra fields are logged. Nothing in this loop changes what is
						// granted.
						foreach (IPurchaseReceipt productReceipt in result)
						{
							Debug.Log(productReceipt.productID);
							Debug.Log(productReceipt.purchaseDate);
							Debug.Log(productReceipt.transactionID);

							GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
							if (null != google)
							{
								Debug.Log(google.purchaseState);
								Debug.Log(google.purchaseToken);
							}

							UnityChannelReceipt unity = productReceipt as UnityChannelReceipt;
							if (null != unity)
							{
								Debug.Log(unity.productID);
								Debug.Log(unity.purchaseDate);
								Debug.Log(unity.transactionID);
							}

							AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
							if (null != apple)
							{
								Debug.Log(apple.originalTransactionIdentifier);
								Debug.Log(apple.subscriptionExpirationDate);
								Debug.Log(apple.cancellationDate);
								Debug.Log(apple.quantity);
							}
						}
					}
					catch (IAPSecurityException securityException)
					{
						Debug.Log("Invalid receipt, not unlocking content. " + securityException);
						validPurchase = false;
						// Returning here skips every grant and the revenue report; the delivery is
						// still marked finished.
						return PurchaseProcessingResult.Complete;
					}
				}
				// Reaching this point means validation passed or did not apply. Each known product
				// id is granted through addCoinGem. An id that is not listed is granted nothing
				// but is still reported below.
				if (validPurchase)
				{

					print("IAP VALID PURCHASE");

					if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack1");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x1",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack2x1");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x1",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack3x1");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack4");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x1",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack5x1");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x1",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.gempack6x1");
					} else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.starterpack",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.starterpack");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.starterpacksale",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.starterpacksale");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack1x3");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack1x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack1x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack2x3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack2x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack2x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack3x3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack3x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack3x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack4x3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack4x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack4x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack5x3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack5x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack5x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack6x3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.gempack6x5",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.gempack6x5");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.coinspack1",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.coinspack1");
					}else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles1",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.bundles1");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles2",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.bundles2");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles3",StringComparison.Ordinal)){
						addCoinGem("com.fenroza.cookit.bundles3");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.bundles4",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.bundles4");
					}
					else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.vip1new",StringComparison.Ordinal))
					{
						addCoinGem("com.fenroza.cookit.vip1new");
                    }
                    else if (String.Equals(args.purchasedProduct.definition.id, "com.fenroza.cookit.vip2", StringComparison.Ordinal))
                    {
						addCoinGem("com.fenroza.cookit.vip2");
                    }

					// Revenue goes to Facebook and to analytics unless Unity reports the sandbox
					// as broken. The amount is the store's localized price cast to float, sent
					// with its ISO currency code.
					if (Application.sandboxType != ApplicationSandboxType.SandboxBroken)
					{
						Dictionary<string, object> purchaseParameters = new Dictionary<string, object>();
						purchaseParameters["id"] = pricefullName;
						purchaseParameters["title"] = localizedTitle;
						FB.LogPurchase((float)args.purchasedProduct.metadata.localizedPrice, isoCurrencyCode, purchaseParameters);
						UnityAnalyticsManager.Transactions(args.purchasedProduct.definition.id, (float)args.purchasedProduct.metadata.localizedPrice, isoCurrencyCode, args.purchasedProduct.transactionID);
					}
                }
			}


        }
        catch (Exception ex)
        {
            // Any exception is logged and the purchase is still completed, so a grant that stops
            // partway through is not delivered again by the store.
            Debug.Log("Exception in ProcessPurchase: " + ex);
			return PurchaseProcessingResult.Complete;
		}


		return PurchaseProcessingResult.Complete;
    }

	//This is called when Unity Purchasing when an error occurs with a IAP transaction
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Handles only user cancellations. It logs the cancel event with the price and shows the
		// error popup on the first active purchase panel. This method ignores every other failure
		// reason.
		if (failureReason.ToString().Contains("UserCancelled"))
		{
			string currency_Code = product.metadata.isoCurrencyCode;
			string Name = product.metadata.localizedTitle;
			GameSetting.LogEvent("Purchase Canceled", (float)product.metadata.localizedPrice);

			if (IAPInfo.intance && IAPInfo.intance.gameObject.activeSelf)
			{
				IAPInfo.intance.loadingObject.SetActive(false);
				IAPInfo.intance.popupErorrIAP.SetActive(true);
			}else if(IAPVip.intance && IAPVip.intance.gameObject.activeSelf)
			{
				IAPVip.intance.loadingObject.SetActive(false);
				IAPVip.intance.popupErorrIAP.SetActive(true);
			}else if(IAPVipIOS.intance && IAPVipIOS.intance.gameObject.activeSelf)
			{
				IAPVipIOS.intance.loadingObject.SetActive(false);
				IAPVipIOS.intance.popupErorrIAP.SetActive(true);
			}
		}
	}


	public void AddPromoCoinsGems(string name)
	{
	}

	/// <summary>
	/// Grants the reward for a product id. For each product it adds the product's spend value
	/// through SetMoney, shows the gift box effect, sends analytics and runs OnBuySuccess. Whatever
	/// the id, including one with no case, it then sets the isBuyIAP, keyBuyedIAP and buyAnyThing
	/// flags and clears GameSetting._isIap.
	/// </summary>
	public void addCoinGem(string name)
	{
		// A new model for each call; only the gem pack and bundle cases fill it.
		ModelReward modelReward = new ModelReward();
		// This collect sound plays for every id before the switch; the purchase sound plays inside
		// each case that has one.
		SoundManager.instance.Sound_CollectGem();
		switch (name)
		{
			case "com.fenroza.cookit.gempack1":
				SoundManager.instance.Sound_BuyIAP();
				// Adds this pack's money value to the running spend total that GetTypeCustomer
				// classifies.
				SetMoney(GameSetting.moneyPack1);
				modelReward.whisk = GameSetting.iapGem1;
				OnShowGiftBoxEffect(modelReward);
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGem1);
                OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack2x1":
				modelReward.whisk = GameSetting.iapGem2;
				SoundManager.instance.Sound_BuyIAP();
				SetMoney(GameSetting.moneyPack2);
				OnShowGiftBoxEffect(modelReward);
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGem2);
                OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack3x1":
				modelReward.whisk = GameSetting.iapGem3;
				OnShowGiftBoxEffect(modelReward);
				SoundManager.instance.Sound_BuyIAP();
				SetMoney(GameSetting.moneyPack3);
				OnBuySuccess();
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGem3);
				break;
			case "com.fenroza.cookit.gempack4":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem1;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack4);
				OnBuySuccess();
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGemPackGem1);
				break;
			case "com.fenroza.cookit.gempack5x1":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem2;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack5);
				GameSetting.LogEvent("Gem_Purchases", GameSetting.iapGemPackGem2);
				OnBuySuccess();
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGemPackGem2);
				break;
			case "com.fenroza.cookit.gempack6x1":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem3;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack6);
				OnBuySuccess();
                UnityAnalyticsManager.Whisk_purchase(GameSetting.iapGemPackGem3);
				break;
			case "com.fenroza.cookit.starterpack":
				// Hides the settings restore button if an object exists at this exact path in the
				// loaded scenes.
				GameObject obNotShowAds = GameObject.Find("Canvas/Setting/BtnRestore");
				if (obNotShowAds)
				{
					obNotShowAds.SetActive(false);
				}
				ModelReward modelRewardOk = new ModelReward();
				// Without DataManager, the effect and the analytics use a new empty ModelReward.
				if (DataManager.Instance)
				{
					modelRewardOk = DataManager.Instance.rewardBuyStarterPack;
				}
				
				// Granted only once per install. Both starter pack ids share the
				// is_buy_starter_pack key, so once either has been granted, a later delivery of
				// either gives no reward here, though the flags after the switch are still set.
				if (!PlayerPrefs.HasKey("is_buy_starter_pack"))
				{
					SetMoney(GameSetting.moneyStarterPack);
					PlayerPrefs.SetInt("is_buy_starter_pack", 1);
                    SoundManager.instance.Sound_BuyIAP();

					if (StarterPackControler.intance)
					{
						StarterPackControler.intance.OnShowEffect(modelRewardOk);
					}

					GameSetting._isShowAdsOrSpOnMap = false;
					UnityAnalyticsManager.Coin_purchase(modelRewardOk.coin,"starter_pack");
                    UnityAnalyticsManager.Whisk_purchase(modelRewardOk.whisk);

					OnBuySuccess(true);
				}
				break;
			case "com.fenroza.cookit.starterpacksale":				
				GameObject obNotShowAds1 = GameObject.Find("Canvas/Setting/BtnRestore");
				if (obNotShowAds1)
				{
					obNotShowAds1.SetActive(false);
				}
				ModelReward modelRewardOk1 = new ModelReward();
				if (DataManager.Instance)
				{
					modelRewardOk1 = DataManager.Instance.rewardBuyStarterPack;
				}
				
				if (!PlayerPrefs.HasKey("is_buy_starter_pack"))
				{
					SetMoney(GameSetting.moneyStarterPackSale);
					PlayerPrefs.SetInt("is_buy_starter_pack", 1);
                    SoundManager.instance.Sound_BuyIAP();
					if (StarterPackControler.intance)
					{
						
						StarterPackControler.intance.OnShowEffect(modelRewardOk1);
					}
					GameSetting._isShowAdsOrSpOnMap = false;

				UnityAnalyticsManager.Coin_purchase(modelRewardOk1.coin,"starter_pack_sale");
                    UnityAnalyticsManager.Whisk_purchase(modelRewardOk1.whisk);

					OnBuySuccess(true);
                }
				break;
			case "com.fenroza.cookit.coinspack1":
				SoundManager.instance.Sound_BuyIAP();
				// The pantry coin pack refreshes its own UI and the map's pantry pack and reports
				// GameSupport.GameData.totalCoinPantry as the coins bought. It does not call
				// OnBuySuccess, so it adds the Type20 achievement point itself, together with
				// Type37.
				if(UICoinIAP.Instance){
					UICoinIAP.Instance.OnBuySucess();
					UICoinIAP.Instance.OnResetData();
				}

				if (UIMapHandle.Instance)
				{
					UIMapHandle.Instance.OnResetPantryPack();
				}
				UnityAnalyticsManager.Coin_purchase(GameSupport.GameData.totalCoinPantry,"pantry_prize");
				GameSetting.LogEvent("Click_to_buy_coin_pantry_pack_completed",1);

				AchievementControl.AddScoreAchiment(AchievementType.Type37, 1);
				AchievementControl.AddScoreAchiment(AchievementType.Type20, 1);

				if (AchievementControl.intance)
				{
					AchievementControl.intance.OnUpdateAchievement(AchievementType.Type37);
					AchievementControl.intance.OnUpdateAchievement(AchievementType.Type20);
				}

				// The pantry pack adds GameSetting.moneyPantry to the spend total.
				SetMoney(GameSetting.moneyPantry);
				break;


			case "com.fenroza.cookit.gempack1x3":
				SoundManager.instance.Sound_BuyIAP();
				// x3 packs add 1.5 times the base pack's money and x5 packs add 5 times. For
				// example, if moneyPack1 were 2, this adds 3.
				SetMoney(GameSetting.moneyPack1 * 1.5f);
				modelReward.whisk = GameSetting.iapGem1 * 3;
				OnShowGiftBoxEffect(modelReward);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack1x5":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGem1 * 5;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack1 * 5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack2x3":
				modelReward.whisk = GameSetting.iapGem2 * 3;
				SoundManager.instance.Sound_BuyIAP();
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack2 * 1.5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack2x5":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGem2 * 5;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack2 * 5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack3x3":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGem3 * 3;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack3 * 1.5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack3x5":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGem3 * 5;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack3 * 5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack4x3":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem1 * 3;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack4 * 1.5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack4x5":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem1 * 5;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack4 * 5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack5x3":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem2 * 3;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack5 * 1.5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack5x5":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem2 * 5;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack5 * 5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack6x3":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.iapGemPackGem3 * 3;
				OnShowGiftBoxEffect(modelReward);
				SetMoney(GameSetting.moneyPack6 * 1.5f);
				OnBuySuccess();
				break;
			case "com.fenroza.cookit.gempack6x5":
				modelReward.whisk = GameSetting.iapGemPackGem3 * 5;
				OnShowGiftBoxEffect(modelReward);
				SoundManager.instance.Sound_BuyIAP();
				SetMoney(GameSetting.moneyPack6 * 5f);
				OnBuySuccess();
				break;

			case "com.fenroza.cookit.bundles1":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.rewardIAPBundles1[0];
				modelReward.boostX2 = GameSetting.rewardIAPBundles1[1];
				modelReward.boostPan = GameSetting.rewardIAPBundles1[2];
				modelReward.boostTime = GameSetting.rewardIAPBundles1[3];
				modelReward.boostCake = GameSetting.rewardIAPBundles1[4];
				modelReward.boostIce = GameSetting.rewardIAPBundles1[5];
				modelReward.boostServe = GameSetting.rewardIAPBundles1[6];
				modelReward.tickets = GameSetting.rewardIAPBundles1[7];
				OnShowGiftBoxEffect(modelReward);
				OnBuySuccess();

				// Bundles add fixed amounts to the spend total: 3, 6, 30 and 75 for bundles 1 to
				// 4.
				SetMoney(3f);
				UnityAnalyticsManager.Bundle_purchase(1);
				break;
			case "com.fenroza.cookit.bundles2":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.rewardIAPBundles2[0];
				modelReward.boostX2 = GameSetting.rewardIAPBundles2[1];
				modelReward.boostPan = GameSetting.rewardIAPBundles2[2];
				modelReward.boostTime = GameSetting.rewardIAPBundles2[3];
				modelReward.boostCake = GameSetting.rewardIAPBundles2[4];
				modelReward.boostIce = GameSetting.rewardIAPBundles2[5];
				modelReward.boostServe = GameSetting.rewardIAPBundles2[6];
				modelReward.tickets = GameSetting.rewardIAPBundles2[7];
				OnShowGiftBoxEffect(modelReward);
				SetMoney(6f);
			
				OnBuySuccess();
				UnityAnalyticsManager.Bundle_purchase(2);
				break;
			case "com.fenroza.cookit.bundles3":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.rewardIAPBundles3[0];
				modelReward.boostX2 = GameSetting.rewardIAPBundles3[1];
				modelReward.boostPan = GameSetting.rewardIAPBundles3[2];
				modelReward.boostTime = GameSetting.rewardIAPBundles3[3];
				modelReward.boostCake = GameSetting.rewardIAPBundles3[4];
				modelReward.boostIce = GameSetting.rewardIAPBundles3[5];
				modelReward.boostServe = GameSetting.rewardIAPBundles3[6];
				modelReward.tickets = GameSetting.rewardIAPBundles3[7];
				OnShowGiftBoxEffect(modelReward);
				SetMoney(30f);
				OnBuySuccess();
				UnityAnalyticsManager.Bundle_purchase(3);
				break;
			case "com.fenroza.cookit.bundles4":
				SoundManager.instance.Sound_BuyIAP();
				modelReward.whisk = GameSetting.rewardIAPBundles4[0];
				modelReward.boostX2 = GameSetting.rewardIAPBundles4[1];
				modelReward.boostPan = GameSetting.rewardIAPBundles4[2];
				modelReward.boostTime = GameSetting.rewardIAPBundles4[3];
				modelReward.boostCake = GameSetting.rewardIAPBundles4[4];
				modelReward.boostIce = GameSetting.rewardIAPBundles4[5];
				modelReward.boostServe = GameSetting.rewardIAPBundles4[6];
				modelReward.tickets = GameSetting.rewardIAPBundles4[7];
				OnShowGiftBoxEffect(modelReward);
				OnBuySuccess();
				SetMoney(75f);
				UnityAnalyticsManager.Bundle_purchase(4);
				break;
			case "com.fenroza.cookit.vip1new":
				// Order matters. SaveDayBuyVip1 stores the purchase date first, then the stored
				// vip1new value is set to -1, then IAPVip grants the reward and the iOS panel is
				// replaced by the IAPVip panel. IAPVip.intance and IAPVipIOS.intance must both
				// exist here.
				SaveDayBuyVip1();
				PlayerPrefs.SetInt("com.fenroza.cookit.vip1new", -1);
				IAPVip.intance.RewardVip1();
				IAPVipIOS.intance.gameObject.SetActive(false);
				IAPVip.intance.gameObject.SetActive(true);
				SoundManager.instance.Sound_BuyIAP();
				UnityAnalyticsManager.Subscription_purchase(SubscriptionType.chef);
                break;
			case "com.fenroza.cookit.vip2":
				SaveDayBuyVip2();
				PlayerPrefs.SetInt("com.fenroza.cookit.vip2", -1);
				IAPVip.intance.RewardVip2();
				IAPVipIOS.intance.gameObject.SetActive(false);
				IAPVip.intance.gameObject.SetActive(true);
				SoundManager.instance.Sound_BuyIAP();
                UnityAnalyticsManager.Subscription_purchase(SubscriptionType.masterChef);
                break;
			default:
				break;
		}

		// Runs for every id, including ids that no case matches.
		IAPInfo.isBuyIAP = true;
		PlayerPrefs.SetInt("keyBuyedIAP", 1);
		PlayerPrefs.SetInt("buyAnyThing", 1);
		GameSetting._isIap = false;
	}

	/// <summary>
	/// UIIAPHandle.Instance must exist whenever a gem pack or bundle is granted.
	/// </summary>
	private void OnShowGiftBoxEffect(ModelReward modelReward)
	{
		UIIAPHandle.Instance.OnPlayEffectGiftBox(modelReward);
	}

	/// <summary>
	/// Shared finish of most grants. It sets the infinite heart timer, passing whether this grant
	/// is a starter pack, and adds one to achievement Type20, refreshing the achievement display
	/// when its controller exists.
	/// </summary>
	private void OnBuySuccess(bool isStarterPack = false)
	{
		TimerHeart.OnSetInfiniteHeart(isStarterPack);	
		AchievementControl.AddScoreAchiment(AchievementType.Type20, 1);

		if (AchievementControl.intance)
		{
			AchievementControl.intance.OnUpdateAchievement(AchievementType.Type20);
		}
	}

    /// <summary>
    /// Restores only the starter pack, once per install: the RestoreSP key blocks repeats. It also
    /// sets is_buy_starter_pack, so addCoinGem will not grant the starter pack again. Coins and
    /// gems are added directly, not through addCoinGem, and then the GameObject holding this
    /// controller is deactivated. Other ids do nothing.
    /// </summary>
    public void RestoreAddCoinGem(string name)
    {
        switch (name)
        {
            case "com.fenroza.cookit.starterpack":
                if (!PlayerPrefs.HasKey("RestoreSP"))
                {
                    GameConstan.AddCoin(GameSetting.iapCoinStarterPack, true);
                    GameConstan.AddGem(GameSetting.iapGemStarterPack, true);
                    PlayerPrefs.SetInt("is_buy_starter_pack", 1);
                    PlayerPrefs.SetInt("RestoreSP", 1);
					SoundManager.instance.Sound_BuyIAP();
                    gameObject.SetActive(false);
					
				}
                break;

            default:

                break;
        }
    }

	#region Awake
	/// <summary>
	/// Sets the store selection flags and schedules an initialization built from the product
	/// catalog asset. This runs on every copy, before OnEnable decides which copy survives.
	/// </summary>
	public void Awake()
	{
		var module = StandardPurchasingModule.Instance();
		

		// The FakeStore supports: no-ui (always succeeding), basic ui (purchase pass/fail), and 
		// developer ui (initialization, purchase, failure code setting). These correspond to 
		// the FakeStoreUIMode Enum values passed into StandardPurchasingModule.useFakeStoreUIMode.
		module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

		var builder = ConfigurationBuilder.Instance(module);

		// Google Play selection turns on local receipt validation in IsReceiptValid and
		// ProcessPurchase.
		m_IsGooglePlayStoreSelected =
		Application.platform == RuntimePlatform.Android &&
		module.appStore == AppStore.GooglePlay;
        m_IsUnityChannelSelected = (Application.platform == RuntimePlatform.Android &&
                        module.appStore == AppStore.XiaomiMiPay);

        // The Unity channel option has to be set on the builder before Initialize. It carries the
        // payload flag that receipt validation also checks.
        builder.Configure<IUnityChannelConfiguration>().fetchReceiptPayloadOnPurchase = m_FetchReceiptPayloadOnPurchase;
        // Products come from the default catalog asset here, not from the list in
        // InitializePurchasing, so the two registrations can hold different products.
        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
        foreach (var product in catalog.allProducts)
        {
            // Catalog products with store-specific ids are registered with an IDs map of each id
            // and its store. Products without any store ids use their catalog id for every store.
            if (product.allStoreIDs.Count > 0)
            {
                var ids = new IDs();
                foreach (var storeID in product.allStoreIDs)
                {
                    ids.Add(storeID.id, storeID.store);
                }
                builder.AddProduct(product.id, product.type, ids);
            }
            else
            {
                builder.AddProduct(product.id, product.type);
            }
        }

        // Now we're ready to initialize Unity IAP.
        {
            // Initialization waits 0.3 for the Unity channel store and 0 otherwise. The lambda
            // captures the builder and uses it when the delay ends.
            this.Delay(m_IsUnityChannelSelected ? 0.3f : 0f, () =>
            {
                UnityPurchasing.Initialize(this, builder);
            });
		}

	}
	#endregion Awake

	#region CheckIfSubscriptionIsActive
	/// <summary>
	/// Logs the in-app purchases listed in the Apple app receipt, if the configuration holds one,
	/// and changes no state. The receipt is base64 decoded and validated with the AppleTangle data,
	/// and nothing here catches an exception from either step.
	/// </summary>
	public void CheckIfSubscriptionIsActive()
	{

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		IAppleConfiguration appleConfig = builder.Configure<IAppleConfiguration>();
		// An empty or missing app receipt skips everything.
		if (!String.IsNullOrEmpty(appleConfig.appReceipt))
		{
			print(appleConfig.appReceipt);
			byte[] receiptData = System.Convert.FromBase64String(appleConfig.appReceipt);
			var receipt = new AppleValidator(AppleTangle.Data()).Validate(receiptData);
			foreach (AppleInAppPurchaseReceipt inAppPurchaseReceipt in receipt.inAppPurchaseReceipts)
			{
				Debug.Log("PRODUCTID: " + inAppPurchaseReceipt.productID);
				Debug.Log("PURCHASE DATE: " + inAppPurchaseReceipt.purchaseDate);
				Debug.Log("EXPIRATION DATE: " + inAppPurchaseReceipt.subscriptionExpirationDate);
				Debug.Log("CANCELDATE DATE: " + inAppPurchaseReceipt.cancellationDate);
			}
		}
	}
	#endregion CheckIfSubscriptionIsActive

	#region OnDeferred
	/// <summary>
	/// Registered in OnInitialized, OnInitializedAgain and the SaveDayBuyVip methods as the Apple
	/// deferred-purchase listener; it only logs.
	/// </summary>
	void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }
	#endregion OnDeferred

	/// <summary>
	/// Adds a spend amount to the Money total saved in PlayerPrefs and then reclassifies the
	/// customer.
	/// </summary>
	public void SetMoney(float money)
    {
        // For example, a saved total of 3 plus SetMoney(6) stores 9.
        PlayerPrefs.SetFloat("Money", PlayerPrefsX.GetFloat("Money", 0) + money);
		GetTypeCustomer();   
    }

	/// <summary>
	/// Sorts the saved Money total into three tiers and stores a label in TypeCustomer. The tiers
	/// are below 1, from 1 up to below 32, and 32 or more; the two upper tiers append the amount to
	/// the label. For example, 6 after one bundles2 purchase from 0 falls in the middle tier, and
	/// 75 after bundles4 in the top tier. The middle tier logs an analytics event only the first
	/// time, guarded by the LogTypeUser key.
	/// </summary>
	public void GetTypeCustomer()
    {
        float Money = PlayerPrefsX.GetFloat("Money", 0);

        if (Money < 1)
        {
            PlayerPrefs.SetString("TypeCustomer", "Eerf");
        }else if (Money < 32){
            PlayerPrefs.SetString("TypeCustomer", "Resahcrup " + Money);
            if (!PlayerPrefs.HasKey("LogTypeUser"))
            {
                PlayerPrefs.SetInt("LogTypeUser", 1);
                GameSetting.LogEvent("Resahcrup", 1);
            }

        }
        else
        {
            PlayerPrefs.SetString("TypeCustomer", "Nrocinu " + Money);
        }
    }

    /// <summary>
    /// Maps an ISO currency code to its symbol in Currencies, falling back to the code itself:
    /// "EUR" gives "€", and an unlisted code comes back unchanged. A null code makes the Dictionary
    /// lookup throw ArgumentNullException.
    /// </summary>
    public static string GetCurrencySymbol(string code)
    {
        if (Currencies.ContainsKey(code))
            return Currencies[code];
        return code;
    }

    /// <summary>
    /// OnInitialized puts these symbols directly in front of prices, so entries ending in a space
    /// keep a gap before the number. Several right-to-left entries also carry the U+200F
    /// right-to-left mark.
    /// </summary>
    public static Dictionary<string, string> Currencies = new Dictionary<string, string>{
		{ "AED", "د.إ.\u200F" }, // UAE Dirham
		{ "AFN", "؋ " }, // Afghan Afghani
		{ "ALL", "Lek" }, // Albanian Lek
		{ "AMD", "դր." }, // Armenian Dram
		{ "ARS", "$" }, // Argentine Peso
		{ "AUD", "$" }, // Australian Dollar
		{ "AZN", "man." }, // Azerbaijani Manat
		{ "BAM", "KM" }, // Bosnia-Herzegovina Convertible Mark
		{ "BDT", "৳" }, // Bangladeshi Taka
		{ "BGN", "лв." }, // Bulgarian Lev
		{ "BHD", "د.ب.\u200F " }, // Bahraini Dinar
		{ "BND", "$" }, // Brunei Dollar
		{ "BOB", "$b" }, // Bolivian Boliviano
		{ "BRL", "R$" }, // Brazilian Real
		{ "BYR", "р." }, // Belarusian Ruble
		{ "BZD", "BZ$" }, // Belize Dollar
		{ "CAD", "$" }, // Canadian Dollar
		{ "CHF", "fr." }, // Swiss Franc
		{ "CLP", "$" }, // Chilean Peso
		{ "CNY", "¥" }, // Chinese Yuan
		{ "COP", "$" }, // Colombian Peso
		{ "CRC", "₡" }, // Costa Rican Colón
		{ "CSD", "Din." }, // Serbian Dinar
		{ "CZK", "Kč" }, // Czech Republic Koruna
		{ "DKK", "kr." }, // Danish Krone
		{ "DOP", "RD$" }, // Dominican Peso
		{ "DZD", "DZD" }, // Algerian Dinar
		{ "EEK", "kr" }, // Estonian Kroon
		{ "EGP", "ج.م.\u200F " }, // Egyptian Pound
		{ "ETB", "ETB" }, // Ethiopian Birr
		{ "EUR", "€" }, // Euro
		{ "GBP", "£" }, // British Pound
		{ "GEL", "Lari" }, // Georgian Lari
		{ "GTQ", "Q" }, // Guatemalan Quetzal
		{ "HKD", "HK$" }, // Hong Kong Dollar
		{ "HNL", "L." }, // Honduran Lempira
		{ "HRK", "kn" }, // Croatian Kuna
		{ "HUF", "Ft" }, // Hungarian Forint
		{ "IDR", "Rp" }, // Indonesian Rupiah
		{ "ILS", "₪" }, // Israeli New Sheqel
		{ "INR", "रु" }, // Indian Rupee
		{ "IQD", "د.ع.\u200F " }, // Iraqi Dinar
		{ "IRR", "ريال " }, // Iranian Rial
		{ "ISK", "kr." }, // Icelandic Króna
		{ "JMD", "J$" }, // Jamaican Dollar
		{ "JOD", "د.ا.\u200F " }, // Jordanian Dinar
		{ "JPY", "¥" }, // Japanese Yen
		{ "KES", "S" }, // Kenyan Shilling
		{ "KGS", "сом" }, // Kyrgyzstani Som
		{ "KHR", "៛" }, // Cambodian Riel
		{ "KRW", "₩" }, // South Korean Won
		{ "KWD", "د.ك.\u200F " }, // Kuwaiti Dinar
		{ "KZT", "Т" }, // Kazakhstani Tenge
		{ "LAK", "₭" }, // Lao Kip
		{ "LBP", "ل.ل.\u200F " }, // Lebanese Pound
		{ "LKR", "රු." }, // Sri Lankan Rupee
		{ "LTL", "Lt" }, // Lithuanian Litas
		{ "LVL", "Ls" }, // Latvian Lats
		{ "LYD", "د.ل.\u200F " }, // Libyan Dinar
		{ "MAD", "د.م.\u200F " }, // Moroccan Dirham
		{ "MKD", "ден." }, // Macedonian Denar
		{ "MNT", "₮" }, // Mongolian Tugrug
		{ "MOP", "MOP" }, // Macanese Pataca
		{ "MVR", "ރ." }, // Maldivian Rufiyaa
		{ "MXN", "$" }, // Mexican Peso
		{ "MYR", "RM" }, // Malaysian Ringgit
		{ "NIO", "N" }, // Nicaraguan Córdoba
		{ "NOK", "kr" }, // Norwegian Krone
		{ "NPR", "रु" }, // Nepalese Rupee
		{ "NZD", "$" }, // New Zealand Dollar
		{ "OMR", "ر.ع.\u200F " }, // Omani Rial
		{ "PAB", "B/." }, // Panamanian Balboa
		{ "PEN", "S/." }, // Peruvian Nuevo Sol
		{ "PHP", "PhP" }, // Philippine Peso
		{ "PKR", "Rs" }, // Pakistani Rupee
		{ "PLN", "zł" }, // Polish Zloty
		{ "PYG", "Gs" }, // Paraguayan Guarani
		{ "QAR", "ر.ق.\u200F " }, // Qatari Rial
		{ "RON", "lei" }, // Romanian Leu
		{ "RSD", "Din." }, // Serbian Dinar
		{ "RUB", "р." }, // Russian Ruble
		{ "RWF", "RWF" }, // Rwandan Franc
		{ "SAR", "ر.س.\u200F " }, // Saudi Riyal
		{ "SEK", "kr" }, // Swedish Krona
		{ "SGD", "$" }, // Singapore Dollar
		{ "SYP", "ل.س.\u200F " }, // Syrian Pound
		{ "THB", "฿" }, // Thai Baht
		{ "TJS", "т.р." }, // Tajikistani Somoni
		{ "TMT", "m." }, // Turkmenistani Manat
		{ "TND", "د.ت.\u200F " }, // Tunisian Dinar
		{ "TRY", "TL" }, // Turkish Lira
		{ "TTD", "TT$" }, // Trinidad and Tobago Dollar
		{ "TWD", "NT$" }, // New Taiwan Dollar
		{ "UAH", "₴" }, // Ukrainian Hryvnia
		{ "USD", "$" }, // US Dollar
		{ "UYU", "$U" }, // Uruguayan Peso
		{ "UZS", "so'm" }, // Uzbekistani Som
		{ "VEF", "Bs. F." }, // Venezuelan Bolívar
		{ "VND", "₫" }, // Vietnamese Dong
		{ "XOF", "XOF" }, // CFA Franc BCEAO
		{ "YER", "ر.ي.\u200F " }, // Yemeni Rial
		{ "ZAR", "R" }, // South African Rand
		{ "ZWL", "Z$" }, // Zimbabwean Dollar

	};

    #endregion FUNCTIONS
}
#pragma warning restore
