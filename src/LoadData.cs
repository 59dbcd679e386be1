/*
 * Builds the level map screen and reads game data from a local SQLite file. On Start it lays out
 * the level buttons from saved star counts, scrolls the grid to the current level and runs the
 * one-time progress migration. On later visits it shows a promo reward if there is one, or else
 * schedules CheckTutorial one second later. CheckTutorial walks an ordered chain of tutorials,
 * popups and alerts, stops at the first that applies, and otherwise ends in CallLevelScreen. Most
 * query methods open the shared _conn, run one SELECT, copy columns by index into static settings
 * or food-index classes, and close it again, so two queries must never overlap. Achievement and
 * daily-goal alerts wait in lists and are taken from the end, and each one shown is recorded under
 * a PlayerPrefs key so it appears only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Globalization;
using UnityEngine.UI;

/// <summary>
/// Scene component reached through the static instance. It keeps its database objects in fields, so
/// every query reuses and overwrites the same connection, command and reader.
/// </summary>
public class LoadData : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so whichever LoadData woke last is the one other code reaches.
	/// </summary>
	public static LoadData instance;

	/// <summary>
	/// Shared by all query methods; each call to ConnectDB replaces it with a new connection. The
	/// LoadFood readers run on the connection that LoadInfoGameplay left open.
	/// </summary>
	public SqliteConnection _conn;
	/// <summary>
	/// Overwritten by each query; it holds only the most recent command.
	/// </summary>
	public SqliteCommand _cmd;
	/// <summary>
	/// Overwritten by each query; the LoadFood methods replace it before LoadInfoGameplay closes
	/// it.
	/// </summary>
	public SqliteDataReader  _reader;
	/// <summary>
	/// Level buttons indexed by level number minus one, so level 1 is element 0. LoadShowLevel,
	/// CallLevelScreen and the scroll positioning all rely on that offset.
	/// </summary>
	public DragSelectLevel[] Drag_Level;

    /// <summary>
    /// Local database path, set by ConnectDB depending on the platform.
    /// </summary>
    private string path = string.Empty;

	private int loadint = 1;
	/// <summary>
	/// Gameplay table name that LoadInfoGameplay picks from the level range before it builds its
	/// query.
	/// </summary>
	private string tableSelect = string.Empty;
    private Vector2 limitScrollPos = new Vector2(6450, 384);

    public GameObject prefabTutorialMap;
	public RectTransform rectMap;
    public RectTransform rectGrid;

    public GameObject grid;
    public GameObject carCupcake;
    public GameObject congtruongCupCake;
    /// <summary>
    /// Static, so it keeps its value across scene loads. When it is true and the level number is in
    /// range, CallLevelScreen clicks the button for levelScroll automatically. The level-250
    /// congratulation path in Start sets it back to false.
    /// </summary>
    public static bool fromUgrade = false;
    public static bool fromMapScene = false;
    /// <summary>
    /// Overlay that Start turns on. The delayed call one second after Start turns it off, and so
    /// does CheckTutorial.
    /// </summary>
    public GameObject buleBg;
    public int levelBonusTutorial;
    /// <summary>
    /// Static level number. Zero makes the scroll positioning fall back to the saved Levels value.
    /// Any other value is used as a one-based index into Drag_Level when a level is opened
    /// automatically.
    /// </summary>
    public static int levelScroll = 0;
    /// <summary>
    /// Set by LoadShowLevel to the GetLevelUnlock value, which is the number of buttons it makes
    /// visible.
    /// </summary>
    int levelOpen;
    /// <summary>
    /// As LoadShowLevel uses it: element 0 is the starred sprite, 1 is unlocked with no stars, and
    /// 2 is locked.
    /// </summary>
    public Sprite[] iconLevel;
    public UnlockLevel unlock1;
    public AchievementData achievementData;
    /// <summary>
    /// Used as a stack: the last element is examined and shown first.
    /// </summary>
    public List<AchievementItem> listAchievementAlert = new List<AchievementItem>();
    public UIAchievementAlert uiAchievementAlert;
    /// <summary>
    /// Used as a stack, in the same way as listAchievementAlert.
    /// </summary>
    public List<DailyItem> listDailyGoalAlert = new List<DailyItem>();
    public UIDailyTaskAlert uiDailyTaskAlert;
    public DailyBonus _dailyBonus;
    /// <summary>
    /// Set by CheckAndUpdatePromoReward when a new promo popup opens; Start then returns without
    /// scheduling the tutorial chain.
    /// </summary>
    public bool havePromote;
    /// <summary>
    /// Set to true by LoadShowLevel when any unlocked level has three stars; nothing here sets it
    /// back to false.
    /// </summary>
    bool has3Star;

    /// <summary>
    /// Its local x plus its parent's local x gives the grid offset used by the endless tutorial.
    /// </summary>
    [SerializeField] GameObject iconBurgerRestaurant;
    float FullLoading;
    /// <summary>
    /// Result slot shared by several queries, which return it directly. When a query matches no
    /// row, it still holds the value from the previous query.
    /// </summary>
    int gtri;
    /// <summary>
    /// First column of the SingleParams row for Level 1, read by both LoadTimesAds and
    /// LoadValueParFromDB.
    /// </summary>
    int CurResultNumber;

    void Awake () {
		// Set in Awake so that instance is already available when any Start method in the scene
		// runs.
		instance = this; 
		
	}

	// Use this for initialization
	public void Start () {
        // When a LevelUp220 value above zero exists and Levels reads exactly 220, Levels is
        // written as 221 before the map is laid out.
        if(PlayerPrefsX.GetInt("LevelUp220", 0) > 0 && PlayerPrefsX.GetInt("Levels", 0) == 220)
        {
            PlayerPrefs.SetInt("Levels", 221);
        }
        // Runs one second after Start to hide buleBg, whichever branch below is taken.
        Invoke("FixScroll", 1);

		// Buttons are activated before the scroll code reads their positions, and the tutorial
		// overlay is created before any branch below can ask for a tutorial step.
		LoadShowLevel ();
		LoadTutorialMap();

		// Rebuilds the layout and scrolls the grid to the current level, using the button
		// positions that were just laid out.
		OnScrollMap ();
		GameSetting.cameraWith = gameObject.gameObject.GetComponent<RectTransform>().offsetMax.x;

        // The level-250 congratulation screen appears once: Num_Levels must be 250, level 250 must
        // have stars, and the Congrat250 key must be absent. The key is written here, and the
        // early return skips the migration, the promo and the tutorial chain for this visit.
        if (GameSetting.Num_Levels == 250 
            && PlayerPrefsX.GetInt("numberStar" + 250) > 0 
            && !PlayerPrefs.HasKey("Congrat" + 250))
        {
            GameObject canvas = Instantiate(Resources.Load("Prefab/WhatNew")as GameObject);
            canvas.transform.parent = GameObject.Find("Canvas").transform;
            canvas.transform.localPosition = Vector3.zero;
            canvas.transform.localScale = Vector3.one;
            PlayerPrefs.SetInt("Congrat" + 250, 1);
            fromUgrade = false;
            return;
        }
         
        // A rewardChangeRestaurant value of 0 means the migration has not run. CheckLevelSushi
        // sets the flag to 1, so the migration runs once, and on that visit neither the promo nor
        // the tutorial chain is checked.
        if (PlayerPrefsX.GetInt("rewardChangeRestaurant", 0) == 0)
        {
            CheckLevelSushi();                                                                 
        }
        else
        {

            fromMapScene = true;
            buleBg.SetActive(true);
           
            // A promo already carried in GameSetting is shown first. Its flag is cleared at once,
            // so the popup does not appear again on the next visit to the map.
            if (GameSetting.hasPromo)
            {
                GameSetting.hasPromo = false;
                ShowPopupPromote(GameSetting.modelRewardProme, PlayerPrefs.GetString("PRC_UQID"));
                return;
            }
            else
            {
                // Otherwise the promo database is searched for this device. If a reward with a new
                // unique id is found, its popup is open now and the chain stops here.
                LoadValueForPromoFromDB(SystemInfo.deviceUniqueIdentifier);
                if (havePromote)
                {
                    return;
                }
            }
            // While the heart animation is playing and TutorialSubHeart has not been seen, the
            // overlay stays on and CheckTutorial is not scheduled.
            if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
            {
                buleBg.SetActive(true);
            }
            else
            {
                // Scheduled for the same one-second delay as the overlay hide, so the chain starts
                // once the map has settled.
                Invoke("CheckTutorial", 1);
            }
        }
    }

    void FixScroll()
    {
        buleBg.SetActive(false);
    }

    /// <summary>
    /// Loads the prefab from Resources, parents it under the object named Canvas, and resets its
    /// local position and scale so it sits centred at its authored size.
    /// </summary>
    public void ShowPopupCloudSynNull()
    {
        GameObject popupCloudNull = Instantiate(Resources.Load("Prefab/Popup/PopupCloudNull") as GameObject);
        popupCloudNull.transform.parent = GameObject.Find("Canvas").transform;
        popupCloudNull.transform.localPosition = Vector3.zero;
        popupCloudNull.transform.localScale = Vector3.one;
        popupCloudNull.SetActive(true);
    }

    /// <summary>
    /// Same steps as the other cloud popups, using the PopupCloudData prefab.
    /// </summary>
    public void ShowPopupCloudSynData()
    {
        GameObject popupCloudData = Instantiate(Resources.Load("Prefab/Popup/PopupCloudData") as GameObject);
        popupCloudData.transform.parent = GameObject.Find("Canvas").transform;
        popupCloudData.transform.localPosition = Vector3.zero;
        popupCloudData.transform.localScale = Vector3.one;
        popupCloudData.SetActive(true);

    }

    /// <summary>
    /// Same steps as the other cloud popups, using the PopupInternetCloud prefab.
    /// </summary>
    public void ShowPoppConnectCloudSyn()
    {
        GameObject popupOutSyn = Instantiate(Resources.Load("Prefab/Popup/PopupInternetCloud") as GameObject);
        popupOutSyn.transform.parent = GameObject.Find("Canvas").transform;
        popupOutSyn.transform.localPosition = Vector3.zero;
        popupOutSyn.transform.localScale = Vector3.one;
        popupOutSyn.SetActive(true);
    }

    /// <summary>
    /// Waits for the end of the current frame, then calls LoadTutorialMap, which instantiates
    /// another tutorial overlay.
    /// </summary>
    private IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        LoadTutorialMap();
    }

	/// <summary>
	/// Ordered priority chain. Each branch that fires shows its tutorial step, popup or alert and
	/// returns, so later items wait for a later call. CallLevelScreen is reached only when nothing
	/// earlier applies.
	/// </summary>
	public void CheckTutorial()
	{
        buleBg.SetActive(false);
        // Marks the two star-entry tutorials as seen for players who are already past them, so the
        // star branches below cannot fire for them. With 16 stars and the open level at 10 or
        // lower, only TutorialEnterStar1 is written.
        if (GameConstan.GetStar() >= 16 || GameConstan.GetLevelOpen() > 16)
        {
            PlayerPrefs.SetInt("TutorialEnterStar1", 1);
        }
        if (GameConstan.GetStar() >= 17 || GameConstan.GetLevelOpen() > 16)
        {
            PlayerPrefs.SetInt("TutorialEnterStar2", 1);
        }
        // When deleteTutorialMap is set, the chain stops entirely, after the two star keys have
        // been written.
        if (GameSetting.deleteTutorialMap)
        {
            return;
        }
        // The daily bonus comes first. If ShowDailyBonus left its panel active, the chain stops so
        // that no other popup opens on top of it.
        if (PlayerPrefs.HasKey("ShowDaily"))
        {
            ShowDailyBonus();
            if(_dailyBonus.gameObject.active)
            {
                return;
            }
        }
        // Endless tutorial step 41. The grid x is the negated sum of the burger icon's local x and
        // its parent's local x; for example, an icon at 300 under a parent at 2000 puts the grid
        // at -2300, while y stays at 384.
        if (SupportEndless.GetLevelRestaurant(0) && PlayerPrefs.GetInt("KEY_OPEN_ENDLESS") == 0)
        {
            TutorialMap.instance.SetStep(41);
            float lessThan71 = iconBurgerRestaurant.transform.localPosition.x + iconBurgerRestaurant.transform.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-lessThan71, 384, 0);
            return;
        }
        else if (SupportEndless.isTutorial)
        {
            return;
        }
        else if (PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS") > 0)
        {
            SupportEndless.LevelEndless = PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS");
            EndlessMapControl.instance.popupRewardEndless.SetActive(true);
            return;
        }
        else if (QuestWeekendManager.Instance.OnCheckAndShowQuestPopup())
        {
            return;
        }
        else if (PlayerPrefsX.GetInt("LevelUp10", 0) > 0 && !PlayerPrefs.HasKey("TutorialConnectFB") && PlayerPrefsX.GetInt("isReward5GemFB") != 1)
        {
            CanvasPopupMap.intance.ShowPopupFB();
            PlayerPrefs.SetInt("TutorialConnectFB", 1);
            return;
        }
        else if (PlayerPrefsX.GetInt("Levels", 0) == 14 && !PlayerPrefs.HasKey("TutorialLevel13"))
        {
            TutorialMap.instance.SetStep(4);
            return;
        }
        else if (PlayerPrefsX.GetInt("Levels", 0) >= 8 && !PlayerPrefs.HasKey("TutorialLevel8"))
        {
            TutorialMap.instance.SetStep(6);
            // The grid scrolls to the negated sum of the x offsets of the car's grandparent and
            // great-grandparent, then the hand is moved to the car's world position. On iPad
            // screens the hand is given the car's local position instead.
            float lessThan71 = carCupcake.transform.parent.parent.localPosition.x + carCupcake.transform.parent.parent.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-lessThan71, 384, 0);
            TutorialMap.instance.Tutorial[6].transform.Find("hand").position = carCupcake.transform.position;

            if (GameSetting.ScreenIpad())
            {
                TutorialMap.instance.Tutorial[6].transform.Find("hand").localPosition = carCupcake.transform.localPosition;
            }
            return;
        }
        else if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
        {
            TutorialMap.instance.SetStep(20);
            return;
        }
        else if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar2") && GameConstan.GetStar() == 16)
        {
            TutorialMap.instance.SetStep(28);
            return;
        }
        else if (GameConstan.GetStar() >= 17 && !PlayerPrefs.HasKey("TutorialOpenRestaurant"))
        {
            // Scrolls to the construction site from its own and its parent's local x, then places
            // the hand at its world position.
            TutorialMap.instance.SetStep(22);
            float lessThan71 = congtruongCupCake.transform.localPosition.x + congtruongCupCake.transform.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-lessThan71, 384, 0);
            TutorialMap.instance.Tutorial[22].transform.Find("hand").position = congtruongCupCake.transform.position;
            return;
        }
        // Evaluated before the isTutorialMap check, so OnCheckTimeOpen runs even when a map
        // tutorial is active.
        bool level15 = MapController.instance.OnCheckTimeOpen();
        // While a map tutorial is active, nothing further in the chain runs.
        if (TutorialMap.isTutorialMap) { }
        else if (PlayerPrefs.GetInt("Levels") > 2 && level15 && GameSupport.GameData.gameState == GameSupport.GameState.WIN)
        {
            if (!PlayerPrefs.HasKey("TutorialSpinWheel"))
            {
                TutorialMap.instance.SetStep(9);
                PlayerPrefs.SetInt("TutorialSpinWheel", 1);
            }
            MapController.instance.OnShowSpinWheel();
        }
        else if (listDailyGoalAlert.Count > 0)
        {
            // The newest daily goal is shown once and removed. If its key already exists it stays
            // in the list, and control passes to the achievement alerts or, when returning from
            // the upgrade screen, to the automatic level open.
            DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
            if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
            {
                OnShowDailyGoalAlert(dailyItem);
                PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
                listDailyGoalAlert.Remove(dailyItem);
            }
            else if (CanShowAcheivementAlert())
            {
                OnCheckShowAchievement();
            }
            else if (fromUgrade)
            {
                CallLevelScreen();
            }
        }
        else if (listAchievementAlert.Count > 0)
        {
            // Same pattern as the daily goals. An achievement is recorded under its type and
            // levelComplete, and an already-seen one falls through to CallLevelScreen.
            AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
            if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
            {
                OnShowAchievementAlert(achievementItem);
                PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                listAchievementAlert.Remove(achievementItem);
            }
            else
            {
                CallLevelScreen();
            }
        }
        else
        {
            // Beyond level 16 and with internet, the starter pack opens once, or again after a
            // loss while buyAnyThing is unset. Every other case ends in CallLevelScreen.
            if (PlayerPrefs.GetInt("Levels", 1) > 16)
            {
                if(SkeletonIRVExample.HasInternet())
                {
                    if (!PlayerPrefs.HasKey("OPEN_STARTERPACK"))
                    {
                        UIMapHandle.Instance.OnShowStarterPack();
                        PlayerPrefs.SetInt("OPEN_STARTERPACK", 1);
                    }
                    else if (GameSupport.GameData.gameState == GameSupport.GameState.FAIL && !PlayerPrefs.HasKey("buyAnyThing"))
                    {
                        UIMapHandle.Instance.OnShowStarterPack();
                    }
                    else
                    {
                        CallLevelScreen();
                    }
                }
                else
                {
                    CallLevelScreen();
                }
            }
            else
            {
                CallLevelScreen();
			}
        }
    }

    void CheckLevelSushi()
    {
        // The flag is written before any migration step, so this method does not run again on
        // later visits. The branches shift saved LevelUp entries down by 30 and lower the unlock
        // value to match.
        PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
        // An unlock value of 40 needs no change; only the flag and the cloud upload at the end
        // run.
        if (GameConstan.GetLevelUnlock() == 40)
        {
        }
        else if (GameConstan.GetLevelUnlock() == 70)
        {
            // Unlock value 70: Levels is reset to 41 and the star entries for levels 41 to 70 are
            // deleted, so those levels start with no stars.
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels", 41);
            for (int i = 41; i < 71; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            // When the open level reads 41 after the reset, the TutorialRes2Day1 key is deleted,
            // so that key reads as absent again.
            if(GameConstan.GetLevelOpen() == 41)
            {
                PlayerPrefs.DeleteKey("TutorialRes2Day1");
            }
        }
        else if (GameConstan.GetLevelUnlock() == 100)
        {
            
            // Unlock value 100: Levels becomes the open level minus 30, so an open level of 95
            // becomes 65.
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels",(GameConstan.GetLevelOpen() -30));
            for (int i = 71; i < 101; i++)
            {
                // All copies run before any delete, so stars for levels 71 to 100 reach 41 to 70
                // before their old keys are removed.
                PlayerPrefs.SetInt("LevelUp" + (i-30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            // The unlock value drops by the same 30 as the level numbers.
            GameConstan.SetlevelUnlock(70);
            if (GameConstan.GetLevelOpen() == 71)
            {
                PlayerPrefs.DeleteKey("TutorialDay1Res3");
            }

        }
        else if (GameConstan.GetLevelUnlock() == 130)
        {
            // Unlock value 130: the block for 71 to 100 is copied down before the block for 101 to
            // 130 overwrites it. Old LevelUp71 ends in LevelUp41, and old LevelUp101 ends in
            // LevelUp71.
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels", GameConstan.GetLevelOpen() - 30);
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            GameConstan.SetlevelUnlock(100);
            if (GameConstan.GetLevelOpen() == 101)
            {
                PlayerPrefs.DeleteKey("TutorialSubwayDay1");
            }

        }
        else if (GameConstan.GetLevelUnlock() == 160)
        {
            // Unlock value 160: three blocks shift down by 30 in ascending order, each read before
            // the next loop overwrites it. The top block for 131 to 160 is deleted, and the unlock
            // value becomes 130.
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels", GameConstan.GetLevelOpen() - 30);
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            GameConstan.SetlevelUnlock(130);
        }
        else if (GameConstan.GetLevelUnlock() > 161)
        {
            // Unlock values above 161 shift the same three blocks without deleting any. LevelUp131
            // to 160 are then refilled from LevelUp41 to 70, which now hold the old values of 71
            // to 100; LevelUp131 ends with old LevelUp71. Levels and the unlock value are not
            // changed.
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }
            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + i, PlayerPrefs.GetInt("LevelUp" + (i - 90)));
            }
            // The scene loads after the current frame ends, so the cloud upload below still runs.
            SceneManager.LoadScene(2);
        }
        // Reached on every path, including unlock value 40 and any value not matched above.
        PlayerGameData.UpDataToCloud();
    }

    /// <summary>
    /// Last step of the chain. A pending restaurant-unlock popup takes priority; otherwise, when
    /// returning from the upgrade screen with a level from 1 to 250, the button for levelScroll is
    /// clicked automatically.
    /// </summary>
    public void CallLevelScreen()
	{ 
        if(ShowUnlockRes())
        {
            return;
        }
        // A levelScroll above the unlock value returns here, before isGameLost is reset, because
        // that button is hidden.
        if(levelScroll > GameConstan.GetLevelUnlock())
        {
            return;
        }
		if(fromUgrade && (GameSetting.Num_Levels > 0 && GameSetting.Num_Levels <= 250))
		{ 
			// levelScroll is one-based, so level 5 clicks Drag_Level[4].
			Drag_Level[levelScroll - 1].AutoClickLevel(); 
		}
		GameLost.isGameLost = false;
	}

   
    void OnScrollMap()
    {
        // Forces the layout to rebuild now, so the button positions read during positioning
        // already reflect the buttons LoadShowLevel just activated.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectMap);
        if(PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
        {
            return;
        }
        FixPosition();
    }

    /// <summary>
    /// Scrolls the grid so that the target level's button sits at x 0. The target is levelScroll,
    /// or the saved Levels value when levelScroll is 0, capped at 250.
    /// </summary>
    void FixPosition()
    {
        int levelOp;
        if (levelScroll == 0)
        {
            levelOp = PlayerPrefsX.GetInt("Levels", 1);
        }
        else
        {
            levelOp = levelScroll;
        }
        if(levelOp > 250)
        {
            levelOp = 250;
        }
        // Levels below 10 call MapScroll, which does nothing, so the grid keeps its authored
        // position.
        if(levelOp < 10)
        {
            MapScroll();
            return;
        }
        // The button's x plus its column's x gives its position inside the grid. A button at 150
        // in a column at 4000 gives 4150, and the grid moves to -4150.
        float PosFirst = Drag_Level[levelOp - 1].transform.localPosition.x + Drag_Level[levelOp - 1].transform.parent.localPosition.x;
        float time = System.Math.Abs(grid.transform.localPosition.x + PosFirst) / 2000;
        grid.transform.localPosition = new Vector3(-PosFirst, 384, 0);
        // The cap applies only to a positive result, which happens when the button sits at a
        // negative position inside the grid.
        if (grid.transform.localPosition.x > 7680)
        {
            grid.transform.localPosition = new Vector3(7680, 384, 0);
        }
    }

    public void  LoadShowLevel()
	{
        // The connection is opened but no query runs; it is closed at the end.
        ConnectDB();

        // GetLevelUnlock sets how many buttons are shown, and the saved Levels value sets how many
        // of those are playable. With Levels 12 and an unlock value of 40, buttons 1 to 12 are
        // unlocked, 13 to 40 are locked, and the rest are hidden. The unlock value must not exceed
        // Drag_Level.Length.
        levelOpen = GameConstan.GetLevelUnlock();

		for (int i = 0; i < levelOpen; i++)
		{
			Drag_Level[i].gameObject.SetActive(true);
            // All three star objects are turned off first, so a button reused from an earlier
            // layout shows none.
            Drag_Level[i].star[0].SetActive(false);
            Drag_Level[i].star[1].SetActive(false);
			Drag_Level[i].star[2].SetActive(false);
            int useGem;
            // Levels beyond the saved Levels value are locked (0); the rest are unlocked (1).
            if (i + 1 > PlayerPrefsX.GetInt("Levels", 1))
            {
                useGem = 0;
            }
            else
            {
                useGem = 1; 
            }

            if (useGem == 0)
            {
                // A locked button gets the locked sprite and class 1, and cannot be played.
                Drag_Level[i].imageButton.sprite = iconLevel[2];
                Drag_Level[i].unlock = false;
                Drag_Level[i].objCard.SetActive(false);
                Drag_Level[i].idClass = 1;
            }
            else
            {
                Drag_Level[i].unlock = true;
                // A button shows exactly one star object, star[count-1], rather than several.
                // idClass is the count plus one, so 0 stars gives 1 and 3 stars gives 4. A count
                // outside 0 to 3 leaves the sprite unchanged.
                int star = PlayerPrefsX.GetInt("LevelUp" + (i + 1), 0);

                if (star == 0)
                { 
                    Drag_Level[i].imageButton.sprite = iconLevel[1];
                }
                else if (star == 1)
                {
                    Drag_Level[i].imageButton.sprite = iconLevel[0];
                    Drag_Level[i].star[0].SetActive(true);
                }
                else if (star == 2)
                {
                    Drag_Level[i].imageButton.sprite = iconLevel[0];
                    Drag_Level[i].star[1].SetActive(true);
                }
                else if (star == 3)
                {
                    Drag_Level[i].imageButton.sprite = iconLevel[0];
                    Drag_Level[i].star[2].SetActive(true);
                    has3Star = true;
                }
                Drag_Level[i].idClass = star + 1;
                Drag_Level[i].objCard.SetActive(false);
            }
		}

        // Buttons past the unlock value are hidden.
        for (int i = levelOpen; i < Drag_Level.Length; i++)
        {
            Drag_Level[i].gameObject.SetActive(false);
        }
		_conn.Close();
	}

	void LoadTutorialMap()
	{
		// Each call makes a new overlay under this object, reset to local zero at unit scale.
		GameObject load12 = Instantiate (prefabTutorialMap, Vector3.one, Quaternion.identity) as GameObject;
		load12.transform.parent = transform;
		load12.transform.localScale = Vector3.one;
		load12.transform.localPosition = Vector3.zero;
		load12.SetActive (true);
	}

	/// <summary>
	/// Scene index by level range: below 16 loads scene 4, and each later band of 30 levels adds 2.
	/// Num_Levels 75 falls in 71 to 100 and loads scene 10; 221 and above loads scene 20. The load
	/// starts without delay.
	/// </summary>
	public void ScreenUpgrade()
	{
        if (GameSetting.Num_Levels < 16)
        {
		    loadingDay(transform.root, 0, 4);
        }
        else if (GameSetting.Num_Levels < 41)
        {
            loadingDay(transform.root, 0, 6);
        }
        else if (GameSetting.Num_Levels < 71)
        {
            loadingDay(transform.root, 0, 8);
        }
        else if (GameSetting.Num_Levels < 101)
        {
            loadingDay(transform.root, 0, 10);
        }
        else if (GameSetting.Num_Levels < 131)
        {
            loadingDay(transform.root, 0, 12);
        }
        else if (GameSetting.Num_Levels < 161)
        {
            loadingDay(transform.root, 0, 14);
        }
        else if (GameSetting.Num_Levels < 191)
        {
            loadingDay(transform.root, 0, 16);
        }
        else if (GameSetting.Num_Levels < 221)
        {
            loadingDay(transform.root, 0, 18);
        }
        else 
        {
            loadingDay(transform.root, 0, 20);
        }
        SoundManager.instance.SoundButtonClick();
	}

	public void ScreenUpgrade1()
	{
				
		// Always loads scene 6, whatever the level.
		loadingDay(transform.root, 0, 6);
        SoundManager.instance.SoundButtonClick();
	}
		
	/// <summary>
	/// Builds the local database path, copies the file out of the Android package when it is
	/// missing, then opens a connection. A saved override path is used instead when it points to an
	/// existing file.
	/// </summary>
	public void ConnectDB()
	{
		try {
			// Android reads from persistentDataPath; every other platform reads from dataPath.
			if(Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!File.Exists(path)){
				// The loop blocks until the packaged file has been read through the jar URL, then
				// writes its bytes to the local path. This step runs only while the local file
				// does not exist.
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while(!load.isDone)
				  continue;
				  File.WriteAllBytes(path,load.bytes);
            }

            // The override is used only when its key exists and the file it names is present;
            // otherwise the local copy is opened.
            if(PlayerPrefs.HasKey("PATH_DATABASE1_1_2") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_2") ))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_2"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
		} catch (Exception ex) {
			// Exceptions are only logged. The caller then uses whatever _conn holds, which may be
			// unopened or the previous, closed connection.
			Debug.Log (ex.ToString());
		}  
	}
		
	/// <summary>
	/// Loads one level's gameplay settings into GameSetting and then its menu. The table comes from
	/// GameSetting.Num_Levels, while the row and the menu come from idLevels.
	/// </summary>
	public void LoadInfoGameplay (int idLevels)
	{ 
        // Called before the connection below is opened.
        GameSupport.GameData.CallDBExactly();

        // Level bands match ScreenUpgrade: below 16 uses the burger table, and 221 and above uses
        // the ice-cream table.
        switch (GameSetting.Num_Levels)
        {
            case int n when (n < 16):
                tableSelect = "GamePlayBurger";
                break;
            case int n when (n < 41):
                tableSelect = "GamePlayCakeShop";
                break;
            case int n when (n < 71):
                tableSelect = "GamePlayMexican";
                break;
            case int n when (n < 101):
                tableSelect = "GamePlayDonut";
                break;
            case int n when (n < 131):
                tableSelect = "GamePlaySubway";
                break;
            case int n when (n < 161):
                tableSelect = "GamePlaySushi";
                break;
            case int n when (n < 191):
                tableSelect = "GamePlayPizza";
                break;
            case int n when (n < 221):
                tableSelect = "GamePlaySeafood";
                break;
            default:
                tableSelect = "GamePlayIceCream";
                break;
        }

        ConnectDB();
        string query = "select * from "+ tableSelect + " where LEVEL ='" + idLevels + "'" + "and Class ='"+ GameSetting.Num_Class +"'";
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();
        // Columns are read by position. When several rows match, the last one wins; when none
        // match, GameSetting keeps the previous level's values.
        while (_reader.Read())
        {
            GameSetting.isFinish = _reader.GetInt32(2);
            GameSetting.TIME_LEVEL = _reader.GetInt32(4);
            GameSetting.CUS_NUM = _reader.GetInt32(5);
            GameSetting.STAR1 = _reader.GetInt32(6);
            GameSetting.TIME_CUS = (int)_reader.GetFloat(9);
            GameSetting.FoodID1 = _reader.GetInt32(11);
            GameSetting.FoodID2 = _reader.GetInt32(12);
            GameSetting.FoodID3 = _reader.GetInt32(13);
            GameSetting.PercentTimeBar = _reader.GetInt32(14);
            GameSetting.ListTimeCusRandom = new float[2];
            GameSetting.ListTimeCusRandom[0] = _reader.GetFloat(7);
            GameSetting.ListTimeCusRandom[1] = _reader.GetFloat(8);
            GameSetting.hardLevel = _reader.GetInt32(3);
            // On levels that are not coin levels, TIME_CUS is scaled by 100 over PercentTimeBar.
            // For example, 12 with a PercentTimeBar of 80 becomes (int)(1200f / 80) = 15.
            if (!GameSetting.LevelCoin())
            {
                GameSetting.TIME_CUS = (int)(GameSetting.TIME_CUS * 100f /GameSetting.PercentTimeBar)  ;
            }  
        }

        // LoadFood reuses the still-open _conn, so it must run before the connection is closed.
        // The reader closed next is the last one LoadFood opened.
        LoadFood(idLevels);
        _reader.Close();
		_conn.Close();
	}
		
	/// <summary>
	/// Maps the spin count to an item name with onGetColumn and returns that item's gem price. When
	/// no row matches, the value from the previous query is returned.
	/// </summary>
	public int OnGetPriceSpin(int spinTime)
	{
		ConnectDB();
		String nameTimeSpin = onGetColumn(spinTime);
		String query11 = "SELECT PriceGem FROM SpinWheel WHERE Item=@item";
		_cmd = new SqliteCommand(query11, _conn);
		_cmd.Parameters.AddWithValue("@item", nameTimeSpin);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			gtri  = _reader.GetInt32(0);  
		}
		_reader.Close();
		_conn.Close();
		return gtri;
	}

	/// <summary>
	/// Counts 1 to 9 map to item names; any other value, including 0, falls back to Coins.
	/// </summary>
	public string onGetColumn (int timesSpin)
	{
		switch (timesSpin)
		{
		case 1:
			return "Coins";
		case 2:
			return "Gems";
		case 3:
			return "TryAgain";
		case 4:
			return "Teflon";
		case 5:
			return "EcoBooster";
		case 6:
			return "InstantCook";
		case 7:
			return "Heart";
		case 8:
			return "FreeSpin";
		case 9:
			return "Get1Gem";
		}
		return "Coins";
	}

	/// <summary>
	/// Returns column 2 of the item's row through gtri and stores column 4 in the matching
	/// SpinWheel percent field. With no row, the field is set to 0 while the return value is stale.
	/// An item name outside the switch leaves every field unchanged.
	/// </summary>
	public int OnGetRewardItem(string itemType)
	{
		int percentRd = 0;
		ConnectDB();
		String query10 = "select * from SpinWheel where Item=@item";
		_cmd = new SqliteCommand(query10, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			gtri  = _reader.GetInt32(2);  
			percentRd = _reader.GetInt32(4);
		}
		_reader.Close();
		_conn.Close();

        switch (itemType)
        {
            case "Coins":
                SpinWheel.percent_kCoins = percentRd;
                 break;
            case "Gems":
                SpinWheel.percent_kGems = percentRd;
                break;
            case "TryAgain":
                SpinWheel.percent_kTryAgain = percentRd;
                break;
            case "Teflon":
                SpinWheel.percent_kTeflon = percentRd;
                break;
            case "EcoBooster":
                SpinWheel.percent_kEco = percentRd;
                break;
            case "InstantCook":
                SpinWheel.percent_kInstant = percentRd;
                break;
            case "Heart":
                SpinWheel.percent_kHeart = percentRd;
                break;
            case "FreeSpin":
                SpinWheel.percent_kFreeSpin = percentRd;
                break;
            case "Get1Gem":
                SpinWheel.percent_kFreeSpin = percentRd;
                break;
        }

        return gtri;

    }
		
	/// <summary>
	/// Returns column 4, the same value OnGetRewardItem writes into SpinWheel; stale when no row
	/// matches.
	/// </summary>
	public int OnGetProbability(string itemType)
	{
		ConnectDB();
		String query23 = "select * from SpinWheel where Item=@item";
		_cmd = new SqliteCommand(query23, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			gtri = _reader.GetInt32(4); 
		}
		_reader.Close();
		_conn.Close();
		return gtri;
	}
		
	public void LoadFood (int idLevels)
	{
        // The order menus are always in use: MenuController.checkNewVersion sets only the burger
        // flag, in both branches of isUseBalancing, and nothing calls it.
        IndexFood.isCall = IndexFood1.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood4.isCall = IndexFood6.isCall = IndexFood7.isCall = IndexFood8.isCall = IndexFood9.isCall = true;
        // Same level bands as the gameplay tables. Seafood levels (191 to 220) use LoadFood5,
        // which fills IndexFood1. Zero and negative ids go to LoadFood1, and 221 and above go to
        // LoadFood9.
        if (idLevels < 16)
        {
            LoadFood1(idLevels);
        }
        else if (idLevels >= 16 && idLevels < 41)
        {
            LoadFood8(idLevels);
        }
        else if (idLevels >= 41 && idLevels < 71)
        {
            LoadFood2(idLevels);
        }
        else if (idLevels >= 71 && idLevels < 101)
        {
            LoadFood3(idLevels);
        }
        else if (idLevels >= 101 && idLevels < 131)
        {
            LoadFood7(idLevels);
        }
        else if (idLevels >= 131 && idLevels < 161)
        {
            LoadFood4(idLevels);
        }
        else if (idLevels >= 161 && idLevels < 191)
        {
            LoadFood6(idLevels);
        }
        else if (idLevels >= 191 && idLevels < 221)
        {
            LoadFood5(idLevels);
        }
        else
        {
            LoadFood9(idLevels);
        }
    }

    /// <summary>
    /// Runs on the connection LoadInfoGameplay opened. Columns 3 to 9 hold capacities; columns 11
    /// to 17 hold how many times each food id i-10 is ordered. Counts of 2 in column 11 and 1 in
    /// column 13 give the order list [1, 1, 3].
    /// </summary>
    void LoadFood1 (int idLevels)
	{
		if(!IndexFood.isCall)
		{
			return;
		}
		IndexFood.listOrderFood = new List<int> ();
		String query11 = "select * from MenuBurger where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			IndexFood.maxBurger = _reader.GetInt32(3);  
			IndexFood.maxBurger1 = _reader.GetInt32(4);
			IndexFood.maxBurger2 = _reader.GetInt32(5);
			IndexFood.maxBurger3 = _reader.GetInt32(6);
			IndexFood.maxBurger4 = _reader.GetInt32(7);
			IndexFood.maxBurger5 = _reader.GetInt32(8);
			IndexFood.maxCoca = _reader.GetInt32(9);
			for (int i = 11; i < 18; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood.listOrderFood.Add (i - 10);
					}
				}
			}
		}
		// A separate copy, so later changes to listOrderFood do not alter listOrderFoodSave.
		IndexFood.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood.listOrderFood.Count; i++) {
			IndexFood.listOrderFoodSave.Add (IndexFood.listOrderFood[i]);
		}
	}

	/// <summary>
	/// Columns 6 and 17 are not read. Order columns 18 to 36 map to food ids 1 to 19, appended in
	/// column order.
	/// </summary>
	void LoadFood2 (int idLevels)
	{
		if(!IndexFood2.isCall)
		{
			return;
		}
        IndexFood2.listOrderFood = new List<int>();

        string query11 = "select * from MenuMexican where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
        _cmd = new SqliteCommand(query11, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            IndexFood2.maxBurrito = _reader.GetInt32(3);
            IndexFood2.maxBurrito1 = _reader.GetInt32(4);
            IndexFood2.maxBurrito2 = _reader.GetInt32(5);
            IndexFood2.maxTaco = _reader.GetInt32(7);
            IndexFood2.maxTaco1 = _reader.GetInt32(8);
            IndexFood2.maxTaco2 = _reader.GetInt32(9);
            IndexFood2.maxTaco3 = _reader.GetInt32(10);
            IndexFood2.maxTaco4 = _reader.GetInt32(11);
            IndexFood2.maxTaco5 = _reader.GetInt32(12);
            IndexFood2.maxTaco6 = _reader.GetInt32(13);
            IndexFood2.maxTaco7 = _reader.GetInt32(14);
            IndexFood2.maxCoca = _reader.GetInt32(16);
            IndexFood2.maxGuacamol = _reader.GetInt32(15);
            for (int i = 18; i < 37; i++) {
                if (_reader.GetInt32 (i) > 0) {
                    for (int j = 0; j < _reader.GetInt32 (i); j++) {
                        IndexFood2.listOrderFood.Add (i - 17);
                    }
                }
            }
        }
        IndexFood2.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood2.listOrderFood.Count; i++) {
			IndexFood2.listOrderFoodSave.Add (IndexFood2.listOrderFood[i]);
		}
	}

	/// <summary>
	/// Both arrays use ArrayMaxVanilla.Length. With six entries, vanilla reads columns 3 to 8 and
	/// chocolate reads 9 to 14, ending just before maxHole at 15. A longer array would overlap
	/// those columns.
	/// </summary>
	void LoadFood3 (int idLevels)
	{
		if(!IndexFood3.isCall)
		{
			return;
		}
		IndexFood3.listOrderFood = new List<int> ();
		String query11 = "select * from MenuDonut where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			for (int i = 0; i < IndexFood3.ArrayMaxVanilla.Length; i++)
			{
				IndexFood3.ArrayMaxVanilla[i] = _reader.GetInt32(i + 3);  
				IndexFood3.ArrayMaxChocolate[i] = _reader.GetInt32(i + 9);  
			}
			IndexFood3.maxHole = _reader.GetInt32(15);  
			IndexFood3.maxCoffe = _reader.GetInt32(16);
			for (int i = 18; i < 37; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood3.listOrderFood.Add (i - 17);
					}
				}
			}
		}
		IndexFood3.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood3.listOrderFood.Count; i++) {
			IndexFood3.listOrderFoodSave.Add (IndexFood3.listOrderFood[i]);
		}
	}


	/// <summary>
	/// Sushi capacities come from columns 3 to 19, soups from 21 to 23 and tea from 24. Order
	/// columns 25 to 36 map to food ids 1 to 12.
	/// </summary>
	void LoadFood4 (int idLevels)
	{
		if(!IndexFood4.isCall)
		{
			return;
		}
        IndexFood4.listOrderFood = new List<int>();
        string query11 = "select * from MenuSushi where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
        _cmd = new SqliteCommand(query11, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            IndexFood4.maxSushi = _reader.GetInt32(3);
            IndexFood4.maxSushi1 = _reader.GetInt32(4);
            IndexFood4.maxSushi2 = _reader.GetInt32(5);
            IndexFood4.maxSushi3 = _reader.GetInt32(6);
            IndexFood4.maxSushi4 = _reader.GetInt32(7);
            IndexFood4.maxSushi5 = _reader.GetInt32(8);
            IndexFood4.maxSushi6 = _reader.GetInt32(9);
            IndexFood4.maxSushi7 = _reader.GetInt32(10);
            IndexFood4.maxSushi8 = _reader.GetInt32(11);
            IndexFood4.maxSushi9 = _reader.GetInt32(12);
            IndexFood4.maxSushi10 = _reader.GetInt32(13);
            IndexFood4.maxSushi11 = _reader.GetInt32(14);
            IndexFood4.maxSushi12 = _reader.GetInt32(15);
            IndexFood4.maxSushi13 = _reader.GetInt32(16);
            IndexFood4.maxSushi14 = _reader.GetInt32(17);
            IndexFood4.maxSushi15 = _reader.GetInt32(18);
            IndexFood4.maxSushi16 = _reader.GetInt32(19);
            IndexFood4.maxSoup = _reader.GetInt32(21);
            IndexFood4.maxSoup1 = _reader.GetInt32(22);
            IndexFood4.maxSoup2 = _reader.GetInt32(23);
            IndexFood4.maxTea = _reader.GetInt32(24);
            for (int i = 25; i < 37; i++)
            {
                if (_reader.GetInt32(i) > 0)
                {
                    for (int j = 0; j < _reader.GetInt32(i); j++)
                    {
                        IndexFood4.listOrderFood.Add(i - 24);
                    }
                }
            }
        }
        IndexFood4.listOrderFoodSave = new List<int>();
        for (int i = 0; i < IndexFood4.listOrderFood.Count; i++)
        {
            IndexFood4.listOrderFoodSave.Add(IndexFood4.listOrderFood[i]);
        }
    }

	/// <summary>
	/// Seafood menu written into IndexFood1 and guarded by IndexFood1.isCall. Columns 8 and 16 are
	/// skipped, and order columns 17 to 34 map to ids 1 to 18.
	/// </summary>
	void LoadFood5 (int idLevels)
	{
		if(!IndexFood1.isCall)
		{
			return;
		}
		IndexFood1.listOrderFood = new List<int> ();
		String query11 = "select * from MenuSeafood where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			IndexFood1.maxFish = _reader.GetInt32(3);  
			IndexFood1.maxFish1 = _reader.GetInt32(4); 
			IndexFood1.maxFish2 = _reader.GetInt32(5); 
			IndexFood1.maxFish3 = _reader.GetInt32(6); 
			IndexFood1.maxFish4 = _reader.GetInt32(7); 
			IndexFood1.maxShrimp = _reader.GetInt32(9); 
			IndexFood1.maxShrimp1 = _reader.GetInt32(10); 
			IndexFood1.maxShrimp2 = _reader.GetInt32(11); 
			IndexFood1.maxShrimp3 = _reader.GetInt32(12); 
			IndexFood1.maxShrimp4 = _reader.GetInt32(13); 
			IndexFood1.maxCoca = _reader.GetInt32(14);  
			IndexFood1.maxSoup = _reader.GetInt32(15);
			for (int i = 17; i < 35; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood1.listOrderFood.Add (i - 16);
					}
				}
			}
		}

		IndexFood1.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood1.listOrderFood.Count; i++) {
			IndexFood1.listOrderFoodSave.Add (IndexFood1.listOrderFood[i]);
		}
	}

	/// <summary>
	/// Pizza capacities come from columns 3 to 15, drink from 16 and chicken from 17. Order columns
	/// 19 to 33 map to ids 1 to 15.
	/// </summary>
	void LoadFood6 (int idLevels)
	{
		if(!IndexFood6.isCall)
		{
			return;
		}
		IndexFood6.listOrderFood = new List<int> ();
		String query11 = "select * from MenuPizza where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			IndexFood6.maxPizza = _reader.GetInt32(3);  
			IndexFood6.maxPizza1 = _reader.GetInt32(4);
			IndexFood6.maxPizza2 = _reader.GetInt32(5);
			IndexFood6.maxPizza3 = _reader.GetInt32(6);
			IndexFood6.maxPizza4 = _reader.GetInt32(7);
			IndexFood6.maxPizza5 = _reader.GetInt32(8);
			IndexFood6.maxPizza6 = _reader.GetInt32(9);
			IndexFood6.maxPizza7 = _reader.GetInt32(10);
			IndexFood6.maxPizza8 = _reader.GetInt32(11);
			IndexFood6.maxPizza9 = _reader.GetInt32(12);
			IndexFood6.maxPizza10 = _reader.GetInt32(13);
			IndexFood6.maxPizza11 = _reader.GetInt32(14);
			IndexFood6.maxPizza12 = _reader.GetInt32(15);
			IndexFood6.maxCoca = _reader.GetInt32(16);  
			IndexFood6.maxChicken = _reader.GetInt32(17);  
			for (int i = 19; i < 34; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood6.listOrderFood.Add (i - 18);
					}
				}
			}
		}
		IndexFood6.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood6.listOrderFood.Count; i++) {
			IndexFood6.listOrderFoodSave.Add (IndexFood6.listOrderFood[i]);
		}
	}

	/// <summary>
	/// Sandwich capacities come from columns 3 to 10, then drink, donut and soup from 11 to 13.
	/// Order columns 15 to 35 map to ids 1 to 21.
	/// </summary>
	void LoadFood7 (int idLevels)
	{
		if(!IndexFood7.isCall)
		{
			return;
		}
		IndexFood7.listOrderFood = new List<int> ();
		String query11 = "select * from MenuSubway where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			IndexFood7.maxSubway = _reader.GetInt32(3);  
			IndexFood7.maxSubway1 = _reader.GetInt32(4);
			IndexFood7.maxSubway2 = _reader.GetInt32(5);
			IndexFood7.maxSubway3 = _reader.GetInt32(6);
			IndexFood7.maxSubway4 = _reader.GetInt32(7);
			IndexFood7.maxSubway5 = _reader.GetInt32(8);
			IndexFood7.maxSubway6 = _reader.GetInt32(9);
			IndexFood7.maxSubway7 = _reader.GetInt32(10);
			IndexFood7.maxCoca = _reader.GetInt32(11);  
			IndexFood7.maxDonut = _reader.GetInt32(12);  
			IndexFood7.maxSoup = _reader.GetInt32(13);  
			for (int i = 15; i < 36; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood7.listOrderFood.Add (i - 14);
					}
				}
			}
		}
		IndexFood7.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood7.listOrderFood.Count; i++) {
			IndexFood7.listOrderFoodSave.Add (IndexFood7.listOrderFood[i]);
		}
	}

	void LoadFood8 (int idLevels)
	{
		if(!IndexFood8.isCall)
		{
			return;
		}
		// IndexFood8 is static only (no scene object zeroes it on Start), so the counts of an
		// earlier level are cleared here.
		IndexFood8.ResetRandom();
		IndexFood8.listOrderFood = new List<int> ();
		String query11 = "select * from MenuCakeShop where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			// Cake capacities start at column 3, one per entry of ArrayMaxCake. Order columns 19
			// to 34 map to ids 1 to 16.
			for(int i = 0;i < IndexFood8.ArrayMaxCake.Length;i++)
			{
				IndexFood8.ArrayMaxCake[i] = _reader.GetInt32(i + 3);  
			}
			IndexFood8.maxCanolli = _reader.GetInt32(16);  
			IndexFood8.maxCream = _reader.GetInt32(17);
			for (int i = 19; i < 35; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood8.listOrderFood.Add (i - 18);
					}
				}
			}
		}
		IndexFood8.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood8.listOrderFood.Count; i++) {
			IndexFood8.listOrderFoodSave.Add (IndexFood8.listOrderFood[i]);
		}
	}

	void LoadFood9 (int idLevels)
	{
        if (!IndexFood9.isCall)
        {
            return;
        }
        // Resets its random state before loading, as LoadFood8 does.
        IndexFood9.ResetRandom();
        IndexFood9.listOrderFood = new List<int> ();
        String query11 = "select * from MenuIceCream where Level='"+idLevels+"' and Class="+GameSetting.Num_Class;
		_cmd = new SqliteCommand(query11, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			// Waffle capacities start at column 3 and cookie capacities at column 8. Order columns
			// 14 to 29 map to ids 1 to 16.
			for (int i = 0; i < IndexFood9.ArrayMaxWaffle.Length; i++)
			{
				IndexFood9.ArrayMaxWaffle[i] = _reader.GetInt32(i + 3);  
			}
            for (int i = 0; i < IndexFood9.ArrayMaxCookie.Length; i++)
            {
                IndexFood9.ArrayMaxCookie[i] = _reader.GetInt32(i + 8);
            }
            IndexFood9.maxBeer = _reader.GetInt32(12);  
			for (int i = 14; i < 30; i++) {
				if (_reader.GetInt32 (i) > 0) {
					for (int j = 0; j < _reader.GetInt32 (i); j++) {
						IndexFood9.listOrderFood.Add (i - 13);
					}
				}
			}
		}
		IndexFood9.listOrderFoodSave = new List<int> ();
		for (int i = 0; i < IndexFood9.listOrderFood.Count; i++) {
			IndexFood9.listOrderFoodSave.Add (IndexFood9.listOrderFood[i]);
		}
	}
		
	/// <summary>
	/// Leaves its result in gtri instead of returning it; TimerCook reads it from there. When no
	/// row matches, gtri keeps the previous query's value.
	/// </summary>
	public void LoadDataUpgrade(int id, int index)
	{
		ConnectDB();
		String query10 = "select * from UpgradeBurger where IdProduct='"+id+"' and Rank='"+index+"'";
		_cmd = new SqliteCommand(query10, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			gtri  = _reader.GetInt32(2);  
		}
		_reader.Close();
		_conn.Close();
	}

	public int TimerCook(int id, int index)
	{
		LoadDataUpgrade (id , index);
		return gtri;
	}

	/// <summary>
	/// Reads the ad delay and ad count from the SingleParams row for Level 1, the same row
	/// LoadValueParFromDB reads.
	/// </summary>
	public void LoadTimesAds ()
	{
		ConnectDB ();
		String query12 = "select * from SingleParams where Level=1";
		_cmd = new SqliteCommand(query12, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			CurResultNumber = _reader.GetInt32(0);  
			GameSetting.timeDelayWatchAds = _reader.GetInt32(4);  
			GameSetting.NumberWatchAds = _reader.GetInt32(5);  
		} 
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Returns column 1 of the item's SpinWheel row, or the stale gtri when no row matches.
	/// </summary>
	public int LoadWheelProb(string itemType)
	{
		ConnectDB();
		String query3 = "select * from SpinWheel where Item=@item";
		_cmd = new SqliteCommand(query3, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			gtri  = _reader.GetInt32(1);  
		}
		_reader.Close();
		_conn.Close();
		return gtri;
	}

	/// <summary>
	/// Reads the combo timer and the three combo rewards together with the ad fields from the same
	/// SingleParams row as LoadTimesAds.
	/// </summary>
	void LoadValueParFromDB()
	{
		ConnectDB ();
		String query12 = "select * from SingleParams where Level=1";
		_cmd = new SqliteCommand(query12, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			GameSetting.timeCoutCombo = _reader.GetFloat(2);
			GameSetting.rewardCombo3 = _reader.GetInt32(6);
			GameSetting.rewardCombo4 = _reader.GetInt32(7);
			GameSetting.rewardCombo5 = _reader.GetInt32(8);
			CurResultNumber = _reader.GetInt32(0);  
			GameSetting.timeDelayWatchAds = _reader.GetInt32(4);  
			GameSetting.NumberWatchAds = _reader.GetInt32(5);  
		} 
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Reads column 5 of the SingleParams row for Level 2 into GameConstan.
	/// </summary>
	public void loadValueClickSoon ()
	{
		ConnectDB ();
		String query15 = "select * from SingleParams where Level=2";
		_cmd = new SqliteCommand(query15, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			GameConstan.num_click_comingSoon = _reader.GetInt32(5);  
		} 
		_conn.Close();
	}

	/// <summary>
	/// Stores the coin and gem price of the named pack. An unknown pack leaves the previous prices
	/// in place.
	/// </summary>
	public void LoadFriceFromDB(string Name)
	{
		ConnectDB();
		String query12 = "select * from CoinsGems where Pack=@pack";
		_cmd = new SqliteCommand(query12, _conn);
		_cmd.Parameters.AddWithValue("@pack", Name);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read ()) 
		{
			GameSetting.Price_Coin = _reader.GetInt32(1);  
			GameSetting.Price_Gem = _reader.GetInt32(2);  
		}
		_reader.Close();
		_conn.Close();
	}

	/// <summary>
	/// Shows the loading prefab under Canvas, waits the given number of seconds, then starts the
	/// asynchronous load. The operation is passed to the LoadingAnimation in the prefab's children,
	/// and the coroutine yields each frame until the load finishes.
	/// </summary>
	private IEnumerator LoadNewScene(int time, int idScene)
	{
		GameObject loadingImage = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
		loadingImage.transform.parent = GameObject.Find("Canvas").transform;
		loadingImage.transform.localPosition = Vector3.zero;
		loadingImage.transform.localScale = new Vector3(1, 1, 1);
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		loadingImage.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		// Runs as a coroutine on this component, so it stops if this object is disabled or
		// destroyed first.
		StartCoroutine(LoadNewScene(timeAnimation, nextScene));
	}

	/// <summary>
	/// Called for levels below 10 during positioning. It has no body, so those levels leave the
	/// grid where it is.
	/// </summary>
	public void MapScroll()
	{
	}

	/// <summary>
	/// While the unlock value is below 16, the grid's anchored x is held at 6450 or more. An x of
	/// 6000 becomes 6450 and 7000 is kept; y is preserved.
	/// </summary>
	public void OnLimitScrollMap()
	{
		if (GameConstan.GetLevelUnlock() < 16)
		{
			if (rectGrid.anchoredPosition.x < 6450)
			{
				rectGrid.anchoredPosition = new Vector2(6450, rectGrid.anchoredPosition.y);
			}
		}
	}

	#region promo

	void LoadValueForPromoFromDB(string deviceId)
	{
		// With no promo database path saved, or no file at that path, there is nothing to read and
		// no popup.
		if (!PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE") || !File.Exists(PlayerPrefs.GetString("PATH_DATABASE_PROMOTE")))
		{
			return;
		}

		// An empty device id is replaced by the saved promo code, when one exists.
		if (deviceId == string.Empty && PlayerPrefs.HasKey("KeyPromocode"))
		{
			deviceId = PlayerPrefs.GetString("KeyPromocode");
		}

		ModelReward modelReward = new ModelReward();

		int gem = 0;
		int coin = 0;
		string unique = string.Empty;

		// ConnectDBPromote leaves _conn as the previous, closed connection when the promo file is
		// missing; the check at the top returns before that case.
		ConnectDBPromote();

		String query = "select * from AddGemsAndCoins where deviceId=@deviceId";
		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@deviceId", deviceId);
		_reader = _cmd.ExecuteReader();
		// When several rows match, the last one wins. Booster, heart and ticket columns are read
		// only when the table has more than four columns; otherwise they keep their defaults. With
		// no row, unique stays empty and no popup follows.
		while (_reader.Read())
		{
			gem = _reader.GetInt32(1);
			coin = _reader.GetInt32(2);
			unique = _reader.GetString(3);
			modelReward.whisk = gem;
			modelReward.coin = coin;
			if (_reader.FieldCount > 4)
			{
				modelReward.boostIce = _reader.GetInt32(4);
				modelReward.boostCake = _reader.GetInt32(5);
				modelReward.boostServe = _reader.GetInt32(6);
				modelReward.boostPan = _reader.GetInt32(7);
				modelReward.boostX2 = _reader.GetInt32(8);
				modelReward.boostTime = _reader.GetInt32(9);
				modelReward.infiniteHeart = _reader.GetInt32(10);
				modelReward.tickets = _reader.GetInt32(11);
			} 
		}
		_reader.Close();
		_conn.Close();

		CheckAndUpdatePromoReward(modelReward, unique);
	}

	/// <summary>
	/// Opens the popup only for a non-empty id that differs from the saved PRC_UQID. PRC_UQID is
	/// not written here; the popup receives the id as keySave.
	/// </summary>
	private void CheckAndUpdatePromoReward(ModelReward modelReward, string uID)
	{

		if (uID != string.Empty)
		{
			string uniqueSave = PlayerPrefs.GetString("PRC_UQID", string.Empty);

			if (uID != uniqueSave)
			{
				ShowPopupPromote(modelReward, uID);
				havePromote = true;
			}
		}
	}
	/// <summary>
	/// Gem count comes from the model's whisk field. The popup is activated before its position and
	/// scale are reset under Canvas.
	/// </summary>
	void ShowPopupPromote(ModelReward modelReward,string unique)
	{
		GameObject getPromote = Instantiate(Resources.Load("Prefab/Map/PopPromote") as GameObject);
		RewardPromote rewardPromote = getPromote.GetComponent<RewardPromote>();
		rewardPromote.keySave = unique;
		rewardPromote.modelReward = modelReward;
		rewardPromote.numberCoins = modelReward.coin;
		rewardPromote.numberGems = modelReward.whisk;
		getPromote.transform.parent = GameObject.Find("Canvas").transform;
		getPromote.SetActive(true);
		getPromote.transform.localPosition = Vector3.zero;
		getPromote.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Opens the promo database only when its saved path exists as a file; otherwise _conn is left
	/// unchanged.
	/// </summary>
	void ConnectDBPromote()
	{
		try
		{
			if (PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE_PROMOTE")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE_PROMOTE"));
				_conn.Open();
			}

		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}
	#endregion promo

	#region achievement

	/// <summary>
	/// True whenever at least one achievement alert is queued, whether or not it has already been
	/// seen.
	/// </summary>
	public bool CanShowAcheivementAlert()
    {
        if(listAchievementAlert.Count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the newest achievement if its key is absent, then records it and removes it. An
    /// already-seen last item stays in the list, and nothing else happens.
    /// </summary>
    public void OnCheckShowAchievementPopup()
    {
        if(listAchievementAlert.Count > 0)
        {
            AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
            if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
            {
                OnShowAchievementAlert(achievementItem);
                PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                listAchievementAlert.Remove(achievementItem);
            }
        }
    }

    /// <summary>
    /// Same as OnCheckShowAchievementPopup, except that an empty list falls back to the automatic
    /// level open when returning from the upgrade screen.
    /// </summary>
    public void OnCheckShowAchievement()
    {
        if (listAchievementAlert.Count > 0)
        {
            AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
            if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
            {
                OnShowAchievementAlert(achievementItem);
                PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                listAchievementAlert.Remove(achievementItem);
            }
        }
        else if(fromUgrade)
        {
            CallLevelScreen();
        }
    }

    /// <summary>
    /// clear all achievementAlert
    /// </summary>
    public void onClearAchievementAlert()
    {
        // Records every queued achievement as seen before clearing the list, so none of them
        // appears later.
        if(listAchievementAlert.Count > 0)
        {
            for (int i = 0; i < listAchievementAlert.Count; i++)
            {
                PlayerPrefs.SetInt("AchievementAlert" + listAchievementAlert[i].archivnetType + listAchievementAlert[i].levelComplete, 1);
            }
            listAchievementAlert.Clear();
        }
    }

    public void OnShowAchievementAlert(AchievementItem achievementItem)
    {
        // The panel is activated before OnSetData, so the data lands on an active object.
        uiAchievementAlert.gameObject.SetActive(true);
        uiAchievementAlert.OnSetData(achievementItem);
    }

    #endregion achievement
    #region DailyGoal
    /// <summary>
    /// True whenever at least one daily goal is queued.
    /// </summary>
    public bool CanShowDailyGoalAlert()
    {
        if (listDailyGoalAlert.Count == 0)
        {
            return false;
        }
        return true;
    }

    public void ShowDailyGoalAlert()
    {
        // Takes no notice of whether the goal was already seen, and does not check for an empty
        // list. Callers need CanShowDailyGoalAlert first, because index -1 throws on an empty
        // list.
        DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
        OnShowDailyGoalAlert(dailyItem);
        PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
        listDailyGoalAlert.Remove(dailyItem);
    }

    /// <summary>
    /// When the queue is empty it moves on to achievements, then to the automatic level open.
    /// CheckTutorial moves on in the same way, but only when the newest goal has already been seen.
    /// </summary>
    public void OnCheckShowDailyGoal()
    {
        if (listDailyGoalAlert.Count > 0)
        {
            DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
            if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
            {
                OnShowDailyGoalAlert(dailyItem);
                PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
                listDailyGoalAlert.Remove(dailyItem);
            }
        }
        else if (CanShowAcheivementAlert())
        {
            OnCheckShowAchievement();
        }
        else if (fromUgrade)
        {
            CallLevelScreen();
        }
    }

    /// <summary>
    /// clear all dailyGoalAlert
    /// </summary>
    public void onClearDailyGoalAlert()
    {
        if (listDailyGoalAlert.Count > 0)
        {
            // Records every queued goal as seen before clearing the list.
            for (int i = 0; i < listDailyGoalAlert.Count; i++)
            {
                PlayerPrefs.SetInt("DailyGoalAlert" + listDailyGoalAlert[i].dailyType, 1);
            }
            listDailyGoalAlert.Clear();
        }
    }

    public void OnShowDailyGoalAlert(DailyItem dailyItem)
    {
        // The panel is activated before its data is set.
        uiDailyTaskAlert.gameObject.SetActive(true);
        uiDailyTaskAlert.OnSetData(dailyItem);
    }

    #endregion DailyGoal
    #region DailyBonus

    /// <summary>
    /// Decides which day of the seven-day bonus to show, using the saved first-login time and the
    /// DailyBonus progress value. TimeLogin is written here only when it is missing or cannot be
    /// read.
    /// </summary>
    public void ShowDailyBonus()
    {
        DateTime TimeSave;
        if (!PlayerPrefs.HasKey("TimeLogin") || !TryParseTimeLogin(PlayerPrefs.GetString("TimeLogin"), out TimeSave))
        {
            PlayerPrefs.SetString("TimeLogin", System.DateTime.Now.ToString());
            _dailyBonus.gameObject.SetActive(true);
            _dailyBonus.CurDay = 1;
            _dailyBonus.ShowDailyBonus();
        }
        else
        {
            // TimeSave was read above from the string written by DateTime.Now.ToString(), trying the
            // current culture and then the invariant one; a value neither can read is treated as no
            // saved login.
            DateTime RecheckTime = DateTime.Now;
            TimeSpan difference = RecheckTime - TimeSave;
            // A saved time later than now shows nothing.
            if (difference.TotalSeconds < 0)
            {
                return;
            }
            // For a gap of d days from 2 to 6: a DailyBonus below d restarts the streak at day 1
            // with the progress set to 0, below d+1 shows day d+1, and anything higher shows
            // nothing. On day 3, a DailyBonus of 3 shows day 4, while 2 restarts at day 1. A gap
            // of 0 days shows nothing.
            int day = GameSetting.GetNumberDay(TimeSave, RecheckTime);
            if (day == 1)
            {
                // For a one-day gap the value is read through PlayerPrefsX with a default of 1.
                // Day 2 is offered while it is below 2.
                if (PlayerPrefsX.GetInt("DailyBonus", 1) < 2)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 2;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day == 2)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 2)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 3)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 3;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day == 3)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 3)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 4)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 4;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day == 4)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 4)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 5)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 5;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day == 5)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 5)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 6)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 6;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day == 6)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 6)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 7)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 7;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (day > 6)
            {
                // After more than six days, the saved time is removed and day 1 is shown. The next
                // call then finds no TimeLogin and writes a new one.
                PlayerPrefs.DeleteKey("TimeLogin");
                _dailyBonus.gameObject.SetActive(true);
                _dailyBonus.CurDay = 1;
                _dailyBonus.ShowDailyBonus();
            }
        }
    }
    /// <summary>
    /// kiểm tra ngày hiện tại có bị sớm hơn ngày lưu trc đó không
    /// nếu có sẽ không được nhận daily bonus
    /// </summary>
    public bool OnCheckAvailableDailyBonus()
    {
        // True when no time is saved or the saved text cannot be read. False when the clock is
        // earlier than the saved time. Otherwise true only when GetNumberDay counts at least one
        // day.
        if (!PlayerPrefs.HasKey("TimeLogin"))
        {
            return true;
        }

        DateTime TimeSave;
        if (!TryParseTimeLogin(PlayerPrefs.GetString("TimeLogin"), out TimeSave))
        {
            return true;
        }
        DateTime RecheckTime = DateTime.Now;
        TimeSpan difference = RecheckTime - TimeSave;
        int day = GameSetting.GetNumberDay(TimeSave, RecheckTime);

        if (difference.TotalSeconds < 0)
        {
            return false;
        }
        else if (day > 0)
        {
            return true;
        }
        else
        {
           return false;
        }
    }

    private bool TryParseTimeLogin(string value, out DateTime result)
    {
        // On failure DateTime.TryParse sets result to DateTime.MinValue, so callers use result
        // only when this returns true.
        return DateTime.TryParse(value, out result)
            || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
    }
    #endregion DailyBonus

    private bool ShowUnlockRes()
    {
        // Checks each restaurant boundary in order. The saved Levels value must be past the
        // boundary, the unlock value must sit exactly on it, and the stars must reach 45 at the
        // first boundary and 65 at the others. For example, Levels 71, unlock value 70 and 65
        // stars select restaurant 4. A true result makes CallLevelScreen stop.
        if (PlayerPrefsX.GetInt("Levels", 1) > 40 && GameConstan.GetLevelUnlock() == 40 && GameConstan.GetStar() >= 45)
        {
            GameSetting.idRestaurant = 3;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 70 && GameConstan.GetLevelUnlock() == 70 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 4;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 100 && GameConstan.GetLevelUnlock() == 100 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 5;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 130 && GameConstan.GetLevelUnlock() == 130 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 6;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 160 && GameConstan.GetLevelUnlock() == 160 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 7;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 190 && GameConstan.GetLevelUnlock() == 190 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 8;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        else if (PlayerPrefsX.GetInt("Levels", 1) > 220 && GameConstan.GetLevelUnlock() == 220 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 9;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        return false;
    }
}
