using UnityEngine;

public class RestaurantId : MonoBehaviour
{
    public int idRestaurant;
    public GameObject popupUnlock;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void ClickButton()
    {
        // The unlock popup reads the chosen restaurant from GameSetting, so this must be set
        // first.
        GameSetting.idRestaurant = idRestaurant;
        CanvasPopupMap.intance.ShowUnlockRes();
    }
}
