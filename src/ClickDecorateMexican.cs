/*
 * Shows one clickable decoration slot for a single category, driven by the player's saved purchase
 * and in-use records read through DecorateMexicanData. It draws the matching sprite on the parent
 * Image and adds the category's bonus percentages to the GameSetting totals. On click it queries
 * the DecorateMexican table in a local SQLite database for that category's prices and wait times.
 * It then opens either the timed-purchase panel or the decoration popup. OnEnable runs before
 * Start, so the bonus percentages are loaded before Start refreshes the slot and adds them up.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using System;
using System.IO;
using UnityEngine.EventSystems;

public class ClickDecorateMexican : MonoBehaviour , IPointerClickHandler
{
	// sqlite								
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	/// <summary>
	/// Awake assigns this field, so with several slots it holds whichever slot woke last.
	/// </summary>
	public  static ClickDecorateMexican instance;
	public Decorate_Type _type;
	public GameObject popupDecorate;
	public GameObject iconTime;

	public BuyTimeDecorate _buyTimeDecorate;

	string path = string.Empty;
	Image _this_image;
	Image _parent_this_image;

	/// <summary>
	/// Original local position captured in Start; SetPositionButtonDecorate offsets from it, so
	/// calling it repeatedly does not move the button further.
	/// </summary>
	Vector3 _vec_image = Vector3.zero;

	/// <summary>
	/// Set by CheckItemToUse when a countdown key exists for one of ranks 1 to 3;
	/// indexItemCountTime is that rank minus one.
	/// </summary>
	bool isCountTime;
	int indexItemCountTime;

	DecorateMexican _decorateMexican;

	CountTimeDecorate _count_time;

	string keyCountTime;

	#region MONOBEHAVIOUR METHODS

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Uses persistentDataPath on Android and dataPath elsewhere, copies the bundled database there
	/// if missing, and prefers a path saved in PlayerPrefs when that file exists; exceptions are
	/// only logged, so callers go on with whatever _conn holds.
	/// </summary>
	void ConnectDB()
	{
		try
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath +"/"+ GameConstan.dataName;
			
			}
			else
			{
				path = Application.persistentDataPath +"/"+ GameConstan.dataName;
			}
			if (!File.Exists(path))
			{
				var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" +  GameConstan.dataName);
				// Blocks until the copy from the package assets has finished, so the bytes are
				// complete before being written.
				while(!loadDb.isDone){}
				System.IO.File.WriteAllBytes(path, loadDb.bytes);


			}
			if (PlayerPrefs.HasKey ("PATH_DATABASE1_1_2") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))) {
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
			}
			else {
				_conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		}
		catch (Exception e)
		{Debug.Log(e.ToString());}
	}

	/// <summary>
	/// Rows for the item fill the static arrays in read order (column 3 coin, 4 gem, 5 time price,
	/// 8 wait), so row i becomes entry i.
	/// </summary>
	void LoadPriceItem(int index){
		int i = 0;
		ConnectDB();
		string stmt = "select * from DecorateMexican where IdItem=" + index;
		_cmd = new SqliteCommand(stmt, _conn);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){

			DecorateMexicanData.PriceCoin[i] = _reader.GetInt32(3);
			DecorateMexicanData.PriceGem[i] = _reader.GetInt32(4);
			DecorateMexicanData.PriceTime[i] = _reader.GetInt32(5);


			DecorateMexicanData.TimeWait[i] = _reader.GetInt32(8);

			i++;
		}

		// With a countdown running, the buy-time panel gets that rank's time price; for example
		// indexItemCountTime 1 reads the second row's PriceTime.
		if (isCountTime || iconTime.activeSelf) {
			_buyTimeDecorate.priceTime = DecorateMexicanData.PriceTime [indexItemCountTime];
			_buyTimeDecorate.keyCountTime = keyCountTime;
			_buyTimeDecorate.type = _type;
			_buyTimeDecorate.gameObject.SetActive (true);
		}
		else {
			popupDecorate.SetActive (true);
		}
		_reader.Close();
		_conn.Close(); 
	}

	/// <summary>
	/// Reads rank-1 rows of items 1 and 3 into two bonus sets (column 6 wisk, 7 coin-all, 9
	/// coin-item); set 1 serves the counter categories, set 2 the rest.
	/// </summary>
	void LoadPercentItem(){
		ConnectDB();
		string stmt = "select * from DecorateMexican where IdItem = 1 and Rank = 1";
		_cmd = new SqliteCommand(stmt, _conn);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){

			GameSetting.PercentWisk1 = _reader.GetInt32(6);
			GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
			GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
		}

		string stmt1 = "select * from DecorateMexican where IdItem = 3 and Rank = 1";
		_cmd = new SqliteCommand(stmt1, _conn);
		_reader = _cmd.ExecuteReader();
		while(_reader.Read()){

			GameSetting.PercentWisk2 = _reader.GetInt32(6);
			GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
			GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
		}

		_reader.Close();
		_conn.Close(); 

	}

	void OnEnable(){
		LoadPercentItem ();
	}

	/// <summary>
	/// Shows the slot button only in decorate mode, then refreshes the slot and recalculates the
	/// displayed percentages.
	/// </summary>
	void Start ()
	{
		_this_image = this.gameObject.GetComponent<Image> ();
		_vec_image = _this_image.transform.localPosition;

		_parent_this_image = this.gameObject.transform.parent.GetComponent<Image> ();

		_count_time = iconTime.GetComponent<CountTimeDecorate> ();

		_decorateMexican = popupDecorate.GetComponent<DecorateMexican> ();

		if (GameSetting.isDecorate) {
			_this_image.enabled = true;
		}
		else {
			_this_image.enabled = false;
		}

		RefeshItem ();

		UIDecorateControl.instace.UpdatePercent ();
	}

	/// <summary>
	/// The first pass takes the first of ranks 1 to 3 whose "Dem4" key exists; for example, a key
	/// for rank 2 gives indexItemCountTime 1 and later sprite nameImageLoad+"2".
	/// </summary>
	void CheckItemToUse (string nameKey, string nameImageLoad){
		isCountTime = false;
		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.HasKey("Dem4"+nameKey+(1+i))) {

				_count_time.nameKey = nameKey+(1+i);
				isCountTime = true;
				indexItemCountTime = i;

				keyCountTime = "Dem4"+nameKey+(1+i);
				if (GameSetting.isDecorate) {
					iconTime.SetActive (true);
				}
				else {
					iconTime.SetActive (false);
				}
				break;
			}
		}
		if (!isCountTime) {
			iconTime.SetActive (false);
		}
		// Checks owned entries 0 to 3; the first owned one with a nonzero in-use number shows that
		// sprite and stops, while nothing owned at entry 0 hides the parent image except for
		// tables, which fall back to sprite 0.
		for (int i = 0; i < 4; i++) {

			if (DecorateMexicanData.GetValues (nameKey +i)>0) {
				SetPositionButtonDecorate ();

				if (DecorateMexicanData.GetImageUse (nameKey) >0) {
					_parent_this_image.enabled = true;
					string name = nameImageLoad + DecorateMexicanData.GetImageUse (nameKey);
					_parent_this_image.sprite = LoadSprite (name);
					break;
				}
				else {
					if (i == 0) {
						if (_type != Decorate_Type.Table) {
							_parent_this_image.enabled = false;
						}
						else {
							_parent_this_image.sprite = LoadSprite (nameImageLoad+0);
						}
					}
				}
			}
			else {
				if (i == 0) {
					if (_type != Decorate_Type.Table) {
						_parent_this_image.enabled = false;
					}
					else {
						_parent_this_image.sprite = LoadSprite (nameImageLoad+0);
					}
				}
			}
		}

		// In decorate mode a running countdown overrides the sprite with the rank being timed.
		if (GameSetting.isDecorate) {
			if (isCountTime || iconTime.activeSelf) {
				_parent_this_image.enabled = true;
				string name = nameImageLoad + (indexItemCountTime+1);
				_parent_this_image.sprite = LoadSprite (name);
			}
		}

		// Bonuses are added only until CheckPercentCoinGem sets the lock after its fifth counted
		// call.
		if(!GameSetting.isLockAddPercent){
			CheckPercentCoinGem (nameKey);
		}
	}

	/// <summary>
	/// Moves the button 50 units left and up from its saved origin, shrinks it to 50 by 50, and
	/// enables its first child image.
	/// </summary>
	public void SetPositionButtonDecorate(){
		_this_image.transform.localPosition = new Vector3 (_vec_image.x - 50f,_vec_image.y + 50f, 0f);
		_this_image.rectTransform.sizeDelta = new Vector2 (50f, 50f);
		if (_this_image.transform.childCount > 0) {
			_this_image.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		}
	}

	/// <summary>
	/// Counts owned entries 0 to 3 whose timer has finished; one or more adds the item bonus and
	/// three or more also adds the full-set bonus, so three finished counter items add
	/// PercentWisk1, PercentCoinItem1 and PercentCoinAll1. The two flags are reset on each call and
	/// so describe only the latest category.
	/// </summary>
	void CheckPercentCoinGem(string nameKey){
		if (GameSetting.isEndlessLv) {
			return;
		}

		if (GameSetting.countAddPercent <= 5) {
			GameSetting.countAddPercent++;
			if (GameSetting.countAddPercent == 5) {
				GameSetting.isLockAddPercent = true;
			}
		}

		int count = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++) {

			bool isComplete  = SupportDecorate.CheckFinishTimeDecorate ("Dem4"+ nameKey+i);

			if (DecorateMexicanData.GetValues (nameKey +i)>0) {
				if (isComplete) {
					count += 1;
				}
			}
		}

		if (count > 0) {
			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;	
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}
			else {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;	
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		}

		if (count >= 3) {

			if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;	
			}
			else {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;	

			}

			GameSetting.isDecorateFull = true;
		}
	}

	/// <summary>
	/// Zeros both totals and rebuilds them across all five categories, ignoring the lock; char and
	/// animal map to set 1, matching the two counters.
	/// </summary>
	public void CheckPercentCoinGemAll(){
		GameSetting.PercentTotalWisk=0;
		GameSetting.PercentTotalCoin = 0;

		CheckPercentCoinGem2 (DecorateMexicanData._nameChar);
		CheckPercentCoinGem2 (DecorateMexicanData._nameAnimal);
		CheckPercentCoinGem2 (DecorateMexicanData._nameTable);
		CheckPercentCoinGem2 (DecorateMexicanData._nameTree);
		CheckPercentCoinGem2 (DecorateMexicanData._namePicture);
	}

	void CheckPercentCoinGem2(string nameKey){
		int count = 0;
		GameSetting.isDecorateFull = false;
		GameSetting.isDecorateItem = false;
		for (int i = 0; i < 4; i++) {
			bool isComplete  = SupportDecorate.CheckFinishTimeDecorate ("Dem4" + nameKey + i);

			if (DecorateMexicanData.GetValues (nameKey +i)>0) {
				if (isComplete) {
					count++;
				}
			}
		}
		if (count > 0) {
			if (nameKey == DecorateMexicanData._nameChar || nameKey == DecorateMexicanData._nameAnimal) {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;	
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
			}
			else {
				GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;	
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem = true;
		}

		if (count >= 3) {

			if (nameKey == DecorateMexicanData._nameChar || nameKey == DecorateMexicanData._nameAnimal) {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;	
			}
			else {
				GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;	

			}

			GameSetting.isDecorateFull = true;
		}
	}

	/// <summary>
	/// LeftCounter uses the animal key and RightCounter the char key, the same pairing the bonus
	/// sets use.
	/// </summary>
	public void RefeshItem(){
		switch(_type){
		case Decorate_Type.LeftCounter:
			CheckItemToUse (DecorateMexicanData._nameAnimal, DecorateMexicanData._nameAnimal);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse (DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
			break;
		case Decorate_Type.Table:
			CheckItemToUse (DecorateMexicanData._nameTable, DecorateMexicanData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse (DecorateMexicanData._nameTree, DecorateMexicanData._nameTree);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse (DecorateMexicanData._namePicture, DecorateMexicanData._namePicture);
			break;
		}
	}

	/// <summary>
	/// Ignored outside decorate mode or while the countdown box is shown; refreshing first makes
	/// isCountTime current before LoadPriceItem chooses which panel to open, and each type maps to
	/// item id 1 to 5.
	/// </summary>
	public void OnPointerClick (PointerEventData eventData)
	{
		if (GameSetting.isDecorate == false) {
			return;
		}

		if (_count_time.imgBox.gameObject.activeSelf) {
			return;
		}

		RefeshItem ();

		_decorateMexican._typeName = _type;

		switch(_type){
		case Decorate_Type.LeftCounter:
			
			LoadPriceItem (1);
			break;
		case Decorate_Type.RightCounter:
			
			LoadPriceItem (2);
			break;
		case Decorate_Type.Table:
			
			LoadPriceItem (3);
			break;
		case Decorate_Type.Flower:
			
			LoadPriceItem (4);
			break;
		case Decorate_Type.Machine:
			
			LoadPriceItem (5);
			break;
		}
	}
		
	/// <summary>
	/// Returns null when the name is not in GameSetting.listMexican; exceptions are swallowed.
	/// </summary>
	public Sprite LoadSprite (string name){
		Sprite resultSprite = null;
		try{
			GameSetting.listMexican.TryGetValue(name, out resultSprite);
		}
		catch (Exception)
		{}
		return resultSprite;
	}
		
	#endregion
}
