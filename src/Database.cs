/*
 * Stores level and mission progress in a local SQLite file through static members shared by all
 * callers. ConnectDB works out the database path. On first run it copies the bundled file out of
 * the Android package, then opens the shared connection, preferring a path stored in PlayerPrefs
 * when that file exists. Each update method calls ConnectDB, runs its UPDATE statements through
 * the shared _cmd, and closes the connection, so every call opens and closes a connection of its
 * own.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;

public class Database : MonoBehaviour {

    /// <summary>
    /// Opened by ConnectDB and closed at the end of each update method; ResetDatabase keeps one
    /// connection open across all of its statements.
    /// </summary>
    public static SqliteConnection _conn;
    public static SqliteCommand _cmd;
    public static SqliteDataReader _reader;


    void Start()
    {

    }

    public static void ConnectDB()
    {

        try
        {

            // On Android, dataPath points inside the read-only package, so the writable copy lives
            // under persistentDataPath.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            }

            // On Android the jar URL reads the bundled database from the package's assets folder.
            // The empty loop blocks until the read finishes, and the bytes are then written to
            // path so later runs open that copy.
            if (!System.IO.File.Exists(path))
            {
                WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!wWW.isDone) { }
                System.IO.File.WriteAllBytes(path, wWW.bytes);
            }
            // A stored path is used only while its file still exists; otherwise the default path
            // is opened.
            if(PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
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
            // Exceptions are logged here and not passed to the caller.
            Debug.Log(e.ToString());
        }



    }
    /// <summary>
    /// Set on every ConnectDB call to the platform's default location, even when the PlayerPrefs
    /// path is the one opened.
    /// </summary>
    public static string path = string.Empty;

    public static void update_Star(int level, int star)
    {
        print("database upste star");
        ConnectDB();
        // Both values are ints, so level 5 and star 3 give "UPDATE GamePlay SET STAR=3 WHERE
        // LEVELS=5"; a level with no row changes nothing.
        string query = "UPDATE GamePlay SET STAR=" + star + " WHERE LEVELS=" + level;
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.ExecuteNonQuery();
        _conn.Close();
    }
    public static void update_Star_unlockl(int level, int star)
    {
        print("database upste star and unlock");
        ConnectDB();

        // Unlocks the next level: finishing level 5 stores its stars and sets UNLOCK=1 on level 6.
        // For a level with no following row, the second update matches nothing.
        int _q = level + 1;
        string query = "UPDATE GamePlay SET STAR=" + star + " WHERE LEVELS=" + level;
        string query2 = "UPDATE GamePlay SET UNLOCK=1 WHERE LEVELS=" + _q;
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.ExecuteNonQuery();
        // The same command object is reused with new text for the second statement.
        _cmd.CommandText = query2;
        _cmd.ExecuteNonQuery();
        _conn.Close();

    }
    public static void update_unlockl(int level)
    {
        print("database upste unlock");
        ConnectDB();
        string query = "UPDATE GamePlay SET UNLOCK=1 WHERE LEVELS=" + level;
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.ExecuteNonQuery();
        _conn.Close();
    }




    public static void ResetDatabase()
    {
        ConnectDB();
        // Covers levels 1 to 60; level 1 keeps UNLOCK=1 so that a reset game still has a playable
        // level.
        for (int i = 1; i < 61; i++)
        {
            string query = "UPDATE GamePlay SET STAR=0 ,UNLOCK=0 WHERE LEVELS=" + i;
            if (i == 1)
            {
                query = "UPDATE GamePlay SET STAR=0,UNLOCK=1 WHERE LEVELS=" + i;
            }
            _cmd = _conn.CreateCommand();
            _cmd.CommandText = query;
            _cmd.ExecuteNonQuery();
        }
        _conn.Close();
    }
    public static void update_isFinishMission(string name)
    {
        print("database upste isfinish mission");
        ConnectDB();

        // Exact match on CONTENT. The name is bound as a parameter rather than spliced into the
        // SQL text.
        string query = "UPDATE MISSION SET IS_FINISH=1 WHERE CONTENT=@name";
        Debug.Log("what's Name Missios :" + query + ":");
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.Parameters.Add(new SqliteParameter("@name", name));
        _cmd.ExecuteNonQuery();
        _conn.Close();
    }

    public static void update_isDoneMission(string name)
    {
        print("database upste isfinish mission");
        ConnectDB();
        string query = "UPDATE MISSION SET IS_DONE=1 WHERE CONTENT=@name";
        Debug.Log("what's Name Missios :" + query + ":");
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.Parameters.Add(new SqliteParameter("@name", name));
        _cmd.ExecuteNonQuery();
        _conn.Close();
    }

    public static void update_missionCurResult(long num, string content)
    {
        print("database upste Vever mission");
        ConnectDB();
        long C_R = 0;
        // Adds num to the running total kept in GameConstan for the matching mission type. For
        // example, "COINS" with _numberResultUpdate4 at 40 and num 10 stores 50. Content that
        // matches no case leaves C_R at 0.
        switch (content)
        {
            case "SERVE": C_R = GameConstan._numberResultUpdate1 + num; break;
            case "DRINK": C_R = GameConstan._numberResultUpdate2 + num; break;
            case "SANDWICH": C_R = GameConstan._numberResultUpdate3 + num; break;
            case "COINS": C_R = GameConstan._numberResultUpdate4 + num; break;
            case "TIPS": C_R = GameConstan._numberResultUpdate5 + num; break;
            case "LOSE": C_R = GameConstan._numberResultUpdate6 + num; break;
            case "THROW": C_R = GameConstan._numberResultUpdate7 + num; break;
        }
        // LIKE with % on both sides matches any mission whose CONTENT contains the word, ignoring
        // ASCII case in SQLite by default, so several missions can be updated at once.
        string query = " UPDATE MISSION SET CUR_RESULT = " + C_R + " WHERE CONTENT LIKE '%' || @content || '%'";
        Debug.Log("what's Name Missios :" + query + ":");
        _cmd = _conn.CreateCommand();
        _cmd.CommandText = query;
        _cmd.Parameters.Add(new SqliteParameter("@content", content));
        _cmd.ExecuteNonQuery();
        _conn.Close();
    }
}
