/*
 * Handles taps on one sushi preparation table in a UI scene and moves finished sushi onto dishes
 * owned by the GameManage object. An empty table (state 0) ignores taps. A table holding one of
 * eight sushi variants (states 4 to 11) first plays a one-second preparation animation through two
 * coroutines. After that, a tap places the sushi on the first dish whose state in the manager's
 * dictionary marks it as ready, and derives the dish's idFood from the variant and that dish
 * state. Any tap that ends with the table unfinished goes through a timing check: a second tap
 * within 0.3 seconds discards the table into the recycle bin and, depending on mode and level,
 * ends the game as lost. ResetTableSushi is the shared reset; because it stops every coroutine on
 * this component, the order of calls around it matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.U2D;

/// <summary>
/// Receives taps through the UI event system's IPointerDownHandler, so the object needs a
/// raycast-target graphic and the scene needs an EventSystem for OnPointerDown to fire.
/// </summary>
public class ItemFood : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Static reference set in Start by every instance whose GameObject is not named "hand"; when
    /// several tables qualify, the one whose Start runs last is the one stored.
    /// </summary>
    public static ItemFood intance;
    /// <summary>
    /// Table surface image; ResetTableSushi sets it back to the "mat" sprite at index 0 from
    /// FoodManage4 whenever the table is cleared.
    /// </summary>
    public Image image;
    public GameObject error;

    /// <summary>
    /// Pans repositioned in Start. PanSushiUp 1 touches only index 0, 2 touches indices 0 and 1,
    /// and any other value touches 0 to 2, so the array must be at least that long for the
    /// configured value.
    /// </summary>
    public GameObject[] riceCook;
    /// <summary>
    /// Animator that plays the preparation clip. It stays disabled except while RunAnimationSushi
    /// runs, and ResetTableSushi removes its controller.
    /// </summary>
    public Animator animate;
    /// <summary>
    /// Assigned to animate at the start of every preparation, because ResetTableSushi sets the
    /// animator's controller to null.
    /// </summary>
    public RuntimeAnimatorController controllerAnim;

    /// <summary>
    /// Table content code. 0 means empty and every tap returns at once; 4 to 11 select the sprites
    /// sushi-1 to sushi-8, that is state minus 3. Other values skip all placement branches and go
    /// straight to the double-tap check.
    /// </summary>
    public int state;

    /// <summary>
    /// Set by RunAnimationSushi one second after preparation starts. While true, a tap tries to
    /// place the sushi on a dish instead of starting the animation again; ResetTableSushi clears
    /// it.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Blocks every tap while true. RunAnimate raises it 0.3 seconds into preparation and
    /// RunAnimationSushi lowers it when the clip ends, so taps are accepted only in the first 0.3
    /// seconds and after completion.
    /// </summary>
    public bool isRunAnimation;

    /// <summary>
    /// Cleared by ResetTableSushi along with the other table flags.
    /// </summary>
    public bool isError;

    /// <summary>
    /// Atlas holding the sprites named sushi-1 to sushi-8; the one matching the table's variant is
    /// copied onto the dish that receives the sushi.
    /// </summary>
    public SpriteAtlas spriteAtlasSushi;

    /// <summary>
    /// Backing field for the Manage property, filled on first access.
    /// </summary>
    protected GameManage _manage;

    /// <summary>
    /// Seconds since the last tap that reset it. Update grows it every frame, and the end of
    /// OnPointerDown compares it with 0.3 to tell a single tap from a quick second tap.
    /// </summary>
    float timeTap;
    /// <summary>
    /// Looks up the object tagged GameController on first use and caches its GameManage. If no
    /// object carries that tag, the lookup returns null and the GetComponent call throws; while the
    /// cache stays null the search runs again on every access.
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

    /// <summary>
    /// Sets the static reference and places the pans according to GameSetting.PanSushiUp, in local
    /// coordinates of each pan's parent.
    /// </summary>
    void Start()
    {
        // An object named "hand" skips all of this setup, so it never becomes intance and never
        // moves a pan.
        if(gameObject.name != "hand")
        {
            intance = this;
            if(GameSetting.PanSushiUp == 1)
            {
                // A PanSushiUp of 1 positions a single pan.
                riceCook[0].transform.localPosition =new Vector3(-188, -185, 0);
            }
            else if (GameSetting.PanSushiUp == 2)
            {
                // A PanSushiUp of 2 positions two pans, with the second one higher on the table.
                riceCook[0].transform.localPosition = new Vector3(-215, -187, 0);
                riceCook[1].transform.localPosition = new Vector3(-182, -168, 0);
            }
            else
            {
                // Every other PanSushiUp value, including 0 and 3, takes this branch and positions
                // three pans, so riceCook needs three entries here.
                riceCook[0].transform.localPosition = new Vector3(-208, -190, 0);
                riceCook[1].transform.localPosition = new Vector3(-161, -189, 0);
                riceCook[2].transform.localPosition = new Vector3(-182, -168, 0);
            }
        }
    }
    /// <summary>
    /// Uses scaled frame time, so the double-tap window stretches or freezes together with
    /// Time.timeScale.
    /// </summary>
    void Update()
    {
        timeTap += Time.deltaTime;
    }
    #region OnPointerDown
    /// <summary>
    /// Every branch for states 4 to 11 has the same shape. A finished table places its sushi on a
    /// dish; an unfinished one starts the two preparation coroutines. Afterwards, any tap that
    /// leaves isDone false falls through to the double-tap check at the end.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isRunAnimation)
            return;

        if (state == 0)
            return;
        // Variant 1 (sprite sushi-1). The loop scans dishes in index order and takes the first one
        // whose state is 1, 6, 7 or 8. Dishes in any other state are skipped, and if none
        // qualifies the sushi stays on the table.
        if (state == 4)
        {
            if (isDone)
            {
                // Keys are built as "Bugger" plus the index, so index 2 reads "Bugger2". Every
                // index below Dish_Bugger_Num must exist as a key, or the dictionary indexer
                // throws.
                for(int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    // A dish in state 1 moves to state 2, and its idFood equals the variant
                    // number, here 1.
                    if(Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        // The dish's DragOderFood4 must expose a sushi object. That object shows
                        // the variant's sprite, and idFood records which combination of sushi and
                        // dish state was placed.
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        item.sushi.SetActive(true);
                        item.idFood = 1;

                        // Clears the table before the feedback plays. Because this sets isDone
                        // back to false, execution after the break continues into the double-tap
                        // check.
                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        // Bounces the matching entry of Manage.Bugger to 1.2 by 1.1 over 0.2
                        // seconds, then back to unit scale over another 0.2. The closure captures
                        // the loop variable i, which still holds this dish's index when the tween
                        // completes because the loop breaks immediately.
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        item.sushi.SetActive(true);
                        item.idFood = 9;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        item.sushi.SetActive(true);
                        item.idFood = 17;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-1");
                        item.sushi.SetActive(true);
                        item.idFood = 25;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                // Unfinished table: RunAnimate locks taps after 0.3 seconds, and RunAnimationSushi
                // plays the clip and sets isDone after one second. Both start on the same frame,
                // so their waits are measured from the same tap.
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 5)
        {
            if (isDone)
            {
                // Every placement in this loop ends with break, so one tap fills at most one dish,
                // even when several dishes are ready.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        item.sushi.SetActive(true);
                        item.idFood = 2;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });

                        // Only this case, variant 2 placed on a state-1 dish, advances the
                        // tutorial, to step 8.
                        if (TutorialRes4.isTutorial)
                        {
                            TutorialRes4.instance.SetStep(8);
                        }
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        item.sushi.SetActive(true);
                        item.idFood = 10;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        item.sushi.SetActive(true);
                        item.idFood = 18;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-2");
                        item.sushi.SetActive(true);
                        item.idFood = 26;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 6)
        {
            if (isDone)
            {
                // ListDish_Bugger and Bugger are both indexed from 0 to Dish_Bugger_Num minus 1,
                // so each must hold at least that many entries. When the count is 0, the loop
                // places nothing and the sushi stays.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        item.sushi.SetActive(true);
                        item.idFood = 3;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        item.sushi.SetActive(true);
                        item.idFood = 11;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        item.sushi.SetActive(true);
                        item.idFood = 19;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-3");
                        item.sushi.SetActive(true);
                        item.idFood = 27;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 7)
        {
            if (isDone)
            {
                // The dish state is read again for each test, so the first match in the order 1,
                // 6, 7, 8 decides the new state.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        item.sushi.SetActive(true);
                        item.idFood = 4;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        item.sushi.SetActive(true);
                        item.idFood = 12;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        item.sushi.SetActive(true);
                        item.idFood = 20;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-4");
                        item.sushi.SetActive(true);
                        item.idFood = 28;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 8)
        {
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        item.sushi.SetActive(true);
                        item.idFood = 5;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        item.sushi.SetActive(true);
                        item.idFood = 13;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        item.sushi.SetActive(true);
                        item.idFood = 21;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-5");
                        item.sushi.SetActive(true);
                        item.idFood = 29;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 9)
        {
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        item.sushi.SetActive(true);
                        item.idFood = 6;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        item.sushi.SetActive(true);
                        item.idFood = 14;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        item.sushi.SetActive(true);
                        item.idFood = 22;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-6");
                        item.sushi.SetActive(true);
                        item.idFood = 30;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 10)
        {
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        item.sushi.SetActive(true);
                        item.idFood = 7;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        item.sushi.SetActive(true);
                        item.idFood = 15;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        item.sushi.SetActive(true);
                        item.idFood = 23;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-7");
                        item.sushi.SetActive(true);
                        item.idFood = 31;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        else if (state == 11)
        {
            if (isDone)
            {
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        item.sushi.SetActive(true);
                        item.idFood = 8;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 6)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        item.sushi.SetActive(true);
                        item.idFood = 16;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 7)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        item.sushi.SetActive(true);
                        item.idFood = 24;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 8)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;
                        DragOderFood4 item = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                        item.sushi.GetComponent<Image>().sprite = spriteAtlasSushi.GetSprite("sushi-8");
                        item.sushi.SetActive(true);
                        item.idFood = 32;

                        ResetTableSushi();
                        SoundManager.instance.Sound_TapFood();
                        LeanTween.scale(Manage.Bugger[i].gameObject, new Vector3(1.2f, 1.1f, 1), 0.2f).setOnComplete(() =>
                        {
                            LeanTween.scale(Manage.Bugger[i].gameObject, Vector3.one, 0.2f);
                        });
                        break;
                    }
                }
            }
            else
            {
                StartCoroutine(RunAnimate());
                StartCoroutine(RunAnimationSushi());
            }
        }
        
        // A finished table that found no ready dish still has isDone set, so it returns here,
        // keeps its sushi and skips the double-tap check.
        if(isDone)
        {
            return;
        }

        // Double-tap check. A tap arriving more than 0.3 seconds after the last reset only
        // restarts the timer. For example, a tap with timeTap at 2.0 resets it to 0; a tap 0.2
        // seconds later sees 0.2 and takes the discard path.
        if (timeTap > 0.3f)
        {
            timeTap = 0f;
        }
        else if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep == 9)
        {
            TutorialRes4.instance.SetStep(10);
        }
        else
        {
            // Discard path. ResetTableSushi must run before RecycleBinSpine is started, because
            // its StopAllCoroutines call would otherwise stop that coroutine on this component. A
            // quick second tap during preparation also lands here, cancelling the coroutines that
            // the same tap had just started.
            ResetTableSushi();
            StartCoroutine(Manage.RecycleBinSpine());
            // Endless mode always ends the game on a discard, with the NoTrash error type. Other
            // levels end it only when GameSetting.LevelNoTrash returns true, setting
            // GameLost.errorPlay before calling CallGameLost.
            if (GameSetting.isEndlessLv == true)
            {
                GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
            }
            else
            {
                if (GameSetting.LevelNoTrash() == true)
                {
                    GameLost.errorPlay = true;
                    TopBar.instance.CallGameLost();
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Plays the clip for the current variant: state 4 fires trigger "sushi1" and state 11 fires
    /// "sushi8". Everything before the first yield runs inside the StartCoroutine call, so the
    /// trigger uses the state at the time of the tap.
    /// </summary>
    IEnumerator RunAnimationSushi()
    {
        animate.runtimeAnimatorController = controllerAnim;
        animate.enabled = true;
        animate.SetTrigger("sushi" + (state - 3));
        // WaitForSeconds uses scaled time. A reset during this wait stops the coroutine, so isDone
        // is never set for a table that has already been cleared.
        yield return new WaitForSeconds(1f);
        // Disabling the animator and forcing unit scale leaves the table still and at normal size
        // once the sushi is ready.
        animate.enabled = false;
        transform.localScale = Vector3.one;
        isDone = true;
        isRunAnimation = false;

        // In the tutorial, a finished preparation always moves to step 7, whatever the current
        // step is.
        if (TutorialRes4.isTutorial)
        {
            TutorialRes4.instance.SetStep(7);
        }
    }

    /// <summary>
    /// Raises the tap lock only after 0.3 seconds, so the double-tap window stays open at the start
    /// of preparation. If ResetTableSushi runs first, its StopAllCoroutines call cancels this
    /// before the lock is set.
    /// </summary>
    IEnumerator RunAnimate()
    {
        yield return new WaitForSeconds(0.3f);
        isRunAnimation = true;
    }

    /// <summary>
    /// Returns the table to empty. StopAllCoroutines cancels any pending RunAnimate or
    /// RunAnimationSushi, so a reset during preparation cannot later set isDone or the tap lock; it
    /// also stops every other coroutine running on this component. Removing the controller means
    /// the next preparation depends on RunAnimationSushi assigning controllerAnim again.
    /// </summary>
    public void ResetTableSushi()
    {
        StopAllCoroutines();
        state = 0;
        isError = false;
        isDone = false;
        isRunAnimation = false;
        animate.runtimeAnimatorController = null;
        animate.enabled = false;
        // FoodManage4.instance must already be set whenever a table is reset, including during a
        // placement or a discard.
        image.sprite = FoodManage4.instance.GetSPriteAtlas("mat", 0);
    }
}
