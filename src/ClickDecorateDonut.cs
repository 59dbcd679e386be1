/*
 * Drives one clickable decoration slot in the donut shop. OnEnable loads bonus percentages from
 * the DecorateDonut SQLite table into GameSetting. Start then shows the slot only in decorate mode
 * and calls RefeshItem, which picks this slot's key and sprite prefix, updates the parent image
 * and countdown icon, and may add to the global coin and whisk totals. A click in decorate mode
 * refreshes the slot again, reads rank prices into DecorateDonutData and opens either the buy-time
 * popup or the decorate popup. Each query opens a connection through ConnectDB and closes it at
 * the end.
 */
using UnityEngine;
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Unity's event system calls OnPointerClick through IPointerClickHandler when this object's
/// raycast-target graphic is clicked.
/// </summary>
public class ClickDecorateDonut : MonoBehaviour, IPointerClickHandler
{
    public SqliteConnection _conn;
    private String path = string.Empty;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Each Awake overwrites this, so with several slots in a scene it refers to whichever one woke
    /// last.
    /// </summary>
    public static ClickDecorateDonut instance;
    public Decorate_Type _type;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;

    /// <summary>
    /// Set by CheckItemToUse when a countdown key exists for rank 1, 2 or 3; LoadPriceItem then
    /// opens the buy-time popup instead of the decorate popup.
    /// </summary>
    private bool isCountTime = false;
    /// <summary>
    /// Zero-based index (0 to 2) of the first rank with a countdown; it indexes the price arrays
    /// and selects sprite number index + 1.
    /// </summary>
    private int indexItemCountTime;

