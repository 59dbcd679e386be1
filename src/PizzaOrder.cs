/*
 * Shows the finished pizza an order asks for. Start loads the done sprites from FoodManager6, then
 * numPizza chooses which toppings to show, using the same ids that PizzaCook.SetIdFood returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class PizzaOrder : MonoBehaviour
{
	public int numPizza;

	public Image Pizza;

	public Image Sauce;

	public Image Peppers;

	public Image Pepperoni;

	public Image Mozarella;

	public Image Mushrooms;

	private void Start()
	{
		Sauce.sprite = FoodManager6.instance._sauceDone;
		Pepperoni.sprite = FoodManager6.instance._pepperoni;
		Mozarella.sprite = FoodManager6.instance._mozarella;
		Mushrooms.sprite = FoodManager6.instance._mushroom;
		Peppers.sprite = FoodManager6.instance._peppers;
		Pizza.sprite = FoodManager6.instance._pizzaDone;
		SetImagePizza();
	}

	public void SetImagePizza()
	{
		// For example, 7 shows sauce, mozarella and mushrooms. Any value outside 1 to 12 shows no
		// topping. This method only turns toppings on, so after changing numPizza, call
		// ResetDishPizza first or toppings from the earlier id stay visible.
		switch (numPizza)
		{
		case 1:
			Sauce.gameObject.SetActive(value: true);
			break;
		case 2:
			Mozarella.gameObject.SetActive(value: true);
			break;
		case 3:
			Sauce.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			break;
		case 4:
			Sauce.gameObject.SetActive(value: true);
			Peppers.gameObject.SetActive(value: true);
			break;
		case 5:
			Sauce.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Peppers.gameObject.SetActive(value: true);
			break;
		case 6:
			Sauce.gameObject.SetActive(value: true);
			Mushrooms.gameObject.SetActive(value: true);
			break;
		case 7:
			Sauce.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Mushrooms.gameObject.SetActive(value: true);
			break;
		case 8:
			Sauce.gameObject.SetActive(value: true);
			Peppers.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Mushrooms.gameObject.SetActive(value: true);
			break;
		case 9:
			Sauce.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Pepperoni.gameObject.SetActive(value: true);
			break;
		case 10:
			Sauce.gameObject.SetActive(value: true);
			Peppers.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Pepperoni.gameObject.SetActive(value: true);
			break;
		case 11:
			Sauce.gameObject.SetActive(value: true);
			Mushrooms.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Pepperoni.gameObject.SetActive(value: true);
			break;
		case 12:
			Sauce.gameObject.SetActive(value: true);
			Mushrooms.gameObject.SetActive(value: true);
			Peppers.gameObject.SetActive(value: true);
			Mozarella.gameObject.SetActive(value: true);
			Pepperoni.gameObject.SetActive(value: true);
			break;
		}
	}

	public void ResetDishPizza()
	{
		// Leaves the Pizza base as it is and hides only the toppings.
		Sauce.gameObject.SetActive(value: false);
		Peppers.gameObject.SetActive(value: false);
		Pepperoni.gameObject.SetActive(value: false);
		Mozarella.gameObject.SetActive(value: false);
		Mushrooms.gameObject.SetActive(value: false);
	}
}
