using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a cookie order (a customer's order bubble, or the served cookie flying to the customer)
/// for the ice-cream food ids 4-6: 4 cookie with cream, 5 with chocolate, 6 with sprinkles.
/// </summary>
public class CookieOrder : MonoBehaviour
{
    public int idFood;
    public Image cookie;
    public Image chocolate;
    public Image sprinkes;

    private void Start()
    {
        if (FoodManager9.instance)
        {
            cookie.sprite = FoodManager9.instance.top_cookie;
            chocolate.sprite = FoodManager9.instance.top_chocolate;
            sprinkes.sprite = FoodManager9.instance.top_sprinkes;
        }
        if (idFood < 4 || idFood > 6)
        {
            return;
        }
        cookie.gameObject.SetActive(true);
        chocolate.gameObject.SetActive(idFood == 5);
        sprinkes.gameObject.SetActive(idFood == 6);
    }
}
