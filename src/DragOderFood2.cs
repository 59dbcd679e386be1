/*
 * Serves a tapped food station (donut, donut hole or coffee glass) to a waiting customer and pays
 * for it. A tap prices the item from DonutData by idFood and finds the customers tagged "Player"
 * whose order holds that id. It gives the item to the one with the most time left, clears that
 * order slot, sends a MoveOrder3 popup toward the customer's menu and resets the station. Coins,
 * achievement counters and the shared static combo counter in GameManage are updated on the way.
 * If nobody ordered the item, a second tap within half a second on a donut station throws it away,
 * which can end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using DG.Tweening;

public class DragOderFood2 : MonoBehaviour ,IPointerDownHandler  {

	/// <summary>
	/// Station kind; after a serve, the switch on it picks which reset and payout path runs.
	/// </summary>
	public enum ListFood  {
		DonutOrder,
		Coffe,
		DonutHoles,	
	}

	public ListFood _listFoodOrder;
	/// <summary>
	/// 0 means the station is empty; 1 to 12 select a price in OnPointerDown's switch.
	/// </summary>
	public int idFood;
	public int PanSucsageID;
	/// <summary>
	/// Forms the key "Bugger"+PanMeatID in Manage.SetState_ListDish_Bugger, which is set to 0 when
	/// the donut leaves the station.
	/// </summary>
	public int PanMeatID;
	public SkeletonGraphic coffeSpine;

	/// <summary>
	/// Scratch list of this tap's candidate customers; it is cleared at the end of a successful
	/// serve.
	/// </summary>
	public List<PlayerController> _list_player;
	/// <summary>
	/// Highest _timeLeft seen among candidates; idCus is the list index that holds it.
	/// </summary>
	float max;
	int idCus;
	protected GameManage _manage;
	/// <summary>
	/// Seconds since the last reset; used to tell a quick second tap (discard) from a single tap.
	/// </summary>
	float timeTap;
	/// <summary>
	/// Never assigned, so ClickButton passes null; OnPointerDown never reads its argument.
	/// </summary>
	PointerEventData eventDataNull;

	protected int PriceFood;
	
	void Start () {		
		_list_player = new List<PlayerController>();
	}

	/// <summary>
	/// Finds the GameManage on the object tagged "GameController" on first use and caches it.
	/// </summary>
	protected GameManage Manage {
		get {
			if (_manage == null)
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			
			return _manage;
		}
	}

	void Update () {
		timeTap +=Time.deltaTime;
	}
	
	/// <summary>
	/// Lets other stations or UI trigger the same logic as a real pointer press.
	/// </summary>
	public void ClickButton(){		
		OnPointerDown(eventDataNull);

	}
	
	
	public void OnPointerDown (PointerEventData eventData) {
		// An empty coffee glass forwards the tap to the first filled glass of the current machine
		// upgrade: two glasses at level 2, three at level 3. It then returns whether or not one
		// was found.
		if (_listFoodOrder == ListFood.Coffe && idFood == 0) {
			if (DonutData.CoffeMachineUp == 2) {
				if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood2>().idFood>0) {
					Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood2>().ClickButton ();
				}
				else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood2>().idFood>0) {
					Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood2>().ClickButton ();
				}

			} else if(DonutData.CoffeMachineUp ==3) {
				
				if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood2>().idFood>0) {
					Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood2>().ClickButton ();
				}
				else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood2>().idFood>0) {
					Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood2>().ClickButton ();
				}
				else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood2>().idFood>0) {
					Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood2>().ClickButton ();
				}
			}
			return ;
		}

		if (idFood == 0) {
			
			return;
		}

		// Coin multiplier; it is also used later to split earnings into base and bonus counters.
		int x=1;
		if (GameConstan.doubleCoin) {
			x = 2;
		}

		SoundManager.instance.Sound_TapFood();
		// Price is the sum of the base donut and its toppings, e.g. idFood 5 = PriceVanilla +
		// PriceSugar + PriceJelly.
		switch(idFood)
        {
            case 1:
                PriceFood = DonutData.PriceVanilla;
                break;
            case 2:
                PriceFood = DonutData.PriceVanilla + DonutData.PriceChocolateIcing;
                break;
            case 3:
                PriceFood = DonutData.PriceVanilla + DonutData.PriceChocolateIcing + DonutData.PriceSwirl;
                break;
            case 4:
                PriceFood = DonutData.PriceVanilla + DonutData.PriceSugar;
                break;
            case 5:
                PriceFood = DonutData.PriceVanilla + DonutData.PriceSugar + DonutData.PriceJelly;
                break;
            case 6:
                PriceFood = DonutData.PriceChocolate;
                break;
            case 7:
                PriceFood = DonutData.PriceChocolate + DonutData.PriceChocolateIcing;
                break;
            case 8:
                PriceFood = DonutData.PriceChocolate + DonutData.PriceChocolateIcing + DonutData.PriceSwirl;
             
                break;
            case 9:

                PriceFood = DonutData.PriceChocolate + DonutData.PriceSugar;
               
                break;
            case 10:

                PriceFood = DonutData.PriceChocolate + DonutData.PriceSugar + DonutData.PriceJelly;
                break;
            case 11:

                PriceFood = DonutData.PriceHole;
                break;
            case 12:

                PriceFood = DonutData.PriceCoffe;
                break;
                
        }
        PriceFood *= x;

		idCus = 0;
		max = 0;
		// A customer joins the list at most once thanks to the break, even if it ordered the same
		// item in several of its three slots.
		for (int i = 0; i < Manage._List_Player.Count; i++) {
			for (int j = 0; j < 3; j++) {
				if (Manage._List_Player[i].idFood[j] == idFood && Manage._List_Player[i].tag == "Player") {
					_list_player.Add (Manage._List_Player[i]);

					break;
				}				
			}			
		}
			
		if (_list_player.Count > 0) {
			for (int i = 0; i < _list_player.Count; i++) {

				if (_list_player[i] != null) {

					// Picks the candidate with the most time left. max is reset on every tap, so
					// only this tap's candidates compete.
					if (max < _list_player [i]._timeLeft) {
						
						max = _list_player [i]._timeLeft;
						idCus = i;
					}
				}					
			}
						
			// Only the first matching slot is served; the break at the end of this block stops the
			// loop.
			for (int i =0; i < _list_player[idCus].idFood.Length;i++) {
				if (_list_player[idCus].idFood[i] == idFood) {
					
					_list_player[idCus].idFood[i] = 0;
					_list_player[idCus].timeCout = _list_player[idCus]._timeLeft;

					_list_player[idCus].OrderSussuce (i, idFood);
					OnAddScoreTopping ();

					// Doubling happens before CaculatorCoins, so the coins added include it.
					if(_list_player[idCus].isNoel)
					{
						PriceFood*=2;
					}
					

					Vector3 mousPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					
					GameObject texttemp =null;
					// Popup prefab: donuts (1–10) use List_Food[1], donut holes (11) use
					// List_Food[2], coffee (12) uses List_Food[0].
					if(idFood <11)
					{
						texttemp = Instantiate (FoodManage2.instance.List_Food [1], new Vector3 (mousPosition.x, mousPosition.y, 0), Quaternion.identity);
					}
					else if(idFood == 11)
					{
						texttemp = Instantiate (FoodManage2.instance.List_Food [2], new Vector3 (mousPosition.x, mousPosition.y, 0), Quaternion.identity);
					}else
					{
						texttemp = Instantiate (FoodManage2.instance.List_Food [0], new Vector3 (mousPosition.x, mousPosition.y, 0), Quaternion.identity);
					}
					
					
					
					texttemp.transform.SetParent (this.transform);
					if(TutorialRes3.isTutorial == true){
						texttemp.transform.SetParent (this.transform.parent.parent.parent);					}					
					texttemp.transform.localScale= Vector3.one ;

					if (idFood == 11) {						
						texttemp.transform.SetParent (this.transform.parent);
						texttemp.transform.localPosition = this.transform.localPosition;
					}

					texttemp.GetComponent<MoveOrder3> ().idFood = idFood;
					// Child i of the menu matches the order slot just cleared, so the popup flies
					// to that slot.
					texttemp.GetComponent<MoveOrder3> ()._target = _list_player [idCus].MenuOrder.transform.GetChild (i);

					if(TutorialRes3.isTutorial == true) {
						if(TutorialRes3.CurrentStep == 4) {
							Manage.ListDish_Bugger [0].GetComponent<DragOderFood2> ().idFood = 0;
							Manage.ListDish_Bugger [0].transform.Find ("DonutSpine").gameObject.SetActive (false);
						}
					}

					// Resets the station by kind. A donut hides its spine. A glass replays the
					// coffee animation for the current upgrade, twice as fast with fast cooking,
					// and shows its clock. A donut hole frees its fried slot and hides itself.
					if (this.transform.Find ("DonutSpine") != null) {
						this.transform.Find ("DonutSpine").gameObject.SetActive (false);
					} else if (this.transform.Find ("Glass") != null) {						
						coffeSpine.startingAnimation = "animation"+DonutData.CoffeUp;
						if(GameConstan.fastCooking){
							coffeSpine.timeScale = DragButton2.timeGlass*2;
						}else{
							coffeSpine.timeScale = DragButton2.timeGlass;
						}

						coffeSpine.Initialize (true);
						GameObject Clock  = this.transform.Find("Clock").gameObject;
						Clock.SetActive (true);
					} else if ( idFood == 11) {
						int index = this.gameObject.GetComponent<Fried> ().index;
						Manage.List_Fried ["Fried" + index] = 0;
						this.gameObject.SetActive (false);
						idFood = 0;
						texttemp.transform.SetParent (this.transform.parent.parent);
					}

					// Once all three slots are 0 the order is finished; the new tag keeps later
					// taps from picking this customer.
					if (_list_player [idCus].idFood [0] == 0 && 
						_list_player [idCus].idFood [1] == 0 
						&& _list_player [idCus].idFood [2] == 0) {
						
						_list_player [idCus].OrderDone ();
						_list_player [idCus].tag = "PlayerDone";
						
					}
					switch (_listFoodOrder) {
					case DragOderFood2.ListFood.DonutOrder:
						Manage.SetState_ListDish_Bugger ["Bugger" + PanMeatID.ToString()] = 0;
						CaculatorCoins ();
						idFood = 0;
						AchievementControl.AchievementServeDonut();
						if(TutorialRes3.isTutorial == true) {
							Manage.Round_Pan [0].GetComponent<DragButton2> ().MeatCompletel = false;
						}
						break;
					case DragOderFood2.ListFood.Coffe:
						CaculatorCoins ();
						idFood = 0;
						break;
					case DragOderFood2.ListFood.DonutHoles:
						CaculatorCoins ();
						idFood = 0;
						break;
					default:
						break;
					}

					if (TutorialRes3.isTutorial == true) {
						TutorialRes3.instance.FinishTutorial("TutorialDay1Res3");
					}
					break;
				}
			}
			// Splits earnings, e.g. PriceFood 20 with x = 2 puts 10 in numCoinFood and 10 in
			// numDoubleCoin. With x = 1 everything goes to numCoinFood.
			GameSetting.numCoinFood+=PriceFood/x;
			GameSetting.numDoubleCoin+=(PriceFood-(PriceFood/x));
			// If the gap since the last serve exceeds the combo window, the combo restarts at 1;
			// otherwise it counts up, spawning popups at 3, 4 and 5. Levels 4 and 5 first zero
			// numberCoins on existing ComboController objects.
			if(GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo>0) {
				GameManage.coutCombo = 1;
			} else if(GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0) {
				
				GameManage.coutCombo++;
				
				if(GameManage.coutCombo == 3) {
					CallCombo ( _list_player [idCus].gameObject ,3);
				} else if(GameManage.coutCombo == 4) {

					ComboController comboC = FindObjectOfType<ComboController>();
					if(comboC)
					{
						comboC.numberCoins=0;
					}
					CallCombo ( _list_player [idCus].gameObject ,4);

				} else if(GameManage.coutCombo == 5) {
					TopBar.instance.ResetCombo();
					ComboController[] comboC = FindObjectsOfType<ComboController>();
					if(comboC.Length>0)
					{
						for(int i=0;i<comboC.Length;i++)
						{
							comboC[i].numberCoins=0;
						}
					}
					CallCombo ( _list_player [idCus].gameObject ,5);
				}
			} else {
				GameManage.coutCombo = 0;
			}
			// Restarts the combo window from this serve.
			GameManage.coutTimeCombo = 0;
			_list_player.Clear ();

		} else {
			
			// The first tap after a pause only restarts the timer; a tap within 0.5 s after it
			// discards the donut.
			if (timeTap >= 0.5f) {
				timeTap = 0;
			} else if (this.transform.Find ("DonutSpine") != null) {
				if (TutorialRes3.isTutorial == true) {
					return;
				}
				idFood = 0;
				Manage.SetState_ListDish_Bugger ["Bugger" + PanMeatID.ToString()] = 0;

				this.transform.Find ("DonutSpine").gameObject.SetActive (false);

				SoundManager.instance.SoundRecycleBin();
				// Endless mode loses at once. Otherwise, once the trash tutorial has been seen,
				// only levels where LevelNoTrash is true are lost; before that, the tutorial is
				// shown instead.
				if (GameSetting.isEndlessLv == true) {					
					GameSetting.typeError = GameSetting.TypeError.NoTrash;
					TopBar.instance.CallGameLostEndless();
					
				} else {

					if(PlayerPrefs.HasKey("TutorialTrash"))
					{
						if(GameSetting.LevelNoTrash() == true)
						{
							TopBar.instance.CallGameLost();
						}
					}
					else
					{
						TopBar.instance.CallTutorialTrash();
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Adds the final price, with both the double-coin and Noel multipliers already applied, to the
	/// current coins.
	/// </summary>
	void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

	/// <summary>
	/// Spawns a combo popup at the customer's position, but only on levels where
	/// GameSetting.LevelCoin() is true.
	/// </summary>
	void CallCombo(GameObject g , int number){
			
		if(GameSetting.LevelCoin() == false) {
			return;
		}

		GameObject comboClone = Instantiate (UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity) as GameObject;
		comboClone.transform.parent = g.transform.parent;
		comboClone.transform.localScale = Vector3.one;
		comboClone.transform.localPosition = g.transform.localPosition;
		comboClone.GetComponent<ComboController> ().numberCombo = number;
		comboClone.SetActive (true);
	}

	/// <summary>
	/// After the delay, shows the popup only if the combo count still equals number.
	/// </summary>
	IEnumerator comboStar(GameObject g, float time,int number){
		yield return new WaitForSeconds (time);
		print (g.name);
		if (GameManage.coutCombo == number) {
			GameObject comboClone = Instantiate (UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity) as GameObject;
			comboClone.transform.parent = g.transform.parent;
			comboClone.transform.localScale = Vector3.one;
			comboClone.transform.localPosition = g.transform.localPosition;
			comboClone.GetComponent<ComboController> ().numberCombo = number;
			comboClone.SetActive (true);
		}
	}


	/// <summary>
	/// Shows a "-3" popup at the recycle bin and refreshes the coin bar for the listed isFinish
	/// values. It adds 3 to numCoinBin only while coins are positive.
	/// </summary>
	void SubCoinRecycleBin(){
		
		GameObject textCoinSubClone = (UnityEngine.GameObject)(GameObject.Instantiate (Resources.Load ("Prefab/Bonus"), 
			Vector3.one, Quaternion.identity));
		textCoinSubClone.transform.parent = Manage.RecycleBin.transform;
		textCoinSubClone.transform.localScale = Vector3.one;
		textCoinSubClone.transform.localPosition = Vector3.zero;
		textCoinSubClone.GetComponent<BonusController>().textCoin.text = "-" +3;
		textCoinSubClone.SetActive (true);	

		switch (GameSetting.isFinish) {
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:
			TopBar.instance.updateProgressCoin ();			
			break;
		default:
			break;
		}

		if (GameSetting.Current_Coins >0){
			GameSetting.numCoinBin += 3;
		}
		
	}

	void OnAddScoreTopping()
    {

        // Ids 1, 6, 11 and 12 are the items whose price has no topping term, so only topped donuts
        // count toward the topping goal.
        if (idFood != 1 && idFood != 6 && idFood != 11 && idFood != 12)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
        
    }

}
