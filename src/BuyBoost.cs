/*
 * Runs a small popup that sells three of one boost for 5 gems, picked by the kindBoost string.
 * Players with fewer than 5 gems are sent to the gem shop instead. A purchase goes through only
 * when the player owns none of that boost. It then refreshes that boost's slot through its static
 * instance and updates the gem label on the map's top bar.
 */
using UnityEngine;

public class BuyBoost : MonoBehaviour
{
	public static BuyBoost instance;

	/// <summary>
	/// Matched against "NotFire", "DoubleCoin" and "FastCook"; any other value only closes the
	/// popup.
	/// </summary>
	public string kindBoost;

	[SerializeField]
	private GameObject GemShop;

	private void OnEnable()
	{
		instance = this;
		LeanTween.scale(base.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeOutBack);
	}

	public void ClickBuyBoost()
	{
		SoundManager.instance.SoundButtonClick();
		// Below 5 gems the gem shop opens and this popup is zeroed in scale and hidden, so
		// OnEnable's scale tween replays next time.
		if (GameConstan.GetGem() < 5)
		{
			GemShop.SetActive(value: true);
			base.gameObject.transform.localScale = Vector3.zero;
			base.gameObject.SetActive(value: false);
			return;
		}
		string text = kindBoost;
		string text2 = text;
		if (text2 != null)
		{
			switch (text2)
			{
			case "NotFire":
				// Buys only when none are owned: 7 gems and 0 boosts become 2 gems and 3 boosts.
				// With some already owned, nothing is charged and the popup still closes.
				if (GameConstan.GetNumberNotFire() == 0)
				{
					GameConstan.AddNumberNotFire(3);
					GameConstan.AddGem(-5);
					UnityAnalyticsManager.Whisk_spending(5);
					NotFireBoost.instance.Refresh();
					TopBarMap.instance.txtGems.text = string.Empty + GameConstan.GetGem();
				}
				break;
			case "DoubleCoin":
				if (GameConstan.GetNumberDoubleCoin() == 0)
				{
					GameConstan.AddNumberDoubleCoin(3);
					GameConstan.AddGem(-5);
					UnityAnalyticsManager.Whisk_spending(5);
					BoostDoubleCoin.instance.Refresh();
					TopBarMap.instance.txtGems.text = string.Empty + GameConstan.GetGem();
				}
				break;
			case "FastCook":
				if (GameConstan.GetNumberFastCook() == 0)
				{
					GameConstan.AddNumberFastCook(3);
					GameConstan.AddGem(-5);
					UnityAnalyticsManager.Whisk_spending(5);
					BoostFastCook.instance.Refresh();
					TopBarMap.instance.txtGems.text = string.Empty + GameConstan.GetGem();
				}
				break;
			}
		}
		base.gameObject.SetActive(value: false);
	}

	public void ClosedPopup()
	{
		LeanTween.scale(base.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack)
			.setOnComplete((System.Action)delegate
			{
				base.gameObject.SetActive(value: false);
			});
		SoundManager.instance.SoundButtonClosed();
	}
}
