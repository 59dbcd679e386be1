/*
 * Reads achievement definitions from the Achivement table of a SQLite file and combines them with
 * progress saved in PlayerPrefs. Each query opens a connection through ConnectDB and closes it
 * afterwards, and every call replaces the shared _cmd and _reader fields. TypeAchievement values
 * in the table are one higher than the matching AchievementType values.
 */
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;

public class AchievementController : Singleton<AchievementController>
{
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    private string path = string.Empty;
    /// <summary>
    /// Shared by OnCheckAndResetAchievement and OnResetAchievement, and replaced on each check.
    /// </summary>
    public AchievementItem achievementItem = new AchievementItem();


    public AchievementItem OnGetDataItemAchievement(AchievementType achievementType)
    {
        AchievementItem item = new AchievementItem();
        ConnectDB();

        // The enum value is shifted up by one to match the table. Example: enum value 5 queries
        // TypeAchievement 6.
        int typeAchi = (int)achievementType;
        typeAchi++;
        string sqlQuery = "select * from Achivement where TypeAchievement=" + typeAchi;
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        // Reads the name, the tier targets from columns 3 to 5 and the goals from columns 9 to 11.
        // When several rows match, the last one wins. When none match, the item keeps its default
        // values but still gets the type.
        while (_reader.Read())
        {
            item.name = _reader.GetString(1);
            item.level1 = _reader.GetInt32(3);
            item.level2 = _reader.GetInt32(4);
            item.level3 = _reader.GetInt32(5);
            item.goal1 = _reader.GetInt32(9);
            item.goal2 = _reader.GetInt32(10);
            item.goal3 = _reader.GetInt32(11);
        }
        _conn.Close();
        _reader.Close();
        item.archivnetType = achievementType;
        return item;
    }

    /// <summary>
    /// The rows of the achievement popup: every table row whose type the game knows, in table
    /// order, with its tier targets, gem rewards and goals, and the saved total and claimed tiers.
    /// </summary>
    public AchievementObj[] OnGetListAchievement()
    {
        System.Collections.Generic.List<AchievementObj> list = new System.Collections.Generic.List<AchievementObj>();
        ConnectDB();
        _cmd = new SqliteCommand("select * from Achivement order by TypeAchievement", _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Reverses the shift, so table value 1 becomes enum value 0. Rows that map to no
            // defined enum member are skipped.
            AchievementType type = (AchievementType)(_reader.GetInt32(0) - 1);
            if (!System.Enum.IsDefined(typeof(AchievementType), type))
            {
                continue;
            }
            // The raw text is copied into all three tier slots, and TranslateAllName later
            // replaces them with localized text.
            string content = _reader.GetString(2);
            list.Add(new AchievementObj(type, _reader.GetString(1), new string[] { content, content, content },
                _reader.GetInt32(3), _reader.GetInt32(4), _reader.GetInt32(5),
                _reader.GetInt32(6), _reader.GetInt32(7), _reader.GetInt32(8),
                AchievementControl.GetScoreAchiment(type), AchievementControl.GetLevelDoneAchiment(type),
                _reader.GetInt32(9), _reader.GetInt32(10), _reader.GetInt32(11)));
        }
        _reader.Close();
        _conn.Close();
        return list.ToArray();
    }

    public void OnCheckAndResetAchievement(AchievementType achievementType)
    {
        achievementItem.archivnetType = achievementType;
        achievementItem = OnGetDataItemAchievement(achievementType);
        OnResetAchievement(achievementItem);
    }

    /// <summary>
    /// The tier targets are read from the achievementItem field, not the argument, and the two are
    /// the same object when called from OnCheckAndResetAchievement. The total is zeroed, with a
    /// popup refresh, unless it reaches the target of a tier not yet done. Example: level1 = 10, a
    /// total of 7 and levelDone 0 give a total of 0. The current tier's count is then reset to 0 in
    /// every case.
    /// </summary>
    public void OnResetAchievement(AchievementItem achievemeItem)
    {
        achievementItem.scoreCurrent = AchievementControl.GetScoreAchiment(achievemeItem.archivnetType);
        bool reachedNextLevel =
            (achievementItem.scoreCurrent >= achievementItem.level3 && OnGetLevelDone(achievemeItem.archivnetType) < 3)
            || (achievementItem.scoreCurrent >= achievementItem.level2 && OnGetLevelDone(achievemeItem.archivnetType) < 2)
            || (achievementItem.scoreCurrent >= achievementItem.level1 && OnGetLevelDone(achievemeItem.archivnetType) < 1);
        if (!reachedNextLevel)
        {
            AchievementControl.SetScoreAchiment(achievemeItem.archivnetType, 0, 0, true);
        }
        AchievementControl.OnResetScoreAchievement(achievemeItem.archivnetType, 0);
    }

    public int OnGetLevelDone(AchievementType type)
    {
        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }

    /// <summary>
    /// Uses the data folder on most platforms and persistentDataPath on Android. A path stored
    /// under PATH_DATABASE1_1_2 takes priority when that file exists. Exceptions are caught and
    /// logged, not rethrown.
    /// </summary>
    private void ConnectDB()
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

            if (!System.IO.File.Exists(path))
            {
                // When the file is missing, it is copied out of the package's assets folder.
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the load finishes, blocking the calling thread.
                while (!loadDb.isDone) { }
                System.IO.File.WriteAllBytes(path, loadDb.bytes);
            }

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
        catch (System.Exception exp)
        {
            Debug.Log(exp.ToString());
        }
    }
}
