/*
 * Runs the soup-cooking Spine animation and, when DoneCookSoup is called, places finished soup
 * into the serving slots kept by GameManage. GameSetting.PanSoupUp decides both the animation and
 * how many slots, counted from Fried0 upward, may be filled. A slot is filled only while its
 * List_Fried entry is 0 and is then marked 1, so slots already holding food are left alone.
 * Afterwards the "Machine" state is reset and the object is disabled.
 */
using UnityEngine;

public class CookSoup : MonoBehaviour
{
    [SerializeField] private Spine.Unity.SkeletonAnimation skeleton;
    private float timeAnim;
    protected GameManage _manage;
    #region Components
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

    /// <summary>
    /// Fast cooking halves the stored time and doubles the playback rate together.
    /// </summary>
    private void OnEnable()
    {
        timeAnim = GameSetting.TimeSoup;
        if (GameConstan.fastCooking)
        {
            timeAnim = GameSetting.TimeSoup / 2f;
            skeleton.timeScale = 2;
        }
        switch (GameSetting.PanSoupUp)
        {
            case 1:
                skeleton.AnimationName = "supe_1";
                break;
            case 2:
                skeleton.AnimationName = "supe_2";
                break;
            case 3:
                skeleton.AnimationName = "supe_3";
                break;

        }
    }
    /// <summary>
    /// Each filled slot gets the "soup-1" sprite for the current upgrade level and drag id 33.
    /// </summary>
    public void DoneCookSoup()
    {
        if (GameSetting.PanSoupUp == 1)
        {
            if (Manage.List_Fried["Fried0"] == 0)
            {
                Manage.List_Fried["Fried0"] = 1;
                Manage.Fried[0].SetActive(true);
                Manage.Fried[0].GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                Manage.Fried[0].GetComponent<DragOderFood4>().idFood = 33;
                // A short stretch-and-return tween draws attention to the newly filled slot.
                LeanTween.scale(Manage.Fried[0], new Vector3(1.15f, 1.1f, 1f), 0.2f).setOnComplete(() =>
                {
                    LeanTween.scale(Manage.Fried[0], Vector3.one, 0.2f);
                });
            }
        }
        else if (GameSetting.PanSoupUp == 2)
        {
            // Level 2 checks slots 0 and 1 and fills every empty one. For example, with Fried0 = 1
            // and Fried1 = 0, only slot 1 receives soup.
            for (int i = 0; i < 2; i++)
            {
                if (Manage.List_Fried["Fried" + i] == 0)
                {
                    // The loop variable is copied because a for loop shares one variable across
                    // iterations. Without the copy, the callback would read i after the loop ends
                    // (2) and scale the wrong slot.
                    int index = i;
                    Manage.List_Fried["Fried" + i] = 1;
                    Manage.Fried[i].SetActive(true);
                    Manage.Fried[i].GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                    Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 33;
                    LeanTween.scale(Manage.Fried[i], new Vector3(1.15f, 1.1f, 1f), 0.2f).setOnComplete(() =>
                    {
                        LeanTween.scale(Manage.Fried[index], Vector3.one, 0.2f);
                    });
                }
            }
        }
        else
        {

            // Any level other than 1 or 2 checks up to three slots and fills them without the pop
            // tween.
            for (int i = 0; i < 3; i++)
            {
                if (Manage.List_Fried["Fried" + i] == 0)
                {
                    Manage.List_Fried["Fried" + i] = 1;
                    Manage.Fried[i].SetActive(true);
                    Manage.Fried[i].GetComponent<UnityEngine.UI.Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                    Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 33;
                }
            }
        }
        // Resets the "Machine" entry of GameManage's state dictionary to 0 once the soup has been
        // placed.
        Manage.StateMachine["Machine"] = 0;
        skeleton.AnimationName = string.Empty;
        gameObject.SetActive(false);
    }
}
