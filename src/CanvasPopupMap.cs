/*
 * Holds references to the map screen's popups and opens them from UI events; it registers itself
 * as the static instance on enable. Most handlers play the click sound and activate an existing
 * popup. The change-restaurant popup is instead cloned from its template under this object's
 * parent. Both VIP popups open only when SkeletonIRVExample reports internet; otherwise the
 * no-internet popup is shown.
 */
using UnityEngine;

public class CanvasPopupMap : MonoBehaviour {

    public static CanvasPopupMap intance;
    public GameObject popupRating;
    public GameObject popupCommingSoon;
    public GameObject popupWhatNew;
    public GameObject popupUnlockRes;
    public GameObject notJob;
    public GameObject popupComplete15level;
    public GameObject popupFB;
    public GameObject setting;
    public GameObject achievement;
    public GameObject popupChangeRestaurant;
    public GameObject popupVipIAP;
    public GameObject popupVipIAPIOS;

    void OnEnable()
    {
        intance = this;
    }


    public void ShowPopupRating()
    {
        // fromRate is set to false before the popup is activated, so the rating popup's own enable
        // logic sees the cleared value.
        RatingPopup.fromRate = false;
        popupRating.SetActive(true);
        SoundManager.instance.SoundButtonClick();
      
    }

    public void ShowPopupCommingSoon()
    {
        SoundManager.instance.SoundButtonClick();
        popupCommingSoon.SetActive(true);
    }

    public void ShowPopupWhatNew()
    {
        SoundManager.instance.SoundButtonClick();
        popupWhatNew.SetActive(true);
    }
    public void ShowUnlockRes()
    {
        SoundManager.instance.SoundButtonClick();
        popupUnlockRes.SetActive(true);
    }
    public void ShowComplete15level()
    {
        SoundManager.instance.SoundButtonClick();
        popupComplete15level.SetActive(true);
    }
    public void ShowPopupFB()
    {
        SoundManager.instance.SoundButtonClick();
        popupFB.SetActive(true);
    }
    public void ShowPopupChangeRestaurant()
    {
        // Every call makes a new clone. Setting transform.parent keeps the world transform, so the
        // local scale is reset to one afterwards.
        GameObject changeIngre = Instantiate(popupChangeRestaurant) as GameObject;
        changeIngre.transform.parent = transform.parent;
        changeIngre.transform.localScale = Vector3.one;
        changeIngre.SetActive(true);
    }
    public void ShowVip()
    {
        // The internet check happens at click time, and the click sound plays whichever popup
        // appears.
        if (SkeletonIRVExample.HasInternet())
        {
            popupVipIAP.SetActive(true);
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
        SoundManager.instance.SoundButtonClick();
    }

    public void ShowVipIOS()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            popupVipIAPIOS.SetActive(true);
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
        SoundManager.instance.SoundButtonClick();
    }

}
