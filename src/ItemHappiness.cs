/*
 * Shows one daily reward task in the happiness list and pays it out. UIDailyHappiness calls
 * OnSetData with the task's id, which reads the task's title, coin or whisk reward and wait time
 * from the DailyHappiness table in the SQLite file, then sets the reward icon and claim button. A
 * claim with a wait time hands this item to the shared countdown panel, which later calls
 * OnCompleteTask through UIDailyHappiness; otherwise OnCompleteTask runs at once. Completion is
 * kept in PlayerPrefs under ItemDailyHappinessDone plus the id, and that key decides the item's
 * state on every later OnSetData.
 */
using DG.Tweening;
using GameSupport;
using Mono.Data.Sqlite;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ItemHappiness : MonoBehaviour
{
    // Connect
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Task number, matched against the Type column and appended to the done key; id 5 is the final
    /// task that unlocks only after the others.
    /// </summary>
    public int id;
    public int coinReward;
    public int whiskReward;
    /// <summary>
    /// Seconds the player must wait in the countdown panel before the reward is paid; zero or less
    /// pays at once.
    /// </summary>
    public int timeElapse;
    public string title;
    /// <summary>
    /// Set by OnShowComplete and cleared by OnShowAvailable; UIDailyHappiness counts these flags to
    /// decide whether task 5 can be claimed.
    /// </summary>
    public bool done;
    public Text txtTitle;
    public Text txtReward;
    public Image imgReward;
    
    public Button btnClaim;
    public Text txtClaim;
    private string path = string.Empty;
     
    private void Awake()
    {
       
    }

    private void OnEnable()
    {
        LocalizationText.GetLanguage();
        // Until the panel's Start has run, the label stays as OnSetData left it; afterwards it is
        // rebuilt from done each time the item is enabled.
        if (UIDailyHappiness.isInit)
        {
            if (done == true)
            {
                txtClaim.text = LocalizationText.GetText("ui_178");
            }
            else
            {
                txtClaim.text = LocalizationText.GetText("ui_177");
            }
        }
       
    }

    public void OnSetData(int id)
    {
        this.id = id;

        // Fills title and rewards before they are used below; if no row matches, the fields keep
        // the values from the previous call.
        OnLoadData(id);

        // A coin reward wins over a whisk reward, here and in OnCompleteTask, so a row with both
        // shows and pays only coins.
        if (coinReward > 0)
        {
            imgReward.sprite = UIDailyHappiness.Instance.spriteCoin;
            txtReward.text = "x" + coinReward.ToString();
        }
        else if (whiskReward > 0)
        {
            imgReward.sprite = UIDailyHappiness.Instance.spriteWhisk;
            txtReward.text = "x" + whiskReward.ToString();
        }

        // Clearing first keeps repeated OnSetData calls, such as those from OnCheckFinishTask and
        // daily resets, from stacking several claim handlers.
        btnClaim.onClick.RemoveAllListeners();
        btnClaim.onClick.AddListener(onClickBtnClaim);
        //  done
        if (PlayerPrefs.HasKey("ItemDailyHappinessDone" + id))
        {
            OnShowComplete();
            // Claimed tasks move to the bottom of their parent's list.
            this.transform.SetAsLastSibling();
        }
        else
        {
            // Task 5 reads the done flags of the other items; OnInitData sets items in order, so
            // items 1 to 4 are already set when this runs. With items 1 to 4 done the count is 4
            // and the button is enabled.
            if (id == 5)
            {
                if (UIDailyHappiness.Instance.OnCheckCompleteAllTask())
                {
                    OnShowAvailable(true);
                    GameConstan.ActiveButtonNotifiBonus();
                }
                else
                {
                    OnShowAvailable(false);
                    GameConstan.DisableButtonNotifiBonus();
                }
            }
            else
            {
                // ==> run task
                OnShowAvailable(true);
            }
        }
    }

    private void OnShowAvailable(bool enableButton = true)
    {
        done = false;
        btnClaim.enabled = enableButton;
        if (!enableButton)
        {
            btnClaim.image.sprite = UIDailyHappiness.Instance.spriteButtonDisable;
        }
        else
        {
            btnClaim.image.sprite = UIDailyHappiness.Instance.spriteButtonEnable;
        }
        txtClaim.text = LocalizationText.GetText("ui_177");
    }

    private void OnShowComplete()
    {
        done = true;
        btnClaim.image.sprite = UIDailyHappiness.Instance.spriteButtonDisable;
        btnClaim.enabled = false;
        txtClaim.text = LocalizationText.GetText("ui_178");
    }

    void OnLoadData(int id)
    {
        ConnectDB();
        // The id is passed as a string; columns are read by index: 1 title, 2 coin, 3 whisk, 4
        // seconds to wait.
        string query = "select * from DailyHappiness where Type=@type";
        _cmd = new SqliteCommand(query, _conn);
        _cmd.Parameters.AddWithValue("@type", id.ToString());
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one read wins.
        while (_reader.Read())
        {
            title = _reader.GetString(1);
            coinReward = _reader.GetInt32(2);
            whiskReward = _reader.GetInt32(3);
            timeElapse = _reader.GetInt32(4);
        }
        _conn.Close();
        _reader.Close();
    }

    void onClickBtnClaim()
    {
        if (timeElapse > 0)
        {
            // Countdown
            UIDailyHappiness.Instance.uiCountDown.gameObject.SetActive(true);
            // One extra second is added, so a 30-second task starts the countdown at 31 seconds.
            UIDailyHappiness.Instance.uiCountDown.OnInit(timeElapse + 1);
            // Stored so UIDailyHappiness.OnShowReward knows which item to complete when the
            // countdown ends.
            UIDailyHappiness.Instance.itemHappiness = this;
        }
        else
        {
            OnCompleteTask();
        }
    }

    public void OnCompleteTask()
    {
        OnShowComplete();
        if (coinReward > 0)
        {
            GameConstan.AddCoin(coinReward);
            UnityAnalyticsManager.Coin_earning(coinReward);
            OnCreateEffect(coinReward);
        }
        else if (whiskReward > 0)
        {
            GameConstan.AddGem(whiskReward);
            UnityAnalyticsManager.Whisk_earning(whiskReward);
            OnCreateEffect(whiskReward, false);
        }
        // Waits 0.7 seconds, ignoring time scale, before moving the item to the bottom, the same
        // length as the reward effect's rise.
        DOVirtual.DelayedCall(0.7f, () =>
        {
            transform.SetAsLastSibling();
        }, true);
        // Written before OnCheckFinishTask so that, when this is task 5, OnSetData(5) finds the
        // key and shows it as complete rather than available again.
        PlayerPrefs.SetInt("ItemDailyHappinessDone" + id, 1);
        UIDailyHappiness.Instance.OnCheckFinishTask();
        // Daily task
        if (PlayerPrefs.GetString("TaskEasyType7") == "Active")
        {
            // Counts toward the daily task only while that task's PlayerPrefs value is "Active".
            DailyTaskControl.AddScoreDaily(DailyType.Type7, 1);
            if (DailyTaskControl.intance)
            {
                DailyTaskControl.intance.OnRefreshItem(DailyType.Type7);
            }
        }
        if (id == 5)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type19, 1);
            AchievementControl.AddScoreAchievement(AchievementType.Type19, 1);
            if (AchievementControl.intance)
            {
                AchievementControl.intance.OnUpdateAchievement(AchievementType.Type19);
            }
            // The result of TimeUtils.OnGetTomorrowByDate for the day after now is saved as a
            // string, next to a flag that all tasks were completed.
            DateTime dayComplete = TimeUtils.OnGetTomorrowByDate(DateTime.Now.AddDays(1));

            PlayerPrefs.SetString("time_complete_all_happiness_task", dayComplete.ToString());

            PlayerPrefs.SetInt("completed_all_happiness_tasks", 1);

            GameData.countTotalWinLevel = 0;
            SoundManager.instance.Achievement_Alert();
            UnityAnalyticsManager.Happiness_offerwall_claimed_final();
        }
        else
        {
            UnityAnalyticsManager.Happiness_offerwall_claimed_individual();
        }


    }

    public void OnCreateEffect(int num, bool isCoin = true)
    {
        // Created at world point Vector3.one, then reparented to this item and given the reward
        // text's local position, so it appears near the reward amount.
        GameObject objCreate = Instantiate(UIDailyHappiness.Instance.prefabReward, Vector3.one, Quaternion.identity);
        UIRewardDailyHappiness uiReward = objCreate.GetComponent<UIRewardDailyHappiness>();
        uiReward.numReward = num;
        if (isCoin)
        {
            uiReward.imgReward.sprite = UIDailyHappiness.Instance.spriteCoin;
        }
        else
        {
            uiReward.imgReward.sprite = UIDailyHappiness.Instance.spriteWhisk;
        }
        objCreate.transform.SetParent(transform);
        objCreate.transform.localPosition = txtReward.transform.localPosition;
        objCreate.transform.localScale = Vector3.one;
        objCreate.SetActive(true);
    }

    void ConnectDB()
    {
        try
        {
            // Outside Android the file is read from the data folder; on Android it is copied to
            // persistent storage, since files inside the APK can only be read through a jar URL.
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
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Blocks until the read from the APK finishes, then writes the bytes once; later
                // calls find the file and skip the copy.
                do
                {
                }
                while (!www.isDone);
                File.WriteAllBytes(path, www.bytes);
            }
            // A path saved under PATH_DATABASE1_1_2 takes precedence when that file exists.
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
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    void SetLastSibling()
    {
        transform.SetAsLastSibling();
    }


}
