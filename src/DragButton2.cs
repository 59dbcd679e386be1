/*
 * Handles taps on one element of the donut kitchen, chosen by FoodID: starting pans and the hole
 * machine, moving finished items onto dishes, adding toppings, and throwing away burnt food. On
 * enable it reads cooking times and prices for the current upgrade levels from the UpgradeDonut
 * table in a SQLite file and stores them in DonutData's static fields, which taps then use for
 * clock durations. Slot state lives in string-keyed dictionaries on GameManage, where 0 marks a
 * free slot, and the visuals are Spine animations on FoodManage2. Several buttons share these
 * slots, so each tap claims the first free one it finds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.IO;
using Mono.Data.Sqlite;
using System.Linq;
using System.Collections.Generic;

public class DragButton2 : MonoBehaviour ,IPointerDownHandler{
	public enum Function
	{
		Vanilla,
		Chocolate,
		ChocolateIcing,
		Sugar,
		PanVanilla,
		PanChocolate,
		Jelly,
		Swirl,
		Coffe,
		CoffeMachine,
		Hole,
		HoleMachine,
	}
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	public bool MeatCompletel;
	public bool SucsageComplete;
	public bool HolesComplete;
	public bool burn;
	public int PanSucsageID;
	public int PanMeatID;
	private string path = string.Empty;
	
	/// <summary>
	/// Built fresh on each enable and always holds one "Coke" entry set to 0.
	/// </summary>
	public Dictionary<string, int> StateCoke;
	public static float timeGlass;

	/// <summary>
	/// Window in seconds that doubleClickEvent waits before checking how many clicks arrived.
	/// </summary>
	float clickdelay = 0.5f;
	private float clicked = 0;
	/// <summary>
	/// Picks which branch of OnPointerDown, LoadPriceItem and CokeUpgrade this instance takes.
	/// </summary>
	public Function FoodID;
	protected int Price;
	public void ConnectDB()
	{
		try
		{
			// Outside Android the database sits next to the game data; on Android it sits in the
			// writable persistent folder.
			if(Application.platform.ToString()!="Android")
			{
				path = Application.dataPath + "/"+GameConstan.dataName;
			}
			else{
				
				path = Application.persistentDataPath+"/"+GameConstan.dataName;
			}
			if (!File.Exists(path))
			{

				// When the file is missing, it is read out of the packaged assets through a jar
				// URL and written to that path.
				var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/"+GameConstan.dataName);
				
				// Spins until the download ends, so the file is complete before the connection
				// below opens it.
				while (!loadDb.isDone) { } 
				File.WriteAllBytes(path, loadDb.bytes);
			}
			// A path saved in preferences takes precedence, but only while that file still exists;
			// otherwise the path chosen above is used.
			if(PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
			}
			else{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			
			_conn.Open();
		}catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	/// <summary>
	/// Opens a new connection on every call and closes it at the end, so each lookup stands alone.
	/// The value comes from column 2 of the row matching product id and rank. If several rows
	/// match, the last one read wins; if none match, Price keeps whatever the previous lookup left
	/// in it.
	/// </summary>
	protected void LoadPrice (int id, int index){
		ConnectDB();
		string _sql = "select * from UpgradeDonut where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(_sql, _conn);
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", index.ToString());
		_reader = _cmd.ExecuteReader();
		while(_reader.Read())
		{
			Price = _reader.GetInt32 (2);

		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Times are loaded before CokeUpgrade because CokeUpgrade reads DonutData.TimeCoffe for its
	/// clocks.
	/// </summary>
	void OnEnable(){
		StateCoke = new Dictionary<string, int>();
		LoadTimeItem();
		if(!StateCoke.ContainsKey ("Coke")){
			StateCoke.Add("Coke",0);
		}else{
			
			StateCoke.Add("Coke",0);
		}
		CokeUpgrade();
		LoadPriceItem();
	}
	/// <summary>
	/// Maps FoodID to a product id in UpgradeDonut, uses the matching upgrade level as the rank,
	/// and copies the result into DonutData. FoodIDs with no case here, such as the pans and Hole,
	/// leave every price unchanged.
	/// </summary>
	private void LoadPriceItem(){
		switch (FoodID) {
		case Function.Vanilla:
			LoadPrice(3,DonutData.VanillaUp);
			DonutData.PriceVanilla = Price;
			break;
		case Function.Chocolate:
			LoadPrice(4,DonutData.ChocolateUp);
			DonutData.PriceChocolate = Price;
			break;
		case Function.Sugar:
			LoadPrice(5,DonutData.SugarUp);
			DonutData.PriceSugar = Price;
			break;
		case Function.ChocolateIcing:
			LoadPrice(6,DonutData.ChocolateIcingUp);
			DonutData.PriceChocolateIcing = Price;
			break;
		case Function.HoleMachine:
			LoadPrice(8,DonutData.HoleUp);
			DonutData.PriceHole = Price;
			break;
		case Function.Swirl:
			LoadPrice(9,DonutData.SwirlUp);
			DonutData.PriceSwirl = Price;
			break;
		case Function.Jelly:
			LoadPrice(10,DonutData.JellyUp);
			DonutData.PriceJelly = Price;
			break;
		case Function.Coffe:
			LoadPrice(12,DonutData.CoffeUp);
			DonutData.PriceCoffe = Price;
			break;
		}
	}
	/// <summary>
	/// Every instance reloads the three shared times, whatever its FoodID. Product ids 1, 7 and 11
	/// hold the pan, hole-machine and coffee-machine times.
	/// </summary>
	private void LoadTimeItem(){
		LoadPrice(1, DonutData.GetValues ("PanDonut"));
		DonutData.TimeDonutPan = Price;

		LoadPrice(7, DonutData.HoleMachineUp);
		DonutData.TimeHole = Price;

		LoadPrice(11, DonutData.CoffeMachineUp);
		DonutData.TimeCoffe = Price;

		// timeGlass works out to a factor divided by TimeCoffe, where the factor depends on the
		// coffee machine level. With TimeCoffe 7 at level 1 this gives 1.933/7, about 0.276. Any
		// level other than 1 or 2, including 0, takes the 2.9 factor.
		if (DonutData.CoffeMachineUp == 1) {
			timeGlass = 1/(DonutData.TimeCoffe/1.933f);
		}else if(DonutData.CoffeMachineUp == 2){
			timeGlass = 1/(DonutData.TimeCoffe/2.333f);
			
		}else{
			timeGlass = 1/(DonutData.TimeCoffe/ 2.9f);
		}
		
		
	}
	void Start () {
	}
	
	protected GameManage _manage;
	/// <summary>
	/// Looks up the object tagged "GameController" on first use and caches its GameManage.
	/// </summary>
	protected GameManage Manage{
		get {
			if(_manage == null){
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return _manage;
		}
	}
	/// <summary>
	/// Does nothing while decorate mode is on. Otherwise each FoodID advances its own slot state:
	/// pans go from 0 to 1 while cooking; dishes go 0 to 1 (vanilla) to 4 (sugar) to 5 (jelly), or
	/// 0 to 6 (chocolate) to 7 (icing) to 8 (swirl). Each topping tap needs a dish already at the
	/// previous state.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData){
		if (GameSetting.isDecorate) {
			return;
		}
		switch (FoodID) {
		// Machine state 0 means idle, so a tap starts cooking. State 1 means busy: a finished
		// batch is collected, a burnt one is thrown away, and otherwise nothing happens.
		case Function.Hole:
			if(Manage.StateMachine["Machine"] ==0){
				ClickDonutHoles();
			}else if(Manage.StateMachine["Machine"] == 1){
				if(HolesComplete){
					ClickDonutHoleDone();
					Manage.ClockMachine.gameObject.SetActive(false);
				}else if(burn){
					FoodManage2.instance.SpineHoles.gameObject.SetActive(false);
					Manage.StateMachine["Machine"] = 0;
					GameSetting.hasBurn = false;
					burn = false;
					GameSetting.hasBin = true;
					if(GameSetting.LevelNoTrash()){
						TopBar.instance.CallGameLost();
					}
				}
			}
			SoundManager.instance.Sound_TapFood();
			break;
		case Function.Coffe:
			break;
		case Function.Vanilla:
			// Only the first free round pan is claimed, because of the break. With VanillaUp 2 the
			// animation played is "vanilla2-cook".
			for(int i=0;i <GameSetting.Round_Pan_Num;i++){
				if(Manage.SetState_Round_Pan["Meat"+i] == 0){
					Manage.SetState_Round_Pan["Meat"+i] = 1;
					FoodManage2.instance.SpineVanillaCook[i].gameObject.SetActive(true);
					FoodManage2.instance.SpineVanillaCook[i].startingAnimation = "vanilla"+DonutData.VanillaUp+"-cook";
					FoodManage2.instance.SpineVanillaCook[i].startingLoop = true;
					FoodManage2.instance.SpineVanillaCook[i].Initialize(true);
					Manage.Clock_Round[i].SetActive(true);
					Manage.Clock_Round[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan;
					if(GameConstan.fastCooking){
						// Integer halving in fast mode, so a time of 7 becomes 3.
						Manage.Clock_Round[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan/2;
					}
					SoundManager.instance.Sound_Meat();
					break;
				}
			}
			if(TutorialRes3.isTutorial){
				TutorialRes3.instance.SetStep(1);
			}
			break;
			
		case Function.Chocolate:
			for(int i=0;i <GameSetting.Square_Pan_Num;i++){
				if(Manage.SetState_Square_Pan["Sausage"+i] == 0){
					Manage.SetState_Square_Pan["Sausage"+i] = 1;
					FoodManage2.instance.SpineSocolaCook[i].gameObject.SetActive(true);
					FoodManage2.instance.SpineSocolaCook[i].startingAnimation = "socola"+DonutData.ChocolateUp+"-cook";
					FoodManage2.instance.SpineSocolaCook[i].startingLoop = true;
					FoodManage2.instance.SpineSocolaCook[i].Initialize(true);
					Manage.Clock_Square[i].SetActive(true);
					Manage.Clock_Square[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan;
					if(GameConstan.fastCooking){
						Manage.Clock_Square[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan/2;
					}
					SoundManager.instance.Sound_Meat();
					break;
				}
			}
			break;
		case Function.ChocolateIcing:
			for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
				if(Manage.SetState_ListDish_Bugger["Bugger"+i] == 6){							
					// With ChocolateUp 1 and ChocolateIcingUp 2 the dish animation is "s1-c2".
					SetStatusDonut(i,7,7,"s"+DonutData.ChocolateUp+"-c"+DonutData.ChocolateIcingUp);
					break;
				}
			}					
			break;
		case Function.Swirl:
			for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
				if(Manage.SetState_ListDish_Bugger["Bugger"+i] == 7){							
					SetStatusDonut(i,8,8,"s"+DonutData.ChocolateUp+"-c"+DonutData.ChocolateIcingUp+"-t"+DonutData.SwirlUp);
					break;
				}
			}					
			break;
		case Function.Sugar:
			for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
				if(Manage.SetState_ListDish_Bugger["Bugger"+i] == 1){							
					SetStatusDonut(i,4,4,"v"+DonutData.VanillaUp+"-s"+DonutData.SugarUp);
					break;
				}
			}					
			break;
		case Function.Jelly:
			for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
				if(Manage.SetState_ListDish_Bugger["Bugger"+i] == 4){
					SetStatusDonut(i,5,5,"v"+DonutData.VanillaUp+"-s"+DonutData.SugarUp+"-j"+DonutData.JellyUp);
					break;
				}
			}					
			break;
		case Function.PanVanilla:
			// Moves the cooked vanilla into the first empty dish, then frees pan PanMeatID. If no
			// dish is empty, the pan keeps its food and its clock.
			if(MeatCompletel){
				for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
					if(Manage.SetState_ListDish_Bugger["Bugger"+i] ==0){
						SetStatusDonut(i,1,1,"v"+DonutData.VanillaUp);					
						MeatCompletel = false;
						Manage.Clock_Round[PanMeatID].SetActive(false);
						Manage.SetState_Round_Pan["Meat"+PanMeatID] =0;
						FoodManage2.instance.SpineVanillaCook[PanMeatID].gameObject.SetActive(false);
						break;
					}
				}	
				// The tutorial step advances whenever cooked vanilla is tapped, whether or not a
				// dish was free.
				if(TutorialRes3.isTutorial){
					TutorialRes3.instance.SetStep(4);
				}
			}else if(burn){
				FoodManage2.instance.SpineVanillaCook[PanMeatID].gameObject.SetActive(false);
				Manage.SetState_Round_Pan["Meat"+PanMeatID] = 0;
				GameSetting.hasBurn = false;
				burn = false;
				GameSetting.hasBin = true;
				if(GameSetting.LevelNoTrash()){
					TopBar.instance.CallGameLost();
				}
			}
			
			break;
		case Function.PanChocolate:
			// Same flow as PanVanilla, but a finished chocolate lands on a dish at state 6.
			if(SucsageComplete){
				for(int i=0;i <GameSetting.Dish_Bugger_Num;i++){
					if(Manage.SetState_ListDish_Bugger["Bugger"+i] == 0){
						SetStatusDonut(i,6,6,"s"+DonutData.ChocolateUp);
						SucsageComplete = false;
						Manage.Clock_Square[PanSucsageID].SetActive(false);
						Manage.SetState_Square_Pan["Sausage"+PanSucsageID] =0;
						FoodManage2.instance.SpineSocolaCook[PanSucsageID].gameObject.SetActive(false);
						break;
					}
				}	
			}else if(burn){
				FoodManage2.instance.SpineSocolaCook[PanSucsageID].gameObject.SetActive(false);
				Manage.SetState_Square_Pan["Sausage"+PanSucsageID] = 0;
				GameSetting.hasBurn = false;
				burn = false;
				GameSetting.hasBin = true;
				if(GameSetting.LevelNoTrash()){
					TopBar.instance.CallGameLost();
				}
			}
			break;
		}
	}
	/// <summary>
	/// Only the first click starts the coroutine; later clicks within the window just raise the
	/// count.
	/// </summary>
	void CheckDoubleClick ()
	{ 
		clicked++;
		if (clicked == 1) 
			StartCoroutine ("doubleClickEvent");
	}
	
	/// <summary>
	/// After the delay, two or more clicks throw away this button's food: chocolate pan, vanilla
	/// pan, or otherwise the hole machine. The count is reset shortly after, so the next click
	/// starts a new window.
	/// </summary>
	IEnumerator doubleClickEvent (){ 
		yield return new WaitForSeconds (clickdelay); 
		if (clicked > 1) {
			if(FoodID == Function.PanChocolate){
				ThrowChocolate();
			}else if(FoodID == Function.PanVanilla){
				ThrowVanilla();
			}else{
				ThrowDonutHole();
			}		
		}
		yield return new WaitForSeconds(0.05f);
		clicked = 0;
	}
	private void ThrowChocolate(){
		FoodManage2.instance.SpineSocolaCook[PanSucsageID].gameObject.SetActive(false);
		Manage.SetState_Square_Pan["Sausage"+PanSucsageID] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin = true;
		if(GameSetting.LevelNoTrash()){
			TopBar.instance.CallGameLost();
		}
	}
	private void ThrowVanilla (){
		FoodManage2.instance.SpineVanillaCook[PanMeatID].gameObject.SetActive(false);
		Manage.SetState_Round_Pan["Meat"+PanMeatID] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin = true;
		if(GameSetting.LevelNoTrash()){
			TopBar.instance.CallGameLost();
		}
	}
	private void ThrowDonutHole(){
		FoodManage2.instance.SpineHoles.gameObject.SetActive(false);
		Manage.StateMachine["Machine"] = 0;
		GameSetting.hasBurn = false;
		burn = false;
		GameSetting.hasBin = true;
		if(GameSetting.LevelNoTrash()){
			TopBar.instance.CallGameLost();
		}
	}

	/// <summary>
	/// Only the coffee element shows clocks. The machine level sets how many there are: one at
	/// level 1, two from ClockCokeUp1 at level 2, three from ClockCokeUp2 at level 3, and none at
	/// other levels.
	/// </summary>
	private void CokeUpgrade (){
		if(FoodID == Function.Coffe ){
			switch(DonutData.CoffeMachineUp){
				case 1:
					Manage.Soda.SetActive(true);
					Manage.ClockCoke.SetActive(true);
					Manage.ClockCoke.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
					if(GameConstan.fastCooking){
						// The divisor is a float here, so a time of 7 becomes 3.5.
						Manage.ClockCoke.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe/2f;
					}
					break;
				case 2:
					for (int i=0 ; i<2; i ++){
						Manage.ClockCokeUp1[i].SetActive(true);
						Manage.ClockCokeUp1[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
						if(GameConstan.fastCooking){
							Manage.ClockCokeUp1[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe /2f;
						}
					}
					break;
				case 3:
					for (int i=0 ; i<3; i ++){
						Manage.ClockCokeUp2[i].SetActive(true);
						Manage.ClockCokeUp2[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
						if(GameConstan.fastCooking){
							Manage.ClockCokeUp2[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe /2f;
						}
					}
					break;
			}
			
		}
	}
	/// <summary>
	/// Marks the machine busy before starting the looping "cook" animation and its clock.
	/// </summary>
	private void ClickDonutHoles(){
		Manage.StateMachine["Machine"] =1;
		FoodManage2.instance.SpineHoles.gameObject.SetActive(true);
		FoodManage2.instance.SpineHoles.startingAnimation = "cook";
		FoodManage2.instance.SpineHoles.startingLoop = true;
		FoodManage2.instance.SpineHoles.Initialize(true);
		Manage.ClockMachine.SetActive(true);
		Manage.ClockMachine.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeHole;
		if(GameConstan.fastCooking){
			Manage.ClockMachine.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeHole/2;
		}
	}

	/// <summary>
	/// The hole machine level sets how many fryer slots a batch can fill: 1, 2 or 3. Only empty
	/// slots are filled, and each gets food id 11. At any other level the machine state stays at 1,
	/// but the completion flag and animation are still cleared.
	/// </summary>
	private void ClickDonutHoleDone(){
		if(DonutData.HoleMachineUp == 1){
			if(Manage.List_Fried["Fried0"] ==0){
				Manage.List_Fried["Fried0"] = 1;
				Manage.Fried[0].SetActive(true);
				Manage.Fried[0].GetComponent<DragOderFood2>().idFood = 11;
			}
			Manage.StateMachine["Machine"] = 0;
		}else if(DonutData.HoleMachineUp ==2){
			
			for(int i=0;i <2;i++){
				if(Manage.List_Fried["Fried"+i] ==0){
					Manage.List_Fried["Fried"+i] = 1;
					Manage.Fried[i].SetActive(true);
					Manage.Fried[i].GetComponent<DragOderFood2>().idFood = 11;
				}
			}
			Manage.StateMachine["Machine"] = 0;
		}else if(DonutData.HoleMachineUp ==3){
			for(int i=0;i <3;i++){
				if(Manage.List_Fried["Fried"+i] ==0){
					Manage.List_Fried["Fried"+i] = 1;
					Manage.Fried[i].SetActive(true);
					Manage.Fried[i].GetComponent<DragOderFood2>().idFood = 11;
				}
			}
			Manage.StateMachine["Machine"] = 0;
		}
		HolesComplete = false;
		FoodManage2.instance.SpineHoles.gameObject.SetActive(false);
	}
	/// <summary>
	/// Writes the new dish state and the food id the dish hands over when dragged, then plays the
	/// dish animation once and asks GameManage to re-check tasks.
	/// </summary>
	private void SetStatusDonut(int index ,int newStatus,int idFood,string nameSpine){
		Manage.SetState_ListDish_Bugger["Bugger"+index] = newStatus;
		Manage.ListDish_Bugger[index].GetComponent<DragOderFood2>().idFood = idFood;
		FoodManage2.instance.SpineDishDonut[index].gameObject.SetActive(true);
		FoodManage2.instance.SpineDishDonut[index].startingAnimation = nameSpine;
		FoodManage2.instance.SpineDishDonut[index].startingLoop = false;
		FoodManage2.instance.SpineDishDonut[index].Initialize(true);
		SoundManager.instance.Sound_TapFood();
		GameManage.instance.CheckTaskDisk();
	}

	/// <summary>
	/// Spawns a "-3" bonus label under the recycle bin. The bin coin counter goes up by 3 only
	/// while the player still has coins.
	/// </summary>
	private void SubCoinRecycleBin()
	{
		GameObject gte = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one , Quaternion.identity) as GameObject;
		gte.transform.parent = Manage.RecycleBin.transform;
		gte.transform.localScale = Vector3.one;
		gte.transform.localPosition = Vector3.zero;
		gte.GetComponent<BonusController>().textCoin.text = "-"+3;
		gte.SetActive (true);
		if(GameSetting.LevelCoin()){
			TopBar.instance.updateProgressCoin();
		}
		if(GameSetting.Current_Coins > 0){
			GameSetting.numCoinBin += 3;
		}
		
		
	}
}
