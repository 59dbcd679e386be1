/*
 * Drives a horizontally scrolling restaurant map. A toggleable icon panel slides in and out with
 * LeanTween. Picking an entry either tweens GridMap to a fixed x offset corrected for the screen's
 * aspect ratio, or jumps it straight to a level item taken from LoadData. Restaurant entries are
 * drawn white up to the tier reached by GameConstan.GetLevelUnlock() and grey beyond it, and this
 * is refreshed at Start and on every panel toggle. The icon panel's activeSelf is the only state
 * the toggle reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class Mapcontenner : MonoBehaviour
{
    public static Mapcontenner intane;

    [Header("Copy file font-end")]
    public Button showIcon;
    public GameObject icon;
    public GameObject blue;
    public GameObject GridMap;
    public GridLayoutGroup grid;


    private string level;
    [SerializeField]
    public GameObject[] restaurant;

    [SerializeField]
    public GameObject btnNewRes;

    [SerializeField]
    public GameObject bgBlue;

    int clickPoint = 100;

    // Use this for initialization
    void Start()
    {
        // Both start hidden so the first click_btnShowIcon call takes the show branch; SetColor
        // then tints the restaurants from the saved unlock level.
        icon.SetActive(false);
        blue.SetActive(false);
        SetColor();

    }

    public void click_btnShowIcon()
    {
        SoundManager.instance.SoundButtonClick();
        // icon.activeSelf stays true during the 0.2 s slide-out, because deactivation waits for
        // the tween's completion callback, so a click in that window runs the hide branch again.
        if (icon.activeSelf)
        {
            blue.SetActive(false);
            LeanTween.moveLocalY(icon, -150, 0.2f).setOnComplete(() =>
           {
               icon.SetActive(false);
           });

        }
        else if (!icon.activeSelf)
        {
            icon.SetActive(true);
            blue.SetActive(true);
            // Slides the panel up to local y 59; hiding slides it back down to -150 before
            // deactivating it.
            LeanTween.moveLocalY(icon, 59, 0.2f);


        }
        // Tints are refreshed on every toggle so that a level unlocked since Start shows up.
        SetColor();
    }

    /// <summary>
    /// Hides the icon panel the same way click_btnShowIcon does, then scrolls GridMap to the region
    /// picked by i.
    /// </summary>
    public void clickIcon(int i)
    {
        SoundManager.instance.SoundButtonClick();
        blue.SetActive(false);
        LeanTween.moveLocalY(icon, -150, 0.2f).setOnComplete(() =>
        {
            icon.SetActive(false);
        });


        // Each target x subtracts 375 times the aspect ratio: on a 1920x1080 screen the ratio is
        // about 1.778, so case 0 aims at 9700 - 666.7 = 9033.3.
        float ratio = (float)Screen.width / (float)Screen.height;

        switch (i)
        {
            case 0:
                MoveXGrid(9700 - (375) * ratio);

                break;
            case 1:
                MoveXGrid(8000 - (375) * ratio);

                break;
            case 2:
                MoveXGrid(6000 - (375) * ratio);

                break;
            case 3:
                MoveXGrid(3750 - (375) * ratio);

                break;
            case 4:
                MoveXGrid(1250 - (375) * ratio);

                break;
            case 5:
                MoveXGrid(-2580 - (375) * ratio);

                break;
            case 6:
               
                MoveXGrid(-5900 - (375) * ratio);
                // Reaching region 6 while the new-restaurant button is showing stores 1 under
                // NewRestaurant.keyNewRes in PlayerPrefs and hides that button.
                if (btnNewRes.active)
                {
                    PlayerPrefs.SetInt(NewRestaurant.keyNewRes, 1);
                    btnNewRes.SetActive(false);
                }
                break;
            // Case 9 leaves the grid where it is and, unlike the other cases, schedules no
            // setButton call.
            case 9:

                break;

            default:


                // Any other value, including 7 and 8, sends the grid to x 1405 with no aspect
                // correction.
                LeanTween.moveLocalX(GridMap, 1405, 0.5f).setOnComplete(() =>
                {
                    setButton(true);
                });
                break;
        }
    }
    /// <summary>
    /// Jumps GridMap without a tween; the target x is the negative of a level item's local x plus
    /// its parent's local x, and y is fixed at 384. Cases 2 to 9 return early, leaving the icon
    /// panel open, unless GetLevelUnlock reaches that tier's first level (16, 41, and so on up to
    /// 221). Case 1 has no check, and any other i skips the move but still closes the panel.
    /// </summary>
    public void ScrollToRestaurant(int i)
    {
        SoundManager.instance.SoundButtonClick();
        switch (i)
        {
            case 1:
                float x = LoadData.instance.Drag_Level[9].transform.localPosition.x + LoadData.instance.Drag_Level[9].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-x, 384, 0);
                break;

            case 2:
                if (GameConstan.GetLevelUnlock() < 16)
                {
                    return;
                }
                float a = LoadData.instance.Drag_Level[14].transform.localPosition.x + LoadData.instance.Drag_Level[14].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-a, 384, 0);
                break;
            case 3:
                if (GameConstan.GetLevelUnlock() < 41)
                {
                    return;
                }
                float b = LoadData.instance.Drag_Level[49].transform.localPosition.x + LoadData.instance.Drag_Level[49].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-b, 384, 0);
                break;
            case 4:
                if (GameConstan.GetLevelUnlock() < 71)
                {
                    return;
                }
                float c = LoadData.instance.Drag_Level[79].transform.localPosition.x + LoadData.instance.Drag_Level[79].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-c, 384, 0);
                break;
            case 5:
                if (GameConstan.GetLevelUnlock() < 101)
                {
                    return;
                }
                float d = LoadData.instance.Drag_Level[104].transform.localPosition.x + LoadData.instance.Drag_Level[104].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-d, 384, 0);
                break;
            case 6:
                if (GameConstan.GetLevelUnlock() < 131)
                {
                    return;
                }
                float e = LoadData.instance.Drag_Level[132].transform.localPosition.x + LoadData.instance.Drag_Level[132].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-e, 384, 0);
                break;
            case 7:
                if (GameConstan.GetLevelUnlock() < 161)
                {
                    return;
                }
                float f = LoadData.instance.Drag_Level[166].transform.localPosition.x + LoadData.instance.Drag_Level[166].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-f, 384, 0);
                break;
            case 8:
                if (GameConstan.GetLevelUnlock() < 191)
                {
                    return;
                }
                float i1 = LoadData.instance.Drag_Level[198].transform.localPosition.x + LoadData.instance.Drag_Level[198].transform.parent.localPosition.x;

                GridMap.transform.localPosition = new Vector3(-i1, 384, 0);
                break;
            case 9:
                if (GameConstan.GetLevelUnlock() < 221)
                {
                    return;
                }
                float j = LoadData.instance.Drag_Level[230].transform.localPosition.x + LoadData.instance.Drag_Level[230].transform.parent.localPosition.x;


                GridMap.transform.localPosition = new Vector3(-j, 384, 0);
                break;

        }

        blue.SetActive(false);
        LeanTween.moveLocalY(icon, -150, 0.2f).setOnComplete(() =>
        {
            icon.SetActive(false);
        });
    }
    /// <summary>
    /// Same jump as ScrollToRestaurant, using level item 20, with no unlock check and without
    /// closing the icon panel.
    /// </summary>
    public void ClickButtonCupcake()
    {
        Debug.Log("cake");
        float x = LoadData.instance.Drag_Level[20].transform.localPosition.x + LoadData.instance.Drag_Level[20].transform.parent.localPosition.x;

        GridMap.transform.localPosition = new Vector3(-x, 384, 0);
    }


    /// <summary>
    /// Tweens GridMap's local x to posX over 0.5 s and re-enables the map buttons once it arrives.
    /// </summary>
    void MoveXGrid(float posX)
    {

        float distanceX = Mathf.Abs(GridMap.transform.localPosition.x - (posX + 500)) * 0.0003f;

        distanceX = 0.5f;
        LeanTween.moveLocalX(GridMap, posX, distanceX).setOnComplete(() =>
           {
               setButton(true);
           });



    }
    /// <summary>
    /// Repeats the case 6 scroll of clickIcon without touching PlayerPrefs or btnNewRes, then shows
    /// bgBlue. The 1.5 s scale tween to unit size on this object completes by hiding bgBlue and
    /// calling click_btnShowIcon, which toggles the icon panel.
    /// </summary>
    public void ClickButtonNewRes()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        float posX = -5900 - (375) * ratio;
        LeanTween.moveLocalX(GridMap, posX, 0.5f).setOnComplete(() =>
        {
        });

        bgBlue.SetActive(true);
        LeanTween.scale(this.gameObject, Vector3.one, 1.5f).setOnComplete(() =>
        {
            bgBlue.SetActive(false);
            click_btnShowIcon();
        });
    }

    void SetColor()
    {
        // a is the index of the last reached tier. For example, unlock 45 falls in 41-70, so a =
        // 2: restaurants 0 to 2 are drawn white and the rest are dimmed to half grey. Above 250 no
        // branch matches and a stays 0.
        int a = 0;

        if (GameConstan.GetLevelUnlock() <= 15)
        {
            a = 0;

        }
        else if (GameConstan.GetLevelUnlock() <= 40)
        {
            a = 1;

        }
        else if (GameConstan.GetLevelUnlock() <= 70)
        {
            a = 2;
        }
        else if (GameConstan.GetLevelUnlock() <= 100)
        {
            a = 3;
        }
        else if (GameConstan.GetLevelUnlock() <= 130)
        {
            a = 4;
        }
        else if (GameConstan.GetLevelUnlock() <= 160)
        {
            a = 5;
        }
        else if (GameConstan.GetLevelUnlock() <= 190)
        {
            a = 6;
        }
        else if (GameConstan.GetLevelUnlock() <= 220)
        {
            a = 7;
        }
        else if (GameConstan.GetLevelUnlock() <= 250)
        {
            a = 8;
        }
        for (int i = 0; i < restaurant.Length; i++)
        {
            if (i <= a)
            {
                restaurant[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                // Each restaurant entry needs an Image, plus a child named Name that carries a
                // Text, or this lookup throws.
                restaurant[i].transform.Find("Name").gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);


            }
            else
            {
                restaurant[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                restaurant[i].transform.Find("Name").gameObject.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
        }
    }

    /// <summary>
    /// Sets the enabled flag together on the blue overlay's Button, the toggle button and every
    /// restaurant's Button; each restaurant must carry a Button component.
    /// </summary>
    void setButton(bool result)
    {
        blue.GetComponent<Button>().enabled = result;
        showIcon.enabled = result;
        for (int i = 0; i < restaurant.Length; i++)
        {
            restaurant[i].GetComponent<Button>().enabled = result;
        }
    }

    #region ==== coming sooon and what new feature
    public void btnWhatNewClick()
    {
    }

    public void btnCommingSoon()
    {
    }
    #endregion
}
