/*
 * Prepares the burger-building screen. Awake publishes the component as a static instance.
 * OnEnable loads the topping, bun and burger sprites from a sprite atlas, each name made from a
 * GameSetting prefix plus a base name, and switches on the toppings allowed by
 * GameSetting.FoodID1. Start then chooses between the gameplay tutorial and the decorate tutorial,
 * using tutorial flags kept in PlayerPrefs, and moves the trash for iPad layouts.
 */
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class FoodManage : MonoBehaviour
{
    /// <summary>
    /// The numeric values start at 1 and skip 7.
    /// </summary>
    public enum ListFoodSuccuss
    {
        Burger = 1, Chesebuger = 2, Lettucebuger = 3, Baconbuger = 4, Tomatobuger = 5, Soup = 6, Coke = 8
    }

    /// <summary>
    /// Assigned in Awake, so the most recently awakened copy overrides any earlier one.
    /// </summary>
    public static FoodManage instance;
    public GameObject Tomato;
    public GameObject Lettuce;
    public GameObject Chesse;
    public GameObject Bacon;
    public GameObject[] List_Food_Order = new GameObject[7];
    public GameObject[] List_Food = new GameObject[7];
    public Image imgCheese;
    public Image imgBacon;
    public Image imgLettuce;
    public Image imgBun;
    public Image imgMeat;
    public Image imgTomato;
    public SkeletonGraphic[] Meat;
    public SkeletonGraphic Trash;
    public SkeletonGraphic[] SpineBurger;
    public GameObject tutorialDecorate;
    public GameObject tutorialGamePlay;
    public Sprite[] List_Burger;
    public Sprite imgCoca;
    public SpriteAtlas atlas;
    private void Awake()
    {
        instance = this;
    }
    private void OnEnable()
    {
        // Each sprite name is an upgrade prefix plus a base name; for example, the prefix in
        // GameSetting.MeatUp is put in front of "topping-meat".
        imgMeat.sprite = LoadImage(GameSetting.MeatUp + "topping-meat");
        imgBun.sprite = LoadImage(GameSetting.BurgerUp + "bun");
        imgTomato.sprite = LoadImage(GameSetting.TomatoUp + "tomato");
        imgLettuce.sprite = LoadImage(GameSetting.LettuceUp + "salad");
        imgCheese.sprite = LoadImage(GameSetting.CheeseUp + "cheese");
        imgBacon.sprite = LoadImage(GameSetting.BaconUp + "bacon");
		// Toppings build up level by level: 1 shows cheese, 2 adds lettuce, 3 adds bacon, and 4
		// also shows tomato. Any other value turns nothing on, and nothing is switched off here.
		switch (GameSetting.FoodID1)
        {
            case 1:
                Chesse.SetActive(true);
                break;
            case 2:
                Chesse.SetActive(true);
			    Lettuce.SetActive(true);
                break;
            case 3:
                Chesse.SetActive(true);
                Lettuce.SetActive(true);
                Bacon.SetActive(true);
                break;
            case 4:
			    Lettuce.SetActive(true);
                Tomato.SetActive(true);
			    Chesse.SetActive(true);
			    Bacon.SetActive(true);
                break;

        }
        LoadFoodBurger();
    }
    void Start()
    {
        if (!GameSetting.isDecorate)
        {
            if (TutorialController.HasTutorial("TutorialBacon"))
            {
                // The tutorial is placed under Canvas/Panel with zeroed offsets so that it
                // stretches over its parent.
                GameObject ob = Instantiate(tutorialGamePlay, Vector3.one, Quaternion.identity);
                ob.transform.parent = GameObject.Find("Canvas/Panel").transform;
                ob.name = "Tutorial";
                ob.transform.localScale = Vector3.one;
                ob.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                ob.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                ob.SetActive(true);
            }
        }
        else
        {
            // If the decorate flag is set and no "Dem1car1" key exists, the tutorial is hidden and
            // marked done. If both exist, the tutorial resumes at step 3. Otherwise it starts at
            // step 0 when still pending.
            if (PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 1 && !PlayerPrefs.HasKey("Dem1car1"))
            {
                tutorialDecorate.SetActive(false);
                PlayerPrefs.SetInt("TutorialDecorate", 1);
                PlayerPrefs.SetInt("DecorateBurgercar1", 1);
                if (PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 0)
                {
                    PlayerPrefs.SetInt("DecorateBurgerUsecar", 1);
                }
            }
            else
            {
                if (PlayerPrefsX.GetInt("DecorateBurgercar1", 0) == 1 && PlayerPrefs.HasKey("Dem1car1"))
                {
                    tutorialDecorate.SetActive(true);
                    TutorialDecorate.instance.SetStep(3);
                    TutorialDecorate.isTutorial = true;
                }
                else
                {
                    if (TutorialController.HasTutorial("TutorialDecorate"))
                    {
                        tutorialDecorate.SetActive(true);
                        TutorialDecorate.isTutorial = true;
                        TutorialDecorate.instance.SetStep(0);
                    }
                }
                
            }

        }
        // On iPad screens the trash is moved to a fixed local position.
        if(GameSetting.ScreenIpad())
        {
            Trash.transform.localPosition = new Vector3(-145, -467, 0);
        }



    }
    /// <summary>
    /// Returns null when the atlas throws or has no sprite of that name; a found sprite is renamed
    /// to the requested name.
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
            return null;
        }
        if (sprite != null)
        {
            sprite.name = name;
        }
        return sprite;
    }
    void LoadFoodBurger()
    {

        imgCoca = LoadImage(GameSetting.SodaUp + "soda");
        // Fills slots 0 to 4 with "burger1" to "burger5", so List_Burger needs at least five
        // slots.
        for (int i = 0; i < 5; i++)
        {
            List_Burger[i] = LoadImage(GameSetting.BurgerUp + "burger" + (i + 1));
        }
    }
    void OnDestroy()
    {
        // Replaces the array with an empty one, so the destroyed component no longer holds the
        // sprites.
        List_Burger = new Sprite[0];
    }
}
