/*
 * Handles taps on one decoration slot of the cake shop and keeps that slot's on-screen sprite in
 * step with saved progress. On enable it reads bonus percentages from the DecorateCake table of a
 * local SQLite file into GameSetting. On Start, and whenever RefeshItem runs, it reads PlayerPrefs
 * ownership, in-use and timer keys to pick the slot's sprite and timer icon, then adds the slot's
 * bonus to the GameSetting totals. A tap loads the item's prices into the DecorateCakeData arrays
 * and opens either the buy-time popup or the DecorateCake popup, which reads those arrays when it
 * is enabled.
 */
using System;
using System.Security.Cryptography;
using Facebook.Unity;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using UnityEngine.Networking;

/// <summary>
/// Each slot object sets _type in the scene, and that value chooses the data key, sprite prefix and
/// database item id the slot uses.
/// </summary>
public class ClickDecorateCake : MonoBehaviour ,IPointerClickHandler {
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Assigned in Awake, so with several slots in a scene it holds whichever slot awoke last;
    /// DecorateCake calls RefeshItem through it after a purchase.
    /// </summary>
    public static ClickDecorateCake instance;
    public Decorate_Type _type;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// Set by CheckItemToUse when a timer key is found; indexItemCountTime is then the zero-based
    /// position of that item, and keyCountTime is the exact PlayerPrefs key.
    /// </summary>
    private bool isCountTime ;
    private int indexItemCountTime;
    DecorateCake _decorateCake;
    string path = string.Empty;
    string keyCountTime;
    Image _this_image;
    Image _parent_this_image;
    /// <summary>
    /// Captured once in Start, so SetPositionButtonDecorate always offsets from the original spot
    /// rather than moving further on each call.
    /// </summary>
    Vector3 _vec_image = Vector3.zero;
    CountTimeDecorate _count_time;
    void Awake() {
        instance = this;
    }
    /// <summary>
    /// Outside Android the database sits under dataPath; on Android it is first copied out of the
    /// APK into persistentDataPath, because SQLite needs a real file. Errors are only logged, so
    /// callers go on with whatever _conn holds.
    /// </summary>
    void ConnectDB() {
        try {
            if (Application.platform != RuntimePlatform.Android) {
                path = Application.dataPath + "/" + GameConstan.dataName;
            } else {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            if (!File.Exists(path)) {
                // The jar:file URL reads the asset from inside the APK; the empty loop blocks the
                // calling thread until the read finishes.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) {
                }
                File.WriteAllBytes(path, load.bytes);
            }
            // A database path saved in PlayerPrefs takes priority, but only while that file still
            // exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            else
                _conn = new SqliteConnection("URI=file:" + path);
            _conn.Open();
        } catch (Exception ex) {
            Debug.Log(ex.ToString());
        }
    }
    /// <summary>
    /// Rows for the item id fill the price arrays in the order they are returned, so array slot k
    /// holds the k-th row. Columns 3, 4, 5 and 8 give coin price, gem price, time price and wait
    /// hours.
    /// </summary>
    void LoadPriceItem(int index) {
        int indexForArr = 0;
        ConnectDB();
        string a = "select * from DecorateCake where IdItem=@id";
        _cmd = new SqliteCommand(a, _conn);
        _cmd.Parameters.AddWithValue("@id", index);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read()) {
            DecorateCakeData.PriceCoin[indexForArr] = _reader.GetInt32(3);
            DecorateCakeData.PriceGem[indexForArr] = _reader.GetInt32(4);
            DecorateCakeData.PriceTime[indexForArr] = _reader.GetInt32(5);
            DecorateCakeData.TimeWait[indexForArr] = _reader.GetInt32(8);
            indexForArr++;
        }