    private DecorateDonut _decorateDonut;
    private string keyCountTime;
    private Image _this_image;
    private Image _parent_this_image;
    /// <summary>
    /// Captured once in Start so SetPositionButtonDecorate always offsets from the starting spot
    /// rather than from an already moved one.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    private CountTimeDecorate _count_time;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens _conn. A path saved under PATH_DATABASE1_1_2 wins if that file still exists; otherwise
    /// the platform path is used, copied out of the APK first if absent. Exceptions are only logged
    /// and not rethrown.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                // Android assets stay packed inside the APK, so a copy is kept in writable
                // persistent storage.
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (!System.IO.File.Exists(path))
            {
                // The jar:file URL reads the database from the APK's assets folder.
                WWW wwwLocalDadabaseFile =
                    new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Loops until the read completes, so the bytes are complete before they are
                // written.
                do { } while (!wwwLocalDadabaseFile.isDone);
                System.IO.File.WriteAllBytes(path, wwwLocalDadabaseFile.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                _conn =new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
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
    /// Copies each row for this IdItem into indexes 0, 1, 2… of the DecorateDonutData arrays, in
    /// query order. Columns 3, 4, 5 and 8 go to PriceCoin, PriceGem, PriceTime and TimeWait. It
    /// then opens one of the two popups.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string sql_1 = "select * from DecorateDonut where IdItem=@index";
        _cmd = new SqliteCommand(sql_1, _conn);
        _cmd.Parameters.AddWithValue("@index", index);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateDonutData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateDonutData.PriceGem[i] = _reader.GetInt32(4);
            DecorateDonutData.PriceTime[i] = _reader.GetInt32(5);
            DecorateDonutData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }

        // OnPointerClick calls RefeshItem just before this, so isCountTime is current. With
        // indexItemCountTime 1, the buy-time popup gets PriceTime[1], the countdown key and this
        // slot type.
        if (isCountTime || iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateDonutData.PriceTime[indexItemCountTime];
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
    /// Reads columns 6, 7 and 9 of the rank-1 row for IdItem 1 into the …1 settings and for IdItem
    /// 3 into the …2 settings. If several rows match, the last row read wins.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string sql_1 = "select * from DecorateDonut where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(sql_1, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string sql_2 = "select * from DecorateDonut where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(sql_2, _conn);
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



    // OnEnable is called before Start()
    void OnEnable()
    {
        // Runs before Start on first enable, so the percentages exist before RefeshItem adds them
        // to the totals.
        LoadPercentItem();
    }
    // Use this for initialization
    void Start()
    {
        _this_image = this.gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = this.gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateDonut = popupDecorate.GetComponent<DecorateDonut>();
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        // RefeshItem may add this slot's bonus to the totals before UpdatePercent shows them.
        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// First finds a running countdown, then picks the parent sprite from owned ranks and the
    /// stored in-use image. A countdown in decorate mode overrides that sprite, and bonuses are
    /// added last unless locked. nameKey builds PlayerPrefs keys and nameImageLoad builds sprite
    /// names; both callers pass the same string.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // Only the first rank with a key counts. For example, if the keys for ranks 2 and 3 both
        // exist, indexItemCountTime becomes 1.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem5" + nameKey + (i + 1).ToString()))
            {
                _count_time.nameKey = nameKey + (i + 1).ToString();
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem5" + nameKey + (i + 1).ToString();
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

        // Checks ranks 0 to 3. Any owned rank moves the button aside. If an in-use image is
        // stored, it is shown and the loop stops. Otherwise rank 0's branch sets the default:
        // LeftCounter, Flower and Machine hide the parent image, and other types show sprite 0.
        // For example, GetImageUse returning 2 loads nameImageLoad + "2".
        for (int i = 0; i < 4; i++)
        {
            if (DecorateDonutData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateDonutData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string name = nameImageLoad + DecorateDonutData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(name);
                    break;
                }
                if (i == 0)
                {
                    if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.Flower || _type == Decorate_Type.Machine)
                    {
                        _parent_this_image.enabled = false;
                    }
                    else
                    {
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.Flower || _type == Decorate_Type.Machine)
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
        // A countdown overrides the sprite chosen above. For example, indexItemCountTime 0 loads
        // nameImageLoad + "1".
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                string name = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(name);
            }
        }

        // Once CheckPercentCoinGem sets the lock, later refreshes stop adding to the totals.
        if(!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }
    }

    /// <summary>
    /// Shrinks the button to 50 by 50 and moves it 50 units left and up from its Start position.
    /// Because it works from _vec_image, repeated calls give the same result. The first child's
    /// image is shown if a child exists.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Adds to the running totals without resetting them, and does nothing on endless levels. It
    /// counts ranks 0 to 3 that are bought and whose countdown SupportDecorate reports finished.
    /// One or more adds the whisk and per-item coin bonus; three or more also adds the all-items
    /// coin bonus. LeftCounter and RightCounter use set 1, other types set 2. For example,
    /// LeftCounter with ranks 0 and 1 finished gains PercentWisk1 and PercentCoinItem1 only.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if(GameSetting.isEndlessLv)
        {
            return;
        }
        
        // Set so lan duoc add %
        if(GameSetting.countAddPercent <= 5)
        {
            // The call that raises the count to 5 still adds its bonus but sets the lock, so
            // CheckItemToUse stops calling here afterwards.
            GameSetting.countAddPercent+=1;
            if(GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        int countFinishTime = 0;
        // Each call clears both flags first, so they describe only the last family checked.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem5" + nameKey + i);
            if (DecorateDonutData.GetValues(nameKey + i) > 0)
            {
                if (isFinish)
                {
                    countFinishTime++;
                }
            }
        }
        if (countFinishTime > 0)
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
        if (countFinishTime >= 3)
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
    /// Unlike CheckPercentCoinGem, this zeroes the totals and rebuilds them from all four families,
    /// ignoring the endless-level check and the add lock.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateDonutData._nameAnimal);
        CheckPercentCoinGem2(DecorateDonutData._nameCandy);
        CheckPercentCoinGem2(DecorateDonutData._nameTable);
        CheckPercentCoinGem2(DecorateDonutData._nameTree);
    }

    /// <summary>
    /// Uses the same counting as CheckPercentCoinGem but picks the bonus set by key: candy uses set
    /// 1 and the rest set 2. After CheckPercentCoinGemAll, the two flags reflect only the tree
    /// family, which is checked last.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey)
    {
        int countFinishTime = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem5" + nameKey + i);
            if (DecorateDonutData.GetValues(nameKey + i) > 0)
            {
                if (isFinish)
                {
                    countFinishTime++;
                }
            }
        }
        if (countFinishTime > 0)
        {
            if (nameKey == DecorateDonutData._nameCandy)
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
        if (countFinishTime >= 3)
        {
            if (nameKey == DecorateDonutData._nameCandy)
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
                // LeftCounter maps to candy, Table to table, Flower to tree and Machine to animal,
                // both for key and sprite prefixes.
                CheckItemToUse(DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateDonutData._nameTable, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateDonutData._nameTree, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
        }
    }

    /// <summary>
    /// Ignores clicks outside decorate mode and while the countdown box is showing. It refreshes
    /// first so the countdown fields are current when LoadPriceItem picks a popup; IdItem is 1, 3,
    /// 4 or 5 by type.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
        {
            return;
        }
        if (_count_time.imgBox.gameObject.activeSelf)
        {
            return;
        }
        RefeshItem();
        _decorateDonut._typeName = _type;
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                LoadPriceItem(1);
                break;
            case Decorate_Type.RightCounter:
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
    /// Looks the name up in GameSetting.listDonut. A missing name, or any exception during lookup,
    /// returns null and leaves the Image without a sprite.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite img = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out img);
        }
        catch(Exception)
        {
        }
        return img;
    }
}
