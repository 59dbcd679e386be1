/*
 * Drives one clickable decoration slot. On start and on each refresh it reads its category's
 * ownership, image-in-use and PlayerPrefs timer keys to pick the parent image's sprite, place its
 * button and show a countdown icon, and it adds the category's bonus percentages to the
 * GameSetting totals. On a click in decorate mode it refreshes, loads the category's prices from
 * the SQLite table DecorateIceCream into DecorateCreamData, then opens either the time-purchase
 * popup or the DecorateCream shop popup. The prices must be loaded before that popup becomes
 * active, because its OnEnable reads them.
 */
using GameSupport;
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickDecorateCream : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Shared by both loaders: each call to ConnectDB replaces the connection, and each loader
    /// closes the last reader and the connection at its end.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    private string path = string.Empty;

    /// <summary>
    /// Set in Awake, so with several slots in a scene it holds whichever woke last; DecorateCream
    /// calls RefeshItem through it after a purchase.
    /// </summary>
    public static ClickDecorateCream instance;
    public Decorate_Type _type;
    public GameObject popupDecorate, iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// isCountTime, indexItemCountTime and keyCountTime are rewritten by CheckItemToUse and
    /// describe the first of items 1 to 3 with a timer key; the index is zero-based, so item 2 is
    /// stored as 1.
    /// </summary>
    private bool isCountTime = false;
    private int indexItemCountTime = 0;
    private DecorateCream _decorateCream;
    private string keyCountTime;
    private Image _this_image;
    private Image _parent_this_image;
    /// <summary>
    /// Captured once in Start; SetPositionButtonDecorate offsets from it, so repeated calls land on
    /// the same spot instead of drifting.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    private CountTimeDecorate _count_time;

    private void Awake()
    {
        instance = this;

    }

    void ConnectDB()
    {
        try
        {
            // Non-Android builds open the database inside the data folder; Android uses persistent
            // storage, since files packed in the APK cannot be opened in place.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // First run on Android copies the packed database out of the APK through a jar: URL,
            // busy-waiting on the main thread until WWW finishes.
            if (!File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDB.isDone) { }
                File.WriteAllBytes(path, loadDB.bytes);
            }
            // A path saved under PATH_DATABASE1_1_2 takes precedence, but only while that file
            // still exists.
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
        catch (System.Exception e)
        {
            // Failures are only logged, and callers then go on to use _conn.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Rows for one IdItem fill the DecorateCreamData arrays in query order, the first row into
    /// slot 0: column 3 is the coin price, 4 the gem price, 5 the time price and 8 the wait hours.
    /// With no rows, the arrays keep their previous values.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        //Load Price Item 1
        string _query = "select * from DecorateIceCream where IdItem=@index";
        _cmd = new SqliteCommand(_query, _conn);
        _cmd.Parameters.AddWithValue("@index", index);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateCreamData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateCreamData.PriceGem[i] = _reader.GetInt32(4);
            DecorateCreamData.PriceTime[i] = _reader.GetInt32(5);
            DecorateCreamData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }
        // Relies on OnPointerClick having just run RefeshItem. If an item is counting down, the
        // time-purchase popup opens with PriceTime[indexItemCountTime]; for example, a timer on
        // item 2 uses PriceTime[1]. Otherwise the shop popup opens.
        if (isCountTime||iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateCreamData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        }
        else
            popupDecorate.SetActive(true);
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Reads the rank-1 rows of items 1 and 3: columns 6, 7 and 9 become the whisk, full-set coin
    /// and per-item coin percentages. Item 1 fills set 1 and item 3 fills set 2; if a query returns
    /// several rows, the last one wins.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        //Load Percent 1
        string _query = $"select * from DecorateIceCream where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(_query, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }

        //Load Percent 2
        _query = $"select * from DecorateIceCream where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(_query, _conn);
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

    /// <summary>
    /// OnEnable runs before Start, so both percentage sets are loaded before Start's RefeshItem can
    /// add them to the totals.
    /// </summary>
    private void OnEnable()
    {
        LoadPercentItem();
    }

    // Use this for initialization
    void Start()
    {
        // Caches what later methods use without null checks: the button image, the parent
        // decoration image, the countdown component and the shop popup component. The button is
        // visible only in decorate mode.
        _this_image = this.gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = this.gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCream = popupDecorate.GetComponent<DecorateCream>();
        if (GameSetting.isDecorate)
            _this_image.enabled = true;
        else
            _this_image.enabled = false;
        RefeshItem();
        // Runs after RefeshItem, which may already have added this slot's bonus to the GameSetting
        // totals.
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Looks for the first timer key Dem9+nameKey+1..3. For example, with keys for items 2 and 3,
    /// item 2 wins and indexItemCountTime becomes 1; the icon is shown only in decorate mode.
    /// </summary>
    void CheckItemToUse(string nameKey,string nameImageLoad)
    {
        isCountTime = false;
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem9" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem9" + nameKey + (i + 1);
                if (GameSetting.isDecorate)
                {
                    iconTime.SetActive(true);
                }
                else
                    iconTime.SetActive(false);
                break;
            }
        }
        if (!isCountTime)
        {
            iconTime.SetActive(false);
        }
        // Walks ownership for suffixes 0 to 3. Any owned suffix moves the button to its corner; if
        // a non-default image is in use, its sprite is shown and the loop stops. At suffix 0,
        // unless that already happened, the default look applies: the parent image is hidden,
        // except for Table, which shows sprite 0.
        for (int i = 0; i < 4; i++)
        {
            if (DecorateCreamData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateCreamData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + DecorateCreamData.GetImageUse(nameKey));
                    break;
                }
                else
                {
                    if (i == 0)
                    {
                        if (_type != Decorate_Type.Table)
                            _parent_this_image.enabled = false;
                        else
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    if (_type != Decorate_Type.Table)
                        _parent_this_image.enabled = false;
                    else
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                }
            }
        }
        // In decorate mode a running timer overrides the choice above and shows the timed item,
        // number indexItemCountTime + 1.
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                _parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime + 1));
            }
        }
        // Bonuses stop being added here once CheckPercentCoinGem sets the lock on its fifth call.
        if (GameSetting.isLockAddPercent==false)
            CheckPercentCoinGem(nameKey);
    }

    /// <summary>
    /// Moves the button 50 units left and up from its Start position, shrinks it to 50x50 and
    /// enables its first child's image. DecorateCream calls this on other slots after a purchase,
    /// so those slots must already have run Start.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;

    }

    /// <summary>
    /// Adds to the running totals without resetting them; counters use set 1 and every other type
    /// uses set 2. A suffix counts when it is owned and its Dem9 timer is reported finished. For
    /// example, three such counter items add PercentWisk1 to whisk and PercentCoinItem1 +
    /// PercentCoinAll1 to coin.
    /// </summary>
    private void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
            return;
        // The count is shared across all slots: starting from 0, the fifth call sets
        // isLockAddPercent.
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5)
                GameSetting.isLockAddPercent = true;
        }

        int _increaseNumber = 0;
        // Reset on every call, so after several slots the flags describe only the last one
        // checked.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            var finishTime = SupportDecorate.CheckFinishTimeDecorate("Dem9" + nameKey + i);
            if (DecorateCreamData.GetValues(nameKey + i) > 0)
            {
                if (finishTime)
                {
                    _increaseNumber++;
                }
            }
        }
        if (_increaseNumber > 0)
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
        if (_increaseNumber >= 3)
        {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            }
            else
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Recomputes both totals from zero over all five categories. The flags end up describing the
    /// picture category, which is checked last.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateCreamData._nameCandy);
        CheckPercentCoinGem2(DecorateCreamData._nameAnimal);
        CheckPercentCoinGem2(DecorateCreamData._nameTable);
        CheckPercentCoinGem2(DecorateCreamData._nameFlower);
        CheckPercentCoinGem2(DecorateCreamData._namePicture);
    }

    /// <summary>
    /// Uses the same count and sums as CheckPercentCoinGem, but picks the set by name key (candy
    /// and animal use set 1) and skips the endless-level check and the call counter.
    /// </summary>
    private void CheckPercentCoinGem2(string nameKey)
    {
        int _increaseNumber = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            var finishTime = SupportDecorate.CheckFinishTimeDecorate("Dem9" + nameKey + i);
            if (DecorateCreamData.GetValues(nameKey + i) > 0)
            {
                if (finishTime)
                {
                    _increaseNumber++;
                }
            }
        }
        if (_increaseNumber > 0)
        {
            if (nameKey == DecorateCreamData._nameCandy || nameKey == DecorateCreamData._nameAnimal)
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
        if (_increaseNumber >= 3)
        {
            if (nameKey == DecorateCreamData._nameCandy || nameKey == DecorateCreamData._nameAnimal)
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            }
            else
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// The name key also serves as the sprite prefix, and Machine maps to the picture key; any
    /// other type does nothing.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateCreamData._nameCandy,DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateCreamData._nameAnimal,DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateCreamData._nameTable,DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateCreamData._nameFlower,DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateCreamData._namePicture, DecorateCreamData._namePicture);
                break;
        }
    }

    /// <summary>
    /// Ignored outside decorate mode or while the countdown box is showing. The popup's type is set
    /// before LoadPriceItem can activate it, because its OnEnable reads _typeName; the types map to
    /// IdItem 1 to 5.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
            return;
        if (_count_time.imgBox.gameObject.activeSelf)
            return;
        RefeshItem();
        _decorateCream._typeName = _type;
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

    /// <summary>
    /// A name missing from GameSetting.listCream yields null, and any exception is swallowed, which
    /// also returns null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite _sprite = null;
        try
        {
            GameSetting.listCream.TryGetValue(name, out _sprite);
        }
        catch (System.Exception)
        {
        }
        return _sprite;
    }
}
