/*
 * Runs a decoration popup for one category, chosen by _typeName. On enable it animates in, fills
 * three item slots with sprites, prices and bought state, and highlights the slot in use. A buy
 * click checks coins, then gems. Too few coins opens a convert popup whose button later calls
 * BuySuccess; too few gems opens the purchase confirm; otherwise the item is paid for, saved as
 * bought, shown on its counter object with a wait timer, and the popup closes. DecorateDonutData
 * holds the prices and the PlayerPrefs keys for bought, in-use and level state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameSupport;
using DG.Tweening;
public class DecorateDonut : MonoBehaviour {
	/// <summary>
	/// Reassigned on every OnEnable, so it points at the most recently opened popup.
	/// </summary>
	public static DecorateDonut instance;
    /// <summary>
    /// Selects the category and scene object for every click handler; RightCounter loads and buys
    /// nothing in all three switches.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField] Image imgBlack;
	public Image[] ListImageItem;
	public Text[] txtPriceCoin;
	public Text[] txtPriceGem;
	/// <summary>
	/// Indexed by slot from 0. check has four entries: entry 0 is the default look and entries 1 to
	/// 3 are the buyable items, while the other arrays cover only the three items.
	/// </summary>
	public GameObject[] groupCoin, groupGem, check;
	/// <summary>
	/// Counter objects that receive a bought sprite; child 0 holds a ClickDecorateDonut and child 1
	/// a CountTimeDecorate.
	/// </summary>
	public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
	string nameImage;

	public GameObject popupBuyTime;
	public ConvertDecorate PopupConvert;
	public Button btnBuyConvert;
	bool isLock;
    /// <summary>
    /// Every opening restarts from scale one with a transparent backdrop. The tweens use
    /// SetUpdate(true) so they run on unscaled time, even if the game is paused.
    /// </summary>
    void OnEnable()
    {
		instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // First an OutBack overshoot to startScale, then a settle to realScale while the backdrop
        // fades to fadeAmount.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        // Slot contents are rebuilt on each opening, so purchases made since the last one show up.
        CreatListItem();
		UpdateCoinGem();
		SoundManager.instance.SoundButtonClick();
    }
    void Start()
    {
		
    }
    
    public void Close()
    {
        // The backdrop is hidden at once. The popup deactivates only after its shrink tween ends,
        // and OnEnable resets its scale for the next opening.
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
	}
	//hien thi cac item va kiem tra xem items đã mua hay chưa
	public void CreatListItem()
	{
		// The table category shows sprites named "chair" but saves bought state under _nameTable.
		// Flower uses "plant" sprites with _nameTree keys.
		switch (_typeName)
		{
			case Decorate_Type.LeftCounter:
				LoadInforItem(DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
				break;
			case Decorate_Type.RightCounter:
				break;
			case Decorate_Type.Table:
				LoadInforItem(DecorateDonutData._nameTable, "chair");
				break;
			case Decorate_Type.Flower:
				LoadInforItem(DecorateDonutData._nameTree, "plant");
				break;
			case Decorate_Type.Machine:
				LoadInforItem(DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
				break;
			default:
				break;
		}
	}
    //mua lần lưot items, hàm chính tính giá mua, nếu mua chưa đủ tiền thì mua bằng gem, nếu mua xong thì set trang thai item đẫ mua
    public void ClickBuyItem(int indexItem)
	{
		// indexItem is 1-based, so the buy path reads arrays at indexItem - 1.
		switch (_typeName)
		{
			case Decorate_Type.LeftCounter:
				CheckPriceItem(indexItem, DecorateDonutData._nameCandy, _leftCounter, DecorateDonutData._nameCandy);
				break;
			case Decorate_Type.RightCounter:
				break;
			case Decorate_Type.Table:
				CheckPriceItem(indexItem, DecorateDonutData._nameTable, _table, DecorateDonutData._nameTable);
				break;
			case Decorate_Type.Flower:
				CheckPriceItem(indexItem, DecorateDonutData._nameTree, _flower, DecorateDonutData._nameTree);
				break;
			case Decorate_Type.Machine:
				CheckPriceItem(indexItem, DecorateDonutData._nameAnimal, _machine, DecorateDonutData._nameAnimal);
				break;
			default:
				break;
		}
		SoundManager.instance.SoundButtonClick();
	}
	public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
	{
		// Coins are checked before gems, so a player short on both gets the convert popup and not
		// the purchase confirm.
		if (GameConstan.GetCoin() < DecorateDonutData.PriceCoin[index-1])
		{
			int coinConvert = GameConstan.GetCoin();
			// Integer division truncates: if exchangeRate were 10, a price of 505 with 200 coins
			// gives (505 - 200) / 10 = 30 gems.
			int gemConvert = (DecorateDonutData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
			PopupConvert.txtCoin.text = coinConvert.ToString();
			PopupConvert.txtGem.text = gemConvert.ToString();
			// The shared button keeps listeners across openings; clearing it stops earlier items
			// from being bought on the same click.
			btnBuyConvert.onClick.RemoveAllListeners();
			btnBuyConvert.onClick.AddListener(() =>
			{
				BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
				PopupConvert.Close();
			});
			PopupConvert.gameObject.SetActive(true);
		}
		else if (GameConstan.GetGem() < DecorateDonutData.PriceGem[index - 1])
		{
			GameSetting.ShowConfirmIAP(true);
			IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
		}
		else
		{
			GameConstan.AddCoin(-DecorateDonutData.PriceCoin[index - 1], true);
			GameConstan.AddGem(-DecorateDonutData.PriceGem[index - 1], true);
			UnityAnalyticsManager.Coin_spending_customization(DecorateBurgerData.PriceCoin[index - 1]);
			UnityAnalyticsManager.Whisk_spending_customization(DecorateBurgerData.PriceGem[index - 1]);
			UnityAnalyticsManager.Coin_spending(DecorateBurgerData.PriceCoin[index - 1]);
			UnityAnalyticsManager.Whisk_spending(DecorateBurgerData.PriceGem[index - 1]);
			UnityAnalyticsManager.Decoration_made(5);
			// Marks the item as bought under the key nameKey + index, for example "candy2", stored
			// as "DecorateDonutcandy2".
			DecorateDonutData.SetValues(nameKey + "" + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
			txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false); // tat item
			string key = nameKey + "" + index;
			// Stores the wait end time as local time plus TimeWait hours, under the same "Dem5"
			// prefix as KEY_TIME_WAIT. CountTimeDecorate is given the matching key two lines
			// below.
			PlayerPrefs.SetString("Dem5" + key, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = key;
			obj.transform.GetChild(0).GetComponent<ClickDecorateDonut>().SetPositionButtonDecorate();
			groupGem[index - 1].SetActive(false);
			groupCoin[index - 1].SetActive(false);
			ScaleImageBuyDone(ListImageItem[index - 1]);
			// Highlights check[index], so the item just bought becomes the highlighted slot.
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
			ClickDecorateDonut.instance.RefeshItem();
			DecorateDonutData.AddLevelDecorate(1);
			// Closing triggers Close's fade, sound and deactivation, so a later opening rebuilds
			// the list.
			Close();
		}
	}
	/// <summary>
	/// Runs when the convert button is clicked. It rechecks balances then, because coins or gems
	/// may have changed since the popup opened. Success spends all the player's coins plus the
	/// converted gems, then follows the same steps as a direct purchase.
	/// </summary>
	public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
	{
		if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
		{
			GameConstan.AddCoin(-coin, true);
			GameConstan.AddGem(-gem, true);
			UnityAnalyticsManager.Coin_spending_customization(coin);
			UnityAnalyticsManager.Whisk_spending_customization(gem);
			UnityAnalyticsManager.Coin_spending(coin);
			UnityAnalyticsManager.Whisk_spending(gem);
			UnityAnalyticsManager.Decoration_made(5);
			DecorateDonutData.SetValues(nameKey + "" + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
			txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false); // tat item
			string key = nameKey + "" + index;
			PlayerPrefs.SetString("Dem5" + key, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = key;
			obj.transform.GetChild(0).GetComponent<ClickDecorateDonut>().SetPositionButtonDecorate();
			groupGem[index - 1].SetActive(false);
			groupCoin[index - 1].SetActive(false);
			ScaleImageBuyDone(ListImageItem[index - 1]);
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
			ClickDecorateDonut.instance.RefeshItem();
			DecorateDonutData.AddLevelDecorate(1);
			Close();
		}
		else
		{
			// Too little money at click time opens the purchase confirm, and nothing is spent.
			GameSetting.ShowConfirmIAP(true);
		}
	}
    // hien thi anh thiet lap gia cua item
    public void LoadInforItem(string nameKey, string nameImage)
	{
		// Sprites are named nameImage plus 1 to 3, matching the 1-based item index.
		for (int i = 0; i < 3; i++)
		{
			ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
		}
		for (int i = 0; i < 3; i++)
		{
			// If one price is zero, only the other currency is shown. If both are zero, the second
			// check hides the gem group and the third shows the coin group labelled "Free". If
			// neither is zero, this loop leaves the groups as they are.
			if (DecorateDonutData.PriceCoin[i] == 0)
			{
				groupCoin[i].SetActive(false);
				groupGem[i].SetActive(true);
				txtPriceGem[i].text = DecorateDonutData.PriceGem[i].ToString();
			}

			if (DecorateDonutData.PriceGem[i] == 0)
			{
				groupCoin[i].SetActive(true);
				groupGem[i].SetActive(false);
				txtPriceCoin[i].text = DecorateDonutData.PriceCoin[i].ToString();
			}
			if (DecorateDonutData.PriceCoin[i] == 0 && DecorateDonutData.PriceGem[i] == 0)
			{
				groupCoin[i].SetActive(true);
				txtPriceCoin[i].text = "Free";
			}
			// A bought item has its whole price row hidden through the coin group's parent.
			if (DecorateDonutData.GetValues(nameKey + "" + (i + 1)) > 0) // get value item(da mua)
			{
				groupCoin[i].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				groupCoin[i].transform.parent.gameObject.SetActive(true);
			}

		}
		for (int i = 0; i < 4; i++) // line background
		{
			// GetImageUse returns the saved choice, 0 for the default look or 1 to 3 for a bought
			// item.
			if (i == DecorateDonutData.GetImageUse(nameKey))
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
	/// Looks the name up in GameSetting.listDonut. Returns null when the name is missing or the
	/// lookup throws, so callers must handle null.
	/// </summary>
	public Sprite LoadSprite(string name)
	{
		Sprite img = null;
		try
		{
			GameSetting.listDonut.TryGetValue(name, out img);
		}
		catch (Exception)
		{
		}
		return img;
	}

	void ScaleImageBuyDone(Image img)
	{
		// Pulses the bought item's image to 1.2x and back over 0.4 seconds in total, on estimated
		// time like the popup's unscaled tweens.
		LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
		{
			LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
		});
	}
	/// <summary>
	/// idItem is 0 for the default look or 1 to 3 for an item.
	/// </summary>
	public void ClickUseItem(int idItem)
	{
		switch (_typeName)
		{
			case Decorate_Type.LeftCounter:
				CheckItemToUse(idItem, _leftCounter, DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
				break;
			case Decorate_Type.RightCounter:
				break;
			case Decorate_Type.Table:
				CheckItemToUse(idItem, _table, DecorateDonutData._nameTable, DecorateDonutData._nameTable);
				break;
			case Decorate_Type.Flower:
				CheckItemToUse(idItem, _flower, DecorateDonutData._nameTree, DecorateDonutData._nameTree);
				break;
			case Decorate_Type.Machine:
				CheckItemToUse(idItem, _machine, DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// kiem tra xen item dang dung is item nào
	/// </summary>
	/// <param name="id"></param>
	void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
	{
		switch (id)
		{
			// Slot 0 uses sprite nameImageLoad + "0"; if no such sprite exists, the counter's
			// Image is disabled, which leaves the counter without decoration.
			case 0:
				if (LoadSprite(nameImageLoad+""+id) == null)
				{
					obj.GetComponent<Image>().enabled = false;
				}
				else
				{
					obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);
				}
				for (int i = 0; i < 4; i++) // line background khi chon
				{
					if (i == 0)
					{
						check[i].SetActive(true);
						DecorateDonutData.SetImageUse(nameKey, 0);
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
				// An item that is not bought is ignored: no sprite, highlight or saved choice
				// changes.
				if (DecorateDonutData.GetValues(nameKey + "" + id) > 0)
				{
					obj.GetComponent<Image>().enabled = true;
					obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);
					for (int i = 0; i < 4; i++) // line background khi chon
					{
						if (i == id)
						{
							check[i].SetActive(true);
							DecorateDonutData.SetImageUse(nameKey, i);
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
			default:
				break;
		}
	}
	/// <summary>
	/// For an enum, GetHashCode returns its underlying value. Each food manager singleton shifts it
	/// by a further 5: if Table were 2 and only FoodManage4 existed, this would return 12. With no
	/// manager present it returns 0, and earlier checks win when several exist.
	/// </summary>
	int GetIDPN()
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
		else
			return 0;
	}
	public Text txtCoin, txtGem;
	
	/// <summary>
	/// Shows the current balances; OnEnable calls this once, so later spending is not reflected
	/// until it is called again.
	/// </summary>
	public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
public class DecorateDonutData : MonoBehaviour
{
    public const string KEY_TIME_WAIT = "Dem5";
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public const int MAX_LEVEL_DECORATE = 12;
    //gia mua cua trang trí đồ mua bằng coins
    public static int[] PriceCoin = new int[3];
    //gia mua cua trang trí đồ mua bằng gem
    public static int[] PriceGem = new int[3];
    /// <summary>
    /// Wait time in hours added to the current time when an item is bought.
    /// </summary>
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;
    public static string _nameCandy = "candy";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _nameAnimal = "animal";
    public const string KEY_CLAIM_DONUT = "KEY_CLAIM_DONUT";
    //Key chinh save item co duoc mua hay chua
    private const string Key_Buy_Decorate = "DecorateDonut";
    private const string Key_Use_Decorate = "DecorateDonutUse";
    /// <summary>
    /// Muc do trang tri noi that
    /// </summary>
    private const string Key_Level_Decorate = "DecorateDonutLevel";
    void Start()
    {
        
    }
    /// <summary>
    /// Returns the bought flag for a category key plus item number; the buy paths store 1 once an
    /// item is bought.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName);
    }
    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }
    /// <summary>
    /// Returns the in-use slot for a category, written by CheckItemToUse.
    /// </summary>
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName);
    }
    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }
    /// <summary>
    /// Reads the current level, adds value and writes it back. Then it refreshes the decorate
    /// progress UI if one exists and always calls the decorate achievement check.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate) + value);
		if (UIDecorateControl.instace)
		{
			UIDecorateControl.instace.UpdateStatusProcess();
		}
        AchievementControl.AchievementDecorate();
    }
    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate);
    }
}
