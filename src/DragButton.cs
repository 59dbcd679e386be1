/*
 * Handles presses on a kitchen station in a Unity cooking game, where the public FoodID field
 * picks what each press does. On enable it reads cook times from a SQLite table and stores them in
 * static GameSetting fields. Half a second after Start it loads its own item's upgrade price the
 * same way. Presses move one dish's integer state in Manage.SetState_ListDish_Bugger forward and
 * replay that dish's animation, or claim a free frying pan and start its timer. Disposing of burnt
 * meat frees the pan and may end the level through TopBar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragButton : UnityEngine.MonoBehaviour, IPointerDownHandler
{
	public enum Function
	{
		Lectuce,
		Tomato,
		Bacon,
		Chesse,
		Meat,
		Bun1,
		FoodOder,
		PanMeat,
		Coke
	}

	/// <summary>
	/// Opened by ConnectDB and closed by LoadPrice after each query, so every LoadPrice call works
	/// on a freshly opened connection.
	/// </summary>
	public SqliteConnection _conn;

	public SqliteCommand _cmd;

	public SqliteDataReader _reader;

	/// <summary>
	/// Gates the PanMeat press: while true, a press moves the cooked patty onto a dish and this
	/// flag is reset to false.
	/// </summary>
	public bool MeatCompletel;

	public bool SucsageComplete;

	/// <summary>
	/// Checked only when MeatCompletel is false: a PanMeat press then sends the patty to the trash,
	/// and this flag is cleared once it is disposed of.
	/// </summary>
	public bool burn;

	public int PanSucsageID;

	/// <summary>
	/// Pan slot index for this component; it selects the "Meat" state key, Clock_Round, Manage.Meat
	/// and FoodManage Meat entries.
	/// </summary>
	public int PanMeatID;

	/// <summary>
	/// Recreated on every OnEnable with one "Coke" entry set to 0.
	/// </summary>
	public Dictionary<string, int> StateCoke;

	private string path = string.Empty;

	private string nameAnim;

	private string nameMeat;

	/// <summary>
	/// Window in seconds during which presses counted by CheckDoubleClick are grouped together.
	/// </summary>
	private float clickdelay = 0.5f;

	private float clicked;

	public Function FoodID;

	/// <summary>
	/// Static, so all instances share it; LoadTimeCook sets it from CokeUp.
	/// </summary>
	public static float TimeSpineGlass = 1f;

	/// <summary>
	/// Scratch result of the latest LoadPrice call; callers copy it out straight after each call,
	/// before the next query overwrites it.
	/// </summary>
	protected int Price;

	protected int TimeCook = 5;

	protected GameManage _manage;

	/// <summary>
	/// Uses dataPath off Android and persistentDataPath on Android. A missing file is first copied
	/// there, then a path saved in PlayerPrefs is preferred if that file exists. Any exception is
	/// only logged, so the later query runs with whatever _conn then holds.
	/// </summary>
	public void ConnectDB()
	{
		try
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!File.Exists(path))
			{
				// The jar:file URL with "!/assets/" addresses a file packed inside the Android
				// package, which File cannot read, so WWW fetches the bytes.
				WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!wWW.isDone)
				{
				}
				File.WriteAllBytes(path, wWW.bytes);
			}
			// The stored path wins only when the file it names exists; otherwise the default path
			// chosen above is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Reads the UpgradeBurger row for a product id and rank, binding both as strings. If several
	/// rows match, the last one read sets Price. If none match, Price keeps its earlier value.
	/// Example: LoadPrice(4, 2) reads product 4 at rank 2.
	/// </summary>
	protected void LoadPrice(int id, int index)
	{
		ConnectDB();
		string cmdText = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(cmdText, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			// Index 2 is the third column returned by select *, so this depends on the table's
			// column order.
			Price = _reader.GetInt32(2);
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Runs before Start, so cook times are in GameSetting before LoadPriceItem runs; CokeUpgrade
	/// needs TimeSoda, so LoadTimeCook must come first.
	/// </summary>
	private void OnEnable()
	{
		StateCoke = new Dictionary<string, int>();
		LoadTimeCook();
		if (!StateCoke.ContainsKey("Coke"))
		{
			StateCoke.Add("Coke", 0);
		}
		else
		{
			StateCoke.Add("Coke", 0);
		}
		CokeUpgrade();
	}

	/// <summary>
	/// Product 9 at rank CokeUp gives TimeSoda, and product 1 at rank Round_Pan_Num - 1 gives
	/// TimeMeat; with 3 pans, rank 2 is read. Each value is taken from Price right after its own
	/// query.
	/// </summary>
	private void LoadTimeCook()
	{
		LoadPrice(9, GameSetting.CokeUp);
		GameSetting.TimeSoda = Price;
		LoadPrice(1, GameSetting.Round_Pan_Num - 1);
		GameSetting.TimeMeat = Price;
		// CokeUp 1 gives 0.3, 2 gives 0.65, and any other value, such as 0 or 3, gives 1.2.
		if (GameSetting.CokeUp == 1)
		{
			TimeSpineGlass = 0.3f;
		}
		else if (GameSetting.CokeUp == 2)
		{
			TimeSpineGlass = 0.65f;
		}
		else
		{
			TimeSpineGlass = 1.2f;
		}
	}

	/// <summary>
	/// Maps FoodID to a product id and that item's upgrade rank; for example, Meat reads product 4
	/// at rank MeatUp into PriceMeat. FoodOder and PanMeat have no case and load nothing.
	/// </summary>
	private void LoadPriceItem()
	{
		switch (FoodID)
		{
		case Function.Bun1:
			LoadPrice(3, GameSetting.BurgerUp);
			GameSetting.PriceBurger = Price;
			break;
		case Function.Meat:
			LoadPrice(4, GameSetting.MeatUp);
			GameSetting.PriceMeat = Price;
			break;
		case Function.Tomato:
			LoadPrice(10, GameSetting.TomatoUp);
			GameSetting.PriceTomato = Price;
			break;
		case Function.Lectuce:
			LoadPrice(8, GameSetting.LettuceUp);
			GameSetting.PriceLettuce = Price;
			break;
		case Function.Bacon:
			LoadPrice(5, GameSetting.BaconUp);
			GameSetting.PriceBacon = Price;
			break;
		case Function.Chesse:
			LoadPrice(7, GameSetting.CheeseUp);
			GameSetting.PriceChesse = Price;
			break;
		case Function.Coke:
			LoadPrice(6, GameSetting.SodaUp);
			GameSetting.PriceSoda = Price;
			break;
		}
	}

	private void Start()
	{
		// BurgerUp 2 gives "Burger_2", to which presses add suffixes such as "_7"; MeatUp 1 gives
		// "B1_", which gets "0" for raw meat.
		nameAnim = "Burger_" + GameSetting.BurgerUp;
		nameMeat = "B" + GameSetting.MeatUp + "_";
		// Invoke finds the method by its name string, so renaming LoadPriceItem silently stops the
		// price load.
		Invoke("LoadPriceItem", 0.5f);
	}

	/// <summary>
	/// Finds the GameManage on the object tagged GameController on first use and caches it in
	/// _manage.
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

	/// <summary>
	/// Ignored while decorating. Each case scans dishes or pans in index order and acts on the
	/// first match only, then breaks. Dish states go Bun1 0→1, PanMeat 1→2, Lectuce 2→3 or 7→4,
	/// Tomato 3→4 or 2→7, Bacon 2→5 or 9→6, and Chesse 5→6 or 2→9.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if (GameSetting.isDecorate)
		{
			return;
		}
		switch (FoodID)
		{
		case Function.Bun1:
		{
			for (int k = 0; k < GameSetting.Dish_Bugger_Num; k++)
			{
				// Keys run "Bugger0" to "Bugger" + (Dish_Bugger_Num - 1); the dictionary indexer
				// throws KeyNotFoundException for a key that isn't there.
				if (Manage.SetState_ListDish_Bugger["Bugger" + k] == 0)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + k] = 1;
					FoodManage.instance.SpineBurger[k].gameObject.SetActive(true);
					FoodManage.instance.SpineBurger[k].startingAnimation = nameAnim + "_7";
					FoodManage.instance.SpineBurger[k].Initialize(true);
					SoundManager.instance.Sound_Salad();
					break;
				}
			}
			// The tutorial advances even when every dish was already taken.
			if (TutorialController.isTutorial)
			{
				TutorialController.instance.SetStep(1);
			}
			break;
		}
		case Function.Coke:
			break;
		case Function.Chesse:
		{
			for (int n = 0; n < GameSetting.Dish_Bugger_Num; n++)
			{
				// Both states are tested for one dish before moving to the next, so dish 0 in
				// state 2 wins over dish 1 in state 5.
				if (Manage.SetState_ListDish_Bugger["Bugger" + n] == 5)
				{
					Manage.ListDish_Bugger[n].GetComponent<DragOderFood>().idFood = 4;
					Manage.SetState_ListDish_Bugger["Bugger" + n] = 6;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[n].startingAnimation = nameAnim + "_5";
					FoodManage.instance.SpineBurger[n].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + n] == 2)
				{
					Manage.ListDish_Bugger[n].GetComponent<DragOderFood>().idFood = 2;
					Manage.SetState_ListDish_Bugger["Bugger" + n] = 9;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[n].startingAnimation = nameAnim + "_4";
					FoodManage.instance.SpineBurger[n].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
			}
			if (TutorialController.isTutorial)
			{
				TutorialController.instance.SetStep(4);
			}
			break;
		}
		case Function.Bacon:
		{
			for (int m = 0; m < GameSetting.Dish_Bugger_Num; m++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 2)
				{
					Manage.ListDish_Bugger[m].GetComponent<DragOderFood>().idFood = 99;
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 5;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[m].startingAnimation = nameAnim + "_2";
					FoodManage.instance.SpineBurger[m].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 9)
				{
					Manage.ListDish_Bugger[m].GetComponent<DragOderFood>().idFood = 4;
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 6;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[m].startingAnimation = nameAnim + "_5";
					FoodManage.instance.SpineBurger[m].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
			}
			break;
		}
		case Function.Lectuce:
		{
			for (int h = 0; h < GameSetting.Dish_Bugger_Num; h++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + h] == 2)
				{
					Manage.ListDish_Bugger[h].GetComponent<DragOderFood>().idFood = 3;
					Manage.SetState_ListDish_Bugger["Bugger" + h] = 3;
					SoundManager.instance.Sound_Salad();
					FoodManage.instance.SpineBurger[h].startingAnimation = nameAnim + "_3";
					FoodManage.instance.SpineBurger[h].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + h] == 7)
				{
					Manage.ListDish_Bugger[h].GetComponent<DragOderFood>().idFood = 5;
					Manage.SetState_ListDish_Bugger["Bugger" + h] = 4;
					SoundManager.instance.Sound_Salad();
					FoodManage.instance.SpineBurger[h].startingAnimation = nameAnim + "_6";
					FoodManage.instance.SpineBurger[h].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
			}
			break;
		}
		case Function.Tomato:
		{
			for (int j = 0; j < GameSetting.Dish_Bugger_Num; j++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 3)
				{
					Manage.ListDish_Bugger[j].GetComponent<DragOderFood>().idFood = 5;
					Manage.SetState_ListDish_Bugger["Bugger" + j] = 4;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[j].startingAnimation = nameAnim + "_6";
					FoodManage.instance.SpineBurger[j].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 2)
				{
					Manage.ListDish_Bugger[j].GetComponent<DragOderFood>().idFood = 99;
					Manage.SetState_ListDish_Bugger["Bugger" + j] = 7;
					SoundManager.instance.Sound_Tomato();
					FoodManage.instance.SpineBurger[j].startingAnimation = nameAnim + "_8";
					FoodManage.instance.SpineBurger[j].Initialize(true);
					GameManage.instance.CheckTaskDisk();
					break;
				}
			}
			break;
		}
		case Function.Meat:
		{
			// Claims the first pan in state 0 and marks it 1, then shows looping raw meat and pops
			// in its clock.
			for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
			{
				if (Manage.SetState_Round_Pan["Meat" + i] == 0)
				{
					Manage.SetState_Round_Pan["Meat" + i] = 1;
					FoodManage.instance.Meat[i].gameObject.SetActive(true);
					FoodManage.instance.Meat[i].startingAnimation = nameMeat + "0";
					FoodManage.instance.Meat[i].startingLoop = true;
					FoodManage.instance.Meat[i].Initialize(true);
					Manage.Clock_Round[i].SetActive(true);
					// In the tutorial the scale is not zeroed, so the tween grows from the clock's
					// current scale.
					if (!TutorialController.isTutorial)
					{
						Manage.Clock_Round[i].transform.localScale = Vector3.zero;
					}
					LeanTween.scale(Manage.Clock_Round[i], Vector3.one, 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete((Action)delegate
					{
					});
					// The timer is TimeMeat, halved under fastCooking; for example, 8 becomes 4.
					Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeMeat;
					if (GameConstan.fastCooking)
					{
						Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = (float)GameSetting.TimeMeat / 2f;
					}
					SoundManager.instance.Sound_Meat();
					break;
				}
			}
			if (TutorialController.isTutorial)
			{
				TutorialController.instance.SetStep(2);
			}
			break;
		}
		case Function.PanMeat:
			// If no dish is in state 1, nothing changes and MeatCompletel stays true, so a later
			// press can still place the patty.
			if (MeatCompletel)
			{
				for (int l = 0; l < GameSetting.Dish_Bugger_Num; l++)
				{
					if (Manage.SetState_ListDish_Bugger["Bugger" + l] == 1)
					{
						Manage.SetState_ListDish_Bugger["Bugger" + l] = 2;
						Manage.ListDish_Bugger[l].GetComponent<DragOderFood>().idFood = 1;
						FoodManage.instance.SpineBurger[l].startingAnimation = nameAnim + "_1";
						FoodManage.instance.SpineBurger[l].Initialize(true);
						SoundManager.instance.Sound_TapFood();
						MeatCompletel = false;
						// The clock, pan state and both meat objects are found through PanMeatID,
						// so it must match this pan's slot.
						Manage.Clock_Round[PanMeatID].SetActive(false);
						Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
						Manage.Meat[PanMeatID].gameObject.SetActive(false);
						FoodManage.instance.Meat[PanMeatID].gameObject.SetActive(false);
						break;
					}
				}
				if (TutorialController.isTutorial)
				{
					TutorialController.instance.SetStep(7);
				}
			}
			else
			{
				// Meat that is neither done nor burnt ignores the press.
				if (!burn)
				{
					break;
				}
				FoodManage.instance.Trash.freeze = false;
				FoodManage.instance.Trash.startingAnimation = "Bin";
				FoodManage.instance.Trash.Initialize(true);
				SoundManager.instance.SoundRecycleBin();
				SoundManager.instance.Sound_TapFood();
				// In the main tutorial only the bin animation and step 12 happen; the pan stays
				// occupied and burn stays set.
				if (TutorialController.isTutorial)
				{
					TutorialController.instance.SetStep(12);
					break;
				}
				transform.Find("MeatSpine").gameObject.SetActive(false);
				Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
				GameSetting.hasBurn = false;
				burn = false;
				GameSetting.hasBin = true;
				// Finishing the burn tutorial saves it as done, resumes play, and removes the
				// tutorial object and this pan's "hand" child. Level rules then apply: LevelNoBurn
				// ends the game with error 1, and otherwise LevelNoTrash ends it with error 2.
				if ((bool)TutorialBurn.isTutorial && (bool)TutorialBurn.intance)
				{
					TutorialBurn.isTutorial = false;
					PlayerPrefs.SetInt("TutorialBurn", 1);
					GameSetting._gameState = GameSetting.GameState.isPlaying;
					UnityEngine.Object.Destroy(TutorialBurn.intance.gameObject);
					GameObject gameObject = transform.Find("hand").gameObject;
					if ((bool)gameObject)
					{
						UnityEngine.Object.Destroy(gameObject);
					}
					if (GameSetting.LevelNoBurn())
					{
						GameSetting.numTypeError = 1;
						TopBar.instance.CallGameLost();
					}
					else if (GameSetting.LevelNoTrash())
					{
						GameSetting.numTypeError = 2;
						TopBar.instance.CallGameLost();
					}
				}
				else if (GameSetting.LevelNoTrash())
				{
					GameSetting.numTypeError = 2;
					TopBar.instance.CallGameLost();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Runs the same disposal as a press on burnt meat, but skips the burn check and the
	/// main-tutorial step, and leaves the "hand" child in place.
	/// </summary>
	public void ClickItemBurn()
	{
		FoodManage.instance.Trash.freeze = false;
		FoodManage.instance.Trash.startingAnimation = "Bin";
		FoodManage.instance.Trash.Initialize(true);
		SoundManager.instance.SoundRecycleBin();
		SoundManager.instance.Sound_TapFood();
		transform.Find("MeatSpine").gameObject.SetActive(false);
		Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin = true;
		if ((bool)TutorialBurn.isTutorial && (bool)TutorialBurn.intance)
		{
			TutorialBurn.isTutorial = false;
			PlayerPrefs.SetInt("TutorialBurn", 1);
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			UnityEngine.Object.Destroy(TutorialBurn.intance.gameObject);
			if (GameSetting.LevelNoBurn())
			{
				GameSetting.numTypeError = 1;
				TopBar.instance.CallGameLost();
			}
			else if (GameSetting.LevelNoTrash())
			{
				GameSetting.numTypeError = 2;
				TopBar.instance.CallGameLost();
			}
		}
		else if (GameSetting.LevelNoTrash())
		{
			GameSetting.numTypeError = 2;
			TopBar.instance.CallGameLost();
		}
	}

	/// <summary>
	/// Acts only on the Coke station. CokeUp 1 shows Soda and one clock, 2 shows two ClockCokeUp1
	/// clocks, and 3 shows three ClockCokeUp2 clocks. Any other value shows nothing. Each timer is
	/// TimeSoda, halved under fastCooking.
	/// </summary>
	private void CokeUpgrade()
	{
		if (FoodID != Function.Coke)
		{
			return;
		}
		switch (GameSetting.CokeUp)
		{
		case 1:
			Manage.Soda.SetActive(true);
			Manage.ClockCoke.SetActive(true);
			Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
			if (GameConstan.fastCooking)
			{
				Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = (float)GameSetting.TimeSoda / 2f;
			}
			break;
		case 2:
			for (int j = 0; j < 2; j++)
			{
				Manage.ClockCokeUp1[j].SetActive(true);
				Manage.ClockCokeUp1[j].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
				if (GameConstan.fastCooking)
				{
					Manage.ClockCokeUp1[j].GetComponent<TimeCooking>()._timeNum = (float)GameSetting.TimeSoda / 2f;
				}
			}
			break;
		case 3:
			for (int i = 0; i < 3; i++)
			{
				Manage.ClockCokeUp2[i].SetActive(true);
				Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
				if (GameConstan.fastCooking)
				{
					Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = (float)GameSetting.TimeSoda / 2f;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sets the machine state to 1, shows its clock and smoke, and times it with TimeFried, halved
	/// under fastCooking.
	/// </summary>
	private void ClickPotato()
	{
		Manage.StateMachine["Machine"] = 1;
		Manage.ClockMachine.SetActive(true);
		Manage.ClockMachine.transform.parent.Find("Machine/cookingSmoke").gameObject.SetActive(true);
		Manage.ClockMachine.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeFried;
		if (GameConstan.fastCooking)
		{
			Manage.ClockMachine.GetComponent<TimeCooking>()._timeNum = (float)GameSetting.TimeFried / 2f;
		}
	}

	private void SubCoinRecycleBin()
	{
		// Resources.Load only finds "Prefab/Bonus" under a Resources folder; the spawned object is
		// placed under RecycleBin and shows "-3".
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bonus"), UnityEngine.Vector3.one, Quaternion.identity) as GameObject;
		gameObject.transform.parent = Manage.RecycleBin.transform;
		gameObject.transform.localScale = UnityEngine.Vector3.one;
		gameObject.transform.localPosition = UnityEngine.Vector3.zero;
		gameObject.GetComponent<BonusController>().textCoin.text = "-" + 3;
		gameObject.SetActive(true);
		// The coin progress bar refreshes only for the isFinish values listed here.
		switch (GameSetting.isFinish)
		{
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:
			TopBar.instance.updateProgressCoin();
			break;
		}
		// The 3 bin coins are counted only while Current_Coins is above 0.
		if (GameSetting.Current_Coins > 0)
		{
			GameSetting.numCoinBin += 3;
		}
	}

	/// <summary>
	/// Runs the same steps as a PanMeat press on burnt meat, but without checking burn first.
	/// </summary>
	private void ThrowMeatToTrash()
	{
		FoodManage.instance.Trash.freeze = false;
		FoodManage.instance.Trash.startingAnimation = "Bin";
		FoodManage.instance.Trash.Initialize(true);
		SoundManager.instance.SoundRecycleBin();
		SoundManager.instance.Sound_TapFood();
		if (TutorialController.isTutorial)
		{
			TutorialController.instance.SetStep(12);
			return;
		}
		transform.Find("MeatSpine").gameObject.SetActive(false);
		Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin = true;
		if ((bool)TutorialBurn.isTutorial && (bool)TutorialBurn.intance)
		{
			TutorialBurn.isTutorial = false;
			PlayerPrefs.SetInt("TutorialBurn", 1);
			GameSetting._gameState = GameSetting.GameState.isPlaying;
			UnityEngine.Object.Destroy(TutorialBurn.intance.gameObject);
			GameObject gameObject = transform.Find("hand").gameObject;
			if ((bool)gameObject)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			if (GameSetting.LevelNoBurn())
			{
				GameSetting.numTypeError = 1;
				TopBar.instance.CallGameLost();
			}
			else if (GameSetting.LevelNoTrash())
			{
				GameSetting.numTypeError = 2;
				TopBar.instance.CallGameLost();
			}
		}
		else if (GameSetting.LevelNoTrash())
		{
			GameSetting.numTypeError = 2;
			TopBar.instance.CallGameLost();
		}
	}

	/// <summary>
	/// The first press starts the coroutine; later presses inside the window only raise the count.
	/// </summary>
	private void CheckDoubleClick()
	{
		clicked += 1f;
		if (clicked == 1f)
		{
			StartCoroutine("doubleClickEvent");
		}
	}

	/// <summary>
	/// Example: two taps 0.2 s apart leave clicked at 2 after 0.5 s, so the meat is trashed, while
	/// one tap does nothing. Taps in the extra 0.05 s before the reset are counted and then lost.
	/// </summary>
	private IEnumerator doubleClickEvent()
	{
		yield return new WaitForSeconds(clickdelay);
		if (clicked > 1f)
		{
			ThrowMeatToTrash();
		}
		yield return new WaitForSeconds(0.05f);
		clicked = 0f;
	}
}
