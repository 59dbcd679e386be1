/*
 * Plays the reveal after a decoration is obtained: a dark overlay fades in, a box shakes and
 * opens, and a flash covers the swap. The scene's decoration then fades in with a glow, and the
 * object deactivates itself. Control passes through tween callbacks in order: OnEnable, OpenBox,
 * then FadeOutImage, which first calls CheckTypeDecorate to pick the target image and set
 * indexItem. indexItem is reset on every enable and decides which glow appears and whether the
 * table sprite is reloaded. Unlike the shop panel, these tweens run on scaled time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class OpenDecorateDone : MonoBehaviour {

    [SerializeField]
    Image imgFadeIn;
    [SerializeField]
    Image imgFadeOut;

    [SerializeField]
    GameObject lightPoin;

    [SerializeField]
    GameObject upPoinBig;

    [SerializeField]
    GameObject upPoinSmall;

    [SerializeField]
    GameObject boxBig;
    [SerializeField]
    GameObject boxSmall;
    [SerializeField]
    Sprite boxClose;
    [SerializeField]
    Sprite boxOpen;

    /// <summary>
    /// Must be set before enabling; it selects which UIDecorateControl image is revealed.
    /// </summary>
    public Decorate_Type _type_decorate;

    Image imgActive;

    Vector2 _position_up_small = Vector3.zero;


    /// <summary>
    /// Stays 0 for the counters and machine, becomes 1 for Flower and 2 for Table in
    /// CheckTypeDecorate.
    /// </summary>
    int indexItem;

	void OnEnable()
    {
        _position_up_small = Vector3.zero;
        indexItem = 0;

        upPoinBig.SetActive(false);
        upPoinSmall.SetActive(false);

        lightPoin.SetActive(true);

        boxSmall.GetComponent<Image>().sprite = boxClose;

        imgFadeIn.gameObject.SetActive(true);

        imgFadeIn.DOFade(0, 0.01f);
        // Once the overlay reaches 0.8 alpha after 0.2 seconds, the big box appears and the box
        // animation starts.
        imgFadeIn.DOFade(0.8f, 0.2f).OnComplete(delegate
        {
            boxBig.SetActive(true);
            OpenBox();
        });
    }


    void FadeOutImage()
    {
        CheckTypeDecorate();
        imgFadeOut.DOFade(1, 0.01f);
        // The 0.1-second tween at full opacity covers the screen while the box and light are
        // hidden and the target is prepared.
        imgFadeOut.DOFade(1, 0.1f).OnComplete(delegate
        {
            boxBig.SetActive(false);

			lightPoin.SetActive(false);
			imgFadeIn.gameObject.SetActive(false);

            // Flower and Table use the large glow where it stands; the other types move the small
            // glow onto the target image.
            if (indexItem >= 1)
            {
                upPoinBig.SetActive(true);
            }
            else
            {
                upPoinSmall.SetActive(true);
                upPoinSmall.transform.position = imgActive.transform.position;
            }

            if (indexItem == 2)
            {
                LoadImageTable();
            }

            // The target is made transparent, enabled, then faded in over 0.3 seconds with the
            // purchase sound.
            imgActive.DOFade(0, 0.01f).OnComplete(delegate
            {
                imgActive.enabled = true;
                imgActive.DOFade(1, 0.3f);

                SoundManager.instance.Sound_Buy_Decorate();
            });


            // The flash fades over 2 seconds, after which the flash and this object are
            // deactivated, ending the sequence.
            imgFadeOut.DOFade(0, 2).OnComplete(delegate
            {
                imgFadeOut.gameObject.SetActive(false);
                gameObject.SetActive(false);
            });


        });
    }

    /// <summary>
    /// With no matching case, imgActive keeps its previous value and indexItem stays 0.
    /// </summary>
    void CheckTypeDecorate()
    {
        switch (_type_decorate)
        {
            case Decorate_Type.LeftCounter:
                imgActive = UIDecorateControl.instace._leftCounter;
                imgActive.transform.position = UIDecorateControl.instace._leftCounter.transform.position;
                break;
            case Decorate_Type.RightCounter:
                imgActive = UIDecorateControl.instace._rightCounter;
                imgActive.transform.position = UIDecorateControl.instace._rightCounter.transform.position;
                break;
            case Decorate_Type.Machine:
                imgActive = UIDecorateControl.instace._machine;
                imgActive.transform.position = UIDecorateControl.instace._machine.transform.position; ;
                break;
            case Decorate_Type.Flower:
                imgActive = UIDecorateControl.instace._flower;
                indexItem = 1;
                break;
            case Decorate_Type.Table:
                imgActive = UIDecorateControl.instace._table;
                indexItem = 2;
                break;
        }
    }

    /// <summary>
    /// Reloads the Table image from whichever food manager singleton exists, checked in this order
    /// with the first match winning. The name is that food's table prefix followed by its selected
    /// slot index, looked up in that food's sprite dictionary. With no manager present the sprite
    /// is left unchanged.
    /// </summary>
    private void LoadImageTable()
    {
        string nameImageLoad = string.Empty;

        if (FoodManage.instance)
        {
            nameImageLoad = DecorateBurgerData._nameTable + "" + DecorateBurgerData.GetImageUse(DecorateBurgerData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listBurger, nameImageLoad);
        }
        else if (FoodManage1.instance)
        {
            nameImageLoad = DecorateMexicanData._nameTable + "" + DecorateMexicanData.GetImageUse(DecorateMexicanData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listMexican, nameImageLoad);
        }
        else if (FoodManage2.instance)
        {
            nameImageLoad = DecorateDonutData._nameTable + "" + DecorateDonutData.GetImageUse(DecorateDonutData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listDonut, nameImageLoad);
        }
        else if (FoodManage4.instance)
        {
            nameImageLoad = DecorateSushiData._nameTable + "" + DecorateSushiData.GetImageUse(DecorateSushiData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSushi, nameImageLoad);
        }
        else if (FoodManager5.instance)
        {
            nameImageLoad = DecorateSeafoodData._nameTable + "" + DecorateSeafoodData.GetImageUse(DecorateSeafoodData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSeafood, nameImageLoad);
        }
        else if (FoodManager6.instance)
        {
            nameImageLoad = DecoratePizzaData._nameTable + "" + DecoratePizzaData.GetImageUse(DecoratePizzaData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listPizza, nameImageLoad);
        }
        else if (FoodManager7.intance)
        {
            nameImageLoad = DecorateSubwayData._nameTable  + "" + DecorateSubwayData.GetImageUse(DecorateSubwayData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSubway, nameImageLoad);
        }
        else if (FoodManager8.intance)
        {
            nameImageLoad = DecorateCakeData._nameTable + "" + DecorateCakeData.GetImageUse(DecorateCakeData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listCake, nameImageLoad);
        }
        else if (FoodManager9.instance)
        {
            nameImageLoad = DecorateCreamData._nameTable + "" + DecorateCreamData.GetImageUse(DecorateCreamData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listCream, nameImageLoad);
        }
      
    }

    private void OpenBox()
    {
        // Shakes the small box for 2 seconds with strength 20 and vibrato 6, swaps in the open
        // sprite, pops it to 1.2 over 0.3 seconds and back over 0.1, then starts the flash.
        boxSmall.transform.DOShakePosition(2, 20, 6, 90, false).OnComplete(delegate
        {
         
            boxSmall.GetComponent<Image>().sprite = boxOpen;


            boxSmall.transform.DOScale(new Vector2(1.2f, 1.2f), 0.3f).OnComplete(delegate
            {
                boxSmall.transform.DOScale(new Vector2(1f, 1f), 0.1f).OnComplete(delegate
                {
                    imgFadeOut.gameObject.SetActive(true);
                    FadeOutImage();
                });
            });
        });
    }

    /// <summary>
    /// Returns null when the name is absent or the lookup throws, for example on a null dictionary.
    /// </summary>
    public Sprite LoadSprite(System.Collections.Generic.Dictionary<string, Sprite> listImage , string name)
    {
        Sprite img = null;
        try
        {
            listImage.TryGetValue(name, out img);
        }
        catch (System.Exception)
        {
        }
        return img;
    }
}
