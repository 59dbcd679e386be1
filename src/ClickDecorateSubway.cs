/*
 * Runs one clickable decoration spot in the shop scene. The spot reads prices, wait times and
 * bonus percentages from the bundled SQLite table DecorateSubway. On start and after each
 * purchase, RefeshItem maps `_type` to a storage key and redraws the spot from saved purchase
 * flags and countdown keys. It also adds this spot's bonus percentages into the shared totals in
 * GameSetting. A click in decorate mode fills DecorateSubwayData's price arrays and then opens
 * either the item popup or the buy-time popup. The order matters because DecorateSubway reads
 * those arrays as it opens.
 */
using Mono.Data.Sqlite;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickDecorateSubway : MonoBehaviour, IPointerClickHandler
{
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Set in Awake, so it points at whichever spot awakened last; DecorateSubway refreshes through
    /// this reference after a purchase.
    /// </summary>
    public static ClickDecorateSubway instance;
    public Decorate_Type _type;
    public GameObject popupDecorate, iconTime;
    private string path = string.Empty;
    /// <summary>
    /// Local position cached in Start, so SetPositionButtonDecorate always offsets from the same
    /// origin and repeated calls do not drift.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// isCountTime, indexItemCountTime and keyCountTime are filled by CheckItemToUse and then read
    /// by LoadPriceItem to set up the buy-time popup.
    /// </summary>
    private bool isCountTime = false;
    /// <summary>
    /// Zero-based slot of the item whose countdown is running; the matching PlayerPrefs key and
    /// sprite use this value plus one.
    /// </summary>
    private int indexItemCountTime = 0;
    private DecorateSubway _decorateCake;
    private string keyCountTime = "";
    private Image _this_image, _parent_this_image;
    private CountTimeDecorate _count_time;

    private void Awake()
    {
        // Plain assignment: with several spots in a scene, the last one to awake overwrites the
        // others.
        instance = this;
    }
    /// <summary>
    /// Opens `_conn` on the game database. Every query method calls this first and closes the
    /// connection itself when it is done.
    /// </summary>
    private void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                // Desktop and editor read the database from the data folder; Android needs a
                // writable copy under persistentDataPath.
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            if (!System.IO.File.Exists(path))
            {
                // On Android the database sits inside the APK, which can only be read through a
                // jar:file URL. The bytes are copied out once, and only when the file is missing.
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!www.isDone) { }
                System.IO.File.WriteAllBytes(path, www.bytes);
            }

            // A database path saved in PlayerPrefs takes precedence, but only if that file still
            // exists; otherwise the local path chosen above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2")); //Path to database.
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path); //Path to database.
            }
            _conn.Open(); //Open connection to the database.
        }
        catch (System.Exception e)
        {
            // Failures are only logged, so callers go on to use `_conn` without checking whether
            // it opened.
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Fills the price arrays from every row whose IdItem matches `index`, in the order the reader
    /// returns them. The first row goes into slot 0, the second into slot 1, and so on. Columns 3,
    /// 4, 5 and 8 hold the coin price, gem price, time-skip price and wait time.
    /// </summary>
    private void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string sqlQuery = "select * from DecorateSubway where IdItem=" + index;
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateSubwayData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateSubwayData.PriceGem[i] = _reader.GetInt32(4);
            DecorateSubwayData.PriceTime[i] = _reader.GetInt32(5);
            DecorateSubwayData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }
        //check nếu đang trang trí
        if (isCountTime || iconTime.activeSelf)
        {
            // A running countdown, or a visible clock icon, opens the buy-time popup instead. Its
            // price is the time-skip price of the slot being timed; for example,
            // indexItemCountTime 1 reads PriceTime[1].
            _buyTimeDecorate.priceTime = DecorateSubwayData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        }
        else
        {
            // Activated only after the arrays are filled, because DecorateSubway.OnEnable builds
            // its list from them straight away.
            popupDecorate.SetActive(true);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Reads the bonus percentages from the Rank 1 row of IdItem 1 into group 1, and from the Rank
    /// 1 row of IdItem 3 into group 2. Columns 6, 7 and 9 hold the wisk bonus, the full-set coin
    /// bonus and the per-item coin bonus. If several rows match, the last one read wins.
    /// </summary>
    private void LoadPercentItem()
    {
        ConnectDB();
        string sqlQuery = "select * from DecorateSubway where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        sqlQuery = "select * from DecorateSubway where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(sqlQuery, _conn);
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
    /// Runs on every activation, so the percentages are reloaded from the database each time the
    /// spot is enabled.
    /// </summary>
    private void OnEnable()
    {
        LoadPercentItem();
    }
    void Start()
    {
        // The local position is captured before anything moves the button; it is the origin for
        // SetPositionButtonDecorate.
        _this_image = gameObject.GetComponent<Image>(); _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCake = popupDecorate.GetComponent<DecorateSubway>();
        // The clickable marker is visible only while decorate mode is on.
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        // Redraws the spot and adds its bonus. UpdatePercent is called only afterwards, so the
        // totals already include this spot.
        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// `nameKey` prefixes the saved keys and `nameImageLoad` prefixes the sprite names. For
    /// example, with key K, slot 2 is owned when value K2 is positive, its countdown key is "Dem6"
    /// + "K2", and its sprite is K2.
    /// </summary>
    private void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        // check nếu có item đang sd đồng hồ đếm ngược
        isCountTime = false;
        // Only slots 1 to 3 can have a countdown, and the first one found wins. The clock icon is
        // shown only in decorate mode, but the countdown state is recorded either way.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem6" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem6" + nameKey + (i + 1);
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
        //show item đã trang trí
        for (int i = 0; i < 4; i++)
        {
            // Checks slots 0 to 3. Any owned slot moves the button to its corner. If an item is
            // selected for display, its sprite is shown and the loop stops.
            if (DecorateSubwayData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateSubwayData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string _nameImage = nameImageLoad + DecorateSubwayData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(_nameImage);
                    break;
                }
                else
                {
                    // Slot 0 owned but nothing selected: the Table spot shows its default sprite,
                    // suffix 0, and every other spot hides its image.
                    if (i == 0)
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
            }
            else if (i == 0)
            {
                // Slot 0 not owned gets the same fallback. Later slots that are owned but have no
                // selected item only move the button.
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
        //nếu đang trang trí và có thời gian thì set item đó lên .
        if (GameSetting.isDecorate)
        {
            // In decorate mode, the item being timed replaces whatever was drawn above. Slot index
            // 0 maps to sprite suffix 1.
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                string _nameImage = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(_nameImage);
            }
        }
        // Bonus accumulation stops for good once CheckPercentCoinGem sets isLockAddPercent.
        if (!GameSetting.isLockAddPercent)
            CheckPercentCoinGem(nameKey);
    }
    public void SetPositionButtonDecorate()
    {
        // Moves the button 50 units left and 50 up from its start position and shrinks it to
        // 50×50. For example, a start of (100, 0) becomes (50, 50). The first child's image is
        // then shown.
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0.0f);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Adds this spot's bonus into the shared totals. Nothing is added on endless levels.
    /// </summary>
    private void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv) return;
        // Counts calls from every spot. The call that brings the count to 5 sets the lock, so
        // CheckItemToUse makes no further calls after that.
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent += 1;
            if (GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        // An item counts only if it is owned and its countdown has finished. The two flags are
        // reset first, so afterwards they describe only this spot.
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isdonedesign = SupportDecorate.CheckFinishTimeDecorate("Dem6" + nameKey + i);
            if (DecorateSubwayData.GetValues(nameKey + i) > 0)
            {
                if (isdonedesign)
                    count += 1;
            }
        }
        if (count > 0)
        {
            // The counters use the group 1 percentages and every other spot uses group 2. One or
            // more finished items add the wisk bonus and the per-item coin bonus once, not once
            // per item.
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
        // Three or more finished items also add the full-set coin bonus. For example, 3 finished
        // items on a counter add PercentCoinItem1 + PercentCoinAll1 to the coin total.
        if (count >= 3)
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
    /// Rebuilds both totals from zero across all five categories. It ignores the lock and the
    /// endless-level check that CheckPercentCoinGem applies.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateSubwayData._nameBox);
        CheckPercentCoinGem2(DecorateSubwayData._nameCandy);
        CheckPercentCoinGem2(DecorateSubwayData._nameTable);
        CheckPercentCoinGem2(DecorateSubwayData._nameTree);
        // The isDecorateFull and isDecorateItem flags are reset in each call, so afterwards they
        // reflect only the machine category.
        CheckPercentCoinGem2(DecorateSubwayData._nameMachine);
    }
    /// <summary>
    /// Same counting as CheckPercentCoinGem, but the group is chosen by key: box and candy match
    /// the two counter types that RefeshItem maps to them.
    /// </summary>
    private void CheckPercentCoinGem2(string nameKey)
    {
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isdonedesign = SupportDecorate.CheckFinishTimeDecorate("Dem6" + nameKey + i);
            if (DecorateSubwayData.GetValues(nameKey + i) > 0)
            {
                if (isdonedesign)
                    count += 1;
            }
        }
        if (count > 0)
        {
            if (nameKey == DecorateSubwayData._nameBox || nameKey == DecorateSubwayData._nameCandy)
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
        if (count >= 3)
        {
            if (nameKey == DecorateSubwayData._nameBox || nameKey == DecorateSubwayData._nameCandy)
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
        // Each type uses its key as the sprite prefix too. Types not listed leave the spot
        // unchanged.
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateSubwayData._nameTable, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateSubwayData._nameTree, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateSubwayData._nameMachine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
            return;
        // check nếu đang trang trí
        if (_count_time.imgBox.gameObject.activeSelf)
            return;
        // Refreshed first so the countdown fields are current before LoadPriceItem chooses which
        // popup to open.
        RefeshItem();
        // The popup reads `_typeName` in its OnEnable, so it must be set before LoadPriceItem
        // activates it.
        _decorateCake._typeName = _type;
        // Database IdItem per type: left counter 1, right counter 2, table 3, flower 4, machine 5.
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
    public Sprite LoadSprite(string name)
    {
        Sprite _sprite = null;
        try
        {
            // Looks the sprite up in the preloaded GameSetting.listSubway table. It returns null
            // when the name is absent, and any exception also leaves null.
            GameSetting.listSubway.TryGetValue(name, out _sprite);
        }
        catch (Exception)
        {

        }
        return _sprite;
    }
}
