/*
 * A Unity UI component for one upgradeable kitchen item. On Start it reads the item's current
 * level from GameSetting, which most types first sync with PlayerPrefs, and shows the sprite for
 * that level. Below the top level it queries the SQLite UpgradeSubway table for the next rank's
 * coin price, gem price, unlock level and recommendation flag, then tints the price box by whether
 * the player's open level and coins plus convertible gems cover it. The fields price, priceGem,
 * levelUnlock, indexRecoment and _nameItem are written by LoadInfo and read by the status checks,
 * the click handler and the upgrade popup, so LoadInfo must run before them. A click fills the
 * SetInforProduct7 popup with current and next values through ShowInfo, and ShowConvertPopup
 * handles paying a coin shortfall with gems.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.IO;


/// <summary>
/// Each Product_Type7 case in Start, OnShowPopupUpgrade and GetNameItem repeats one pattern over a
/// different level setting and sprite array.
/// </summary>
public class DragProductUpgrade7 : MonoBehaviour {

	/// <summary>
	/// Popup driven by ShowConvertPopup, which shows the coin price and gem cost and sets the
	/// confirm action.
	/// </summary>
	public UIPopupNotEnough	uiPopupNotEnough;
	
	/// <summary>
	/// Each level array is used the same way: Start activates element level-1 among indices 0 to 2,
	/// and activates element 4 when the level has reached the top (3 or more).
	/// </summary>
	[SerializeField] private GameObject[] SubwayPan;
	[SerializeField] private GameObject[] DonutPan;
	[SerializeField] private GameObject[] SubwayDish;
	[SerializeField] private GameObject[] DonutDish;
	[SerializeField] private GameObject[] Bun;
	[SerializeField] private GameObject[] Donut;
	[SerializeField] private GameObject[] Salads;
	[SerializeField] private GameObject[] Meat;
	[SerializeField] private GameObject[] Coke;
	[SerializeField] private GameObject[] ColaMachine;
	[SerializeField] private GameObject[] Cheese;
	[SerializeField] private GameObject[] TomatoLv;
	[SerializeField] private GameObject[] SoupMachine;
	[SerializeField] private GameObject[] Soup;

	/// <summary>
	/// Hidden once GameConstan.GetLevelOpen() reaches levelUnlock.
	/// </summary>
	[SerializeField] private GameObject iconLock;
	/// <summary>
	/// Overwritten by LoadInfo from column 3 of the upgrade row, so the Inspector value matters
	/// only for items already at the top level.
	/// </summary>
	public int levelUnlock;
	/// <summary>
	/// Set by Start and updateState from the level check; ClickButton shows the info popup instead
	/// of the upgrade popup while this is false.
	/// </summary>
	public bool unlock;
	/// <summary>
	/// LoadInfo writes column 4 here, but every branch of Start then replaces it with a localized
	/// text, so the localized name is what the popups show.
	/// </summary>
	private string _nameItem;
	
	public GameObject popupInfo;
	public int idProduct;
	/// <summary>
	/// Chosen in ConnectDB on every call; it is not cached between queries.
	/// </summary>
	private string path = string.Empty;
	/// <summary>
	/// The connection, command and reader are recreated for each query by LoadInfo and ShowInfo and
	/// closed again at their end.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	
	/// <summary>
	/// Single-currency price label; LoadInfo writes the next rank's coin price into it.
	/// </summary>
	public Text txtPrice;
	
	/// <summary>
	/// Popup comparison labels. For SubwayPan, DonutPan, ColaMachine and SoupMachine, txt1 and txt2
	/// hold level numbers and txt3 and txt4 hold database values; for the other types, txt1 and
	/// txt2 hold the database values.
	/// </summary>
	public Text txt1;
	public Text txt2;
	public Text txt3;
	public Text txt4;
	public Text txtPriceCoin;
	public Text txtPriceGem;
	
	/// <summary>
	/// objPrice shows coins only and objPriceAll shows coins plus gems; at the top level both are
	/// hidden.
	/// </summary>
	public GameObject objPrice;
	public GameObject objPriceAll;
	
	/// <summary>
	/// Badge shown only when the loaded row's indexRecoment is 1.
	/// </summary>
	public GameObject recoment;
	/// <summary>
	/// Assigned in OnShowPopupUpgrade. The confirm callback in ShowConvertPopup calls Upgrade on
	/// it, so the popup has to be opened first.
	/// </summary>
	private SetInforProduct7 infoProduct;
	
	/// <summary>
	/// Selects the branch taken in Start and OnShowPopupUpgrade.
	/// </summary>
	public Product_Type7 _type7;
	

	
	
	/// <summary>
	/// Opens _conn on the game database. Off Android the file sits next to the game data. On
	/// Android it lives in persistent storage and is copied once from the APK's assets through a
	/// jar URL, because SQLite cannot open a file packed inside the APK. Errors are only logged, so
	/// callers go on to use whatever _conn holds.
	/// </summary>
	public void ConnectDB(){
		try
		{
			if(Application.platform != RuntimePlatform.Android){
				path = Application.dataPath + "/"+ GameConstan.dataName;
			}
			else{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}

			
			// The copy runs only when the file is missing. The empty loop blocks the calling
			// thread until WWW has finished reading the packed asset.
			if (!File.Exists(path))
			{
				WWW localFile = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				
				while (!localFile.isDone) {}
				File.WriteAllBytes(path, localFile.bytes);
			}
			
			// A database path saved in PlayerPrefs takes precedence, but only while that file
			// still exists; otherwise the platform path above is used.
			if (PlayerPrefs.HasKey ("PATH_DATABASE1_1_2") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE1_1_2"))) {
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE1_1_2"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}

			// LoadInfo and ShowInfo close this connection after each query, so every query
			// reconnects here.
			_conn.Open();
		}
		catch (System.Exception e)
		{
			// The exception is swallowed after logging, and the following query then runs against
			// the unopened or previous connection.
			Debug.Log(e.ToString());
		}

	}
	public UnityEngine.UI.Image[] ListTray;
	public UnityEngine.UI.Image coinIcon;
	public GameObject iconBest;
	/// <summary>
	/// Runs each time the object is enabled. Every tray gets the "tray" sprite, and the tray at
	/// index 3 is then switched to "tray2".
	/// </summary>
	void OnEnable ()
	{
		for (int i = 0; i < ListTray.Length; i++) {

			ListTray [i].sprite = LoadImage ("tray");
			if (i == 3) {
				ListTray [i].sprite = LoadImage("tray2");
			}
		}

	}
	/// <summary>
	/// Disabled in the locked branches of Start and updateState.
	/// </summary>
	public AnimationButton animate;
	/// <summary>
	/// Builds the item view for _type7. Example: with Round_Pan_Num 2, SubwayPan[1] is shown with
	/// sprite "oven2" and LoadInfo reads rank 3. With 4, the clamp shows the third pan, and because
	/// 4 is not below 3 the top-level element 4 is activated and the price is hidden.
	/// </summary>
	void Start () {

		switch (_type7) {
		case Product_Type7.SubwayPan:
			// A stored level of 4 is clamped to 3 so that the loop below, which only covers
			// indices 0 to 2, still shows the last pan.
			int dishBugger = GameSetting.Round_Pan_Num;
			if(dishBugger == 4){
				dishBugger = 3;
			}
			
			for(int i = 0; i < 3; i++){
				if(i == dishBugger - 1){
					SubwayPan[i].SetActive(true);
					SubwayPan[i].GetComponent<Image>().sprite = LoadImage("oven" + (i+1).ToString());
				}
				else{
					SubwayPan[i].SetActive(false);
				}
			}
			
			// Level 3 is the top rank; below it, the next rank (level + 1) is loaded to price the
			// upgrade.
			if(GameSetting.Round_Pan_Num < 3){
				
				LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
				// A nonzero gem price switches to the combined coin and gem display.
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				SubwayPan[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText ("973");
			break;
		case Product_Type7.DonutPan:
			
			// PlayerPrefs sync used by most types: on the first run the GameSetting value is
			// saved, and on later runs the saved value is loaded back into GameSetting. SubwayPan
			// and SubwayDish read GameSetting directly.
			if (!PlayerPrefs.HasKey ("DonutPan7")) {
				PlayerPrefs.SetInt ("DonutPan7", GameSetting.Square_Pan_Num);
			} else {
				GameSetting.Square_Pan_Num = PlayerPrefs.GetInt ("DonutPan7");
			}
			int lv = GameSetting.Square_Pan_Num;

			// With lv 0, no pan matches i == lv - 1, so all three stay hidden.
			for (int i = 0; i < 3; i++) {
				if(i == lv - 1){
					DonutPan[i].SetActive(true);
					DonutPan[i].GetComponent<Image>().sprite = LoadImage("panDonut" + lv);
				}else{
					DonutPan[i].SetActive(false);
				}
			}
			if(GameSetting.Square_Pan_Num < 3){
				
				LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				DonutPan[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText ("972");
			break;
		case Product_Type7.SubwayDish:
			int dishBug = GameSetting.Dish_Bugger_Num;
			if(dishBug == 4){
				dishBug = 3;
			}
			
			for(int i = 0; i < 3; i++){
				if(i == dishBug - 1){
					SubwayDish[i].SetActive(true);

					// Every child image of the active dish gets the same "dish-subway" sprite.
					for(int j = 0; j < SubwayDish[i].transform.childCount; j++){
						SubwayDish[i].transform.GetChild(j).GetComponent<Image>().sprite = LoadImage("dish-subway");
					}
				}
				else{
					SubwayDish[i].SetActive(false);
				}
			}
			if(GameSetting.Dish_Bugger_Num < 3){
				LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				SubwayDish[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("item66");
			break;
		case Product_Type7.DonutDish:
			if (!PlayerPrefs.HasKey ("DishDonut7")) {
				PlayerPrefs.SetInt ("DishDonut7", GameSetting.Dish_Hotdog_Num);
			} else {
				GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt ("DishDonut7");
			}
			int level = GameSetting.Dish_Hotdog_Num;
			
			// Unlike the other types, dishes stack: with level 2, dishes 0 and 1 are both active.
			for(int i = 0; i < 3; i++){
				if(i < level){
					DonutDish[i].SetActive(true);
					DonutDish[i].GetComponent<Image>().sprite = LoadImage("dish-donut");
				}else{
					DonutDish[i].SetActive(false);
				}
			}
			if(GameSetting.Dish_Hotdog_Num < 3){
				LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				DonutDish[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("item70");
			break;
		case Product_Type7.Bun:
			if (!PlayerPrefs.HasKey ("Bun7Up")) {
				PlayerPrefs.SetInt ("Bun7Up", GameSetting.Bun7Up);
			} else {
				GameSetting.Bun7Up = PlayerPrefs.GetInt ("Bun7Up");
			}
			int level9 = GameSetting.Bun7Up;
			
			for(int i = 0; i < 3; i++){
				if(i == level9 - 1){
					Bun[i].SetActive(true);
					Bun[i].GetComponent<Image>().sprite = LoadImage("btnBun" + (i+1).ToString());
				}else{
					Bun[i].SetActive(false);
				}
			}

			if(GameSetting.Bun7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Bun7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Bun[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText ("item67");
			break;
		case Product_Type7.Donut:
			if (!PlayerPrefs.HasKey ("Donut7Up")) {
				PlayerPrefs.SetInt ("Donut7Up", GameSetting.Donut7Up);
			} else {
				GameSetting.Donut7Up = PlayerPrefs.GetInt ("Donut7Up");
			}
			int le = GameSetting.Donut7Up;
			
			for(int i = 0; i < 3; i++){
				if(i == le - 1){
					Donut[i].SetActive(true);
					Donut[i].GetComponent<Image>().sprite = LoadImage("btnDonut" + le);
				}else{
					Donut[i].SetActive(false);
				}
			}
			
			if(GameSetting.Donut7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Donut7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Donut[4].SetActive(true);
			}
			_nameItem = LocalizationText.GetText ("969");
			break;
		case Product_Type7.Salad:
			if (!PlayerPrefs.HasKey ("Salad7Up")) {
				PlayerPrefs.SetInt ("Salad7Up", GameSetting.Salad7Up);
			} else {
				GameSetting.Salad7Up = PlayerPrefs.GetInt ("Salad7Up");
			}
			int level2 = GameSetting.Salad7Up;

			for(int i = 0; i < 3; i++){
				if(i == level2 - 1){
					Salads[i].SetActive(true);
					Salads[i].GetComponent<Image>().sprite = LoadImage("btnSalad" + (i+1).ToString());
				}else{
					Salads[i].SetActive(false);
				}
			}

			if(GameSetting.Salad7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Salad7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Salads[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("965");
			break;
		case Product_Type7.Meat:
			if (!PlayerPrefs.HasKey ("Meat7Up")) {
				PlayerPrefs.SetInt ("Meat7Up", GameSetting.Meat7Up);
			} else {
				GameSetting.Meat7Up = PlayerPrefs.GetInt ("Meat7Up");
			}
			int level4 = GameSetting.Meat7Up;

			for(int i = 0; i < 3; i++){
				if(i == level4 - 1){
					Meat[i].SetActive(true);
					Meat[i].GetComponent<Image>().sprite = LoadImage("btnMeat" + (i+1).ToString());
				}else{
					Meat[i].SetActive(false);
				}
			}
			if(GameSetting.Meat7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Meat7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Meat[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("967");
			break;
		case Product_Type7.Cola:
			if (!PlayerPrefs.HasKey ("Soda7Up")) {
				PlayerPrefs.SetInt ("Soda7Up", GameSetting.Soda7Up);
			} else {
				GameSetting.Soda7Up = PlayerPrefs.GetInt ("Soda7Up");
			}
			int level5 = GameSetting.Soda7Up;

			for(int i = 0; i < 3; i++){
				if(i == level5 - 1){
					Coke[i].SetActive(true);
					Coke[i].GetComponent<Image>().sprite = LoadImage("soda" + (i+1).ToString());
				}else{
					Coke[i].SetActive(false);
				}
			}



			if(GameSetting.Soda7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Soda7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Coke[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("971");
			break;
		case Product_Type7.ColaMachine:
			if (!PlayerPrefs.HasKey ("MachineSoda7Up")) {
				PlayerPrefs.SetInt ("MachineSoda7Up", GameSetting.MachineSoda7Up);
			} else {
				GameSetting.MachineSoda7Up = PlayerPrefs.GetInt ("MachineSoda7Up");
			}
			int level6 = GameSetting.MachineSoda7Up;

			for(int i = 0; i < 3; i++){
				if(i == level6 - 1){
					ColaMachine[i].SetActive(true);
					ColaMachine[i].GetComponent<Image>().sprite = LoadImage("sodaMachine" + (i+1).ToString());
				}else{
					ColaMachine[i].SetActive(false);
				}
			}
			
			if(GameSetting.MachineSoda7Up < 3){
				
				LoadInfo(idProduct, GameSetting.MachineSoda7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				ColaMachine[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("974");
			break;
		case Product_Type7.Cheese:
			if (!PlayerPrefs.HasKey ("Cheese7Up")) {
				PlayerPrefs.SetInt ("Cheese7Up", GameSetting.Cheese7Up);
			} else {
				GameSetting.Cheese7Up = PlayerPrefs.GetInt ("Cheese7Up");
			}
			int level7 = GameSetting.Cheese7Up;

			for(int i = 0; i < 3; i++){
				if(i == level7 - 1){
					Cheese[i].SetActive(true);
					Cheese[i].GetComponent<Image>().sprite = LoadImage("btnCheese" + (i+1).ToString());
				}else{
					Cheese[i].SetActive(false);
				}
			}
			if(GameSetting.Cheese7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Cheese7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Cheese[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("966");
			break;
		case Product_Type7.Tomato:
			if (!PlayerPrefs.HasKey ("Tomato7Up")) {
				PlayerPrefs.SetInt ("Tomato7Up", GameSetting.Tomato7Up);
			} else {
				GameSetting.Tomato7Up = PlayerPrefs.GetInt ("Tomato7Up");
			}
			int level8 = GameSetting.Tomato7Up;

			for(int i = 0; i < 3; i++){
				if(i == level8 - 1){
					TomatoLv[i].SetActive(true);
					TomatoLv[i].GetComponent<Image>().sprite = LoadImage("btnTomato" + (i+1).ToString());
				}else{
					TomatoLv[i].SetActive(false);
				}
			}
			if(GameSetting.Tomato7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Tomato7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				TomatoLv[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("968");
			break;
		case Product_Type7.SoupMachine:
			if (!PlayerPrefs.HasKey ("MachineSoup7Up")) {
				PlayerPrefs.SetInt ("MachineSoup7Up", GameSetting.MachineSoup7Up);
			} else {
				GameSetting.MachineSoup7Up = PlayerPrefs.GetInt ("MachineSoup7Up");
			}
			int level10 = GameSetting.MachineSoup7Up;

			for(int i = 0; i < 3; i++){
				if(i == level10 - 1){
					SoupMachine[i].SetActive(true);
					SoupMachine[i].GetComponent<Image>().sprite = LoadImage("soupMachine" + (i+1).ToString());
				}else{
					SoupMachine[i].SetActive(false);
				}
			}
			if(GameSetting.MachineSoup7Up < 3){
				
				LoadInfo(idProduct, GameSetting.MachineSoup7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				SoupMachine[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("975");
			break;	
		case Product_Type7.Soup:
			if (!PlayerPrefs.HasKey ("Soup7Up")) {
				PlayerPrefs.SetInt ("Soup7Up", GameSetting.Soup7Up);
			} else {
				GameSetting.Soup7Up = PlayerPrefs.GetInt ("Soup7Up");
			}
			int level11 = GameSetting.Soup7Up;

			for(int i = 0; i < 3; i++){
				if(i == level11 - 1){
					Soup[i].SetActive(true);
					Soup[i].GetComponent<Image>().sprite = LoadImage("soup" + (i+1));
				}else{
					Soup[i].SetActive(false);
				}
			}
			if(GameSetting.Soup7Up < 3){
				
				LoadInfo(idProduct, GameSetting.Soup7Up + 1);
				
				if(priceGem > 0){
					
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}else{
					
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
				
			}
			else{
				objPrice.SetActive(false);
				objPriceAll.SetActive(false);
				Soup[4].SetActive(true);
			}
			
			_nameItem = LocalizationText.GetText ("970");
			break;
		}

		// Availability check for the price tint. Example with exchangeRate 10: coin 100, gems 5,
		// priceGem 2 gives gem = (5 - 2) * 10 = 30. Coin + gem is 130, so a price of 150 is tinted
		// as unaffordable.
		if(GameConstan.GetLevelOpen() >= levelUnlock){
			iconLock.SetActive(false);
			unlock = true;
			SetStatusActive();
			
			int coin = GameConstan.GetCoin();
			// Fewer gems than the gem price makes the upgrade unaffordable, whatever the coin
			// balance.
			if(GameConstan.GetGem() < priceGem){
				SetStatusDeacive();
			}else{
				// Gems left after paying the gem price, converted into coin value.
				int gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemQt = (price - coin) / GameConstan.exchangeRate;
				// A shortfall deactivates the tint except when the price equals the current coins
				// plus 500.
				if(coin + gem < price && 
				   price != GameConstan.GetCoin() + 500){
					SetStatusDeacive();
				}
				
			}
		}else{
			
			// Below the required level, the button is greyed and the click animation is turned
			// off.
			SetStatusDeacive();
			unlock = false;
			animate.enabled = false;
		}
		
		// Runs after the active/inactive tint, so a recommended item always shows the
		// recommendation sprite.
		if(indexRecoment == 1){
			recoment.SetActive(true);
			SetStatusRecoment();
		}else{
			recoment.SetActive(false);
		}
		
	}

	/// <summary>
	/// Re-runs the full Start flow, reloading the level, sprites and database row, for example
	/// after an upgrade changes the level.
	/// </summary>
	public void updateGrade(){
		Start ();
	}
	/// <summary>
	/// Re-evaluates lock and affordability without querying the database, so it uses price and
	/// priceGem from the last LoadInfo. Unlike Start, it has no price == coins + 500 exception.
	/// </summary>
	public void updateState(){
		if(GameConstan.GetLevelOpen() >= levelUnlock){
			iconLock.SetActive(false);
			unlock = true;
			SetStatusActive();
			
			int coin = GameConstan.GetCoin();
			if(GameConstan.GetGem() < priceGem){
				
				SetStatusDeacive();
				
			}else{
				int gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemQt = (price - coin) / GameConstan.exchangeRate;
				if(coin + gem < price ){
					SetStatusDeacive();
				}
				
			}
		}else{
			
			SetStatusDeacive();
			animate.enabled = false;
			unlock = false;
		}
		if(indexRecoment == 1){
			recoment.SetActive(true);
			SetStatusRecoment();
		}else{
			recoment.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns an empty string for every listed type and for any other value.
	/// </summary>
	private string GetNameItem(){
		switch(_type7){
		case Product_Type7.SubwayPan: return "";
		case Product_Type7.DonutPan: return "";
		case Product_Type7.SubwayDish: return "";
		case Product_Type7.DonutDish: return "";
		case Product_Type7.Bun: return "";
		case Product_Type7.Donut: return "";
		case Product_Type7.Salad: return "";
		case Product_Type7.Meat: return "";
		case Product_Type7.Cola: return "";
		case Product_Type7.ColaMachine: return "";
		case Product_Type7.Cheese: return "";
		case Product_Type7.Tomato: return "";
		case Product_Type7.SoupMachine: return "";
		case Product_Type7.Soup: return "";
		}
		return string.Empty;
	}
	/// <summary>
	/// Reads the UpgradeSubway row for this product and rank. Both values are bound as text
	/// parameters. If several rows match, the last one read wins; if none match, every field keeps
	/// its previous value.
	/// </summary>
	protected void LoadInfo(int id, int index){
		ConnectDB();
		string queryString = "select * from UpgradeSubway where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(queryString, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		
		_reader = _cmd.ExecuteReader();
		
		while(_reader.Read()){
			// Column 5 is the coin price and is written both to the label and to price.
			txtPrice.text = _reader.GetInt32 (5).ToString ();
			price = _reader.GetInt32(5);
			levelUnlock = _reader.GetInt32(3);
			_nameItem = _reader.GetString(4);
			
			// Column 6 is the gem price; 0 selects the coin-only display in Start.
			priceGem = _reader.GetInt32(6);
			indexRecoment = _reader.GetInt32(7);
			
		}
		// Closing both here is what forces the next query to go through ConnectDB again.
		_reader.Close();
		_conn.Close();
	}
	
	/// <summary>
	/// Ignored while UpgradeManage.isEffectUpgrade is set. A locked item opens the shared info
	/// popup titled with the item name instead of the upgrade popup. Nothing opens while iconBest
	/// is active.
	/// </summary>
	public void ClickButton(){
		if (UpgradeManage.isEffectUpgrade) {
			return;
		}

		if (!unlock) {
			UpgradeManage.intance.PopupInfo.SetActive (true);
			UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade> ().txtTitle.text = _nameItem;
			return;
		}
		if(iconBest.active){
			return;
		}
		OnShowPopupUpgrade ();
		SoundManager.instance.SoundButtonClick();
	}
	/// <summary>
	/// Passes this component, both prices, the product id and the name to the SetInforProduct7
	/// popup, then fills the comparison labels. setNew is parsed from the label text, so if
	/// ShowInfo finds no row the label's previous text is what gets parsed.
	/// </summary>
	private void OnShowPopupUpgrade(){
		infoProduct = popupInfo.GetComponent<SetInforProduct7>();
		infoProduct.dragProduct = this;
		infoProduct._price 		= price;
		infoProduct._priceGem 		= priceGem;
		infoProduct.idProductItem = idProduct;
		infoProduct.nameItem.text = _nameItem;
		
		switch(_type7){
		case Product_Type7.SubwayPan:
			infoProduct._typeName = Product_Type7.SubwayPan;
			// SubwayPan labels the levels as Round_Pan_Num + 1 and + 2 (1 gives "2" and "3"),
			// while the database values still come from ranks Round_Pan_Num and + 1.
			int re = GameSetting.Round_Pan_Num + 1;
			txt1.text = re.ToString ();
			txt2.text = (re + 1).ToString ();
			ShowInfo(idProduct, GameSetting.Round_Pan_Num ,txt3 );
			ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type7.DonutPan:
			infoProduct._typeName = Product_Type7.DonutPan;
			txt1.text = GameSetting.Square_Pan_Num.ToString ();
			txt2.text = (GameSetting.Square_Pan_Num + 1).ToString ();
			ShowInfo(idProduct, GameSetting.Square_Pan_Num ,txt3 );
			ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type7.SubwayDish:
			infoProduct._typeName = Product_Type7.SubwayDish;
			// The dish types fill only txt1 and txt2 and leave setNew unchanged.
			ShowInfo(idProduct, GameSetting.Dish_Bugger_Num ,txt1);
			ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
			break;	
		case Product_Type7.DonutDish:
			infoProduct._typeName = Product_Type7.DonutDish;
			ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num ,txt1);
			ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
			break;
		case Product_Type7.Bun:
			infoProduct._typeName = Product_Type7.Bun;
			// Level 0 has no current row to read, so "0" is shown as the current value.
			if(GameSetting.Bun7Up > 0){
				ShowInfo(idProduct, GameSetting.Bun7Up , txt1);
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Bun7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.Donut:
			infoProduct._typeName = Product_Type7.Donut;
			if(GameSetting.Donut7Up > 0){
				
				ShowInfo(idProduct, GameSetting.Donut7Up, txt1);
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Donut7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.Salad:
			infoProduct._typeName = Product_Type7.Salad;
			if(GameSetting.Salad7Up > 0){
				ShowInfo(idProduct, GameSetting.Salad7Up ,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Salad7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.Meat:
			infoProduct._typeName = Product_Type7.Meat;
			if(GameSetting.Meat7Up > 0){
				
				ShowInfo(idProduct, GameSetting.Meat7Up,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Meat7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.Cola:
			infoProduct._typeName = Product_Type7.Cola;
			if(GameSetting.Soda7Up > 0){
				ShowInfo(idProduct, GameSetting.Soda7Up ,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Soda7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.ColaMachine:
			infoProduct._typeName = Product_Type7.ColaMachine;
			txt1.text = GameSetting.MachineSoda7Up.ToString ();
			txt2.text = (GameSetting.MachineSoda7Up + 1).ToString ();
			ShowInfo(idProduct, GameSetting.MachineSoda7Up ,txt3 );
			ShowInfo(idProduct, GameSetting.MachineSoda7Up + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type7.Cheese:
			infoProduct._typeName = Product_Type7.Cheese;
			if(GameSetting.Cheese7Up > 0){
				ShowInfo(idProduct, GameSetting.Cheese7Up ,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Cheese7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.Tomato:
			infoProduct._typeName = Product_Type7.Tomato;
			if(GameSetting.Tomato7Up > 0){
				ShowInfo(idProduct, GameSetting.Tomato7Up,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Tomato7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type7.SoupMachine:
			infoProduct._typeName = Product_Type7.SoupMachine;
			txt1.text = GameSetting.MachineSoup7Up.ToString ();
			txt2.text = (GameSetting.MachineSoup7Up + 1).ToString ();
			ShowInfo(idProduct, GameSetting.MachineSoup7Up ,txt3 );
			ShowInfo(idProduct, GameSetting.MachineSoup7Up + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type7.Soup:
			infoProduct._typeName = Product_Type7.Soup;
			if(GameSetting.Soup7Up > 0){
				ShowInfo(idProduct, GameSetting.Soup7Up ,txt1 );
			}else{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.Soup7Up + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		}
		// Set again after the switch, so _typeName matches _type7 whichever branch ran.
		infoProduct._typeName = _type7;
		popupInfo.SetActive(true);
	}
	/// <summary>
	/// Writes column 2 of the matching row into txt. For product id 3 the value is shown one
	/// higher: a stored 4 displays as "5". If no row matches, txt is left unchanged.
	/// </summary>
	protected void ShowInfo(int id, int index, Text txt){
		ConnectDB();
		string queryString = "select * from UpgradeSubway where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(queryString, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		
		_reader = _cmd.ExecuteReader();
		
		while(_reader.Read()){
			txt.text = _reader.GetInt32 (2).ToString ();
			if(id == 3){
				txt.text = (_reader.GetInt32(2) + 1).ToString();
			}
		}
		_reader.Close();
		_conn.Close();
	}
	
	
	
	/// <summary>
	/// Filled by LoadInfo; both stay 0 until a row is loaded, for example when the item starts at
	/// the top level.
	/// </summary>
	int price;
	int priceGem;
	/// <summary>
	/// Read from column 7; only the value 1 turns on the recommendation badge.
	/// </summary>
	public int indexRecoment;
	/// <summary>
	/// Set to true when the player confirms a purchase that converts gems into coins.
	/// </summary>
	public bool isBuyConvert;
	/// <summary>
	/// Looks the sprite up by name in GameSetting.listSubway and returns null for a missing key.
	/// Any exception from the lookup is caught, and null is returned.
	/// </summary>
	public static Sprite LoadImage(string name) {
		Sprite sprite = null;
		try {
			GameSetting.listSubway.TryGetValue (name, out sprite);
			
		} catch(System.Exception) {
			
		}
		
		return sprite;
	} 
	
	/// <summary>
	/// Enabled look for both price boxes, with the active coin icon and white text.
	/// </summary>
	protected void SetStatusActive(){
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
	}
	
	/// <summary>
	/// Disabled look for both price boxes, with the inactive coin icon and grey text.
	/// </summary>
	protected void SetStatusDeacive(){
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		coinIcon.sprite = UIUpgrade.instance.coinDeactive;
		txtPrice.color = Color.gray;
	}
	
	/// <summary>
	/// Recommendation look; it keeps the active coin icon and white text.
	/// </summary>
	public void SetStatusRecoment(){
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
		
	}
	

	
	/// <summary>
	/// Offers to cover the coin shortfall with gems. Example with exchangeRate 10: price 150, coin
	/// 100, priceGem 2 give gemQt = 50 / 10 = 5, so the popup asks for 7 gems. Integer division
	/// truncates, so a shortfall of 55 also asks for 5 gems.
	/// </summary>
	public void ShowConvertPopup(){
		int coin  = GameConstan.GetCoin();
		int gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
		int gemQt = (price - coin) / GameConstan.exchangeRate;

		// Enough when the coins plus the convertible spare gems reach the price.
		if(coin + gem >= price){
			
			uiPopupNotEnough.onSetData(price, gemQt + priceGem);
			uiPopupNotEnough.gameObject.SetActive (true);
			uiPopupNotEnough.onSetEvent (() => {
				isBuyConvert = true;
				// Confirming pays the current coins plus the gem total and then runs the popup's
				// Upgrade, which needs infoProduct to be set.
				GameConstan.BuyUpgrade (coin, gemQt+priceGem, true);
				infoProduct.Upgrade ();
				uiPopupNotEnough.gameObject.SetActive (false);

			});
			
		}else{
		
			// Not enough even with gems: the same popup is shown, but confirming closes it and
			// opens the gem popup instead.
			uiPopupNotEnough.onSetData(price, gemQt+priceGem);
			uiPopupNotEnough.gameObject.SetActive (true);
			uiPopupNotEnough.onSetEvent (() => {
				uiPopupNotEnough.gameObject.SetActive (false);
				GameSetting.gemPopupShow ();
			});
		}
	}

}
