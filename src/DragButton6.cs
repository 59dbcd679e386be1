/*
 * Drives the tap behaviour of the buttons in a pizza-cooking scene: each instance picks its
 * behaviour from FoodID. On enable, it reads cooking times and upgrade prices from a SQLite table
 * into GameSetting, and it sets up soda clocks. Taps place a pizza base on dish slot 0, add
 * toppings, send the finished dish to a free oven pan or to the bin, start the chicken machine,
 * and move a cooked pizza from the oven onto a serving dish. Shared state lives in the GameManage
 * dictionaries, such as the dish, pan and machine states, and in the static GameSetting flags,
 * which the other scene scripts also read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using System;
using System.Data;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DragButton6 : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// The connection, command and reader are shared by every LoadPrice call and are reopened and
	/// closed on each call.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	private string path = String.Empty;

	public bool burn;
	public GameObject[] animationFire;
	public GameObject skeletonAnim;

	/// <summary>
	/// Rebuilt on every OnEnable with a single "Coke" entry set to 0.
	/// </summary>
	public Dictionary<string, int> StateCoke = new Dictionary<string, int>();

	public bool MeatCompletel, SucsageComplete;
	public int PanSucsageID;

	/// <summary>
	/// Selects the branch of OnPointerDown and, for ingredient buttons, which UpgradePizza product
	/// id OnEnable prices; values without a case in a switch do nothing there.
	/// </summary>
	public enum Function
	{
		Chicken,
		ChickenMachine,
		BunPizza,
		Sauce,
     	Mozarella,
		Pepperoni,
		Mushrooms,
		SodaPizza,
		SodaMachine,
		Peppers,
		OvenPizza,
		PizzaDone
	}

	public Function FoodID;

	protected int Price;
	public TablePizza tablePizza;

	protected GameManage _manage;
	/// <summary>
	/// Static, so one cached ItemFood reference is shared by all instances of this class.
	/// </summary>
	protected static ItemFood _itemFood;

	/// <summary>
	/// Seconds since the last tap that started cooking, added up in Update; PizzaDone compares it
	/// with 0.3 to tell a quick second tap from a new one.
	/// </summary>
	float timeTap;
	/// <summary>
	/// Counts taps inside the double-click window; CheckDoubleClick and doubleClickEvent reset it
	/// to 0.
	/// </summary>
	float clicked = 0;
	float clickdelay = 0.5f;

	/// <summary>
	/// Desktop builds read the database next to the game data, and iPhone and Android builds read
	/// it from persistent storage. Any exception is only logged, so _conn can be left null or
	/// unopened, and the caller's query then fails.
	/// </summary>
	public void ConnectDB()
	{
		try
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				// Iphone and Android
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}

			// On first run the bundled database is copied out of the package through a WWW
			// request, and the loop blocks the main thread until the download finishes.
			if (!System.IO.File.Exists(path))
			{
				//load db form file stream
				WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDB.isDone) {}
				System.IO.File.WriteAllBytes(path, loadDB.bytes);
			}

			// A database path saved in PlayerPrefs takes priority, but only if that file still
			// exists; otherwise the default path is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2")) {
				if (System.IO.File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))) {
					_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1_1_2"));
				} else {
					_conn = new SqliteConnection ("URI=file:" + path);
				}
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}

			_conn.Open();

		}
		catch (Exception e){Debug.Log(e.ToString());}

	}

	/// <summary>
	/// Reads column index 2 of the UpgradePizza row for this product and rank into Price; with
	/// several rows the last one wins, and with none Price keeps its previous value. Both ids are
	/// bound as strings.
	/// </summary>
	protected void LoadPrice(int id,int index)
	{
		ConnectDB ();
		string sql = "select * from UpgradePizza where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(sql, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while(_reader.Read())
		{
			Price = _reader.GetInt32(2);
		}

		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// LoadTimeCook must run before CokeUpgrade, because CokeUpgrade reads
	/// GameSetting.TimeSodaPizza, which LoadTimeCook fills in.
	/// </summary>
	void OnEnable()
	{
		StateCoke = new Dictionary<string, int> ();

		LoadTimeCook ();

		if (!StateCoke.ContainsKey ("Coke")) {
			StateCoke.Add ("Coke",0);
		} else {
			StateCoke.Add ("Coke",0);
		}

		CokeUpgrade ();

		// Publishes this button's price for its current upgrade rank to GameSetting; for example,
		// a Chicken button with ChickenUp 2 reads product 11, rank 2 into PriceChicken.
		switch (FoodID)
		{
		case Function.Chicken:

			LoadPrice (11, GameSetting.ChickenUp);
			GameSetting.PriceChicken = Price;

			break;
		case Function.Mozarella:

			LoadPrice (6, GameSetting.MozarellaUp);
			GameSetting.PriceMozarella = Price;

			break;
		case Function.Pepperoni:

			LoadPrice (12, GameSetting.PepperoniUp);
			GameSetting.PricePepperoni = Price;

			break;
		case Function.Sauce:

			LoadPrice (7, GameSetting.SauceUp);
			GameSetting.PriceSauce = Price;

			break;
		case Function.BunPizza:

			LoadPrice (2, GameSetting.BunPizzaUp);
			GameSetting.PriceBunPizza = Price;

			break;
		case Function.Mushrooms:

			LoadPrice (4, GameSetting.MushroomsUp);
			GameSetting.PriceMushrooms = Price;

			break;
		case Function.SodaPizza:

			LoadPrice(8,GameSetting.SodaPizzaUp);
			GameSetting.PriceSodaPizza = Price;

			break;
		case Function.Peppers:

			LoadPrice (5, GameSetting.PeppersUp);
			GameSetting.PricePeppers = Price;

			break;
		}
	}

	/// <summary>
	/// Loads three timings through LoadPrice, which reuses the Price field, so each value must be
	/// copied out before the next call overwrites it.
	/// </summary>
	void LoadTimeCook()
	{
		LoadPrice(1,GameSetting.Square_Pan_Num);
		GameSetting.TimePizzaMachine = Price;

		LoadPrice(10,GameSetting.ChickenMachineUp);
		GameSetting.TimeChicken = Price;

		LoadPrice(9,GameSetting.MSodaPizzaUp);
		GameSetting.TimeSodaPizza = Price;
	}

	/// <summary>
	/// Looks up the GameManage on the object tagged GameController on first use and caches it.
	/// </summary>
	protected GameManage Manage
	{
		get{
			if (_manage == null) {
				_manage = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameManage> ();
			}
			return _manage;
		}
	}

	protected static ItemFood itemFood
	{
		get{
			if (_itemFood == null) {
				_itemFood = ItemFood.intance;
			}
			return _itemFood;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Toppings and the finished-pizza tap always work on the first dish table, and the topping
		// flags start cleared.
		tablePizza = Manage.ListDish_Bugger [0].GetComponent<TablePizza> ();
		GameSetting.ActiveMorazella = false;
		GameSetting.ActiveMushrooms = false;
		GameSetting.ActivePepperoni = false;
		GameSetting.ActivePeppers = false;
		GameSetting.ActiveSauce = false;


	}

	// Update is called once per frame
	void Update () {
		// Never reset here, so between cooking taps the value keeps growing.
		timeTap += Time.deltaTime;

	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// In decoration mode no tap has any effect.
		if (GameSetting.isDecorate) {
			return;
		}
		switch (FoodID)
		{
		case Function.ChickenMachine:

			// Moves the fried item out only while the machine is in state 1, which ClickChicken
			// sets, and burn is set; it fills the first of the three fried slots whose state is 0,
			// and if all three are full nothing happens.
			if (Manage.StateMachine ["Machine"] == 1 && burn)
			{
				for (int i = 0; i < 3; i++) {
					if (Manage.List_Fried ["Fried" + i] == 0) {
						transform.Find ("Machine").GetComponent<Image> ().sprite = FoodManager6.instance._machine0;
						Manage.List_Fried ["Fried" + i] = 1;
						Manage.Fried [i].SetActive (true);
						Manage.StateMachine ["Machine"] = 0;
						break;
					}
				}
			}
			// The machine goes back to idle only when the fried item was moved into a free slot.

			break;
		case Function.SodaPizza:
			break;
		case Function.BunPizza:
			// Puts a base on the first empty dish slot, where state 0 means empty and state 1
			// means a base is placed; if every slot is taken the tap does nothing.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] == 0) {
					Manage.SetState_ListDish_Bugger ["Bugger" + i] = 1;
					Manage.Bugger [i].gameObject.SetActive (true);
					if (!tablePizza.Pizza.activeSelf) {
						tablePizza.Pizza.SetActive (true);
					}
					SoundManager.instance.Sound_TapBreak ();
					// Pulses the dish to 1.07 scale for 0.2s and back; the lambda reads i, which
					// keeps its value because the loop breaks right after.
					LeanTween.scale (Manage.Bugger [i].gameObject, new Vector3 (1.07f, 1.07f, 1), 0.2f).setOnComplete (() => {
						LeanTween.scale (Manage.Bugger [i].gameObject, Vector3.one, 0.2f);
					});

					if (TutorialRes6.isTutorial) {
						TutorialRes6.instance.SetStep (1);
					}

					break;
				}
			}

			break;
		case Function.Sauce:
			// Adds the sauce to the table only if some slot holds a base and the sauce isn't shown
			// yet. Dish slot 0 is then marked 2, the state that PizzaDone and StartCookingPizza
			// require before the pizza can be trashed or baked.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] >= 1 && !tablePizza.Sauce.activeSelf) {
					tablePizza.Sauce.SetActive (true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 2;
					GameSetting.ActiveSauce = true;
					SoundManager.instance.Sound_Tomato ();
                    // Skipping the pulse while a tween is running stops repeated taps from
                    // stacking scale tweens.
                    if (!LeanTween.isTweening ( Manage.Bugger [i].gameObject))
                    {
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                    }
					GameManage.instance.CheckTaskDisk ();
					if (TutorialRes6.isTutorial) {
						TutorialRes6.instance.SetStep (2);
					}
					break;
				}
			}
			break;
		case Function.Mozarella:
			// The same rule as sauce applies: at most one mozzarella layer per table, and slot 0
			// becomes state 2.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] >= 1 && !tablePizza.Mozarella.activeSelf) {
					tablePizza.Mozarella.SetActive (true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 2;
					GameSetting.ActiveMorazella = true;
					SoundManager.instance.Sound_Tomato ();
					GameManage.instance.CheckTaskDisk ();
					if (!LeanTween.isTweening (Manage.Bugger [i].gameObject)) {
						LeanTween.scale (Manage.Bugger [i].gameObject, new Vector3 (1.07f, 1.07f, 1), 0.2f).setOnComplete (() => {
							LeanTween.scale (Manage.Bugger [i].gameObject, Vector3.one, 0.2f);
						});
					}
					break;
				}
			}
			break;
		case Function.Peppers:
			// Peppers follow the same rule: shown once, with slot 0 marked 2.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] >= 1 && !tablePizza.Peppers.activeSelf) {
					tablePizza.Peppers.SetActive (true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 2;
					GameSetting.ActivePeppers = true;
					SoundManager.instance.Sound_Tomato ();
					GameManage.instance.CheckTaskDisk ();
					if (!LeanTween.isTweening (Manage.Bugger [i].gameObject)) {
						LeanTween.scale (Manage.Bugger [i].gameObject, new Vector3 (1.07f, 1.07f, 1), 0.2f).setOnComplete (() => {
							LeanTween.scale (Manage.Bugger [i].gameObject, Vector3.one, 0.2f);
						});
					}
					break;
				}
			}
			break;
		case Function.Mushrooms:
			// Mushrooms follow the same rule: shown once, with slot 0 marked 2.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] >= 1 && !tablePizza.Mushrooms.activeSelf) {
					tablePizza.Mushrooms.SetActive (true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 2;
					GameSetting.ActiveMushrooms = true;
					SoundManager.instance.Sound_Tomato ();
					GameManage.instance.CheckTaskDisk ();
					if (!LeanTween.isTweening (Manage.Bugger [i].gameObject)) {
						LeanTween.scale (Manage.Bugger [i].gameObject, new Vector3 (1.07f, 1.07f, 1), 0.2f).setOnComplete (() => {
							LeanTween.scale (Manage.Bugger [i].gameObject, Vector3.one, 0.2f);
						});
					}
					break;
				}
			}
			break;
		case Function.Pepperoni:
			
			// Pepperoni follows the same rule: shown once, with slot 0 marked 2.
			for (var i = 0; i < GameSetting.Dish_Bugger_Num; i++) {
				if (Manage.SetState_ListDish_Bugger ["Bugger" + i] >= 1 && !tablePizza.Pepperoni.activeSelf) {
					tablePizza.Pepperoni.SetActive (true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 2;
					GameSetting.ActivePepperoni = true;
					SoundManager.instance.Sound_Tomato ();
					GameManage.instance.CheckTaskDisk ();
					if (!LeanTween.isTweening (Manage.Bugger [i].gameObject)) {
						LeanTween.scale (Manage.Bugger [i].gameObject, new Vector3 (1.07f, 1.07f, 1), 0.2f).setOnComplete (() => {
							LeanTween.scale (Manage.Bugger [i].gameObject, Vector3.one, 0.2f);
						});
					}
					break;
				}
			}
			break;
		case Function.PizzaDone:
			//logic tay 2 lan trong 0.3s
			if (timeTap < 0.3f)
			{
				if (TutorialRes6.isTutorial) {
					return;
				}

				// Only a dish with toppings, state 2, can be trashed; a bare base or an empty slot
				// ignores the quick second tap.
				if (Manage.SetState_ListDish_Bugger ["Bugger" + 0] == 2)
				{
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 0;
					Manage.ListDish_Bugger [0].GetComponent<TablePizza> ().ResetTable ();
					Manage.Bugger [0].gameObject.SetActive (false);
					FoodManager6.instance.SetAnimationBin ();
					SoundManager.instance.SoundRecycleBin ();
					SoundManager.instance.Sound_TapFood ();
					GameSetting.ActiveMorazella = false;
					GameSetting.ActiveMushrooms = false;
					GameSetting.ActivePeppers = false;
					GameSetting.ActiveSauce = false;
					GameSetting.ActivePepperoni = false;
					// Trashing a dish ends the level at once on levels that forbid waste, and in
					// endless mode it records NoTrash as the reason for the loss.
					if (GameSetting.LevelNoTrash ()) {
						TopBar.instance.CallGameLost ();
					}
					if (GameSetting.isEndlessLv) {
						GameSetting.typeError = GameSetting.TypeError.NoTrash;
						TopBar.instance.CallGameLostEndless ();
					}
				}
			} 
			else 
			{
				timeTap = 0;

				StartCoroutine (StartCookingPizza());
			}
			break;
		case Function.Chicken:
			if (Manage.StateMachine ["Machine"] == 0) {
				ClickChicken ();
			}
			SoundManager.instance.Sound_TapFood ();

			break;
		case Function.OvenPizza:

			// A cooked pizza stays in the oven if any Player object already lists its food id; the
			// complete flag is cleared and the tap ends there.
			if (SucsageComplete)
			{
				bool hasPizza = false;
				foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
				{
					for (int i = 0; i < player.GetComponent<PlayerController>().idFood.Length; i++)
					{
						if (player.GetComponent<PlayerController>().idFood[i] ==
							Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().SetIdFood())
						{
							hasPizza = true;
							SucsageComplete = false;
							return;
						}
					}
				}

				if (!hasPizza)
				{
					// Otherwise the pizza goes to the first free hotdog dish, which takes the
					// pan's food id and topping visibility before the oven is reset. A pan whose
					// idFood is 0 aborts the move before any state changes.
					for (var i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
					{
						if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
						{
							if(Manage.Square_Pan[PanSucsageID].GetComponent<DragOrderFood6>().idFood == 0) return;
							Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
							Manage.Hotdog[i].gameObject.SetActive(true);
							Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood6>().idFood =
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().SetIdFood();
							Manage.Square_Pan[PanSucsageID].GetComponent<DragOrderFood6>().idFood = 0;

							Manage.Hotdog[i].GetComponent<PizzaOrder>().Sauce.gameObject.SetActive(
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().SauceActive);
							Manage.Hotdog[i].GetComponent<PizzaOrder>().Mozarella.gameObject.SetActive(
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().MozarellaActive);
							Manage.Hotdog[i].GetComponent<PizzaOrder>().Peppers.gameObject.SetActive(
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().PeppersActive);
							Manage.Hotdog[i].GetComponent<PizzaOrder>().Pepperoni.gameObject.SetActive(
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().PepperoniActive);
							Manage.Hotdog[i].GetComponent<PizzaOrder>().Mushrooms.gameObject.SetActive(
								Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().MushroomsActive);
							
							Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().ResetOvenPizza();
							SoundManager.instance.Sound_TapFood();
							SucsageComplete = false;
							// The smoke child is looked up by its instantiated name, which
							// StartCookingPizza creates as "cookingSmoke(Clone)".
							Destroy(Manage.Sausage[PanSucsageID].transform.Find("cookingSmoke(Clone)").gameObject);
							Manage.Clock_Square[PanSucsageID].SetActive(false);
							Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;
							Manage.Sausage[PanSucsageID].gameObject.SetActive(false);

							LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject, new Vector3(1.07f, 1.07f, 1), 0.2f)
								.setOnComplete(() =>
									{
										LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject, Vector3.one, 0.2f);
									});
							break;
						}
					}
				}
			}
			else if (burn)
			{
				// A burnt pizza is thrown away, the pan is freed, and the burn flags are cleared;
				// hasBin records that the bin was used.
				Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().ResetOvenPizza();
				FoodManager6.instance.SetAnimationBin();
				SoundManager.instance.SoundRecycleBin();
				SoundManager.instance.Sound_TapFood();
				Destroy(Manage.Sausage[PanSucsageID].transform.Find("burnSmoke(Clone)").gameObject);
				Manage.Square_Pan[PanSucsageID].GetComponent<DragOrderFood6>().idFood = 0;
				transform.Find("PizzaCook").gameObject.SetActive(false);
				Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;

				burn = false;
				GameSetting.hasBurn = false;
				GameSetting.hasBin = true;
				if (GameSetting.LevelNoTrash()) {
					TopBar.instance.CallGameLost ();
				}
			}

			break;
		}
	}

	/// <summary>
	/// Does the same discard as the burn branch of the OvenPizza tap; doubleClickEvent calls it
	/// after a double click.
	/// </summary>
	private void ThrowPizzaBurn()
	{
		Manage.Sausage[PanSucsageID].GetComponent<PizzaCook>().ResetOvenPizza();
		FoodManager6.instance.SetAnimationBin();
		SoundManager.instance.SoundRecycleBin();
		SoundManager.instance.Sound_TapFood();
		Destroy(Manage.Sausage[PanSucsageID].transform.Find("burnSmoke(Clone)").gameObject);
		Manage.Square_Pan[PanSucsageID].GetComponent<DragOrderFood6>().idFood = 0;
		transform.Find("PizzaCook").gameObject.SetActive(false);
		Manage.SetState_Square_Pan["Sausage" + PanSucsageID] = 0;

		burn = false;
		GameSetting.hasBurn = false;
		GameSetting.hasBin = true;
		if (GameSetting.LevelNoTrash()) {
			TopBar.instance.CallGameLost ();
		}
	}

	/// <summary>
	/// The 0.3s wait lets a quick second tap trash the dish first. Then slot 0's pizza, if it is in
	/// state 2, moves into the first pan whose state is 0, and that pan becomes state 1 and gets a
	/// cooking clock.
	/// </summary>
	IEnumerator StartCookingPizza()
	{
		yield return new WaitForSeconds(0.3f);
		for (var i = 0; i < GameSetting.Square_Pan_Num; i++)
		{
			if (Manage.SetState_ListDish_Bugger ["Bugger" + 0] == 2)
			{
				if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
				{
					Manage.Square_Pan [i].GetComponent<DragButton6> ().SucsageComplete = false;
					Manage.SetState_Square_Pan["Sausage" + i] = 1;
					Manage.Sausage[i].gameObject.SetActive(true);
					Manage.SetState_ListDish_Bugger ["Bugger" + 0] = 0;
					Manage.ListDish_Bugger [0].GetComponent<TablePizza> ().ResetTable ();
					Manage.Bugger [0].gameObject.SetActive (false);
					Manage.Sausage [i].GetComponent<PizzaCook> ().SetImagePizza ();
					GameObject myPrefab = GameObject.Instantiate(Resources.Load("cookingSmoke") as GameObject);
					myPrefab.transform.SetParent(Manage.Sausage[i].transform);
					myPrefab.transform.localPosition = Vector3.zero;
					myPrefab.transform.localScale = Vector3.one;
					Manage.Clock_Square[i].SetActive(true);
					// Outside TutorialController's tutorial, the clock starts at zero scale and
					// grows in; inside it, the clock is already full size.
					if (!TutorialController.isTutorial) {
						Manage.Clock_Square [i].transform.localScale = Vector3.zero;
					}
					LeanTween.scale (Manage.Clock_Square[i], Vector3.one, 0.2f).setEase(LeanTweenType.easeInBack ).setOnComplete(() =>
						{
						});
					Manage.Clock_Square [i].GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimePizzaMachine;

					// Fast cooking halves the oven time; for example, a TimePizzaMachine of 20
					// gives 10.
					if (GameConstan.fastCooking) {
						Manage.Clock_Square [i].GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimePizzaMachine / 2;
					}

					SoundManager.instance.Sound_Meat ();

					if (TutorialRes6.isTutorial) {
						TutorialRes6.instance.SetStep (3);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Only a SodaPizza button acts here: soda upgrade level 1 shows one soda clock, level 2 shows
	/// two, and level 3 shows three, all with TimeSodaPizza halved under fast cooking. Any other
	/// level shows none.
	/// </summary>
	void CokeUpgrade()
	{
		if (FoodID == Function.SodaPizza) {
			switch (GameSetting.MSodaPizzaUp) {
			case 1:
				Manage.Soda.SetActive (true);
				Manage.ClockCoke.SetActive (true);
				Manage.ClockCoke.GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimeSodaPizza;

				if (GameConstan.fastCooking) {
					Manage.ClockCoke.GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimeSodaPizza / 2f;
				}

				break;
			case 2:
				for(int i = 0; i < 2; i ++)
				{
					Manage.ClockCokeUp1[i].SetActive(true);
					Manage.ClockCokeUp1[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza;

					if (GameConstan.fastCooking) {
						Manage.ClockCokeUp1[i].GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimeSodaPizza / 2f;
					}
				}

				break;
			case 3:

				for(int i = 0; i < 3; i ++)
				{
					Manage.ClockCokeUp2[i].SetActive(true);
					Manage.ClockCokeUp2[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza;

					if (GameConstan.fastCooking) {
						Manage.ClockCokeUp2[i].GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimeSodaPizza / 2f;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Marks the machine as cooking, state 1, so that later Chicken taps skip it until the
	/// ChickenMachine tap frees it; the timer is TimeChicken, halved under fast cooking.
	/// </summary>
	void ClickChicken()
	{
		Manage.StateMachine ["Machine"] = 1;
		FoodManager6.instance.btnMachine.sprite = FoodManager6.instance._machineCook;
		Manage.ClockMachine.SetActive(true);
		Manage.ClockMachine.transform.parent.Find("Machine/cookingSmoke").gameObject.SetActive(true);
		Manage.ClockMachine.GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeChicken;

		if (GameConstan.fastCooking) {
			Manage.ClockMachine.GetComponent<TimeCooking6> ()._timeNum = GameSetting.TimeChicken / 2;
		}
	}

	/// <summary>
	/// Shows a "-3" bonus popup on the recycle bin and refreshes the coin progress for the listed
	/// isFinish values. The three coins are added to numCoinBin only while the player has coins.
	/// </summary>
	void SubCoinRecycleBin()
	{

		GameObject container = Instantiate (Resources.Load ("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
		container.transform.parent = Manage.RecycleBin.transform;
		container.transform.localScale = Vector3.one;
		container.transform.localPosition = Vector3.zero;
		container.GetComponent<BonusController> ().textCoin.text = "-" + 3;
		container.SetActive (true);

		switch (GameSetting.isFinish) {
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:

			TopBar.instance.updateProgressCoin ();
			break;
		}

		if (GameSetting.Current_Coins  > 0) {
			GameSetting.numCoinBin += 3;
		}

	}

	/// <summary>
	/// Puts oven 0 back to empty and clears the complete flag and food id of the pan at
	/// PanSucsageID.
	/// </summary>
	public void ReSetTutorial()
	{
		Manage.Sausage[0].GetComponent<PizzaCook>().ResetOvenPizza();

		Manage.Square_Pan [PanSucsageID].GetComponent<DragButton6> ().SucsageComplete = false;
		Destroy(Manage.Sausage[0].transform.Find("cookingSmoke(Clone)").gameObject);
		Manage.Square_Pan[PanSucsageID].GetComponent<DragOrderFood6>().idFood = 0;
		Manage.Clock_Square[0].SetActive(false);
		Manage.SetState_Square_Pan["Sausage" + 0] = 0;
		Manage.Sausage[0].gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the first tap of a burst starts the timer coroutine; later taps just raise the count.
	/// </summary>
	void CheckDoubleClick()
	{
		clicked++;
		if (clicked == 1) {
			StartCoroutine ("doubleClickEvent");
		}
	}

	/// <summary>
	/// Example: taps at 0s and 0.3s leave clicked at 2 when the 0.5s window closes, so the burnt
	/// pizza is thrown away. The count resets 0.05s later.
	/// </summary>
	IEnumerator doubleClickEvent()
	{
		yield return new WaitForSeconds (clickdelay);
		if(clicked > 1)
		{
			ThrowPizzaBurn ();
		}

		yield return new WaitForSeconds (0.05f);
		clicked = 0;
	}
}
