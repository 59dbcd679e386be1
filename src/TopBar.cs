/*
 * Runs the in-level top bar. Start picks which goal, timer and failure-condition icons show, using
 * GameSetting.isFinish or the endless flag. Update redraws the combo pips and combo timer every
 * frame from static counters in GameManage. Game code calls the update methods on the static
 * instance to refresh progress text and fill. The lose sequences run in order: CallGameLostGame
 * shakes a failure icon, iTween then calls iconAnim by name, and iconAnim opens the lose panel.
 * The endless lose path goes through CallGameLostEndless and PlayEffectError.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable, so it points at the most recently enabled TopBar; the rest of the game
	/// reaches the bar through it.
	/// </summary>
	public static TopBar instance;

	public Text txtCoins;
	public Text txtCUS_NUM;

	public Image imgCoin;
	public Image iconCoins;

	public Image iconFinish;
	public Image iconFinish2;

	public Text txtTimer;

	[SerializeField]
	private GameObject IconTimer;
	[SerializeField]
	private GameObject IconCus;

	[SerializeField]
	private GameObject bg_iconFinish;
	[SerializeField]
	private GameObject bg_iconFinish2;
	[SerializeField]
	private GameObject bg_iconFinish3;

	[SerializeField]
	private GameObject iconError;
	[SerializeField]
	private GameObject iconError2;
	[SerializeField]
	private GameObject iconError3;

	[SerializeField]
	private GameObject pasueButton;

	private float timeLevel;

	public int numberCus;

	[SerializeField]
	public GameObject barCombo;

	[SerializeField]
	public GameObject combo1, combo2, combo3, combo4, combo5;
	[SerializeField]
	public GameObject round_tutorial;

	[SerializeField]
	private Image imgTimeCombo;
	/// <summary>
	/// Set by CallGameLostGame once its lose animation starts; CallGameLost returns early while it
	/// is true.
	/// </summary>
	public bool isCallGameLost;
	public ShopManager shopManager;

	/// <summary>
	/// iconCoins shows spriteCoin or spriteRushHour, while iconFinish and iconFinish2 show the
	/// angry, trash or fire sprite, all chosen in Start.
	/// </summary>
	[SerializeField, Space(10)]
	private Sprite spriteCoin;
	[SerializeField, Space(10)]
	private Sprite spriteAngry;
	[SerializeField, Space(10)]
	private Sprite spriteTrash;
	[SerializeField, Space(10)]
	private Sprite spriteFire;
	[SerializeField, Space(10)]
	private Sprite spriteRushHour;

	//Endless
	[SerializeField]
	private GameObject groupEndless;
	[SerializeField]
	private GameObject flareEndless;
	[SerializeField]
	private Text txtStageEndless;
	[SerializeField]
	private Text txtGoalEndless;

	void OnEnable ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Clears per-level state so that values from a previous level do not carry over.
		isCallGameLost = false;
		GameSetting.numTypeError = 0;
		timeLevel = GameSetting.TIME_LEVEL;
		// Endless levels show a plain coin count, which SetStageEndlessStart and
		// updateProgressCoin write, so the "0/goal" text is only for normal levels.
		if (!GameSetting.isEndlessLv)
		{
			txtCoins.text = "0/" + GameSetting.STAR1.ToString ();
		}
		txtCUS_NUM.text = GameSetting.CUS_NUM.ToString ();
		// The combo bar is shown only on coin levels; ActiveImageCombo also returns early
		// otherwise.
		if (GameSetting.LevelCoin ())
		{
			barCombo.SetActive (true);
		}
		else
		{
			barCombo.SetActive (false);
		}

		// Endless hides the customer and timer goals and shows the third failure slot, which
		// CallGameLostEndless shakes when typeError is NONE.
		if (GameSetting.isEndlessLv)
		{
			IconCus.SetActive (false);
			IconTimer.SetActive (false);
			bg_iconFinish3.SetActive (true);
		}
		else
		{
			// Each layout picks a customer or timer goal, a coin or rush-hour sprite, and zero to
			// two failure slots. For example, case 15 shows the customer icon, the coin sprite,
			// fire in slot one and angry in slot two. A value outside 1–20 leaves every object as
			// the scene set it.
			switch (GameSetting.isFinish)
			{
				case 1:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (false);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					break;
				case 2:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (false);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					break;
				case 3:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteAngry;
					break;
				case 4:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteFire;
					break;
				case 5:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteTrash;
					break;
				case 6:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteAngry;
					break;
				case 7:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteTrash;
					break;
				case 8:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteFire;
					break;
				case 9:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (false);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					break;
				case 10:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (false);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					break;
				case 11:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteFire;
					break;
				case 12:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteTrash;
					break;
				case 13:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteFire;
					break;
				case 14:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (false);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteTrash;
					break;
				case 15:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteFire;
					iconFinish2.sprite = spriteAngry;
					break;
				case 16:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteTrash;
					iconFinish2.sprite = spriteAngry;
					break;
				case 17:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteTrash;
					iconFinish2.sprite = spriteAngry;
					break;
				case 18:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteCoin;
					iconFinish.sprite = spriteFire;
					iconFinish2.sprite = spriteAngry;
					break;
				case 19:
					IconCus.SetActive (true);
					IconTimer.SetActive (false);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteFire;
					iconFinish2.sprite = spriteTrash;
					break;
				case 20:
					IconCus.SetActive (false);
					IconTimer.SetActive (true);
					bg_iconFinish.SetActive (true);
					bg_iconFinish2.SetActive (true);
					iconCoins.sprite = spriteRushHour;
					iconFinish.sprite = spriteFire;
					iconFinish2.sprite = spriteTrash;
					break;
			}
		}
	}

	/// <summary>
	/// Rebuilds the combo display every frame, because GameManage changes the counters it reads
	/// from elsewhere.
	/// </summary>
	void Update ()
	{
		ActiveImageCombo ();
	}

	IEnumerator OnInitData ()
	{
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// coutCombo 1–5 lights that many pips from left to right. A value of 6 wraps to 1 without
	/// touching the pips, so one pip shows on the next frame. Any other value, such as 0, hides all
	/// five.
	/// </summary>
	private void ActiveImageCombo ()
	{
		if (!GameSetting.LevelCoin ())
			return;
		if (GameManage.coutCombo == 1)
		{
			combo1.SetActive (true);
			combo2.SetActive (false);
			combo3.SetActive (false);
			combo4.SetActive (false);
			combo5.SetActive (false);
		}
		else if (GameManage.coutCombo == 2)
		{
			combo1.SetActive (true);
			combo2.SetActive (true);
			combo3.SetActive (false);
			combo4.SetActive (false);
			combo5.SetActive (false);
		}
		else if (GameManage.coutCombo == 3)
		{
			combo1.SetActive (true);
			combo2.SetActive (true);
			combo3.SetActive (true);
			combo4.SetActive (false);
			combo5.SetActive (false);
		}
		else if (GameManage.coutCombo == 4)
		{
			combo1.SetActive (true);
			combo2.SetActive (true);
			combo3.SetActive (true);
			combo4.SetActive (true);
			combo5.SetActive (false);
		}
		else if (GameManage.coutCombo == 5)
		{
			combo1.SetActive (true);
			combo2.SetActive (true);
			combo3.SetActive (true);
			combo4.SetActive (true);
			combo5.SetActive (true);
		}
		else if (GameManage.coutCombo == 6)
		{
			GameManage.coutCombo = 1;
		}
		else
		{
			combo1.SetActive (false);
			combo2.SetActive (false);
			combo3.SetActive (false);
			combo4.SetActive (false);
			combo5.SetActive (false);
		}
		// On level 3, while HasTutorial reports TutorialCombo, the elapsed combo time is pinned at
		// 0, so the timer stays full and the combo cannot expire.
		if (GameSetting.Num_Levels == 3 && TutorialController.HasTutorial ("TutorialCombo"))
		{
			GameManage.coutTimeCombo = 0;
		}
		// The bar shows the share of combo time left. Once the elapsed time passes
		// GameSetting.timeCoutCombo, or there is no combo, the bar empties and the combo drops to
		// 0, which hides the pips on the next frame.
		if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
		{
			imgTimeCombo.fillAmount = 1 - GameManage.coutTimeCombo / GameSetting.timeCoutCombo;
		}
		else
		{
			imgTimeCombo.fillAmount = 0;
			GameManage.coutCombo = 0;
		}
	}

	/// <summary>
	/// After 0.3 s, clears the combo only if it is still at 5, so a full five-pip combo stays
	/// visible briefly before resetting.
	/// </summary>
	public void ResetCombo ()
	{
		StartCoroutine (waitForCombo ());
	}

	IEnumerator waitForCombo ()
	{
		yield return new WaitForSeconds (0.3f);
		if (GameManage.coutCombo == 5)
		{
			GameManage.coutCombo = 0;
		}
	}

	/// <summary>
	/// Clamps negative coins to 0 before use. On coin levels the fill is coins over the target; for
	/// example, 30 coins against STAR1 60 gives 0.5 and "30/60". On other levels Current_Cus is
	/// measured against STAR1 instead.
	/// </summary>
	public void updateProgressCoin ()
	{
		if (GameSetting.LevelCoin ())
		{
			if (GameSetting.Current_Coins <= 0)
			{
				GameSetting.Current_Coins = 0;
			}

			float star1FillAmount;
			if (GameSetting.isEndlessLv)
			{
				txtCoins.text = GameSetting.Current_Coins.ToString ();
				// Endless shows the raw count and measures the fill against the current stage
				// goal, raising the stored high score whenever the count beats it.
				star1FillAmount = (float) GameSetting.Current_Coins / SupportEndless.GoalEndless;
				if (GameSetting.Current_Coins > SupportEndless.GetHightScoreEndless ())
				{
					SupportEndless.SetHightScoreEndless (GameSetting.Current_Coins);
				}

				// Below stage 7, each call reports coins to analytics, and reaching the goal
				// advances LevelEndless and hands the new stage to EndlessManager.LevelUp.
				if (SupportEndless.LevelEndless < 7)
				{
					UnityAnalyticsManager.Endless_level_coin_collected (GameSetting.Current_Coins, SupportEndless.indexRestaurant, SupportEndless.LevelEndless);

					if (GameSetting.Current_Coins >= SupportEndless.GoalEndless)
					{
						SupportEndless.LevelEndless++;
						EndlessManager.instance.LevelUp (SupportEndless.LevelEndless);
					}
				}
				else
				{
					//Complete Endless
					PlayerPrefs.SetInt ("COIN_EARN_ENDLESS", GameSetting.Current_Coins);

					// From stage 7 on, the coin total is stored, and the level key is set to 7
					// only while the game state is BLOCK.
					if (GameSupport.GameData.gameState == GameSupport.GameState.BLOCK)
					{
						PlayerPrefs.SetInt ("KEY_LEVEL_ENDLESS", 7);
					}
				}
			}
			else
			{
				star1FillAmount = (float) GameSetting.Current_Coins / GameSetting.STAR1;
				txtCoins.text = GameSetting.Current_Coins + "/" + GameSetting.STAR1.ToString ();
			}
			imgCoin.fillAmount = star1FillAmount;
		}
		else
		{
			var star1FillAmount = (float) GameSetting.Current_Cus / GameSetting.STAR1;
			imgCoin.fillAmount = star1FillAmount;
			txtCoins.text = GameSetting.Current_Cus.ToString () + "/" + GameSetting.STAR1.ToString ();
		}
	}

	/// <summary>
	/// The fill is computed before negative gems are clamped, but Image.fillAmount keeps its value
	/// within 0–1, and the text shows the clamped count.
	/// </summary>
	public void updateProgressGem ()
	{
		var star1FillAmount = (float) GameSetting.Current_Gems / GameSetting.STAR1;
		if (GameSetting.isBonusLevel)
		{
			imgCoin.fillAmount = (float) GameSetting.Current_Gems / GameSetting.STAR1;
		}
		imgCoin.fillAmount = star1FillAmount;
		if (GameSetting.Current_Gems <= 0)
		{
			GameSetting.Current_Gems = 0;
		}
		txtCoins.text = GameSetting.Current_Gems.ToString () + "/" + GameSetting.STAR1.ToString ();
	}

	/// <summary>
	/// Same as the gem version, but Current_Heart is never clamped, so the text can show a negative
	/// count.
	/// </summary>
	public void updateProgressHeart ()
	{
		var star1FillAmount = (float) GameSetting.Current_Heart / GameSetting.STAR1;
		if (GameSetting.isBonusLevel)
		{
			imgCoin.fillAmount = (float) GameSetting.Current_Heart / GameSetting.STAR1;
		}
		imgCoin.fillAmount = star1FillAmount;
		txtCoins.text = GameSetting.Current_Heart.ToString () + "/" + GameSetting.STAR1.ToString ();
	}

	public void updateProcessXP (int number)
	{
	}

	/// <summary>
	/// Returns 2 to pick the second failure slot (bg_iconFinish2) and 1 for the first. On hard
	/// levels, NoCusLeave gives 2 and NoBurn gives 1. With no recorded error, layouts 16/17 give 1
	/// and 19/20 give 2, which in both cases is the slot Start filled with spriteTrash. Every other
	/// case gives 1.
	/// </summary>
	private int TypeErrorFinish ()
	{
		if (GameSetting.LevelHard ())
		{
			if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
			{
				return 2;
			}
			else if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
			{
				return 1;
			}
			else if (GameSetting.typeError == GameSetting.TypeError.NONE && (GameSetting.isFinish == 16 || GameSetting.isFinish == 17))
			{
				return 1;
			}
			else
			if (GameSetting.typeError == GameSetting.TypeError.NONE && (GameSetting.isFinish == 19 || GameSetting.isFinish == 20))
			{
				return 2;
			}
		}
		else
		{
			return 1;
		}
		return 1;
	}

	/// <summary>
	/// Does nothing while the win panel is up. When NeedBuyCus.isLost is false, the level ends as a
	/// win instead. Otherwise it blocks a second lose call, stops game-over checks, and shakes the
	/// chosen slot. iTween then calls iconAnim on this object by its name, so renaming iconAnim
	/// breaks the chain. The delay is 0 because time is still 0.
	/// </summary>
	public void CallGameLostGame ()
	{
		if (GameManage.instance._gameWin.active)
			return;

		if (NeedBuyCus.isLost == false)
		{
			GameManage.instance.RemoveCustomer ();
			GameManage.instance._gameWin.SetActive (true);
			return;
		}
		isCallGameLost = true;
		GameManage.instance._checkGameOver = false;
		SoundManager.PlaySound (bg_iconFinish, "Sound/playError");
		var time = 0f;
		if (TypeErrorFinish () == 2)
		{
			iTween.ShakeRotation (bg_iconFinish2, iTween.Hash ("delay", time * 0.5f, "amount", new Vector3 (0, 0, 15), "time", 1.0f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
		}
		else
		{
			iTween.ShakeRotation (bg_iconFinish, iTween.Hash ("delay", time * 0.5f, "amount", new Vector3 (0, 0, 15), "time", 1.0f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
		}
		time++;
	}

	/// <summary>
	/// Must pick the same slot as CallGameLostGame; both read the same static error state. It pops
	/// the slot to 1.3× for 0.35 s, shows the error mark, scales back, then flags
	/// GameLost.errorPlay and opens the lose panel.
	/// </summary>
	public void iconAnim ()
	{
		if (TypeErrorFinish () == 2)
		{
			LeanTween.scale (bg_iconFinish2, new Vector3 (1.3f, 1.3f, 1f), 0.35f).setOnComplete (() =>
			{
				iconError2.SetActive (true);
				LeanTween.scale (bg_iconFinish2, new Vector3 (1.0f, 1.0f, 1f), 0.35f).setOnComplete (() =>
				{
					GameLost.errorPlay = true;
					GameManage.instance._gameLose.SetActive (true);
				});
			});
		}
		else
		{
			LeanTween.scale (bg_iconFinish, new Vector3 (1.3f, 1.3f, 1f), 0.35f).setOnComplete (() =>
		   {
			   iconError.SetActive (true);
			   LeanTween.scale (bg_iconFinish, new Vector3 (1.0f, 1.0f, 1f), 0.35f).setOnComplete (() =>
			   {
				   GameLost.errorPlay = true;
				   GameManage.instance._gameLose.SetActive (true);
			   });
		   });
		}
	}

	/// <summary>
	/// Marks the endless run as finished and the game as over before the effect plays. A typeError
	/// outside the three handled values plays no effect, so RemoveCustomer is not reached.
	/// </summary>
	public void CallGameLostEndless ()
	{
		GameSupport.GameData.gameState = GameSupport.GameState.FINISH_ENDLESS;
		GameSetting._gameState = GameSetting.GameState.isGameover;

		if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
		{
			PlayEffectError (bg_iconFinish, iconError);
		}
		else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
		{
			PlayEffectError (bg_iconFinish2, iconError2);
		}
		else if (GameSetting.typeError == GameSetting.TypeError.NONE)
		{
			PlayEffectError (bg_iconFinish3, iconError3);
		}
	}

	/// <summary>
	/// SetUpdate(true) and setUseEstimatedTime(true) run these tweens on unscaled time, so the
	/// effect still plays if timeScale is 0. The order is shake, pop, error mark, shrink, then the
	/// customer is removed.
	/// </summary>
	private void PlayEffectError (GameObject bgIcon, GameObject iconError)
	{
		EndlessManager.instance.FxError.SetActive (true);
		bgIcon.transform.DOShakeRotation (0.6f, 30f, 10, 90f).SetUpdate (true).OnComplete (() =>
		  {
			  LeanTween.scale (bgIcon, new Vector3 (1.3f, 1.3f, 1f), 0.35f).setUseEstimatedTime (true).setOnComplete (() =>
			  {
				  iconError.SetActive (true);
				  LeanTween.scale (bgIcon, new Vector3 (1.0f, 1.0f, 1f), 0.35f).setUseEstimatedTime (true).setOnComplete (() =>
				  {
					  GameLost.errorPlay = true;
					  GameManage.instance.RemoveCustomer ();
				  });
			  });
		  });
	}

	/// <summary>
	/// Shows the flare and punches the stage label 1.2 → 0.85 → 1 over 0.6 s of unscaled time. The
	/// goal text updates only for stages 0–6; beyond that it keeps the last goal shown.
	/// </summary>
	public void PlayEffectRoundUpEndless ()
	{
		flareEndless.SetActive (true);
		int stage = SupportEndless.LevelEndless;
		txtStageEndless.text = LocalizationText.GetText ("ui_218");
		txtStageEndless.transform.DOScale (new Vector3 (1.2f, 1.2f, 1f), 0.3f).SetUpdate (true).OnComplete (() =>
		{
			txtStageEndless.transform.DOScale (new Vector3 (0.85f, 0.85f, 1f), 0.2f).SetUpdate (true).OnComplete (() =>
		   {
			   txtStageEndless.transform.DOScale (Vector3.one, 0.1f).SetUpdate (true).OnComplete (() =>
			   {
			   });
		   });
		});
		if (stage <= 6)
		{
			txtGoalEndless.text = SupportEndless.List_Goal_Endless[stage].ToString ();
		}
	}

	/// <summary>
	/// Resets the endless display to zero coins and the first goal in List_Goal_Endless.
	/// </summary>
	public void SetStageEndlessStart ()
	{
		txtCoins.text = "0";
		groupEndless.SetActive (true);
		txtStageEndless.text = LocalizationText.GetText ("ui_218");
		txtGoalEndless.text = SupportEndless.List_Goal_Endless[0].ToString ();
	}

	/// <summary>
	/// Ignored once the game is over or a lose sequence has begun. When isBuyNM is set and
	/// IsPassLevel holds, the level ends as a win; otherwise the buy popup opens.
	/// </summary>
	public void CallGameLost ()
	{
		if (GameSetting._gameState == GameSetting.GameState.isGameover)
			return;
		if (isCallGameLost)
		{
			return;
		}

		if (GameSetting.isBuyNM && IsPassLevel ())
		{
			GameManage.instance.RemoveCustomer (); 
			GameManage.instance._gameWin.SetActive (true);
			GameManage.instance._checkGameOver = false;
		}
		else
		{
			GameManage.instance.popupBuyError.SetActive (true);
		}
	}

	/// <summary>
	/// Opens at most one shop, guarded by ShopManager.intance. Setting transform.parent keeps the
	/// world position, so localPosition is reset to the canvas origin afterwards; the shop starts
	/// at zero scale.
	/// </summary>
	public void ShowShopPopup ()
	{
		if (ShopManager.intance)
		{
			return;
		}
		GameObject shop = GameObject.Instantiate (Resources.Load ("Prefab/gamePlay/IAPScreen") as GameObject);
		instance.shopManager = shop.GetComponent<ShopManager> ();
		shop.transform.parent = GameManage.instance.canvasParent.transform;
		shop.transform.localPosition = new Vector3 (0, 0, 0);
		shop.transform.localScale = new Vector3 (0f, 0f, 0f);
	}

	/// <summary>
	/// Coin levels compare coins with STAR1 and other levels compare served customers; reaching
	/// STAR1 exactly counts as a pass.
	/// </summary>
	private bool IsPassLevel ()
	{
		if (GameSetting.LevelCoin ())
		{
			if (GameSetting.Current_Coins >= GameSetting.STAR1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (GameSetting.Current_Cus >= GameSetting.STAR1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Skipped while the game is over, _StateGame is set, a win or lose panel is up, or a GameWin
	/// instance exists.
	/// </summary>
	public void CallTutorialTrash ()
	{
		if (GameSetting._gameState == GameSetting.GameState.isGameover ||
			GameManage.instance._StateGame ||
			GameManage.instance._gameWin.active ||
			GameManage.instance._gameLose.active ||
			GameWin.intance)
		{
			return;
		}
		// Shown only while the TutorialTrash key is absent from PlayerPrefs. The game is paused,
		// and zero offsets stretch the tutorial to fill Canvas/Panel.
		if (!PlayerPrefs.HasKey ("TutorialTrash"))
		{
			GameSetting._gameState = GameSetting.GameState.isPause;
			TutorialTrash.isTutorial = true;
			var tutorial = Instantiate (Resources.Load ("Prefab/Tutorial/TutorialTrash"), Vector3.one, Quaternion.identity) as GameObject;
			tutorial.transform.parent = GameObject.Find ("Canvas/Panel").transform;
			tutorial.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
			tutorial.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
			tutorial.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// An own Canvas with overrideSorting and sortingOrder 8 draws the combo bar over UI with a
	/// lower sorting order during the combo tutorial.
	/// </summary>
	public void ActiveTutorialCombo ()
	{
		barCombo.AddComponent<Canvas> ();
		barCombo.GetComponent<Canvas> ().overrideSorting = true;
		barCombo.GetComponent<Canvas> ().sortingOrder = 8;
		round_tutorial.SetActive (true);
	}

	/// <summary>
	/// Removing that Canvas returns the bar to its parent's draw order; the check skips the removal
	/// when no Canvas is present.
	/// </summary>
	public void RemoveTutorialCombo ()
	{
		if (barCombo.GetComponent<Canvas> ())
		{
			Destroy (barCombo.GetComponent<Canvas> ());
		}
		round_tutorial.SetActive (false);
	}
}
