/*
 * Holds the pizza being built on one oven. SetImagePizza turns on the toppings flagged in
 * GameSetting and clears those flags. SetIdFood turns the visible topping mix into an order id
 * from 1 to 12, numbered the same way as PizzaOrder. ResetOvenPizza hides every topping again. All
 * sprites come from FoodManager6's cache, so that cache must be filled first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PizzaCook : MonoBehaviour
{
	public int numPizza;

	public Image Pizza;

	public Image Sauce;

	public Image Peppers;

	public Image Pepperoni;

	public Image Mozarella;

	public Image Mushrooms;

	public bool SauceActive;

	public bool PeppersActive;

	public bool PepperoniActive;

	public bool MozarellaActive;

	public bool MushroomsActive;

	private void OnEnable()
	{
	}

	private void Start()
	{
		Sauce.sprite = FoodManager6.instance._sauce;
		Pepperoni.sprite = FoodManager6.instance._pepperoni;
		Mozarella.sprite = FoodManager6.instance._mozarella;
		Mushrooms.sprite = FoodManager6.instance._mushroom;
		Peppers.sprite = FoodManager6.instance._peppers;
	}

	/// <summary>
	/// The toppings flagged so far are shown on the base, then the flags are used up.
	/// </summary>
	public void SetImagePizza()
	{
		Pizza.sprite = FoodManager6.instance._pizzaBun;
		Sauce.sprite = FoodManager6.instance._sauce;
		Pepperoni.sprite = FoodManager6.instance._pepperoni;
		Mozarella.sprite = FoodManager6.instance._mozarella;
		Mushrooms.sprite = FoodManager6.instance._mushroom;
		Peppers.sprite = FoodManager6.instance._peppers;
		// At tutorial step 2, sauce is shown even when its flag is not set.
		if (GameSetting.ActiveSauce || TutorialRes6.CurrentStep == 2)
		{
			Sauce.gameObject.SetActive(value: true);
		}
		if (GameSetting.ActiveMorazella)
		{
			Mozarella.gameObject.SetActive(value: true);
		}
		if (GameSetting.ActivePeppers)
		{
			Peppers.gameObject.SetActive(value: true);
		}
		if (GameSetting.ActiveMushrooms)
		{
			Mushrooms.gameObject.SetActive(value: true);
		}
		if (GameSetting.ActivePepperoni)
		{
			Pepperoni.gameObject.SetActive(value: true);
		}
		// Clearing the shared flags here means each pending topping is applied to one pizza only.
		GameSetting.ActiveSauce = false;
		GameSetting.ActiveMorazella = false;
		GameSetting.ActivePeppers = false;
		GameSetting.ActiveMushrooms = false;
		GameSetting.ActivePepperoni = false;
		// These bools are only set here and only cleared by ResetOvenPizza. Toppings shown on
		// earlier calls therefore stay counted until a reset.
		if (Sauce.gameObject.activeSelf)
		{
			SauceActive = true;
		}
		if (Peppers.gameObject.activeSelf)
		{
			PeppersActive = true;
		}
		if (Pepperoni.gameObject.activeSelf)
		{
			PepperoniActive = true;
		}
		if (Mozarella.gameObject.activeSelf)
		{
			MozarellaActive = true;
		}
		if (Mushrooms.gameObject.activeSelf)
		{
			MushroomsActive = true;
		}
	}

	/// <summary>
	/// Checks run in order and read only each topping's activeSelf. For example, sauce, peppers and
	/// mozarella showing with mushrooms and pepperoni hidden fails the first six tests and returns
	/// 5. A mix not listed, such as no toppings at all, returns -1.
	/// </summary>
	public int SetIdFood()
	{
		if (Sauce.gameObject.activeSelf && Mushrooms.gameObject.activeSelf && Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && Pepperoni.gameObject.activeSelf)
		{
			return 12;
		}
		if (Sauce.gameObject.activeSelf && Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && Pepperoni.gameObject.activeSelf)
		{
			return 11;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && Pepperoni.gameObject.activeSelf)
		{
			return 10;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && Pepperoni.gameObject.activeSelf)
		{
			return 9;
		}
		if (Sauce.gameObject.activeSelf && Mushrooms.gameObject.activeSelf && Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 8;
		}
		if (Sauce.gameObject.activeSelf && Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 7;
		}
		if (Sauce.gameObject.activeSelf && Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && !Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 6;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 5;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && Peppers.gameObject.activeSelf && !Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 4;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 3;
		}
		// Id 2 is the only mix here without sauce: mozarella alone.
		if (!Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 2;
		}
		if (Sauce.gameObject.activeSelf && !Mushrooms.gameObject.activeSelf && !Peppers.gameObject.activeSelf && !Mozarella.gameObject.activeSelf && !Pepperoni.gameObject.activeSelf)
		{
			return 1;
		}
		return -1;
	}

	public void ResetOvenPizza()
	{
		// Hides toppings and clears the bools; the Pizza base sprite is left unchanged.
		Sauce.gameObject.SetActive(value: false);
		Peppers.gameObject.SetActive(value: false);
		Pepperoni.gameObject.SetActive(value: false);
		Mozarella.gameObject.SetActive(value: false);
		Mushrooms.gameObject.SetActive(value: false);
		SauceActive = false;
		PeppersActive = false;
		PepperoniActive = false;
		MozarellaActive = false;
		MushroomsActive = false;
	}
}
