/*
 * Handles one clickable decoration slot in a pizza shop scene, showing the chosen or timed
 * decoration sprite and adding its bonus percentages to shared game settings. Clicking in decorate
 * mode reads that slot's prices from a SQLite table into DecoratePizzaData. It then opens either
 * the buy-time popup, when a countdown is running, or the decoration shop popup. Every database
 * read opens a fresh connection through ConnectDB and closes it afterwards. Start must run before
 * SetPositionButtonDecorate is called, because that method moves the button relative to the
 * position cached in Start.
 */
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickDecoratePizza : MonoBehaviour, IPointerClickHandler
{
	public SqliteConnection _conn;

	public SqliteCommand _cmd;

	public SqliteDataReader _reader;

	/// <summary>
	/// Assigned in Awake, so with several slots in a scene it holds whichever slot ran Awake last.
	/// </summary>
	public static ClickDecoratePizza instance;

	public Decorate_Type _type;

	public GameObject popupDecorate;

	public GameObject iconTime;

	public BuyTimeDecorate _buyTimeDecorate;

	private string path = string.Empty;

	/// <summary>
	/// Set by CheckItemToUse when a "Dem7" countdown key exists for one of items 1 to 3 of this
	/// slot; LoadPriceItem uses it to choose which popup to open.
	/// </summary>
	private bool isCountTime = false;

	/// <summary>
	/// Zero-based index of the counting item: key suffix 2 gives 1, which selects PriceTime[1] and
	/// sprite suffix 2.
	/// </summary>
	private int indexItemCountTime;

	private DecoratePizza _decoratePizza;

	private string keyCountTime;

	/// <summary>
	/// Original local position captured in Start; the corner offset is always computed from it, so
	/// repeated moves do not drift.
	/// </summary>
	private Vector3 _vec_image = Vector3.zero;

	private Image _this_image;

	private Image _parent_this_image;

	private CountTimeDecorate _count_time;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Opens _conn. Exceptions are only logged, so after a failure _conn may be unopened or keep
	/// its previous value.
	/// </summary>
	private void ConnectDB()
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
				WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!www.isDone)
				{
				}
				File.WriteAllBytes(path, www.bytes);
			}
			// A database path stored in PlayerPrefs takes priority when that file exists;
			// otherwise the local copy is used.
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
		catch (System.Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Fills the price arrays in row order for the given IdItem, so the first returned row goes to
	/// index 0. Prices must be loaded before either popup is activated, because the shop popup's
	/// OnEnable reads them straight away.
	/// </summary>
	private void LoadPriceItem(int index)
	{
		int num = 0;
		ConnectDB();
		string cmdText = "select * from DecoratePizza where IdItem=" + index;
		_cmd = new SqliteCommand(cmdText, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			DecoratePizzaData.PriceCoin[num] = _reader.GetInt32(3);
			DecoratePizzaData.PriceGem[num] = _reader.GetInt32(4);
			DecoratePizzaData.PriceTime[num] = _reader.GetInt32(5);
			DecoratePizzaData.TimeWait[num] = _reader.GetInt32(8);
			num++;
		}
		// If a countdown is running, the buy-time popup is priced from the counting item's
		// PriceTime and receives its key and type.
		if (isCountTime || iconTime.activeSelf)
		{
			_buyTimeDecorate.priceTime = DecoratePizzaData.PriceTime[indexItemCountTime];
			_buyTimeDecorate.keyCountTime = keyCountTime;
			_buyTimeDecorate.type = _type;
			_buyTimeDecorate.gameObject.SetActive(true);
		}
		else
		{
			popupDecorate.SetActive(true);
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Reads the bonus percentages from the rank 1 rows: IdItem 1 feeds group 1 (drink and food
	/// counters) and IdItem 3 feeds group 2 (every other type). When several rows match, the last
	/// row read wins.
	/// </summary>
	private void LoadPercentItem()
	{
		ConnectDB();
		string cmdText = "select * from DecoratePizza where IdItem = 1 and Rank = 1";
		_cmd = new SqliteCommand(cmdText, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			GameSetting.PercentWisk1 = _reader.GetInt32(6);
			GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
			GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
		}
		string cmdText2 = "select * from DecoratePizza where IdItem = 3 and Rank = 1";
		_cmd = new SqliteCommand(cmdText2, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			GameSetting.PercentWisk2 = _reader.GetInt32(6);
			GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
			GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
		}
		_reader.Close();
		_conn.Close();
	}

	private void OnEnable()
	{
		LoadPercentItem();
	}

	private void Start()
	{
		_this_image = base.gameObject.GetComponent<Image>();
		_vec_image = _this_image.transform.localPosition;
		_parent_this_image = base.gameObject.transform.parent.GetComponent<Image>();
		_count_time = iconTime.GetComponent<CountTimeDecorate>();
		_decoratePizza = popupDecorate.GetComponent<DecoratePizza>();
		// The slot button is visible only while decorate mode is on.
		if (GameSetting.isDecorate)
		{
			_this_image.enabled = true;
		}
		else
		{
			_this_image.enabled = false;
		}
		RefeshItem();
		UIDecorateControl.instace.UpdatePercent();
	}

	/// <summary>
	/// First looks for a running countdown, then for an owned item to display, then adds the slot's
	/// bonus percentages. Example: if only "Dem7" + nameKey + "2" exists, indexItemCountTime
	/// becomes 1 and sprite nameImageLoad + "2" is shown while in decorate mode.
	/// </summary>
	private void CheckItemToUse(string nameKey, string nameImageLoad)
	{
		isCountTime = false;
		for (int i = 0; i < 3; i++)
		{
			if (PlayerPrefs.HasKey("Dem7" + nameKey + (i + 1)))
			{
				_count_time.nameKey = nameKey + (i + 1);
				isCountTime = true;
				indexItemCountTime = i;
				keyCountTime = "Dem7" + nameKey + (i + 1);
				if (GameSetting.isDecorate)
				{
					iconTime.SetActive(true);
				}
				else
				{
					iconTime.SetActive(false);
				}
				break;
			}
		}
		if (!isCountTime)
		{
			iconTime.SetActive(false);
		}
		// Any owned item moves the button to the corner; a stored selection shows that sprite and
		// ends the loop. With nothing owned at j 0, tables show default sprite 0 and other types
		// hide their image.
		for (int j = 0; j < 4; j++)
		{
			if (DecoratePizzaData.GetValues(nameKey + j) > 0)
			{
				SetPositionButtonDecorate();
				if (DecoratePizzaData.GetImageUse(nameKey) > 0)
				{
					_parent_this_image.enabled = true;
					_parent_this_image.sprite = LoadSprite(nameImageLoad + DecoratePizzaData.GetImageUse(nameKey));
					break;
				}
				if (j == 0)
				{
					if (_type != Decorate_Type.Table)
					{
						_parent_this_image.enabled = false;
					}
					else
					{
						_parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
					}
				}
			}
			else if (j == 0)
			{
				if (_type != Decorate_Type.Table)
				{
					_parent_this_image.enabled = false;
				}
				else
				{
					_parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
				}
			}
		}
		// A running countdown in decorate mode overrides the sprite chosen above, showing the item
		// being waited on.
		if (GameSetting.isDecorate && (isCountTime || iconTime.activeSelf))
		{
			_parent_this_image.enabled = true;
			_parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime + 1));
		}
		if (!GameSetting.isLockAddPercent)
		{
			CheckPercentCoinGem(nameKey);
		}
	}

	/// <summary>
	/// Shrinks the button to 50 by 50 and shifts it 50 units left and up from its Start position,
	/// then shows its first child image if there is one.
	/// </summary>
	public void SetPositionButtonDecorate()
	{
		_this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0f);
		_this_image.rectTransform.sizeDelta = new Vector2(50f, 50f);
		if (_this_image.transform.childCount > 0)
		{
			_this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
		}
	}

	/// <summary>
	/// Adds this slot's bonus to the running totals. Calls are capped: the fifth call sets
	/// isLockAddPercent, and RefeshItem checks that flag before calling, so calls one to five add
	/// and later ones do not. Items 0 to 3 count when owned and their timer check passes. One or
	/// more adds the item bonus; three or more also adds the full-set coin bonus. Example: three
	/// finished counter items add PercentWisk1 to the wisk total and PercentCoinItem1 +
	/// PercentCoinAll1 to the coin total.
	/// </summary>
	private void CheckPercentCoinGem(string nameKey)
	{
		if (GameSetting.isEndlessLv)
		{
			return;
		}
		if (GameSetting.countAddPercent <= 5)
		{
			GameSetting.countAddPercent++;
			if (GameSetting.countAddPercent == 5)
			{
				GameSetting.isLockAddPercent = true;
			}
		}
		int num = 0;
		// These flags are reset on each call, so they describe only the slot checked most
		// recently.
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++)
		{
			bool flag = SupportDecorate.CheckFinishTimeDecorate("Dem7" + nameKey + i);
			if (DecoratePizzaData.GetValues(nameKey + i) > 0 && flag)
			{
				num++;
			}
		}
		if (num > 0)
		{
			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
			{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}
			else
			{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		}
		if (num >= 3)
		{
			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
			{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			}
			else
			{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull = true;
		}
	}

	public void RefeshItem()
	{
		switch (_type)
		{
		case Decorate_Type.LeftCounter:
			CheckItemToUse(DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse(DecoratePizzaData._nameFood, DecoratePizzaData._nameFood);
			break;
		case Decorate_Type.Table:
			CheckItemToUse(DecoratePizzaData._nameTable, DecoratePizzaData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse(DecoratePizzaData._nameTree, DecoratePizzaData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse(DecoratePizzaData._namePicture, DecoratePizzaData._namePicture);
			break;
		}
	}

	/// <summary>
	/// Recomputes the totals from zero over all five categories. The group is chosen by key name
	/// instead of _type, and neither the endless-level check nor the lock is applied.
	/// </summary>
	public void CheckPercentCoinGemAll()
	{
		GameSetting.PercentTotalWisk = 0;
		GameSetting.PercentTotalCoin = 0;
		CheckPercentCoinGem2(DecoratePizzaData._nameDrink);
		CheckPercentCoinGem2(DecoratePizzaData._nameFood);
		CheckPercentCoinGem2(DecoratePizzaData._nameTable);
		CheckPercentCoinGem2(DecoratePizzaData._nameTree);
		CheckPercentCoinGem2(DecoratePizzaData._namePicture);
	}

	private void CheckPercentCoinGem2(string nameKey)
	{
		int num = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++)
		{
			bool flag = SupportDecorate.CheckFinishTimeDecorate("Dem7" + nameKey + i);
			if (DecoratePizzaData.GetValues(nameKey + i) > 0 && flag)
			{
				num++;
			}
		}
		if (num > 0)
		{
			if (nameKey == DecoratePizzaData._nameDrink || nameKey == DecoratePizzaData._nameFood)
			{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}
			else
			{
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		}
		if (num >= 3)
		{
			if (nameKey == DecoratePizzaData._nameDrink || nameKey == DecoratePizzaData._nameFood)
			{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
			}
			else
			{
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull = true;
		}
	}

	/// <summary>
	/// Ignored outside decorate mode or while the countdown box is shown. RefeshItem runs first to
	/// refresh the countdown state. _typeName is set before LoadPriceItem because activating the
	/// shop popup reads it in OnEnable.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (GameSetting.isDecorate && !_count_time.imgBox.gameObject.activeSelf)
		{
			RefeshItem();
			_decoratePizza._typeName = _type;
			switch (_type)
			{
			case Decorate_Type.LeftCounter:
				LoadPriceItem(1);
				break;
			case Decorate_Type.RightCounter:
				LoadPriceItem(2);
				break;
			case Decorate_Type.Table:
				LoadPriceItem(3);
				break;
			case Decorate_Type.Flower:
				LoadPriceItem(4);
				break;
			case Decorate_Type.Machine:
				LoadPriceItem(5);
				break;
			}
		}
	}

	/// <summary>
	/// Looks the name up in the shared sprite dictionary and returns null when the name is missing
	/// or the lookup throws.
	/// </summary>
	public Sprite LoadSprite(string name)
	{
		Sprite value = null;
		try
		{
			GameSetting.listPizza.TryGetValue(name, out value);
		}
		catch (System.Exception)
		{
		}
		return value;
	}
}
