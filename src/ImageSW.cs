/*
 * Shows one sandwich as stacked ingredient images and reports which ingredient mix is visible.
 * Start copies sprites from FoodManager7.intance, so that instance must already have run Awake and
 * OnEnable. Game code toggles the ingredient objects, SetIdSubway turns their active states into a
 * code, and ResetImageSubway hides them for the next build.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSW : MonoBehaviour
{
    public int numSubway;
    public Image meat1;
    public Image meat2;
    public Image salad;
    public Image tomato;
    public Image cheese;
    public Image topSW;
    public Image subway;

    // Use this for initialization
    private void Start()
    {
        // Sprites are copied once, so later changes on FoodManager7 do not reach this sandwich.
        meat1.sprite = FoodManager7.intance.meat;
        meat2.sprite = FoodManager7.intance.meat;
        salad.sprite = FoodManager7.intance.salad;
        cheese.sprite = FoodManager7.intance.cheese;
        tomato.sprite = FoodManager7.intance.tomato;
        subway.sprite = FoodManager7.intance.subway;
        topSW.sprite = FoodManager7.intance.topSW;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// meat1 must be visible for any positive code, and meat2 is not checked. With meat, the codes
    /// are: all toppings 7, no cheese 6, no salad 5, no tomato 4, cheese only 3, salad only 2, none
    /// 1. Tomato alone, or no meat, falls through to -1. For example, meat, salad and cheese
    /// visible gives 4.
    /// </summary>
    public int SetIdSubway()
    {
        if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf && tomato.gameObject.activeSelf &&
            cheese.gameObject.activeSelf)
        {
            return 7; // đủ
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf && tomato.gameObject.activeSelf &&
                 !cheese.gameObject.activeSelf)
        {
            return 6; // ko phô-mai
        }
        else if (meat1.gameObject.activeSelf && !salad.gameObject.activeSelf && tomato.gameObject.activeSelf &&
                 cheese.gameObject.activeSelf)
        {
            return 5; // ko rau diep
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf && !tomato.gameObject.activeSelf &&
                 cheese.gameObject.activeSelf)
        {
            return 4; // không cà chua
        }
        else if (meat1.gameObject.activeSelf && !salad.gameObject.activeSelf && !tomato.gameObject.activeSelf &&
                 cheese.gameObject.activeSelf)
        {
            return 3; // ko rau diếp ko cà chua
        }
        else if (meat1.gameObject.activeSelf && salad.gameObject.activeSelf && !tomato.gameObject.activeSelf &&
                 !cheese.gameObject.activeSelf)
        {
            return 2; // chỉ rau diếp
        }
        else if (meat1.gameObject.activeSelf && !salad.gameObject.activeSelf && !tomato.gameObject.activeSelf &&
                 !cheese.gameObject.activeSelf)
        {
            return 1; // chỉ thịt
        }
        else
        {
            return -1; // k có gì
        }
    }

    /// <summary>
    /// Leaves bun and top visible, so SetIdSubway returns -1 until meat is shown again.
    /// </summary>
    public void ResetImageSubway()
    {
        meat1.gameObject.SetActive(false);
        meat2.gameObject.SetActive(false);
        salad.gameObject.SetActive(false);
        cheese.gameObject.SetActive(false);
        tomato.gameObject.SetActive(false);
    }
}
