/*
 * Shows one fixed cake recipe, chosen by numCake, when the object starts, using sprites held by
 * FoodManager8.
 */
using UnityEngine;
using UnityEngine.UI;
public class CakeImage : MonoBehaviour
{
    public int numCake;
    public Image main;
    public Image topping1;
    public Image topping2;
    void Start()
    {
        
        // The base sprite is set for every numCake, including values that have no case below.
        main.sprite = FoodManager8.intance.cakeMain ;
        // numCake 1–9 pair one of pinkIcing, chocolateIcing or whiteIcing on topping1 with
        // strawberryTopping, chocolateFlake or blueburryTopping on topping2. For example, 4 gives
        // chocolateIcing with chocolateFlake. Values 10–12 are icing only and hide topping2
        // instead of setting it. Any other value leaves both topping sprites as they were set in
        // the scene.
        switch(numCake)
        {
            case 1:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping;
                break;
            case 2:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake;
                break;
            case 3:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping;
                break;
            case 4:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake;
                break;
            case 5:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.strawberryTopping;
                break;
            case 6:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.chocolateFlake;
                break;
            case 7:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            case 8:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            case 9:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.sprite = FoodManager8.intance.blueburryTopping;
                break;
            case 10:
                topping1.sprite = FoodManager8.intance.pinkIcing;
                topping2.gameObject.SetActive(false);
                break;
            case 11:
                topping1.sprite = FoodManager8.intance.chocolateIcing;
                topping2.gameObject.SetActive(false);
                break;
            case 12:
                topping1.sprite = FoodManager8.intance.whiteIcing;
                topping2.gameObject.SetActive(false);
                break;



        }
    }

    
}
