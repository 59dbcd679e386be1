/*
 * Loads endless-mode settings for the current restaurant from an SQLite database and applies them
 * stage by stage to the global game settings. OnEnable resets the stage and builds the goal and
 * reward table names. Start, which Unity runs after OnEnable, fills the SupportEndless arrays for
 * seven levels through ConnectDB and then applies stage 0 with LevelUp. The connection, command
 * and reader fields are shared by both loaders, and each loader opens and closes its own
 * connection. The remaining methods show the level-up effect and the finish and quit popups.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class EndlessManager : MonoBehaviour
{
	public static EndlessManager instance;
	/// <summary>
	/// Shared by LoadGoalEndless and LoadRewardEndless; each ConnectDB call replaces _conn with a
	/// newly opened connection.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	[SerializeField] private GameObject objLevelUp;
	[SerializeField] private GameObject popupFinish;
	[SerializeField] private GameObject popupExit;
	public GameObject FxError;

	private string path = string.Empty;
	/// <summary>
	/// Set in OnEnable; Start's queries depend on them, so they must be filled first.
	/// </summary>
	private string nameTableGoal = string.Empty;
	private string nameTableReward = string.Empty;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		ResetLevel();
		nameTableGoal = "EndlessGameplay" + SupportEndless.CheckNameRestaurant();
		nameTableReward = "EndlessReward" + SupportEndless.CheckNameRestaurant();
		PlayerPrefs.SetInt("KEY_INDEX_RESTAURANT", SupportEndless.indexRestaurant);
	}

	void Start()
	{
		// Only endless runs load the tables and start at stage 0; the cloud upload below runs
		// either way.
		if (GameSetting.isEndlessLv)
		{
			LoadGoalEndless();
			LoadRewardEndless();
			// With 0, the round-up effect and the saved level are skipped, so this only installs
			// stage 0's values.
			LevelUp(0);
			AchievementControl.AddScoreAchiment (AchievementType.Type50, 1, false);
			TopBar.instance.SetStageEndlessStart();
		}
		PlayerGameData.UpDataToCloud();
	}

	public void ConnectDB()
	{
		try
		{
			// Non-Android builds read the file next to the game data. Android reads a copy in
			// persistent storage, which the block below creates from the packaged asset when it is
			// missing.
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
				WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDB.isDone)
				{
				}
				System.IO.File.WriteAllBytes(path, loadDB.bytes);
			}
			// A path stored under this PlayerPrefs key takes precedence, but only while a file
			// still exists there.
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
		catch (Exception e)
		{
			Debug.Log(e.ToString());
		}
	}

	private void LoadGoalEndless()
	{
		ConnectDB();
		// Levels 1 to 7 fill array slots 0 to 6, and column 0 is not read. If no row matches, the
		// slot keeps its old value; if several match, the last one wins.
		for (int i = 0; i < 7; i++)
		{
			string queryString = "select * " +
								 "from '" + nameTableGoal + "' " +
								 "where Level=@level";

			_cmd = new SqliteCommand(queryString, _conn);
			_cmd.Parameters.AddWithValue("@level", (i + 1).ToString());
			_reader = _cmd.ExecuteReader();
			while (_reader.Read())
			{
				SupportEndless.List_Time_Init_Cus[i] = _reader.GetInt32(1);
				SupportEndless.List_Time_Cus[i] = _reader.GetInt32(2);
				SupportEndless.List_Goal_Endless[i] = _reader.GetInt32(3);
				SupportEndless.List_Time_Burn[i] = _reader.GetInt32(4);
				SupportEndless.List_Coin_Init_Vip[i] = _reader.GetInt32(5);
			}
			_reader.Close();
		}
		// Each reader is closed after its query; closing the last one again here has no effect.
		_reader.Close();
		_conn.Close();
	}

	private void LoadRewardEndless()
	{
		ConnectDB();
		// Same loop as LoadGoalEndless, reading reward columns 1 to 7 for each of the seven
		// levels.
		for (int i = 0; i < 7; i++)
		{
			string queryString = "select * " +
								 "from '" + nameTableReward + "' " +
								 "where Level=@level";

			_cmd = new SqliteCommand(queryString, _conn);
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
			_reader.Close();
		}
		_reader.Close();
		_conn.Close();
	}


	private void ResetLevel()
	{
		SupportEndless.LevelEndless = 0;
	}

	/// <summary>
	/// Stages above 0 play the round-up effect and, in Display state, save the stage. Stages 0 to 6
	/// copy that level's loaded values into the game settings. From stage 7 on, the previous values
	/// stay, but achievements and daily tasks still receive the stage. Both random customer delays
	/// get the same value, e.g. List_Time_Init_Cus[2] = 5 gives a fixed delay of 5 at stage 2.
	/// </summary>
	public void LevelUp(int numLevel)
	{
		if (numLevel > 0)
		{
			TopBar.instance.PlayEffectRoundUpEndless();
			if (GameSupport.GameData.gameState == GameSupport.GameState.Display)
			{
				PlayerPrefs.SetInt("KEY_LEVEL_ENDLESS", numLevel);
			}
		}

		GameManage.instance.numberChacterVip = 0;
		if (numLevel < 7)
		{
			GameSetting.ListTimeCusRandom = new float[2];
			GameSetting.ListTimeCusRandom[0] = SupportEndless.List_Time_Init_Cus[numLevel];
			GameSetting.ListTimeCusRandom[1] = SupportEndless.List_Time_Init_Cus[numLevel];
			GameSetting.TIME_CUS = SupportEndless.List_Time_Cus[numLevel];
			GameConstan.TimeBurnItem = SupportEndless.List_Time_Burn[numLevel];
			GameConstan.TimeBurnItemBurger = SupportEndless.List_Time_Burn[numLevel];
			SupportEndless.GoalEndless = SupportEndless.List_Goal_Endless[numLevel];
		}

		AchievementControl.AchievementReachXStageTimes (numLevel);
		DailyTaskControl.DailyGoalCompleteEndlessLevelFromStage (numLevel);
	}

	public void PlayEffectLevelUp()
	{
		// Parented to the game canvas with scale one and zero local position, so it appears
		// centred at its prefab size.
		GameObject objectLevelUp = Instantiate(objLevelUp) as GameObject;
		objectLevelUp.transform.SetParent(GameManage.instance.canvasParent.transform);
		objectLevelUp.transform.localScale = Vector3.one;
		objectLevelUp.transform.localPosition = Vector3.zero;
		objectLevelUp.SetActive(true);
	}

	public void ShowPopupFinish()
	{
		popupFinish.SetActive(true);
	}

	public void ShowPopupQuitEndless()
	{
		GameObject pnQuit = Instantiate(popupExit) as GameObject;
		pnQuit.transform.SetParent(UIGamePlayHandle.Instance.canvasParent.transform);
		pnQuit.transform.localPosition = Vector3.zero;
		pnQuit.transform.localScale = Vector3.one;
		pnQuit.SetActive(true);
	}
}
