/*
 * Rebuilds the mission list from a SQLite table each time the panel is enabled. It scales the
 * panel in, removes the old rows, opens the database, and creates one row prefab per MISSION
 * record. Columns 0–3 fill name, content, coins and XP. When column 4 reaches column 5, a column 6
 * value of 1 shows the completed image; otherwise the claim button appears and a mission name seen
 * for the first time is counted through GameConstan. The shared done count is reloaded after the
 * rebuild.
 */
using Mono.Data.Sqlite;
using System;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class MisionManage : MonoBehaviour
{
    public GameObject _misson;
    public Transform _Grid;

    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Static, so every instance shares one count.
    /// </summary>
    public static int _numberMisionDone = 0;

    public static int[] numberMission;

    /// <summary>
    /// Holds the row being built; showClaimBtn and showCompleteImage act on it, so they only make
    /// sense while that row is current.
    /// </summary>
    private MissionInfo _info;

    string path = string.Empty;

    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        LeanTween.scale(gameObject, Vector3.one, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        _numberMisionDone = GameConstan.getNumberMission();

        LoadInfoMission();
    }

    public void ConnectDB()
    {
        try
        {
            // Non-Android platforms read the file next to the game data; Android uses persistent
            // storage.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
             // If the file is missing, its bytes are read from the package assets through a jar
             // URL and written out. The empty loop blocks the calling thread until the read is
             // done.
             if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }
            _conn = new SqliteConnection("URI=file:" + path);
            _conn.Open();
        }
        catch (Exception e)
        {
            // Exceptions are only logged, so the caller carries on with whatever _conn holds.
            Debug.Log(e.ToString());
        }
    }

    public void LoadInfoMission()
    {
        // Destroy takes effect at the end of the frame, so old rows still exist while new ones are
        // being added.
        if (_Grid.transform.childCount >= 1)
        {
            foreach (Transform child in _Grid.transform)
            {
                Destroy(child.gameObject);
                Debug.Log("da ton tai roi -------------");
            }
        }

        int stt = 0;
        ConnectDB();
        string sql = "select * from MISSION";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameObject mission = Instantiate(_misson) as GameObject;
            mission.transform.SetParent(_Grid);
            mission.transform.localScale = Vector3.one;

            _info = mission.GetComponent<MissionInfo>();

            _info.txtMissionName.text = _reader.GetString(0);
            _info.txtMissionContent.text = _reader.GetString(1);
            _info.txtCoins.text = _reader.GetInt32(2).ToString();
            _info.txtXP.text = _reader.GetInt32(3).ToString();

            // For example, column 4 = 3 and column 5 = 3 meets the condition.
            if (_reader.GetInt32(4) >= _reader.GetInt32(5))
            {
                if (_reader.GetInt32(6) == 1)
                {
                    showCompleteImage();
                }
                else
                {
                    // Both branches show the claim button. Only a name without a PlayerPrefs key
                    // also calls isSaveSomeThing and adds 1 to the mission count.
                    if (PlayerPrefs.HasKey(_info.txtMissionName.text))
                    {
                        showClaimBtn();
                    }
                    else
                    {
                        showClaimBtn();

                        GameConstan.isSaveSomeThing(_info.txtMissionName.text);
                        GameConstan.setNumberMission(1);
                    }
                }
            }

            stt++;
        }
        _numberMisionDone = GameConstan.getNumberMission();
        Debug.Log("show mission number done " + _numberMisionDone);

        _conn.Close();
    }

    public void showClaimBtn()
    {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(true);
    }

    public void showCompleteImage()
    {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(false);

        _info.imgComplete.gameObject.SetActive(true);
    }
}
