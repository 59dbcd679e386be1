/*
 * Runs one level of the restaurant game as a scene singleton. OnEnable resets the per-level
 * counters, builds the slot-state tables, enables the pans and dishes, starts customer spawning
 * through InitChar and starts a one-second CountDownTimer. InitChar schedules itself again with
 * Invoke: each call claims a free slot among four ListOrders and activates a pooled customer.
 * CountDownTimer lowers TIME_LEVEL and calls _callCheckGameOver, which passes to CheckGameOver;
 * that method shows the win popup or a buy-more popup, chosen by GameSetting.isFinish. The pause
 * methods set Time.timeScale and GameSetting._gameState, the boost methods spend stock and turn on
 * overlays, and the rest route the end-of-game rating, ad and shop popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;
using System;

public class GameManage : MonoBehaviour
{

	#region variable

	public static List<GameObject> _listCus;
	/// <summary>
	/// Reset to 0 in OnEnable and NeedCusbuy. _callCheckGameOver and CheckGameOver compare it with
	/// GameSetting.CUS_NUM to tell when every customer of a customer-limited round is done.
	/// </summary>
	public static int num_customer;
	public GameObject canvasParent;
	/// <summary>
	/// Entries may be empty. Every loop over this array checks the entry before calling SetActive
	/// or GetChild on it.
	/// </summary>
	public GameObject[] Square_Pan;
	public GameObject[] Clock_Square;
	public GameObject[] ListDish_Hotdog;
	public GameObject[] Round_Pan;
	public GameObject[] Clock_Round;
	public GameObject[] ListDish_Bugger;
	public GameObject[] Fried;
	public Image[] Sausage;
	public Image[] Hotdog;
	public Image[] Meat;
	public Image[] Bugger;
	public GameObject RecycleBin;
	public GameObject ClockMachine;
	public GameObject Soda;
	public GameObject ClockCoke;
	public GameObject Background;
	public GameObject Coke1;
	public GameObject Coke2;
	public GameObject Coke3;
	public GameObject[] ClockCokeUp1;
	public GameObject[] ClockCokeUp2;
	/// <summary>
	/// Slot-state tables keyed by a prefix plus the slot index, such as "Sausage0" or "Meat2". Each
	/// entry starts at 0. OnEnable creates them, so they are null until the first instance is
	/// enabled.
	/// </summary>
	public Dictionary<string, int> SetState_Square_Pan;
	public Dictionary<string, int> SetState_ListDish_Hotdog;
	public Dictionary<string, int> Setstate_Machine;
	public Dictionary<string, int> SetState_Round_Pan;
	public Dictionary<string, int> SetState_ListDish_Bugger;
	public Dictionary<string, int> List_Fried;
	public Dictionary<string, int> StateMachine;
	/// <summary>
	/// Indexed only as slots 0 to 3, so the array needs at least four entries. ListOrder.checkCus
	/// marks a slot as already taken by a customer.
	/// </summary>
	public GameObject[] ListOrders;
	/// <summary>
	/// Spawn positions are read only at index 0 or 1, so two entries are enough.
	/// </summary>
	public Transform[] Spawnpoints;
	/// <summary>
	/// Pool of customer objects that are reused by index _rand rather than instantiated.
	/// </summary>
	public GameObject[] Player;
	public GameObject playerVip;
	/// <summary>
	/// Index of the next pooled customer. OnEnable sets it with Random.Range(3, 8), which gives 3
	/// to 7. The first spawn reads Player[_rand] before any wrap check, so Player needs at least
	/// eight entries.
	/// </summary>
	protected int _rand;
	public GameObject closed;
	/// <summary>
	/// CheckGameOver and RemoveAllCoin read only the first four entries.
	/// </summary>
	public GameObject[] coins;
	/// <summary>
	/// Set by the first OnEnable to run. A second instance returns early and leaves the level state
	/// alone.
	/// </summary>
	public static GameManage instance;
	public GameObject _gameWin;
	public GameObject _gameLose;
	public GameObject _CusBuy;
	public GameObject backgroundMusic;
	public GameObject _CusBuyTime;
	public GameObject popupBuyError;
	/// <summary>
	/// Set true once an end-of-round popup has been shown, so the per-second CheckGameOver does not
	/// show another. NeedCusbuy, NeedTimeBuy and Great set it back to false.
	/// </summary>
	public bool _StateGame;
	/// <summary>
	/// Set true when a scan finds a free order slot, and cleared after a customer takes that slot.
	/// </summary>
	public bool _checkInitCus;
	public GameObject popupPause;
	public static bool _isClaim;
	public static int _numberMissionDone;
	public static int coutCombo;
	public static int indexMana;
	/// <summary>
	/// Update adds scaled frame time to this only while the state is isPlaying. OnEnable resets it
	/// to 0.
	/// </summary>
	public static float coutTimeCombo;
	public TopBar topBar;
	/// <summary>
	/// Counter shared by PauseGame, OnPauseGame and ResumeGame. It takes the values 1 and 0 in turn
	/// across their calls.
	/// </summary>
	int settime = 0;
	/// <summary>
	/// Set by AddCustomer. The next InitChar call clears it and returns at once.
	/// </summary>
	public bool isAddCustomer;
	int idSpawnpoint;
	public int idListOrder;
	/// <summary>
	/// Number of customers spawned in this round. It decides the remaining count on the TopBar and
	/// when the closed sign appears.
	/// </summary>
	public int CountCus;
	public bool hasRate;
	public bool hasStaterPack;
	/// <summary>
	/// Number of VIP customers spawned so far. Each one raises the coin threshold in
	/// HasCharacterVip.
	/// </summary>
	public int numberChacterVip;
	[SerializeField]
	public List<PlayerController> _List_Player = new List<PlayerController> ();
	/// <summary>
	/// Guard read by _callCheckGameOver. The shown code only ever sets it to true.
	/// </summary>
	public bool _checkGameOver = true;
	private Dictionary<string,object> parameters = new Dictionary<string, object> ();
	[SerializeField]
	public GameObject[] AllClockCook;

	#endregion

	/// <summary>
	/// Picks the sprites for the restaurant whose food-manager singleton exists. The chain is
	/// if/else, so only the first non-null manager in this order is applied.
	/// </summary>
	void Start ()
	{
		Input.multiTouchEnabled = true;
		DataManager.OnUnlockBackKey ();
		GameSupport.GameData.gameState = GameSupport.GameState.START;
		if (FoodManager7.intance) {
			UpgradeCoke ();
			for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
				ListDish_Hotdog [i].GetComponent<Image> ().sprite = FoodManager7.intance.diskDonut;
			}
		} else if (FoodManage1.instance) {
			for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
				ListDish_Hotdog [i].GetComponent<Image> ().sprite = FoodManage1.instance.disk;
			}
			for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				ListDish_Bugger [i].GetComponent<Image> ().sprite = FoodManage1.instance.disk;
			}
		} else if (FoodManager8.intance) {
			for (int i = 0; i < GameSetting.Round_Pan_Num; i++) {
				Round_Pan [i].GetComponent<Image> ().sprite = FoodManager8.intance.panCake;
			}
		} else if (FoodManage.instance || FoodManage4.instance || FoodManager6.instance) {
			UpgradeCoke ();
		} else if (FoodManager9.instance) {
			for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				ListDish_Bugger [i].GetComponent<Image> ().sprite = FoodManager9.instance.dish_waffle;
			}
			for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
				ListDish_Hotdog [i].GetComponent<Image> ().sprite = FoodManager9.instance.dish_cookie;
			}
		}
	}


	/// <summary>
	/// Leaves the level by loading scene 2. It restores timeScale because an end popup may have
	/// frozen time at 0.
	/// </summary>
	public void Great ()
	{
		_StateGame = false;
		GameConstan.IsGameWin = false;
		loadingDay (this.transform.root, 0, 2);
		SoundManager.instance.SoundButtonClick ();
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Loads the same scene as Great but leaves _StateGame and the win flag as they are.
	/// </summary>
	public void backToMap ()
	{
		loadingDay (this.transform.root, 0, 2);
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
	}

	public void GameOver ()
	{
		_gameLose.SetActive (true);
		UnityAnalyticsManager.Fail_screen_triggered (GameSetting.Num_Levels);
	}

	/// <summary>
	/// Spends gems to continue a customer-limited round with three more customers. If the player
	/// lacks gems, it opens the in-app store instead.
	/// </summary>
	public void NeedCusbuy ()
	{
		SoundManager.instance.SoundButtonClick ();
		if (GameConstan.GetGem () >= NeedBuyCus.PriceGem) {
			_checkGameOver = true;
			_StateGame = false;
			// Setting CUS_NUM to 3 and zeroing num_customer and CountCus restarts the
			// customer-count checks in InitChar and CheckGameOver from zero.
			GameSetting.CUS_NUM = 3;
			num_customer = 0;
			idSpawnpoint = 0;
			CountCus = 0;
			isAddCustomer = false;
			TopBar.instance.txtCUS_NUM.text = GameSetting.CUS_NUM.ToString ();
			// Invoke counts scaled time. The restart spawn therefore waits until timeScale is set
			// back to 1 further down in this method.
			Invoke ("InitChar", 1f);
			GameConstan.AddGem (-NeedBuyCus.PriceGem, true);
			UnityAnalyticsManager.Whisk_spending (2);
			UnityAnalyticsManager.Retry_level (GameSetting.Num_Levels, PlayerPrefsX.GetInt ("LevelUp" + GameSetting.Num_Levels.ToString (), 0));
			_CusBuy.SetActive (false);
			HideNeedBuyCus ();
			BackgroudMusic.Intance.PlayMusic ();
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			Time.timeScale = 1;
			instance._StateGame = false;
		} else {
			IAPControler.IAP_eventState = IAP_State.IAP_store_opened_during_gameplay;
			GameSetting.ShowConfirmIAP (true);
		}
	}

	/// <summary>
	/// Continues a timed round for a gem cost by setting TIME_LEVEL to 30 seconds. The loss popup
	/// appears only once TIME_LEVEL has reached 0.
	/// </summary>
	public void NeedTimeBuy ()
	{
		SoundManager.instance.SoundButtonClick ();
		if (GameConstan.GetGem () >= NeedBuyCus.PriceGem) {
			_checkGameOver = true;
			_StateGame = false;
			GameSetting.TIME_LEVEL = 30;
			CountCus = 0;
			isAddCustomer = false;
			GameConstan.AddGem (-NeedBuyCus.PriceGem, true);
			UnityAnalyticsManager.Whisk_spending (2);
			UnityAnalyticsManager.Retry_level (GameSetting.Num_Levels, PlayerPrefsX.GetInt ("LevelUp" + GameSetting.Num_Levels.ToString (), 0));
			_CusBuyTime.SetActive (false);
			HideNeedBuyTime ();
			BackgroudMusic.Intance.PlayMusic ();
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			Time.timeScale = 1;
			instance._StateGame = false;
		} else {
			GameSetting.ShowConfirmIAP (true);
		}
	}

	#region OnEnable

	/// <summary>
	/// Initialises the level once. instance is static, so re-enabling the same object returns
	/// early. After a scene reload, the destroyed old instance tests as false in Unity, and the new
	/// object initialises again.
	/// </summary>
	void OnEnable ()
	{

		int numberDish_Bugger;
		int numberRound_Pan;
		// Levels 101 to 130 get one extra burger dish and one extra round pan. For example, level
		// 110 with Dish_Bugger_Num 3 enables four dishes, so the arrays must have that many
		// entries.
		if (GameSetting.Num_Levels < 131 && GameSetting.Num_Levels >= 101) {
			numberDish_Bugger = GameSetting.Dish_Bugger_Num + 1;
			numberRound_Pan = GameSetting.Round_Pan_Num + 1;
		} else {
			numberDish_Bugger = GameSetting.Dish_Bugger_Num;
			numberRound_Pan = GameSetting.Round_Pan_Num;
		}
		if (instance) {
			return;
		}
		instance = this;

		PlayerController.hungry = false;
		GameSetting.hasBurn = false;
		GameSetting.hasBin = false;
		GameSetting.isBuyNM = false;
		num_customer = 0;
		GameSetting.Current_Coins = 0;
		GameSetting.Current_Cus = 0;
		GameSetting.Current_Heart = 0;
		GameSetting.Current_Gems = 0;
		LoadData.fromMapScene = false;
		_rand = UnityEngine.Random.Range (3, 8);
		_checkGameOver = true;
		GameSetting.inGamePlay = true;
		SetState_Round_Pan = new Dictionary<string, int> ();
		SetState_Square_Pan = new Dictionary<string, int> ();
		SetState_ListDish_Hotdog = new Dictionary<string, int> ();
		SetState_ListDish_Bugger = new Dictionary<string, int> ();
		Setstate_Machine = new Dictionary<string, int> ();
		List_Fried = new Dictionary<string, int> ();
		StateMachine = new Dictionary<string, int> ();
		StateMachine.Add ("Machine", 0);
		// The hotdog station is set up here only without FoodManager6, and only when FoodID2 is
		// positive or this is level 0. With FoodManager6 it is set up unconditionally further
		// down. The two branches never both run, so Dictionary.Add never meets a duplicate key.
		if (!FoodManager6.instance) {
			if (GameSetting.FoodID2 > 0 || GameSetting.Num_Levels == 0) {
				for (int i = 0; i < GameSetting.Square_Pan_Num; i++) {
					if (Square_Pan [i]) {
						Square_Pan [i].SetActive (true);
						SetState_Square_Pan.Add ("Sausage" + i, 0);

					}
				}
				for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
					ListDish_Hotdog [i].SetActive (true);
					SetState_ListDish_Hotdog.Add ("Hotdog" + i, 0);
				}
			}
		}
		for (int i = 0; i < 3; i++) {
			List_Fried.Add ("Fried" + i, 0);
		}
		// The Meat key is added even when the pan entry is empty. Only SetActive is skipped for an
		// empty entry.
		for (int i = 0; i < numberRound_Pan; i++) {
			if (Round_Pan [i]) {
				Round_Pan [i].SetActive (true);
			}
			SetState_Round_Pan.Add ("Meat" + i, 0);
		}
		for (int i = 0; i < numberDish_Bugger; i++) {
			ListDish_Bugger [i].SetActive (true);
			SetState_ListDish_Bugger.Add ("Bugger" + i, 0);
		}
		if (FoodManager6.instance) {
			for (int i = 0; i < GameSetting.Square_Pan_Num; i++) {
				if (Square_Pan [i]) {
					Square_Pan [i].SetActive (true);
					SetState_Square_Pan.Add ("Sausage" + i, 0);

				}
			}
			for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++) {
				ListDish_Hotdog [i].SetActive (true);
				SetState_ListDish_Hotdog.Add ("Hotdog" + i, 0);
			}
		}

		// InitChar replaces this random slot with 0 or 1 before searching for a free slot. Only
		// Init3Character can start from the random value.
		idListOrder = UnityEngine.Random.Range (0, 4);
		if (CountCus == 0) {
			// On the first run of the boost tutorials for levels 10 and 15, no customer is
			// scheduled here. In every other case the first customer is spawned at once.
			if ((GameSetting.Num_Levels == 10 && !PlayerPrefs.HasKey ("TutorialBoostHappyHour"))
			    || (GameSetting.Num_Levels == 15 && !PlayerPrefs.HasKey ("TutorialBoostGroceries"))) {
				
			} else {
				Invoke ("InitChar", 0f);
			}
		} else {
			// If customers were already counted, the next spawn is delayed by 5 to 6 seconds.
			Invoke ("InitChar", UnityEngine.Random.Range (5f, 6f));
		}
		// Ticks once per second of scaled time, so the countdown and the game-over check stop
		// while timeScale is 0.
		InvokeRepeating ("CountDownTimer", 0f, 1f);

		if (!GameSetting.isDecorate) {
			UseBoost ();
		}

		GameSetting.numCoinFood = 0;
		GameSetting.numDoubleCoin = 0;
		GameSetting.numCombo = 0;
		GameSetting.numTip = 0;
		GameSetting.numCoinBin = 0;

		coutCombo = 0;
		coutTimeCombo = 0;

		GameSetting.isFBLogin = true;
		GameSetting.isTestGame = false;
		_StateGame = false;
		indexMana = UnityEngine.Random.Range (3, 8);
		ShowInterstitialScript.instance.LoadInterstitial ();
		AchievementControl.isBurn = false;
		NeedBuyCus.isLost = true;
	}

	#endregion

	/// <summary>
	/// Flips the background music object and swaps the sprite of the pause popup's ButtonSound. The
	/// sprite is loaded by name from Resources on every call.
	/// </summary>
	public void toggleMusic ()
	{
		if (backgroundMusic.activeSelf) {
			popupPause.transform.Find ("ButtonSound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("sound-btn-on");
			backgroundMusic.SetActive (false);
		} else {
			popupPause.transform.Find ("ButtonSound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("sound-btn-off");
			backgroundMusic.SetActive (true);
		}
	}

	/// <summary>
	/// Runs only from the playing state. Whichever branch the settime check takes, timeScale ends
	/// at 0, and settime changes between 1 and 0 with each call.
	/// </summary>
	public void PauseGame ()
	{
		if (GameSetting._gameState != GameSetting.GameState.isPlaying)
			return;
		GameSetting._gameState = GameSetting.GameState.isPause;
		SoundManager.instance.SoundButtonClick ();
		settime++;
		if (settime == 1) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
			settime = 0;
		}
		Time.timeScale = 0;
		Debug.Log ("alex: " + "Pause_during_play_screen_opened");
		UnityAnalyticsManager.Pause_during_play_screen_opened ();
		popupPause.SetActive (true);
	}

	public void OnPauseGame (bool stopMusic = false) {
		GameSetting._gameState = GameSetting.GameState.isPause;
		if (stopMusic) {
			BackgroudMusic.Intance.PauseMusic ();
		}

		settime++;
		if (settime == 1) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
			settime = 0;
		}
		Time.timeScale = 0;
	}

	/// <summary>
	/// Resumes directly without touching settime, so a later PauseGame or ResumeGame continues from
	/// whatever value settime holds.
	/// </summary>
	public void OnResumeGame ()
	{
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		Time.timeScale = 1;
		BackgroudMusic.Intance.PlayMusic ();
	}

	/// <summary>
	/// Changes only the state flag. timeScale and music are untouched.
	/// </summary>
	public void OnPauseGameState ()
	{
		GameSetting._gameState = GameSetting.GameState.isPause;

	}

	public void OnResumeGameState ()
	{
		GameSetting._gameState = GameSetting.GameState.isPlaying;
	}

	/// <summary>
	/// Toggles on settime alone and does not change _gameState. After one PauseGame, settime is 1,
	/// so this call makes it 2, then sets timeScale to 1 and resets settime to 0. Called with
	/// settime at 0, it sets timeScale to 0.
	/// </summary>
	public void ResumeGame ()
	{
		settime++;

		if (settime == 1) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
			settime = 0;
		}
	}

	/// <summary>
	/// Spawns at most one customer per call and schedules the next call with Invoke. A call that is
	/// blocked retries after 1 second. The chain ends on game over, on a swallowed call, or when a
	/// customer-limited round reaches CUS_NUM.
	/// </summary>
	public void InitChar ()
	{
		if (GameSetting._gameState == GameSetting.GameState.isGameover)
			return;
		// A call consumed here neither spawns nor schedules another, so it ends one pending chain
		// of InitChar calls.
		if (isAddCustomer) {
			isAddCustomer = false;
			return;
		}
		// Steps idSpawnpoint through 0 and 1. In a tutorial the slot search starts at slot 0.
		// Otherwise it starts at slot 1.
		idSpawnpoint++;
		if (idSpawnpoint > 1) {
			idSpawnpoint = 0;
		}
		if (GameSetting.isTutorial ()) {
			idListOrder = 0;
			idSpawnpoint = 0;
		} else {
			idListOrder = 1;
		}

		// The first group of isFinish values is limited by customer count. The second group has no
		// count limit and keeps spawning for as long as the timer runs. Values not listed fall
		// through without spawning or rescheduling.
		switch (GameSetting.isFinish) {
		case 1:
		case 3:
		case 7:
		case 8:
		case 9:
		case 11:
		case 12:
		case 15:
        case 16:
        case 19:
			if (CountCus < GameSetting.CUS_NUM) {
				for (int i = 0; i < 4; i++) {
					if (!ListOrders [i].GetComponent<ListOrder> ().checkCus) {
						_checkInitCus = true;
						break;
					}
				}
				// Tutorials, an open buy popup, decorate mode or a finished endless run hold
				// spawning back. Spawning is retried every second until they clear.
				if (CheckOutInitCustomer ()) {
					Invoke ("InitChar", 1f);
				} else if (_checkInitCus && !_CusBuyTime.activeInHierarchy) {
					// Moves idListOrder forward, wrapping from 3 to 0, to the first free slot. For
					// example, starting at 1 with slots 1 and 2 taken, it stops at 3.
					while (ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus) {
						if (idListOrder < 3) {
							idListOrder++;
						} else {
							idListOrder = 0;
						}
					}

					GameObject p = Player[_rand];
					// In endless levels past the coin threshold, a new VIP object is instantiated
					// under Background instead of reusing the pooled customer.
					if (HasCharacterVip ()) {
						p = Instantiate (playerVip, Spawnpoints [idSpawnpoint].localPosition, Quaternion.identity) as GameObject;
						p.transform.SetParent (Background.transform);
						p.transform.localScale = Vector3.one;
						numberChacterVip++;
					}

					p.SetActive (true);
					PlayerController pc = p.GetComponent<PlayerController> ();
					_List_Player.Add (pc);
					// The side is chosen by slot: slots 0 and 1 enter from Spawnpoints[1], slots 2
					// and 3 from Spawnpoints[0]. This replaces the value computed at the top of
					// the method.
					if (idListOrder < 2) {
						idSpawnpoint = 1;
					} else {
						idSpawnpoint = 0;
					}
					p.transform.localPosition = Spawnpoints [idSpawnpoint].localPosition;
					// Moving the customer to the first child index makes it draw beneath its
					// siblings in this UI hierarchy.
					p.transform.SetSiblingIndex (0);
					pc._target = ListOrders [idListOrder].transform;
					// Stores the pool index as a 1-based number. _rand advances even when a VIP
					// was spawned instead of the pooled object.
					pc.indexCustomer = _rand + 1;
					idSpawnpoint++;

					_rand++;
					// CountCus has not been incremented yet, so this test always passes here. The
					// last allowed spawn still schedules one more call. With CUS_NUM 5, the sixth
					// call finds CountCus at 5 and ends the chain.
					if (CountCus < GameSetting.CUS_NUM) {
						Invoke ("InitChar", UnityEngine.Random.Range (GameSetting.ListTimeCusRandom [0], GameSetting.ListTimeCusRandom [1]));
					}

					CountCus++;
					// Shows the closed sign once the final customer has spawned. Its volume
					// follows the sound setting.
					if (CountCus == GameSetting.CUS_NUM) {
						closed.SetActive (true);
						closed.GetComponent<AudioSource> ().volume = SettingSoundMusic.volumSound;
					}
					ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus = true;
					TopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString ();
					TopBar.instance.numberCus = GameSetting.CUS_NUM - CountCus;
					_checkInitCus = false;

				} else {
					Invoke ("InitChar", 1f);
				}
			}
			break;

		case 2:
		case 4:
        case 5:
        case 6:
        case 10:
        case 13:
		case 14:
        case 17:
        case 18:
        case 20:
			// The timed group runs the same slot search and spawn. It has no count limit, no VIP,
			// no closed sign and no TopBar count, and it always schedules the next call.
			for(int i = 0; i < 4; i++)
			{
				if(!ListOrders[i].GetComponent<ListOrder>().checkCus){
					_checkInitCus = true;
					break;
				}
			}
				if(CheckOutInitCustomer()){
					Invoke ("InitChar", 1f);
				}
				else if(_checkInitCus && !_CusBuyTime.activeInHierarchy){
					while (ListOrders[idListOrder].GetComponent<ListOrder>().checkCus) {
						if (idListOrder < 3) {
							idListOrder++;
						} else {
							idListOrder = 0;
						}
					}

			GameObject p = Player[_rand];
			p.SetActive (true);
			PlayerController pc = p.GetComponent<PlayerController> ();
			_List_Player.Add (pc);
			if (idListOrder < 2) {
				idSpawnpoint = 1;
			} else {
				idSpawnpoint = 0;
			}
			p.transform.localPosition = Spawnpoints [idSpawnpoint].localPosition;
			p.transform.SetSiblingIndex (0);

			pc._target = ListOrders [idListOrder].transform;
			pc.indexCustomer = _rand + 1;
			idSpawnpoint++;
			_rand++;
			Invoke ("InitChar", UnityEngine.Random.Range (GameSetting.ListTimeCusRandom [0], GameSetting.ListTimeCusRandom [1]));
			CountCus++;

			ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus = true;
			_checkInitCus = false;
		}else{
			Invoke ("InitChar", 1f);
		}
			break;
		}
		// Wraps the pool index after each call, so the next Player[_rand] stays in range.
		if (_rand >= Player.Length)
			_rand = 0;
	}

	/// <summary>
	/// Spawns up to three customers in one call. It skips CheckOutInitCustomer and marks the game
	/// as playing. An iteration with no free slot, or with the time-buy popup active, spawns
	/// nothing and is not retried. After the third iteration it starts the regular InitChar chain.
	/// </summary>
	public void Init3Character ()
	{
		for (int j = 0; j < 3; j++) {
			// The position comes straight from idSpawnpoint, not from the slot. Starting from 0,
			// the three iterations use spawn points 1, 0, 0.
			idSpawnpoint++;
			if (idSpawnpoint > 1) {
				idSpawnpoint = 0;
			}
			if (GameSetting.isTutorial ()) {
				idListOrder = 0;
				idSpawnpoint = 0;
			}

			switch (GameSetting.isFinish) {
			case 1:
			case 3:
			case 7:
			case 8:
			case 9:
			case 11:
			case 12:
			case 15:
            case 16:
            case 19:
				if (CountCus < GameSetting.CUS_NUM) {
					for (int i = 0; i < 4; i++) {
						if (!ListOrders [i].GetComponent<ListOrder> ().checkCus) {
							_checkInitCus = true;
							break;
						}
					}

					if (_checkInitCus && !_CusBuyTime.activeInHierarchy) {
						while (ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus) {
							if (idListOrder < 3) {
								idListOrder++;
							} else {
								idListOrder = 0;
							}
						}

						GameObject p = Player [_rand];
						p.SetActive (true);

						PlayerController pc = p.GetComponent<PlayerController> ();

						_List_Player.Add (pc);
						p.transform.localPosition = Spawnpoints [idSpawnpoint].localPosition;

						p.transform.SetSiblingIndex (0);

						pc._target = ListOrders [idListOrder].transform;
						pc.indexCustomer = _rand + 1;

						idSpawnpoint++;
						_rand++;
						GameSetting._gameState = GameSetting.GameState.isPlaying;
						CountCus++;
						if (CountCus == GameSetting.CUS_NUM) {
							closed.SetActive (true);
							closed.GetComponent<AudioSource> ().volume = SettingSoundMusic.volumSound;
						}
						ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus = true;
						TopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString ();
						TopBar.instance.numberCus = GameSetting.CUS_NUM - CountCus;
						_checkInitCus = false;
					}
				}
				break;

			case 2:
			case 4:
        case 5:
        case 6:
        case 10:
        case 13:
			case 14:
        case 17:
        case 18:
        case 20:
			for(int i = 0; i < 4; i++)
			{
				if(!ListOrders[i].GetComponent<ListOrder>().checkCus){
					_checkInitCus = true;
					break;
				}
			}

			if(_checkInitCus && !_CusBuyTime.activeInHierarchy){
					while (ListOrders[idListOrder].GetComponent<ListOrder>().checkCus) {
						if (idListOrder < 3) {
							idListOrder++;
						} else {
							idListOrder = 0;
						}
					}

			GameObject p = Player[_rand];
			p.SetActive (true);

			PlayerController pc = p.GetComponent<PlayerController> ();
			_List_Player.Add (pc);
			p.transform.localPosition = Spawnpoints [idSpawnpoint].localPosition;

						p.transform.SetSiblingIndex (0);
			pc._target = ListOrders [idListOrder].transform;
			pc.indexCustomer = _rand + 1;

			idSpawnpoint++;
			_rand++;
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			CountCus++;
						ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus = true;
						_checkInitCus = false;
					}
			break;
			}
			if (_rand >= Player.Length)
				_rand = 0;
			if (j == 2)
				Invoke ("InitChar", UnityEngine.Random.Range (GameSetting.ListTimeCusRandom [0], GameSetting.ListTimeCusRandom [1]));
		}
	}

	/// <summary>
	/// Cancels every pending InitChar call, which stops spawning until something calls InitChar
	/// again.
	/// </summary>
	public void CancelInvokeCharacter ()
	{
		CancelInvoke ("InitChar");
	}

	/// <summary>
	/// Adds one customer, but only when all four slots are empty and spawning is not held back. The
	/// flag set after the call makes the next InitChar return, so this does not leave an extra
	/// spawn chain running.
	/// </summary>
	public void AddCustomer ()
	{
		for(int i = 0; i < 4; i++)
		{
			if(ListOrders[i].GetComponent<ListOrder>().checkCus)
				return;
		}
		if (CheckOutInitCustomer ())
			return;
        InitChar();
        isAddCustomer = true;
    }

	void Update ()
	{
		if (GameSetting._gameState == GameSetting.GameState.isPlaying)
			coutTimeCombo += Time.deltaTime;
	}

	/// <summary>
	/// Timed levels are checked when TIME_LEVEL reaches 0, and leftover coins are cleared first.
	/// Other levels are checked once num_customer equals CUS_NUM.
	/// </summary>
	void _callCheckGameOver ()
	{
		if (!_checkGameOver)
			return;
		if (GameSetting.LevelTimer ()) {
			if (GameSetting.TIME_LEVEL == 0) {
				RemoveAllCoin ();
				CheckGameOver ();
			}
		} else {
			if (num_customer == GameSetting.CUS_NUM) {
				CheckGameOver ();
			}
		}
	}

	/// <summary>
	/// Tutorials with TutorialBurn, and decorate mode, never end here. _StateGame stops the popup
	/// from being shown again on every later tick.
	/// </summary>
	void CheckGameOver ()
	{
		if (TutorialBurn.intance != null || GameSetting.isDecorate) {
			return;
		}
		// A customer-limited round does not end while any customer stands between x -700 and 700,
		// or while any of the first four coins is still active.
		if (!GameSetting.LevelTimer ()) {
			var _player = Background.GetComponentsInChildren<PlayerController> ();
			if (_player.Length != 0) {
				for (int i = 0; i < _player.Length; i++) {
					if (_player [i].transform.localPosition.x < 700 && _player [i].transform.localPosition.x > -700) {
						return;
					}
				}
			}
			for (int i = 0; i < 4; i++) {
				if (coins [i].activeInHierarchy) {
					
					return;
				}
			}
		} 

		// Cases 1, 3, 7, 8, 15 and 16 compare earned coins with STAR1 once every customer is done.
		// For example, with STAR1 100, 80 coins opens the buy-customers popup. Cases 9, 11, 12 and
		// 19 compare served customers with STAR1 instead. Unlisted values end nothing.
		switch (GameSetting.isFinish) {
		case 1:
		case 3:
		case 7:
		case 8:
		case 15:
		case 16:
			if (num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame) {
				NeedBuyCus.isLost = true;
				_CusBuy.SetActive (true);
				_StateGame = true;
			} else if (GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && (GameSetting.CUS_NUM - CountCus) == 0 && num_customer == GameSetting.CUS_NUM) {
				_gameWin.SetActive (true);
				BackgroudMusic.Intance.Sound_GameWin ();
				_StateGame = true;
			}
			break;
		// Timed coin levels settle at TIME_LEVEL 0. A loss freezes time behind the buy-time popup.
		// A win clears coins and customers before the win popup.
		case 2:
		case 4:
		case 5:
		case 6:
		case 17:
		case 18:
			if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame) {
				NeedBuyCus.isLost = true;
				_CusBuyTime.SetActive (true);
				_StateGame = true;
				Time.timeScale = 0f;
			} else if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame) {
				RemoveAllCoin ();
				RemoveCustomer ();
				_gameWin.SetActive (true);
				BackgroudMusic.Intance.Sound_GameWin ();
				_StateGame = true;
			}
			break;
		case 9:
		case 11:
		case 12:
		case 19:
			if (num_customer == GameSetting.CUS_NUM && GameSetting.Current_Cus < GameSetting.STAR1 && !_StateGame) {
				NeedBuyCus.isLost = true;
				_CusBuy.SetActive (true);
				_StateGame = true;
			} else if (GameSetting.Current_Cus >= GameSetting.STAR1 && !_StateGame && (GameSetting.CUS_NUM - CountCus) == 0 && num_customer == GameSetting.CUS_NUM) {
				_gameWin.SetActive (true);
				BackgroudMusic.Intance.Sound_GameWin ();
				_StateGame = true;
			}
			break;
		case 10:
		case 13:
		case 14:
		case 20:
			if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Cus < GameSetting.STAR1 && !_StateGame) {
				NeedBuyCus.isLost = true;
				_CusBuyTime.SetActive (true);
				_StateGame = true;
				Time.timeScale = 0f;
			} else if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Cus >= GameSetting.STAR1 && !_StateGame) {
				RemoveAllCoin ();
				RemoveCustomer ();
				_gameWin.SetActive (true);
				BackgroudMusic.Intance.Sound_GameWin ();
				_StateGame = true;
			}
			break;
		}

	}

	/// <summary>
	/// Clears only the first four coin effects, and only those that are active.
	/// </summary>
	public void RemoveAllCoin ()
	{
		for (int i = 0; i < 4; i++) {
			if (coins [i].activeInHierarchy) {
				coins [i].GetComponent<CoinsEffect> ().DestroyCoins ();
			}
		}
	}

	//Remove all customer
	public void RemoveCustomer ()
	{
		PlayerController[] _player = Background.transform.GetComponentsInChildren<PlayerController> ();
		foreach (PlayerController player in _player) {
			player.RemoveCharacter ();
		}
	}

	/// <summary>
	/// Returns true while spawning must wait. The checks run in order and the first match wins.
	/// Most gate a tutorial on CountCus or its CurrentStep. For example, TutorialRes2 holds back
	/// after the first customer, or from step 3 on.
	/// </summary>
	private bool CheckOutInitCustomer ()
	{
		if(NeedBuyCus.intance!= null && NeedBuyCus.intance.gameObject.active)
			return true;
		if(TutorialController.isTutorial && CountCus == 1 && TutorialController.CurrentStep != 6)
			return true;
		if(TutorialRestaurant1.isTutorial && CountCus == 1 && TutorialRestaurant1.CurrentStep != 6)
			return true;
		if(TutorialRestaurant1.isTutorial && CountCus == 2 && TutorialRestaurant1.CurrentStep != 9)
			return true;
		if(TutorialRestaurant1.isTutorial && CountCus == 1 && TutorialRestaurant1.CurrentStep != 6 && TutorialRestaurant1.CurrentStep != 9)
			return true;
		if(TutorialController.isTutorial && CountCus == 1 && TutorialController.CurrentStep != 11 && GameSetting.Num_Levels == 3)
			return true;
		if(TutorialRes2.isTutorial && (CountCus == 1 || TutorialRes2.CurrentStep >= 3))
			return true;
		if(TutorialRes3.isTutorial && (CountCus == 1))
			return true;
		if(TutorialRes6.isTutorial && (CountCus == 1 || TutorialRes6.CurrentStep > 6))
			return true;
		if(TutorialRes7.isTutorial && (CountCus == 1 || TutorialRes7.CurrentStep > 4))
			return true;
		if(TutorialRes8.isTutorial && (TutorialRes8.CurrentStep > 4 || CountCus == 1))
			return true;
		if(TutorialEndless.isTutorial)
			return true;
		if(TutorialRes4.isTutorial && (CountCus == 1 || TutorialRes4.CurrentStep >= 9))
			return true;
		if(TutorialRes9.isTutorial && (CountCus == 1))
			return true;
		if(TutorialBurn.isTutorial || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
			return true;
		if(TutorialBoostGamePlay.isTutorial && CountCus == 1 && GameSetting.Num_Levels == 8)
			return true;
		if(TutorialBoostGamePlay.isTutorial && CountCus == 3 && (GameSetting.Num_Levels == 10 || GameSetting.Num_Levels == 15))
			return true;
		if(GameSetting.isDecorate)
			return true;
		if(TutorialCustomer.isTutorial)
			return true;
		if(TutorialTrash.isTutorial)
			return true;
		if(GameSupport.GameData.gameState == GameSupport.GameState.FINISH_ENDLESS)
			return true;
        return false;
    }

	/// <summary>
	/// Lowers the timer by one second unless a tutorial is running, the lose popup is showing or
	/// the stop-time boost is in use. The timer never goes below 0. The game-over check is skipped
	/// in tutorials.
	/// </summary>
	void CountDownTimer ()
	{
		if (GameSetting.TIME_LEVEL > 0 && !_gameLose.activeSelf && !GameSetting.isTutorial () && !BoostStopTime.isUsed) {
			GameSetting.TIME_LEVEL--;
		}

		if (TopBar.instance) {
			TopBar.instance.txtTimer.text = GameSetting.TIME_LEVEL.ToString ();
		}

		if (!GameSetting.isTutorial ()) {
			_callCheckGameOver ();
		}
	}

	/// <summary>
	/// Places the loading prefab under the object named Canvas and waits time seconds.
	/// WaitForSeconds counts scaled time. It then loads idScene asynchronously and hands the
	/// operation to LoadingAnimation to display.
	/// </summary>
	private IEnumerator LoadNewScene (int time, int idScene)
	{
		GameObject loading = Instantiate (Resources.Load ("Prefab/loading")) as GameObject;
		loading.transform.parent = GameObject.Find ("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (time);
		AsyncOperation async = SceneManager.LoadSceneAsync (idScene);
		loading.GetComponentInChildren<LoadingAnimation> ().async = async;
		while (!async.isDone) {
			yield return null;
		}

	}

	///Loading day

	public void loadingDay (Transform transform, int timeAnimation, int nextScene)
	{
		// Only nextScene is used. The transform and the animation time are not passed on.
		GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
	}

	/// <summary>
	/// Reads the drink machine's upgrade level from the setting for the active restaurant. The
	/// first non-null manager in the chain wins. Level 1 shows Coke1, level 2 shows Coke2, and any
	/// other value shows Coke3.
	/// </summary>
	void UpgradeCoke ()
	{
		int coke1 = GameSetting.CokeUp;
		if (FoodManager7.intance) {
			coke1 = GameSetting.MachineSoda7Up;
		} else if (FoodManager6.instance) {
			coke1 = GameSetting.MSodaPizzaUp;
		} else if (FoodManager5.instance) {
			coke1 = GameSetting.CokeMachineUp;
		} else if (FoodManage4.instance) {
			coke1 = GameSetting.TeaMachineUp;
		} else if (FoodManage2.instance) {
			coke1 = GameSetting.CoffeMachineUp;
		}
		if (coke1 == 1) {
			Coke1.SetActive (true);
			Coke2.SetActive (false);
			Coke3.SetActive (false);
			if (FoodManager7.intance) {
				Coke1.GetComponent<Image> ().sprite = FoodManager7.intance.sodaMachine;
			}
		} else if (coke1 == 2) {
			Coke1.SetActive (false);
			Coke2.SetActive (true);
			Coke3.SetActive (false);
			if (FoodManager7.intance) {
				Coke2.GetComponent<Image> ().sprite = FoodManager7.intance.sodaMachine;
			}
		} else {
			Coke1.SetActive (false);
			Coke2.SetActive (false);
			Coke3.SetActive (true);
			if (FoodManager7.intance) {
				Coke3.GetComponent<Image> ().sprite = FoodManager7.intance.sodaMachine;
			}
		}
	}

	/// <summary>
	/// Only NumberSBR is read. Without internet nothing is shown. After the game has been rated,
	/// only the ads or starter-pack check runs.
	/// </summary>
	public void showRateCouter (int NumberSBR, int numberGameWin, int numberGamerLost)
	{
		if (!SkeletonIRVExample.HasInternet ())
			return;
		if (PlayerPrefs.HasKey ("isAlreadyRateGame")) {
			showSbrOrAds (PlayerPrefs.GetInt ("indexGameEnd"));
			return;
		}

		int rateCounter1 = MenuController.RateCounter1;
		int rateCounter2 = MenuController.RateCounter2;


		string showRad = PlayerPrefs.GetString ("CanRate_");
		string typeRate = PlayerPrefs.GetString ("RateSystem");

		if (showRad == "YES") {
			// With rateCounter1 3 and rateCounter2 5, rating is offered at 3 and 6, then at 11, 16
			// and so on. At NumberSBR 0 the remainder is -1 in C#, so that case goes to ads.
			if (NumberSBR > 0 && NumberSBR <= rateCounter1 * 2) {
				if (NumberSBR % rateCounter1 == 0) {
					// "ON" and "OFF" map to showRateStand false and true. Any other value leaves
					// it unchanged.
					if (typeRate == "ON")
						RatingManager.showRateStand = false;
					if (typeRate == "OFF")
						RatingManager.showRateStand = true;
					ShowRate ();
				} else {
					showSbrOrAds (PlayerPrefs.GetInt ("indexGameEnd"));
				}
			} else if ((NumberSBR - rateCounter1 * 2) % rateCounter2 == 0) {
				if (typeRate == "ON")
					RatingManager.showRateStand = false;
				if (typeRate == "OFF")
					RatingManager.showRateStand = true;
				ShowRate ();
			} else {
				showSbrOrAds (PlayerPrefs.GetInt ("indexGameEnd"));
			}
		} else {
			showSbrOrAds (PlayerPrefs.GetInt ("indexGameEnd"));			
		}
	}

	/// <summary>
	/// Only sets a flag. Nothing is shown here.
	/// </summary>
	public void ShowRate ()
	{
		hasRate = true;
	}

	/*+++++++++++++++use boost++++++++++++++++++*/

	public void UseBoost ()
	{
		string boostUsed = string.Empty;
		if (GameConstan.notFire) {
			boostUsed = "TEFLON,";
			if (GameSetting.useBoost1) {
				if (!NotFireBoost.isTutorial) {
					GameConstan.AddNumberNotFire (-1);
				} else {
					NotFireBoost.isTutorial = false;
				}
				AchievementControl.AddScoreAchiment (AchievementType.Type1, 1);
				DailyTaskControl.OnAddScoreUseXBoost ();
				GameSetting.useBoost1 = false;
				EventUseBoost (boostUsed);
			}
			// Round_Pan entries are not checked here, so every entry must exist and have a child.
			for (int i = 0; i < Round_Pan.Length; i++) {
				Round_Pan [i].transform.GetChild (0).gameObject.SetActive (true);
			}
			for (int i = 0; i < Square_Pan.Length; i++) {
				if (Square_Pan [i]) {
					Square_Pan [i].transform.GetChild (0).gameObject.SetActive (true);
				}
			}
		} 
		if (GameConstan.doubleCoin) {
			boostUsed += "DOUBLE_COIN,";
			if (GameSetting.useBoost2) {
				if (!BoostDoubleCoin.isTutorial) {
					GameConstan.AddNumberDoubleCoin (-1);
				} else {
					BoostDoubleCoin.isTutorial = false;
				}
				AchievementControl.AddScoreAchiment (AchievementType.Type2, 1);
				DailyTaskControl.OnAddScoreUseXBoost ();
				GameSetting.useBoost2 = false;
				EventUseBoost (boostUsed);
			} 
			for (int i = 0; i < ListDish_Bugger.Length; i++) {
				ListDish_Bugger [i].transform.GetChild (0).gameObject.SetActive (true);
			}
			for (int i = 0; i < ListDish_Hotdog.Length; i++) {
				ListDish_Hotdog [i].transform.GetChild (0).gameObject.SetActive (true);
			}
		} 
		if (GameConstan.fastCooking) {
			boostUsed += "WARP";
			if (GameSetting.useBoost3) {
				if (!BoostFastCook.isTutorial) {
					GameConstan.AddNumberFastCook (-1);
				} else {
					BoostFastCook.isTutorial = false;
				}
				AchievementControl.AddScoreAchiment (AchievementType.Type3, 1);
				DailyTaskControl.OnAddScore (DailyType.Type25, 1);
				DailyTaskControl.OnAddScoreUseXBoost ();
				GameSetting.useBoost3 = false;
				EventUseBoost (boostUsed);
			}
		} 
	}

	/// <summary>
	/// Always spends stock when the flag is set, with no tutorial exception. The round pans are
	/// skipped under FoodManager6 and the square pans under FoodManage4.
	/// </summary>
	public void UseBoostNotFire ()
	{
		string boostUsed = string.Empty;
		if (GameConstan.notFire) {
			boostUsed = "TEFLON,";
			if (GameSetting.useBoost1) {
				GameConstan.AddNumberNotFire (-1);
				AchievementControl.AddScoreAchiment (AchievementType.Type1, 1);
				GameSetting.useBoost1 = false;
				EventUseBoost (boostUsed);
			}
			if (!FoodManager6.instance) {
				for (int i = 0; i < Round_Pan.Length; i++) {
					Round_Pan [i].transform.GetChild (0).gameObject.SetActive (true);
				}
			}
			if (!FoodManage4.instance) {
				for (int i = 0; i < Square_Pan.Length; i++) {
					if (Square_Pan [i]) {
						Square_Pan [i].transform.GetChild (0).gameObject.SetActive (true);
					}
				}
			}
		} 
	}

	/// <summary>
	/// Turns on the overlays under every dish. FoodManager6 also gets its own double-coin
	/// activation.
	/// </summary>
	public void UseBoostDoubleCoin ()
	{
		string boostUsed = string.Empty;
		if (GameConstan.doubleCoin) {
			boostUsed += "DOUBLE_COIN,";
			if (GameSetting.useBoost2) {
				GameConstan.AddNumberDoubleCoin (-1);
				AchievementControl.AddScoreAchiment (AchievementType.Type2, 1);
				GameSetting.useBoost2 = false;
				EventUseBoost (boostUsed);
			}
			for (int i = 0; i < ListDish_Bugger.Length; i++) {
				ListDish_Bugger [i].transform.GetChild (0).gameObject.SetActive (true);
			}
			for (int i = 0; i < ListDish_Hotdog.Length; i++) {
				ListDish_Hotdog [i].transform.GetChild (0).gameObject.SetActive (true);
			}
			if (FoodManager6.instance) {
				FoodManager6.instance.ActiveDoubleCoin ();
			}
		} 
	}

	/// <summary>
	/// Spends one unit of stock on every call, without checking useBoost3. Each restaurant's clocks
	/// carry their own TimeCooking type, so the active food manager decides which component is
	/// fetched. Only clocks on active objects are sped up.
	/// </summary>
	public void UseBoostFastCook ()
	{
		string boostUsed = string.Empty;
		if (GameConstan.fastCooking) {
			boostUsed += "WARP";
			EventUseBoost (boostUsed);
			GameConstan.AddNumberFastCook (-1);
			AchievementControl.AddScoreAchiment (AchievementType.Type3, 1);
			if (FoodManage.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking clock = AllClockCook [i].GetComponent<TimeCooking> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManage1.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking1 clock = AllClockCook [i].GetComponent<TimeCooking1> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManage2.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking2 clock = AllClockCook [i].GetComponent<TimeCooking2> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManage4.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking4 clock = AllClockCook [i].GetComponent<TimeCooking4> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManager5.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking5 clock = AllClockCook [i].GetComponent<TimeCooking5> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManager6.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking6 clock = AllClockCook [i].GetComponent<TimeCooking6> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManager7.intance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking7 clock = AllClockCook [i].GetComponent<TimeCooking7> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManager8.intance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking8 clock = AllClockCook [i].GetComponent<TimeCooking8> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} else if (FoodManager9.instance) {
				for (int i = 0; i < AllClockCook.Length; i++) {
					TimeCooking9 clock = AllClockCook [i].GetComponent<TimeCooking9> ();
					if (clock.gameObject.active) {
						clock.UsedBoostFastCook ();
					}
				}
			} 
		}
	}

	void EventUseBoost (string booster)
	{
		
	}

	public void ShowRatePopUp ()
	{
		// The popup is parented under the scene object found by the name Canvas.
		GameObject pop = Instantiate (Resources.Load ("Prefab/Map/PopupAmazing")) as GameObject;
		pop.transform.parent = GameObject.Find ("Canvas").transform;
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localScale = Vector3.one;
		pop.SetActive (true);
	}

	public void showRateStand ()
	{
		GameSetting.RatingShow ();
	}

	/// <summary>
	/// Starter-pack owners skip this entirely. Every AdsCounter-th game end flags an ad unless the
	/// player has bought anything. Otherwise every SPCounter-th end online flags the starter pack.
	/// With AdsCounter 3 and SPCounter 5, game 15 takes the ad branch, because that branch is
	/// checked first.
	/// </summary>
	public void showSbrOrAds (int indexGameOver)
	{
		if (PlayerPrefs.HasKey ("is_buy_starter_pack"))
			return;
		if (indexGameOver > 0 && indexGameOver % MenuController.AdsCounter == 0) {
			if (PlayerPrefs.HasKey ("buyAnyThing"))
				return;
			showAdsGameoverLoading = true;
		} else {
			showAdsGameoverLoading = false;
			if (indexGameOver > 0 && (indexGameOver % MenuController.SPCounter == 0) && SkeletonIRVExample.HasInternet ()) {
				hasStaterPack = true;
			}
		}
	}

	/// <summary>
	/// Set by showSbrOrAds and cleared by ShowAdsLoading.
	/// </summary>
	public bool showAdsGameoverLoading = false;

	public void ShowAdsLoading ()
	{
		if (showAdsGameoverLoading) {
			showAdsGameoverLoading = false;
		}
	}

	void showCongratualation ()
	{
		GameObject pop = Instantiate (Resources.Load ("Prefab/Congratualation")) as GameObject;
		pop.transform.SetParent (transform);
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localScale = Vector3.one;
		pop.SetActive (true);
	}


	/// <summary>
	/// Both this and coinsPopupShow open the same shop.
	/// </summary>
	public void gemPopupShow ()
	{
		GameSetting.ShopShow ();
	}

	public void coinsPopupShow ()
	{
		GameSetting.ShopShow ();
	}

	public void SPPopupShow ()
	{
		GameObject pop = Instantiate (Resources.Load ("Prefab/StarterPack") as GameObject);
		pop.transform.parent = GameObject.Find ("Canvas").transform;
		pop.transform.localPosition = Vector3.zero;
		pop.transform.localScale = Vector3.one;
	}

	void ShowNeedBuyCus ()
	{
		GameObject showNeedBuyCus = Instantiate (Resources.Load ("Prefab/gamePlay/NeedBuyCus1") as GameObject);
		// HideNeedBuyCus looks for this exact name as a child of the object named Canvas.
		showNeedBuyCus.name = "NeedBuyCus1";
		showNeedBuyCus.transform.parent = transform;
		showNeedBuyCus.transform.localPosition = Vector3.zero;
		showNeedBuyCus.transform.localScale = Vector3.one;
	}

	void ShowNeedBuyTime ()
	{
		GameObject showNeedBuyTime = Instantiate (Resources.Load ("Prefab/gamePlay/NeedBuyTime1") as GameObject);
		showNeedBuyTime.name = "NeedBuyTime1";
		showNeedBuyTime.transform.parent = transform;
		showNeedBuyTime.transform.localPosition = Vector3.zero;
		showNeedBuyTime.transform.localScale = Vector3.one;
	}

	void HideNeedBuyTime ()
	{
		// The popup is destroyed, and the event logged, only if the object exists at that path.
		GameObject _gameObjectNeedBuyTime = GameObject.Find ("Canvas/NeedBuyTime1");
		if (_gameObjectNeedBuyTime) {
			Destroy (_gameObjectNeedBuyTime);
			GameSetting.LogEvent ("Click_to_use_NMT_star", 1);
		}
	}

	void HideNeedBuyCus ()
	{
		GameObject _gameObjectNeedBuyCus = GameObject.Find ("Canvas/NeedBuyCus1");
		if (_gameObjectNeedBuyCus) {
			Destroy (_gameObjectNeedBuyCus);
			GameSetting.LogEvent ("Click_to_use_NMC_star", 1);
		}
	}

	/// <summary>
	/// Must be started as a coroutine. The animation name is cleared after 0.633 seconds of scaled
	/// time.
	/// </summary>
	public IEnumerator RecycleBinSpine ()
	{
		SoundManager.instance.SoundRecycleBin ();
		RecycleBin.GetComponent<SkeletonAnimation> ().AnimationName = "pull-back";
		yield return new WaitForSeconds (0.633f);
		RecycleBin.GetComponent<SkeletonAnimation> ().AnimationName = "";
	}


	//+++++++++++++++++++++++++++++++++++
	void OnApplicationPause (bool isPause)
	{
		if (isPause) {
			if (Time.timeScale == 0f) {
				return;
			} else {
				if (!GameSetting.isTutorial () && GameSetting._gameState == GameSetting.GameState.isPlaying && !GameSetting.isDecorate 
					&& !instance._gameWin.active && GameSupport.GameData.gameState != GameSupport.GameState.FINISH_ENDLESS) {
					GameSetting._gameState = GameSetting.GameState.isPause;
					Time.timeScale = 0f;
					popupPause.SetActive (true);
				}
			}
		}
	}

	//++++++++++++++++++++++++++++++
	public void CheckTaskDisk ()
	{
	}

	public void OnSetActiveTopbarMap (bool toActive)
	{
		
		// Shows the top bar exactly when the map is hidden, except in decorate mode, where it is
		// left alone.
		if (!GameSetting.isDecorate) {
			topBar.gameObject.SetActive (!toActive);
		}
	}

	public PlayerController[] GetPlayer ()
	{
		// Returns only the active customers under Background.
		PlayerController[] _player = Background.transform.GetComponentsInChildren<PlayerController> ();
		return _player;
	}

	/// <summary>
	/// VIP customers appear only in endless levels, and an entry of 0 in List_Coin_Init_Vip turns
	/// them off. Each VIP raises the threshold by one step. For example, with goal 500, step 200
	/// and one VIP already spawned, the next one needs 900 coins.
	/// </summary>
	bool HasCharacterVip ()
	{
		if (!GameSetting.isEndlessLv) {
			return false;
		}
		int _indexNow = SupportEndless.LevelEndless - 1;
		if (_indexNow < 0) {
			// Before the first endless level index, entry 0 is used and no goal is added.
			if (SupportEndless.List_Coin_Init_Vip [0] > 0 && GameSetting.Current_Coins >= (SupportEndless.List_Coin_Init_Vip [0] * (numberChacterVip + 1))) {
				return true;
			}
		} else {
			if (SupportEndless.List_Coin_Init_Vip [_indexNow] > 0 &&
				GameSetting.Current_Coins >= (SupportEndless.List_Goal_Endless [_indexNow] + (SupportEndless.List_Coin_Init_Vip [_indexNow] * (numberChacterVip + 1)))) {
				return true;
			}
		}
		return false;
	}
}
