/*
 * Runs the cupcake truck. It reads the reward, upgrade cost and wait hours for the current and
 * next level from a SQLite Cupcake table, and keeps a collect deadline in PlayerPrefs. A
 * once-a-second countdown runs until the deadline passes and the collect button returns.
 * Collecting adds the reward, plays a flying-cake effect and starts a new wait, while upgrading
 * spends gems and reloads the level data. Values are shared through static SupportCupcake fields,
 * and the static intance lets the purchase popup end the wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System;
using System.Data;
using System.IO;

using DG.Tweening;

public class CupcakeManage : MonoBehaviour {
    SqliteConnection _conn;
    SqliteCommand _cmd;
    SqliteDataReader _reader;
    /// <summary>
    /// Set in Awake, so other scripts can use it only after this object has awoken; a later
    /// instance replaces it.
    /// </summary>
    public static CupcakeManage intance;
    public GameObject popupBuy;
    public GameObject popupUpgrade;
    public GameObject popupLimit;
    public GameObject popupWaring;
    public GameObject btnCupcake;
    public GameObject btnUpgrade;
    public GameObject btnTime;
    public Text txtTime;
    public Text txtNumber;
    public Text txtNumberCupcake;
    string path = string.Empty;
    [SerializeField]
    GameObject cakeFly;
    private int numberCakeFly;

    /// <summary>
    /// Runs on both pause and resume so the buttons match the stored deadline again.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (isPause == false)
        {
            CheckStatusCupcake();
        }
        else
        {
            CheckStatusCupcake();
        }
    }

    private void Awake()
    {
        intance = this;
    }
    void ConnectDB()
    {
        try
        {

            // Android uses persistentDataPath; every other platform uses dataPath.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // A missing file is copied from the package's assets through a jar: URL, blocking in
            // the loop until the read is done.
            if (!File.Exists(path))
            {
                WWW wwwData = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!wwwData.isDone) { }
                File.WriteAllBytes(path, wwwData.bytes);
            }
            // A path saved under PATH_DATABASE1_1_2 is preferred when that file exists; otherwise
            // the computed path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") == true && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")) == true)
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

    private void OnEnable()
    {
        numberCakeFly = 0;
        // Defaults to level 1 when nothing is saved.
        SupportCupcake.levelCupcake = PlayerPrefsX.GetInt("LevelCupcake", 1);
        LoadDataCupcake();
        UpdateCupcake();
    }

    // Use this for initialization
    void Start () {
        CheckStatusCupcake();
    }
	
    public void ClickBtnUpgrade()
    {
        // Level 7 is the top, so the upgrade popup never opens there.
        if (SupportCupcake.levelCupcake == 7)
        {
            return;
        }  else
        {
            SoundManager.instance.SoundButtonClick();
            popupUpgrade.SetActive(true);
        }
     
    }

    /// <summary>
    /// Buy button of the upgrade popup: takes the gems of the current level from the Cupcake table,
    /// raises the truck one level and reloads its values; with too few gems only the purchase
    /// prompt opens, and only when there is an internet connection.
    /// </summary>
    public void ClickBuyUpgrade()
    {
        SoundManager.instance.SoundButtonClick();
        int numGem = SupportCupcake.gemUpgrade;
        if (GameConstan.GetGem() >= numGem)
        {
            GameConstan.AddGem(-numGem, true);
            UnityAnalyticsManager.Whisk_spending(numGem);
            // LoadDataCupcake queries by this static field, so raising it first makes the reload
            // read the new level's row.
            SupportCupcake.levelCupcake++;
            PlayerPrefs.SetInt("LevelCupcake", SupportCupcake.levelCupcake);
            LoadDataCupcake();
            UpdateCupcake();
            popupUpgrade.SetActive(false);
        }
        else if (SkeletonIRVExample.HasInternet())
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    public void ClickBtnTime()
    {
        popupBuy.SetActive(true);
    }

    public void ClickBtnCupcake()
    {
        SoundManager.instance.SoundButtonClick();
        CollectCupcake();
    }

   
    public void ClickBtnNumberCupcake()
    {
        
    }

    /// <summary>
    /// Order matters: the buttons switch to the timer, and SetTimeCupcake then writes the new
    /// deadline before starting the countdown.
    /// </summary>
    public void CollectCupcake()
    {
        EffectFly();
        SoundManager.instance.SoundButtonClick();
        SupportCupcake.AddNumberCupcake(SupportCupcake.numberCupcakeReward);
        UpdateCupcake(); 

        btnCupcake.SetActive(false);
        btnTime.SetActive(true);
        SetTimeCupcake();
    }

    /// <summary>
    /// Columns are read by position: 1 is the reward, 2 the upgrade gems, 3 the wait hours. With no
    /// matching row the old values stay; with several rows the last one wins.
    /// </summary>
    public void LoadDataCupcake()
    {
        ConnectDB();
        string query = "select * from Cupcake where Level=@level";
        _cmd = new SqliteCommand(query, _conn);
        _cmd.Parameters.AddWithValue("@level", SupportCupcake.levelCupcake);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            SupportCupcake.numberCupcakeReward = _reader.GetInt32(1);
            SupportCupcake.gemUpgrade = _reader.GetInt32(2);
            SupportCupcake.TIME_CUPCAKE1 = _reader.GetInt32(3);
        }
        //Next time
        if (SupportCupcake.levelCupcake < 8)
        {
            string query2 = "select * from Cupcake where Level=@level";
            _cmd = new SqliteCommand(query2, _conn);
            _cmd.Parameters.AddWithValue("@level", SupportCupcake.levelCupcake + 1);
            _reader = _cmd.ExecuteReader();
            while (_reader.Read())
            {
                SupportCupcake.numberCupcakeReward2 = _reader.GetInt32(1);
                SupportCupcake.TIME_CUPCAKE2 = _reader.GetInt32(3);
            }
        }
        // Only the last reader is closed before the connection.
        _reader.Close();
        _conn.Close();
    }

    public void SetTimeCupcake()
    {
        // The deadline is stored as text in local time, TIME_CUPCAKE1 hours from now. With 3 hours
        // at 10:00:00 it stores 13:00:00.
        PlayerPrefs.SetString("TimeCountCupcake", DateTime.Now.AddHours(SupportCupcake.TIME_CUPCAKE1).ToString());
        InvokeRepeating("CountDownTimeFirst", 0f, 1f);
    }

    void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey("TimeCountCupcake"))
        {
            return;
        }
        string h, m, s;
        DateTime date = DateTime.Parse(PlayerPrefs.GetString("TimeCountCupcake"));
        // Rebuilds the parsed time at whole-second precision before taking the difference to now.
        DateTime Ctime = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        TimeSpan NowTime = Ctime - DateTime.Now;
        int days = NowTime.Hours + (NowTime.Days * 24);
        h = days.ToString();
        // Each part is padded to two digits, so 1 h 5 m 9 s shows as 01: 05: 09.
        if (NowTime.Hours >= 10)
        {
            h = NowTime.Hours.ToString();
        }
        else
        {
            h = "0" + NowTime.Hours;
        }
        if (NowTime.Minutes >= 10)
        {
            m = NowTime.Minutes.ToString();
        }
        else
        {
            m = "0" + NowTime.Minutes;
        }
        if (NowTime.Seconds >= 10)
        {
            s = NowTime.Seconds.ToString();
        }
        else
        {
            s = "0" + NowTime.Seconds;
        }
        // Zero or negative hours show as 00.
        if (NowTime.Hours > 0 == true)
        {
            txtTime.text = h + ": " + m + ": " + s;
        }else
        {
            txtTime.text =  "00: " + m + ": " + s;
        }
        //Time Finish
        if (NowTime.Days == 0 && NowTime.Hours == 0 && NowTime.Minutes == 0 && NowTime.Seconds == 0)
        {
            FinishCountTime();
        } else if (NowTime.Days < 0 || NowTime.Hours < 0 || NowTime.Minutes < 0 || NowTime.Seconds < 0)
        {
            FinishCountTime();
        }
    }

  

    public void FinishCountTime()
    {
        btnTime.SetActive(false);
        btnCupcake.SetActive(true);
        PlayerPrefs.DeleteKey("TimeCountCupcake");
        txtNumber.text = "x" +  SupportCupcake.numberCupcakeReward.ToString();
        // CancelInvoke with no name stops every invoke on this component, including the countdown
        // and any CreatCake still running.
        CancelInvoke();
    }

    public void CheckStatusCupcake()
    {
        // The deadline key alone decides which button shows, and its presence restarts the
        // one-second countdown.
        if (PlayerPrefs.HasKey("TimeCountCupcake"))
        {
            btnTime.SetActive(true);
            btnCupcake.SetActive(false);
            InvokeRepeating("CountDownTimeFirst", 0f, 1f);
        }
        else
        {
            btnTime.SetActive(false);
            btnCupcake.SetActive(true);
            txtNumber.text = "x" + SupportCupcake.numberCupcakeReward.ToString();
        }
        // At the top level 7 the upgrade button is hidden.
        if (SupportCupcake.levelCupcake == 7) {
            btnUpgrade.SetActive(false);
        }
    }

    public void UpdateCupcake()
    {
        // int.Parse throws unless txtNumberCupcake holds a plain integer. When the shown count
        // differs from the stored one, OnPlayCountEffect animates the text between them over 0.5
        // s.
        int numState = int.Parse(txtNumberCupcake.text);
        if (numState != SupportCupcake.GetNumberCupcake())
        {
            GameSupport.GameSupportUI.OnPlayCountEffect(numState, SupportCupcake.GetNumberCupcake(), 0.5f, txtNumberCupcake, string.Empty);
        }
    }

    public void EffectFly()
    {
        numberCakeFly = 0;
        // CreatCake runs once at once and then every 0.35 s.
        InvokeRepeating("CreatCake", 0, 0.35f);
    }
    private void CreatCake ()
    {
        // The counter is raised before the check, so ticks 1 to 5 spawn cakes and tick 6 stops:
        // five cakes over about 1.4 s.
        numberCakeFly++;
        if (numberCakeFly == 6)
        {
            CancelInvoke("CreatCake");
            return;
        }
        // Each cake is parented under this object and stretched to fill it by zeroing both
        // offsets.
        GameObject cake = Instantiate(cakeFly, Vector3.one,Quaternion.identity);
        cake.transform.parent = gameObject.transform;
        cake.transform.localScale = Vector3.one;
        cake.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        cake.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        cake.SetActive(true);
    }
}
