/*
 * Drives the endless-mode restaurant map. It wires a button for each restaurant that is open,
 * opens the goal popup for the chosen one and starts the run. Each click first passes
 * CheckDownloadDone, then stores the index on the popup and in SupportEndless and binds the
 * popup's Play button to SetEventEndless. SetEventEndless either spends gems or coins to unlock
 * the restaurant or, once it is unlocked, spends a ticket, writes the shared and per-restaurant
 * gameplay settings with GameSetting.isEndlessLv set, and loads that restaurant's scene. When
 * SupportEndless.StateEndless is not Normal, the last restaurant's popup reopens by itself after a
 * short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class EndlessMapControl : MonoBehaviour
{
	public static EndlessMapControl instance;
	public Button[] listBtnEndless;
	/// <summary>
	/// Matches the nine restaurant indices 0 to 8 handled by SetEventEndless, so listBtnEndless
	/// needs at least nine buttons.
	/// </summary>
	private int numRestaurant = 9;
	public PopupGoalEndless popupGoalEndless;
	public UIEffectHandle boxEffect;
	public GameObject popupRewardEndless;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Cleared on entering the map, so only a run started by SetEventEndless counts as endless.
		GameSetting.isEndlessLv = false;
		GetLevelOpenEndless();
		if (SupportEndless.StateEndless != State_Endless.Normal)
		{
			// The final true makes the 1.3 second delay ignore Time.timeScale, so it still fires
			// if scaled time is stopped.
			DOVirtual.DelayedCall(1.3f, () =>
			{
				AutoShowEndlessPopup(SupportEndless.Id_Restaurant_Click);
			}, true);
		}
	}

	private void GetLevelOpenEndless()
	{
		for (int i = 0; i < numRestaurant; i++)
		{
			// Buttons of restaurants for which this check fails are left as they are here, not
			// hidden.
			if (SupportEndless.GetLevelRestaurant(i))
			{
				listBtnEndless[i].gameObject.SetActive(true);
				// A copy is made for each iteration because the lambda would otherwise capture the
				// loop variable i, which ends at 9 for every button.
				int _index = i;
				// Listeners are cleared first because OnEnable runs on every visit; without this,
				// each visit would add one more handler to the same click.
				listBtnEndless[_index].onClick.RemoveAllListeners();
				listBtnEndless[_index].onClick.AddListener(delegate
				{
					if (!CheckDownloadDone(_index))
					{
						return;
					}

					popupGoalEndless.indexRestaurant = _index;
					SupportEndless.indexRestaurant = _index;
					popupGoalEndless.SetTextInfor();
					if (SoundManager.instance)
					{
						SoundManager.instance.SoundButtonClick();
					}

					popupGoalEndless.gameObject.SetActive(true);
					popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
					popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(_index); });
				});
			}
		}
	}

	/// <summary>
	/// Unlocking and starting are separate presses: while popupGoalEndless.isUnlock is false, a
	/// press only tries to pay and then returns. A positive gem price takes precedence; only when
	/// PriceUnlock is 0 or less is PriceCoinUnlock charged in coins. For example, PriceUnlock 0,
	/// PriceCoinUnlock 500 and 400 coins opens the coin popup. Too few gems opens the purchase
	/// confirmation instead.
	/// </summary>
	public void SetEventEndless(int indexRestaurant)
	{
		if (!popupGoalEndless.isUnlock)
		{
			if (SupportEndless.PriceUnlock > 0)
			{
				if (GameConstan.GetGem() >= SupportEndless.PriceUnlock)
				{
					GameConstan.AddGem(-SupportEndless.PriceUnlock, true);
					popupGoalEndless.PlayEffectUnlock();
					popupGoalEndless.UpdateStatusUnlock();
				}
				else
				{
					GameSetting.ShowConfirmIAP(true);
				}
			}
			else
			{
				if (GameConstan.GetCoin() >= SupportEndless.PriceCoinUnlock)
				{
					GameConstan.AddCoin(-SupportEndless.PriceCoinUnlock, true);
					popupGoalEndless.PlayEffectUnlock();
					popupGoalEndless.UpdateStatusUnlock();
				}
				else
				{
					popupGoalEndless.ShowPopupCoin();
				}
			}
			return;
		}

		// One ticket is spent per run; with none left, only the need-ticket popup opens.
		if (SupportEndless.GetTicketEndless() <= 0)
		{
			popupGoalEndless.ShowPopupNeedTicket();
			return;
		}
		else
		{
			SupportEndless.AddTicketEndless(-1);
		}
		// Set before the scene loads because EndlessManager.Start reads it to decide whether to
		// load the endless tables.
		GameSetting.isEndlessLv = true;
		SetInforGeneral();
		// Each case sets the restaurant's data, its food count and three food IDs, and loads scene
		// 3 + 2 × index, e.g. index 4 loads scene 11.
		switch (indexRestaurant)
		{
			case 0: // Burger
				LevelScreen.SetDataBurger();
				SetInforGamePlay(7, 4, 0, 0);
				loadingDay(transform.root, 0, 3);
				break;
			case 1:	// CakeShop
				LevelScreen.SetDataCakeShop();
				SetInforGamePlay(16, 5, 1, 0);
				loadingDay(transform.root, 0, 5);
				break;
			case 2: // Mexican
				LevelScreen.SetDataMexican();
				SetInforGamePlay(19, 2, 4, 1);
				loadingDay(transform.root, 0, 7);
				break;
			case 3:	// Donut
				LevelScreen.SetDataDonut();
				SetInforGamePlay(19, 4, 4, 1);
				loadingDay(transform.root, 0, 9);
				break;
			case 4:	// SandWich
				LevelScreen.SetDataDeli();
				SetInforGamePlay(21, 4, 1, 1);
				loadingDay(transform.root, 0, 11);
				break;
			case 5: // Sushi
				LevelScreen.SetDataSushi();
				SetInforGamePlay(12, 5, 2, 0);
				loadingDay(transform.root, 0, 13);
				break;
			case 6:	// Pizza
				LevelScreen.SetDataPizza();
				SetInforGamePlay(15, 5, 1, 0);
				loadingDay(transform.root, 0, 15);
				break;
			case 7:	// Seafood
				LevelScreen.SetDataSeafood();
				SetInforGamePlay(18, 2, 3, 1);
				loadingDay(transform.root, 0, 17);
				break;
			case 8:	// IceCram
				LevelScreen.SetDataIcecream();
				SetInforGamePlay(16, 2, 3, 0);
				loadingDay(transform.root, 0, 19);
				break;
		}
		SoundManager.instance.SoundButtonClick();
		UnityAnalyticsManager.Buffet_ticket_used();
		// tutorial
		if (SupportEndless.isTutorial)
		{
			SupportEndless.isTutorial = false;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
	}

	/// <summary>
	/// Shared defaults for every restaurant. The customer delays 3 and 4 and TIME_CUS 30 are
	/// replaced when EndlessManager.Start calls LevelUp(0) in the loaded scene.
	/// </summary>
	private void SetInforGeneral()
	{
		GameSetting.isFinish = 1;
		GameSetting.TIME_LEVEL = 0;
		GameSetting.CUS_NUM = 1000000;
		GameSetting.STAR1 = 50;
		GameSetting.PercentTimeBar = 100;
		GameSetting.TIME_CUS = 30;
		GameSetting.ListTimeCusRandom = new float[2];
		GameSetting.ListTimeCusRandom[0] = 3;
		GameSetting.ListTimeCusRandom[1] = 4;
		GameSupport.GameData.UnCallDBExactly();
	}

	private void SetInforGamePlay(int numfood, int foodId1, int foodId2, int foodId3)
	{
		GameSetting.NUM_FOOD = numfood;
		GameSetting.FoodID1 = foodId1;
		GameSetting.FoodID2 = foodId2;
		GameSetting.FoodID3 = foodId3;
	}

	/// <summary>
	/// Same as the map button's handler, but without the download check and the click sound.
	/// </summary>
	private void AutoShowEndlessPopup(int indexRes)
	{
		popupGoalEndless.indexRestaurant = indexRes;
		SupportEndless.indexRestaurant = indexRes;
		popupGoalEndless.SetTextInfor();
		popupGoalEndless.gameObject.SetActive(true);
		popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
		popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(indexRes); });
	}

	/// <summary>
	/// Always opens restaurant 0. The isTutorial flag set here is cleared by SetEventEndless once
	/// the run actually starts.
	/// </summary>
	public void ClickEndlessTutorial()
	{
		TutorialMap.instance.FinishTutorial(SupportEndless.KEY_OPEN_ENDLESS);
		SupportEndless.isTutorial = true;
		popupGoalEndless.indexRestaurant = 0;
		SupportEndless.indexRestaurant = 0;
		popupGoalEndless.SetTextInfor();
		popupGoalEndless.gameObject.SetActive(true);
		popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
		popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(0); });
	}

	/// <summary>
	/// Restaurants 0, 5 and 6, and any restaurant whose asset bundle is already loaded, pass. For
	/// the others, the stored download progress is compared with the restaurant's threshold: 1, 2,
	/// 3, 4, 5 and 6 for indices 1, 2, 3, 4, 7 and 8. At or above the threshold, the wait popup
	/// shows; if the matching isRead flag is set, the cache is cleared and progress is set to one
	/// below the threshold before downloading again. Below it, a missing connection shows a popup;
	/// otherwise a download starts unless one is running. Every blocked case returns false.
	/// </summary>
	private bool CheckDownloadDone(int indexRes)
	{
		var keyDownload = PlayerPrefsX.GetInt("keyDownloadAsset", 0);

		if (indexRes == 1 && GameSetting.bundleCakeShop == null)
		{
			if (keyDownload >= 1)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadCakeShop)
				{
					Caching.ClearCache();
					DownloadAsset.isReadCakeShop = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 0);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}
		else if (indexRes == 2 && GameSetting.bundleMexican == null)
		{
			if (keyDownload >= 2)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadMexican)
				{
					Caching.ClearCache();
					DownloadAsset.isReadMexican = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 1);
					DownloadAsset.instance.CheckDownloadAsset();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}
		else if (indexRes == 3 && GameSetting.bundleDonut == null)
		{
			if (keyDownload >= 3)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadDonut)
				{
					Caching.ClearCache();
					DownloadAsset.isReadDonut = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 2);
					DownloadAsset.instance.CheckDownloadAsset();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}
		else if (indexRes == 4 && GameSetting.bundleSubway == null)
		{
			if (keyDownload >= 4)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadSubway)
				{
					Caching.ClearCache();
					DownloadAsset.isReadSubway = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 3);
					DownloadAsset.instance.CheckDownloadAsset();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}
		else if (indexRes == 7 && GameSetting.bundleSeafood == null)
		{
			if (keyDownload >= 5)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadSeafood)
				{
					Caching.ClearCache();
					DownloadAsset.isReadSeafood = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 4);
					DownloadAsset.instance.CheckDownloadAsset();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}
		else if (indexRes == 8 && GameSetting.bundleCream == null)
		{
			if (keyDownload >= 6)
			{
				DragSelectLevel.ShowPopupWaitData();
				if (DownloadAsset.isReadCream)
				{
					Caching.ClearCache();
					DownloadAsset.isReadCream = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 5);
					DownloadAsset.instance.CheckDownloadAsset();
				}
			}
			else
			{
				if (!SkeletonIRVExample.isNetVerified())
				{
					DragSelectLevel.ShowPopupNeedIE();
				}
				else
				{
					if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
					{
						DownloadAsset.instance.CheckDownloadAsset();
					}
				}
			}
			return false;
		}

		return true;
	}
}
