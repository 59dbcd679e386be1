/*
 * Hides dish lock overlays at Start: every taco lock up to Dish_Hotdog_Num when FoodID2 is
 * positive.
 */
using UnityEngine;

public class ItemLockDish : MonoBehaviour
{
    public GameObject[] itemLockBurrito, itemLockTaco;
    // Start is called before the first frame update
    void Start()
    {
        if (GameSetting.FoodID2 > 0)
        {
            for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
            {
                itemLockTaco[i].SetActive(false);
            }
        }
        // Only Dish_Bugger_Num - 1 burrito locks are hidden.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num - 1; i++)
        {
            itemLockBurrito[i].SetActive(false);
        }
    }
}
