/*
 * Sets the glass Image's sprite at Start from whichever food manager singleton exists in the
 * scene. The managers are checked in a fixed order, so the first live one wins; if none exists,
 * the sprite assigned in the scene stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlassControl : MonoBehaviour
{
    [SerializeField]
    private Image imageGlass;
    
    private void OnEnable() {
       
    }

    private void Start()
    {
        // Order matters: if two managers were present at once, the earlier branch decides the
        // sprite.
        if (FoodManage.instance)
        {
            imageGlass.sprite = FoodManage.instance.imgCoca;
        }
        else if(FoodManager7.intance)
        {
            imageGlass.sprite = FoodManager7.intance.soda1;
        }
        else if(FoodManage1.instance)
        {
            imageGlass.sprite = FoodManage1.instance.imgSoda0;
        }
        else if(FoodManager8.intance)
        {
            imageGlass.sprite = FoodManager8.intance.cream1;
        }
        else if(FoodManage2.instance)
        {
            imageGlass.sprite = FoodManage2.instance.coffe1;
        }
        else if(FoodManager5.instance)
        {
            imageGlass.sprite = FoodManager5.instance.soda1;
        }
        else if(FoodManage4.instance)
        {
            imageGlass.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        }
    }
}
