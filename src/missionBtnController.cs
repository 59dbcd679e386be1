/*
 * Shows the mission popup by activating it, and closes it with a 0.2 s back-eased shrink to zero
 * scale, deactivating it when the tween ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class missionBtnController : MonoBehaviour
{
    [Header("Copy file font-end")]
    public GameObject misson;

    void Start()
    {
    }

    public void missonClick()
    {
        misson.SetActive(true);
    }

    public void ClosePopup()
    {
        LeanTween.scale(misson, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
       {
           misson.SetActive(false);
       });

    }

}
