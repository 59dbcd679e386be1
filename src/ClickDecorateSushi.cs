using System;
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One clickable decoration slot: shows which item is used or being timed, applies tip and coin
/// bonuses, and opens the buy or wait-timer popup on click.
/// </summary>
public class ClickDecorateSushi : MonoBehaviour,IPointerClickHandler
{
	
	private string path=string.Empty;
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	
	public static ClickDecorateSushi instance;
	public Decorate_Type _type;
	
	public GameObject popupDecorate;
	public GameObject iconTime;
	
	public BuyTimeDecorate _buyTimeDecorate;
	
	private bool isCountTime;
	//luu vi tri image
	private Vector3 _vec_image=Vector3.zero;
	
	private Image _this_image;
	private Image _parent_this_image;
	
	private CountTimeDecorate _count_time;
	
	private int indexItemCountTime;
	//luu script
	private DecorateSushi _decorateSushi;
	private string keyCountTime ;
	void Awake()
	{
		//gan lai   
		instance=this;
	}
	
	void ConnectDB()
	{
		try {
			// Every platform except iPhone and Android reads the database beside the app data;
			// iPhone and Android use the writable persistent folder.
			if(Application.platform!=RuntimePlatform.IPhonePlayer && Application.platform!=RuntimePlatform.Android)
			{
				path=Application.dataPath + "/"+GameConstan.dataName;
			}
			else
			{
				path=Application.persistentDataPath +"/"+GameConstan.dataName;
			}
			if(!System.IO.File.Exists(path))
			{
				// Busy-waits on the packaged copy, blocking the main thread until the load
				// finishes; only runs when no copy exists at the path yet.
				WWW STREAMING_LOAD = new WWW("jar:file://" + Application.dataPath + "!/assets/" +GameConstan.dataName);
				//Wai until it's loaded
				while (!STREAMING_LOAD.isDone)
				{
				}
				System.IO.File.WriteAllBytes(path, STREAMING_LOAD.bytes);
			}
			// open database
			if (PlayerPrefs.HasKey ("PATH_DATABASE1_1_2") && System.IO.File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))) {//neu version ok la lay do
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1_1_2"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);			
			}
			//mo connect
			_conn.Open();
		} catch (Exception ex) {
			Debug.Log (ex.ToString ());
		}
	}
	//load du lieu tren tung gia ban
	void LoadPriceItem(int index)
	{
		int i=0;
		ConnectDB();
		
		// set the table content to a list box
		string sql = "select * from DecorateSushi where IdItem="+index;
		
		_cmd= new SqliteCommand(sql,_conn);
		_reader = _cmd.ExecuteReader();
		
		while ( _reader.Read() )
		{
			DecorateSushiData.PriceCoin[i]=_reader.GetInt32(3);
			DecorateSushiData.PriceGem[i]=_reader.GetInt32(4);
			DecorateSushiData.PriceTime[i]=_reader.GetInt32(5);
			DecorateSushiData.TimeWait[i]=_reader.GetInt32(8);
			
			i++;
		}
		// A running timer opens the buy-time popup priced for the timed rank instead of the
		// purchase popup.
		if (isCountTime || iconTime.activeSelf)
		{
			_buyTimeDecorate.priceTime=DecorateSushiData.PriceTime[indexItemCountTime];
			_buyTimeDecorate.keyCountTime=keyCountTime;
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
		ConnectDB();
		
		// IdItem 1 supplies the bonuses for both counters and IdItem 3 for every other type,
		// matching the split in CheckPercentCoinGem.
		string sql = "select * from DecorateSushi where IdItem = 1 and Rank = 1";
		
		_cmd= new SqliteCommand(sql,_conn);
		_reader = _cmd.ExecuteReader();
		while ( _reader.Read() )
		{
			GameSetting.PercentWisk1=_reader.GetInt32(6);
			GameSetting.PercentCoinAll1=_reader.GetInt32(7);		
			GameSetting.PercentCoinItem1=_reader.GetInt32(9);
		}
		
		//index = 3
		string sql2 = "select * from DecorateSushi where IdItem = 3 and Rank = 1";		
		_cmd= new SqliteCommand(sql2,_conn);
		_reader = _cmd.ExecuteReader();		
		while ( _reader.Read() )
		{
			GameSetting.PercentWisk2=_reader.GetInt32(6);
			GameSetting.PercentCoinAll2=_reader.GetInt32(7);		
			GameSetting.PercentCoinItem2=_reader.GetInt32(9);
		}	
		_reader.Close();
		_conn.Close();
	}
	
	void OnEnable()
	{
		LoadPercentItem();
	}
	//
	void Start()
	{
		_this_image=transform.gameObject.GetComponent<Image>();
		_vec_image=_this_image.transform.localPosition;
		_parent_this_image=transform.gameObject.transform.parent.GetComponent<Image>();
		
		_count_time=iconTime.GetComponent<CountTimeDecorate>();
		_decorateSushi=popupDecorate.GetComponent<DecorateSushi>();
		if(GameSetting.isDecorate)
		{
			_this_image.enabled=true;
		}
		else
		{
			_this_image.enabled=false;
		}
		RefeshItem();
		UIDecorateControl.instace.UpdatePercent();
	}
	
	private void CheckItemToUse(string nameKey,string nameImageLoad)
	{
		isCountTime=false;
		// Only the first of ranks 1 to 3 with a "Dem3" timer key counts; later ones are ignored.
		for (int i=0; i<3; i++) {
			//kiem tra co dem gio hay ko
			if(PlayerPrefs.HasKey("Dem3"+nameKey+(i+1)))
			{
				_count_time.nameKey=nameKey+(i+1);
				isCountTime=true;
				indexItemCountTime=i;
				keyCountTime="Dem3"+nameKey+(i+1);	
				if(GameSetting.isDecorate)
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
		//neu ko dem gio thi tat
		if(!isCountTime)
		{
			iconTime.SetActive(false);
		}
		//nameKey là tên vật phẩm còn i la index của vat phẩm đó
		for (int i=0; i<4; i++) {
			//Giá trị thu đươợc đúng = 2 là cái mình mua
			//Bắt đầu từ 0 , i> mấy là kiểm tra vật phẩm thứ i nếu > 0 là đã mua 
			if(DecorateSushiData.GetValues(nameKey+i)>0)
			{
				SetPositionButtonDecorate();
				//Nếu ImageUse>0 là cái đang sử dụng
				if(DecorateSushiData.GetImageUse(nameKey)>0)
				{
					_parent_this_image.enabled=true;
					//Gán giá trị cho ảnh tự dộng -->thay đổi image 
					_parent_this_image.sprite=LoadSprite(nameImageLoad+DecorateSushiData.GetImageUse(nameKey));
					break;
				}
				else if(i==0)
				{
					//chi su dung duoc voi quay phai
					if(_type!=Decorate_Type.Table)
					{
						_parent_this_image.enabled=false;			
					}
					else
					{
						_parent_this_image.sprite=LoadSprite(nameImageLoad+0);
					}
				}
			}
			else if(i==0)
			{
				//chi su dung duoc voi quay phai
				if(_type!=Decorate_Type.Table)
				{
					_parent_this_image.enabled=false;				
				}
				else
				{
					_parent_this_image.sprite=LoadSprite(nameImageLoad+0);
				}
			}
		}
		// While a timer runs, the timed rank's sprite overrides whatever the loop chose.
		if(GameSetting.isDecorate)
		{
			//Update phan anh anh khi dang dem gio
			if(isCountTime || iconTime.activeSelf)
			{
				_parent_this_image.enabled=true;
				_parent_this_image.sprite=LoadSprite(nameImageLoad+(indexItemCountTime+1));
			}
		}
		//check % va gem
		if(!GameSetting.isLockAddPercent)
		{
			CheckPercentCoinGem(nameKey);
		}
	}
	//set button position 
	public void SetPositionButtonDecorate()
	{
		_this_image.transform.localPosition=new Vector3(_vec_image.x-50f,_vec_image.y+50f,0);
		_this_image.rectTransform.sizeDelta=new Vector2(50,50);
		
		if(_this_image.transform.childCount>0)
		{
			_this_image.transform.GetChild(0).GetComponent<Image>().enabled=true;
		}
	}
	
	private void CheckPercentCoinGem(string nameKey)
	{
		// Endless levels get no decoration bonus, and the call count is not advanced either.
		if(GameSetting.isEndlessLv)
		{
			return;
		}
		//kiem tra thu vaat
		if(GameSetting.countAddPercent<=5)
		{
			GameSetting.countAddPercent+=1;
			if(GameSetting.countAddPercent==5)
			{
				GameSetting.isLockAddPercent=true;
			}
		}
		//nameKey là tên vật phẩm còn i la index của vat phẩm đó
		int keyFull=0;
		
		// These flags are reset per slot, so after several slots they only describe the last one
		// checked.
		GameSetting.isDecorateFull=false;
		GameSetting.isDecorateItem=false;
		// Timer keys here use ranks 0 to 3, unlike the 1 to 3 checked in CheckItemToUse.
		for (int i=0; i<4; i++) {
			//kiem tra hoàn thành haưt hay chua neu roi thi + vào bt khac => nhieu cai + vào đk ben dưoi
			//sau do chan toan bow maf thoi , update lai % vào
			bool isEnd=SupportDecorate.CheckFinishTimeDecorate("Dem3"+nameKey+i);
			//Giá trị thu đươợc đúng = 2 là cái mình mua
			//Bắt đầu từ 0 , i> mấy là kiểm tra vật phẩm thứ i nếu > 0 là đã mua 
			if(DecorateSushiData.GetValues(nameKey+i)>0)
			{
				if(isEnd)
				{
					++keyFull;
				}
			}
		}
		// One finished purchase gives the per-item bonus once however many finished, e.g. 2
		// finished adds PercentWisk2 once; 3 or more also add the full-set coin bonus.
		if(keyFull>0)
		{
			if(_type==Decorate_Type.LeftCounter || _type==Decorate_Type.RightCounter)
			{
				GameSetting.PercentTotalWisk+=GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinItem1;
			}
			else
			{
				GameSetting.PercentTotalWisk+=GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem=true;
		}
		
		//them phan tram
		if(keyFull>=3)//full
		{
			if(_type==Decorate_Type.LeftCounter || _type==Decorate_Type.RightCounter)
			{
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinAll1;
			}
			else
			{
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull=true;
		}
	}
	public void RefeshItem()
	{
		switch (_type) {
		case Decorate_Type.LeftCounter:
			CheckItemToUse(DecorateSushiData._nameTree,DecorateSushiData._nameTree);
			break;
		case Decorate_Type.RightCounter:
			CheckItemToUse(DecorateSushiData._nameChar,DecorateSushiData._nameChar);
			break;
		case Decorate_Type.Table:
			CheckItemToUse(DecorateSushiData._nameTable,DecorateSushiData._nameTable);
			break;
		case Decorate_Type.Flower:
			CheckItemToUse(DecorateSushiData._namePlant,DecorateSushiData._namePlant);
			break;
		case Decorate_Type.Machine:
			CheckItemToUse(DecorateSushiData._namePicture,DecorateSushiData._namePicture);
			break;
		}
	}
	//Check was each user opens the scene 
	public void CheckPercentCoinGemAll()
	{
		// Totals are zeroed first because CheckPercentCoinGem2 only adds to them; skipping this
		// would count bonuses twice on each scene open.
		GameSetting.PercentTotalWisk = 0;
		GameSetting.PercentTotalCoin=0;
		
		CheckPercentCoinGem2(DecorateSushiData._nameChar);
		CheckPercentCoinGem2(DecorateSushiData._namePlant);
		CheckPercentCoinGem2(DecorateSushiData._nameTable);
		CheckPercentCoinGem2(DecorateSushiData._nameTree);
		CheckPercentCoinGem2(DecorateSushiData._namePicture);
	}
	private void CheckPercentCoinGem2(string nameKey)
	{
		//nameKey là tên vật phẩm còn i la index của vat phẩm đó
		int keyFull=0;
		GameSetting.isDecorateFull=false;
		GameSetting.isDecorateItem=false;
		for (int i=0; i<4; i++) {
			//kiem tra hoàn thành haưt hay chua neu roi thi + vào bt khac => nhieu cai + vào đk ben dưoi
			//sau do chan toan bow maf thoi , update lai % vào
			bool isEnd=SupportDecorate.CheckFinishTimeDecorate("Dem3"+nameKey+i);
			//Giá trị thu đươợc đúng = 2 là cái mình mua
			//Bắt đầu từ 0 , i> mấy là kiểm tra vật phẩm thứ i nếu > 0 là đã mua 
			if(DecorateSushiData.GetValues(nameKey+i)>0)
			{
				if(isEnd)
				{
					++keyFull;
				}
			}
		}
		if(keyFull>0)
		{
			// Tree and char map to the counter bonuses (set 1), everything else to set 2,
			// mirroring the type check in CheckPercentCoinGem.
			if(nameKey==DecorateSushiData._nameTree || nameKey==DecorateSushiData._nameChar)
			{
				GameSetting.PercentTotalWisk+=GameSetting.PercentWisk1;
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinItem1;
			}
			else
			{
				GameSetting.PercentTotalWisk+=GameSetting.PercentWisk2;
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinItem2;
			}
			GameSetting.isDecorateItem=true;
		}
		//them phan tram
		if(keyFull>=3)//full
		{
			if(nameKey==DecorateSushiData._nameTree || nameKey==DecorateSushiData._nameChar)
			{
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinAll1;
			}
			else
			{
				GameSetting.PercentTotalCoin+=GameSetting.PercentCoinAll2;
			}
			GameSetting.isDecorateFull=true;
		}
	}
	
	#region IPointerClickHandler implementation
	public void OnPointerClick (PointerEventData eventData)
	{
		if(!GameSetting.isDecorate)
		{
			return;
		}
		//Ngan de mua cac vffit phaarm ma chua thuc hien nhung wo tinh toan bo , ket hop them viec dem time nua
		//Neu dag dem gio thi se khong hien ra nua
		if(_count_time.imgBox.gameObject.activeSelf)
		{
			return ;
		}
		//refesh items
		RefeshItem();
		_decorateSushi._typeName=_type;
		//this image hoac ten cua vat pham
		switch (_type) {
		case Decorate_Type.LeftCounter:
				// Each type's number is the IdItem used in the price query.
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
	#endregion
	
	//load image theo list by direct
	public Sprite LoadSprite(string name)
	{
		Sprite arrow = null;
		try {
			// A missing name leaves the result null, so callers may assign a null sprite.
			GameSetting.listSushi.TryGetValue(name,out arrow);
		} catch (Exception) {
		}
		return arrow;
	}
}
