/*
 * Runs a shop popup for one decoration slot, chosen by _typeName, where the player buys, or
 * switches between, three item variants. OnEnable plays the opening animation, fills the item list
 * from DecorateSeafoodData prices and saved state, and shows the balances. A buy click passes
 * through ClickBuyItem to CheckPriceItem. That method either opens a coin-to-gem conversion popup
 * whose button later calls BuySuccess, asks for an in-app purchase, or completes the purchase at
 * once. A completed purchase saves ownership and a wait timestamp, updates the slot object in the
 * scene, and closes the popup.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DecorateSeafood : MonoBehaviour
{
	public static DecorateSeafood instance;

	public Decorate_Type _typeName;

	[SerializeField]
	private Image imgBlack;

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

	private bool isLock;

	public Text txtCoin;

	public Text txtGem;

	/// <summary>
	/// Also sets the shared instance. The tweens use independent update so the popup still animates
	/// while Time.timeScale is 0.
	/// </summary>
	private void OnEnable()
	{
		instance = this;
		base.transform.localScale = Vector3.one;
		imgBlack.gameObject.SetActive(true);
		// The overlay starts fully transparent so the fade in the completion callback can bring it
		// up to fadeAmount.
		GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
		base.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
				imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(isIndependentUpdate: true);
			});
		// The list is filled on every open, because _typeName may change between openings.
		CreatListItem();
		UpdateCoinGem();
		SoundManager.instance.SoundButtonClick();
	}

	private void Start()
	{
	}

	/// <summary>
	/// The overlay hides at once, but the object is deactivated only when the shrink tween
	/// completes.
	/// </summary>
	public void Close()
	{
		imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}

	/// <summary>
	/// For Table and Flower the list thumbnails use the "chair" and "plant" sprite prefixes.
	/// Ownership keys and the sprite placed on purchase still use _nameTable and _nameTree.
	/// </summary>
	public void CreatListItem()
	{
		switch (_typeName)
		{
		case Decorate_Type.LeftCounter:
			LoadInforItem(DecorateSeafoodData._nameBottle, DecorateSeafoodData._nameBottle);
			break;
		case Decorate_Type.RightCounter:
			LoadInforItem(DecorateSeafoodData._nameChar, DecorateSeafoodData._nameChar);
			break;
		case Decorate_Type.Table:
			LoadInforItem(DecorateSeafoodData._nameTable, "chair");
			break;
		case Decorate_Type.Flower:
			LoadInforItem(DecorateSeafoodData._nameTree, "plant");
			break;
		case Decorate_Type.Machine:
			LoadInforItem(DecorateSeafoodData._namePicture, DecorateSeafoodData._namePicture);
			break;
		}
	}

	/// <summary>
	/// indexItem is 1-based (1 to 3), because CheckPriceItem reads price arrays at index - 1 and
	/// builds keys such as "bottle2".
	/// </summary>
	public void ClickBuyItem(int indexItem)
	{
		switch (_typeName)
		{
		case Decorate_Type.Flower:
			CheckPriceItem(indexItem, DecorateSeafoodData._nameTree, _flower, DecorateSeafoodData._nameTree);
			break;
		case Decorate_Type.LeftCounter:
			CheckPriceItem(indexItem, DecorateSeafoodData._nameBottle, _leftCounter, DecorateSeafoodData._nameBottle);
			break;
		case Decorate_Type.RightCounter:
			CheckPriceItem(indexItem, DecorateSeafoodData._nameChar, _rightCounter, DecorateSeafoodData._nameChar);
			break;
		case Decorate_Type.Machine:
			CheckPriceItem(indexItem, DecorateSeafoodData._namePicture, _machine, DecorateSeafoodData._namePicture);
			break;
		case Decorate_Type.Table:
			CheckPriceItem(indexItem, DecorateSeafoodData._nameTable, _table, DecorateSeafoodData._nameTable);
			break;
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
	{
		// When coins fall short, the player can cover the gap by spending every coin they hold
		// plus gems for the remainder. For example, a price of 500 with 320 coins and an
		// exchangeRate of 10 gives (500 - 320) / 10 = 18 gems, because integer division drops any
		// fraction.
		if (GameConstan.GetCoin() < DecorateSeafoodData.PriceCoin[index - 1])
		{
			int coinConvert = GameConstan.GetCoin();
			int gemConvert = (DecorateSeafoodData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
			PopupConvert.txtCoin.text = coinConvert.ToString();
			PopupConvert.txtGem.text = gemConvert.ToString();
			// Old listeners are cleared first, so reopening the conversion popup never stacks
			// several purchase handlers on the one button.
			btnBuyConvert.onClick.RemoveAllListeners();
			btnBuyConvert.onClick.AddListener(delegate
			{
				BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
				PopupConvert.Close();
			});
			PopupConvert.gameObject.SetActive(true);
		}
		else if (GameConstan.GetGem() < DecorateSeafoodData.PriceGem[index - 1])
		{
			GameSetting.ShowConfirmIAP(true);
			IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
		}
		else
		{
			// Both prices are deducted. A price of 0 makes that deduction a no-op.
			GameConstan.AddCoin(-DecorateSeafoodData.PriceCoin[index - 1], true);
			GameConstan.AddGem(-DecorateSeafoodData.PriceGem[index - 1], true);
			UnityAnalyticsManager.Coin_spending_customization(DecorateSeafoodData.PriceCoin[index - 1]);
			UnityAnalyticsManager.Whisk_spending_customization(DecorateSeafoodData.PriceGem[index - 1]);
			UnityAnalyticsManager.Coin_spending(DecorateSeafoodData.PriceCoin[index - 1]);
			UnityAnalyticsManager.Whisk_spending(DecorateSeafoodData.PriceGem[index - 1]);
			UnityAnalyticsManager.Decoration_made(7);
			// Ownership is stored under nameKey + index, for example "table3", which LoadInforItem
			// and CheckItemToUse later read back.
			DecorateSeafoodData.SetValues(nameKey + string.Empty + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
			txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
			string text = nameKey + string.Empty + index;
			// Saves the time when the wait ends (now plus TimeWait hours) as a string. Child 1's
			// CountTimeDecorate receives the same key, so both refer to this entry.
			PlayerPrefs.SetString("Dem8" + text, DateTime.Now.AddHours(DecorateSeafoodData.TimeWait[index - 1]).ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = text;
			obj.transform.GetChild(0).GetComponent<ClickDecorateSeafood>().SetPositionButtonDecorate();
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
			ClickDecorateSeafood.instance.RefeshItem();
			DecorateSeafoodData.AddLevelDecorate(1);
			Close();
		}
	}

	/// <summary>
	/// Runs from the conversion button, possibly well after the popup opened, so it checks again
	/// that the player still has the quoted coin and gem amounts. Otherwise it shows the purchase
	/// prompt and spends nothing.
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
			UnityAnalyticsManager.Decoration_made(8);
			DecorateSeafoodData.SetValues(nameKey + string.Empty + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = LoadSprite(nameImage + string.Empty + index);
			txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
			string text = nameKey + string.Empty + index;
			PlayerPrefs.SetString("Dem8" + text, DateTime.Now.AddHours(DecorateSeafoodData.TimeWait[index - 1]).ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = text;
			obj.transform.GetChild(0).GetComponent<ClickDecorateSeafood>().SetPositionButtonDecorate();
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
			ClickDecorateSeafood.instance.RefeshItem();
			DecorateSeafoodData.AddLevelDecorate(1);
			Close();
		}
		else
		{
			GameSetting.ShowConfirmIAP(true);
		}
	}

	/// <summary>
	/// Each of the three rows gets a sprite and a price label. Slot 0 of the check marks belongs to
	/// the default item, which is why that loop covers four entries.
	/// </summary>
	public void LoadInforItem(string nameKey, string nameImage)
	{
		for (int i = 0; i < 3; i++)
		{
			ListImageItem[i].sprite = LoadSprite(nameImage + string.Empty + (i + 1));
		}
		for (int j = 0; j < 3; j++)
		{
			// The three price checks run in order, so the last check wins when both prices are 0.
			// The first two toggles end with the coin group on, and its label is then set to
			// "Free".
			if (DecorateSeafoodData.PriceCoin[j] == 0)
			{
				groupCoin[j].SetActive(false);
				groupGem[j].SetActive(true);
				txtPriceGem[j].text = DecorateSeafoodData.PriceGem[j].ToString();
			}
			if (DecorateSeafoodData.PriceGem[j] == 0)
			{
				groupCoin[j].SetActive(true);
				groupGem[j].SetActive(false);
				txtPriceCoin[j].text = DecorateSeafoodData.PriceCoin[j].ToString();
			}
			if (DecorateSeafoodData.PriceGem[j] == 0 && DecorateSeafoodData.PriceCoin[j] == 0)
			{
				groupCoin[j].SetActive(true);
				txtPriceCoin[j].text = "Free";
			}
			// Owned items hide the whole price area (groupCoin's parent), not just the coin group.
			if (DecorateSeafoodData.GetValues(nameKey + string.Empty + (j + 1)) > 0)
			{
				groupCoin[j].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				groupCoin[j].transform.parent.gameObject.SetActive(true);
			}
		}
		for (int k = 0; k < 4; k++)
		{
			if (k == DecorateSeafoodData.GetImageUse(nameKey))
			{
				check[k].SetActive(true);
			}
			else
			{
				check[k].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Looks the name up in GameSetting.listSeafood. A missing name or any exception thrown by the
	/// lookup gives null.
	/// </summary>
	public Sprite LoadSprite(string name)
	{
		Sprite value = null;
		try
		{
			GameSetting.listSeafood.TryGetValue(name, out value);
			return value;
		}
		catch (Exception)
		{
			return value;
		}
	}

	private void ScaleImageBuyDone(Image img)
	{
		// Pops the image to 1.2x and back, 0.2 s each way. Estimated time keeps it running while
		// the game is paused.
		LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(useEstimatedTime: true).setOnComplete((Action)delegate
		{
			LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(useEstimatedTime: true);
		});
	}

	public void ClickUseItem(int idItem)
	{
		switch (_typeName)
		{
		case Decorate_Type.LeftCounter:
			CheckItemToUse(idItem, _leftCounter, DecorateSeafoodData._nameBottle, DecorateSeafoodData._nameBottle);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse(idItem, _rightCounter, DecorateSeafoodData._nameChar, DecorateSeafoodData._nameChar);
			break;
		case Decorate_Type.Table:
			CheckItemToUse(idItem, _table, DecorateSeafoodData._nameTable, DecorateSeafoodData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse(idItem, _flower, DecorateSeafoodData._nameTree, DecorateSeafoodData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse(idItem, _machine, DecorateSeafoodData._namePicture, DecorateSeafoodData._namePicture);
			break;
		}
	}

	/// <summary>
	/// id 0 is the default look and is always allowed. If no sprite exists under prefix + "0", the
	/// slot image is simply disabled. Ids 1 to 3 apply only when the item is owned; a click on an
	/// unowned item changes nothing.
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
					DecorateSeafoodData.SetImageUse(nameKey, 0);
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
			if (DecorateSeafoodData.GetValues(nameKey + id) > 0)
			{
				obj.GetComponent<Image>().enabled = true;
				obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
				for (int i = 0; i < 4; i++)
				{
					if (i == id)
					{
						check[i].SetActive(true);
						DecorateSeafoodData.SetImageUse(nameKey, i);
					}
					else
					{
						check[i].SetActive(false);
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// An enum's GetHashCode returns its underlying value, so each food manager gets its own block
	/// of five IDs, offset by 5 per manager. The first manager instance found decides the block,
	/// and 0 is returned when none exists.
	/// </summary>
	private int GetIDPN()
	{
		if ((bool)FoodManage.instance)
		{
			return _typeName.GetHashCode();
		}
		if ((bool)FoodManager8.intance)
		{
			return _typeName.GetHashCode() + 5;
		}
		if ((bool)FoodManage4.instance)
		{
			return _typeName.GetHashCode() + 10;
		}
		if ((bool)FoodManage1.instance)
		{
			return _typeName.GetHashCode() + 15;
		}
		if ((bool)FoodManage2.instance)
		{
			return _typeName.GetHashCode() + 20;
		}
		if ((bool)FoodManager7.intance)
		{
			return _typeName.GetHashCode() + 25;
		}
		if ((bool)FoodManager6.instance)
		{
			return _typeName.GetHashCode() + 30;
		}
		if ((bool)FoodManager5.instance)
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