        // A running timer sends the tap to the buy-time popup, priced from the row of the timed
        // item; otherwise the decoration popup opens and reads the arrays just filled.
        if (isCountTime || iconTime.activeSelf) {
            _buyTimeDecorate.priceTime = DecorateCakeData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        } else {
            popupDecorate.SetActive(true);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Two fixed queries fill two bonus sets: item 1 (LeftCounter) rank 1 gives set 1 and item 3
    /// (Table) rank 1 gives set 2, from columns 6, 7 and 9.
    /// </summary>
    void LoadPercentItem() {
        ConnectDB();
        string a = "select * from DecorateCake where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(a, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read()) {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string b = "select * from DecorateCake where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(b, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read()) {
            GameSetting.PercentWisk2 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, so the percentages are loaded before Start's
    /// RefeshItem adds them to the totals.
    /// </summary>
    void OnEnable() {
        LoadPercentItem();
    }

    void Start()
    {
        _this_image = GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCake = popupDecorate.GetComponent<DecorateCake>();
        if (GameSetting.isDecorate)
            _this_image.enabled = true;
        else
            _this_image.enabled = false;
        RefeshItem();
        // Runs after RefeshItem so the display shows totals that include this slot.
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Works in three passes. First it looks for a timer key with suffix 1 to 3 and the first hit
    /// wins; a hit on suffix 2 sets indexItemCountTime to 1. Then it picks the sprite from
    /// ownership and the saved in-use index, and in decorate mode a running timer overrides that
    /// sprite. Last, it adds the slot's bonus unless adding is locked.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad) {
        isCountTime = false;
        for (int i = 0; i < 3; i++) {
            if (PlayerPrefs.HasKey("Dem2" + nameKey + (i + 1))) {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem2" + nameKey + (i + 1).ToString();
                if (GameSetting.isDecorate)
                    iconTime.SetActive(true);
                else
                    iconTime.SetActive(false);
                break;
            }
        }

        if (!isCountTime) {
            iconTime.SetActive(false);
        }

        // Any owned suffix from 0 to 3 moves the button aside; the first owned suffix with a
        // non-zero in-use index sets the sprite and ends the loop.
        for (int i = 0; i < 4; i++) {
            if (DecorateCakeData.GetValues(nameKey + i) > 0) {
                SetPositionButtonDecorate();
                if (DecorateCakeData.GetImageUse(nameKey) > 0) {
                    _parent_this_image.enabled = true;
                    string a = nameImageLoad + DecorateCakeData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(a);
                    break;
                }
                // Suffix 0 is the no-decoration case: every type except Table hides the sprite,
                // and Table shows its base sprite with suffix 0.
                if (i == 0) {
                    if (_type != Decorate_Type.Table) {
                        _parent_this_image.enabled = false;
                    } else {
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }else if(i==0){
                if (_type != Decorate_Type.Table) {
                    _parent_this_image.enabled = false;
                } else {
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                }
            }
        }

        if (GameSetting.isDecorate) {
            if (isCountTime || iconTime.activeSelf) {
                _parent_this_image.enabled = true;
                // indexItemCountTime is zero-based while sprite suffixes start at 1, hence the +1.
                string a = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(a);
            }
        }

        
        // After five counted calls the lock is set and later refreshes stop adding to the totals.
        if (!GameSetting.isLockAddPercent)
            CheckPercentCoinGem(nameKey);
    }

    /// <summary>
    /// Moves the button 50 units left and up from its original position and shrinks it to 50x50; a
    /// start at (100, 0) ends at (50, 50). Its first child image, if any, is shown.
    /// </summary>
    public void SetPositionButtonDecorate() {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0f);
        _this_image.rectTransform.sizeDelta = new Vector2(50f, 50f);
        if (_this_image.transform.childCount > 0)
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Counts suffixes 0 to 3 that are owned and whose timer check passes. One or more adds the
    /// single-item wisk and coin percentages, and three or more also adds the full-set coin bonus.
    /// Counters use set 1 and other types use set 2. Endless levels skip it. The counter goes 4 to
    /// 5 on the fifth call, which sets the lock.
    /// </summary>
    void CheckPercentCoinGem(string nameKey) {
        if(GameSetting.isEndlessLv)
            return;
        if (GameSetting.countAddPercent <= 5) {
            GameSetting.countAddPercent += 1;
            if (GameSetting.countAddPercent == 5)
                GameSetting.isLockAddPercent = true;
        }

        int indexCountItem = 0;
        // Both flags are reset on every call, so they describe only the most recently checked
        // slot.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++) {
            bool isComplete = SupportDecorate.CheckFinishTimeDecorate("Dem2" + nameKey + i);
            if (DecorateCakeData.GetValues(nameKey + i) > 0) {
                if (isComplete) {
                    indexCountItem += 1;
                }
            }
        }

        if (indexCountItem > 0) {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            } else {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }

        if (indexCountItem >= 3) {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            } else {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Rebuilds both totals from zero over all five groups, with none of the endless or lock checks
    /// CheckPercentCoinGem applies. The flags end up describing the machine group, which is checked
    /// last.
    /// </summary>
    public void CheckPercentCoinGemAll() {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateCakeData._nameBag);
        CheckPercentCoinGem2(DecorateCakeData._nameCrown);
        CheckPercentCoinGem2(DecorateCakeData._nameTable);
        CheckPercentCoinGem2(DecorateCakeData._nameFlower);
        CheckPercentCoinGem2(DecorateCakeData._nameMachine);

    }

    /// <summary>
    /// Same counting as CheckPercentCoinGem, but the bonus set is chosen from the key: crown and
    /// bag use set 1, the keys RefeshItem gives LeftCounter and RightCounter.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey) {
        int indexCountItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++) {
            bool isComplete = SupportDecorate.CheckFinishTimeDecorate("Dem2" + nameKey + i);
            if (DecorateCakeData.GetValues(nameKey + i) > 0) {
                if (isComplete) {
                    indexCountItem += 1;
                }
            }
        }

        if (indexCountItem > 0) {
            if (nameKey == DecorateCakeData._nameCrown || nameKey == DecorateCakeData._nameBag) {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            } else {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }

        if (indexCountItem >= 3) {
            if (nameKey == DecorateCakeData._nameCrown || nameKey == DecorateCakeData._nameBag) {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            } else {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Table, flower and machine load sprites with a prefix different from their data key.
    /// </summary>
    public void RefeshItem() {
        switch (_type) {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateCakeData._nameTable, "table");
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateCakeData._nameFlower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateCakeData._nameMachine, "picture");
                break;
        }
    }
    

    /// <summary>
    /// Ignored outside decorate mode or while the count-time box is visible. The refresh runs first
    /// so isCountTime and indexItemCountTime are current when LoadPriceItem picks a popup.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if(!GameSetting.isDecorate)
            return;

        if (_count_time.imgBox.gameObject.activeSelf)
            return;

        RefeshItem();
        // Set before LoadPriceItem activates the popup, because the popup's OnEnable reads
        // _typeName to build its list.
        _decorateCake._typeName = _type;
        switch (_type) {
            case Decorate_Type.LeftCounter:
                // These database item ids match the ones LoadPercentItem queries: 1 for
                // LeftCounter and 3 for Table.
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
    /// Looks the name up in the shared GameSetting.listCake; a missing name, or a swallowed lookup
    /// exception, yields null.
    /// </summary>
    public Sprite LoadSprite(string name) {
        Sprite sprite = null;
        try {
            GameSetting.listCake.TryGetValue(name, out sprite);
        } catch (Exception) {
        }
        return sprite;
    }
}
