/*
 * Handles taps on kitchen objects in a cooking scene, with one component per tappable object and
 * the inspector-set FoodID choosing its behaviour. Each time the object is enabled it opens a
 * SQLite database. It reads cooking times and per-item prices from the UpgradeSushi table into
 * static GameSetting fields, and for the tea station it starts the drink timers. OnPointerDown
 * then branches on FoodID. Ingredient taps step a static ItemFood shared by all instances through
 * numbered states, the table tap moves a finished item onto the first waiting plate, and topping,
 * pan and soup taps update slot dictionaries held by GameManage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;

/// <summary>
/// Several instances exist at once, but they share the same ItemFood through the static field
/// below, so an ingredient tapped on one button changes the state seen by the others.
/// </summary>
public class DragButton4 : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Branches exist in OnPointerDown for every value except RiceSuhi, Knife and Tea, so tapping
	/// an object set to one of those does nothing.
	/// </summary>
	public enum Function
	{
		Dish,
		PanSushi,
		PanSoup,
		Rice,
		RiceSuhi,
		Seaweed,
		Avocado,
		Tuna,
		Salmon,
		TableSushi,
		Knife,
		Onion,
		Ginger,
		Wasabi,
		Tea
	}

	/// <summary>
	/// LoadPrice opens and closes this connection on every call, so it is only open during a query.
	/// </summary>
	public SqliteConnection _conn;

	public SqliteCommand _cmd;

	public SqliteDataReader _reader;

	/// <summary>
	/// When true, a PanSushi tap on a busy pan moves the cooked rice into the bowls instead of
	/// doing nothing. It is cleared here once that happens.
	/// </summary>
	public bool RiceCompletel;

	/// <summary>
	/// Checked only after RiceCompletel. When set, a PanSushi tap empties the pan into the recycle
	/// bin.
	/// </summary>
	public bool burn;

	/// <summary>
	/// Start indexes entries 0, 1 and 2 for upgrade levels 1, 2 and 3, so the array needs at least
	/// three entries for pan objects.
	/// </summary>
	public GameObject[] animationSkeleton;

	public GameObject skeletonAnim;

	/// <summary>
	/// Rebuilt on every enable and left holding a single "Coke" entry set to 0.
	/// </summary>
	public Dictionary<string, int> StateCoke;

	/// <summary>
	/// GetSPriteAtlas reads entry 0 for level 1, entry 1 for level 2 and entry 2 for any other
	/// value.
	/// </summary>
	public SpriteAtlas[] spriteAtlasSushi;

	public Function FoodID;

	/// <summary>
	/// Output of LoadPrice. Each caller copies it right after the call, because the next LoadPrice
	/// overwrites it.
	/// </summary>
	protected int Price;

	private string path = string.Empty;

	/// <summary>
	/// Cache behind the Manage property.
	/// </summary>
	protected GameManage _manage;

	/// <summary>
	/// Static, so once one instance resolves it every DragButton4 uses the same object.
	/// </summary>
	protected static ItemFood _itemFood;

	/// <summary>
	/// Exceptions are only logged, so callers carry on with whatever _conn then holds.
	/// </summary>
	public void ConnectDB()
	{
		try
		{
			// Android uses persistentDataPath because the packaged copy of the database sits
			// inside the app archive and cannot be opened as a file.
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
				// The jar:file URL reads the packaged copy from inside the app archive. WWW loads
				// asynchronously, so the empty loop blocks the main thread until all bytes arrive,
				// and then they are written out once.
				WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				do
				{
				}
				while (!www.isDone);
				File.WriteAllBytes(path, www.bytes);
			}
			// A path saved in PlayerPrefs takes precedence, but only if the file it names still
			// exists. Otherwise the local copy found or made above is used.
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
	/// Selects rows by product id and rank (both bound as strings) and keeps column 2 of the last
	/// row read. If nothing matches, Price keeps its previous value. For example, LoadPrice(3, 2)
	/// reads the rank-2 row of product 3.
	/// </summary>
	protected void LoadPrice(int id, int index)
	{
		ConnectDB();
		string cmdText = "select * from UpgradeSushi where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(cmdText, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			Price = _reader.GetInt32(2);
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// LoadTimeCook must run before CokeUpgrade, because CokeUpgrade starts the tea timers from
	/// GameSetting.TimeTea. Since this runs on every enable, re-enabling an object reloads every
	/// value and restarts those timers.
	/// </summary>
	private void OnEnable()
	{
		StateCoke = new Dictionary<string, int>();
		LoadTimeCook();
		// Both branches add the key to a dictionary that was just created empty, so the add always
		// succeeds once.
		if (!StateCoke.ContainsKey("Coke"))
		{
			StateCoke.Add("Coke", 0);
		}
		else
		{
			StateCoke.Add("Coke", 0);
		}
		CokeUpgrade();
		// Maps each ingredient to its database product id and current upgrade rank, then publishes
		// the price to GameSetting. For example, Rice reads product 3 at rank RiceUp into
		// PriceRice. FoodIDs without a case only load the cooking times.
		switch (FoodID)
		{
		case Function.Rice:
			LoadPrice(3, GameSetting.RiceUp);
			GameSetting.PriceRice = Price;
			break;
		case Function.Seaweed:
			LoadPrice(4, GameSetting.SeaweedUp);
			GameSetting.PriceSeaWeed = Price;
			break;
		case Function.Tuna:
			LoadPrice(5, GameSetting.TunaUp);
			GameSetting.PriceTuna = Price;
			break;
		case Function.Salmon:
			LoadPrice(6, GameSetting.SalmonUp);
			GameSetting.PriceSalmon = Price;
			break;
		case Function.Avocado:
			LoadPrice(7, GameSetting.AvocadoUp);
			GameSetting.PriceAvocado = Price;
			break;
		case Function.Wasabi:
			LoadPrice(8, GameSetting.WasabiUp);
			GameSetting.PriceWasabi = Price;
			break;
		case Function.Ginger:
			LoadPrice(9, GameSetting.GingerUp);
			GameSetting.PriceGinger = Price;
			break;
		case Function.Onion:
			LoadPrice(12, GameSetting.OnionUp);
			GameSetting.PriceOnion = Price;
			break;
		case Function.PanSoup:
			LoadPrice(11, GameSetting.PanSoupUp);
			GameSetting.PriceSoup = Price;
			break;
		case Function.Tea:
			LoadPrice(14, GameSetting.TeaUp);
			GameSetting.PriceTea = Price;
			break;
		}
	}

	/// <summary>
	/// The pan's animation object depends on its upgrade level. Levels outside 1 to 3 keep the
	/// object assigned in the inspector.
	/// </summary>
	private void Start()
	{
		// A PanSushi object named "hand" falls into the else branch and returns there, because it
		// is not PanSoup. It therefore keeps its inspector skeleton, which OnPointerDown also
		// never shows.
		if (FoodID == Function.PanSushi && transform.name != "hand")
		{
			int panSushiUp = GameSetting.PanSushiUp;
			switch (panSushiUp)
			{
			case 1:
				skeletonAnim = animationSkeleton[0];
				break;
			case 2:
				skeletonAnim = animationSkeleton[1];
				break;
			case 3:
				skeletonAnim = animationSkeleton[2];
				break;
			}
		}
		else
		{
			if (FoodID != Function.PanSoup)
			{
				return;
			}
			switch (GameSetting.PanSoupUp)
			{
			case 1:
				skeletonAnim = animationSkeleton[0];
				break;
			case 2:
				skeletonAnim = animationSkeleton[1];
				break;
			case 3:
				skeletonAnim = animationSkeleton[2];
				break;
			}
		}
	}

	/// <summary>
	/// Cooking times use product ids 1, 10 and 13, ranked by PanSushiUp, SoupUp and TeaUp. The pan
	/// and soup timers started in OnPointerDown and CokeUpgrade copy these values, and halve them
	/// when fastCooking is on.
	/// </summary>
	private void LoadTimeCook()
	{
		LoadPrice(1, GameSetting.PanSushiUp);
		GameSetting.TimeRice = Price;
		LoadPrice(10, GameSetting.SoupUp);
		GameSetting.TimeSoup = Price;
		LoadPrice(13, GameSetting.TeaUp);
		GameSetting.TimeTea = Price;
	}

	/// <summary>
	/// Finds the object tagged "GameController" on first use and caches its GameManage component
	/// for later calls.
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
	/// Resolved lazily from ItemFood.intance and cached once it is non-null.
	/// </summary>
	protected static ItemFood itemFood
	{
		get
		{
			if (_itemFood == null)
			{
				_itemFood = ItemFood.intance;
			}
			return _itemFood;
		}
	}

	/// <summary>
	/// Does nothing while decorate mode is on.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if (GameSetting.isDecorate)
		{
			return;
		}

		switch (FoodID)
		{
		case Function.Dish:
			
			// Sprite index for the plate image: a count of 4 is passed as 3, and any other count
			// is passed unchanged.
			int taiDia = GameSetting.Dish_Bugger_Num;
			if (taiDia == 4)
			{
				taiDia = 3;
			}
			// Walks the plate slots in order. Slots already in state 1 are shown again at normal
			// scale, and the first empty slot (state 0) becomes 1, gets a bounce tween, and ends
			// the loop. So one tap fills at most one plate. For example, states [1, 1, 0] refresh
			// slots 0 and 1 and fill slot 2.
			for (int j = 0; j < GameSetting.Dish_Bugger_Num; j++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 0)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + j] = 1;
					Manage.Bugger[j].gameObject.SetActive(true);
					Manage.Bugger[j].sprite = FoodManage4.instance.GetSPriteAtlas("dish-sushi", taiDia);
					// The lambda captures the loop variable j. Because the loop breaks right
					// after, j is not advanced, so the completion callback scales the same plate
					// back to size.
					LeanTween.scale(Manage.Bugger[j].gameObject, new Vector3(1.2f, 1.1f, 1f), 0.2f).setOnComplete(delegate
					{
						LeanTween.scale(Manage.Bugger[j].gameObject, Vector3.one, 0.2f);
					});
					
					if (TutorialRes4.isTutorial && TutorialRes4.instance)
					{
						TutorialRes4.instance.SetStep(1);
					}

					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + j] == 1)
				{
					Manage.Bugger[j].gameObject.SetActive(true);
					Manage.Bugger[j].gameObject.transform.localScale = Vector3.one;
					Manage.Bugger[j].sprite = FoodManage4.instance.GetSPriteAtlas("dish-sushi", taiDia);
				}
					
			}
			break;
		case Function.Onion:
			// Only the first fried slot in state 1 moves to state 2 with the soup sprite and food
			// id 34. Slots are counted up to the soup pan's upgrade level.
			for (int i = 0; i < GameSetting.PanSoupUp; i++)
			{
				if (Manage.List_Fried["Fried" + i] == 1)
				{
					Manage.List_Fried["Fried" + i] = 2;
					Manage.Fried[i].GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-2", GameSetting.PanSoupUp);
					Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 34;
					break;
				}
			}
			break;

		case Function.Rice:
			// Every ingredient branch ignores taps while the item is finished, waiting on the
			// table animation, or animating.
			if (itemFood.isDone || itemFood.isRunAnimation || itemFood.animate.enabled)
			{
				return;
			}
			// Rice moves the item from one combination state to the next: 0→2, 1→3, 12→4, 13→5,
			// 14→6, 15→7, 16→8, 17→9, 18→10, 19→21, 20→11. The new sprite is always "mat-" plus
			// the new state, and the rice object hides itself after use.
			if (itemFood.state == 0)
			{
				itemFood.state = 2;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-2", 0);
				gameObject.SetActive(false);
				if (TutorialRes4.isTutorial)
				{
						TutorialRes4.instance.SetStep(5);
						// In the tutorial, the first bowl of cooked rice is also hidden once it
						// has gone onto the mat.
						itemFood.riceCook[0].SetActive(false);

				}
			}
			else if (itemFood.state == 1)
			{
				itemFood.state = 3;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-3", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 12)
			{
				itemFood.state = 4;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-4", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 13)
			{
				itemFood.state = 5;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-5", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 14)
			{
				itemFood.state = 6;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-6", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 15)
			{
				itemFood.state = 7;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-7", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 16)
			{
				itemFood.state = 8;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-8", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 17)
			{
				itemFood.state = 9;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-9", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 18)
			{
				itemFood.state = 10;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-10", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 19)
			{
				itemFood.state = 21;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-21", 0);
				gameObject.SetActive(false);
			}
			else if (itemFood.state == 20)
			{
				itemFood.state = 11;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-11", 0);
				gameObject.SetActive(false);
			}
			break;
		case Function.Seaweed:

			if (itemFood.isDone || itemFood.isRunAnimation || itemFood.animate.enabled)
			{
				return;
			}
			// Seaweed maps 0→1, 2→3, 4→5, 6→7, 8→9, 12→13, 14→15, 16→17, 19→20, 21→11. Unlike
			// rice, the button stays visible. For example, starting empty, Rice gives 2 and
			// Seaweed then gives 3.
			if (itemFood.state == 0)
			{
				itemFood.state = 1;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-1", 0);
			}
			else if (itemFood.state == 2)
			{
				itemFood.state = 3;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-3", 0);
				if (TutorialRes4.isTutorial)
				{
					TutorialRes4.instance.SetStep(5);

				}
			}
			else if (itemFood.state == 4)
			{
				itemFood.state = 5;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-5", 0);
			}
			else if (itemFood.state == 6)
			{
				itemFood.state = 7;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-7", 0);
			}
			else if (itemFood.state == 8)
			{
				itemFood.state = 9;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-9", 0);
			}
			else if (itemFood.state == 12)
			{
				itemFood.state = 13;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-13", 0);
			}
			else if (itemFood.state == 14)
			{
				itemFood.state = 15;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-15", 0);
			}
			else if (itemFood.state == 16)
			{
				itemFood.state = 17;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-17", 0);
			}
			else if (itemFood.state == 19)
			{
				itemFood.state = 20;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-20", 0);
			}
			else if (itemFood.state == 21)
			{
				itemFood.state = 11;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-11", 0);
			}
			break;
		case Function.Tuna:
			if (itemFood.isDone || itemFood.isRunAnimation || itemFood.animate.enabled)
			{
				return;
			}
			// Tuna maps 2→4, 3→5, 1→13, 8→10, 0→12, 16→18. For example, from 3 (rice and seaweed)
			// it gives 5, one of the two states the table accepts.
			if (itemFood.state == 2)
			{
				itemFood.state = 4;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-4", 0);
				if (TutorialRes4.isTutorial)
				{
					TutorialRes4.instance.SetStep(6);
				}
			}
			else if (itemFood.state == 3)
			{
				itemFood.state = 5;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-5", 0);
			}
			else if (itemFood.state == 1)
			{
				itemFood.state = 13;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-13", 0);
			}
			else if (itemFood.state == 8)
			{
				itemFood.state = 10;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-10", 0);
			}
			else if (itemFood.state == 0)
			{
				itemFood.state = 12;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-12", 0);
			}
			else if (itemFood.state == 16)
			{
				itemFood.state = 18;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-18", 0);
			}
			
			// Called whenever the guard above passes, even if no state matched.
			GameManage.instance.CheckTaskDisk();
			break;
		case Function.Salmon:
			if (itemFood.isDone || itemFood.isRunAnimation || itemFood.animate.enabled)
			{
				return;
			}
			// Salmon maps 2→6, 3→7, 9→11, 0→14, 1→15, 16→19, 8→21, 17→20.
			if (itemFood.state == 2)
			{
				itemFood.state = 6;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-6", 0);
			}
			else if (itemFood.state == 3)
			{
				itemFood.state = 7;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-7", 0);
			}
			else if (itemFood.state == 9)
			{
				itemFood.state = 11;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-11", 0);
			}
			else if (itemFood.state == 0)
			{
				itemFood.state = 14;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-14", 0);
			}
			else if (itemFood.state == 1)
			{
				itemFood.state = 15;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-15", 0);
			}
			else if (itemFood.state == 16)
			{
				itemFood.state = 19;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-19", 0);
			}
			else if(itemFood.state == 8){
				itemFood.state = 21;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-21", 0);
			}
			else if(itemFood.state == 17){
				itemFood.state = 20;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-20", 0);
			}
			
			GameManage.instance.CheckTaskDisk();
			break;
		case Function.Avocado:
			if (itemFood.isDone || itemFood.isRunAnimation || itemFood.animate.enabled)
			{
				return;
			}
			// Avocado maps 2→8, 3→9, 4→10, 7→11, 0→16, 1→17, 12→18, 14→19, 15→20, 6→21.
			if (itemFood.state == 2)
			{
				itemFood.state = 8;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-8", 0);
			}
			else if (itemFood.state == 3)
			{
				itemFood.state = 9;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-9", 0);
			}
			else if (itemFood.state == 4)
			{
				itemFood.state = 10;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-10", 0);
			}
			else if (itemFood.state == 7)
			{
				itemFood.state = 11;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-11", 0);
			}
			else if (itemFood.state == 0)
			{
				itemFood.state = 16;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-16", 0);
			}
			else if (itemFood.state == 1)
			{
				itemFood.state = 17;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-17", 0);
			}
			else if (itemFood.state == 12)
			{
				itemFood.state = 18;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-18", 0);
			}
			else if (itemFood.state == 14)
			{
				itemFood.state = 19;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-19", 0);
			}
			else if (itemFood.state == 15)
			{
				itemFood.state = 20;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-20", 0);
			}
			else if(itemFood.state == 6){
				itemFood.state = 21;
				itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat-21", 0);
			}
			
			GameManage.instance.CheckTaskDisk();
			break;
		case Function.TableSushi:
			// An item in error is cleared by the tap, and nothing else happens.
			if (itemFood.isError)
			{
				ResetTableSushi();
				break;
			}
			if (itemFood.isRunAnimation)
			{
				return;
			}

			// Only states 4 and 5 are served. The first tap starts the animation, and once it has
			// set isDone, a second tap moves the item to the first plate in state 1. If no plate
			// is waiting, the item stays on the mat.
			if (itemFood.state == 5)
			{
				if (itemFood.isDone)
				{
					for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
					{
						if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
						{
							// Plate state 2 means it holds a finished item. The food id (2 here, 1
							// for state 4) is the base that the wasabi and ginger taps add to.
							Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
							DragOderFood4 component = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
							component.sushi.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("sushi-2", 1);
							component.sushi.SetActive(true);
							component.idFood = 2;
							ResetTableSushi();
							SoundManager.instance.Sound_TapFood();
							// As with the dish tween, the loop variable i is captured and the loop
							// breaks right after, so the callback refers to the same slot.
							LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1f), 0.2f).setOnComplete(delegate
							{
								LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
							});
							if (TutorialRes4.isTutorial)
							{
								TutorialRes4.instance.SetStep(8);
							}
							break;
						}
					}
				}
				else
				{
					// RunAnimate raises isRunAnimation after 0.3 s, and RunAnimationSushi clears
					// it and sets isDone after 1 s.
					StartCoroutine(RunAnimate());
					StartCoroutine(RunAnimationSushi());
				}
			}
			else if (itemFood.state == 4)
			{
				if (itemFood.isDone)
				{
					for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
					{
						if (!(Manage.SetState_ListDish_Bugger["Bugger" + i] == 1))
						{
							continue;
						}
						Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
						DragOderFood4 component2 = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
						component2.sushi.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("sushi-1", 1);
						component2.sushi.SetActive(true);
						component2.idFood = 1;
						ResetTableSushi();
						SoundManager.instance.Sound_TapFood();
						LeanTween.scale(Manage.ListDish_Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1f), 0.2f).setOnComplete(delegate
						{
							LeanTween.scale(Manage.ListDish_Bugger[i].gameObject, Vector3.one, 0.2f);
						});
						if (TutorialRes4.isTutorial)
						{
							TutorialRes4.instance.SetStep(8);
						}
						break;
					}
				}
				else
				{
					StartCoroutine(RunAnimate());
					StartCoroutine(RunAnimationSushi());
				}
			}

			break;
		case Function.Wasabi:
			// The first plate matching any handled state is changed. States 2 and 4 go to 3 and 5
			// and add 8 to the food id. Empty plates (1, or 7 with ginger) go to 6 and 8 with food
			// id 100. For example, id 1 with wasabi and ginger becomes 1 + 8 + 16 = 25.
			for (int t = 0; t < GameSetting.Dish_Bugger_Num; t++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + t] == 2)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + t] = 3;
					DragOderFood4 d2 = Manage.ListDish_Bugger[t].GetComponent<DragOderFood4>();
					d2.wasabi.SetActive(true);
					d2.idFood += 8;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + t] == 4)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + t] = 5;
					DragOderFood4 d2 = Manage.ListDish_Bugger[t].GetComponent<DragOderFood4>();
					d2.wasabi.SetActive(true);
					d2.idFood += 8;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + t] == 1)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + t] = 6;
					DragOderFood4 d2 = Manage.ListDish_Bugger[t].GetComponent<DragOderFood4>();
					d2.wasabi.SetActive(true);
					d2.idFood = 100;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + t] == 7)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + t] = 8;
					DragOderFood4 d2 = Manage.ListDish_Bugger[t].GetComponent<DragOderFood4>();
					d2.wasabi.SetActive(true);
					d2.idFood = 100;
					SoundManager.instance.Sound_Dish();
					break;
				}
			}
			
			GameManage.instance.CheckTaskDisk();
			break;
		case Function.Ginger:

			// Mirrors the wasabi branch. States 2 and 3 go to 4 and 5 and add 16, while states 1
			// and 6 go to 7 and 8 with food id 100. Plates in state 0 are skipped by both
			// branches.
			for (int m = 0; m < GameSetting.Dish_Bugger_Num; m++)
			{
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 2)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 4;
					DragOderFood4 d = Manage.ListDish_Bugger[m].GetComponent<DragOderFood4>();
					d.ginger.SetActive(true);
					d.idFood += 16;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 3)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 5;
					DragOderFood4 d = Manage.ListDish_Bugger[m].GetComponent<DragOderFood4>();
					d.ginger.SetActive(true);
					d.idFood += 16;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 1)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 7;
					DragOderFood4 d = Manage.ListDish_Bugger[m].GetComponent<DragOderFood4>();
					d.ginger.SetActive(true);
					d.idFood = 100;
					SoundManager.instance.Sound_Dish();
					break;
				}
				if (Manage.SetState_ListDish_Bugger["Bugger" + m] == 6)
				{
					Manage.SetState_ListDish_Bugger["Bugger" + m] = 8;
					DragOderFood4 d = Manage.ListDish_Bugger[m].GetComponent<DragOderFood4>();
					d.ginger.SetActive(true);
					d.idFood = 100;
					SoundManager.instance.Sound_Dish();
					break;
				}
			}
			
			GameManage.instance.CheckTaskDisk();
			break;
		case Function.PanSoup:
			// Starts the soup machine only when it is idle. The timer copies TimeSoup, halved
			// under fastCooking.
			if (Manage.StateMachine["Machine"] == 0)
			{
				Manage.StateMachine["Machine"] = 1;
				skeletonAnim.SetActive(true);
				Manage.ClockMachine.SetActive(true);
				Manage.ClockMachine.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeSoup;
				if (GameConstan.fastCooking)
				{
					Manage.ClockMachine.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeSoup / 2;
				}
			}
			break;
		case Function.PanSushi:
				// Slot "Meat0" at 0 means the pan is empty. The tap starts cooking, shows the
				// clock by scaling it up from zero, and sets its timer from TimeRice.
				if (Manage.SetState_Round_Pan["Meat0"] == 0)
				{
					Manage.SetState_Round_Pan["Meat0"] = 1;
					if (transform.name != "hand")
					{
						skeletonAnim.SetActive(true);
					}
					Manage.Clock_Round[0].SetActive(true);
					Manage.Clock_Round[0].transform.localScale = Vector3.zero;
					LeanTween.scale(Manage.Clock_Round[0], Vector3.one, 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
					{
					});
					Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice;
					if (GameConstan.fastCooking)
					{
						Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice / 2;
					}
					SoundManager.instance.Sound_TapFood();
					if (TutorialRes4.isTutorial)
					{
						TutorialRes4.instance.SetStep(2);
					}
				}
				else if (RiceCompletel)
				{
					// If every bowl for the current pan level is already showing, the tap only
					// plays a sound, and the rice stays in the pan.
					if (GameSetting.PanSushiUp == 1 && ItemFood.intance.riceCook[0].active)
					{
						SoundManager.instance.Sound_TapFood();
						return;
					}

					if ((GameSetting.PanSushiUp == 2 && ItemFood.intance.riceCook[0].active) && ItemFood.intance.riceCook[1].active)
					{
						SoundManager.instance.Sound_TapFood();
						return;
					}

					if (GameSetting.PanSushiUp == 3 && ItemFood.intance.riceCook[0].active && ItemFood.intance.riceCook[1].active && ItemFood.intance.riceCook[2].active)
					{
						SoundManager.instance.Sound_TapFood();
						return;
					}

					
					// Shows one, two or three bowls for levels 1, 2 or other.
					if (GameSetting.PanSushiUp == 1)
					{
						ItemFood.intance.riceCook[0].SetActive(true);
					}
					else if (GameSetting.PanSushiUp == 2)
					{
						ItemFood.intance.riceCook[0].SetActive(true);
						ItemFood.intance.riceCook[1].SetActive(true);
					}
					else
					{
						ItemFood.intance.riceCook[0].SetActive(true);
						ItemFood.intance.riceCook[1].SetActive(true);
						ItemFood.intance.riceCook[2].SetActive(true);
					}
					if (TutorialRes4.isTutorial)
					{
						// In the tutorial, the flag and smoke are cleared on the first round pan's
						// component rather than on this object.
						TutorialRes4.instance.SetStep(3);
						Manage.Round_Pan[0].GetComponent<DragButton4>().RiceCompletel = false;
						Destroy(Manage.Round_Pan[0].transform.Find("cookingSmoke(Clone)").gameObject);
					}
					else
					{
						RiceCompletel = false;
						Destroy(transform.Find("cookingSmoke(Clone)").gameObject);
					}
					Manage.Clock_Round[0].SetActive(false);
					// Hiding the clock and resetting "Meat0" to 0 lets the next tap start a new
					// batch.
					Manage.SetState_Round_Pan["Meat0"] = 0;
					SoundManager.instance.Sound_TapFood();
				}
				else if (burn)
				{
					// Emptying a burnt pan restores the pan sprite and clears the burn flags. It
					// ends the game when the level disallows trash, and removes the burn smoke
					// object.
					StartCoroutine(Manage.RecycleBinSpine());
					SoundManager.instance.SoundRecycleBin();
					Manage.SetState_Round_Pan["Meat0"] = 0;
					gameObject.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("panSushi", GameSetting.PanSushiUp);
					GameSetting.hasBurn = false;
					burn = false;
					GameSetting.hasBin = true;
					if (GameSetting.LevelNoTrash())
					{
						TopBar.instance.CallGameLost();
					}
					Destroy(transform.Find("burnSmoke(Clone)").gameObject);
				}
			break;
		}
	}

	/// <summary>
	/// StopAllCoroutines cancels pending animation coroutines first, so they cannot set isDone or
	/// isRunAnimation after the item is reset to state 0 with the plain "mat" sprite.
	/// </summary>
	private void ResetTableSushi()
	{
		StopAllCoroutines();
		itemFood.state = 0;
		itemFood.error.SetActive(false);
		itemFood.isError = false;
		itemFood.isDone = false;
		itemFood.isRunAnimation = false;
		itemFood.animate.runtimeAnimatorController = null;
		itemFood.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat", 0);
	}

	/// <summary>
	/// The trigger name is "sushi" plus the state minus 3, so state 4 fires "sushi1" and state 5
	/// fires "sushi2". While the animator is enabled, ingredient taps are rejected by their guards.
	/// </summary>
	private IEnumerator RunAnimationSushi()
	{
		itemFood.animate.runtimeAnimatorController = itemFood.controllerAnim;
		itemFood.animate.enabled = true;
		itemFood.animate.SetTrigger("sushi" + (itemFood.state - 3));
		yield return new WaitForSeconds(1f);
		itemFood.animate.enabled = false;
		transform.localScale = Vector3.one;
		itemFood.isDone = true;
		itemFood.isRunAnimation = false;
		if (TutorialRes4.isTutorial)
		{
			TutorialRes4.instance.SetStep(7);
		}
	}

	/// <summary>
	/// From the moment this flag is set until RunAnimationSushi clears it, table taps return early.
	/// </summary>
	private IEnumerator RunAnimate()
	{
		yield return new WaitForSeconds(0.3f);
		itemFood.isRunAnimation = true;
	}	

	/// <summary>
	/// Runs only for the tea object, on every enable. Level 1 starts one clock, level 2 starts two
	/// clocks from ClockCokeUp1, and level 3 starts three from ClockCokeUp2, each from TimeTea.
	/// Under fastCooking the value is divided as a float, so 9 becomes 4.5. Other levels start
	/// nothing.
	/// </summary>
	private void CokeUpgrade()
	{
		if (FoodID != Function.Tea)
		{
			return;
		}

		switch (GameSetting.TeaMachineUp)
		{
		case 1:
			Manage.Soda.SetActive(true);
			Manage.ClockCoke.SetActive(true);
			Manage.ClockCoke.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
			if (GameConstan.fastCooking)
			{
				Manage.ClockCoke.GetComponent<TimeCooking4>()._timeNum = (float)GameSetting.TimeTea / 2f;
			}
			break;
		case 2:
			for (int j = 0; j < 2; j++)
			{
				Manage.ClockCokeUp1[j].SetActive(true);
				Manage.ClockCokeUp1[j].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
				if (GameConstan.fastCooking)
				{
					Manage.ClockCokeUp1[j].GetComponent<TimeCooking4>()._timeNum = (float)GameSetting.TimeTea / 2f;
				}
			}
			break;
		case 3:
			{
				for (int i = 0; i < 3; i++)
				{
					Manage.ClockCokeUp2[i].SetActive(true);
					Manage.ClockCokeUp2[i].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
					if (GameConstan.fastCooking)
					{
						Manage.ClockCokeUp2[i].GetComponent<TimeCooking4>()._timeNum = (float)GameSetting.TimeTea / 2f;
					}
				}

				break;
			}
		}
	}

	/// <summary>
	/// Spawns a "-3" bonus label under the recycle bin and refreshes the coin progress for the
	/// listed finish modes. It adds 3 to numCoinBin only while the player has coins.
	/// </summary>
	private void SubCoinRecycleBin()
	{
		GameObject gameObject = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
		gameObject.transform.parent = Manage.RecycleBin.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.GetComponent<BonusController>().textCoin.text = "-" + 3;
		gameObject.SetActive(true);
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
		if (GameSetting.Current_Coins > 0)
		{
			GameSetting.numCoinBin += 3;
		}
	}
	
	/// <summary>
	/// Levels 1 and 2 pick atlases 0 and 1, and any other value, including 0 or 3, falls through to
	/// atlas 2.
	/// </summary>
	public Sprite GetSPriteAtlas(string name, int indexUpgrade)
	{
		if (indexUpgrade == 1)
		{
			return spriteAtlasSushi[0].GetSprite(name);
		}

		if (indexUpgrade == 2)
		{
			return spriteAtlasSushi[1].GetSprite(name);
		}

		return spriteAtlasSushi[2].GetSprite(name);
	}
}
