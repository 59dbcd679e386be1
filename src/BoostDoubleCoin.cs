/*
 * Runs the double-coin boost slot. The slot shows a lock, a buy button, or a count of owned
 * boosts, and the player can toggle whether the boost is armed. OnEnable rebuilds the slot from
 * GameConstan.doubleCoin and the stored count. ClickUsed flips the static isUsed flag and copies
 * it into GameConstan.doubleCoin and GameSetting.useBoost2. Refresh redraws only the buy-or-count
 * part after a purchase made elsewhere. Purchase popups reach the live slot through the static
 * instance, and while armed the label previews the count after one is spent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BoostDoubleCoin : MonoBehaviour
{
	/// <summary>
	/// Flipped by ClickUsed and reset to false whenever the slot is enabled without the boost
	/// already active; static, so every slot object shares it.
	/// </summary>
	public static bool isUsed;

	/// <summary>
	/// True only after the boost is armed while GameManage.instance exists; cleared on each enable
	/// and on disarm.
	/// </summary>
	public static bool isUsedFromPause;

	/// <summary>
	/// When true, arming leaves the displayed count as it is instead of showing one less.
	/// </summary>
	public static bool isTutorial;

	public Image imageLock;

	public Image itemBoost;

	public Text numberText;

	public GameObject btnBuyBoost;

	public GameObject UsedBoost;

	public GameObject popUpBuyBoost;

	public GameObject blueBG;

	public GameObject iconUsed;

	public GameObject objIcon;

	public GameObject iconBoostNormal;

	public GameObject popupBuy;

	/// <summary>
	/// Reassigned on every enable, so it points at the slot enabled last; BuyBoost and BuyBoostShop
	/// call Refresh through it.
	/// </summary>
	public static BoostDoubleCoin instance;

	/// <summary>
	/// Cached stored count, read in OnEnable and Refresh; ClickUsed does nothing but play a sound
	/// while it is 0.
	/// </summary>
	private int numberBoost;

	[SerializeField]
	private Sprite bgTouch;

	[SerializeField]
	private Sprite bgNormal;

	[SerializeField]
	private Image bg;

	[SerializeField]
	private GameObject Check;

	private void OnEnable()
	{
		instance = this;
		isUsedFromPause = false;
		Check.SetActive(value: false);
		// Boost already armed during a game: show the armed look and disable the Button component,
		// so the choice cannot be toggled off mid-level.
		if ((bool)GameManage.instance && GameConstan.doubleCoin)
		{
			blueBG.SetActive(value: false);
			bg.sprite = bgTouch;
			if ((bool)objIcon)
			{
				objIcon.SetActive(value: true);
				iconBoostNormal.SetActive(value: false);
				Check.SetActive(value: true);
				bg.sprite = bgTouch;
			}
			itemBoost.gameObject.GetComponent<Button>().enabled = false;
			numberBoost = GameConstan.GetNumberDoubleCoin();
			btnBuyBoost.SetActive(value: false);
			UsedBoost.SetActive(value: true);
			numberText.text = string.Empty + numberBoost;
		}
		else
		{
			// Otherwise any leftover armed state is cleared, so the slot starts disarmed.
			isUsed = false;
			GameConstan.doubleCoin = false;
			if ((bool)objIcon)
			{
				objIcon.SetActive(value: false);
				iconBoostNormal.SetActive(value: true);
				bg.sprite = bgNormal;
			}
			if(GameSetting.Num_Levels == 6)
            {
				PlayerPrefs.SetInt("OpenBoost2", 1);
            }	
			// Locked while the TutorialLevel6 key is missing and Num_Levels is below 6, and always
			// locked in endless mode. For example, Num_Levels 4 with no key shows the lock, while
			// Num_Levels 6 unlocks it.
			if ((!PlayerPrefs.HasKey("TutorialLevel6") && GameSetting.Num_Levels < 6) || GameSetting.isEndlessLv)
			{
				imageLock.gameObject.SetActive(value: true);
				itemBoost.gameObject.SetActive(value: false);
			}
			else
			{
				imageLock.gameObject.SetActive(value: false);
				itemBoost.gameObject.SetActive(value: true);
				blueBG.SetActive(value: true);
				if ((bool)iconUsed)
				{
					iconUsed.SetActive(value: false);
				}
				numberBoost = GameConstan.GetNumberDoubleCoin();
				// With none owned, the buy button takes the counter's place.
				if (numberBoost == 0)
				{
					btnBuyBoost.SetActive(value: true);
					UsedBoost.SetActive(value: false);
				}
				else
				{
					btnBuyBoost.SetActive(value: false);
					UsedBoost.SetActive(value: true);
					numberText.text = string.Empty + numberBoost;
				}
			}
		}
	}

	/// <summary>
	/// Re-reads the stored count and swaps between buy button and counter without touching the
	/// armed state or the lock.
	/// </summary>
	public void Refresh()
	{
		numberBoost = GameConstan.GetNumberDoubleCoin();
		if (numberBoost == 0)
		{
			btnBuyBoost.SetActive(value: true);
			UsedBoost.SetActive(value: false);
		}
		else
		{
			btnBuyBoost.SetActive(value: false);
			UsedBoost.SetActive(value: true);
			numberText.text = string.Empty + numberBoost;
		}
	}

	public void ClickUsed()
	{
		SoundManager.instance.SoundBoostClick();
		if (numberBoost == 0)
		{
			return;
		}
		// Each click alternates between arming and disarming; the stored count is never spent
		// here.
		isUsed = !isUsed;
		if (isUsed)
		{
			blueBG.SetActive(value: false);
			GameConstan.doubleCoin = true;
			GameSetting.useBoost2 = true;
			Check.SetActive(value: true);
			ScaleButton();
			bg.sprite = bgTouch;
			if ((bool)objIcon)
			{
				objIcon.SetActive(value: true);
				iconBoostNormal.SetActive(value: false);
			}
			GameSetting.LogEvent("Click_use_booster2_lvlscreen");
			UnityAnalyticsManager.boost_lvscreen_moneymaker_clicked();
			if ((bool)GameManage.instance)
			{
				isUsedFromPause = true;
			}
			if (!isTutorial)
			{
				// Previews the count after spending one: a stored count of 3 shows 2. The disarm
				// branch restores the full number.
				numberText.text = string.Empty + (numberBoost - 1);
			}
			// Hides the map's recommendation for this boost once it is armed; the disarm branch
			// shows it again.
			if ((bool)MapController.instance && GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.X2)
			{
				LevelScreen.instance.groupRecoment.SetActive(value: false);
			}
			if ((bool)LevelScreen.instance)
			{
				LevelScreen.instance.OnShowBoostDescription(GameSupport.BOOST_RECOMENT.X2);
			}
		}
		else
		{
			blueBG.SetActive(value: true);
			GameConstan.doubleCoin = false;
			GameSetting.useBoost2 = false;
			ScaleButton();
			Check.SetActive(value: false);
			bg.sprite = bgNormal;
			if ((bool)objIcon)
			{
				objIcon.SetActive(value: false);
				iconBoostNormal.SetActive(value: true);
			}
			if ((bool)GameManage.instance)
			{
				isUsedFromPause = false;
				// iconUsed is null-checked in OnEnable but not here.
				iconUsed.SetActive(value: false);
			}
			numberText.text = string.Empty + ((int)numberBoost).ToString();
			if ((bool)MapController.instance && GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.X2)
			{
				LevelScreen.instance.groupRecoment.SetActive(value: true);
			}
			if ((bool)LevelScreen.instance)
			{
				LevelScreen.instance.OnHideBoostDescription();
			}
		}
	}

	/// <summary>
	/// Marks boost 2 as the chosen boost in GameSetting before opening the purchase popup.
	/// </summary>
	public void ClickBuy()
	{
		SoundManager.instance.SoundButtonClick();
		GameSetting.chooseBoost = 2;
		GameSetting.LogEvent("Click_buy_booster2_lvlscreen");
		popupBuy.SetActive(value: true);
	}

	/// <summary>
	/// Sets _callBoostShop first; BoostShopControler.closeBoostShop reads it to destroy the shop
	/// instead of hiding it.
	/// </summary>
	public void CallBoostShop()
	{
		GameSetting._callBoostShop = true;
		GameSetting.BoostShopShow();
	}

	/// <summary>
	/// After 0.8 seconds, pops the slot to 1.2 by 1.1 and back, spawns the starUpgrade prefab
	/// centred under it, and moves the map tutorial to step 6.
	/// </summary>
	private IEnumerator AnimationOpen()
	{
		yield return new WaitForSeconds(0.8f);
		LeanTween.scale(base.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete((System.Action)delegate
		{
			LeanTween.scale(base.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
		});
		GameObject gameObject = Object.Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.SetActive(value: true);
		TutorialMap.instance.SetStep(6);
	}

	/// <summary>
	/// Squash-and-stretch of 1.03x0.97 over 0.1 s, then 0.97x1.03 over 0.15 s, then back to 1 over
	/// 0.2 s. It is skipped while any tween runs on this object, so quick taps do not stack, and it
	/// uses estimated time so it still plays when the time scale is 0.
	/// </summary>
	private void ScaleButton()
	{
		if (!LeanTween.isTweening(base.transform.gameObject))
		{
			LeanTween.scale(base.transform.gameObject, new Vector3(1.03f, 0.97f, 1f), 0.1f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true)
				.setOnComplete((System.Action)delegate
				{
					LeanTween.scale(base.transform.gameObject, new Vector3(0.97f, 1.03f, 1f), 0.15f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true)
						.setOnComplete((System.Action)delegate
						{
							LeanTween.scale(base.transform.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
						});
				});
		}
	}
}
