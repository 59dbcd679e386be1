/*
 * Shows the seven-day login reward calendar and pays out the current day's reward. Start fills
 * numberReward with defaults, then overwrites them from the DailyBonus row whose LEVEL is '1' in
 * the local SQLite database. ConnectDB copies that database out of the app package when the file
 * is missing. ShowDailyBonus marks the days before CurDay as done, CurDay as today and later days
 * as pending. The claim button passes CurDay to ClaimButton, which saves tomorrow's timestamp and
 * invokes ShowReward to grant the reward and play the icon animation. ClosePopupClaim resets that
 * animation and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using DG.Tweening;
using GameSupport;

public class DailyBonus : MonoBehaviour
{
    //DB
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    //Ngay
    public int CurDay;

    [SerializeField]
    private Button btnClaim;

    //UI
    public Text[] txtDay;
    /// <summary>
    /// imgToday, checkDone, bgDailyDay, txtDay, txtReward and numberReward are indexed 0 to 6 by
    /// day minus one, so each needs at least seven entries.
    /// </summary>
    public GameObject[] imgToday;
    public GameObject[] checkDone;
    public Image[] bgDailyDay;
    public Text[] txtReward;
    public int[] numberReward;

    //Image State
    public Sprite spriteDone;
    public Sprite spriteToday;
    public Sprite spriteNextday;

    //Check Pref
    bool isClickClaim = false;
    /// <summary>
    /// Filled by ConnectDB with the location of the writable database file.
    /// </summary>
    private string path = string.Empty;

    //Image fx
    public Image[] imgClaim;
    public Image iconReward;
    public Image panelClose;
    [SerializeField] GameObject objFX;
    [SerializeField] Text txtNumberFx;

    void HideComplete()
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // On iPad-shaped screens the popup is shrunk to 0.88 of its size.
        if (GameSetting.ScreenIpad()) transform.localScale = new Vector3(0.88f, 0.88f, 0);

        // Old listeners are removed first, so repeated enables do not stack claim handlers. The
        // lambda reads CurDay when clicked, not when added.
        btnClaim.onClick.RemoveAllListeners();
        btnClaim.onClick.AddListener(() =>
        {
            ClaimButton(CurDay);
        });

        for (int i = 0; i < txtDay.Length; i++)
        {  
            txtDay[i].text = LocalizationText.GetText("ui_182") + " " + (i + 1);
        }
    }

    void Start()
    {
        // Fallback amounts used when the query returns no row: coins for days 1 and 2, item counts
        // for the rest.
        numberReward[0] = 250;
        numberReward[1] = 500;
        numberReward[2] = 1;
        numberReward[3] = 3;
        numberReward[4] = 3;
        numberReward[5] = 2;
        numberReward[6] = 1;


        ConnectDB();
        string query = "select * from DailyBonus  where LEVEL ='1'";

        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();

        // Columns 1 to 7 hold the seven day amounts. If several rows match, the last row read
        // wins.
        while (_reader.Read()) {
            numberReward[0] = _reader.GetInt32(1);
            numberReward[1] =_reader.GetInt32(2);
            numberReward[2] = _reader.GetInt32(3);
            numberReward[3] = _reader.GetInt32(4);
            numberReward[4] = _reader.GetInt32(5);
            numberReward[5] = _reader.GetInt32(6);
            numberReward[6] = _reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();

        for (int i = 0; i < 7; i++)
        {
            txtReward[i].text = numberReward[i].ToString();
        }
    }

    public void HideDailyBonus()
    {
        
    }
	public void ShowDailyBonus()
    {
       ShowDaily(CurDay);    
    }

    //Hàm ktra tg

    public bool OnCheckAvailableBonus()
    {
        // The bonus is available when no claim time is saved, or when TimeUtils.IsPastDay judges
        // the saved time to be past. ClaimButton saves tomorrow's timestamp as that time.
        if (!PlayerPrefs.HasKey("time_daily_bonus"))
            return true;
        else
        {
            string salvedTime = PlayerPrefs.GetString("time_daily_bonus");
            System.DateTime endTime = TimeUtils.OnGetDateTimeByKey(salvedTime);

            if (TimeUtils.IsPastDay(endTime))
                return true;
            else
                return false;
        }
            
    }

    //Sự kiện hiển thị Popup bằng ngày
    void ShowDaily(int day)
    {
        // For example, CurDay 3 gives _dayState 2: days 1 and 2 show done, day 3 shows today and
        // days 4 to 7 show pending. Only the today tile keeps its Button enabled.
        int _dayState = day - 1;
        for(int i =  0; i<7; i++)
        {
            if(i < _dayState)
            {
                imgToday[i].SetActive(false);
                checkDone[i].SetActive(true);
                bgDailyDay[i].sprite = spriteDone;
                bgDailyDay[i].gameObject.GetComponent<Button>().enabled = false;
                txtDay[i].color = GameSupport.GameSupportUI.HexToColor("649C1CFF");
            }
            else if(i == _dayState)
            {
                imgToday[i].SetActive(true);
                checkDone[i].SetActive(false);
                bgDailyDay[i].sprite = spriteToday;
                bgDailyDay[i].gameObject.GetComponent<Button>().enabled = true;
                txtDay[i].color = GameSupport.GameSupportUI.HexToColor("649C1CFF");
            }
            else if(i > _dayState)
            {
                imgToday[i].SetActive(false);
                checkDone[i].SetActive(false);
                bgDailyDay[i].sprite = spriteNextday;
                bgDailyDay[i].gameObject.GetComponent<Button>().enabled = false;
                txtDay[i].color = GameSupport.GameSupportUI.HexToColor("C95F36FF");
            }
        }      
    }

    //Add Reward
    public void ClaimButton(int id)
    {
		

        // isClickClaim only ever becomes true in this class, so after the first claim any later
        // click just hides the popup.
        if (isClickClaim)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            isClickClaim = true;
        }

        //lock button claim do trùng click
        var anb = btnClaim.gameObject.GetComponent<AnimationButton>();
        // Tomorrow's timestamp is written before the payout; OnCheckAvailableBonus compares
        // against it next time.
        PlayerPrefs.SetString("time_daily_bonus",TimeUtils.OnGetTomorrowTimestamp().ToString());

        if (anb)
            anb.enabled = false;

        // The claim button always passes CurDay, so this branch runs for it. Invoke finds
        // ShowReward by name and calls it after 0.1 s.
        if (id == CurDay) {

            if (CurDay == 7)
            {
                UnityAnalyticsManager.Daily_signin_bonus_claimed();
            }
            Invoke("ShowReward", 0.1f);
            // bgDailyDay is zero-based, hence id-1.
            bgDailyDay[id-1].gameObject.GetComponent<Button>().enabled = false;
        }
    }

    public void Close()
    {
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
        HideDailyBonus();
		if(PlayerPrefs.HasKey("Starterpark") && !PlayerPrefs.HasKey("BuyStaterPack"))
		{	

		}

    }
    //Tra thuong
    void ShowReward()
    {
        // Increments the claim counter. Day 1 then overrides it to 1 and records the login time,
        // which restarts the count.
        PlayerPrefs.SetInt("DailyBonus",PlayerPrefs.GetInt("DailyBonus")+1);
        if (CurDay == 1)
        {
            PlayerPrefs.SetString("TimeLogin",System.DateTime.Now.ToString());
            PlayerPrefs.SetInt("DailyBonus", 1);
        }

        // Days 1 and 2 grant coins, days 3 to 6 grant item counts and day 7 grants an endless
        // ticket. Each amount is numberReward[CurDay-1].
        switch(CurDay)
        {
            case 1:
                GameConstan.AddCoin(numberReward[0],true);
                UnityAnalyticsManager.Coin_earning(numberReward[0]);
                break;
            case 2:
                GameConstan.AddCoin(numberReward[1], true);
                UnityAnalyticsManager.Coin_earning(numberReward[1]);
                break;
            case 3:
                GameConstan.AddNumberCupcake(numberReward[2]);
                break;
            case 4:
                GameConstan.AddNumberDoubleCoin(numberReward[3]);
                break;
            case 5:
                GameConstan.AddNumberBoostStopTime(numberReward[4]);
                break;
            case 6:
                GameConstan.AddNumberBoostServeFast(numberReward[5]);
                break;
            case 7:
                SupportEndless.AddTicketEndless(numberReward[6]);
                break;
        }

        CallFXClaim(CurDay - 1);

        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
    }
    void CallFXClaim(int id)
    {
        // Taps on the close panel are blocked until the grow-shrink-settle animation finishes. The
        // icon scales to 1.3 over 0.3 s, to 0.9 over 0.2 s, then to 1.0 over 0.25 s; raycasts come
        // back as that last step starts.
        panelClose.raycastTarget = false;
        objFX.SetActive(true);

        //update data
        iconReward.sprite = imgClaim[id].sprite;
        txtNumberFx.text = txtReward[id].text;

        //anim
        iconReward.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.3f).OnComplete(() =>
        {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).OnComplete(() =>
            {
                iconReward.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
                panelClose.raycastTarget = true;
            });
        });

        //sound
        SoundManager.instance.Sound_Open_Gift();
    }

    public void ClosePopupClaim()
    {
        if(CupcakeManage.intance)
        {
            CupcakeManage.intance.UpdateCupcake();
        }
        //rest
        iconReward.gameObject.transform.localPosition = Vector3.zero;
        objFX.SetActive(false);     
        panelClose.raycastTarget = false;
        gameObject.SetActive(false);
        LoadData.instance.CheckTutorial();
    }

    private void RandomBoost()
    {
    }

    //----------- ConnectDb

    public void ConnectDB()
    {
        try
        {

            // Outside Android the database sits in the data folder. On Android it goes under
            // persistentDataPath, because the packaged copy is inside the APK.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // When the file is missing, it is read from the APK's assets through a jar:file URL
            // and written to path. The empty loop blocks until WWW finishes.
            if (!System.IO.File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDB.isDone) { }
                System.IO.File.WriteAllBytes(path, loadDB.bytes);
            }

            // A database path saved in PlayerPrefs takes priority whenever that file exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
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
            Debug.Log(e);
        }
    }
}
