/*
 * Runs the burger restaurant's decoration shop popup for one decoration type. On opening, it
 * animates in, fills three item slots with sprites, prices and ownership from DecorateBurgerData,
 * and shows the balances. Buying either pays coins and gems directly or, when coins are short,
 * offers a conversion popup. Both paths mark the item owned, place its sprite on the scene object,
 * store a ready time under the "Dem1" prefix and enable that object's CountTimeDecorate, which
 * finishes the decoration later. Choosing an owned item, or the default at index 0, switches the
 * scene sprite and saves the choice.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class DecorateBurger : MonoBehaviour
{
	/// <summary>
	/// The most recently enabled popup, set in OnEnable.
	/// </summary>
	public static DecorateBurger instance;
	/// <summary>
	/// Returns the hash code of the decoration type plus a per-restaurant offset in steps of 5, or
	/// 0 when none of the listed managers exists.
	/// </summary>
	private int GetIDPN()
	{
		if (FoodManage.instance)
		{
			return this._typeName.GetHashCode();
		}
		if (FoodManager8.intance)
		{
			return this._typeName.GetHashCode() + 5;
		}
		if (FoodManage4.instance)
		{
			return this._typeName.GetHashCode() + 10;
		}
		if (FoodManage1.instance)
		{
			return this._typeName.GetHashCode() + 15;
		}
		if (FoodManage2.instance)
		{
			return this._typeName.GetHashCode() + 20;
		}
		if (FoodManager7.intance)
		{
			return this._typeName.GetHashCode() + 25;
		}
		if (FoodManager6.instance)
		{
			return this._typeName.GetHashCode() + 30;
		}
		if (FoodManager5.instance)
		{
			return this._typeName.GetHashCode() + 35;
		}
		return 0;
	}
	private void OnEnable()
	{
		DecorateBurger.instance = this;
		// Resets the scale, pops to startScale with a bounce, then settles to realScale while the
		// dark backdrop fades in from transparent. SetUpdate(true) keeps these tweens running when
		// the time scale is zero.
		base.transform.localScale = Vector3.one;
		this.imgBlack.gameObject.SetActive(true);
		GameSupportUI.OnSetAlphaImage(this.imgBlack, 0f);
		base.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
		{
			base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
			this.imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
		});
		// Slots and balances are refreshed every time the popup opens.
		this.CreatListItem();
		this.UpdateCoinGem();
		SoundManager.instance.SoundButtonClick();
	}
	private void Start()
	{
		// Only logs the names of the child buttons.
		Button[] componentsInChildren = base.transform.GetComponentsInChildren<Button>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Debug.Log("按钮=" + componentsInChildren[i].name);
		}
	}
	public void Close()
	{
		// The backdrop hides at once, and the popup deactivates when the shrink tween ends.
		this.imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}
	public void CreatListItem()
	{
		// The ownership key prefix and the thumbnail prefix differ for some types; for example,
		// tables list "chair" sprites.
		switch (this._typeName)
		{
		case Decorate_Type.LeftCounter:
			this.LoadInforItem(DecorateBurgerData._nameCar, DecorateBurgerData._nameCar);
			break;
		case Decorate_Type.RightCounter:
			this.LoadInforItem(DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
			break;
		case Decorate_Type.Flower:
			this.LoadInforItem(DecorateBurgerData._nameFlower, "flower");
			break;
		case Decorate_Type.Table:
			this.LoadInforItem(DecorateBurgerData._nameTable, "chair");
			break;
		case Decorate_Type.Machine:
			this.LoadInforItem(DecorateBurgerData._nameMachine, "machine");
			break;
		}
	}
	/// <summary>
	/// indexItem is 1-based, so item 1 uses array slot 0.
	/// </summary>
	public void ClickBuyItem(int indexItem)
	{
		IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
		switch (this._typeName)
		{
		case Decorate_Type.LeftCounter:
			this.CheckPriceItem(indexItem, DecorateBurgerData._nameCar, this._leftCounter, DecorateBurgerData._nameCar);
			break;
		case Decorate_Type.RightCounter:
			this.CheckPriceItem(indexItem, DecorateBurgerData._nameChar, this._rightCounter, DecorateBurgerData._nameChar);
			break;
		// The placed object uses "flow" sprites, not the "flower" thumbnails shown in the list.
		case Decorate_Type.Flower:
			this.CheckPriceItem(indexItem, DecorateBurgerData._nameFlower, this._flower, "flow");
			break;
		case Decorate_Type.Table:
			this.CheckPriceItem(indexItem, DecorateBurgerData._nameTable, this._table, "table");
			break;
		case Decorate_Type.Machine:
			this.CheckPriceItem(indexItem, DecorateBurgerData._nameMachine, this._machine, "machine");
			break;
		}
		SoundManager.instance.SoundButtonClick();
	}
	public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
	{
		// Coins are checked first. When coins are short, the popup offers to spend all current
		// coins plus gems for the rest, using integer division. For example, a price of 500 with
		// 200 coins and exchangeRate 10 gives 30 gems.
		if (GameConstan.GetCoin() < DecorateBurgerData.PriceCoin[index - 1])
		{
			Debug.Log("点击金币购买");
			int coinConvert = GameConstan.GetCoin();
			int gemConvert = (DecorateBurgerData.PriceCoin[index - 1] - GameConstan.GetCoin()) / GameConstan.exchangeRate;
			this.PopupConvert.txtCoin.text = coinConvert.ToString();
			this.PopupConvert.txtGem.text = gemConvert.ToString();
			// Clearing the listeners first means the convert button only buys the most recently
			// clicked item.
			this.btnBuyConvert.onClick.RemoveAllListeners();
			this.btnBuyConvert.onClick.AddListener(delegate
			{
				this.BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
				this.PopupConvert.Close();
			});
			this.PopupConvert.gameObject.SetActive(true);
			return;
		}
		// With enough coins but too few gems, the IAP confirmation is shown instead.
		if (GameConstan.GetGem() < DecorateBurgerData.PriceGem[index - 1])
		{
			Debug.Log("点击搅拌器购买");
			GameSetting.ShowConfirmIAP(true);
			return;
		}
		Debug.Log("点击购买");
		UnityAnalyticsManager.Coin_spending_customization(DecorateBurgerData.PriceCoin[index - 1]);
		UnityAnalyticsManager.Whisk_spending_customization(DecorateBurgerData.PriceGem[index - 1]);
		UnityAnalyticsManager.Decoration_made(1);
		// The full list price is taken in both currencies.
		GameConstan.AddCoin(-DecorateBurgerData.PriceCoin[index - 1], true);
		GameConstan.AddGem(-DecorateBurgerData.PriceGem[index - 1], true);
		UnityAnalyticsManager.Coin_spending(DecorateBurgerData.PriceCoin[index - 1]);
		UnityAnalyticsManager.Whisk_spending(DecorateBurgerData.PriceGem[index - 1]);
		// Ownership is saved under the name plus the 1-based number, for example "table2".
		DecorateBurgerData.SetValues(nameKey + string.Empty + index, 1);
		obj.SetActive(true);
		obj.GetComponent<Image>().enabled = true;
		obj.GetComponent<Image>().sprite = this.LoadSprite(nameImage + string.Empty + index);
		this.txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
		string text = nameKey + string.Empty + index;
		// The ready time is now plus this item's TimeWait hours. CountTimeDecorate parses it from
		// this key to run the countdown.
		string strKey = "Dem1" + text;
		DateTime now = System.DateTime.Now;
		now = now.AddHours((double)DecorateBurgerData.TimeWait[index - 1]);
		PlayerPrefs.SetString(strKey, now.ToString());
		// Child 1 of the scene object holds the countdown and child 0 the click handler. The
		// countdown builds its key from the nameKey set here.
		obj.transform.GetChild(1).gameObject.SetActive(true);
		obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = text;
		obj.transform.GetChild(0).GetComponent<ClickDecorateBurger>().SetPositionButtonDecorate();
		this.groupGem[index - 1].SetActive(false);
		this.groupCoin[index - 1].SetActive(false);
		this.ScaleImageBuyDone(this.ListImageItem[index - 1]);
		// check has four entries, with 0 for the default. The bought item is marked here, but
		// saving it as in use is left to the end of the countdown.
		for (int num = 0; num < 4; num++)
		{
			if (num == index)
			{
				this.check[num].SetActive(true);
			}
			else
			{
				this.check[num].SetActive(false);
			}
		}
		SoundManager.instance.Sound_Buy_Decorate();
		// The tutorial advances to step 3 here and to step 2 in BuySuccess.
		if (TutorialDecorate.isTutorial)
		{
			TutorialDecorate.instance.SetStep(3);
		}
		ClickDecorateBurger.instance.RefeshItem();
		DecorateBurgerData.AddLevelDecorate(1);
		this.Close();
	}
	/// <summary>
	/// Runs when the convert popup is confirmed. Balances are checked again because they may have
	/// changed since the popup opened, and the coin and gem amounts computed then are charged
	/// instead of the list price. Otherwise it finishes the purchase the same way CheckPriceItem
	/// does.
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
			UnityAnalyticsManager.Decoration_made(1);
			DecorateBurgerData.SetValues(nameKey + string.Empty + index, 1);
			obj.SetActive(true);
			obj.GetComponent<Image>().enabled = true;
			obj.GetComponent<Image>().sprite = this.LoadSprite(nameImage + string.Empty + index);
			this.txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
			string text = nameKey + string.Empty + index;
			string strKey = "Dem1" + text;
			DateTime now = System.DateTime.Now;
			now = now.AddHours((double)DecorateBurgerData.TimeWait[index - 1]);
			PlayerPrefs.SetString(strKey, now.ToString());
			obj.transform.GetChild(1).gameObject.SetActive(true);
			obj.transform.GetChild(1).GetComponent<CountTimeDecorate>().nameKey = text;
			obj.transform.GetChild(0).GetComponent<ClickDecorateBurger>().SetPositionButtonDecorate();
			this.groupGem[index - 1].SetActive(false);
			this.groupCoin[index - 1].SetActive(false);
			this.ScaleImageBuyDone(this.ListImageItem[index - 1]);
			for (int num = 0; num < 4; num++)
			{
				if (num == index)
				{
					this.check[num].SetActive(true);
				}
				else
				{
					this.check[num].SetActive(false);
				}
			}
			SoundManager.instance.Sound_Buy_Decorate();
			if (TutorialDecorate.isTutorial)
			{
				TutorialDecorate.instance.SetStep(2);
			}
			ClickDecorateBurger.instance.RefeshItem();
			DecorateBurgerData.AddLevelDecorate(1);
			this.Close();
			return;
		}
		// If there is not enough even for the converted amounts, the IAP confirmation is shown.
		GameSetting.ShowConfirmIAP(true);
	}
	/// <summary>
	/// Fills the three shop slots: thumbnails nameImage1 to nameImage3, price groups, ownership and
	/// the in-use mark.
	/// </summary>
	public void LoadInforItem(string nameKey, string nameImage)
	{
		for (int i = 0; i < 3; i++)
		{
			this.ListImageItem[i].sprite = this.LoadSprite(nameImage + string.Empty + (i + 1));
		}
		for (int j = 0; j < 3; j++)
		{
			// Later checks override earlier ones. A gem-only price shows gems, a coin-only price
			// shows coins, and a free item shows the gem group with localized text instead of a
			// number.
			if (DecorateBurgerData.PriceCoin[j] == 0)
			{
				this.groupCoin[j].SetActive(false);
				this.groupGem[j].SetActive(true);
				this.txtPriceGem[j].text = DecorateBurgerData.PriceGem[j].ToString();
			}
			if (DecorateBurgerData.PriceGem[j] == 0)
			{
				this.groupCoin[j].SetActive(true);
				this.groupGem[j].SetActive(false);
				this.txtPriceCoin[j].text = DecorateBurgerData.PriceCoin[j].ToString();
			}
			if (DecorateBurgerData.PriceGem[j] == 0 && DecorateBurgerData.PriceCoin[j] == 0)
			{
				this.groupGem[j].SetActive(true);
				this.groupCoin[j].SetActive(false);
				this.txtPriceGem[j].text = LocalizationText.GetText("ui_138");
			}
            // Owned items hide the parent of their price group.
            if (DecorateBurgerData.GetValues(nameKey + string.Empty + (j + 1)) > 0)
			{
				this.groupCoin[j].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				this.groupCoin[j].transform.parent.gameObject.SetActive(true);
			}
		}
		// The mark goes on the saved in-use index, where 0 means the default item.
		for (int k = 0; k < 4; k++)
		{
			if (k == DecorateBurgerData.GetImageUse(nameKey))
			{
				this.check[k].SetActive(true);
			}
			else
			{
				this.check[k].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Looks up burger sprites by name. A missing name or any exception gives null.
	/// </summary>
	public Sprite LoadSprite(string name)
	{
		Sprite result = null;
		try
		{
			GameSetting.listBurger.TryGetValue(name, out result);
			return result;
		}
		catch (Exception)
		{
		}
		return result;
	}
	private void ScaleImageBuyDone(Image img)
	{
		// Pops the image to 1.2 and back, 0.2 seconds each way. Estimated time keeps the tween
		// running when the time scale is zero.
		LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(delegate
		{
			LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
		});
	}
	/// <summary>
	/// idItem 0 picks the default, and 1 to 3 pick a bought item.
	/// </summary>
	public void ClickUseItem(int idItem)
	{
		switch (this._typeName)
		{
		case Decorate_Type.LeftCounter:
			this.CheckItemToUse(idItem, this._leftCounter, DecorateBurgerData._nameCar, DecorateBurgerData._nameCar);
			break;
		case Decorate_Type.RightCounter:
			this.CheckItemToUse(idItem, this._rightCounter, DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
			break;
		case Decorate_Type.Flower:
			this.CheckItemToUse(idItem, this._flower, DecorateBurgerData._nameFlower, "flow");
			break;
		case Decorate_Type.Table:
			this.CheckItemToUse(idItem, this._table, DecorateBurgerData._nameTable, "table");
			break;
		case Decorate_Type.Machine:
			this.CheckItemToUse(idItem, this._machine, DecorateBurgerData._nameMachine, "machine");
			break;
		}
	}
	private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
	{
		// For the default, uses sprite index 0 if one exists, otherwise hides the image, and saves
		// 0 as in use.
		if (id == 0)
		{
			if (this.LoadSprite(nameImageLoad + id) == null)
			{
				obj.GetComponent<Image>().enabled = false;
			}
			else
			{
				obj.GetComponent<Image>().sprite = this.LoadSprite(nameImageLoad + id);
			}
			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					this.check[i].SetActive(true);
					DecorateBurgerData.SetImageUse(nameKey, 0);
				}
				else
				{
					this.check[i].SetActive(false);
				}
			}
			return;
		}
		// Ids above 3 are ignored.
		if (id - 1 > 2)
		{
			return;
		}
        // Items that are not owned are ignored.
        if (DecorateBurgerData.GetValues(nameKey + id) <= 0)
		{
			return;
		}
		obj.GetComponent<Image>().enabled = true;
		obj.GetComponent<Image>().sprite = this.LoadSprite(nameImageLoad + id);
		for (int j = 0; j < 4; j++)
		{
			if (j == id)
			{
				this.check[j].SetActive(true);
				DecorateBurgerData.SetImageUse(nameKey, j);
			}
			else
			{
				this.check[j].SetActive(false);
			}
		}
	}
	[SerializeField]
	private Image imgBlack;
	/// <summary>
	/// Three slots indexed by item number minus one, the same as the price texts and groups.
	/// </summary>
	public Image[] ListImageItem;
	public Text[] txtPriceCoin;
	public Text[] txtPriceGem;
	public GameObject[] groupCoin;
	public GameObject[] groupGem;
	/// <summary>
	/// Four marks: index 0 for the default and 1 to 3 for the slots.
	/// </summary>
	public GameObject[] check;
	public Decorate_Type _typeName;
	public GameObject _leftCounter;
	public GameObject _rightCounter;
	public GameObject _table;
	public GameObject _flower;
	public GameObject _machine;
	private string nameImage;
	public GameObject popupBuyTime;
	/// <summary>
	/// Popup offering coins plus converted gems when coins are short.
	/// </summary>
	public ConvertDecorate PopupConvert;
	public Button btnBuyConvert;
	private bool isLock;
	public Text txtCoin;
	public Text txtGem;
	/// <summary>
	/// Shows the current coin and gem balances.
	/// </summary>
	public void UpdateCoinGem()
	{
		this.txtCoin.text = GameConstan.GetCoin().ToString();
		this.txtGem.text = GameConstan.GetGem().ToString();
	}
}
