/*
 * Regenerates the player's hearts on a countdown, both while the app runs and across pauses or
 * restarts, and at startup loads game tuning values from a local SQLite file into static settings.
 * Start runs the database loaders, then sets the per-heart wait and the heart cap, then calls
 * updateState to credit hearts earned while the app was away. Update counts down each frame and
 * adds a heart each time the timer reaches zero. SaveTime, every five seconds, and
 * OnApplicationPause both store a timestamp and the seconds already spent in the current cycle in
 * PlayerPrefs, and updateState reads them back. Every loader opens the file through ConnectDB and
 * reuses the shared _conn, _cmd and _reader fields, reading columns by position; the static
 * members keep an infinite-heart expiry date as a string in PlayerPrefs.
 */
using UnityEngine;
using System.IO;
using System;
using Mono.Data.Sqlite;
using GameSupport;
public class TimerHeart : MonoBehaviour {
	/// <summary>
	/// Seconds needed to earn one heart. Start overwrites this with the database value (minutes
	/// times 60) before any countdown uses it.
	/// </summary>
	public static float timeCoutHeart = 1800;
	/// <summary>
	/// Per-heart wait actually used by updateState and the countdowns: timeCoutHeart times
	/// indexTime, recomputed in Start, SaveTime and on pause.
	/// </summary>
	public static float timeWait_1heart = 1800;
	/// <summary>
	/// Multiplier on the heart wait. Every branch shown here sets it to 1.
	/// </summary>
	public static float indexTime = 1;
	/// <summary>
	/// Connection, command and reader shared by all loaders, so only one query sequence can run at
	/// a time; each loader replaces them and closes them at the end.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	string path=string.Empty;
	/// <summary>
	/// Seconds left until the next heart. It is counted down in Update and reset whenever a new
	/// cycle starts.
	/// </summary>
	public static float timeLeft=0;
	/// <summary>
	/// True while a heart cycle is running. When timeLeft reaches zero, Update grants a heart only
	/// if this is set.
	/// </summary>
	public static bool isCoutingTimer=false;
	public GameObject Snow;
	/// <summary>
	/// Heart cap from the latest recompute: 5 when the BoostShopHeart key exists, otherwise 3. It
	/// is copied to GameConstan.maxHeart in Start.
	/// </summary>
	int maxHeart=0;
	bool isTestMode=false;
	public static bool saveAdsToday=false;
	/// <summary>
	/// Set in Start, so it is not assigned until this component's Start has run.
	/// </summary>
	public static TimerHeart intance;
	public static bool isInfiniteHeart;
	/// <summary>
	/// Any value other than NONE turns off heart loss in Sub_1Heart and makes CanInfiniteHeart
	/// return true.
	/// </summary>
	public static HEART_INFINITE heartInfinite;
	public static float timeReload;
	/// <summary>
	/// OnEnable runs before Start, so the starter-pack offer check runs before the other loaders.
	/// </summary>
	private void OnEnable(){
		CheckOfferStarterPack ();
	}
	// Use this for initialization
	void Start () {
         intance=this;
		LocalizationText.GetLanguage ();
		// The key is written here, so the HasKey check later in Start always takes the five-heart
		// branch.
		PlayerPrefs.SetInt ("BoostShopHeart",1);
		// Hard-coded IAP defaults are set first. LoadTimeHearatFromDB then overwrites several of
		// them from the database, so this call must stay ahead of it.
		InitRewardIAP ();
		// This also loads timeCoutHeart, which the heart wait computed below depends on.
		LoadTimeHearatFromDB ();
		LoadMoneyIAP ();
		LoadRewardLuckyBox ();
		LoadPriceBoostGamePlay ();
		int dayCurrent;
		dayCurrent = System.DateTime.Now.Day;
		LoadDailyRewardIAP ();
		LoadRewardQuestWeekend ();
		LoadReward7DaysDailyGoal ();
		LoadRewardHardTypeDailyGoal ();
		LoadTimeBurn ();
		LoadPriceUnlockEndless ();
		// Saves heart progress at once and then every 5 seconds, so a crash or kill loses at most
		// about 5 seconds of regeneration.
		InvokeRepeating ("SaveTime", 0f, 5f);
		if (GameSetting.isCompleteDownloadPlist) {
			string mode1 = PlayerPrefs.GetString ("TestMode_PN");
			string modeBuild = PlayerPrefs.GetString ("TestModeBuild");
			string modeVersion = PlayerPrefs.GetString ("TestModeVersion");
			// The && binds tighter than ||: test mode is on either when both the version and the
			// build string match, or in any debug build.
			if ((modeVersion==Application.version)&&(modeBuild=="5")||(Debug.isDebugBuild)) {
				indexTime = 1;
				isTestMode = true;
				GameConstan._isTestMode = true;
			} else {
				indexTime = 1;
				isTestMode = false;
			}
		}
		// The wait and the cap must be set before updateState runs, because its
		// offline-regeneration math uses both.
		if (PlayerPrefs.HasKey ("BoostShopHeart")) {
			timeWait_1heart = timeCoutHeart*1*indexTime;
			maxHeart = 5;
		} else {
			timeWait_1heart = timeCoutHeart*indexTime;
			maxHeart = 3;
		}
		GameConstan.maxHeart = maxHeart;
		updateState ();
		// Notifications are cleared on launch, as they are on resume in OnApplicationPause.
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll ();
		LoadIAPBundles ();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down while time remains. The value is clamped at 0 so the next frame falls into
		// the branch that grants a heart.
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft < 0)
				timeLeft = 0;
			if (TopBarMap.instance && TopBarMap.instance.txtTimeHeart != null) {
                TopBarMap.instance.txtTimeHeart.text = GameConstan.convertTime(timeLeft);
			}
		} else {
			// When the timer is at zero and a cycle is running, one heart is added. A new full
			// cycle starts only if the count is still below the cap, otherwise counting stops.
			if (isCoutingTimer) {
                GameConstan.AddHeart(1);
				if (TopBarMap.instance)
					TopBarMap.instance.updateHeart();
				if (PlayerPrefs.HasKey ("BoostShopHeart")) {
                    if (GameConstan.GetHeart() < 5)
						timeLeft = timeCoutHeart*1*indexTime;
					else {
						isCoutingTimer = false;
					}
				} else {
                    if (GameConstan.GetHeart() < 3)
						timeLeft = timeCoutHeart*indexTime;
					else {
						isCoutingTimer = false;
					}
				}
			}
		}
	
	}
	/// <summary>
	/// Credits hearts earned while the app was closed or paused. timePass is the wall-clock seconds
	/// since the saved timestamp plus the seconds already spent in the cycle that was running then.
	/// Example with cap 5, 2 hearts, wait 1800 s, a saved 600 s and 3000 s away: timePass is 3600,
	/// which is below 3×1800, so 3600/1800 = 2 hearts are added and timeLeft is 1800×3−3600 = 1800.
	/// </summary>
	public void updateState(){
        int a = GameConstan.GetHeart();
        if (a < GameConstan.maxHeart) {
            int countGet1Heart = GameConstan.maxHeart - GameConstan.GetHeart();
			// With no saved timestamp, the current time is stored, so the elapsed wall-clock time
			// is 0 and only the saved cycle seconds count.
			if (!PlayerPrefs.HasKey ("disAbleTimeHeart")) {
				PlayerPrefs.SetString ("disAbleTimeHeart", DateTime.Now.ToString());
			}
			// The date is written with DateTime.ToString and read with DateTime.Parse, both in the
			// current culture. A culture change between save and load could make parsing fail.
			DateTime disableTime = DateTime.Parse (PlayerPrefs.GetString ("disAbleTimeHeart"));
			DateTime currentTime = DateTime.Now;
			TimeSpan Diff_Date = currentTime - disableTime;
			float timePass = (float)Diff_Date.TotalSeconds  + PlayerPrefs.GetFloat ("timeCountHeart");
			// Enough time has passed to refill every missing heart. The hearts are added at once
			// and the countdown stops.
			if (timePass >= countGet1Heart * timeWait_1heart) {
                GameConstan.AddHeart(countGet1Heart);
				isCoutingTimer = false;
 			} else {
				// Less than one full wait has passed, so no heart is earned. The running cycle
				// resumes with the remaining seconds.
				if (timePass < timeWait_1heart) {
					timeLeft = timeWait_1heart - timePass;
					isCoutingTimer = true;
				} else {
					
					// Whole hearts earned. The remainder of timePass becomes progress into the
					// next cycle, so timeLeft is what is left of that cycle.
					int countget1Heart = (int)(timePass / timeWait_1heart);
					timeLeft = timeWait_1heart * (countget1Heart + 1) - timePass;
                    GameConstan.AddHeart(countget1Heart);
					isCoutingTimer = true;
				}
			}
		}
		if (TopBarMap.instance&&MapController.instance){ 
			TopBarMap.instance.updateHeart();
		}
	}
	/// <summary>
	/// Restarts a full heart cycle no matter how much time was left.
	/// </summary>
	public void FixTimeLeft(){
		isCoutingTimer = true;
		timeLeft = timeCoutHeart*indexTime;
	}
	/// <summary>
	/// Removes one heart unless an infinite-heart mode is active. A fresh countdown starts only
	/// when this drop leaves the count exactly one below the cap (4 of 5, or 2 of 3). At lower
	/// counts, the cycle already running keeps its remaining time.
	/// </summary>
	public static void Sub_1Heart(){
		if (heartInfinite!=HEART_INFINITE.NONE) {
			return;
		}
        GameConstan.AddHeart(-1);
		HeartAnimationControl.isHeartAnimation=true;
		isCoutingTimer = true;
		if (PlayerPrefs.HasKey ("BoostShopHeart")) {
            if (GameConstan.GetHeart() == 4)
				timeLeft = timeCoutHeart*1*indexTime;
		} else {
            if (GameConstan.GetHeart() == 2)
				timeLeft = timeCoutHeart*indexTime;
		}
	
	}
	/// <summary>
	/// On pause, stores the same snapshot SaveTime does, so updateState can credit the away time on
	/// resume. On resume, it recomputes hearts and clears notifications.
	/// </summary>
	void OnApplicationPause(bool isPause){
		if (isPause) {
			if (PlayerPrefs.HasKey ("BoostShopHeart")) {
				timeWait_1heart = timeCoutHeart*1*indexTime;
				maxHeart = 5;
			} else {
				timeWait_1heart = timeCoutHeart*indexTime;
				maxHeart = 3;
			}
			int heartCurrent = GameConstan.GetHeart ();
			// A snapshot is written only when below the cap. At full hearts the old keys stay as
			// they are.
			if (heartCurrent < maxHeart) {
				PlayerPrefs.SetString ("disAbleTimeHeart", DateTime.Now.ToString());
				PlayerPrefs.SetFloat ("timeCountHeart", timeWait_1heart - timeLeft);
				int heartGet1 = maxHeart - GameConstan.GetHeart ();
			}
			DateTime currentTime = TimeUtils.OnGetTimePNQuestWeekend();
			DateTime nextTimeTemp = currentTime.AddDays(1.0f);
			TimeSpan Diff_Date = currentTime - DateTime.Now;
 			TimeSpan nextrDiff_Date = nextTimeTemp - DateTime.Now;
			float tempMinute = (float)TimeUtils.OnGetMinutes(DateTime.Now.AddDays(1.0f),8,59,59);
			float tempMinute_1 = (float)TimeUtils.OnGetMinutes(DateTime.Now.AddDays(1.0f),7,59,59);
		} else {
			updateState ();
			Assets.SimpleAndroidNotifications.NotificationManager.CancelAll ();
		}
	}
	/// <summary>
	/// Called every 5 seconds from Start. It stores the current time and the seconds already
	/// elapsed in this cycle (wait minus timeLeft), which updateState adds back later.
	/// </summary>
	void SaveTime(){
		if (PlayerPrefs.HasKey ("BoostShopHeart")) {
			timeWait_1heart = timeCoutHeart*1*indexTime;
			maxHeart = 5;
		} else {
			timeWait_1heart = timeCoutHeart*indexTime;
			maxHeart = 3;
		}
		int heartCurrent = GameConstan.GetHeart ();
		if ( heartCurrent< maxHeart) {
			PlayerPrefs.SetString ("disAbleTimeHeart", DateTime.Now.ToString());
			PlayerPrefs.SetFloat ("timeCountHeart", timeWait_1heart - timeLeft);
		}
		// Stores today's day of the month (1–31) under AchievementStar on every save.
		PlayerPrefs.SetInt ("AchievementStar",System.DateTime.Now.Day);
	}
	/// <summary>
	/// Reads one IAP row into money pack settings by column ordinal. Skipped ordinals (0, 5, 6, 8,
	/// 10, 12) are not read here. If several rows match, the last one wins; if none match, the
	/// settings keep their previous values.
	/// </summary>
	void LoadMoneyIAP(){
		ConnectDB();
		string db_path = "select * from IAP where Level=2";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.moneyPack1 = _reader.GetInt32 (1);
			GameSetting.moneyPack2 = _reader.GetInt32 (2);
			GameSetting.moneyPack3 = _reader.GetInt32 (3);
			GameSetting.moneyPantry = _reader.GetInt32 (4);
			GameSetting.moneyPack4= _reader.GetInt32 (7);
			GameSetting.moneyPack5= _reader.GetInt32 (9);
			GameSetting.moneyPack6 = _reader.GetInt32 (11);
			GameSetting.moneyStarterPack = _reader.GetInt32 (13);
			GameSetting.moneyStarterPackSale= _reader.GetInt32 (14);
		}
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// Fills two nine-entry arrays from columns 1–9 of the Level 1 and Level 2 rows. It then calls
	/// LoadFreeCoinGem while the connection is still open, because that method does not open its
	/// own connection.
	/// </summary>
	void LoadRewardLuckyBox(){
		ConnectDB();
		string db_path = "select * from LuckyBoxNew where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		int i;
		while (_reader.Read ()) {
			for (i = 0; i < 9; i++) {
				GameSetting.rewardLuckyBox[i] =  _reader.GetInt32 (i+1);
			}
		}
		string db_path1 = "select * from LuckyBoxNew where Level=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			for (i = 0; i < 9; i++) {
				GameSetting.percentRewardLuckyBox[i] =  _reader.GetInt32 (i+1);
			}
		}
		LoadFreeCoinGem ();
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// Reads two float burn times from the first TimeBurnItem row that has Level 1.
	/// </summary>
	public void LoadTimeBurn(){
		ConnectDB();
		string db_path = "select * from TimeBurnItem where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameConstan.TimeBurnItemBurger = _reader.GetFloat (1);
			GameConstan.TimeBurnItem = _reader.GetFloat (2);
		}
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// The Level 1 row holds reward amounts and the Level 2 row holds the matching percentages, in
	/// the same column order 1–8. The Level 2 row also has a shared sale percentage in column 9.
	/// </summary>
	void LoadDailyRewardIAP(){
		ConnectDB();
		string db_path = "select * from DailyRewardIAP where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.rewardDailyRewardIAP.coin= _reader.GetInt32 (1);
			DataManager.Instance.rewardDailyRewardIAP.whisk= _reader.GetInt32 (2);
			DataManager.Instance.rewardDailyRewardIAP.boostIce = _reader.GetInt32 (3);
			DataManager.Instance.rewardDailyRewardIAP.boostCake= _reader.GetInt32 (4);
			DataManager.Instance.rewardDailyRewardIAP.boostServe = _reader.GetInt32 (5);
			DataManager.Instance.rewardDailyRewardIAP.boostPan = _reader.GetInt32 (6);
			DataManager.Instance.rewardDailyRewardIAP.boostX2 = _reader.GetInt32 (7);
			DataManager.Instance.rewardDailyRewardIAP.boostTime= _reader.GetInt32 (8);
		}
		string db_path1 = "select * from DailyRewardIAP where Level=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.rewardDailyRewardIAP.coinPercent= _reader.GetInt32 (1);
			DataManager.Instance.rewardDailyRewardIAP.whiskPercent= _reader.GetInt32 (2);
			DataManager.Instance.rewardDailyRewardIAP.boostIcePercent = _reader.GetInt32 (3);
			DataManager.Instance.rewardDailyRewardIAP.boostCakePercent= _reader.GetInt32 (4);
			DataManager.Instance.rewardDailyRewardIAP.boostServePercent = _reader.GetInt32 (5);
			DataManager.Instance.rewardDailyRewardIAP.boostPanPercent = _reader.GetInt32 (6);
			DataManager.Instance.rewardDailyRewardIAP.boostX2Percent = _reader.GetInt32 (7);
			DataManager.Instance.rewardDailyRewardIAP.boostTimePercent= _reader.GetInt32 (8);
			GameSetting.percentSaleBoost= _reader.GetInt32 (9);
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// The Level 1 and Level 2 rows fill two separate reward models using the same column layout
	/// 1–7.
	/// </summary>
	void LoadRewardQuestWeekend(){
		ConnectDB();
		string db_path = "select * from QuestWeekend where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.reward6LevelsQuestWeekend.coin= _reader.GetInt32 (1);
			DataManager.Instance.reward6LevelsQuestWeekend.whisk= _reader.GetInt32 (2);
			DataManager.Instance.reward6LevelsQuestWeekend.boostCake= _reader.GetInt32 (3);
			DataManager.Instance.reward6LevelsQuestWeekend.boostPan = _reader.GetInt32 (4);
			DataManager.Instance.reward6LevelsQuestWeekend.boostX2 = _reader.GetInt32 (5);
			DataManager.Instance.reward6LevelsQuestWeekend.boostTime= _reader.GetInt32 (6);
			DataManager.Instance.reward6LevelsQuestWeekend.infiniteHeart= _reader.GetInt32 (7);
		}
		string db_path1 = "select * from QuestWeekend where Level=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.reward12LevelsQuestWeekend.coin= _reader.GetInt32 (1);
			DataManager.Instance.reward12LevelsQuestWeekend.whisk= _reader.GetInt32 (2);
			DataManager.Instance.reward12LevelsQuestWeekend.boostCake= _reader.GetInt32 (3);
			DataManager.Instance.reward12LevelsQuestWeekend.boostPan = _reader.GetInt32 (4);
			DataManager.Instance.reward12LevelsQuestWeekend.boostX2 = _reader.GetInt32 (5);
			DataManager.Instance.reward12LevelsQuestWeekend.boostTime= _reader.GetInt32 (6);
			DataManager.Instance.reward12LevelsQuestWeekend.infiniteHeart= _reader.GetInt32 (7);
		}
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// Runs three queries on one connection: single-purchase boost prices, triple-purchase prices
	/// and fifteen NMT/NMC/NSC prices. Column 7 of the first two rows also sets the endless-mode
	/// buy prices.
	/// </summary>
	void LoadPriceBoostGamePlay(){
		ConnectDB();
		string db_path = "select * from PriceBoost where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.PriceBoostIce = _reader.GetInt32 (1);
			GameSetting.PriceBoostCake = _reader.GetInt32 (2);
			GameSetting.PriceBoostServer = _reader.GetInt32 (3);
			GameSetting.priceBoostNoBurn = _reader.GetInt32 (4);
			GameSetting.priceBoostFastCook = _reader.GetInt32 (5);
			GameSetting.priceBoostDoubleCoin = _reader.GetInt32 (6);
			SupportEndless.priceBuyX1 = _reader.GetInt32 (7);
		}
		string db_path1 = "select * from PriceBoost where Level=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.PriceBoostIceX3 = _reader.GetInt32 (1);
			GameSetting.PriceBoostCakeX3 = _reader.GetInt32 (2);
			GameSetting.PriceBoostServerX3 = _reader.GetInt32 (3);
			GameSetting.priceBoostNoBurnX3 = _reader.GetInt32 (4);
			GameSetting.priceBoostFastCookX3 = _reader.GetInt32 (5);
			GameSetting.priceBoostDoubleCoinX3 = _reader.GetInt32 (6);
			SupportEndless.priceBuyX3 = _reader.GetInt32 (7);
		}
		string db_path2 = "select * from PriceNMT where Level=1";
		_cmd = new SqliteCommand(db_path2, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.priceBuyNMT1 = _reader.GetInt32 (1);
			GameSetting.priceBuyNMT2 = _reader.GetInt32 (2);
			GameSetting.priceBuyNMT3 = _reader.GetInt32 (3);
			GameSetting.priceBuyNMT4 = _reader.GetInt32 (4);
			GameSetting.priceBuyNMT5= _reader.GetInt32 (5);
			GameSetting.priceBuyNMC1 = _reader.GetInt32 (6);
			GameSetting.priceBuyNMC2= _reader.GetInt32 (7);
			GameSetting.priceBuyNMC3 = _reader.GetInt32 (8);
			GameSetting.priceBuyNMC4= _reader.GetInt32 (9);
			GameSetting.priceBuyNMC5= _reader.GetInt32 (10);
			GameSetting.priceBuyNSC1 = _reader.GetInt32 (11);
			GameSetting.priceBuyNSC2= _reader.GetInt32 (12);
			GameSetting.priceBuyNSC3 = _reader.GetInt32 (13);
			GameSetting.priceBuyNSC4= _reader.GetInt32 (14);
			GameSetting.priceBuyNSC5= _reader.GetInt32 (15);
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// The SingleParams column 3 is a number of minutes. It becomes seconds here, so a value of 30
	/// gives a 1800-second heart wait. This method runs before Start computes timeWait_1heart.
	/// </summary>
	void LoadTimeHearatFromDB(){
		ConnectDB();
		string db_path = "select * from SingleParams where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
            timeCoutHeart =_reader.GetInt32 (3)*60f ;
			GameSetting.timeCoutCombo = _reader.GetFloat (2);
			GameSetting.timeDelayWatchAds= _reader.GetInt32 (4);
			GameSetting.NumberWatchAds= _reader.GetInt32 (5);
			GameSetting.rewardCombo3 = _reader.GetInt32 (6);
			GameSetting.rewardCombo4 = _reader.GetInt32 (7);
			GameSetting.rewardCombo5 = _reader.GetInt32 (8);
			GameSetting.TurnOnSnow = _reader.GetInt32 (13);
			GameSetting.unlockCupidLv = _reader.GetInt32 (14);
			GameSetting.isBoostHeart = false;
			GameSetting.gemSkipGame= _reader.GetInt32 (10);
			GameSetting.downloadRemoteServer = _reader.GetInt32 (15);
			GameSetting.isRateBox= _reader.GetInt32 (16);
			GameConstan.exchangeRate = _reader.GetInt32 (17);
		}

		string db_path1 = "select * from IAP where Level=1";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		// Each starter-pack column is written both to its GameSetting field and to this model
		// through chained assignment. Column 12 goes only to the model's infinite-heart value.
		ModelReward rewardStarterPack = new ModelReward();
		while (_reader.Read ()) {
			GameSetting.iapGem1= _reader.GetInt32 (1);
			GameSetting.iapGem2= _reader.GetInt32 (2);
			GameSetting.iapGem3= _reader.GetInt32 (3);
			GameSetting.iapGemPackGem1 = _reader.GetInt32 (4);
			GameSetting.iapGemPackGem2= _reader.GetInt32 (5);
			GameSetting.iapGemPackGem3= _reader.GetInt32 (6);
			rewardStarterPack.coin=GameSetting.iapCoinStarterPack = _reader.GetInt32 (7);
			rewardStarterPack.whisk=GameSetting.iapGemStarterPack = _reader.GetInt32 (8);
			rewardStarterPack.boostIce=GameSetting.iapBoost1StartPack = _reader.GetInt32(9);
			rewardStarterPack.boostCake = GameSetting.iapBoost2StartPack = _reader.GetInt32(10);
			rewardStarterPack.boostServe = GameSetting.iapBoost3StartPack = _reader.GetInt32(11);
			rewardStarterPack.infiniteHeart = _reader.GetInt32(12);
			GameSetting.totalCoinPantryLevel1 = _reader.GetInt32 (13);
			GameSetting.rewardBoost1Pantry= _reader.GetInt32 (14);
			GameSetting.rewardBoost2Pantry= _reader.GetInt32 (15);
			// Column 16 is read only if the row has more than 16 columns, so database files
			// without it still load.
			if (_reader.FieldCount > 16) {
				GameSetting.totalCoinPantryLevel2 = _reader.GetInt32 (16);
			}
		}
		// The model is published only if DataManager.Instance exists. Otherwise the values live
		// only in the GameSetting fields.
		if (DataManager.Instance) {
			DataManager.Instance.rewardBuyStarterPack = rewardStarterPack;
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Default IAP amounts. Those that LoadTimeHearatFromDB also reads are replaced by database
	/// values when it runs after this method.
	/// </summary>
	void InitRewardIAP(){
		GameSetting.iapCoin1 = 1500;
		GameSetting.iapCoin2 = 4000;
		GameSetting.iapCoin3 = 8000;
		GameSetting.iapGem1= 30;
		GameSetting.iapGem2= 180;
		GameSetting.iapGem3= 400;
		GameSetting.iapCoinPack1 = 20000;
		GameSetting.iapGemPack1= 100;
		GameSetting.iapCoinPack2 = 30000;
		GameSetting.iapGemPack2= 150;
		GameSetting.iapCoinPack3 =50000;
		GameSetting.iapGemPack3= 250;
		GameSetting.iapCoinPackGem1 =10000;
		GameSetting.iapGemPackGem1= 1050;
		GameSetting.iapCoinPackGem2 = 15000;
		GameSetting.iapGemPackGem2= 2200;
		GameSetting.iapCoinPackGem3 =25000;
		GameSetting.iapGemPackGem3= 4500;
		GameSetting.iapCoinStarterPack = 10000;
		GameSetting.iapGemStarterPack= 25;
	}
	/// <summary>
	/// Each bundle type from 1 to 6 fills an eight-element array from columns 1–8. Types 5 and 6 go
	/// to the VIP arrays.
	/// </summary>
	void LoadIAPBundles(){
		ConnectDB();
		string db_path = "select * from IAPBundles where type=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPBundles1[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPBundles1[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPBundles1[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPBundles1[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPBundles1[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPBundles1[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPBundles1[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPBundles1[7] = _reader.GetInt32 (8);
		}
		string db_path1 = "select * from IAPBundles where type=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPBundles2[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPBundles2[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPBundles2[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPBundles2[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPBundles2[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPBundles2[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPBundles2[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPBundles2[7] = _reader.GetInt32 (8);
		}
		string db_path2 = "select * from IAPBundles where type=3";
		_cmd = new SqliteCommand(db_path2, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPBundles3[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPBundles3[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPBundles3[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPBundles3[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPBundles3[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPBundles3[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPBundles3[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPBundles3[7] = _reader.GetInt32 (8);
		}
		string db_path3 = "select * from IAPBundles where type=4";
		_cmd = new SqliteCommand(db_path3, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPBundles4[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPBundles4[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPBundles4[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPBundles4[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPBundles4[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPBundles4[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPBundles4[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPBundles4[7] = _reader.GetInt32 (8);
		}
		string db_path4 = "select * from IAPBundles where type=5";
		_cmd = new SqliteCommand(db_path4, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPVip1[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPVip1[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPVip1[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPVip1[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPVip1[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPVip1[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPVip1[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPVip1[7] = _reader.GetInt32 (8);
		}
		string db_path5 = "select * from IAPBundles where type=6";
		_cmd = new SqliteCommand(db_path5, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardIAPVip2[0] = _reader.GetInt32 (1);
			GameSetting.rewardIAPVip2[1] = _reader.GetInt32 (2);
			GameSetting.rewardIAPVip2[2] = _reader.GetInt32 (3);
			GameSetting.rewardIAPVip2[3] = _reader.GetInt32 (4);
			GameSetting.rewardIAPVip2[4] = _reader.GetInt32 (5);
			GameSetting.rewardIAPVip2[5] = _reader.GetInt32 (6);
			GameSetting.rewardIAPVip2[6] = _reader.GetInt32 (7);
			GameSetting.rewardIAPVip2[7] = _reader.GetInt32 (8);
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Uses the connection its caller already opened and closes it itself, so it must be called
	/// only between a caller's ConnectDB and close.
	/// </summary>
	void LoadFreeCoinGem(){
		string db_path = "select * from RewardFreeCoinGem where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.rewardGemConnect = _reader.GetInt32 (1);
			GameSetting.rewardGemLike = _reader.GetInt32 (2);
			GameSetting.rewardGemFollowPinter = _reader.GetInt32 (3);
			GameSetting.rewardGemFollowIntar = _reader.GetInt32 (4);
			GameSetting.rewardCoinInvite = _reader.GetInt32 (5);
			GameSetting.rewardCoinLike = _reader.GetInt32 (6);
			GameSetting.rewardCoinFollowPinter = _reader.GetInt32 (7);
			GameSetting.rewardCoinFollowIntar = _reader.GetInt32 (8);
		}
		_conn.Close();
		_reader.Close();
	}

	/// <summary>
	/// The DailyTaskReward rows start at column 2, not 1. Level 1 holds the amounts and Level 2 the
	/// percentages for the seven-day goal.
	/// </summary>
	void LoadReward7DaysDailyGoal(){
		ConnectDB();
		string db_path = "select * from DailyTaskReward where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.reward7DaysDailyGoal.coin= _reader.GetInt32 (2);
			DataManager.Instance.reward7DaysDailyGoal.whisk= _reader.GetInt32 (3);
			DataManager.Instance.reward7DaysDailyGoal.boostIce = _reader.GetInt32 (4);
			DataManager.Instance.reward7DaysDailyGoal.boostCake= _reader.GetInt32 (5);
			DataManager.Instance.reward7DaysDailyGoal.boostServe = _reader.GetInt32 (6);
			DataManager.Instance.reward7DaysDailyGoal.boostPan = _reader.GetInt32 (7);
			DataManager.Instance.reward7DaysDailyGoal.boostX2 = _reader.GetInt32 (8);
			DataManager.Instance.reward7DaysDailyGoal.boostTime= _reader.GetInt32 (9);
		}
		string db_path1 = "select * from DailyTaskReward where Level=2";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.reward7DaysDailyGoal.coinPercent = _reader.GetInt32 (2);
			DataManager.Instance.reward7DaysDailyGoal.whiskPercent = _reader.GetInt32 (3);
			DataManager.Instance.reward7DaysDailyGoal.boostIcePercent = _reader.GetInt32 (4);
			DataManager.Instance.reward7DaysDailyGoal.boostCakePercent = _reader.GetInt32 (5);
			DataManager.Instance.reward7DaysDailyGoal.boostServePercent = _reader.GetInt32 (6);
			DataManager.Instance.reward7DaysDailyGoal.boostPanPercent = _reader.GetInt32 (7);
			DataManager.Instance.reward7DaysDailyGoal.boostX2Percent= _reader.GetInt32 (8);
			DataManager.Instance.reward7DaysDailyGoal.boostTimePercent = _reader.GetInt32 (9);
		}
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// Same layout as LoadReward7DaysDailyGoal, using the Level 3 and Level 4 rows for the hard
	/// goal.
	/// </summary>
	void LoadRewardHardTypeDailyGoal(){
		ConnectDB();
		string db_path = "select * from DailyTaskReward where Level=3";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.rewardHardTypeDailyGoal.coin= _reader.GetInt32 (2);
			DataManager.Instance.rewardHardTypeDailyGoal.whisk= _reader.GetInt32 (3);
			DataManager.Instance.rewardHardTypeDailyGoal.boostIce = _reader.GetInt32 (4);
			DataManager.Instance.rewardHardTypeDailyGoal.boostCake= _reader.GetInt32 (5);
			DataManager.Instance.rewardHardTypeDailyGoal.boostServe = _reader.GetInt32 (6);
			DataManager.Instance.rewardHardTypeDailyGoal.boostPan = _reader.GetInt32 (7);
			DataManager.Instance.rewardHardTypeDailyGoal.boostX2 = _reader.GetInt32 (8);
			DataManager.Instance.rewardHardTypeDailyGoal.boostTime= _reader.GetInt32 (9);
		}
		string db_path1 = "select * from DailyTaskReward where Level=4";
		_cmd = new SqliteCommand(db_path1, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			DataManager.Instance.rewardHardTypeDailyGoal.coinPercent = _reader.GetInt32 (2);
			DataManager.Instance.rewardHardTypeDailyGoal.whiskPercent = _reader.GetInt32 (3);
			DataManager.Instance.rewardHardTypeDailyGoal.boostIcePercent = _reader.GetInt32 (4);
			DataManager.Instance.rewardHardTypeDailyGoal.boostCakePercent = _reader.GetInt32 (5);
			DataManager.Instance.rewardHardTypeDailyGoal.boostServePercent = _reader.GetInt32 (6);
			DataManager.Instance.rewardHardTypeDailyGoal.boostPanPercent = _reader.GetInt32 (7);
			DataManager.Instance.rewardHardTypeDailyGoal.boostX2Percent= _reader.GetInt32 (8);
			DataManager.Instance.rewardHardTypeDailyGoal.boostTimePercent = _reader.GetInt32 (9);
		}
		_conn.Close();
		_reader.Close();
	}
	/// <summary>
	/// Compares this device's unique identifier with each id in the TestButton table. A match sets
	/// isTester; this method never sets it back to false.
	/// </summary>
	void CheckTester(){
		string ID =SystemInfo.deviceUniqueIdentifier;
		ConnectDB ();
		string db_path = "select id from TestButton";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			if (ID == _reader.GetString (0)) {
				GameSetting.isTester = true;
			}
		}
		_reader.Close();
		_conn.Close();

	}
	/// <summary>
	/// Picks the database path (dataPath, or persistentDataPath on Android). If the file is
	/// missing, it reads a copy packaged inside the APK through a jar:file URL and writes it to
	/// disk. A path stored under PATH_DATABASE1_1_2 is used instead when that file exists.
	/// </summary>
	void ConnectDB(){
		try {
			if (Application.platform != RuntimePlatform.Android) {
				path = Application.dataPath + "/" + GameConstan.dataName;
			} else {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!File.Exists(path)) {
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				// Busy-waits on the main thread until the packaged file has been read, blocking
				// the frame during the copy.
				while(!load.isDone){
				}
				File.WriteAllBytes(path, load.bytes);
			}

			if (PlayerPrefs.HasKey ("PATH_DATABASE1_1_2")) {
				if(File.Exists(PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))){
					_conn = new SqliteConnection("URI=file:" +  PlayerPrefs.GetString ("PATH_DATABASE1_1_2"));
				}else{
					_conn = new SqliteConnection("URI=file:" + path);
				}
			} else {
				_conn = new SqliteConnection("URI=file:" + path);
			}
	
				_conn.Open();

		} catch (Exception ex) {
			Debug.Log (ex.ToString());
		} finally {
		}
	}
	/// <summary>
	/// Column 5 of the GameConstant row turns the subscription display on only when it equals "YES"
	/// exactly, case included. With no row the string stays empty, so the display is off.
	/// </summary>
	void LoadPriceUnlockEndless(){
		string sql_Exc = string.Empty;
		ConnectDB();
		string db_path = "select * from GameConstant where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			SupportEndless.PriceUnlock= _reader.GetInt32 (3);
			SupportEndless.PriceCoinUnlock= _reader.GetInt32 (4);
			sql_Exc= _reader.GetString (5);
		}
		_conn.Close();
		_reader.Close();
		if(string.Compare(sql_Exc,"YES")==0)
		{
			GameSetting.isShowSubcription=true;
		}
		else
		{
			GameSetting.isShowSubcription=false;
		}
	}
	/// <summary>
	/// Decides whether the starter-pack offer is live today. Columns 3–9 are per-weekday flags:
	/// index 0 is Monday through index 5 Saturday, and index 6 is Sunday (DayOfWeek 0). The offer
	/// length Countday is the run of flagged days right after today.
	/// </summary>
	public void CheckOfferStarterPack(){
		int[] TimeOffer=new int[7];
		ConnectDB();
		string db_path = "select * from TimeOfferStarterPack where Level=1";
		_cmd = new SqliteCommand(db_path, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) {
			GameSetting.CheckOffer= _reader.GetInt32 (1);

			// Debug builds use 0.1 instead of the database value for the first offer time.
			if (Debug.isDebugBuild) {
				GameSetting.FirstTimeOffer=0.1f;
			}else{
				GameSetting.FirstTimeOffer = _reader.GetInt32 (10);
			}
			for (int i = 0; i < 7; i++) {
				TimeOffer [i] = _reader.GetInt32 (i + 3);
			}
			// Column 11 is read only when the row has at least 12 columns.
			if (_reader.FieldCount >=12) {
				GameSetting.showCountDown = _reader.GetInt32 (11);
			}
		}
		if (GameSetting.CheckOffer!=0) {
			int DayOfWeek;
			DateTime Current;
			Current= System.DateTime.Now;
			DayOfWeek=(int)Current.DayOfWeek;
			int Countday=0;
			// Example: on Wednesday with flags 1 at indexes 2, 3 and 4 and 0 at index 5, the offer
			// is on and Countday is 2. On Sunday no later days are counted, so Countday stays 0.
			if(TimeOffer[0]==1&&DayOfWeek==1){
				GameSetting.HasOffer = true;
				for (int i = 1; i < 7; i++) {
					if (TimeOffer [i] == 1) {
						Countday = Countday + 1;
					} else {
						break;
					}
				}
			}else{
				if(TimeOffer[1]==1&&DayOfWeek==2){
					GameSetting.HasOffer = true;
					for (int i = 2; i < 7; i++) {
						if (TimeOffer [i] == 1) {
							Countday = Countday + 1;
						} else {
							break;
						}
					}
				}else{
					if(TimeOffer[2]==1&&DayOfWeek==3){
						GameSetting.HasOffer = true;
						for (int i = 3; i < 7; i++) {
							if (TimeOffer [i] == 1) {
								Countday = Countday + 1;
							} else {
								break;
							}
						}
					}else{
						if(TimeOffer[3]==1&&DayOfWeek==4){
							GameSetting.HasOffer = true;
							for (int i = 4; i < 7; i++) {
								if (TimeOffer [i] == 1) {
									Countday = Countday + 1;
								} else {
									break;
								}
							}
						}else{
							if(TimeOffer[4]==1&&DayOfWeek==5){
								GameSetting.HasOffer = true;
								for (int i = 5; i < 7; i++) {
									if (TimeOffer [i] == 1) {
										Countday = Countday + 1;
									} else {
										break;
									}
								}

							}else{
								if(TimeOffer[5]==1&&DayOfWeek==6){
									GameSetting.HasOffer = true;
									for (int i = 6; i < 7; i++) {
										if (TimeOffer [i] == 1) {
											Countday = Countday + 1;
										} else {
											break;
										}
									}
								}else{
									if(TimeOffer[6]==1&&DayOfWeek==0){
										GameSetting.HasOffer = true;
									}
								}
							}
						}

					}
				}
			}
			// This method only sets HasOffer to true, so reaching the false branch depends on its
			// value from elsewhere. TimePack is written only if absent, so an offer already under
			// way keeps its end date.
			if (GameSetting.HasOffer) {
				PlayerPrefs.SetString("HasOffer", "true");
				if(!PlayerPrefs.HasKey("TimePack")){
					PlayerPrefs.SetString("TimePack",System.DateTime.Now.AddDays(Countday).ToString());
				}
			} else {
				PlayerPrefs.SetString("HasOffer", "false");
				PlayerPrefs.DeleteKey("TimePack");
			}

		}else if(GameSetting.CheckOffer==0){
			PlayerPrefs.SetString("HasOffer", "false");
			PlayerPrefs.DeleteKey("TimePack");
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Grants or extends infinite hearts by writing an expiry date under TIME_INFINITE_HEART. A
	/// starter pack sets the expiry to now plus 24 hours. Otherwise 30 minutes are added, plus the
	/// TopBarMap time left when the mode is DAILY_TASK. An existing expiry is extended from its
	/// stored value rather than from now.
	/// </summary>
	public static void OnSetInfiniteHeart(bool isStarterPack=false){
		if (PlayerPrefs.HasKey("TIME_INFINITE_HEART")) {
			DateTime InfiniteHeartTime=DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART"));
			TimeSpan time=(InfiniteHeartTime-DateTime.Now);
			if (isStarterPack) {
				InfiniteHeartTime = DateTime.Now.AddHours (24.0f);
				ShopManager.iapBuyType = IAP_BUY_TYPE.STARTERPACK;
			} else {
				if (heartInfinite==HEART_INFINITE.DAILY_TASK) {
					int heartLeft=TopBarMap.TotalTimeHeartLeft();
					// Extensions are capped at 24 hours from now. Example: 84600 s remaining plus
					// 1800 reaches 86400, so the expiry becomes now plus 24 hours instead of the
					// stored time plus 30 minutes.
					if (time.TotalSeconds+1800+heartLeft >= 86400) {
						InfiniteHeartTime = DateTime.Now.AddHours (24.0f);
					} else {
						InfiniteHeartTime=InfiniteHeartTime.AddMinutes(30.0f);
						InfiniteHeartTime = InfiniteHeartTime.AddSeconds((double)heartLeft);
					}
					TopBarMap.stopTimeDaily=true;
				} else {
					if (time.TotalSeconds+1800 >= 86400) {
						InfiniteHeartTime = DateTime.Now.AddHours (24.0f);
					} else {
						InfiniteHeartTime=InfiniteHeartTime.AddMinutes(30.0f);
					}
				}
				ShopManager.iapBuyType=IAP_BUY_TYPE.NORMAL;
			}
			PlayerPrefs.SetString ("TIME_INFINITE_HEART" , InfiniteHeartTime.ToString ());
		}else{
			if (isStarterPack == true) {
				ShopManager.iapBuyType = IAP_BUY_TYPE.STARTERPACK;
				PlayerPrefs.SetString ("TIME_INFINITE_HEART", DateTime.Now.AddHours (24.0f).ToString());
			} else {
				if(heartInfinite==HEART_INFINITE.DAILY_TASK){
					int heartLeft=TopBarMap.TotalTimeHeartLeft();
					PlayerPrefs.SetString("TIME_INFINITE_HEART",DateTime.Now.AddMinutes(30.0f).AddSeconds((double)heartLeft).ToString());
					TopBarMap.stopTimeDaily=true;
				}else{
					PlayerPrefs.SetString ("TIME_INFINITE_HEART", DateTime.Now.AddMinutes (30.0f).ToString());
					ShopManager.iapBuyType=IAP_BUY_TYPE.NORMAL;
				}
			}
		}
		// The countdown display is restarted only when a TopBarMap instance exists.
		if (TopBarMap.instance) {
			TopBarMap.instance.OnStartCountDown ();
		}
	}
	/// <summary>
	/// Pushes the infinite-heart expiry forward by the given seconds, or back if the value is
	/// negative. A missing key counts as now.
	/// </summary>
	public static void OnAddSeconds(int seconds){
		DateTime InfiniteHeartTime=DateTime.Parse(PlayerPrefs.GetString("TIME_INFINITE_HEART",DateTime.Now.ToString()));
		PlayerPrefs.SetString ("TIME_INFINITE_HEART",InfiniteHeartTime.AddSeconds ((double)seconds).ToString());
	}
	public static bool CanInfiniteHeart(){
		return !(heartInfinite==HEART_INFINITE.NONE);
	}

	
}
