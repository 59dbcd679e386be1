/*
 * Runs the startup loading screen: it downloads the main database, then a promote database, then a
 * settings plist through a shared `UploadAndDownload` component, chaining each download from the
 * previous one's events by way of `indexDownload`. Saved file paths and plist values go into
 * PlayerPrefs, and reward and level data are read from SQLite into static game settings. `Update`
 * waits until the chain reports done and the cloud-data flag is set, or until three seconds pass,
 * and then calls `LoadMainMenuScene` once. That reads version info and picks the next scene from
 * cloud progress and tutorial state. The scene loads asynchronously behind a tweened progress bar.
 * The object survives scene loads, so its coroutines keep running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Mono.Data.Sqlite;
using PaperPlaneTools;
using PlistCS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EasyDownloaderExample : MonoBehaviour
{
	#region VARIABLES

	/// <summary>
	/// Set in `OnEnable`, so it points at whichever instance was enabled last.
	/// </summary>
	public static EasyDownloaderExample instance;

	/// <summary>
	/// Passed to every `Download` call as its from-disk argument.
	/// </summary>
	public bool fromDisk = false;

	public bool isDownloadDone;

	private bool isDownloadDataBase = false;

	public Text loadingTxt, processtxt;

	public UploadAndDownload downloader;

	public string fileUrlForDownload = "https://files.studio.example/s/KB.db";

	public string folderUrlForUpload = "My Uploads";

	public string fileUrlForUpload = "C:/555.jpg";

	public string phpUrlForUpload = "http://www.myweb.com/upload_file.php";

	private int numtext;
	/// <summary>
	/// Progress of the current download from 0 to 100, written by `OnProgress` and reset to 0 when
	/// the next download starts.
	/// </summary>
	private float percentage = 0;
	/// <summary>
	/// Seconds since the first `Update`. Once it passes 3, `Update` moves on even if the downloads
	/// have not finished.
	/// </summary>
	private float timeCount = 0f;

	/// <summary>
	/// Starts true and is only read in the completion and saved handlers. When true, the promote
	/// database hands off to the plist download. When false, the chain finishes at the promote
	/// database.
	/// </summary>
	private bool needDownloadDB = true;

	/// <summary>
	/// Which file in the chain is in flight: 1 is the main database, 2 the promote database, 3 the
	/// plist. The completion and saved handlers branch on it.
	/// </summary>
	private int indexDownload = 0;

	[SerializeField]
	private Image process;

	/// <summary>
	/// Localized tip strings. They are filled by `InitTip`, which has to run before
	/// `SetTextForProcess` indexes into the array.
	/// </summary>
	private string[] txtProcess;

	private float numberLoading = 0;

	/// <summary>
	/// Guard that lets `LoadMainMenuScene` run its body once, even though `Update` keeps calling it
	/// every frame after the condition holds.
	/// </summary>
	private bool isCallMenuSene = false;

    // popup update version
    public GameObject popupUpdate = null;
    public CheckVersion updateVersion;
    // update
    private string stringVersion = string.Empty;
    private string stringForceUpdate = string.Empty;
    private string stringContent = string.Empty;

    // load async operation
    public AsyncOperation loadingScene;

    private bool isTearmsOfYou = false;

    /// <summary>
    /// Set on the first download error. Both branches of `OnError` mark the download done anyway,
    /// so loading carries on after any failure.
    /// </summary>
    private bool isLoadSceneDisconect = false;
    /// <summary>
    /// Static, so other scenes can read whether the update popup was shown.
    /// </summary>
    public static bool isUpdate;
    // Remote config properties
    private int remoteDBVersion;

    private bool needDownloadPromote;

    [HideInInspector]
    public bool showUpdateVersion = false;
    [HideInInspector]
    public bool showTermOfUse = false;
    [HideInInspector]
    public bool showCustomerPopup = false;

    #endregion

    #region FUNCTIONS

    /// <summary>
    /// One connection, command and reader shared by every database method here. Each method
    /// replaces them and closes them when it finishes.
    /// </summary>
    public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	/// <summary>
	/// Local database location chosen in `ConnectDB`. It is used when no downloaded copy is
	/// recorded in PlayerPrefs.
	/// </summary>
	private string path = string.Empty;

	private void Awake()
	{
		// The remote database version is read early and kept until the plist step, which stores it
		// as `Database_Id_1`.
		remoteDBVersion = RemoteSettings.GetInt("dataBaseDate");
	}

	private void OnEnable()
	{
		// Reset the plist flag before any download so other code cannot see a value from an
		// earlier run.
		instance = this;
		GameSetting.isCompleteDownloadPlist = false;
		// The events are static on `UploadAndDownload`, so these handlers are attached only when a
		// downloader is assigned. The warning marks the case where nothing will drive the chain.
		if (downloader == null)
		{
			Debug.LogWarning("Downloader not initialised!");
		}
		else
		{
			UploadAndDownload.onDownloadComplete += OnDownloadComplete;
			UploadAndDownload.onUploadComplete += OnUploadComplete;
			UploadAndDownload.onError += OnError;
			UploadAndDownload.onProgress += OnProgress;
			UploadAndDownload.onUploadProgress += OnUploadProgress;
			UploadAndDownload.onSaved += OnSavedToDisk;
		}
        // Replaces the inspector value, so `Start` downloads from this address whatever is set in
        // the scene.
        fileUrlForDownload = "https://files.studio.example/s/KBandroid.db";
        // When the reward flag is 0, the stored database version and downloaded path are cleared.
        // `ConnectDB` then falls back to the local copy until a new download records a path.
        if (PlayerPrefsX.GetInt("rewardChangeRestaurant") == 0)
        {
            PlayerPrefs.DeleteKey("Database_Id_1");
            PlayerPrefs.DeleteKey("PATH_DATABASE1_1_2");
        }
        // Keeps this object, and the coroutines it runs, alive across `LoadSceneAsync` into the
        // next scene.
        DontDestroyOnLoad(gameObject);
        SupportEndless.StateEndless = State_Endless.Normal;
    }

	void OnDisable()
	{
		// The events are static, so without unsubscribing they would keep calling handlers on a
		// disabled or destroyed object.
		UploadAndDownload.onDownloadComplete -= OnDownloadComplete;
		UploadAndDownload.onUploadComplete -= OnUploadComplete;
		UploadAndDownload.onError -= OnError;
		UploadAndDownload.onProgress -= OnProgress;
		UploadAndDownload.onUploadProgress -= OnUploadProgress;
		UploadAndDownload.onSaved -= OnSavedToDisk;
	}

	void Start()
    {
        Debug.LogError(Application.persistentDataPath);
        // On first launch the language comes from the device, and after that from the saved
        // choice. Either way `IdCountry` is refreshed to match.
        if (!PlayerPrefs.HasKey("DEFAULT_LANGUAGE"))
        {
            OnSetDefaultLanguage();
        }
        else
        {
            string language = PlayerPrefs.GetString("DEFAULT_LANGUAGE");
            LocalizationText.SetLanguage(language);
            PlayerPrefs.SetInt("IdCountry", SettingControler.OnGetLanguageID(language));
        }
        LocalizationText.GetLanguage();
        // Must follow language selection, because each tip is looked up in the active language.
        InitTip();
		// Downloads are written under the persistent data path, and the saved-to-disk event
		// reports the final path.
		downloader.downloadDirectory = Application.persistentDataPath;
		// The chain starts with the main database (index 1); each finished file starts the next.
		indexDownload = 1;
		downloader.Download(fileUrlForDownload, true, fromDisk, GameConstan.dataName);
		numtext = UnityEngine.Random.Range(0, txtProcess.Length);
		SetTextForProcess();
		PlayerPrefs.GetInt("Database_Id_1",0);
		GameSetting.idRestaurant = 1;
	}

	private void Update()
	{
		timeCount += Time.deltaTime;
		// Example: downloads finish at 1.2 s with the cloud flag still -1, so loading waits. At
		// 3.01 s the time fallback fires regardless.
		if ((isDownloadDone && AdsController.isDataOnCloud != -1) || timeCount > 3)
		{
			LoadMainMenuScene();
		}
	}

	private void SetTextForProcess()
	{
		// Picks a random tip from 0 to Length-1. `Random.Range` with ints excludes the maximum, so
		// there is no out-of-range index.
		int n = UnityEngine.Random.Range(0, txtProcess.Length);
		loadingTxt.text = txtProcess[n];
	}

	private void InitTip()
	{
		txtProcess = new string[]
		{
			LocalizationText.GetText("TipText2"),
			LocalizationText.GetText("TipText3"),
			LocalizationText.GetText("TipText4"),
			LocalizationText.GetText("TipText5"),
			LocalizationText.GetText("TipText6"),
			LocalizationText.GetText("TipText7"),
			LocalizationText.GetText("TipText8"),
			LocalizationText.GetText("TipText9"),
			LocalizationText.GetText("TipText10"),
			LocalizationText.GetText("TipText11"),
			LocalizationText.GetText("TipText12"),
			LocalizationText.GetText("TipText13"),
			LocalizationText.GetText("TipText14"),
			LocalizationText.GetText("TipText15"),
			LocalizationText.GetText("TipText16"),
			LocalizationText.GetText("TipText17"),
			LocalizationText.GetText("TipText18"),
			LocalizationText.GetText("TipText19"),
			LocalizationText.GetText("TipText20"),
			LocalizationText.GetText("TipText21"),
			LocalizationText.GetText("TipText22"),
			LocalizationText.GetText("TipText23"),
			LocalizationText.GetText("TipText24"),
			LocalizationText.GetText("TipText25"),
			LocalizationText.GetText("TipText26"),
			LocalizationText.GetText("TipText27"),
			LocalizationText.GetText("TipText28"),
			LocalizationText.GetText("TipText29"),
			LocalizationText.GetText("TipText30")
		};
	}

	private void LoadMainMenuScene()
	{
		// `Update` calls this every frame once its condition holds, so the guard is what makes the
		// work happen only once.
		if (isCallMenuSene)
			return;

        isCallMenuSene = true;
        // If the version query fails, the version falls back to the app's own version.
        // `compareString` then finds no newer version and no update popup is triggered.
        try
        {
            LoadInforUpdate();
        }
        catch (Exception)
        {
            stringVersion = Application.version;
        }
        OnInitData();
    }

    //  Load next scene
    public void LoadNextScene()
    {
        // Same branching as `OnLoadNextScene`. Cloud progress past level 1 goes to scene 2. A
        // pending first-day tutorial loads level 1 data and goes to scene 3. Anything else goes to
        // scene 2.
        if (AdsController.isDataOnCloud == 1 && AdsController.cloud_playerGameData.completedLevels > 1)
        {
            loadingDay(base.transform.root, 0, 2);
        }
        else if (TutorialController.HasTutorial("TutorialDay1"))
        {
            LoadInfoGamePlay1();
            loadingDay(base.transform.root, 0, 3);
        }
        else
        {
            loadingDay(base.transform.root, 0, 2);
        }
    }

    private void UploadFile(byte[] bytes, string fileName)
	{
		if (!downloader.IsDownloading && !downloader.IsUploading)
			downloader.UploadBytes(phpUrlForUpload, folderUrlForUpload, fileName, bytes);
	}

	private void UploadFile(string fileUrl)
	{
		if (!downloader.IsDownloading && !downloader.IsUploading)
			downloader.UploadFile(phpUrlForUpload, folderUrlForUpload, fileUrl);
	}

	/// <summary>
	/// The chain stops at the first error. Settings then come from whatever plist is available,
	/// either a saved download or the bundled resource, so the app still starts.
	/// </summary>
	private void OnError(string error)
	{
		downloader.Stop();
		saveContentPlist();
		// The first error sets the flag and later errors skip that step. Both paths mark the
		// download done, so `Update` can leave the loading screen.
		if (isLoadSceneDisconect)
		{
			isDownloadDone = true;
			return;
		}
        isLoadSceneDisconect = true;
        isDownloadDone = true;
    }

	private void OnProgress(float progress)
	{
		// Converts the 0–1 fraction to a percentage. For example, 0.42 becomes 42.
		percentage = progress * 100f;
	}

	private void OnUploadProgress(float progress)
	{
		Debug.Log("Uploading...  Please wait...");
	}

	private void OnDownloadComplete(UploadAndDownload.Data data)
	{
		// `percentage` is pinned to 100 for the finished file, then reset to 0 when the next one
		// is queued.
		percentage = 100;
		// Completion only triggers the next step. Storing the path happens in `OnSavedToDisk`.
		// Index 3 has no branch here because the plist is the last file.
		if (this.indexDownload == 1)
		{
			StartCoroutine(downloadDBPromte());
			this.percentage = 0;
		}
		else if (this.indexDownload == 2)
		{
			// With `needDownloadDB` false, nothing more is downloaded, and `OnSavedToDisk`
			// finishes the chain at index 2 instead.
			if (this.needDownloadDB)
			{
				StartCoroutine(downloadPlist());
			}

			this.percentage = 0;
		}
		
	}

	private void OnUploadComplete(string msg)
	{
	}

	private void OnSavedToDisk(string path)
	{
		// Saved-path handling for each step. The order of the checks matters: index 1 is handled
		// on its own, and indexes 2 and 3 form an if/else pair.
		if (this.indexDownload == 1)
		{
			// The path is stored before `LoadRewardConvertSushi`, so its `ConnectDB` opens the
			// file just saved rather than the local copy.
			PlayerPrefs.SetString("PATH_DATABASE1_1_2", path);
			LoadRewardConvertSushi();
		}
		if (this.indexDownload == 2)
		{
			PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", path);

			// This is the end of the chain when no plist will be fetched: settings come from the
			// saved or bundled plist and loading is marked done.
			if (!this.needDownloadDB)
			{
				saveContentPlist();
				this.isDownloadDone = true;
			}
		}
		else if (this.indexDownload == 3)
		{
			// Final step: record the plist path, copy its values into PlayerPrefs, mark done, and
			// save the remote database version read in `Awake`.
			PlayerPrefs.SetString("PATH_PLIST", path);
			saveContentPlist();
			this.isDownloadDone = true;
			PlayerPrefs.SetInt("Database_Id_1", this.remoteDBVersion);
		}
	}

	private IEnumerator downloadPlist()
	{
		// The short delay moves the next `Download` call out of the completion callback of the
		// previous one. `indexDownload` changes just before the call, so this download's events
		// see index 3.
		yield return new WaitForSeconds(0.05f);
		indexDownload = 3;
		downloader.Download("https://storage.studio.example/o/Android%2FCookIT.plist?alt=media&token=YOUR_DOWNLOAD_TOKEN", true, fromDisk, GameConstan.dataPlistName);
	}

	private IEnumerator downloadDBPromte()
	{
		yield return new WaitForSeconds(0.05f);
		// Index 2 is set before starting, so the promote database's saved and completion events
		// take the index-2 branches.
		indexDownload = 2;
		downloader.Download("https://storage.studio.example/o/Android%2FPromoteKBAndroid.db?alt=media&token=YOUR_DOWNLOAD_TOKEN", true, fromDisk, GameConstan.dataPromoteName);
	}

	private void saveContentPlist()
	{
		// Uses the downloaded plist when its recorded path exists on disk, and otherwise the plist
		// text bundled under `Resources/Raw`.
		if (System.IO.File.Exists(PlayerPrefs.GetString("PATH_PLIST")))
		{
			PlayerPrefs.SetString("KEY_CONTENT_PLIST", System.IO.File.ReadAllText(PlayerPrefs.GetString("PATH_PLIST")));
		}
		else
		{
			// Fallback for a first run or a failed download, so the keys below can still be read.
			string plistApplicationPath = "Raw/" + "KBAndroid";
			TextAsset plistString = (TextAsset)Resources.Load(plistApplicationPath, typeof(TextAsset));

			PlayerPrefs.SetString("KEY_CONTENT_PLIST", plistString.text);
		}

		// The raw text is cached in PlayerPrefs before parsing. The root must be a dictionary, or
		// the cast throws.
		Dictionary<string, object> dict = (Dictionary<string, object>)Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST")); 

		// Each entry is copied as a string under the same key name. A key missing from the plist
		// makes the dictionary indexer throw before `isCompleteDownloadPlist` is set.
		PlayerPrefs.SetString("TestMode_PN", dict["TestMode_PN"].ToString());
		PlayerPrefs.SetString("TestModeBuild", dict["TestModeBuild"].ToString());
		PlayerPrefs.SetString("TestModeVersion", dict["TestModeVersion"].ToString());

		PlayerPrefs.SetString("AdsOnPause", dict["AdsOnPause"].ToString());
		PlayerPrefs.SetString("AdsOnMenu", dict["AdsOnMenu"].ToString());

		PlayerPrefs.SetString("rateCounter1", dict["rateCounter1"].ToString());
		PlayerPrefs.SetString("rateCounter2", dict["rateCounter2"].ToString());
		PlayerPrefs.SetString("CanRate_", dict["CanRate_"].ToString());
		PlayerPrefs.SetString("RateSystem", dict["RateSystem"].ToString());
		PlayerPrefs.SetString("AdsShowEvery", dict["AdsShowEvery"].ToString());
		PlayerPrefs.SetString("SPShowEvery", dict["SPShowEvery"].ToString());
		PlayerPrefs.SetString("rateText", dict["rateText"].ToString());
		PlayerPrefs.SetString("rateTextStand", dict["rateTextStand"].ToString());
		PlayerPrefs.SetString("custom_popup_name", dict["custom_popup_name"].ToString());
		PlayerPrefs.SetString("custom_popup_text", dict["custom_popup_text"].ToString());
		PlayerPrefs.SetString("custom_popup_url", dict["custom_popup_url"].ToString());
		PlayerPrefs.SetString("custom_popup_yes", dict["custom_popup_yes"].ToString());
		PlayerPrefs.SetString("custom_popup_no", dict["custom_popup_no"].ToString());
		PlayerPrefs.SetString("CanshowCustomPopup", dict["CanshowCustomPopup"].ToString());

        PlayerPrefs.SetString("Version", dict["Version"].ToString());
        PlayerPrefs.SetString("WhatNewText", dict["WhatNewText"].ToString());
        PlayerPrefs.SetString("ComingSoonText", dict["ComingSoonText"].ToString());
        PlayerPrefs.SetString("ClickComingSoons", dict["ClickComingSoons"].ToString());
        PlayerPrefs.SetString("LableWhatNew", dict["LableWhatNew"].ToString());
        PlayerPrefs.SetString("LableComingSoon", dict["LableComingSoon"].ToString());
        PlayerPrefs.SetString("TitleComing", dict["TitleComing"].ToString());
        PlayerPrefs.SetString("ButtonText", dict["ButtonText"].ToString());
        PlayerPrefs.SetString("TitleLogo", dict["TitleLogo"].ToString());
        PlayerPrefs.SetString("LinkURL", dict["LinkURL"].ToString());
		PlayerPrefs.SetString("numberGemReward", dict["numberGemReward"].ToString());
		PlayerPrefs.SetString("numberCoinReward", dict["numberCoinReward"].ToString());
		PlayerPrefs.SetString("numberGemReward", dict["numberGemReward"].ToString());
		PlayerPrefs.SetString("numberCoinReward", dict["numberCoinReward"].ToString());

		// Set only after every key copied without throwing, so a true value means the PlayerPrefs
		// settings are complete.
		GameSetting.isCompleteDownloadPlist = true;
	}

	IEnumerator OnLoadingAnimation()
	{
		process.transform.parent.gameObject.SetActive(true);
		// The bar starts at a random 10–20% so it never shows zero. For example, 0.15 shows as
		// "15%".
		process.fillAmount = UnityEngine.Random.Range(0.1f, 0.2f);
		processtxt.text = (int)(process.fillAmount * 100) + "%";
		// Waits for the async load started in `LoadNewScene` to reach 90%, then holds activation
		// while the bar catches up.
		yield return new WaitUntil(() => loadingScene != null && loadingScene.progress >= 0.9f);
		loadingScene.allowSceneActivation = false;
		// Tweens the fill to 0.99 over half a second, refreshing the truncated percentage text on
		// each update.
		process.DOFillAmount(0.99f, 0.5f).OnUpdate(() =>
		{
			processtxt.text = (int)(process.fillAmount * 100) + "%";
		}).OnComplete(() =>
		{
            // Activation is allowed again only after the tween ends, so the new scene appears once
            // the bar reads 99%.
            loadingScene.allowSceneActivation = true;
        });
	}

	IEnumerator LoadNewScene(int time, int idScene)
	{
        yield return new WaitForSeconds(time);
        // Loads by build index, so scene numbers 2 and 3 in this file depend on the build settings
        // order.
        loadingScene = SceneManager.LoadSceneAsync(idScene);
        StartCoroutine(OnLoadingAnimation());
        // Yields one frame at a time until the load reports done. The animation coroutine runs
        // alongside it.
        while (!loadingScene.isDone)
        {
            yield return null;
        }
    }

    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
        Debug.Log("<color=red> SCENE LOAD:</color> " + nextScene);
        // Runs on this object, which `DontDestroyOnLoad` keeps, so the coroutine is not cut off by
        // the scene switch.
        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
	}

    #region LOAD DATABASE
    // Set language device on first installation
    private void OnSetDefaultLanguage()
    {
        // Maps the device language to a language code and an `IdCountry` value. Any language not
        // listed, including English, uses EN with id 0.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.German:
                LocalizationText.SetLanguage("DE");
                PlayerPrefs.SetInt("IdCountry", 1);
                break;
            case SystemLanguage.French:
                LocalizationText.SetLanguage("FR");
                PlayerPrefs.SetInt("IdCountry", 4);
                break;
            case SystemLanguage.Spanish:
                LocalizationText.SetLanguage("ES");
                PlayerPrefs.SetInt("IdCountry", 3);
                break;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                LocalizationText.SetLanguage("CN");
                PlayerPrefs.SetInt("IdCountry", 2);
                break;
            case SystemLanguage.English:
                LocalizationText.SetLanguage("EN");
                PlayerPrefs.SetInt("IdCountry", 0);
                break;
            case SystemLanguage.Italian:
                LocalizationText.SetLanguage("IT");
                PlayerPrefs.SetInt("IdCountry", 5);
                break;
            case SystemLanguage.Japanese:
                LocalizationText.SetLanguage("JA");
                PlayerPrefs.SetInt("IdCountry", 6);
                break;
            case SystemLanguage.Korean:
                LocalizationText.SetLanguage("KO");
                PlayerPrefs.SetInt("IdCountry", 7);
                break;
            case SystemLanguage.Portuguese:
                LocalizationText.SetLanguage("PT");
                PlayerPrefs.SetInt("IdCountry", 8);
                break;
            case SystemLanguage.Russian:
                LocalizationText.SetLanguage("RU");
                PlayerPrefs.SetInt("IdCountry", 9);
                break;
            default:
                LocalizationText.SetLanguage("EN");
                PlayerPrefs.SetInt("IdCountry", 0);
                break;
        }
    }

    public void ConnectDB()
    {
        try
        {

            // Outside Android the database lives next to the app data. On Android it lives in the
            // persistent data path.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // On first use the bundled database is copied out of the Android package to the chosen
            // path.
            if (!System.IO.File.Exists(path))
            {

                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                do
                {
                } while (!loadDB.isDone);

                System.IO.File.WriteAllBytes(path, loadDB.bytes);
            }

            // A downloaded database recorded in PlayerPrefs takes priority, but only if the file
            // still exists. Otherwise the local copy is opened.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
            {
                var connection = "URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2");
                _conn = new SqliteConnection(connection);
            }
            else
            {
                var connection = "URI=file:" + path;
                _conn = new SqliteConnection(connection);
            }
            _conn.Open(); //Open connection to the database.  
        }
        catch (Exception exp)
        {
            Debug.Log(exp.ToString());
        }
        finally
        {

        }

    }
    void LoadInfoGamePlay1()
    {

        GameSetting.Num_Levels = 1;
        GameSetting.Num_Class = 1;
        ConnectDB();
        string sqlQuery = "select * from GamePlayBurger where LEVEL ='1'  and Class ='1'";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Columns are read by position, so this depends on the `GamePlayBurger` column order.
            // If several rows match, the last one read wins.
            GameSetting.isFinish = _reader.GetInt32(2);
            GameSetting.TIME_LEVEL = _reader.GetInt32(4);
            GameSetting.CUS_NUM = _reader.GetInt32(5);
            GameSetting.STAR1 = _reader.GetInt32(6);
            GameSetting.TIME_CUS = (int)_reader.GetFloat(9);
            GameSetting.NUM_FOOD = _reader.GetInt32(10);
            GameSetting.FoodID1 = _reader.GetInt32(11);
            GameSetting.FoodID2 = _reader.GetInt32(12);
            GameSetting.FoodID3 = _reader.GetInt32(13);
            // Two floats from columns 7 and 8 are stored together in a new two-element array for
            // each row read.
            GameSetting.ListTimeCusRandom = new float[2];
            GameSetting.ListTimeCusRandom[0] = _reader.GetFloat(7);
            GameSetting.ListTimeCusRandom[1] = _reader.GetFloat(8);
        }
        // Called while the connection is still open, because `LoadFood1` reuses `_conn`. The
        // reader and connection are closed after it returns.
        LoadFood1(1);
        _reader.Close();
        _conn.Close();
        SetData1();
    }

    void LoadFood1(int idLevels)
    {
        IndexFood.isCall = true;
        IndexFood.listOrderFood = new List<int>();
        var sqlQuery = "select * from MenuBurger where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {

            IndexFood.maxBurger = _reader.GetInt32(3);
            IndexFood.maxBurger1 = _reader.GetInt32(4);
            IndexFood.maxBurger2 = _reader.GetInt32(5);
            IndexFood.maxBurger3 = _reader.GetInt32(6);
            IndexFood.maxBurger4 = _reader.GetInt32(7);
            IndexFood.maxBurger5 = _reader.GetInt32(8);
            IndexFood.maxCoca = _reader.GetInt32(9);
            // Columns 11–17 each hold a count for one food, and the food id is column minus 10,
            // giving 1–7. For example, column 11 = 2 and column 13 = 1 produce [1, 1, 3].
            for (int i = 11; i < 18; i++)
            {
                if (_reader.GetInt32(i) > 0)
                {
                    for (int j = 0; j < _reader.GetInt32(i); j++)
                    {
                        IndexFood.listOrderFood.Add(i - 10);
                    }
                }
            }
        }
        // A second list with the same ids, so later changes to `listOrderFood` leave this list as
        // it was built.
        IndexFood.listOrderFoodSave = new List<int>();
        for (int j = 0; j < IndexFood.listOrderFood.Count; j++)
        {
            IndexFood.listOrderFoodSave.Add(IndexFood.listOrderFood[j]);
        }
    }

    void SetData1()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 2);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 2);
        GameSetting.Square_Pan_Num = 0;
        GameSetting.Dish_Hotdog_Num = 0;
        GameSetting.MeatUp = PlayerPrefsX.GetInt("MeatUp", 1);
        GameSetting.BaconUp = PlayerPrefsX.GetInt("BaconUp", 1);
        GameSetting.BurgerUp = PlayerPrefsX.GetInt("BurgerUp", 1);
        GameSetting.TomatoUp = PlayerPrefsX.GetInt("TomatoUp", 1);
        GameSetting.CokeUp = PlayerPrefsX.GetInt("CokeUp", 1);
        GameSetting.LettuceUp = PlayerPrefsX.GetInt("LettuceUp", 1);
        GameSetting.CheeseUp = PlayerPrefsX.GetInt("CheeseUp", 1);
        GameSetting.SodaUp = PlayerPrefsX.GetInt("SodaUp", 1);
        GameSetting.TimeMeat = PlayerPrefsX.GetInt("TimeMeat", 4);
        GameSetting.TimeSoda = PlayerPrefsX.GetInt("TimeSoda", 4);
        GameSetting.NumCard = 1;

        // These values come from the plist strings saved by `saveContentPlist`. `TryParse` writes
        // 0 on failure, so each failed parse is replaced with a default below.
        bool isSuccessRatePopup1 = Int32.TryParse(PlayerPrefs.GetString("rateCounter1"), out MenuController.RateCounter1);
        bool isSuccessRatePopup2 = Int32.TryParse(PlayerPrefs.GetString("rateCounter2"), out MenuController.RateCounter2);
        bool isSuccessAdsCounter = Int32.TryParse(PlayerPrefs.GetString("AdsShowEvery"), out MenuController.AdsCounter);
        bool isSuccessSpCounter = Int32.TryParse(PlayerPrefs.GetString("SPShowEvery"), out MenuController.SPCounter);
        bool isSuccessComingSoon_Click = Int32.TryParse(PlayerPrefs.GetString("ClickComingSoons"), out MenuController.ComingSoon_Click);

        // Example: a `rateCounter1` string of "abc" or a missing key fails to parse, and
        // `RateCounter1` becomes 7.
        if (!isSuccessRatePopup1)
        {
            MenuController.RateCounter1 = 7;
        }
        if (!isSuccessRatePopup2)
        {
            MenuController.RateCounter2 = 12;
        }
        if (!isSuccessSpCounter)
        {
            MenuController.SPCounter = 4;
        }
        if (!isSuccessAdsCounter)
        {
            MenuController.AdsCounter = 5;
        }
        if (!isSuccessComingSoon_Click)
        {
            MenuController.ComingSoon_Click = 3;
        }
    }
    #endregion

    #region UPDATE VERSION

    private bool compareString(string oldVersion, string newVersion)
    {
        bool result = false;
        // Returns true only when `newVersion` is higher than `oldVersion`, comparing dot-separated
        // integer parts left to right. The first unequal part decides. Any non-numeric part makes
        // `int.Parse` throw.
        string[] oldVersionSpilits = oldVersion.Split('.');
        string[] newVersionSpilits = newVersion.Split('.');
        // Same number of parts. For example, "1.2.3" against "1.3.0": the first parts are equal,
        // then 2 < 3 gives true. Equal versions leave the result false.
        if (oldVersionSpilits.Length == newVersionSpilits.Length)
        {
            for (int i = 0; i < newVersionSpilits.Length; i++)
            {
                if (int.Parse(oldVersionSpilits[i]) > int.Parse(newVersionSpilits[i]))
                {
                    result = false;
                    break;
                }
                else
                {
                    if (int.Parse(oldVersionSpilits[i]) < int.Parse(newVersionSpilits[i]))
                    {
                        result = true;
                        break;
                    }
                }
            }
        }
        else
        {
            // Old version has fewer parts. If the shared parts are equal, the extra parts make the
            // new version count as newer. For example, "1.2" against "1.2.1" gives true.
            if (oldVersionSpilits.Length < newVersionSpilits.Length)
            {
                for (int i = 0; i < newVersionSpilits.Length; i++)
                {
                    if (i < oldVersionSpilits.Length)
                    {
                        if (int.Parse(oldVersionSpilits[i]) > int.Parse(newVersionSpilits[i]))
                        {
                            result = false;
                            break;
                        }
                        else
                        {
                            if (int.Parse(oldVersionSpilits[i]) < int.Parse(newVersionSpilits[i]))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Reached only when every shared part was equal, because any difference
                        // breaks out of the loop earlier.
                        if (!result)
                            result = true;
                    }
                }
            }
            else
            {
                // Old version has more parts, and only the new version's length is compared. For
                // example, "1.2.1" against "1.2" gives false, while "1.2.1" against "1.3" gives
                // true.
                for (int i = 0; i < newVersionSpilits.Length; i++)
                {
                    if (int.Parse(newVersionSpilits[i]) > int.Parse(oldVersionSpilits[i]))
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        if (int.Parse(newVersionSpilits[i]) < int.Parse(oldVersionSpilits[i]))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
        }
        return result;
    }

    private void LoadInforUpdate()
    {
        ConnectDB();
        // Reads content, force-update flag and version string from columns 1–3 of the `Level=1`
        // row. If several rows match, the last one wins.
        var sqlQuery = "select * from NewVersion where Level=1";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            stringContent = _reader.GetString(1);
            stringForceUpdate = _reader.GetString(2);
            stringVersion = _reader.GetString(3);
        }
        _conn.Close();
        _reader.Close();
    }

    void CheckUpdateVersion()
    {
        // Shows the update popup when the stored version is newer than the running app. Otherwise
        // it defers to `LoadMainMenuScene`, which does nothing if it has already run.
        if (compareString(Application.version, stringVersion))
        {
            popupUpdate.GetComponent<CheckVersion>().SetInfor(stringForceUpdate, stringContent);
            popupUpdate.SetActive(true);
            isUpdate = true;
            GameConstan.isWhatNewShow = true;
        }
        else
        {
            LoadMainMenuScene();
        }
    }

    public void ShowTermsOfUsePopup(string title, string content, string url)
    {
        process.transform.parent.gameObject.SetActive(false);
        // Hides the progress bar while the dialog is up. The bar is shown again only when the
        // terms are accepted.
        isTearmsOfYou = true;
        var alert = new Alert(title, content)
        .SetPositiveButton(LocalizationText.GetText("ui_192"), () =>
       {
           isTearmsOfYou = false;
           process.transform.parent.gameObject.SetActive(true);
           PlayerPrefs.SetInt("FirstInteraction", 1);
           // Setting the guard here stops `Update` from calling `LoadMainMenuScene` once the user
           // has accepted.
           isCallMenuSene = true;
            // check version
            if (compareString(Application.version, stringVersion))
            {

                popupUpdate.GetComponent<CheckVersion>().SetInfor(stringForceUpdate, stringContent);
                popupUpdate.SetActive(true);
                isUpdate = true;
                GameConstan.isWhatNewShow = true;
            }
            else
            {
                OnShowCustomerPopup();
            }
           

       })
    .SetNegativeButton(LocalizationText.GetText("ui_191"), () =>
    {
        Application.OpenURL(url);
        // Declining opens the link and shows the same dialog again, so the flow continues only
        // through acceptance.
        ShowTermsOfUsePopup(title, content, url);
    });

        // On Android the dialog cannot be dismissed with Back or an outside tap, so a button
        // choice is required.
        var androidOptions = new AlertAndroidOptions()
        {
            Cancelable = false,
        };
        alert.AddOptions(androidOptions).Show();
    }
    #endregion

    #region CUSTOMER POPUP

    public void OnInitData()
    {
        OnLoadNextScene();
    }

    private bool NeedUpdateVersion()
    {
        return compareString(Application.version, stringVersion);
    }

    private bool NeedCustomerPopup()
    {
        string canShowCustomerPopup = PlayerPrefs.GetString("CanshowCustomPopup");
        bool showCustomerPopupInday = PlayerPrefs.HasKey("ShowCustomPopUpInday");
        // True only when the plist enables the popup with the exact string "YES" and the
        // shown-marker key has never been written.
        return canShowCustomerPopup == "YES" && !showCustomerPopupInday;
    }

    private void OnShowUpdateVersion()
    {
        showUpdateVersion = true;
        // Fills the update popup with the force-update flag and content read by `LoadInforUpdate`.
        updateVersion.SetInfor(stringForceUpdate, stringContent);
        updateVersion.gameObject.SetActive(true);
        GameConstan.isWhatNewShow = true;
    }

    private void OnShowTermOfUse()
    {
        ShowTermsAndroid();
    }

    private void ShowTermsIOS()
    {
        showTermOfUse = true;
        process.transform.parent.gameObject.SetActive(false);
        var alert = new Alert(LocalizationText.GetText("ui_189"),
            LocalizationText.GetText("ui_190"))
        .SetPositiveButton(LocalizationText.GetText("ui_191"), () =>
        {
            Application.OpenURL("https://www.studio.example/privacy-policy");
            OnShowTermOfUse();
        })
        .SetNegativeButton(LocalizationText.GetText("ui_192"), () =>
        {
            process.transform.parent.gameObject.SetActive(true);
            PlayerPrefs.SetInt("FirstInteraction", 1);
            OnInitData();
        });

        var androidOptions = new AlertAndroidOptions()
        {
            Cancelable = false,
        };
        alert.AddOptions(androidOptions).Show();
    }

    private void ShowTermsAndroid()
    {
        showTermOfUse = true;
        process.transform.parent.gameObject.SetActive(false);
        var alert = new Alert(LocalizationText.GetText("ui_189"),
            LocalizationText.GetText("ui_190"))
        .SetPositiveButton(LocalizationText.GetText("ui_192"), () =>
        {
            process.transform.parent.gameObject.SetActive(true);
            PlayerPrefs.SetInt("FirstInteraction", 1);
            OnInitData();
        }
       )
    .SetNegativeButton(LocalizationText.GetText("ui_191"), () =>
    {
        Application.OpenURL("https://www.studio.example/privacy-policy");
        OnShowTermOfUse();
    });

        var androidOptions = new AlertAndroidOptions()
        {
            Cancelable = false,
        };
        alert.AddOptions(androidOptions).Show();
    }

    private void OnShowCustomerPopup()
    {
        showCustomerPopup = true;
        var customName = PlayerPrefs.GetString("custom_popup_name");
        var customText = PlayerPrefs.GetString("custom_popup_text");
        var customUrl = PlayerPrefs.GetString("custom_popup_url");

        var customPopupNo = PlayerPrefs.GetString("custom_popup_no");
        var customPopupYes = PlayerPrefs.GetString("custom_popup_yes");
        var alert = new Alert(customName, customText)
        .SetPositiveButton(customPopupNo, () =>
        {
            process.transform.parent.gameObject.SetActive(true);
            OnLoadNextScene();
        })
        .SetNegativeButton(customPopupYes, () =>
        {

            process.transform.parent.gameObject.SetActive(true);
            Application.OpenURL(customUrl);
            OnLoadNextScene();
            // Only key presence is checked in `NeedCustomerPopup`, so after this the popup is not
            // offered again.
            PlayerPrefs.SetInt("ShowCustomPopUpInday", 1);
        });

        var androidOptions = new AlertAndroidOptions()
        {
            Cancelable = false,
        };
        alert.AddOptions(androidOptions).SetOnDismiss(() =>
        {
            Debug.LogError("SetOnDismiss");
        }).Show();
    }

    #region LOAD NEXT SCENE

    /// <summary>
    /// Scene 2 is used when cloud data reports more than one completed level, or when no first-day
    /// tutorial is pending. Otherwise level 1 data is loaded before going to scene 3.
    /// </summary>
    public void OnLoadNextScene()
    {
        if (AdsController.isDataOnCloud == 1 && AdsController.cloud_playerGameData.completedLevels > 1)
        {
            loadingDay(base.transform.root, 0, 2);
        }
        else if (TutorialController.HasTutorial("TutorialDay1"))
        {
            LoadInfoGamePlay1();
            loadingDay(base.transform.root, 0, 3);
        }
        else
        {
            loadingDay(base.transform.root, 0, 2);
        }
    }

    #endregion

    #endregion

    #region Load Reward
    private void LoadRewardConvertSushi()
    {
        // Opens whichever database `ConnectDB` chooses, which is the just-saved download when this
        // runs from `OnSavedToDisk`. It reads the coin, gem and unlock prices from `GameConstant`.
        ConnectDB();
        var sqlQuery = "select * from GameConstant where Level=1";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            UIRewardSushi.NumCoin = _reader.GetInt32(1);
            UIRewardSushi.NumGem = _reader.GetInt32(2);
            SupportEndless.PriceUnlock = _reader.GetInt32(3);
            SupportEndless.PriceCoinUnlock = _reader.GetInt32(4);
        }
        _conn.Close();
        _reader.Close();
    }
    #endregion
    #endregion
}
