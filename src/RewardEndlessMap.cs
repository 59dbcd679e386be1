/*
 * Popup that grants the reward for the current endless level. On enable it animates in, reads the
 * selected restaurant from PlayerPrefs, and loads that restaurant's seven reward rows from SQLite
 * into SupportEndless's static arrays. After 0.2 s it builds a ModelReward from those arrays and
 * spawns the box effect. Pressing OK starts the effect and clears the saved endless level. The
 * effect's claim callback destroys the box and closes the popup.
 */
using DG.Tweening;
using Mono.Data.Sqlite;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class RewardEndlessMap : MonoBehaviour
{
    [SerializeField] private Image imgBlack;
    [SerializeField] private GameObject panelObject;
    private GameObject box;
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    private ModelReward reward;
    public SqliteDataReader _reader;
    private string path = string.Empty;
    private string nameTableReward = string.Empty;

    /// <summary>
    /// Order matters: indexRestaurant must be set before LoadRewardEndless, because the table name
    /// comes from it. The arrays are filled synchronously before the delayed CreateBoxEndless reads
    /// them. The SetUpdate(true) calls and the final true argument make the tweens and the delay
    /// ignore Time.timeScale, so they still run while the game is paused.
    /// </summary>
    private void OnEnable()
    {
        // Resets the root scale, because ClosePopup shrinks it to endScale before deactivating.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete(() =>
            {
                panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            });
        SupportEndless.indexRestaurant = PlayerPrefs.GetInt(SupportEndless.KEY_INDEX_RESTAURANT);
        LoadRewardEndless();
        DOVirtual.DelayedCall(0.2f, () =>
        {
            CreateBoxEndless();
        }, true);
    }

    /// <summary>
    /// hien thi reward + create box
    /// </summary>
    private void CreateBoxEndless()
    {
        reward = new ModelReward();
        // LevelEndless is 1-based and indexes 7-element arrays, so only 1–7 are valid; 0 or 8
        // throws. At level 7 a percentage of coins earned in endless is added, in integer math
        // with the multiply first. For example, base 500, earned 1200 and percent 10 give 500 +
        // 12000 / 100 = 620.
        if (SupportEndless.LevelEndless < 7)
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless-1];
        }
        else
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] +PlayerPrefs.GetInt(SupportEndless.COIN_EARN_ENDLESS) * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        }
        reward.whisk = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        reward.boostIce = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        reward.boostCake = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        reward.boostServe = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        reward.tickets = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];
       
        // The box is cloned from EndlessMapControl's boxEffect and placed at this popup's local
        // origin; ClickBtnOke activates it.
        box = (GameObject)Instantiate(EndlessMapControl.instance.boxEffect.gameObject);
        box.transform.parent = transform;
        box.transform.localScale = Vector3.one;
        box.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Installed as the effect's claim callback in ClickBtnOke.
    /// </summary>
    private void CloseReward()
    {
        Destroy(box);
        ClosePopup();
    }

    /// <summary>
    /// The dim image hides and the sound plays at once. The tutorial check and the deactivation
    /// wait until the shrink tween completes.
    /// </summary>
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            LoadData.instance.CheckTutorial();
            gameObject.SetActive(false);
        });
       SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Needs box and reward, which are set only 0.2 s after enable; an earlier call finds box null.
    /// Deleting KEY_LEVEL_ENDLESS marks this level's reward as handed out.
    /// </summary>
    public void ClickBtnOke()
    {
        box.SetActive(true);
        box.GetComponent<UIEffectHandle>().OnStartEffect(reward, RewardType.SUGAR_BUFF_ENDLESS, null, false);
        box.GetComponent<UIEffectHandle>().callBackClaim = CloseReward;
        PlayerPrefs.DeleteKey(SupportEndless.KEY_LEVEL_ENDLESS);
    }

    /// <summary>
    /// The database path is dataPath on non-Android platforms and persistentDataPath on Android. If
    /// the file is missing, it is copied from the APK's assets through a jar:file URL, busy-waiting
    /// on the main thread until the load finishes. A path saved under "PATH_DATABASE1_1_2" takes
    /// precedence when that file exists. Any exception is only logged.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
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
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDb.isDone)
                {
                }
                File.WriteAllBytes(path, loadDb.bytes);
            }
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
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// load reward cua endless df tu db
    /// </summary>
    void LoadRewardEndless()
    {
        // Table name example: indexRestaurant 1 gives "EndlessRewardCake". Levels 1–7 are queried
        // one at a time. Columns 1–7 map to coin, gem, happy hour, lollipop, groceries, ticket and
        // coin percent; column 0 is not read. If a level has no row, its slots keep earlier
        // values; if it has several rows, the last one wins.
        nameTableReward = "EndlessReward" + SupportEndless.CheckNameRestaurant();
        ConnectDB();
        for (var i = 0; i < 7; i++)
        {
            string sqlQuery = "select * from '" + nameTableReward + "' where Level=@level";
            _cmd = new SqliteCommand(sqlQuery, _conn);
            _cmd.Parameters.AddWithValue("@level", (i + 1).ToString());
            _reader = _cmd.ExecuteReader();
            while (_reader.Read())
            {
                SupportEndless.List_Reward_Coin[i] = _reader.GetInt32(1);
                SupportEndless.List_Reward_Gem[i] = _reader.GetInt32(2);
                SupportEndless.List_Reward_HappyHour[i] = _reader.GetInt32(3);
                SupportEndless.List_Reward_Lollipop[i] = _reader.GetInt32(4);
                SupportEndless.List_Reward_Groceries[i] = _reader.GetInt32(5);
                SupportEndless.List_Reward_Ticket[i] = _reader.GetInt32(6);
                SupportEndless.List_Reward_Percent_Coin[i] = _reader.GetInt32(7);
            }
        }
        _reader.Close();
        _conn.Close();
    }
}
