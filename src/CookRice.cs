/*
 * Drives the rice-cooking Spine animation. OnEnable picks the animation from the rice pan upgrade
 * level and doubles its playback under fast cooking. DoneCookRice is public and invoked from
 * outside; it shows one rice portion per upgrade level, resets the pan entry in GameManage, may
 * advance a tutorial step, and deactivates the object so the next enable starts afresh.
 */
using UnityEngine;

public class CookRice : MonoBehaviour
{

    public Spine.Unity.SkeletonAnimation skeleton;
    protected GameManage _manage;
    private float timeAnim;
    #region Components
    /// <summary>
    /// Found by the GameController tag on first use and then cached. This needs an object with that
    /// tag carrying a GameManage component.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }
    #endregion

    private void OnEnable()
    {
        timeAnim = GameSetting.TimeRice;
        if (GameConstan.fastCooking)
        {
            timeAnim = GameSetting.TimeRice / 2f;
            skeleton.timeScale = 2;
        }
        // Levels outside 1 to 3 leave whatever animation name was already set.
        switch (GameSetting.PanSushiUp)
        {
            case 1:
                skeleton.AnimationName = "rise_1";
                break;
            case 2:
                skeleton.AnimationName = "rise_2";
                break;
            case 3:
                skeleton.AnimationName = "rise_3";
                break;

        }
    }
    public void DoneCookRice()
    {
        // Any level other than 1 or 2 shows three portions, so riceCook must hold at least three
        // entries.
        if (GameSetting.PanSushiUp == 1)
        {
            ItemFood.intance.riceCook[0].SetActive(true);
        }
        else if (GameSetting.PanSushiUp == 2)
        {
            ItemFood.intance.riceCook[0].SetActive(true);
            ItemFood.intance.riceCook[1].SetActive(true);
        }
        else
        {
            ItemFood.intance.riceCook[0].SetActive(true);
            ItemFood.intance.riceCook[1].SetActive(true);
            ItemFood.intance.riceCook[2].SetActive(true);
        }
        // Writes 0 to the "Meat0" entry of GameManage's shared pan-state dictionary.
        Manage.SetState_Round_Pan["Meat0"] = 0;
        if (TutorialRes4.isTutorial && TutorialRes4.instance != null && GameSetting.Num_Levels == 131)
        {
            TutorialRes4.instance.SetStep(3);
        }
        // Clearing the name before deactivating lets OnEnable set a fresh name, so the animation
        // restarts from its beginning.
        skeleton.AnimationName = string.Empty;
        this.gameObject.SetActive(false);
    }
}
