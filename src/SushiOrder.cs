using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a sushi order (a customer's order bubble, or the served plate flying to the customer).
/// numSushi is the sushi-restaurant food id: 1-8 are the eight rolls on a plain plate, and each
/// further block of eight adds a side the way DragButton4 builds them: +8 wasabi, +16 ginger, +24
/// both (e.g. 11 is roll 3 with wasabi).
/// </summary>
public class SushiOrder : MonoBehaviour
{
    public int numSushi;
    public Image sushi;
    public Image wasabi;
    public Image ginger;

    private void Start()
    {
        SetImageSushi();
    }

    /// <summary>
    /// Shows the roll and switches the sides on or off for numSushi; an id outside 1-32 leaves the
    /// bubble as the prefab has it.
    /// </summary>
    public void SetImageSushi()
    {
        if (numSushi < 1 || numSushi > 32)
        {
            return;
        }
        int roll = (numSushi - 1) % 8 + 1;
        int side = (numSushi - 1) / 8;
        if (FoodManage4.instance)
        {
            sushi.sprite = FoodManage4.instance.GetSPriteAtlas("sushi-" + roll, 1);
            wasabi.sprite = FoodManage4.instance.GetSPriteAtlas("wasabi", GameSetting.WasabiUp);
            ginger.sprite = FoodManage4.instance.GetSPriteAtlas("ginger", GameSetting.GingerUp);
        }
        sushi.gameObject.SetActive(true);
        wasabi.gameObject.SetActive(side == 1 || side == 3);
        ginger.gameObject.SetActive(side == 2 || side == 3);
    }
}
