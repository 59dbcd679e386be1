/*
 * Runs the decoration shop popup for one category. It lists three items with prices, handles
 * buying with coins, gems or a coin-to-gem conversion, and lets the player pick which owned item
 * is shown. The category comes from _typeName, which the clicked ClickDecoratePizza sets before
 * activating this popup, and the prices come from DecoratePizzaData, which that class fills from
 * the database. A purchase marks the item as owned, stores a "Dem7" end time in PlayerPrefs that
 * ClickDecoratePizza later reads to show a countdown, refreshes the slot, and closes the popup.
 * Tweens use unscaled time so the popup animates even while the game is paused.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DecoratePizza : MonoBehaviour
{
	public static DecoratePizza instance;

	/// <summary>
	/// Chooses the category; it must be set before the popup is enabled, because OnEnable builds
	/// the list from it.
	/// </summary>
	public Decorate_Type _typeName;

	[SerializeField]
	private Image imgBlack;

	public Image[] ListImageItem;

	public Text[] txtPriceCoin;

	public Text[] txtPriceGem;

	public GameObject[] groupCoin;

	public GameObject[] groupGem;

	/// <summary>
	/// Selection marks indexed 0 to 3, where 0 means the default sprite and 1 to 3 are the
	/// purchasable items.
	/// </summary>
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

	private bool isLock = false;

	public Text txtCoin;

	public Text txtGem;

	/// <summary>
	/// Scales in with an overshoot, then settles and fades in the dark backdrop. SetUpdate(true)
	/// lets both tweens run when timeScale is zero.
	/// </summary>
	private void OnEnable()
	{
		instance = this;
		base.transform.localScale = Vector3.one;
		imgBlack.gameObject.SetActive(true);
		GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
		base.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				base.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
				imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
			});
		CreatListItem();
		UpdateCoinGem();
		SoundManager.instance.SoundButtonClick();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Deactivation waits for the scale-out tween to finish; the backdrop is hidden right away.
	/// </summary>
	public void Close()
	{
		imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}

	/// <summary>
	/// Tables and flowers use the "chair" and "plant" sprite prefixes in this list, while their
	/// in-scene sprites use the category key names.
	/// </summary>
	public void CreatListItem()
	{
		switch (_typeName)
		{
		case Decorate_Type.LeftCounter:
			LoadInforItem(DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink);
			break;
		case Decorate_Type.RightCounter:
			LoadInforItem(DecoratePizzaData._nameFood, DecoratePizzaData._nameFood);
			break;
		case Decorate_Type.Table:
			LoadInforItem(DecoratePizzaData._nameTable, "chair");
			break;
		case Decorate_Type.Flower:
			LoadInforItem(DecoratePizzaData._nameTree, "plant");
			break;
		case Decorate_Type.Machine:
			LoadInforItem(DecoratePizzaData._namePicture, DecoratePizzaData._namePicture);
			break;
		}
	}

	/// <summary>
	/// indexItem is 1-based: the price arrays and UI arrays are read at indexItem - 1.
	/// </summary>
	public void ClickBuyItem(int indexItem)
	{
		switch (_typeName)
		{
		case Decorate_Type.LeftCounter:
			CheckPriceItem(indexItem, DecoratePizzaData._nameDrink, _leftCounter, DecoratePizzaData._nameDrink);
			break;
		case Decorate_Type.RightCounter:
			CheckPriceItem(indexItem, DecoratePizzaData._nameFood, _rightCounter, DecoratePizzaData._nameFood);
			break;
		case Decorate_Type.Table:
			CheckPriceItem(indexItem, DecoratePizzaData._nameTable, _table, DecoratePizzaData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckPriceItem(indexItem, DecoratePizzaData._nameTree, _flower, DecoratePizzaData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckPriceItem(indexItem, DecoratePizzaData._namePicture, _machine, DecoratePizzaData._namePicture);
			break;
		}
		SoundManager.instance.SoundButtonClick();
	}

	/// <summary>
	/// Runs the coin check before the gem check. When coins are short, a conversion offer spends
	/// all current coins plus shortfall / exchangeRate gems, rounded down by integer division.
	/// Example: price 500, 200 coins, rate 100 gives 3 gems. The button's listeners are replaced
	/// each time, so it only ever confirms the latest offer.
	/// </summary>
	public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
	{
		if (GameConstan.GetCoin() < DecoratePizzaData.PriceCoin[index - 1])
		{
			int coinConvert = GameConstan.GetCoin();
			int gemConvert = (DecoratePizzaData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
			PopupConvert.txtCoin.text = coinConvert.ToString();
			PopupConvert.txtGem.text = gemConvert.ToString();
			btnBuyConvert.onClick.RemoveAllListeners();
			btnBuyConvert.onClick.AddListener(delegate
			{
				BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
				PopupConvert.Close();
			});
			PopupConvert.gameObject.SetActive(true);
			return;
		}
		// When gems are short, the store prompt opens and the IAP state records that it came from
		// the customization screen.
		if (GameConstan.GetGem() < DecoratePizzaData.PriceGem[index - 1])
		{
			GameSetting.ShowConfirmIAP(true);
			IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
			return;
		}
		GameConstan.AddCoin(-DecoratePizzaData.PriceCoin[index - 1], true);
		GameConstan.AddGem(-DecoratePizzaData.PriceGem[index - 1], true);
		UnityAnalyticsManager.Coin_spending_customization(DecoratePizzaData.PriceCoin[index - 1]);
		UnityAnalyticsManager.Whisk_spending_customization(DecoratePizzaData.PriceGem[index - 1]);
		UnityAnalyticsManager.Coin_spending(DecoratePizzaData.PriceCoin[index - 1]);
		UnityAnalyticsManager.Whisk_spending(DecoratePizzaData.PriceGem[index - 1]);
		UnityAnalyticsManager.Decoration_made(7);
		// Marks the item as owned under nameKey + index, the same key form that ClickDecoratePizza
		// reads with GetValues.
		DecoratePizzaData.SetValues(nameKey + string.Empty + index, 1);
		obj.SetActive(true);
		obj.GetComponent<Image>().enabled = true;
		obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
		txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
		string keyItem = nameKey + string.Empty + index;
		// Stores the end time (now plus TimeWait hours) as text under "Dem7" + key;
		// ClickDecoratePizza finds this key to show the countdown icon.
		PlayerPrefs.SetString("Dem7" + keyItem, DateTime.Now.AddHours(DecoratePizzaData.TimeWait[index - 1]).ToString());
		// The slot object is expected to hold its button (with ClickDecoratePizza) at child 0 and
		// its countdown (with CountTimeDecorate) at child 1.
		obj.transform.GetChild(1).gameObject.SetActive(true);
		obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = keyItem;
		obj.transform.GetChild(0).GetComponent<ClickDecoratePizza>().SetPositionButtonDecorate();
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
		// Refreshes the slot held in the static instance, which belongs to whichever
		// ClickDecoratePizza ran Awake last.
		ClickDecoratePizza.instance.RefeshItem();
		DecoratePizzaData.AddLevelDecorate(1);
		Close();
	}

	/// <summary>
	/// Called from the conversion button. Balances are checked again when the button is clicked,
	/// because they may have changed since the offer was built; if either is now too low, the store
	/// prompt opens instead. Otherwise it repeats the purchase steps of CheckPriceItem using the
	/// converted amounts.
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
			UnityAnalyticsManager.Decoration_made(7);
			DecoratePizzaData.SetValues(nameKey + string.Empty + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
			txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
			string text = nameKey + string.Empty + index;
			PlayerPrefs.SetString("Dem7" + text, DateTime.Now.AddHours(DecoratePizzaData.TimeWait[index - 1]).ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = text;
			obj.transform.GetChild(0).GetComponent<ClickDecoratePizza>().SetPositionButtonDecorate();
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
			ClickDecoratePizza.instance.RefeshItem();
			DecoratePizzaData.AddLevelDecorate(1);
			Close();
		}
		else
		{
			GameSetting.ShowConfirmIAP(true);
		}
	}

	/// <summary>
	/// Price display is decided by steps that overwrite each other: a zero coin price shows gems, a
	/// zero gem price shows coins, and both zero shows the coin group as "Free". Owned items hide
	/// their whole price row. Example: coin 0 and gem 0 passes through all three steps and ends
	/// showing "Free".
	/// </summary>
	public void LoadInforItem(string nameKey, string nameImage)
	{
		for (int i = 0; i < 3; i++)
		{
			ListImageItem[i].sprite = LoadSprite(nameImage + string.Empty + (i + 1));
		}
		for (int j = 0; j < 3; j++)
		{
			if (DecoratePizzaData.PriceCoin[j] == 0)
			{
				groupCoin[j].SetActive(false);
				groupGem[j].SetActive(true);
				txtPriceGem[j].text = DecoratePizzaData.PriceGem[j].ToString();
			}
			if (DecoratePizzaData.PriceGem[j] == 0)
			{
				groupCoin[j].SetActive(true);
				groupGem[j].SetActive(false);
				txtPriceCoin[j].text = DecoratePizzaData.PriceCoin[j].ToString();
			}
			if (DecoratePizzaData.PriceGem[j] == 0 && DecoratePizzaData.PriceCoin[j] == 0)
			{
				groupCoin[j].SetActive(true);
				txtPriceCoin[j].text = "Free";
			}
			if (DecoratePizzaData.GetValues(nameKey + string.Empty + (j + 1)) > 0)
			{
				groupCoin[j].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				groupCoin[j].transform.parent.gameObject.SetActive(true);
			}
		}
		// Marks the stored selection; 0 means the default sprite is in use.
		for (int k = 0; k < 4; k++)
		{
			if (k == DecoratePizzaData.GetImageUse(nameKey))
			{
				check[k].SetActive(true);
			}
			else
			{
				check[k].SetActive(false);
			}
		}
	}

	public Sprite LoadSprite(string name)
	{
		Sprite value = null;
		try
		{
			GameSetting.listPizza.TryGetValue(name, out value);
		}
		catch (Exception)
		{
		}
		return value;
	}

	/// <summary>
	/// Pops the image to 1.2 scale and back, 0.2 seconds each way, using estimated time so it also
	/// runs while paused.
	/// </summary>
	private void ScaleImageBuyDone(Image img)
	{
		LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete((Action)delegate
		{
			LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
		});
	}

	public void ClickUseItem(int idItem)
	{
		switch (_typeName)
		{
		case Decorate_Type.LeftCounter:
			CheckItemToUse(idItem, _leftCounter, DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse(idItem, _rightCounter, DecoratePizzaData._nameFood, DecoratePizzaData._nameFood);
			break;
		case Decorate_Type.Table:
			CheckItemToUse(idItem, _table, DecoratePizzaData._nameTable, DecoratePizzaData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse(idItem, _flower, DecoratePizzaData._nameTree, DecoratePizzaData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse(idItem, _machine, DecoratePizzaData._namePicture, DecoratePizzaData._namePicture);
			break;
		}
	}

	/// <summary>
	/// Id 0 restores the default sprite, or hides the image if that sprite is missing, and stores
	/// selection 0. Ids 1 to 3 apply only when owned; any other id does nothing.
	/// </summary>
	private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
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
			for (int j = 0; j < 4; j++)
			{
				if (j == 0)
				{
					check[j].SetActive(true);
					DecoratePizzaData.SetImageUse(nameKey, 0);
				}
				else
				{
					check[j].SetActive(false);
				}
			}
			break;
		case 1:
		case 2:
		case 3:
			if (DecoratePizzaData.GetValues(nameKey + id) <= 0)
			{
				break;
			}
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
			for (int i = 0; i < 4; i++)
			{
				if (i == id)
				{
					check[i].SetActive(true);
					DecoratePizzaData.SetImageUse(nameKey, i);
				}
				else
				{
					check[i].SetActive(false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Returns the category's enum hash code plus 0, 5, 10 and so on up to 35, depending on which
	/// food manager instance is found first in this check order, or 0 when none exists.
	/// </summary>
	private int GetIDPN()
	{
		if (FoodManage.instance != null)
		{
			return _typeName.GetHashCode();
		}
		if (FoodManager8.intance != null)
		{
			return _typeName.GetHashCode() + 5;
		}
		if (FoodManage4.instance != null)
		{
			return _typeName.GetHashCode() + 10;
		}
		if (FoodManage1.instance != null)
		{
			return _typeName.GetHashCode() + 15;
		}
		if (FoodManage2.instance != null)
		{
			return _typeName.GetHashCode() + 20;
		}
		if (FoodManager7.intance != null)
		{
			return _typeName.GetHashCode() + 25;
		}
		if (FoodManager6.instance != null)
		{
			return _typeName.GetHashCode() + 30;
		}
		if (FoodManager5.instance != null)
		{
			return _typeName.GetHashCode() + 35;
		}
		return 0;
	}

	public void UpdateCoinGem()
	{
		txtCoin.text = GameConstan.GetCoin().ToString();
		txtGem.text = GameConstan.GetGem().ToString();
	}
}
