/*
 * Runs the daily happiness popup as a single shared instance. Start numbers the listed items from
 * 1 upward through OnSetData and polls OnCheckResetData every half second; that poll raises the
 * popup's notification and, once the stored daily deadline has passed, clears the done keys and
 * reloads the items. It also relays the countdown result to the waiting item and lets items count
 * how many tasks are done.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Linq;

public class UIDailyHappiness : MonoBehaviour
{
    public Image imgBlack;
    public Button btnClose;
    public GameObject panelObject;
    public List<ItemHappiness> listItemHappiness = new List<ItemHappiness>();
    public UICountDown uiCountDown;
    [HideInInspector]
    public ItemHappiness itemHappiness;

    public Sprite spriteButtonEnable;
    public Sprite spriteButtonDisable;
    public Sprite spriteCoin;
    public Sprite spriteWhisk;
    public GameObject prefabReward;
    Tween tween;
    bool isFirstOpen;

    public static UIDailyHappiness Instance { get; private set; }
    EventTrigger overlayTrigger;
    /// <summary>
    /// Set in Start and OnInitData; ItemHappiness.OnEnable refreshes its label only once this is
    /// true.
    /// </summary>
    public static bool isInit;
    void Awake()
    {
        // A second copy destroys itself, but still runs the lookup below.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        overlayTrigger = imgBlack.GetComponent<EventTrigger>();
    }

    void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true).OnComplete(delegate {
			panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
		});
		SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {
        isInit = true;
        GameSupport.GameSupportUI.OnInitButton(overlayTrigger, OnClose);
        btnClose.onClick.AddListener(OnClose);

        OnInitData();
        InvokeRepeating("OnCheckResetData", 0, 0.5f);

        if (!PlayerPrefs.HasKey("TUTORIAL_DAILY_HAPPINESS"))
        {
            TutorialMap.instance.SetStep(36);           
        }
    }

    void OnInitData()
    {
        isInit = true;
        for (int i = 0; i < listItemHappiness.Count; i++)
        {
            listItemHappiness[i].OnSetData(i + 1);
        }
        Debug.LogError("OnInitData");
    }

    void OnClose()
    {
        imgBlack.gameObject.SetActive(false);
		transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
        isFirstOpen = false;
    }

    void OnCheckResetData()
    {
        // && binds tighter than ||, so the notification fires either when the flag is off, the
        // open-UI task is listed and IsPlayedGame(1, 5) holds, or whenever the stored preference
        // equals "NOW".
        if (GameConstan.GetBool("NewDailyHappiness") == false
        && GameSupport.GameData.listTaskId.Contains(TaskType.OpenUI_DailyHappines)
        && GameConstan.IsPlayedGame(1, 5) || (PlayerPrefs.HasKey(GameConstan.dailyHappinessKeyPref) && (PlayerPrefs.GetString(GameConstan.dailyHappinessKeyPref) == "NOW")))
        {
            GameConstan.OnActiveNotifiFromVariable("NewDailyHappiness");
        }
        

        // TIME_DAILY_HAPPINESS holds the reset deadline, written as 23:59:59 on the day after it
        // is first saved.
        if (PlayerPrefs.HasKey("TIME_DAILY_HAPPINESS"))
        {
            DateTime timeComplete = DateTime.Parse(PlayerPrefs.GetString("TIME_DAILY_HAPPINESS", DateTime.Now.ToString()));
            // Seconds left until the deadline, rounded; zero or less means the day is over.
            long elapsedOrder = Convert.ToInt64((timeComplete - DateTime.Now).TotalSeconds);
            if (elapsedOrder <= 0)
            {
                if (!isFirstOpen)
                {
                    // The popup is hidden before the reset unless isFirstOpen is set.
                    OnHidePopup();
                    Debug.LogError("OnCheckResetData");
                  
                }
                OnResetData();
            }
        }
        else
        {
            // Written here and again on the first poll after each reset, since OnResetData deletes
            // the key.
            PlayerPrefs.SetString("TIME_DAILY_HAPPINESS", DateTime.Now.AddDays(1).ToShortDateString() + " 23:59:59");
        }
    }

    void OnResetData()
    {
        GameData.countTotalWinLevel = 0;
        // Keys 1 to 5 are cleared, matching the five task ids.
        for (int i = 1; i <= 5; i++)
        {
            PlayerPrefs.DeleteKey("ItemDailyHappinessDone" + i);
        }
        PlayerPrefs.DeleteKey("TIME_DAILY_HAPPINESS");
        OnInitData();
        Debug.LogError("OnResetData");
    }

    void OnHidePopup()
    {
        gameObject.SetActive(false);
    }

    public void OnShowReward()
    {
        isFirstOpen = false;
        itemHappiness.OnCompleteTask();
    }

    public void OnCheckFinishTask()
    {
        // Re-runs task 5's setup on the last item after each claim, so its button enables once
        // four tasks are done.
        listItemHappiness[listItemHappiness.Count - 1].OnSetData(5);
    }

    public bool OnCheckCompleteAllTask(bool allTasks = false)
    {
        // Counts done items; task 5 needs 4 by default, and allTasks asks for 5. With three done
        // this returns false.
        int numcomplete = 0;
        for (int i = 0; i < listItemHappiness.Count; i++)
        {
            if (listItemHappiness[i].done)
            {
                numcomplete = numcomplete + 1;
            }
        }

        if (allTasks)
        {
            return numcomplete >= 5;
        }

        return numcomplete >= 4;
    }




    public void OnSetText()
    {
        Debug.LogError("found OnSetText");
        for (int i = 0; i < listItemHappiness.Count; i++)
        {
            if (listItemHappiness[i].done == true)
            {
                
            }
        }
    }


    
}
