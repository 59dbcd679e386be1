/*
 * Sets up the pizza-and-chicken station when it is enabled, and acts as the shared sprite cache
 * that PizzaCook, PizzaOrder and MoveOrder6 read through the static instance. OnEnable unlocks
 * ovens, shows the topping sources allowed by the FoodID1 level and, if FoodID2 is 1, the chicken
 * machine and its dishes. It then calls LoadFoodItem, which fills the public sprite fields from
 * the atlas. Those fields stay null until that call, so readers must run after it. Sprite names
 * carry upgrade-level prefixes taken from GameSetting.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager6 : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake is the one every other class
	/// uses.
	/// </summary>
	public static FoodManager6 instance;

	[SerializeField]
	private GameObject ChickenTray;

	[SerializeField]
	private GameObject[] LockItemPizza;

	[SerializeField]
	private GameObject[] LockDishChicken;

	public GameObject ChickenMachine;

	public GameObject Chicken;

	public GameObject Sauce;

	public GameObject Peppers;

	public GameObject Pepperoni;

	public GameObject Mozarella;

	public GameObject Mushrooms;

	public GameObject[] List_Dish_Chicken;

	public GameObject[] LockOven;

	public SkeletonAnimation animationSpine;

	private const string Bin_Open = "open";

	private const string Bin_Close = "close";

	private string currentAnim = string.Empty;

	public Image btnMachine;

	public GameObject tutorialGamePlay;

	public GameObject[] List_Food_Order;

	public GameObject[] List_Food;

	public UnityEngine.U2D.SpriteAtlas atlas;

	public Sprite _sauce;

	public Sprite _sauceDone;

	public Sprite _pepperoni;

	public Sprite _mozarella;

	public Sprite _mushroom;

	public Sprite _peppers;

	public Sprite _pizzaBun;

	public Sprite _pizzaDone;

	public Sprite _pizzaBurn;

	public Sprite _soda;

	public Sprite _soda0;

	public Sprite _machineCook;

	public Sprite _machine0;

	public Sprite _orderChicken;

	public Sprite _chicken;

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		// Starts at 1, so LockOven[0] is never changed here; with Square_Pan_Num 3, LockOven[1]
		// and LockOven[2] are hidden. LockOven needs at least Square_Pan_Num entries.
		for (int i = 1; i < GameSetting.Square_Pan_Num; i++)
		{
			LockOven[i].SetActive(false);
		}
		// Each level adds one topping to the previous level's set, so level 3 shows sauce,
		// mozarella and peppers. A value outside 1 to 5 shows no topping.
		switch (GameSetting.FoodID1)
		{
		case 1:
			LoadSauce();
			break;
		case 2:
			LoadSauce();
			LoadMozarella();
			break;
		case 3:
			LoadSauce();
			LoadMozarella();
			LoadPeppers();
			break;
		case 4:
			LoadSauce();
			LoadMozarella();
			LoadPeppers();
			LoadMushrooms();
			break;
		case 5:
			LoadSauce();
			LoadMozarella();
			LoadPeppers();
			LoadMushrooms();
			LoadPepperoni();
			break;
		}
		if (GameSetting.FoodID2 == 1)
		{
			LoadChicken();
			ChickenMachine.SetActive(true);
			SetOpenDishChicken();
		}
		LoadFoodItem();
	}

	private void SetOpenDishChicken()
	{
		// Shows the first ChickenMachineUp dishes, so that value must not exceed the length of
		// List_Dish_Chicken.
		for (int i = 0; i < GameSetting.ChickenMachineUp; i++)
		{
			List_Dish_Chicken[i].SetActive(true);
		}
	}

	private void LoadSauce()
	{
		// The upgrade level is used as a name prefix, so SauceUp 2 looks up "2sauce". A name
		// missing from the atlas gives a null sprite.
		Sauce.GetComponent<Image>().sprite = LoadImage($"{GameSetting.SauceUp}sauce");
		Sauce.SetActive(value: true);
	}

	private void LoadMozarella()
	{
		Mozarella.GetComponent<Image>().sprite = LoadImage($"{GameSetting.MozarellaUp}Mozarella");
		Mozarella.SetActive(value: true);
	}

	private void LoadPeppers()
	{
		Peppers.GetComponent<Image>().sprite = LoadImage($"{GameSetting.PeppersUp}Peppers");
		Peppers.SetActive(value: true);
	}

	private void LoadMushrooms()
	{
		Mushrooms.GetComponent<Image>().sprite = LoadImage($"{GameSetting.MushroomsUp}Mushrooms");
		Mushrooms.SetActive(value: true);
	}

	private void LoadPepperoni()
	{
		Pepperoni.GetComponent<Image>().sprite = LoadImage($"{GameSetting.PepperoniUp}Pepperoni");
		Pepperoni.SetActive(value: true);
	}

	private void LoadChicken()
	{
		Chicken.GetComponent<Image>().sprite = LoadImage($"{GameSetting.ChickenUp}ChickenTray");
		Chicken.SetActive(value: true);
	}

	private void Start()
	{
		if (!GameSetting.isDecorate && TutorialRes6.HasTutorial("TutorialPepperoni"))
		{
			// The copy is reparented under Canvas/Panel. Zeroing both offsets makes its rect match
			// its anchors inside that panel.
			GameObject gameObject = UnityEngine.Object.Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
			gameObject.transform.parent = GameObject.Find("Canvas/Panel").transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
			gameObject.SetActive(value: true);
		}
	}

	private void LoadFoodItem()
	{
		// Names without a prefix are shared by every upgrade level. Soda and chicken sprites
		// follow their own upgrade counters.
		_sauce = LoadImage("sauce-pizza");
		_sauceDone = LoadImage("sauce-pizza-done");
		_pepperoni = LoadImage("1pepperoni-pizza");
		_mozarella = LoadImage("mozarella-done");
		_mushroom = LoadImage("1mushroom-pizza");
		_peppers = LoadImage("1peppers-pizza");
		_pizzaBun = LoadImage("bun-pizza");
		_pizzaDone = LoadImage("bun-pizza-done");
		_pizzaBurn = LoadImage("bun-pizza-burn");
		_soda = LoadImage($"{GameSetting.SodaPizzaUp}soda");
		_soda0 = LoadImage($"{GameSetting.SodaPizzaUp}glass0");
		_machineCook = LoadImage("machine1");
		_machine0 = LoadImage("machine0");
		_orderChicken = LoadImage($"{GameSetting.ChickenUp}orderChicken");
		_chicken = LoadImage($"{GameSetting.ChickenUp}chicken");
	}

	public void ActiveDoubleCoin()
	{
		for (int i = 0; i < GameSetting.ChickenMachineUp; i++)
		{
			// Turns on the first child of each unlocked dish. A dish with no children throws here.
			List_Dish_Chicken[i].transform.GetChild(0).gameObject.SetActive(value: true);
		}
	}

	public void SetAnimationBin()
	{
		// The guard keeps a second call from restarting the open animation while the bin is
		// already open.
		if (!("open" == currentAnim))
		{
			animationSpine.state.SetAnimation(0, "open", loop: false);
			currentAnim = "open";
			// Invoked by name, so renaming SetCloseBin silently stops the bin from closing.
			// Closing sets currentAnim to "close", which lets the next call open the bin again.
			Invoke("SetCloseBin", 1f);
		}
	}

	public void SetCloseBin()
	{
		if (!("close" == currentAnim))
		{
			animationSpine.state.SetAnimation(0, "close", loop: false);
			currentAnim = "close";
		}
	}

	/// <summary>
	/// Any exception from the atlas is swallowed, so a failed lookup returns null like a missing
	/// name does. A found sprite is renamed to the requested name.
	/// </summary>
	public Sprite LoadImage(string name)
	{
		Sprite sprite = null;
		try
		{
			sprite = atlas.GetSprite(name);
		}
		catch (Exception)
		{
		}
		if (sprite != null)
		{
			sprite.name = name;
		}
		return sprite;
	}
}
