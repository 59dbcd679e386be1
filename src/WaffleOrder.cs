using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a waffle order (a customer's order bubble, or the served waffle flying to the customer)
/// for the ice-cream food ids 1-3: 1 waffle with cream, 2 with sauce, 3 with sauce and a cherry.
/// </summary>
public class WaffleOrder : MonoBehaviour
{
    public int idFood;
    public Image waffle;
    public Image sauce;
    public Image cherry;

    private void Start()
    {
        if (FoodManager9.instance)
        {
            waffle.sprite = FoodManager9.instance.top_waffle;
            sauce.sprite = FoodManager9.instance.top_sauce;
            cherry.sprite = FoodManager9.instance.top_cherry;
        }
        if (idFood < 1 || idFood > 3)
        {
            return;
        }
        waffle.gameObject.SetActive(true);
        sauce.gameObject.SetActive(idFood >= 2);
        cherry.gameObject.SetActive(idFood == 3);
    }
}
