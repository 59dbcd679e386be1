/*
 * Runs one clickable decoration slot in the seafood scene, with the slot chosen by _type. OnEnable
 * loads bonus percentages from the SQLite DecorateSeafood table into GameSetting. Start and each
 * click call RefeshItem, which maps _type to a name key for CheckItemToUse. That method sets the
 * slot's sprites and countdown icon from stored purchase values and adds the slot's bonus to
 * GameSetting's running totals. After refreshing, a click calls LoadPriceItem, which opens either
 * the timed-buy popup or the decorate popup, and each database read opens and closes its own
 * connection through ConnectDB.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.EventSystems;
using System.IO;

public class ClickDecorateSeafood : MonoBehaviour, IPointerClickHandler {
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	string path = string.Empty;
	/// <summary>
	/// Static handle holding the last instance whose Awake ran.
	/// </summary>
	public static ClickDecorateSeafood instance;
	public Decorate_Type _type;
	public GameObject popupDecorate;
	public GameObject iconTime;
	public BuyTimeDecorate _buyTimeDecorate;
	/// <summary>
	/// Set by CheckItemToUse when a countdown key exists for this slot; indexItemCountTime is the
	/// zero-based item index of that countdown.
	/// </summary>
	private bool isCountTime;
	private int indexItemCountTime;

	/// <summary>
	/// Original local position captured in Start; SetPositionButtonDecorate offsets from it, so
	/// repeated calls land on the same spot instead of drifting.
	/// </summary>
	Vector3 _vec_image = Vector3.zero;

	private DecorateSeafood _decorateCake;
	/// <summary>
	/// Full PlayerPrefs key of the running countdown, handed to BuyTimeDecorate.
	/// </summary>
	private string keyCountTime;
	void Awake()
	{
		instance = this;
	}
	void ConnectDB()
	{
		try
		{
			// On iPhone and Android the database file lives in persistentDataPath; every other
			// platform uses dataPath.
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			// When the database file is missing at the target path, its bytes are copied out of
			// the Android package URL and written there.
			if (!File.Exists(path))
			{
				WWW loadDatabase = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				// Blocks until the download finishes so that bytes is complete before the write.
				while (!loadDatabase.isDone)
				{
				}
				File.WriteAllBytes(path, loadDatabase.bytes);
			}
			// A path stored under this PlayerPrefs key takes precedence, but only if that file
			// exists.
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
		catch (Exception e)
		{
			Debug.Log(e.ToString());
		}

	}
	/// <summary>
	/// index is the IdItem from OnPointerClick (1 to 5). Matching rows fill the price arrays in row
	/// order, one tier per row, from columns 3, 4, 5 and 8.
	/// </summary>
	void LoadPriceItem(int index)
	{
		int i = 0;
		ConnectDB();
		string sql = "select * from DecorateSeafood where IdItem=@idItem";
		_cmd = new SqliteCommand(sql, _conn);
		_cmd.Parameters.AddWithValue("@idItem", index);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			DecorateSeafoodData.PriceCoin[i] = _reader.GetInt32(3);
			DecorateSeafoodData.PriceGem[i] = _reader.GetInt32(4);
			DecorateSeafoodData.PriceTime[i] = _reader.GetInt32(5);
			DecorateSeafoodData.TimeWait[i] = _reader.GetInt32(8);
			i++;
		}
		// With a running countdown, the timed-buy popup is priced from the row of the item being
		// timed. For example, a countdown on key suffix 2 gives indexItemCountTime 1, so the price
		// comes from the second row's PriceTime.
		if (isCountTime || iconTime.activeSelf)
		{
			_buyTimeDecorate.priceTime = DecorateSeafoodData.PriceTime[indexItemCountTime];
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
	void LoadPercentItem()
	{
		// The IdItem 1 row feeds the set-1 percentages used by the counter slots, and IdItem 3
		// feeds set 2 for the others. If several rows match, the last one wins, and if none match,
		// the old values stay.
		ConnectDB();
		string sql = "select * from DecorateSeafood where IdItem = 1 and Rank = 1";
		_cmd = new SqliteCommand(sql, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			GameSetting.PercentWisk1 = _reader.GetInt32(6);
			GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
			GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
		}

		// Table			
		string sql2 = "select * from DecorateSeafood where IdItem = 3 and Rank = 1";
		_cmd = new SqliteCommand(sql2, _conn);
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
	void OnEnable()
	{
		// OnEnable runs before Start, so these percentages are loaded before Start's RefeshItem
		// adds them to the totals.
		LoadPercentItem();
	}

	// Use this for initialization
	void Start ()
	{
		_this_image = gameObject.GetComponent<Image>();
		_vec_image = _this_image.transform.localPosition;

		// The parent image shows the chosen decoration, while this image acts as the button.
		_parent_this_image = gameObject.transform.parent.GetComponent<Image>();

		_count_time = iconTime.GetComponent<CountTimeDecorate>();

		_decorateCake = popupDecorate.GetComponent<DecorateSeafood>();

		if (GameSetting.isDecorate)
		{
			_this_image.enabled = true;
		}
		else
		{
			_this_image.enabled = false;
		}
		RefeshItem();
		// Called after RefeshItem so that the updated totals are shown.
		UIDecorateControl.instace.UpdatePercent();
	}
	private Image _this_image;
	private Image _parent_this_image;
	private CountTimeDecorate _count_time;
	void CheckItemToUse(string nameKey, string nameImageLoad)
	{
		isCountTime = false;
		// Checks countdown keys for suffixes 1 to 3, and the first one found wins; the icon is
		// visible only in decorate mode.
		for (int idItem = 0; idItem < 3; idItem++)
		{
			if (PlayerPrefs.HasKey("Dem8" + nameKey + (idItem + 1)))
			{
				_count_time.nameKey = nameKey + (idItem + 1);
				isCountTime = true;
				indexItemCountTime = idItem;
				keyCountTime = "Dem8" + nameKey + (idItem + 1);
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

		// Any purchased entry (suffixes 0 to 3) moves the button to the corner. A stored
		// chosen-image index then shows that sprite and ends the loop. Otherwise, at suffix 0 the
		// parent is hidden, except for Table and Flower, which show sprite 0 as a default.
		for (int idUse = 0; idUse < 4; idUse++)
		{
			if (DecorateSeafoodData.GetValues(nameKey + idUse) > 0)
			{
				SetPositionButtonDecorate();
				if (DecorateSeafoodData.GetImageUse(nameKey) > 0)
				{
					_parent_this_image.enabled = true;
					string name = nameImageLoad + DecorateSeafoodData.GetImageUse(nameKey);
					_parent_this_image.sprite = LoadSprite(name);
					break;
				}
				else
				{
					if (idUse == 0)
					{
						if ((_type != Decorate_Type.Table) && (_type != Decorate_Type.Flower)){
							_parent_this_image.enabled = false;
						}else{
							_parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
						}
					}
				}
			}
			else
			{
				if (idUse == 0)
				{
					if ((_type != Decorate_Type.Table) && (_type != Decorate_Type.Flower)){
						_parent_this_image.enabled = false;
					}else{
						_parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
					}
				}
			}
		}

		if (GameSetting.isDecorate)
		{
			// A running countdown overrides the sprite with the item being timed; for example,
			// indexItemCountTime 1 loads nameImageLoad + "2".
			if (isCountTime || iconTime.activeSelf)
			{
				_parent_this_image.enabled = true;
				string name = nameImageLoad + (indexItemCountTime + 1);
				_parent_this_image.sprite = LoadSprite(name);
			}
		}

		if (!GameSetting.isLockAddPercent)
		{
			CheckPercentCoinGem(nameKey);
		}
	}

	public void SetPositionButtonDecorate()
	{
		// Moves 50 units left and 50 up from the original position and shrinks to 50x50.
		_this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0f);
		_this_image.rectTransform.sizeDelta = new Vector2(50f, 50f);
		if (_this_image.transform.childCount > 0)
		{
			_this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
		}
	}

	/// <summary>
	/// Chanh phan tram + gem
	/// </summary>
	/// <param name="nameKey">Name key.</param>
	private void CheckPercentCoinGem(string nameKey)
	{
		if (GameSetting.isEndlessLv)
		{
			return;
		}

		// The call that brings the counter to 5 sets the lock, so later CheckItemToUse calls skip
		// this method; this call still adds its bonus.
		if (GameSetting.countAddPercent <= 5)
		{
			GameSetting.countAddPercent++;
			if (GameSetting.countAddPercent == 5)
			{
				GameSetting.isLockAddPercent = true;
			}
		}

		int countActive = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int idUse = 0; idUse < 4; idUse++)
		{
			// An entry counts as active only when it is purchased and its "Dem8" key passes
			// CheckFinishTimeDecorate.
			bool isLockTime = SupportDecorate.CheckFinishTimeDecorate("Dem8" + nameKey + idUse);
			if (DecorateSeafoodData.GetValues(nameKey + idUse) > 0)
			{
				if (isLockTime)
				{
					countActive++;
				}
			}
		}
		// Any active entry adds the per-item bonuses, and three or more also add the full-set coin
		// bonus. For example, on LeftCounter with PercentWisk1 5, PercentCoinItem1 3,
		// PercentCoinAll1 10 and three active entries, wisk rises by 5 and coin by 13.
		if (countActive > 0)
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

		if (countActive >= 3)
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

	public void CheckPercentCoinGemAll()
	{
		// Rebuilds the totals from zero across all five keys, ignoring the lock and the
		// endless-level check.
		GameSetting.PercentTotalWisk = 0;
		GameSetting.PercentTotalCoin = 0;
		CheckPercentCoinGem2(DecorateSeafoodData._nameChar);
		CheckPercentCoinGem2(DecorateSeafoodData._nameBottle);
		CheckPercentCoinGem2(DecorateSeafoodData._nameTable);
		CheckPercentCoinGem2(DecorateSeafoodData._nameTree);
		CheckPercentCoinGem2(DecorateSeafoodData._namePicture);
	}
	private void CheckPercentCoinGem2(string nameKey)
	{
		int countActive = 0;
		// These flags are reset on each call, so they reflect only the last key checked.
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int idUse = 0; idUse < 4; idUse++)
		{
			bool isLockTime = SupportDecorate.CheckFinishTimeDecorate("Dem8" + nameKey + idUse);
			if (DecorateSeafoodData.GetValues(nameKey + idUse) > 0)
			{
				if (isLockTime)
				{
					countActive++;
				}
			}
		}
		if (countActive > 0)
		{
			// Char and Bottle use set 1, matching the counter slots that RefeshItem maps to those
			// keys.
			if (nameKey == DecorateSeafoodData._nameChar || nameKey == DecorateSeafoodData._nameBottle)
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

		if (countActive >= 3)
		{
			if (nameKey == DecorateSeafoodData._nameChar || nameKey == DecorateSeafoodData._nameBottle)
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
		// Any _type not listed here leaves the slot unchanged.
		switch (_type)
		{
			case Decorate_Type.LeftCounter:
				CheckItemToUse(DecorateSeafoodData._nameBottle, DecorateSeafoodData._nameBottle);break;
			case Decorate_Type.RightCounter:
				CheckItemToUse(DecorateSeafoodData._nameChar, DecorateSeafoodData._nameChar);break;
			case Decorate_Type.Table:
				CheckItemToUse(DecorateSeafoodData._nameTable, DecorateSeafoodData._nameTable);break;
			case Decorate_Type.Flower:
				CheckItemToUse(DecorateSeafoodData._nameTree, DecorateSeafoodData._nameTree);break;
			case Decorate_Type.Machine:
				CheckItemToUse(DecorateSeafoodData._namePicture, DecorateSeafoodData._namePicture);break;
		}
	}

	#region IPointerClickHandler implementation

	public void OnPointerClick (PointerEventData eventData)
	{
		if (!GameSetting.isDecorate)
		{
			return;
		}
		// Clicks are ignored while the countdown's box is showing.
		if (_count_time.imgBox.gameObject.activeSelf)
		{
			return;
		}
		// Refreshing first keeps isCountTime current before LoadPriceItem chooses which popup to
		// open.
		RefeshItem();
		_decorateCake._typeName = _type;
		switch (_type)
		{
			case Decorate_Type.LeftCounter:
				LoadPriceItem(1);break;
			case Decorate_Type.RightCounter:
				LoadPriceItem(2);break;
			case Decorate_Type.Table:
				LoadPriceItem(3);break;
			case Decorate_Type.Flower:
				LoadPriceItem(4);break;
			case Decorate_Type.Machine:
				LoadPriceItem(5);break;
		}
	}

	#endregion

	public Sprite LoadSprite(string name)
	{
		Sprite resultSprite = null;
		try
		{
			// Returns null when the name is not found or the lookup throws.
			GameSetting.listSeafood.TryGetValue(name, out resultSprite);	
		}
		catch (Exception)
		{

		}
		return resultSprite;
	}
}
