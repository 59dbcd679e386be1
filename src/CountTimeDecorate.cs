/*
 * Shows and runs the countdown for one purchased decoration, then applies the decoration when the
 * time is up. While the object is active, a one-second repeating timer does three things: it picks
 * a save-key prefix from whichever food manager singleton exists, reads the stored ready time, and
 * writes the remaining time into txtTime. If no ready time is stored, the item is recorded as in
 * use, the object hides and the timer stops. If the time has passed, the same happens, and it also
 * refreshes the shop item, may show a finished box and updates decoration progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountTimeDecorate : MonoBehaviour
{
	public Text txtTime;
	/// <summary>
	/// Decoration name followed by a one-digit item number, assigned by the purchase code. It
	/// completes the save key and is split apart in DeleteKeyCountTime.
	/// </summary>
	public string nameKey;
	/// <summary>
	/// Full PlayerPrefs key of the ready time, kept so FinishCountTime can delete the same key.
	/// </summary>
	private string key;
	public Decorate_Type _type_decorate;
	public Button imgBox;
	/// <summary>
	/// Hidden for non-table decorations, or given the table's default sprite, when the finished box
	/// appears.
	/// </summary>
	[SerializeField]
	private Image imgParent;
	private void OnEnable()
	{
		// Ticks right away and then once a second. Every exit path below cancels the timer by this
		// same method name.
		InvokeRepeating("CountDownTimeFirst", 0f, 1f);
	}
	private void Start()
	{
	}
	private void CountDownTimeFirst()
	{
		// Only the first existing manager singleton decides the prefix, so the branch order
		// matters if several exist.
		if (FoodManage.instance)
		{
			key = "Dem1" + nameKey;
			// A missing key means no countdown is pending, so the item is marked in use and the
			// timer stops at once.
			if (!PlayerPrefs.HasKey("Dem1" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManage1.instance)
		{
			key = "Dem4" + nameKey;
			if (!PlayerPrefs.HasKey("Dem4" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManage2.instance)
		{
			key = "Dem5" + nameKey;
			if (!PlayerPrefs.HasKey("Dem5" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManage4.instance)
		{
			key = "Dem3" + nameKey;
			if (!PlayerPrefs.HasKey("Dem3" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManager5.instance)
		{
			key = "Dem8" + nameKey;
			if (!PlayerPrefs.HasKey("Dem8" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManager6.instance)
		{
			key = "Dem7" + nameKey;
			if (!PlayerPrefs.HasKey("Dem7" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManager7.intance)
		{
			key = "Dem6" + nameKey;
			if (!PlayerPrefs.HasKey("Dem6" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManager8.intance)
		{
			key = "Dem2" + nameKey;
			if (!PlayerPrefs.HasKey("Dem2" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		else if (FoodManager9.instance)
		{
			key = "Dem9" + nameKey;
			if (!PlayerPrefs.HasKey("Dem9" + nameKey))
			{
				DeleteKeyCountTime();
				gameObject.SetActive(false);
				CancelInvoke("CountDownTimeFirst");
				return;
			}
		}
		string str, str2, str3;
		// The string was produced by DateTime.ToString() at purchase time, and Parse reads it with
		// the current culture.
		DateTime dateTime = DateTime.Parse(PlayerPrefs.GetString(key));
		// Rebuilds the time from its parts, which drops any fraction of a second.
		DateTime dateTime2 = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
		TimeSpan timeSpan = dateTime2 - DateTime.Now;
		int hours = timeSpan.Hours;
		// Whole days are folded into the hour count. For example, 1 day 2 hours 5 minutes 3
		// seconds gives 26 hours and displays as 26:05:03.
		int num = timeSpan.Days * 24;
		int num2 = hours + num;
		str3 = num2.ToString();
		// Minutes and seconds are padded to two digits, so 7 becomes 07.
		if (timeSpan.Minutes >= 10)
		{
			int minutes = timeSpan.Minutes;
			str2 = minutes.ToString();
		}
		else
		{
			str2 = "0" + timeSpan.Minutes;
		}
		if (timeSpan.Seconds >= 10)
		{
			str = timeSpan.Seconds.ToString();
		}
		else
		{
			str = "0" + timeSpan.Seconds;
		}
		// Under one hour the hour part is left out, for example 05:03.
		if (num2 > 0)
		{
			txtTime.text = string.Concat(new string[]
			{
				str3,
				":",
				str2,
				":",
				str
			});
		}
		else
		{
			txtTime.text = str2 + ":" + str;
		}
		// The countdown ends when every part reaches zero, or when any part goes negative once the
		// ready time has passed.
		if (num2 == 0 && timeSpan.Minutes == 0 && timeSpan.Seconds == 0)
		{
			FinishCountTime();
		}
		else if (num2 < 0 || timeSpan.Minutes < 0 || timeSpan.Seconds < 0)
		{
			FinishCountTime();
		}
	}
	private void FinishCountTime()
	{
		// During the tutorial, finishing a decoration also completes the tutorial and stores its
		// completion flag.
		if (TutorialDecorate.isTutorial)
		{
			TutorialDecorate.instance.FinishTutorialDecorate();
			PlayerPrefs.SetInt("TutorialLevel7", 1);
		}
		// Records the item as in use, then hides this counter and stops its timer before the shop
		// item is refreshed.
		DeleteKeyCountTime();
		gameObject.SetActive(false);
		CancelInvoke("CountDownTimeFirst");
		RefreshItem();
		// The finished box appears half a second later, and the stored ready time is removed, only
		// while GameSetting.isDecorate is set.
		if (GameSetting.isDecorate)
		{
			Invoke("ShowBoxDoneDecorate", 0.5f);
			PlayerPrefs.DeleteKey(key);
		}
		if (UIDecorateControl.instace)
		{
			UIDecorateControl.instace.UpdatePercent();
		}
	}
	/// <summary>
	/// Prepares the parent image and shows the clickable box. Clicking it plays the completion
	/// effect for this decoration type and hides the box.
	/// </summary>
	private void ShowBoxDoneDecorate()
	{
		if (_type_decorate != Decorate_Type.Table)
		{
			imgParent.enabled = false;
		}
		else
		{
			LoadImageTable();
		}
		imgBox.gameObject.SetActive(true);
		imgBox.onClick.AddListener(delegate
		{
			UIDecorateControl.instace.RunEffectDecorateDone(_type_decorate);
			imgBox.gameObject.SetActive(false);
		});
	}
	/// <summary>
	/// Splits nameKey into a name and its last character and stores that number as the in-use item;
	/// for example, "table2" gives "table" and 2. Names of one character or less are ignored.
	/// Because int.Parse reads the last character, it must be a digit.
	/// </summary>
	private void DeleteKeyCountTime()
	{
		if (nameKey.Length <= 1)
		{
			return;
		}
		string text = nameKey;
		int length = text.Length;
		string strNumber = text.Substring(length - 1);
		string strKey = text.Substring(0, length - 1);
		SetImageToUse(strKey, strNumber);
	}
	/// <summary>
	/// Writes the in-use item to the data class of the current restaurant, chosen by the same kind
	/// of singleton checks as the key prefix.
	/// </summary>
	private void SetImageToUse(string strKey, string strNumber)
	{
		if (FoodManage.instance)
		{
			DecorateBurgerData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManager8.intance)
		{
			DecorateCakeData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManage4.instance)
		{
			DecorateSushiData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManage1.instance)
		{
			DecorateMexicanData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManage2.instance)
		{
			DecorateDonutData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManager7.intance)
		{
			DecorateSubwayData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManager6.instance)
		{
			DecoratePizzaData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManager5.instance)
		{
			DecorateSeafoodData.SetImageUse(strKey, int.Parse(strNumber));
		}
		else if (FoodManager9.instance)
		{
			DecorateCreamData.SetImageUse(strKey, int.Parse(strNumber));
		}
	}
	/// <summary>
	/// Asks the first existing decorate click handler to recheck its state.
	/// </summary>
	private void RefreshItem()
	{
		if (ClickDecorateBurger.instance)
		{
			ClickDecorateBurger.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateCake.instance)
		{
			ClickDecorateCake.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateSushi.instance)
		{
			ClickDecorateSushi.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateMexican.instance)
		{
			ClickDecorateMexican.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateDonut.instance)
		{
			ClickDecorateDonut.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateSubway.instance)
		{
			ClickDecorateSubway.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecoratePizza.instance)
		{
			ClickDecoratePizza.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateSeafood.instance)
		{
			ClickDecorateSeafood.instance.CheckPercentCoinGemAll();
		}
		else if (ClickDecorateCream.instance)
		{
			ClickDecorateCream.instance.CheckPercentCoinGemAll();
		}
	}
	/// <summary>
	/// Puts the table's default sprite, index 0, on the parent image, taken from the current
	/// restaurant's sprite list.
	/// </summary>
	private void LoadImageTable()
	{
		string text = string.Empty;
		if (FoodManage.instance)
		{
			text = DecorateBurgerData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listBurger, text);
		}
		else if (FoodManage1.instance)
		{
			text = DecorateMexicanData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listMexican, text);
		}
		else if (FoodManage2.instance)
		{
			text = DecorateDonutData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listDonut, text);
		}
		else if (FoodManage4.instance)
		{
			text = DecorateSushiData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listSushi, text);
		}
		else if (FoodManager5.instance)
		{
			text = DecorateSeafoodData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listSeafood, text);
		}
		else if (FoodManager6.instance)
		{
			text = DecoratePizzaData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listPizza, text);
		}
		else if (FoodManager7.intance)
		{
			text = DecorateSubwayData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listSubway, text);
		}
		else if (FoodManager8.intance)
		{
			text = DecorateCakeData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listCake, text);
		}
		else if (FoodManager9.instance)
		{
			text = DecorateCreamData._nameTable + "0";
			imgParent.sprite = LoadSprite(GameSetting.listCream, text);
		}
	}

	/// <summary>
	/// Looks up a sprite by name. A missing name, or any exception such as a null dictionary, gives
	/// null.
	/// </summary>
	public Sprite LoadSprite(System.Collections.Generic.Dictionary<string, Sprite> listImage, string name)
	{
		Sprite result = null;
		try
		{
			listImage.TryGetValue(name, out result);
			return result;
		}
		catch (Exception)
		{
		}
		return result;
	}

}
