using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooking clock of the sushi restaurant (scene 13): the rice cooker (Rice), the soup pot
/// (Machine) and the tea cups (Coke). Each has one stage, counted on the engine frames as
/// TimeCooking2 does; at its end the matching animation script finishes the food: CookRice puts
/// the rice on the table, CookSoup fills the free soup bowls (food id 33) and CookTea pours the
/// cup (food id 35). Without such a script the station's flags are set directly.
/// </summary>
public class TimeCooking4 : MonoBehaviour
{
    public bool isDone;
    private float _timeCook;
    /// <summary>
    /// Seconds of the current stage, set by the station when it starts the clock.
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    public enum FoodOption
    {
        Rice, Machine, Coke,
    }
    public FoodOption _foodOption;
    #region Components
    protected DragButton4 _clickButton;
    protected GameManage _manage;
    /// <summary>
    /// The station this clock belongs to (found on the parents), which carries the
    /// ready flag of the rice.
    /// </summary>
    protected DragButton4 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<DragButton4>();
            }
            return _clickButton;
        }
    }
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
    /// Every enable starts a fresh stage: empty dial, timer at zero, the look for normal or fast
    /// cooking, and the cooking sound.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        imgClockFull.color = Color.white;
        if (GameConstan.fastCooking)
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
            }
        }
        else
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock1;
                imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock1_full;
            }
        }
        if (audio)
        {
            audio.clip = sound_cooking;
            audio.loop = false;
            audio.volume = SettingSoundMusic.volumSoundMax;
            audio.Play();
        }
    }

    /// <summary>
    /// The clock runs only while the game is playing and neither the Noel nor the VIP tutorial
    /// holds it. Each option has one stage; at its end the matching animation script finishes the
    /// food, or without one the station's flags are set here.
    /// </summary>
    private void Update()
    {
        if (audio)
        {
            if (GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
            {
                audio.UnPause();
            }
            else
            {
                audio.Pause();
            }
        }
        if (GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            _timeCook += Time.deltaTime;
            // The fill reaches 1 after _timeNum seconds.
            imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
            // Reaching _timeNum ends a stage; isDone stops it firing again after the food has
            // finished.
            if (_timeCook >= _timeNum && !isDone)
            {
                _timeCook = 0;
                if (audio && sound_done)
                {
                    audio.clip = sound_done;
                    audio.loop = false;
                    audio.volume = SettingSoundMusic.volumSound;
                    audio.Play();
                }
                if (_foodOption == FoodOption.Rice)
                {
                    isDone = true;
                    DragButton4 cooker = FindStation(DragButton4.Function.PanSushi);
                    CookRice cookRice = cooker != null && cooker.skeletonAnim != null ? cooker.skeletonAnim.GetComponent<CookRice>() : null;
                    if (cookRice)
                    {
                        cookRice.DoneCookRice();
                    }
                    else if (ClickButton)
                    {
                        ClickButton.RiceCompletel = true;
                    }
                    gameObject.SetActive(false);
                }
                else if (_foodOption == FoodOption.Machine)
                {
                    isDone = true;
                    DragButton4 pot = FindStation(DragButton4.Function.PanSoup);
                    CookSoup cookSoup = pot != null && pot.skeletonAnim != null ? pot.skeletonAnim.GetComponent<CookSoup>() : null;
                    if (cookSoup)
                    {
                        cookSoup.DoneCookSoup();
                    }
                    else
                    {
                        for (int i = 0; i < GameSetting.PanSoupUp && i < Manage.Fried.Length; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 33;
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    gameObject.SetActive(false);
                }
                else if (_foodOption == FoodOption.Coke)
                {
                    isDone = true;
                    // The cup's own CookTea pours the tea; without one the cup takes the tea id
                    // here.
                    DragOderFood4 cup = GetComponentInParent<DragOderFood4>();
                    CookTea cookTea = null;
                    CookTea[] teas = FindObjectsOfType<CookTea>(true);
                    for (int i = 0; i < teas.Length; i++)
                    {
                        if (teas[i].GetComponentInParent<DragOderFood4>() == cup)
                        {
                            cookTea = teas[i];
                            break;
                        }
                    }
                    if (cookTea)
                    {
                        cookTea.DoneCookTea();
                    }
                    else if (cup)
                    {
                        cup.idFood = 35;
                        SoundManager.instance.Sound_dinkDone();
                    }
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Halves the rest of the current stage.
    /// </summary>
    public void UsedBoostFastCook()
    {
        _timeNum /= 2f;
        if (UIGamePlay.instance)
        {
            imgClock.sprite = UIGamePlay.instance.clock3;
            imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
            imgClockFull.sprite = UIGamePlay.instance.clock3_full;
        }
    }

    /// <summary>
    /// The first live station of the given kind (the rice cooker or the soup pot).
    /// </summary>
    private DragButton4 FindStation(DragButton4.Function kind)
    {
        DragButton4[] stations = FindObjectsOfType<DragButton4>();
        for (int i = 0; i < stations.Length; i++)
        {
            if (stations[i].FoodID == kind && stations[i].transform.name != "hand")
            {
                return stations[i];
            }
        }
        return null;
    }
}
