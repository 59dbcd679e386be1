/*
 * Turns a tap on a counter slot holding a finished cake, cannoli or cream into a served order or a
 * discarded item. OnPointerDown prices the item held in idFood, searches the GameManage customer
 * list for untagged-done customers still waiting on that id, and serves the one with the most time
 * left. Serving spawns a flying food prefab toward that customer's order slot, empties this slot
 * and its dish state, pays coins and advances the shared static combo counter. With no matching
 * customer, a second tap less than half a second after the timer was last reset throws a cake or
 * cannoli away, which can end the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using UnityEngine.Analytics;
using Analytics = UnityEngine.Analytics.Analytics;
using Spine;

public class DragOrderFood8 : MonoBehaviour, IPointerDownHandler
{
	public enum ListFood
	{
		CakeOrder,
		CanolliOrder,
		Cream
	}

	/// <summary>
	/// Selects which dish dictionary is freed after serving and whether an empty slot forwards taps
	/// to the cream machine.
	/// </summary>
	public DragOrderFood8.ListFood _listFoodOrder;

	/// <summary>
	/// Id of the item on this slot; 0 means empty. Ids 1–12 are cakes, 13 cannoli and 14 cream,
	/// matching the price switch and prefab choice.
	/// </summary>
	public int idFood;

	public int DishCakeID;

	public int DishCanolliID;

	public SkeletonGraphic CreamSpine;

	/// <summary>
	/// Scratch list of matching customers, filled and cleared within a single serving tap.
	/// </summary>
	public List<PlayerController> _list_player;

	/// <summary>
	/// Largest _timeLeft seen while choosing a customer; reset to 0 on every tap.
	/// </summary>
	private float max;

	private int idCus;

	protected GameManage _manage;

	protected int PriceFood;

	/// <summary>
	/// Seconds since the trash timer was last reset, used to detect a quick second tap.
	/// </summary>
	private float timeTap;

	private PointerEventData eventDataNull;

	private void Start()
	{
		this._list_player = new List<PlayerController>();
	}

	protected GameManage Manage
	{
		get
		{
			// Looked up once by the "GameController" tag and cached for later calls.
			if (this._manage == null)
			{
				this._manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return this._manage;
		}
	}

	private void Update()
	{
		// Keeps counting even after successful serves; only the no-customer branch resets it.
		this.timeTap += Time.deltaTime;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.instance.Sound_TapFood();
		// An empty cream slot forwards the tap to the first filled cream slot of the current
		// machine upgrade: two slots at level 2, three at level 3, none at any other level. The
		// forwarded call runs this method on that slot, so it serves from there.
		if (this._listFoodOrder == DragOrderFood8.ListFood.Cream && this.idFood == 0)
		{
			if (CakeShopData.CreamMachineUp == 2)
			{
				if (this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood8>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood8>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood8>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood8>().ClickButton();
				}
			}
			else if (CakeShopData.CreamMachineUp == 3)
			{
				if (this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood8>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood8>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood8>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood8>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood8>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood8>().ClickButton();
				}
			}
			return;
		}
		if (this.idFood == 0)
		{
			return;
		}
		// Multiplier for double-coin mode; the unmultiplied share is recovered later by dividing
		// by it.
		int num = 1;
		if (GameConstan.doubleCoin)
		{
			num = 2;
		}
		int num2 = this.idFood;
		switch (num2)
		{
		case 1:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PricePink;
			break;
		case 2:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PricePink;
			break;
		case 3:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceChocolateIcing;
			break;
		case 4:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceChocolateIcing;
			break;
		case 5:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceStrawBerry + CakeShopData.PriceWhite;
			break;
		case 6:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceChocolateFlake + CakeShopData.PriceWhite;
			break;
		case 7:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PricePink + CakeShopData.PriceBlueBurry;
			break;
		case 8:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing + CakeShopData.PriceBlueBurry;
			break;
		case 9:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceWhite + CakeShopData.PriceBlueBurry;
			break;
		case 10:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PricePink;
			break;
		case 11:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceChocolateIcing;
			break;
		case 12:
			this.PriceFood = CakeShopData.PriceVanilla + CakeShopData.PriceWhite;
			break;
		case 13:
			this.PriceFood = CakeShopData.PriceCanolli;
			SoundManager.instance.SoundDrinkClick();
			break;
		case 14:
			this.PriceFood = CakeShopData.PriceCream;
			break;
		}
		// For example, a base price of 10 with double coins gives 20 here, and 40 if the served
		// customer is a Noel customer.
		this.PriceFood *= num;
		this.idCus = 0;
		this.max = 0f;
		for (int i = 0; i < this.Manage._List_Player.Count; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				// A customer qualifies if any of its three order slots wants this id and it is not
				// yet tagged PlayerDone; the break adds each customer at most once.
				if (this.Manage._List_Player[i].idFood[j] == this.idFood && this.Manage._List_Player[i].tag == "Player")
				{
					this._list_player.Add(this.Manage._List_Player[i]);
					break;
				}
			}
		}
		if (this._list_player.Count > 0)
		{
			for (int k = 0; k < this._list_player.Count; k++)
			{
				// Picks the candidate with the largest _timeLeft above max. If none beats max,
				// idCus stays 0, which is the first candidate.
				if (this._list_player[k] != null && this.max < this._list_player[k]._timeLeft)
				{
					this.max = this._list_player[k]._timeLeft;
					this.idCus = k;
				}
			}
			// Guards the index before it is used on the list.
			if (this.idCus < this._list_player.Count)
			{
				for (int l = 0; l < this._list_player[this.idCus].idFood.Length; l++)
				{
					// Only the first slot wanting this id is served; the break below stops after
					// one item per tap.
					if (this._list_player[this.idCus].idFood[l] == this.idFood)
					{
						PlayerController playerController = this._list_player[this.idCus];
						playerController.idFood[l] = 0;
						// Records the time left at the moment of serving on the customer.
						playerController.timeCout = playerController._timeLeft;
						playerController.OrderSussuce(l, this.idFood);
						this.OnAddScoreTopping();
						if (playerController.isNoel)
						{
							this.PriceFood *= 2;
						}
						// The flying item starts at the tap position converted to world space,
						// flattened to z = 0.
						Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						GameObject gameObject;
						// Prefab choice follows the id ranges: cakes also pass their id so the
						// image shows the right cake.
						if (this.idFood < 13)
						{
							gameObject = (GameObject)UnityEngine.Object.Instantiate(FoodManager8.intance.List_Food[0], new Vector3(vector.x, vector.y, 0f), Quaternion.identity);
							gameObject.GetComponent<CakeImage>().numCake = this.idFood;
						}
						else if (this.idFood == 13)
						{
							gameObject = (GameObject)UnityEngine.Object.Instantiate(FoodManager8.intance.List_Food[1], new Vector3(vector.x, vector.y, 0f), Quaternion.identity);
						}
						else
						{
							gameObject = (GameObject)UnityEngine.Object.Instantiate(FoodManager8.intance.List_Food[2], new Vector3(vector.x, vector.y, 0f), Quaternion.identity);
						}
						gameObject.transform.SetParent(base.transform);
						if (TutorialRes8.isTutorial)
						{
							// During the tutorial the item is reparented three levels up instead
							// of staying under this slot.
							gameObject.transform.SetParent(base.transform.parent.parent.parent);
						}
						gameObject.transform.localScale = Vector3.one;
						// The item flies to the customer's order-slot child with the same index as
						// the cleared order slot.
						gameObject.GetComponent<MoveOrder8>()._target = this._list_player[this.idCus].MenuOrder.transform.GetChild(l);
						// Hides the served item's visual. For a cream glass, the fill animation
						// for the current cream upgrade is restarted without looping, running
						// twice as fast under fast cooking, and the Clock child is shown again.
						if (base.transform.Find("CakeSpine") != null)
						{
							base.transform.Find("CakeSpine").gameObject.SetActive(false);
						}
						else if (base.transform.Find("CanolliSpine") != null)
						{
							base.transform.Find("CanolliSpine").gameObject.SetActive(false);
						}
						else if (base.transform.Find("Glass") != null)
						{
							this.CreamSpine.startingAnimation = "icecream_" + CakeShopData.CreamUp;
							this.CreamSpine.startingLoop = false;
							if (GameConstan.fastCooking)
							{
								this.CreamSpine.timeScale = DragButton8.timeCream * 2f;
							}
							else
							{
								this.CreamSpine.timeScale = DragButton8.timeCream;
							}
							this.CreamSpine.Initialize(true);
							GameObject gameObject2 = base.transform.Find("Clock").gameObject;
							gameObject2.SetActive(true);
						}
						// When all three order slots are 0 the customer is finished; the new tag
						// keeps it out of future searches.
						if (this._list_player[this.idCus].idFood[0] == 0 && this._list_player[this.idCus].idFood[1] == 0 && this._list_player[this.idCus].idFood[2] == 0)
						{
							this._list_player[this.idCus].OrderDone();
							this._list_player[this.idCus].tag = "PlayerDone";
						}
						switch (this._listFoodOrder)
						{
						case DragOrderFood8.ListFood.CakeOrder:
							this.Manage.SetState_ListDish_Bugger["Bugger" + this.DishCakeID] = 0;
							this.CaculatorCoins();
							// Clearing idFood makes later taps on this slot return early until it
							// is refilled.
							this.idFood = 0;
							if (TutorialRes8.isTutorial)
							{
								FoodManager8.intance.cakeSpine[0].gameObject.SetActive(false);
								TutorialRes8.instance.SetStep(5);
							}
							AchievementControl.AchievementServeCakes();
							break;
						case DragOrderFood8.ListFood.CanolliOrder:
							this.Manage.SetState_ListDish_Hotdog["Hotdog" + this.DishCanolliID] = 0;
							this.CaculatorCoins();
							this.idFood = 0;
							break;
						case DragOrderFood8.ListFood.Cream:
							this.CaculatorCoins();
							this.idFood = 0;
							break;
						}
						break;
					}
				}
				// Splits the paid amount into base coins and the double-coin bonus. With the 40
				// above and num = 2, 20 goes to numCoinFood and 20 to numDoubleCoin.
				GameSetting.numCoinFood += this.PriceFood / num;
				GameSetting.numDoubleCoin += this.PriceFood - this.PriceFood / num;
				// A serve after the combo window has expired restarts the chain at 1; a serve
				// inside the window, or the first one, advances it. Counts 3, 4 and 5 show combo
				// effects.
				if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
				{
					GameManage.coutCombo = 1;
				}
				else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
				{
					GameManage.coutCombo++;
					if (GameManage.coutCombo == 3)
					{
						this.CallCombo(this._list_player[this.idCus].gameObject, 3);
					}
					else if (GameManage.coutCombo == 4)
					{
						// At combo 4, zeroes the coin count of one existing combo popup before
						// spawning the new one; at combo 5 the top bar combo is reset and every
						// popup is zeroed.
						ComboController comboController = UnityEngine.Object.FindObjectOfType<ComboController>();
						if (comboController)
						{
							comboController.numberCoins = 0;
						}
						this.CallCombo(this._list_player[this.idCus].gameObject, 4);
					}
					else if (GameManage.coutCombo == 5)
					{
						TopBar.instance.ResetCombo();
						ComboController[] array = UnityEngine.Object.FindObjectsOfType<ComboController>();
						if (array.Length > 0)
						{
							for (int m = 0; m < array.Length; m++)
							{
								array[m].numberCoins = 0;
							}
						}
						this.CallCombo(this._list_player[this.idCus].gameObject, 5);
					}
				}
				else
				{
					GameManage.coutCombo = 0;
				}
				// Restarts the combo window after every serve.
				GameManage.coutTimeCombo = 0f;
				this._list_player.Clear();
			}
		}
		else if (this.timeTap >= 0.5f)
		{
			this.timeTap = 0f;
		}
		else if (base.transform.Find("CakeSpine") != null)
		{
			// Discarding is disabled during the tutorial.
			if (TutorialRes8.isTutorial)
			{
				return;
			}
			this.idFood = 0;
			this.Manage.SetState_ListDish_Bugger["Bugger" + this.DishCakeID] = 0;
			base.transform.Find("CakeSpine").gameObject.SetActive(false);
			// In endless levels any discard ends the run with the NoTrash reason and skips the
			// trash sound.
			if (GameSetting.isEndlessLv)
			{
				GameSetting.typeError = GameSetting.TypeError.NoTrash;
				TopBar.instance.CallGameLostEndless();
				return;
			}
			// Outside endless levels, the first discard shows the trash tutorial; later ones lose
			// the level only if the level forbids trashing.
			if (PlayerPrefs.HasKey("TutorialTrash"))
			{
				if (GameSetting.LevelNoTrash())
				{
					TopBar.instance.CallGameLost();
				}
			}
			else
			{
				TopBar.instance.CallTutorialTrash();
			}
			SoundManager.instance.SoundRecycleBin();
		}
		else if (base.transform.Find("CanolliSpine") != null)
		{
			if (TutorialRes8.isTutorial)
			{
				return;
			}
			this.idFood = 0;
			this.Manage.SetState_ListDish_Hotdog["Hotdog" + this.DishCanolliID] = 0;
			base.transform.Find("CanolliSpine").gameObject.SetActive(false);
			if (GameSetting.isEndlessLv)
			{
				GameSetting.typeError = GameSetting.TypeError.NoTrash;
				TopBar.instance.CallGameLostEndless();
				return;
			}
			if (PlayerPrefs.HasKey("TutorialTrash"))
			{
				if (GameSetting.LevelNoTrash())
				{
					TopBar.instance.CallGameLost();
				}
			}
			else
			{
				TopBar.instance.CallTutorialTrash();
			}
			SoundManager.instance.SoundRecycleBin();
		}
	}

	/// <summary>
	/// Adds the already multiplied price to the current coins and refreshes the coin progress bar.
	/// </summary>
	private void CaculatorCoins()
	{
		GameSetting.Current_Coins += this.PriceFood;
		TopBar.instance.updateProgressCoin();
	}

	/// <summary>
	/// Lets other slots trigger this slot's tap logic; eventDataNull is never assigned, and
	/// OnPointerDown does not read its argument.
	/// </summary>
	public void ClickButton()
	{
		this.OnPointerDown(this.eventDataNull);
	}

	/// <summary>
	/// Waits the given time, then spawns a combo popup beside g only if the combo count still
	/// equals number, so a chain that moved on in the meantime shows nothing.
	/// </summary>
	private IEnumerator comboStar(GameObject g, float time, int number)
	{
		yield return new WaitForSeconds(time);
		MonoBehaviour.print(g.name);
		if (GameManage.coutCombo == number)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
			gameObject.transform.parent = g.transform.parent;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = g.transform.localPosition;
			gameObject.GetComponent<ComboController>().numberCombo = number;
			gameObject.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// Only in levels where LevelCoin holds, spawns the combo popup as a sibling of the customer at
	/// the customer's local position, labelled with the combo count.
	/// </summary>
	private void CallCombo(GameObject g, int number)
	{
		if (!GameSetting.LevelCoin())
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
		gameObject.transform.parent = g.transform.parent;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = g.transform.localPosition;
		gameObject.GetComponent<ComboController>().numberCombo = number;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Marks this slot's Fried entry as filled, shows its image, loads it with id 13 (priced as
	/// cannoli) and sets the machine state back to 0.
	/// </summary>
	private void updateMachine()
	{
		int index = base.gameObject.GetComponent<Fried>().index;
		this.Manage.List_Fried["Fried" + index] = 1;
		base.gameObject.GetComponent<Image>().enabled = true;
		this.idFood = 13;
		this.Manage.StateMachine["Machine"] = 0;
	}

	/// <summary>
	/// Shows a "-3" bonus popup on the recycle bin and, when coins are above 0, adds 3 to the bin
	/// coin tally.
	/// </summary>
	private void SubCoinRecycleBin()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity);
		gameObject.transform.parent = this.Manage.RecycleBin.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.GetComponent<BonusController>().textCoin.text = "-" + 3;
		gameObject.SetActive(true);
		// The coin progress bar is refreshed only for the listed isFinish values.
		switch (GameSetting.isFinish)
		{
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:
			TopBar.instance.updateProgressCoin();
			break;
		}
		if (GameSetting.Current_Coins > 0)
		{
			GameSetting.numCoinBin += 3;
		}
	}

	private void OnAddScoreTopping()
	{
		// Only ids 1–9, the three-part cakes, count toward the topping achievement and daily goal.
		if (this.idFood < 10)
		{
			AchievementControl.AchievementAndDailyGoalTopping();
		}
	}
}
