/*
 * Shows the level-goal popup. On enable it picks sprites and a count text for the goal type in
 * GameSetting.isFinish. On start it slides in, plays a goal sound and slides out after five
 * seconds. After the slide-in, startPOP shakes each active goal image in turn; when a shake ends,
 * makeObjectPOP flies a copy of that image to its destination object, and onComplete pulses the
 * destination and removes the copy. The exit deactivates the popup and re-applies the current step
 * of the first tutorial that is running. Callbacks are found by method name through Invoke and
 * iTween, so renaming them breaks the chain.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class GoalPopup : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private Image imgFinish;
    [SerializeField]
    private Image imgConis;
    /// <summary>
    /// Optional side goal image: some goal types hide it, cases 5 and 9 turn it on, and the rest
    /// only change its sprite.
    /// </summary>
    [SerializeField]
    private Image imgIcon;
    [SerializeField]
    private Image imgPlus;

    /// <summary>
    /// Destinations for the flying copies of imgFinish, imgConis and imgIcon respectively; each one
    /// is pulsed when its copy arrives.
    /// </summary>
    [SerializeField]
    GameObject desFinish;
    [SerializeField]
    GameObject desCoin;
    [SerializeField]
    GameObject desIcon;

    /// <summary>
    /// finish shows the goal count as "x" plus a number, so a CUS_NUM of 12 gives "x12"; goldText
    /// does the same with STAR1.
    /// </summary>
    public Text levelText, goldText, finish;

    Vector3 center;

    /// <summary>
    /// Stagger counter for startPOP: each active image adds 1, giving shake delays of 0, 0.5 and 1
    /// second.
    /// </summary>
    float time = 0;
    private void OnEnable()
    {
        // SetActive(false) does not return, so the goal setup below still runs while a tutorial
        // hides the popup.
        if (GameSetting.HasTutorial())
        {
            gameObject.SetActive(false);
        }
        center = new Vector3(-20, -31, 0);

        // Each case sets finish.text from CUS_NUM, or from TIME_LEVEL for timer goals, and loads
        // replacement sprites from Resources/Icon. Values outside 1 to 20 change nothing and leave
        // the sprites and text already set.
        switch (GameSetting.isFinish)
        {
            // Cases 1 to 4, 10 and 18 hide the side icon and plus and move the goal group to
            // center. SoundGoalPlay picks its first clip for exactly these cases.
            case 1:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x"+GameSetting.CUS_NUM.ToString();
                imgFinish.transform.parent.localPosition = center;
                break;
            case 2:
				
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
				imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
				finish.text = "x"+GameSetting.TIME_LEVEL.ToString();
                imgFinish.transform.parent.localPosition = center;
                break;
            case 3:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgConis.sprite= Resources.Load<Sprite>("Icon/heart");
                imgFinish.transform.parent.localPosition = center;
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 4:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgFinish.transform.parent.localPosition = center;
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 5:
                // Turns the side icon back on, since an earlier enable with another goal type may
                // have hidden it; most other cases keep its current active state.
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 6:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 7:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 8:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 9:
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                break;
            case 10:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgFinish.transform.parent.localPosition = center;
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                break;
            case 11:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 12:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 13:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 14:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 15:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 16:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");

                break;
            case 17:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");

                break;
            case 18:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgFinish.transform.parent.localPosition = center;
                break;
            case 19:
                finish.text = "x" + GameSetting.CUS_NUM.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 20:
                finish.text = "x" + GameSetting.TIME_LEVEL.ToString();
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");

                break;
        }
    }

    #region POP OBJ
    /// <summary>
    /// Makes an Image copy of obj's sprite inside a new holder placed on obj. The copy nudges 0.2
    /// left and back and shrinks to 0.7 scale, while the holder flies to Destination's world
    /// position in 0.5 s. iTween then sends onComplete to this popup, passing the holder and
    /// destination in a Hashtable.
    /// </summary>
    void makeObjectPOP(GameObject obj, GameObject Destination)
    {
        // Both objects start at the world origin, and the holder keeps that position when
        // parented. So putting the clone at world zero lines it up with the holder, and moving the
        // holder onto obj carries the clone with it.
        GameObject parentePOP = new GameObject("parente");
        GameObject clonePOP = new GameObject("clone");
        clonePOP.AddComponent<Image>();
        clonePOP.GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
        Transform cloneT = clonePOP.transform;
        parentePOP.transform.SetParent(obj.transform.parent);
        cloneT.SetParent(parentePOP.transform);
        cloneT.localScale = obj.transform.localScale;
        cloneT.position = Vector3.zero;
        cloneT.rotation = Quaternion.Euler(Vector3.zero);
        parentePOP.transform.position = obj.transform.position;
        parentePOP.transform.localScale = Vector3.one;

        Hashtable parames = new Hashtable();
        parames.Add("obj", parentePOP);
        parames.Add("des", Destination);

        iTween.MoveBy(clonePOP, iTween.Hash("x", -0.2f, "time", 0.3f));
        // Starts after the first nudge's 0.3 s, so the net offset is back to zero when the 0.5 s
        // flight ends.
        iTween.MoveBy(clonePOP, iTween.Hash("x", 0.2f, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.softbounce));

        iTween.MoveTo(parentePOP, iTween.Hash("position", Destination.transform.position, "islocal", false,
                                            "time", 0.5f, "oncomplete", "onComplete", "oncompletetarget", this.gameObject, "oncompleteparams", parames,
                                            "easetype", iTween.EaseType.easeInBounce));

        iTween.ScaleTo(clonePOP, iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.5f));
    }

    /// <summary>
    /// Expects the exact keys and types from makeObjectPOP. Destination scales from 1.3 times back
    /// to its own scale, and destroying the holder also removes the clone.
    /// </summary>
    private void onComplete(object param)
    {
        Hashtable paramHash = (Hashtable)param;
        GameObject obj = (GameObject)paramHash["obj"];
        GameObject Destination = (GameObject)paramHash["des"];

        iTween.ScaleFrom(Destination, iTween.Hash("scale", Vector3.one * 1.3f, "time", 0.5f));
        Destroy(obj);
    }

    void finishAnim()
    {
        makeObjectPOP(imgFinish.gameObject, desFinish);
    }

    void coinAnim()
    {
        makeObjectPOP(imgConis.gameObject, desCoin);
    }

    void iconAnim()
    {
        makeObjectPOP(imgIcon.gameObject, desIcon);
    }

    /// <summary>
    /// Invoked once, half a second after the slide-in ends. Only images whose own active flag is
    /// set take part, in the order coin, finish, icon. With coin and finish active and icon hidden,
    /// the shakes start at 0 and 0.5 s.
    /// </summary>
    void startPOP()
    {
        if (imgConis.gameObject.activeSelf)
        {
            // A 15-degree shake around z lasting 0.5 s; when it ends, coinAnim launches the flying
            // copy.
            iTween.ShakeRotation(imgConis.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0, 0, 15), "time", 0.5f,
                "oncomplete", "coinAnim", "oncompletetarget", this.gameObject));
            time++;
        }

        if (imgFinish.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgFinish.gameObject, iTween.Hash("delay", (time * 0.5f), "amount", new Vector3(0, 0, 15), "time", 0.5f,
                "oncomplete", "finishAnim", "oncompletetarget", this.gameObject));
            time++;
        }

        if (imgIcon.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgIcon.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0, 0, 15), "time", 0.5f,
                "oncomplete", "iconAnim", "oncompletetarget", this.gameObject));
            time++;
        }

        // The delays are already handed to iTween, so resetting lets a later call start its
        // stagger from zero.
        time = 0;
    }
    #endregion

    /// <summary>
    /// The slide-in lasts 1 s, and startPOP follows 0.5 s after it ends. The sound at 0.6 s and the
    /// exit at 5 s are counted from Start itself.
    /// </summary>
    void Start()
    {
        levelText.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels;
        if (GameSetting.isBonusLevel)
        {
            levelText.text = "Bonus Level";
        }
        goldText.text = "x" + GameSetting.STAR1.ToString();
        // This local hides the stagger field of the same name and only sets the slide-in length.
        float time = 1f;
        LeanTween.moveLocal(this.gameObject, Vector3.zero, time).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            Invoke("startPOP", 0.5f);
        });
        LeanTween.rotateLocal(this.gameObject, Vector3.zero, time);
        Invoke("SoundGoalPlay", 0.6f);
        Invoke("MovePopup", 5f);
    }

    /// <summary>
    /// Tilts 8 degrees in 0.3 s, then throws the popup to local (1024, 768) in 0.5 s and
    /// deactivates it.
    /// </summary>
    void MovePopup()
    {
		LeanTween.rotateLocal(this.gameObject, new Vector3(0, 0, 8f), 0.3f).setOnComplete(() =>
		{
			float time = 0.5f;
			LeanTween.moveLocal(this.gameObject, new Vector3(1024, 768, 0), time).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
			{
				this.gameObject.SetActive(false);
                // Only the first tutorial in this order whose isTutorial flag is set gets SetStep
                // with its own current step; with no flag set, nothing resumes.
                if(TutorialController.isTutorial)
                {
                    TutorialController.instance.SetStep(TutorialController.CurrentStep);
                }else if(TutorialRestaurant1.isTutorial)
                {
                    TutorialRestaurant1.instance.SetStep(TutorialRestaurant1.CurrentStep);
                }else if(TutorialRes2.isTutorial)
                {
                    TutorialRes2.instance.SetStep(TutorialRes2.CurrentStep);
                }else if(TutorialRes3.isTutorial)
                {
                    TutorialRes3.instance.SetStep(TutorialRes3.CurrentStep);
                }else if(TutorialRes4.isTutorial)
                {
                    TutorialRes4.instance.SetStep(TutorialRes4.CurrentStep);
                }else if(TutorialRes6.isTutorial)
                {
                    TutorialRes6.instance.SetStep(TutorialRes6.CurrentStep);
                }else if(TutorialRes7.isTutorial)
                {
                    TutorialRes7.instance.SetStep(TutorialRes7.CurrentStep);
                }
			});
		});
    }

    /// <summary>
    /// Adds a new AudioSource on every call, at the volume in SettingSoundMusic.volumSound. Goal
    /// types that hide the side icon in OnEnable get the first clip, the rest get the second, and
    /// any other value plays nothing.
    /// </summary>
    void SoundGoalPlay()
    {
            switch (GameSetting.isFinish)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 10:
                case 18:
                    AudioSource soundGoal1 = this.gameObject.AddComponent<AudioSource>();
                    soundGoal1.clip = Resources.Load<AudioClip>("Music/goal_screen_1");
                    soundGoal1.loop = false;
                    soundGoal1.volume = SettingSoundMusic.volumSound;
                    soundGoal1.Play();
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 19:
                case 20:
                    AudioSource soundGoal2 = this.gameObject.AddComponent<AudioSource>();
                    soundGoal2.clip = Resources.Load<AudioClip>("Music/goal_screen_2");
                    soundGoal2.loop = false;
                    soundGoal2.volume = SettingSoundMusic.volumSound;
                    soundGoal2.Play();
                    break;
                default:
                    break;
            }
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown (PointerEventData eventData)
    {
    }

    #endregion
}
