/*
 * Runs the boost shop's confirm popup. ButtonOk charges cost gems for three of the selected boost,
 * refreshes that boost's shop entry, its level-screen slot and the top bar, then animates the
 * popup away. Closed animates it away without buying. Both park the popup at x = -1024, and
 * OnEnable slides it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostShop : MonoBehaviour
{
	public static BuyBoostShop instance;

	public KindBoost kindBoost;

	/// <summary>
	/// Gem price; ButtonOk sends players to buyCoinGem when it exceeds their gems.
	/// </summary>
	public int cost;

	public GameObject buyCoinGem;

	public GameObject bgBlack;

	public ItemBoostShop[] itemBoost;

	public Text title;

	public Text textContent;

	private void OnEnable()
	{
		instance = this;
		bgBlack.SetActive(value: true);
		base.transform.localScale = Vector3.one;
		if ((bool)base.gameObject)
		{
			// Slides from wherever it was parked to x = 0 over 0.1 s.
			LeanTween.moveLocalX(base.gameObject, 0f, 0.1f).setEase(LeanTweenType.easeInOutSine);
		}
	}

	public void ButtonOk()
	{
		SoundManager.instance.SoundButtonClick();
		// Cost equal to the gem count is allowed: 5 cost with 5 gems leaves 0.
		if (cost > GameConstan.GetGem())
		{
			buyCoinGem.SetActive(value: true);
			base.gameObject.SetActive(value: false);
			return;
		}
		switch (kindBoost)
		{
		// Timer, customer and heart kinds charge nothing here and fall through to closing.
		case KindBoost.BoostTimer:
		case KindBoost.BoostCustomer:
		case KindBoost.BoostHeart:
			break;
		case KindBoost.Boost1:
			GameConstan.AddNumberNotFire(3);
			GameConstan.AddGem(-cost);
			UnityAnalyticsManager.Whisk_spending(cost);
			// itemBoost indexes 2, 3 and 4 belong to Boost1, Boost2 and Boost3, so the array needs
			// at least five entries.
			itemBoost[2].updateState();
			if ((bool)NotFireBoost.instance)
			{
				NotFireBoost.instance.Refresh();
			}
			if ((bool)TopBarMap.instance)
			{
				TopBarMap.instance.updateCoinGem();
			}
			break;
		case KindBoost.Boost2:
			GameConstan.AddNumberDoubleCoin(3);
			GameConstan.AddGem(-cost);
			UnityAnalyticsManager.Whisk_spending(cost);
			itemBoost[3].updateState();
			if ((bool)BoostDoubleCoin.instance)
			{
				BoostDoubleCoin.instance.Refresh();
			}
			if ((bool)TopBarMap.instance)
			{
				TopBarMap.instance.updateCoinGem();
			}
			break;
		case KindBoost.Boost3:
			GameConstan.AddNumberFastCook(3);
			GameConstan.AddGem(-cost);
			UnityAnalyticsManager.Whisk_spending(cost);
			itemBoost[4].updateState();
			if ((bool)BoostFastCook.instance)
			{
				BoostFastCook.instance.Refresh();
			}
			if ((bool)TopBarMap.instance)
			{
				TopBarMap.instance.updateCoinGem();
			}
			break;
		}
		bgBlack.SetActive(value: false);
		if ((bool)base.gameObject)
		{
			LeanTween.scale(base.gameObject, Vector3.zero, 0.18f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack)
				.setOnComplete((System.Action)delegate
				{
					// Parks the popup off to the left so the next OnEnable slides it in.
					base.transform.localPosition = new Vector3(-1024f, 0f, 0f);
					base.gameObject.SetActive(value: false);
				});
		}
	}

	public void Closed()
	{
		bgBlack.SetActive(value: false);
		LeanTween.scale(base.gameObject, Vector3.zero, 0.18f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack)
			.setOnComplete((System.Action)delegate
			{
				base.transform.localPosition = new Vector3(-1024f, 0f, 0f);
				base.gameObject.SetActive(value: false);
			});
		SoundManager.instance.SoundButtonClosed();
	}
}
