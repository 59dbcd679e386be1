/*
 * Sets this object's Image sprite each time it is enabled, taking it from whichever food manager
 * singleton is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class Soda : MonoBehaviour {
    private Image imageSoda;
    // Use this for initialization
    void OnEnable () {
        // Fetched on every enable, so re-enabling also refreshes the sprite.
        imageSoda = gameObject.GetComponent<Image>();
        // Managers are tried in this order and the first live one wins; if none exists, the sprite
        // is left unchanged.
        if (FoodManage1.instance)
        {
            imageSoda.sprite = FoodManage1.instance.imgSoda1;
        }else if (FoodManage2.instance)
        {
            imageSoda.sprite = FoodManage2.instance.coffe1;
        }else if (FoodManage4.instance)
        {
            imageSoda.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        }else if (FoodManager5.instance)
        {
            imageSoda.sprite = FoodManager5.instance.soda1;
        }
        else if (FoodManager6.instance)
        {
            imageSoda.sprite = FoodManager6.instance._soda;
        }else if (FoodManager7.intance)
        {
            imageSoda.sprite = FoodManager7.intance.soda1;
        }
    }
	void Start () {
	}
}
