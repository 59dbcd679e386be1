/*
 * Reads one daily task's name and target from the DailyTask table of a SQLite file and uses the
 * target to decide whether a stored daily score survives a reset. ConnectDB uses
 * Application.dataPath off Android and persistentDataPath on Android. If the file is missing it
 * copies the database out of the APK assets, and it opens the path stored in "PATH_DATABASE1_1_2"
 * instead when that file exists. dailyItem is one shared object that each query overwrites and
 * that OnCheckAndResetDailyGoal then reads.
 */
using System.Data;
using UnityEngine;
using System.Linq;

using System;
using Mono.Data.Sqlite;

public class DailyTaskController : Singleton<DailyTaskController> 
{
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader; 
    private string path = string.Empty;
    /// <summary>
    /// Shared by every query, so a result stays valid only until the next call to
    /// OnGetDataItemAchievement.
    /// </summary>
    public DailyItem dailyItem = new DailyItem();

    public DailyItem OnGetDataItemAchievement(DailyType dailyType)
    {

        ConnectDB();
        int id = (int)dailyType;
        string sqlQuery = "select * from DailyTask where ID=@id";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _cmd.Parameters.AddWithValue("@id", id);
        _reader = _cmd.ExecuteReader();
        // Column 1 is the name and column 7 the target level2; if several rows match, the last one
        // wins, and if none match, the previous values remain.
        while (_reader.Read())
        {
            dailyItem.name = _reader.GetString(1);
            dailyItem.level2 = _reader.GetInt32(7);
        }
        dailyItem.dailyType = dailyType;
        _conn.Close();
        _reader.Close();
        return dailyItem;
    }
    public void OnCheckAndResetDailyGoal(DailyType dailyType)
    {
        OnGetDataItemAchievement(dailyType);
        OnResetAchievement(dailyItem);
    }
    public void OnResetAchievement(DailyItem dailyItem)
    {
        dailyItem.scoreCurrent = DailyTaskControl.GetScoreDaily(dailyItem.dailyType);
        // For example, with a target of 35, 3 levels not yet done and a score of 40, the score is
        // kept; a score of 10 is set to 0.
        if (dailyItem.scoreCurrent >= dailyItem.level2 && OnGetLevelDone(dailyItem.dailyType) < 3)
        {
            return;
        }
        else
        {
            DailyTaskControl.SetScoreDaily(dailyItem.dailyType, 0);
        }
    }
    public int OnGetLevelDone(DailyType type)
    {
        return PlayerPrefs.GetInt("DailyLevelDone" + type, 0);
    }


    //---------------------------
    // Connect to sqlite database
    //---------------------------
    private void ConnectDB()
    {
        try
        {
            if(Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
          
            if (!System.IO.File.Exists(path))
            {
                WWW loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/"+ GameConstan.dataName);// this is the path to your StreamingAssets in android 
                while (!loadDb.isDone)
                {; }
                // then save to Application.persistentDataPath
                System.IO.File.WriteAllBytes(path, loadDb.bytes);
           
            }
            // When the key names a file that exists, that file is opened instead of the computed
            // path.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2"))
)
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
            // A failure is only logged, so _conn may stay unopened or keep an earlier connection.
            Debug.Log(e.ToString());
        }
    }
}
