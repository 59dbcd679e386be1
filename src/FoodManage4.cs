/*
 * Sets up a sushi-and-soup kitchen screen from saved GameSetting values each time the component is
 * enabled. It picks upgrade-level sprites for the pans, plate and ingredients, and shows
 * ingredient images or lock overlays according to FoodID1 and FoodID2. On Start it may add a
 * tutorial overlay under the canvas panel, and it moves the trash bin on iPad-sized screens. Every
 * sprite lookup goes through GetSPriteAtlas, which maps an upgrade index to one of the atlases.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;

public class FoodManage4 : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points to whichever instance woke last.
	/// </summary>
	public static FoodManage4 instance;
	[SerializeField]
	private Image tuna;
	[SerializeField]
	private Image salmon;
	[SerializeField]
	private Image avocado;
	[SerializeField]
	private Image wasabi;
	[SerializeField]
	private Image ginger;
	[SerializeField]
	private Image onion;

	[SerializeField]
	private Image plate;
	[SerializeField]
	private Image MachineSoup;
	[SerializeField]
	private Image MachineSushi;
    [SerializeField]
    private Image seaweed;
    [SerializeField]
    private Image boxSeaweed;

    [SerializeField]
	private Image[] rice;
	[SerializeField]
	private GameObject lockSalmon;
	[SerializeField]
	private GameObject lockAvocado;
	[SerializeField]
	private GameObject lockWasabi;
	[SerializeField]
	private GameObject lockGinger;
	[SerializeField]
	private GameObject lockOnion;
	[SerializeField]
	private GameObject lockSoup;
    [SerializeField]
    private GameObject lockSeaweed;
    [SerializeField]
	private GameObject lockDish2;
	[SerializeField]
	private GameObject lockDish3;
	[SerializeField]
	private GameObject lockDish4;
    [SerializeField]
    private GameObject trash;
    public GameObject tutorialGamePlay;

    public GameObject [] List_Food_Order;
	public GameObject [] List_Food;

	/// <summary>
	/// Indexed by upgrade level and needs at least four entries, because GetSPriteAtlas reads index
	/// 3 for any level other than 0, 1 or 2.
	/// </summary>
	public SpriteAtlas[] spriteAtlasSushi;
    private void Awake()
    {
        instance = this;
    }
    void OnEnable()
	{
		int countType = GameSetting.Dish_Bugger_Num;
		if (countType == 4) {
			countType = 3;
		}
		MachineSushi.sprite = GetSPriteAtlas ("panSushi", GameSetting.PanSushiUp);
		// The dish count is used as an upgrade index, so 0, 1 and 2 select those atlases and 3 or
		// more selects atlas 3.
		plate.sprite = GetSPriteAtlas ("plate", countType);
		// Each higher FoodID1 shows more ingredients and fewer locks. The cases switch objects on
		// and only case 5 switches one off, so they rely on the scene's starting active states. A
		// value outside 1 to 5 leaves the scene untouched.
		switch (GameSetting.FoodID1) {
		case 1:
			lockSalmon.SetActive (true);
			lockAvocado.SetActive (true);
			lockWasabi.SetActive (true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
			break;
		case 2:
			lockSalmon.SetActive (true);
			lockAvocado.SetActive (true);
			wasabi.gameObject.SetActive (true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                break;
		case 3:
			lockAvocado.SetActive (true);
			wasabi.gameObject.SetActive (true);
			salmon.gameObject.SetActive (true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item", GameSetting.SalmonUp);
                break;
		case 4:
			wasabi.gameObject.SetActive (true);
			salmon.gameObject.SetActive (true);
			avocado.gameObject.SetActive (true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item", GameSetting.SalmonUp);
                avocado.sprite = GetSPriteAtlas("avocado-item", GameSetting.AvocadoUp);
                break;
        // This is the only case that shows seaweed and its box and hides the seaweed lock.
        case 5:
                wasabi.gameObject.SetActive(true);
                salmon.gameObject.SetActive(true);
                avocado.gameObject.SetActive(true);
                seaweed.gameObject.SetActive(true);
                tuna.sprite = GetSPriteAtlas("tuna-item", GameSetting.TunaUp);
                wasabi.sprite = GetSPriteAtlas("wasabi-item", GameSetting.WasabiUp);
                salmon.sprite = GetSPriteAtlas("salmon-item", GameSetting.SalmonUp);
                avocado.sprite = GetSPriteAtlas("avocado-item", GameSetting.AvocadoUp);
                seaweed.sprite = GetSPriteAtlas("seaweed", GameSetting.SeaweedUp);
                boxSeaweed.gameObject.SetActive(true);
                lockSeaweed.SetActive(false);
                break;
        }
	// With FoodID2 at 0, the soup machine is hidden and onion and soup are locked. At 1 only the
	// soup machine is set up, and at 2 onion is unlocked as well.
	switch (GameSetting.FoodID2) {
		case 0:
			lockOnion.SetActive (true);
			lockSoup.SetActive (true);
			MachineSoup.gameObject.SetActive (false);
			break;
		case 1:
			lockOnion.SetActive (true);
				MachineSoup.sprite = GetSPriteAtlas("panSoup", GameSetting.PanSoupUp);
				break;
		case 2:
			onion.gameObject.SetActive (true);
				onion.sprite = GetSPriteAtlas("onion-item", GameSetting.OnionUp);
				MachineSoup.sprite = GetSPriteAtlas("panSoup", GameSetting.PanSoupUp);
				break;

		}
	}
	void Start ()
	{
		// The tutorial overlay is only considered outside decorate mode.
		if (!GameSetting.isDecorate) {
			if (TutorialController.HasTutorial ("TutorialSeaweed") || TutorialController.HasTutorial ("TutorialOnion")) {
				GameObject isObject = Instantiate (tutorialGamePlay, Vector3.one, Quaternion.identity) as GameObject;
				isObject.transform.parent = GameObject.Find ("Canvas/Panel").transform;
				isObject.name = "TutorialRes4";
				isObject.transform.localScale = Vector3.one;
				// Zero offsets after reparenting make the stretched overlay fill the panel
				// exactly.
				isObject.GetComponent<RectTransform> ().offsetMin = new Vector2 (0, 0);
				isObject.GetComponent<RectTransform> ().offsetMax = new Vector2 (0, 0);
				isObject.SetActive (true);
			}
		}
		if (GameSetting.ScreenIpad ()) {
			// Fixed local position used only when the iPad screen check passes.
			trash.transform.localPosition = new Vector3 (470f, -490, 1.0f);
		}
	}

    /// <summary>
    /// Returns the named sprite from the atlas for the upgrade level. For example, indexUpgrade 1
    /// reads atlas 1, while 3, 5 or -1 all fall through to atlas 3.
    /// </summary>
    public Sprite GetSPriteAtlas(string name, int indexUpgrade)
    {
        if (indexUpgrade == 0)
            return spriteAtlasSushi[0].GetSprite(name);
        else if (indexUpgrade == 1)
            return spriteAtlasSushi[1].GetSprite(name);
        else if (indexUpgrade == 2)
            return spriteAtlasSushi[2].GetSprite(name);
        return spriteAtlasSushi[3].GetSprite(name);
    }
}
