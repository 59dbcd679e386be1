/*
 * A clickable decoration slot in the burger scene. Awake publishes the static instance, OnEnable
 * loads bonus percentages from the DecorateBurger SQLite table into GameSetting, and Start caches
 * images, draws the slot through RefeshItem and updates the percent display. A click refreshes
 * again so the timer fields are current, then LoadPriceItem reads prices and opens either the
 * purchase popup or the BuyTimeDecorate popup. Slot state lives in DecorateBurgerData (owned
 * items, chosen image) and in PlayerPrefs keys made of "Dem1", the category and a digit from 1 to
 * 3 for running timers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using Mono.Data.Sqlite;
using System.Data;

public class ClickDecorateBurger : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Replaced on every query and closed at the end of each loading method.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    private string path = string.Empty;
    public static ClickDecorateBurger instance;
    public Decorate_Type _type;
    /// <summary>
    /// Original local position of the button, cached in Start. SetPositionButtonDecorate offsets
    /// from it, so repeated calls do not drift.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    
    /// <summary>
    /// Set by CheckItemToUse: whether a timer key exists, its zero-based slot, and the key itself.
    /// LoadPriceItem reads all three.
    /// </summary>
    private bool isCountTime;
    private int indexItemCountTime;
    private DecorateBurger _decorateBurger;
    private string keyCountTime;
    private Image _this_image;
    private Image _parent_this_image;
    private CountTimeDecorate _count_time;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Non-Android builds read from the data folder. On Android the database is copied once from
    /// inside the package to persistent storage, and the WWW load is awaited before writing. A path
    /// saved in PlayerPrefs wins when that file exists. Any exception is only logged, so callers
    /// continue with whatever _conn holds.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            // Path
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
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                File.WriteAllBytes(path, load.bytes);
            }
            // Open Database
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
            Debug.Log(e.ToString());
        }
    }


    /// <summary>
    /// index is the IdItem. Each returned row fills the next slot of the DecorateBurgerData arrays
    /// in reader order, so the first row lands at 0. The arrays must be large enough to hold every
    /// row.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int indexTime = 0;
        Debug.Log("点击加载");
        ConnectDB();
        string sqlCmd = "select * from DecorateBurger where IdItem=@index";
        _cmd = new SqliteCommand(sqlCmd, _conn);
        _cmd.Parameters.AddWithValue("@index", index);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateBurgerData.PriceCoin[indexTime] = _reader.GetInt32(3);
            DecorateBurgerData.PriceGem[indexTime] = _reader.GetInt32(4);
            DecorateBurgerData.PriceTime[indexTime] = _reader.GetInt32(5);
            DecorateBurgerData.TimeWait[indexTime] = _reader.GetFloat(8);
            indexTime++;
        }
        // RefeshItem has just set isCountTime, indexItemCountTime and keyCountTime. The fields go
        // onto the popup before SetActive because its OnEnable reads the price and starts counting
        // with the key at once. Tutorial step 3 swaps in a fixed key.
        if (isCountTime || iconTime.activeSelf || TutorialDecorate.CurrentStep==3)
        {
            _buyTimeDecorate.priceTime = DecorateBurgerData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            if (TutorialDecorate.CurrentStep == 3)
                _buyTimeDecorate.keyCountTime = "Dem1car1";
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
    /// Rank 1 of item 1 feeds group 1, and rank 1 of item 3 feeds group 2, from columns 6, 7 and 9.
    /// If a query returns several rows, the last row wins. Group 1 serves the left and right
    /// counters; group 2 serves the other types.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string sqlCmd = "select * from DecorateBurger where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(sqlCmd, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string sqlCmd2 = "select * from DecorateBurger where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(sqlCmd2, _conn);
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
        LoadPercentItem();
    }
    void Start()
    {
        _this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateBurger = popupDecorate.GetComponent<DecorateBurger>();
        // The button image is visible only in decorate mode.
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        RefeshItem();
        // There is no null check here, so a UIDecorateControl must already exist when Start runs.
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Redraws the slot for one category. nameKey builds the data and timer keys, and nameImageLoad
    /// builds the sprite name: "table" plus 2 gives "table2".
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // The first timer key found among digits 1 to 3 wins. Example: if only the key ending in 2
        // exists, indexItemCountTime is 1 and keyCountTime ends in 2. The clock icon shows only in
        // decorate mode.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem1" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem1" + nameKey + (i + 1);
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
        if(!isCountTime)
        {
            iconTime.SetActive(false);
        }
        // Owning any item from 0 to 3 moves the button to its corner. A chosen image (a value
        // above 0) is drawn and ends the loop. When item 0 is not owned or has no image chosen,
        // counters and flowers hide the parent image and other types show sprite 0.
        for (int i = 0; i < 4; i++)
        {
            if (DecorateBurgerData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateBurgerData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + DecorateBurgerData.GetImageUse(nameKey));
                    break;
                }
                else if (i == 0)
                {
                    if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter || _type == Decorate_Type.Flower)
                        _parent_this_image.enabled = false;
                    else
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                }
            }
            else if (i == 0)
            {
                if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter || _type == Decorate_Type.Flower)
                    _parent_this_image.enabled = false;
                else
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
            }
        }
        // In decorate mode, a running timer previews its own item: slot index 1 shows sprite 2.
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                _parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime + 1));
            }
        }
        // Bonuses are counted only while the lock is off, which is why FinishCountTime in
        // BuyTimeDecorate clears it around its refresh.
        if (!GameSetting.isLockAddPercent)
            CheckPercentCoinGem(nameKey);
    }

    /// <summary>
    /// Moves the button 50 units left and up from the cached position, shrinks it to 50 by 50, and
    /// turns on the image of its first child.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Adds this slot's share to the running totals without resetting them. The call counter rises
    /// while it is 5 or less, and reaching 5 sets the lock, so a counter at 4 becomes 5 and locks.
    /// An item counts when its value is above 0 and SupportDecorate reports its timer finished. Any
    /// counted item adds the group's whisk and per-item coin percent; three or more also add the
    /// full-set coin percent.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
            return;
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5)
                GameSetting.isLockAddPercent = true;
        }
        int countItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool check = SupportDecorate.CheckFinishTimeDecorate("Dem1" + nameKey + i);
            if (DecorateBurgerData.GetValues(nameKey + i) > 0 && check)
            {
                countItem++;
            }
        }
        if (countItem > 0)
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
        if (countItem >= 3)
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
    /// <summary>
    /// Both totals start from zero and all five categories are recounted, so repeated calls do not
    /// double the bonuses.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateBurgerData._nameCar);
        CheckPercentCoinGem2(DecorateBurgerData._nameChar);
        CheckPercentCoinGem2(DecorateBurgerData._nameFlower);
        CheckPercentCoinGem2(DecorateBurgerData._nameMachine);
        CheckPercentCoinGem2(DecorateBurgerData._nameTable);
    }
    /// <summary>
    /// Counts the same way as CheckPercentCoinGem, but the group comes from the name: the _nameCar
    /// and _nameChar categories use group 1. Both flags reset on each call, so after
    /// CheckPercentCoinGemAll they describe only the table category.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey)
    {
        int countItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool check = SupportDecorate.CheckFinishTimeDecorate("Dem1" + nameKey + i);
            if (DecorateBurgerData.GetValues(nameKey + i) > 0 && check)
            {
                countItem++;
            }
        }
        if (countItem > 0)
        {
            if (nameKey == DecorateBurgerData._nameCar || nameKey == DecorateBurgerData._nameChar)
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
        if (countItem >= 3)
        {
            if (nameKey == DecorateBurgerData._nameCar || nameKey == DecorateBurgerData._nameChar)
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
    /// Counters pass their data key as the sprite prefix as well, while the other types use a fixed
    /// prefix. Any other type draws nothing.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateBurgerData._nameCar, DecorateBurgerData._nameCar);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateBurgerData._nameChar, DecorateBurgerData._nameChar);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateBurgerData._nameFlower, "flow");
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateBurgerData._nameTable, "table");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateBurgerData._nameMachine, "machine");
                break;
            default:
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("点击进入");
        if (!GameSetting.isDecorate)
            return;
        // Outside the tutorial, a visible box on the countdown icon blocks the click.
        if(!TutorialDecorate.isTutorial && _count_time.imgBox.gameObject.activeSelf)
        {
            return;
        }
        // Runs first so LoadPriceItem sees the current timer state.
        RefeshItem();
        _decorateBurger._typeName = _type;
        // IdItem numbers: left counter 1, right counter 2, table 3, flower 4, machine 5.
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                LoadPriceItem(1);
                // At tutorial step 0, the step moves to 1 if no timer is running and to 4 if one
                // is. iconTime is read after LoadPriceItem.
                if (TutorialDecorate.isTutorial && TutorialDecorate.CurrentStep == 0 && !iconTime.activeSelf)
                {
                    TutorialDecorate.instance.SetStep(1);
                }
                else if (TutorialDecorate.isTutorial && TutorialDecorate.CurrentStep == 0 && iconTime.activeSelf)
                {
                    TutorialDecorate.instance.SetStep(4);
                }
                break;
            case Decorate_Type.RightCounter:
                LoadPriceItem(2);
                break;
            case Decorate_Type.Flower:
                LoadPriceItem(4);
                break;
            case Decorate_Type.Table:
                LoadPriceItem(3);
                break;
            case Decorate_Type.Machine:
                LoadPriceItem(5);
                break;
            default:
                break;
        }
      
    }
    public void ClickCarTutorial()
    {
        Debug.Log("点击1");
        LoadPriceItem(1);
        if (TutorialDecorate.isTutorial)
        {
            TutorialDecorate.instance.SetStep(4);
        }
    }

    /// <summary>
    /// A missing name leaves Sp null. Any exception from the lookup is swallowed and also yields
    /// null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite Sp = null;
        try
        {
            GameSetting.listBurger.TryGetValue(name, out Sp);
        }
        catch (System.Exception)
        {
        }
        return Sp;
    }
}
