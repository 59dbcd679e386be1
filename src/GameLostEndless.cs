/*
 * Runs the lose screen of an endless run. On enable it freezes scaled time and music, prices a
 * continue in coins, shows the coins and gems earned, picks an icon from GameLost.erroEndless and
 * records a high score. ButtonBuy charges that price to resume the run, first clearing every pan
 * when erroEndless is 1; without enough coins it opens the coin shop. BackMap credits the earned
 * coins and loads scene 2 through the LoadNewScene coroutine. The continue price lives in
 * GameSetting, so it carries over between showings of this screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLostEndless : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable rather than Awake, so it refers to the most recently enabled screen.
	/// </summary>
	public static GameLostEndless intance;
	[SerializeField] private AudioSource audio;
	[SerializeField] private Text txtEarnedCoin;
	[SerializeField] private Text txtEarnedGem;
	[SerializeField] private Text txtBuyCoin;
	[SerializeField] private Text txtBuyCoinAfter;
	[SerializeField] private Text txtLostGem;
	[SerializeField] private Text txtLostGem1;
	[SerializeField] private GameObject iconFire;
	[SerializeField] private GameObject iconAngry;
	[SerializeField] private GameObject iconBin;
	[SerializeField] private GameObject backMapEl;
	private int numberCoin;

	protected GameManage _manage;
	/// <summary>
	/// Found by the GameController tag on first use and cached afterwards.
	/// </summary>
	protected GameManage Manage
	{
		get
		{
			if (_manage == null)
			{
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return _manage;
		}
	}

	void OnEnable()
	{
		intance = this;
		BackgroudMusic.Intance.PauseMusic();
		audio.volume = SettingSoundMusic.volumSound;
		// Called once per enable because it rewrites GameSetting.numCoiBuyEl.
		numberCoin = CaculateNumCoin(GameSetting.numCusDone);
		// Scaled time stops here; ButtonBuy and BackMap set it back to 1.
		Time.timeScale = 0;
		GameSetting._gameState = GameSetting.GameState.isPause;
		txtEarnedCoin.text = GameSetting.Current_Coins.ToString();
		txtEarnedGem.text = CaculateGemEarn(GameSetting.numCusDone).ToString();
		txtBuyCoin.text = numberCoin.ToString();
		// erroEndless 1 shows iconFire, 2 shows iconBin, and any other value shows iconAngry.
		if (GameLost.erroEndless == 1)
		{
			iconFire.SetActive(true);
			iconAngry.SetActive(false);
			iconBin.SetActive(false);
		}
		else if (GameLost.erroEndless == 2)
		{
			iconFire.SetActive(false);
			iconAngry.SetActive(false);
			iconBin.SetActive(true);
		}
		else
		{
			iconFire.SetActive(false);
			iconAngry.SetActive(true);
			iconBin.SetActive(false);
		}
		backMapEl.SetActive(false);

		// Stored per GameSetting.Num_Levels. A missing entry counts as 0, so any positive score is
		// recorded the first time.
		if (GameSetting.Current_Coins > PlayerPrefsX.GetInt("highScoreLevel" + GameSetting.Num_Levels, 0))
		{
			PlayerPrefs.SetInt("highScoreLevel" + GameSetting.Num_Levels, GameSetting.Current_Coins);
		}
	}

	void Start()
	{
	}

	public void ButtonBuy()
	{
		if (GameConstan.GetCoin() >= numberCoin)
		{
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			gameObject.SetActive(false);
			GameConstan.AddCoin (-numberCoin, true);
			UnityAnalyticsManager.Coin_spending (numberCoin);
			Time.timeScale = 1;
			BackgroudMusic.Intance.PlayMusic();
			// For erroEndless 1, every round and square pan goes back to empty: its clock is
			// hidden, its state set to 0, its burn and done flags cleared, and its Meat or Sausage
			// children removed.
			if (GameLost.erroEndless == 1)
			{
				GameSetting.hasBurn = false;
				for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
				{
					Manage.Clock_Round[i].SetActive(false);
					Manage.SetState_Round_Pan["Meat" + i] = 0;
					DragButton btn = Manage.Round_Pan[i].GetComponent<DragButton>();
					btn.burn = false;
					btn.MeatCompletel = false;
					// Destroy takes effect after the current frame's update, so removing children
					// while enumerating the transform does not disturb the loop.
					foreach (Transform child in btn.transform.Find("Meat"))
					{
						Destroy(child.gameObject);
					}
					btn.transform.Find("Meat").gameObject.SetActive(false);
				}
				for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
				{
					Manage.Clock_Square[i].SetActive(false);
					Manage.SetState_Square_Pan["Sausage" + i] = 0;
					DragButton btn = Manage.Square_Pan[i].GetComponent<DragButton>();
					btn.burn = false;
					btn.SucsageComplete = false;
					btn.transform.Find("Sausage").gameObject.SetActive(false);
					foreach (Transform child in btn.transform.Find("Sausage"))
					{
						Destroy(child.gameObject);
					}
				}
			}
		}
		else
		{
			BuyCoin();
		}
	}

	public void ButtonBackMap()
	{
		BackMap();
	}

	/// <summary>
	/// Unity keeps Time.timeScale across scene loads, so it is reset to 1 here before returning to
	/// scene 2.
	/// </summary>
	public void BackMap()
	{
		PlayerPrefs.SetInt ("LostEndlessLV", 1);
		GameConstan.LostEndlessLV = true;
		GameConstan.AddCoin(GameSetting.Current_Coins, true);
		UnityAnalyticsManager.Coin_earning (GameSetting.Current_Coins);
		if (GameSetting._gameState == GameSetting.GameState.isPause)
		{
			GameSetting._gameState = GameSetting.GameState.isPlaying;
		}
		Time.timeScale = 1;
		loadingDay(transform.root, 0, 2);
	}

	/// <summary>
	/// A numBuyEl of 0 is first raised to 1. At 1, the price resets to the base: Coin1Endless up to
	/// 50 customers, Coin2Endless above that. Any other count doubles the stored price, e.g. 200
	/// becomes 400.
	/// </summary>
	private int CaculateNumCoin(int numCus)
	{
		if (GameSetting.numBuyEl == 0)
		{
			GameSetting.numBuyEl = 1;
		}

		if (numCus <= 50)
		{
			if (GameSetting.numBuyEl == 1)
			{
				GameSetting.numCoiBuyEl = GameSetting.Coin1Endless;
			}
			else
			{
				GameSetting.numCoiBuyEl *= 2;
			}
		}
		else
		{
			if (GameSetting.numBuyEl == 1)
			{
				GameSetting.numCoiBuyEl = GameSetting.Coin2Endless;
			}
			else
			{
				GameSetting.numCoiBuyEl *= 2;
			}
		}

		return GameSetting.numCoiBuyEl;
	}

	public void BuyCoin()
	{
		if (SkeletonIRVExample.HasInternet())
		{
			GameManage.instance.coinsPopupShow ();
		}
		else
		{
			GameSetting.showNoInternetPopup ();
		}
	}

	private int CaculateGemEl(int numCus)
	{
		// Works in integer steps of 25 customers: below 75 gives 0, 75 to 99 gives 1, 100 to 124
		// gives 2, and from 125 on it is 2 × count − 7. For example, 150 customers gives count 6
		// and returns 5.
		int count = numCus / 25;
		if (count < 3)
		{
			return 0;
		}
		else if (count < 4)
		{
			return 1;
		}
		else if (count < 5)
		{
			return 2;
		}
		else
		{
			return 2 * count - 7;
		}
	}

	/// <summary>
	/// With count = customers/25, 50 to 124 customers give (count-1)*Gem1Endless; from 125 the
	/// formula is (count-4)*Gem2Endless plus 3*Gem1Endless, e.g. 125 gives Gem2Endless +
	/// 3*Gem1Endless.
	/// </summary>
	private int CaculateGemEarn(int numCus)
	{
		// Below 50 customers, count is 0 or 1, so nothing is earned.
		int count = numCus / 25;
		if (count >= 2 && count <= 4)
		{
			return (count - 1) * GameSetting.Gem1Endless;
		}
		else if (count > 4)
		{
			return (count - 4) * GameSetting.Gem2Endless + (GameSetting.Gem1Endless * 3);
		}
		else
		{
			return 0;
		}
	}

	private int CaculateLostGem(int numCus)
	{
		// Three tiers: under 25 customers gives 0, 25 to 124 gives Gem1Endless, and 125 or more
		// gives Gem2Endless.
		if (numCus < 25)
		{
			return 0;
		}
		else if (numCus < 125)
		{
			return GameSetting.Gem1Endless;
		}
		else
		{
			return GameSetting.Gem2Endless;
		}
	}

	IEnumerator LoadNewScene(int time, int idScene)
	{
		// The loading prefab is placed under the object named Canvas and is handed the async
		// operation to track load progress. The coroutine then yields every frame until the load
		// finishes.
		GameObject tran = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
		tran.transform.parent = GameObject.Find("Canvas").transform;
		tran.transform.localPosition = Vector3.zero;
		tran.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		tran.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		StartCoroutine(LoadNewScene(timeAnimation, nextScene));
	}
}
