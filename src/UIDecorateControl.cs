/*
 * Runs a restaurant decoration screen's UI, picking the restaurant from the first non-null
 * food-manager singleton in each method's if-else chain. That choice sets the PlayerPrefs claim
 * key, the decoration-level divisor, the upgrade scene index and the GiftBoxDecorate row that is
 * read. OnEnable resets GameSetting's percent counters and publishes this object through the
 * static instace field. Start then lays out the buttons, shows the top-bar box if its claim flag
 * is still zero, computes the progress fill, resolves idRestaurant and reads reward counts from
 * SQLite. Once the fill reaches 1 the box can be clicked, and ClickBoxTopBar stores the claim flag
 * and passes those counts to a spawned reward effect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Data;
using Mono.Data.Sqlite;
using System.IO;
using GameSupport;
using UnityEngine.UI;

public class UIDecorateControl : MonoBehaviour
{
	/// <summary>
	/// The connection is opened by ConnectDB and closed again at the end of LoadGiftBox, and each
	/// ConnectDB call replaces it.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	/// <summary>
	/// Assigned in OnEnable, so it refers to the most recently enabled instance.
	/// </summary>
	public static UIDecorateControl instace;

	public GameObject topBar;
	public GameObject btnPause;
	public GameObject boostItem;
	public GameObject btnMap;
	public GameObject btnUpgrade;
	public GameObject objProcess;
	public Image imgProcess;
	/// <summary>
	/// Decoration level divided by that restaurant's maximum level; for example, level 6 with a
	/// maximum of 15 gives 0.4.
	/// </summary>
	float percentDecorate = 0;
	public Image imgBox;
	private string path = string.Empty;

	/// <summary>
	/// These reward counts are filled by LoadGiftBox from columns 1 to 9 of the GiftBoxDecorate row
	/// and stay 0 if no row matches.
	/// </summary>
	private int NumCoin;
	private int NumGem;
	private int NumLollipop;
	private int NumIce;
	private int NumServer;
	private int NumX2;
	private int NumPan;
	private int NumTime;
	private int NumHeart;

	[SerializeField]
	private GameObject
		boxTopBar;
	[SerializeField]
	private Text
		txtPercent;

	public GameObject BarCoinGem;
	public Text txtPercentCoin;
	public Text txtPercentGem;

	public GameObject menu;

	public Image _leftCounter;
	public Image _rightCounter;
	public Image _table;
	public Image _flower;
	public Image _machine;

 /// <summary>
 /// This is the query parameter for LoadGiftBox, so Start must set it before calling LoadGiftBox;
 /// it stays at 1 when no manager instance exists.
 /// </summary>
 private int idRestaurant = 1; //1burger,2cake,3susi,4mexican,5donut,6subway,7pizza,8seafood,9cream
	void OnEnable()
	{
		instace = this;
		// Reset on every enable, so the percentages UpdatePercent shows begin from zero on this
		// screen.
		GameSetting.isLockAddPercent = false;
		GameSetting.PercentTotalCoin = 0;
		GameSetting.PercentTotalWisk = 0;
		GameSetting.WiskEarnDecorate = 0;
		GameSetting.countAddPercent = 0;
		// Giving offsetMax and offsetMin the same value makes the rect exactly span its anchors,
		// shifted by (-40, 105). This applies only to non-iPad screens above 1900 pixels on either
		// side.
		if (!GameSetting.ScreenIpad()) {
			if(Screen.width>1900 || Screen.height > 1900) {
				boostItem.GetComponent<RectTransform> ().offsetMax = new Vector2 (-40, 105);
				boostItem.GetComponent<RectTransform> ().offsetMin = new Vector2 (-40, 105);
			}
		}
	}

	void Start ()
	{

		if(GameSetting.isDecorate)
		{ 
		// RecomentDecorate.SetKeyNewDay is called only when the TutorialDecorate key exists.
		if (PlayerPrefs.HasKey ("TutorialDecorate"))
			RecomentDecorate.SetKeyNewDay ();
         if (GameSetting.ScreenIpad ()) {
			BarCoinGem.transform.localPosition = new Vector3 (0, 100, 1);
			btnMap.transform.localPosition = new Vector3 (500, 105, 1);
			btnUpgrade.transform.localPosition = new Vector3 (-500, 105, 1);
		} else {
			BarCoinGem.transform.localPosition = new Vector3 (0, 0, 1);
		}

		BarCoinGem.SetActive (true);

		topBar.SetActive (false);
		btnPause.SetActive (false);
		boostItem.SetActive (false);
		objProcess.SetActive (true);
		btnMap.SetActive (true);
		btnUpgrade.SetActive (true);
			// In each branch the box is shown while the claim flag reads 0, and a missing key also
			// reads 0.
			if (FoodManage.instance) {//burger
				if (PlayerPrefs.GetInt ("KEY_CLAIM_BURGER") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManager8.intance) {//cake
				if (PlayerPrefs.GetInt ("KEY_CLAIM_CAKE") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManage4.instance) {//susi
				menu.SetActive (false);
				if (PlayerPrefs.GetInt ("KEY_CLAIM_SUSHI") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManage1.instance) {//mexican
				if (PlayerPrefs.GetInt ("KEY_CLAIM_MEXICAN") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManage2.instance) {//donut
				if (PlayerPrefs.GetInt ("KEY_CLAIM_DONUT") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManager7.intance) {//subway
				if (PlayerPrefs.GetInt ("KEY_CLAIM_SUBWAY") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManager6.instance) {//pizza
				if (PlayerPrefs.GetInt ("KEY_CLAIM_PIZZA") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManager5.instance) {//seafood
				if (PlayerPrefs.GetInt ("KEY_CLAIM_SEAFOOD") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			} else if (FoodManager9.instance) {//cream
				if (PlayerPrefs.GetInt ("KEY_CLAIM_CREAM") != 0)
					boxTopBar.SetActive (false);
				else
					boxTopBar.SetActive (true);
			}
		}
		else{
			BarCoinGem.SetActive (false);
		}
		
		// Starts as not clickable; UpdateStatusProcess on the next line turns raycastTarget back
		// on if the fill is full.
		boxTopBar.GetComponent<Image> ().raycastTarget = false;
		UpdateStatusProcess ();
		if (FoodManage.instance)//burger
			idRestaurant = 1;
		else if (FoodManager8.intance)//cake
			idRestaurant = 2;
		
		else if (FoodManage4.instance)//susi
			idRestaurant = 3;
	  else if (FoodManage1.instance)//mexican
		 idRestaurant = 4;
	 else if (FoodManage2.instance)//donut
		 idRestaurant = 5;
	 else if (FoodManager7.intance)//subway
		 idRestaurant = 6;
	 else if (FoodManager6.instance)//pizza
		 idRestaurant = 7;
	 else if (FoodManager5.instance)//seafood
		 idRestaurant = 8;
	  else if (FoodManager9.instance)//cream
		 idRestaurant = 9;
   
		  // This must come after the idRestaurant chain above, because the query filters on that
		  // field.
		  LoadGiftBox ();

		UpdatePercent ();
		// Hides the menu in endless mode even when GameSetting.isDecorate is false.
		if (GameSetting.isEndlessLv && FoodManage4.instance)//susi
			menu.SetActive (false);

	}
	/// <summary>
	/// For example, a PercentTotalCoin of 5 shows "+5%".
	/// </summary>
	public void UpdatePercent (){
	txtPercentCoin.text="+"+ GameSetting.PercentTotalCoin + "%";
	txtPercentGem.text="+"+ GameSetting.PercentTotalWisk + "%";
	}
	/// <summary>
	/// Does nothing during the tutorial; otherwise it loads scene index 2 through loadingDay.
	/// </summary>
	public void ClickBackMap ()
	{
		if (TutorialDecorate.isTutorial)
			return;
		SoundManager.instance.SoundButtonClick ();
		loadingDay (transform.root, 0, 2);
	}

	/// <summary>
	/// Each branch loads an even scene index from 4 to 20, and the indices do not follow the chain
	/// order; for example, the FoodManage4 branch loads 14 while FoodManage1 loads 8.
	/// </summary>
	public void ClickBtnUpgrade ()
	{
		if (TutorialDecorate.isTutorial)
			return;
		SoundManager.instance.SoundButtonClick ();
		if (FoodManage.instance) {//burger
			loadingDay (transform.root, 0, 4);
		} else if (FoodManager8.intance) {//cake
			loadingDay (transform.root, 0, 6);
		} else if (FoodManage4.instance) {//susi
			loadingDay (transform.root, 0, 14);
		} else if (FoodManage1.instance) {//mexican
			loadingDay (transform.root, 0, 8);
		} else if (FoodManage2.instance) {//donut
			loadingDay (transform.root, 0, 10);
		} else if (FoodManager7.intance) {//subway
			loadingDay (transform.root, 0, 12);
		} else if (FoodManager6.instance) {//pizza
			loadingDay (transform.root, 0, 16);
		} else if (FoodManager5.instance) {//seafood
			loadingDay (transform.root, 0, 18);
		} else if (FoodManager9.instance) {//cream
			loadingDay (transform.root, 0, 20);
		}
	}

	/// <summary>
	/// Passes the scene index to GameSupportUI.OnLoadNextScene.
	/// </summary>
	public void loadingDay (Transform transform, int timeAnimation, int nextScene)
	{
		GameSupportUI.OnLoadNextScene (nextScene);
	}

	/// <summary>
	/// Does nothing until the fill reaches 1, the same condition that enables raycastTarget. The
	/// back key stays locked until CloseReward runs through the effect's claim callback.
	/// </summary>
	public void ClickBoxTopBar ()
	{
		if (imgProcess.fillAmount < 1)
			return;
		DataManager.OnLockBackKey ();
		boxTopBar.SetActive (false);
		// Storing 1 makes Start hide the box on later visits to this restaurant.
		if (FoodManage.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_BURGER", 1);
		} else if (FoodManage1.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_MEXICAN", 1);
		} else if (FoodManage2.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_DONUT", 1);
		} else if (FoodManage4.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_SUSHI", 1);
		} else if (FoodManager5.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_SEAFOOD", 1);
		} else if (FoodManager6.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_PIZZA", 1);
		} else if (FoodManager7.intance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_SUBWAY", 1);
		} else if (FoodManager8.intance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_CAKE", 1);
		} else if (FoodManager9.instance) {
			PlayerPrefs.SetInt ("KEY_CLAIM_CREAM", 1);
		}
		ModelReward _moder = new ModelReward ();
		_moder.coin = NumCoin;
		_moder.whisk = NumGem;
		_moder.boostIce = NumIce;
		_moder.boostCake = NumLollipop;
		_moder.boostServe = NumServer;
		_moder.boostPan = NumPan;
		_moder.boostX2 = NumX2;
		_moder.boostTime = NumTime;
		// The heart count is converted to seconds; for example, 2 becomes 7200.
		_moder.infiniteHeart = NumHeart * 3600;
		// Kept in the box field so CloseReward can destroy this instance.
		box = Instantiate (boxDecorateFull.gameObject) as GameObject;
		box.transform.parent = transform;
		box.transform.localScale = Vector3.one;
		box.transform.localPosition = new Vector2 (0, -319);
		box.SetActive (true);
		box.GetComponent<UIEffectHandle> ().OnStartEffect (_moder, 4, null, false);
		// CloseReward is registered as the claim callback, which destroys the popup and unlocks
		// the back key.
		box.GetComponent<UIEffectHandle> ().callBackClaim = CloseReward;
		boxTopBar.SetActive (false);

	}

	public void CloseReward ()
	{
		Destroy (box);
		DataManager.OnUnlockBackKey ();
	}

	/// <summary>
	/// Places a loading prefab under the object named "Canvas" and waits the given number of
	/// seconds. It then starts the async scene load and hands the AsyncOperation to the child
	/// LoadingAnimation, and the coroutine ends when the load is done.
	/// </summary>
	IEnumerator LoadNewScene (int time, int idScene)
	{
		GameObject bfr = Instantiate (Resources.Load ("Prefab/loading")) as GameObject;
		bfr.transform.parent = GameObject.Find ("Canvas").transform;
		bfr.transform.localPosition = Vector3.zero;
		bfr.transform.localScale = Vector3.one;
		yield return new WaitForSeconds (time);
		AsyncOperation async = SceneManager.LoadSceneAsync (idScene);
		bfr.GetComponentInChildren<LoadingAnimation> ().async = async;
		while (!async.isDone) {
			yield return null;
		}
	}

	/// <summary>
	/// The maximum level is 12 for DecorateDonutData and 15 for all others. The text truncates the
	/// percentage; for example, level 7 of 15 is 0.466 and shows "46%". A full fill makes the box
	/// clickable for ClickBoxTopBar.
	/// </summary>
	public void UpdateStatusProcess ()
	{
		if (FoodManage.instance) {
			percentDecorate = (float)DecorateBurgerData.GetLevelDecorate () / 15;
		} else if (FoodManager8.intance) {
			percentDecorate = (float)DecorateCakeData.GetLevelDecorate () / 15;
		} else if (FoodManage4.instance) {
			percentDecorate = (float)DecorateSushiData.GetLevelDecorate () / 15;
		} else if (FoodManage1.instance) {
			percentDecorate = (float)DecorateMexicanData.GetLevelDecorate () / 15;
		} else if (FoodManage2.instance) {
			percentDecorate = (float)DecorateDonutData.GetLevelDecorate () / 12;
		} else if (FoodManager7.intance) {
			percentDecorate = (float)DecorateSubwayData.GetLevelDecorate () / 15;
		} else if (FoodManager6.instance) {
			percentDecorate = (float)DecoratePizzaData.GetLevelDecorate () / 15;
		} else if (FoodManager5.instance) {
			percentDecorate = (float)DecorateSeafoodData.GetLevelDecorate () / 15;
		} else if (FoodManager9.instance) {
			percentDecorate = (float)DecorateCreamData.GetLevelDecorate () / 15;
		}
		txtPercent.text = ((int)(percentDecorate * 100)).ToString () + "%";
		imgProcess.fillAmount = percentDecorate;
		if (imgProcess.fillAmount < 1) {
			boxTopBar.GetComponent<Image> ().raycastTarget = false;
		} else {
			boxTopBar.GetComponent<Image> ().raycastTarget = true;
		}
	}

	/// <summary>
	/// Uses the same per-restaurant maximums as UpdateStatusProcess, so the result is between 0 and
	/// 9.
	/// </summary>
	public static int OnGetTotalDecorateDone(){
		int total = 0;
		if (DecorateBurgerData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateCakeData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateSushiData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateMexicanData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateDonutData.GetLevelDecorate () >= 12)
			total++;
		if (DecorateSubwayData.GetLevelDecorate () >= 15)
			total++;
		if (DecoratePizzaData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateSeafoodData.GetLevelDecorate () >= 15)
			total++;
		if (DecorateCreamData.GetLevelDecorate () >= 15)
			total++;
		return total;
	}


	/**
     * Connect Database
     */

	private void ConnectDB ()
	{
		try {
			// Android builds keep the database under persistentDataPath, and other platforms use
			// dataPath.
			if (Application.platform != RuntimePlatform.Android) {
				path = Application.dataPath + "/" + GameConstan.dataName;
			} else {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			// When the file is missing, it is copied from the jar URI inside the package; the
			// empty loop blocks until the request is done, and then the bytes are written to path.
			if (!File.Exists (path)) {
				WWW loadDB = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);           
      while (!loadDB.isDone) {
				}
				File.WriteAllBytes (path, loadDB.bytes);
			}


			// A database path stored under this PlayerPrefs key takes precedence over path when
			// that file exists.
			if (PlayerPrefs.HasKey ("PATH_DATABASE1_1_2") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))) {
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1_1_2"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}
			_conn.Open ();
		} catch (System.Exception ex) {
			Debug.Log (ex);
		}
	}
	private void LoadGiftBox ()
	{
		ConnectDB ();
		// If several rows match, the last one read wins, because each loop pass overwrites the
		// counts.
		var queryString = "select * from GiftBoxDecorate where IdRestaurant=@idRestaurant";
		_cmd = new SqliteCommand (queryString, _conn);
		_cmd.Parameters.AddWithValue ("@idRestaurant", idRestaurant);
		_reader = _cmd.ExecuteReader ();
		while (_reader.Read ()) {
			NumCoin = _reader.GetInt32 (1);
			NumGem = _reader.GetInt32 (2);
			NumIce = _reader.GetInt32 (3);
			NumLollipop = _reader.GetInt32 (4);
			NumServer = _reader.GetInt32 (5);
			NumPan = _reader.GetInt32 (6);
			NumX2 = _reader.GetInt32 (7);
			NumTime = _reader.GetInt32 (8);
			NumHeart = _reader.GetInt32 (9);
		}
		_reader.Close ();
		_conn.Close ();
	}
private GameObject box;
public UIEffectHandle boxDecorateFull;
	#region effect_decorate
	public OpenDecorateDone _effect_decorate;
	/// <summary>
	/// The type is set before activation, so it is already in place when the object's enable
	/// callbacks run.
	/// </summary>
	public void RunEffectDecorateDone (Decorate_Type _type)
	{
		_effect_decorate._type_decorate = _type;
		_effect_decorate.gameObject.SetActive (true);
	}
	#endregion
}
