/*
 * Map level button that decides whether a tap may start a level and, if so, prepares it.
 * ClickButton runs its checks in a fixed order: tutorial steps, the lock, hearts, asset bundle
 * availability by level range, then tutorial and replay gates. Only after all of them pass does it
 * set boost flags, load gameplay data, open the level screen after a short delay, cache cook times
 * and set the restaurant id. State is shared through GameSetting statics, PlayerPrefs keys and
 * scene singletons. AutoClickLevel takes a shorter route to the same level screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class DragSelectLevel : MonoBehaviour
{
    /// <summary>
    /// Level number. It selects the bundle range, the restaurant id and the per-level LevelUp key.
    /// </summary>
    public int idLevel;
    public int idClass;
    public int numberStar;
    public Image imageButton;
    public GameObject[] star;
    public GameObject objCard;
    /// <summary>
    /// Per-button unlock state. GameSetting.unlock_aLl_level overrides it in both click paths.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// Copied into GameSetting.NumCard when the level is chosen.
    /// </summary>
    public int numberCard;
    public AnimationButton animButton;
    void OnEnable()
    {
    }
    private void Start()
    {
        // Requires a Button on the same object; every tap runs ClickButton.
        this.gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            ClickButton();
        });
    }
    public void ClickButton()
    {
        Debug.Log("点击按钮");
        // Resets the map's timecount on every tap, locked or not.
        MapController.instance.timecount = 0;
        // The tutorial steps end before the lock check, so even a tap on a locked level closes
        // step 1 or step 2.
        if (TutorialMap.isTutorialMap == true && TutorialMap.currentStep == 1)
        {
            TutorialMap.isTutorialMap = false;
            TutorialMap.instance.Tutorial[1].SetActive(false);
        }
        else if (TutorialMap.isTutorialMap == true && TutorialMap.currentStep == 2)
        {
            TutorialMap.isTutorialMap = false;
            TutorialMap.instance.FinishTutorial("TutorialMap2");
            TutorialMap.instance.Tutorial[2].SetActive(false);
        }

        // Locked levels do nothing unless unlock-all is set. The press animation only plays past
        // this point.
        if (!unlock && !GameSetting.unlock_aLl_level)
        {
            return;
        }
        AnimationClick();
        // With zero hearts, any level other than 0 in a class below 4 needs a heart unless an
        // infinite-heart timer is running. The pending level and class are stored before the
        // buy-heart panel opens.
        if (GameConstan.GetHeart() == 0 && idLevel != 0 && idClass < 4)
        {
            if (TimerHeart.heartInfinite == GameSupport.HEART_INFINITE.NONE)
            {
                GameConstan.whenNoheart = true;
                GameConstan.LevelUnlockWhenNoHeart = idLevel;
                GameSetting.Num_Class = idClass;
                TopBarMap.instance.buyHeart.SetActive(true);
                return;
            }
        }
        // Each range below checks this stored counter against a threshold whenever its bundle is
        // still null: 1 for levels 16-40, 2 for 41-70, and so on up to 6 for 221 and above.
        int counts = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        Debug.Log("点击=" + counts + "=" + idLevel);
        // Worked case: level 50 with bundleMexican null and a counter of 1 fails the >= 2 test.
        // With a verified network it starts CheckDownloadAsset unless a download is already
        // running. Every bundle branch returns without opening the level.
        if (idLevel >= 16 && idLevel < 41 && GameSetting.bundleCakeShop == null)
        {
            if (counts >= 1)
            {
                // The counter has reached its threshold but the bundle is absent, so a wait popup
                // is shown. If the read flag is set, the code clears the cache, drops the flag,
                // rolls the counter back to the previous threshold (0 here) and runs the download
                // check again.
                ShowPopupWaitData();
                if (DownloadAsset.isReadCakeShop)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadCakeShop = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 0);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                // Below the threshold: without a verified network, a need-internet popup appears.
                // Otherwise a download check starts only if none is in progress.
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }
        else if (idLevel >= 41 && idLevel < 71
            && GameSetting.bundleMexican == null
            )
        {
            if (counts >= 2)
            {
                ShowPopupWaitData();
                // Same pattern as the cake shop range, with threshold 2 and a rollback to 1.
                if (DownloadAsset.isReadMexican)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadMexican = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 1);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }
        else if (idLevel >= 71 && idLevel < 101 && GameSetting.bundleDonut == null)
        {
            // Threshold 3, with a rollback to 2.
            if (counts >= 3)
            {
                ShowPopupWaitData();
                if (DownloadAsset.isReadDonut)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadDonut = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 2);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }

        else if (idLevel >= 101 && idLevel < 131 && GameSetting.bundleSubway == null)
        {
            // Threshold 4, with a rollback to 3.
            if (counts >= 4)
            {
                ShowPopupWaitData();
                if (DownloadAsset.isReadSubway)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadSubway = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 3);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }


        else if (idLevel >= 191 && GameSetting.bundleSeafood == null)
        {
            if (counts >= 5)
            {
                ShowPopupWaitData();
                if (DownloadAsset.isReadSeafood)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadSeafood = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 4);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }
        else if (idLevel >= 221 && GameSetting.bundleCream == null)
        {
            // Threshold 6, with a rollback to 5.
            if (counts >= 6)
            {
                ShowPopupWaitData();
                if (DownloadAsset.isReadCream)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadCream = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 5);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    ShowPopupNeedIE();
                    return;
                }
                else
                {
                    if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                    {
                        DownloadAsset.instance.CheckDownloadAsset();
                    }
                }
                return;
            }
        }
        // Level, class and card count are written before the gates below, so they stay set even
        // when a gate returns.
        SoundManager.instance.SoundButtonClick();
        GameSetting.Num_Levels = idLevel;
        GameSetting.Num_Class = idClass;
        GameSetting.NumCard = numberCard;
        // Three gates show the same popup. The first catches a class 2+ level at 15 or lower
        // before LevelUp15 is set (unless unlock-all). The next two catch any class 2+ level
        // without TutorialEnterStar1 and a class 3 level without TutorialEnterStar2.
        if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level && idClass >= 2)
        {
            CanvasPopupMap.intance.ShowComplete15level();
            return;
        }
        if (idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
        {
            CanvasPopupMap.intance.ShowComplete15level();
            return;
        }
        if (idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
        {
            CanvasPopupMap.intance.ShowComplete15level();
            return;
        }
        // A level whose LevelUp value is already 3 or more opens popupNotJob instead of starting.
        if (PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0) >= 3)
        {
            MapController.instance.popupNotJob.SetActive(true);
            return;
        }
        // Levels 12, 6 and 19 each set one start-boost flag (1, 2 and 3 respectively) before
        // loading.
        if (GameSetting.Num_Levels == 12)
        {
            PlayerPrefs.SetInt("startBoost1", 1);
        }
        else if (GameSetting.Num_Levels == 6)
        {
            PlayerPrefs.SetInt("startBoost2", 1);
        }
        else if (GameSetting.Num_Levels == 19)
        {
            PlayerPrefs.SetInt("startBoost3", 1);
        }
        // Gameplay data loads now, while the level screen opens 0.3 seconds later through Invoke.
        LoadData.instance.LoadInfoGameplay(idLevel);
        Invoke("ShowLevelScreen", 0.3f);
        // Cook times are computed only when the key is missing or 0, then stored. Any other stored
        // value leaves GameSetting untouched here.
        if (!PlayerPrefs.HasKey("TimeHotdog") || PlayerPrefs.GetInt("TimeHotdog") == 0)
        {
            GameSetting.TimeHotdog = LoadData.instance.TimerCook(2, 1);
            PlayerPrefs.SetInt("TimeHotdog", GameSetting.TimeHotdog);
        }
        if (!PlayerPrefs.HasKey("TimeBurger") || PlayerPrefs.GetInt("TimeBurger") == 0)
        {
            GameSetting.TimeBurger = LoadData.instance.TimerCook(1, 1);
            PlayerPrefs.SetInt("TimeBurger", GameSetting.TimeBurger);
        }
        OnSetIDRestaurant();
    }
    /// <summary>
    /// Called by name through Invoke from ClickButton.
    /// </summary>
    void ShowLevelScreen()
    {
        MapController.instance.levelScreen.SetActive(true);
    }
    /// <summary>
    /// Shorter open path with no tutorial steps, download checks, star gates or LevelUp limit, and
    /// the level screen opens at once. It does nothing while the heart animation runs until
    /// TutorialSubHeart exists.
    /// </summary>
    public void AutoClickLevel()
    {
        if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
        {
            return;
        }
        if (!unlock && !GameSetting.unlock_aLl_level)
        {
            return;
        }
        SoundManager.instance.SoundButtonClick();
        // This zero-heart check applies to every level and class and also closes a running map
        // tutorial.
        if (GameConstan.GetHeart() == 0)
        {
            if (TimerHeart.heartInfinite == GameSupport.HEART_INFINITE.NONE)
            {
                TopBarMap.instance.buyHeart.SetActive(true);
                GameSetting.Num_Class = idClass;
                if (TutorialMap.isTutorialMap == true)
                {
                    TutorialMap.isTutorialMap = false;
                    TutorialMap.instance.gameObject.SetActive(false);
                }
                return;
            }
        }
        // This gate returns silently, whereas ClickButton shows a popup for the same case.
        if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level && idClass >= 2)
        {
            return;
        }
        else
        {
            GameSetting.Num_Levels = idLevel;
            GameSetting.NumCard = numberCard;
            GameSetting.Num_Class = idClass;
            if (GameSetting.Num_Levels == 12)
            {
                PlayerPrefs.SetInt("startBoost1", 1);
            }
            else if (GameSetting.Num_Levels == 6)
            {
                PlayerPrefs.SetInt("startBoost2", 1);
            }
            else if (GameSetting.Num_Levels == 19)
            {
                PlayerPrefs.SetInt("startBoost3", 1);
            }
            LoadData.instance.LoadInfoGameplay(idLevel);
            MapController.instance.levelScreen.SetActive(true);
        }
        OnSetIDRestaurant();
    }
    /// <summary>
    /// Maps the level number to a restaurant id in bands. Below 16 gives 1 and 16-40 gives 2. Then
    /// 30-level bands give 4, 5, 6, 3, 7 and 8, and 221 onward gives 9. E.g. level 150 falls in
    /// 131-160 and gets 3.
    /// </summary>
    void OnSetIDRestaurant()
    {
        if (GameSetting.Num_Levels < 16)
        {
            GameSetting.idRestaurant = 1;
        }
        else if (GameSetting.Num_Levels < 41)//démarrer le 2e restaurant
        {
            GameSetting.idRestaurant = 2;
        }
        else if (GameSetting.Num_Levels < 71)
        {
            GameSetting.idRestaurant = 4;
        }
        else if (GameSetting.Num_Levels < 101)
        {
            GameSetting.idRestaurant = 5;
        }
        else if (GameSetting.Num_Levels < 131)
        {
            GameSetting.idRestaurant = 6;
        }
        else if (GameSetting.Num_Levels < 161)
        {
            GameSetting.idRestaurant = 3;
        }
        else if (GameSetting.Num_Levels < 191)
        {
            GameSetting.idRestaurant = 7;
        }
        else if (GameSetting.Num_Levels < 221)
        {
            GameSetting.idRestaurant = 8;
        }
        else
        {
            GameSetting.idRestaurant = 9;
        }

    }
    /// <summary>
    /// Instantiates the prefab under the object named Canvas. Local position and scale are reset
    /// because assigning transform.parent keeps the world position and adjusts the local values.
    /// </summary>
    public static void ShowPopupNeedIE()
    {
        GameObject tempPopupUnlock = null;
        tempPopupUnlock = Instantiate(Resources.Load("Prefab/Map/PopudNeeddIE") as GameObject);
        tempPopupUnlock.transform.parent = GameObject.Find("Canvas").transform;
        tempPopupUnlock.transform.localPosition = Vector3.zero;
        tempPopupUnlock.transform.localScale = Vector3.one;
        tempPopupUnlock.SetActive(true);
    }
    /// <summary>
    /// Same setup as ShowPopupNeedIE with the wait-for-data prefab. Both are static, so the bundle
    /// branches call them without needing an instance.
    /// </summary>
    public static void ShowPopupWaitData()
    {
        GameObject tempPopupUnlock = null;
        tempPopupUnlock = Instantiate(Resources.Load("Prefab/Map/PopudLoadData") as GameObject);
        tempPopupUnlock.transform.parent = GameObject.Find("Canvas").transform;
        tempPopupUnlock.transform.localPosition = Vector3.zero;
        tempPopupUnlock.transform.localScale = Vector3.one;
        tempPopupUnlock.SetActive(true);
    }
    /// <summary>
    /// Damped bounce: eight chained scale steps (0.75, 1.1, 0.95, 1.05, 0.97, 1.03, 0.98, 1.0)
    /// totalling 0.66 seconds. SetUpdate(true) makes each step ignore Time.timeScale, so the bounce
    /// plays even when the game is paused.
    /// </summary>
    void AnimationClick()
    {
        transform.DOScale(new Vector3(0.75f, 0.75f, 1f), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(0.95f, 0.95f, 1f), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.09f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(0.97f, 0.97f, 1f), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(1.03f, 1.03f, 1f), 0.08f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(0.98f, 0.98f, 1f), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    transform.DOScale(new Vector3(1.00f, 1.00f, 1f), 0.05f).SetUpdate(true).OnComplete(() =>
                                    {
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }
}
