/*
 * Runs the boost shop panel. It fills its item entries, marks one item as on sale, and hides or
 * destroys itself on close. The static listKindBoost supplies the kinds that OnGetRandomItem picks
 * from, avoiding the kind stored under ITEM_SALE_BOOST. OnShowSales then gives the sale look to
 * every matching item and clears it from all the others.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoostShopControler : MonoBehaviour
{
	public GameObject btnBuy;

	public Text numberHeart;

	public List<ItemBoostShop> listItemBoostShop = new List<ItemBoostShop>();

	private KindBoost randomBoost;

	public static BoostShopControler instance;

	/// <summary>
	/// Static pool of candidate kinds for the sale pick; an empty pool yields KindBoost.None.
	/// </summary>
	public static List<KindBoost> listKindBoost = new List<KindBoost>();

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		// Once is_buy_life is 1, shows the heart count and hides the buy button.
		if (PlayerPrefs.GetInt("is_buy_life") == 1)
		{
			numberHeart.text = string.Empty + GameConstan.GetHeart();
			btnBuy.SetActive(value: false);
		}
	}

	public void OnInitDataItem()
	{
		for (int i = 0; i < listItemBoostShop.Count; i++)
		{
			listItemBoostShop[i].OnInitData();
		}
	}

	public KindBoost OnGetRandomItem()
	{
		if (listKindBoost.Count == 0)
		{
			return KindBoost.None;
		}
		// Before any sale kind has been stored, any kind in the pool may be picked.
		if (!PlayerPrefs.HasKey("ITEM_SALE_BOOST"))
		{
			return listKindBoost[Random.Range(0, listKindBoost.Count)];
		}
		if (listKindBoost.Count == 1)
		{
			return listKindBoost[0];
		}
		// Tries up to 20 random picks for a kind other than the stored one and returns None if all
		// 20 match it. Enum.Parse throws if the stored string is not a KindBoost name.
		int num = 0;
		string @string = PlayerPrefs.GetString("ITEM_SALE_BOOST");
		KindBoost kindBoost = (KindBoost)System.Enum.Parse(typeof(KindBoost), @string);
		while (num < 20)
		{
			randomBoost = listKindBoost[Random.Range(0, listKindBoost.Count)];
			if (randomBoost != kindBoost)
			{
				return randomBoost;
			}
			num++;
		}
		return KindBoost.None;
	}

	public void OnShowSales(KindBoost type)
	{
		for (int i = 0; i < listItemBoostShop.Count; i++)
		{
			if (listItemBoostShop[i].kind_Boost == type)
			{
				listItemBoostShop[i].OnShowSales();
			}
			else
			{
				listItemBoostShop[i].OnHideSales();
			}
		}
	}

	/// <summary>
	/// Shrinks the panel over 0.2 s, then destroys it if it was opened through CallBoostShop and
	/// otherwise just hides it. _callBoostShop is reset at once, while the closure reads it only
	/// when the tween finishes.
	/// </summary>
	public void closeBoostShop()
	{
		SoundManager.instance.SoundButtonClosed();
		LeanTween.scale(base.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack)
			.setOnComplete((System.Action)delegate
			{
				if (GameSetting._callBoostShop)
				{
					Object.Destroy(base.gameObject);
				}
				else
				{
					base.gameObject.SetActive(value: false);
				}
			});
		if ((bool)MapController.instance)
		{
			MapController.instance.isCountTime = true;
			MapController.instance.isShowingHandAnimation = false;
		}
		GameSetting._callBoostShop = false;
	}
}
