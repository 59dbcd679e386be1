/*
 * Builds a cake on a dish from button clicks. The three icing handlers put their FoodManager8
 * sprite on topping1 and show it, and the three topping handlers do the same on topping2, so a
 * later click of the same kind replaces the earlier choice. RefreshDish hides both layers and then
 * the dish itself, so the next build starts bare.
 */
using UnityEngine;
using UnityEngine.UI;
public class CakeDish : MonoBehaviour
{
    public int numCake;
    public Image main;
    public Image topping1;
    public Image topping2;
    void Start()
    {
       
    }
    public void ClickPink()
    {
        topping1.sprite = FoodManager8.intance.pinkIcing;
        topping1.gameObject.SetActive(true);
    }
    public void ClickWhite()
    {
        topping1.sprite = FoodManager8.intance.whiteIcing;
        topping1.gameObject.SetActive(true);
    }
    public void ClickChocolateIcing()
    {
        topping1.sprite = FoodManager8.intance.chocolateIcing;
        topping1.gameObject.SetActive(true);
    }

    public void ClickStrawberry()
    {
        topping2.sprite = FoodManager8.intance.strawberryTopping;
        topping2.gameObject.SetActive(true);
    }
    public void ClickChocolateFlake()
    {
        topping2.sprite = FoodManager8.intance.chocolateFlake;
        topping2.gameObject.SetActive(true);
    }
    public void ClickBlueburry()
    {
        topping2.sprite = FoodManager8.intance.blueburryTopping;
        topping2.gameObject.SetActive(true);
    }
    public void RefreshDish()
    {
        topping1.gameObject.SetActive(false);
        topping2.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
}
