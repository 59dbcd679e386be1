using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a sandwich order (a customer's order bubble, or the served sandwich flying to the
/// customer) for numSubway 1-7, the ids ImageSW.SetIdSubway gives a finished sandwich: meat on
/// every one, 2 adds salad, 3 cheese, 4 salad and cheese, 5 tomato and cheese, 6 salad and tomato,
/// 7 everything.
/// </summary>
public class SubwayOrder : MonoBehaviour
{
    public int numSubway;
    public Image subway;
    public Image meat;
    public Image salad;
    public Image tomato;
    public Image cheese;
    public Image topSW;

    private void Start()
    {
        if (FoodManager7.intance)
        {
            subway.sprite = FoodManager7.intance.subway;
            meat.sprite = FoodManager7.intance.meat;
            salad.sprite = FoodManager7.intance.salad;
            tomato.sprite = FoodManager7.intance.tomato;
            cheese.sprite = FoodManager7.intance.cheese;
            topSW.sprite = FoodManager7.intance.topSW;
        }
        SetImageSubway();
    }

    /// <summary>
    /// Switches the fillings for numSubway; an id outside 1-7 leaves the bubble as the prefab has
    /// it.
    /// </summary>
    public void SetImageSubway()
    {
        if (numSubway < 1 || numSubway > 7)
        {
            return;
        }
        meat.gameObject.SetActive(true);
        salad.gameObject.SetActive(numSubway == 2 || numSubway == 4 || numSubway == 6 || numSubway == 7);
        cheese.gameObject.SetActive(numSubway == 3 || numSubway == 4 || numSubway == 5 || numSubway == 7);
        tomato.gameObject.SetActive(numSubway == 5 || numSubway == 6 || numSubway == 7);
    }
}
