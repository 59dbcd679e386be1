/*
 * Reads the spin wheel's result from 2D physics contact. Once SpinWheel reports hasStopped, the
 * first contact with a slide-tagged collider opens the popup and passes that collider's name to
 * ResultReward. ResultReward plays a sound, shows the one reward object with the same name, locks
 * the spin and close buttons, and stores the name in WheelScene.spinResult. After a free spin,
 * saveTime writes the current time and a later time to PlayerPrefs.
 */
using DG.Tweening;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class SpinResult : MonoBehaviour
{
    

    public SpinWheel spinWheel;
    public GameObject popup;

    public AudioClip tryAgain;
    public AudioClip congrats;

    [Header("Buttons")]
    public Button spinButton;

    [Header("Buttons")]
    public Button closeButton;

    [Header("Buttons")]
    public Button spineMore;

    public System.Collections.Generic.List<GameObject> rewardsArray;

    [SerializeField]
    private Image wheelTexture;

    [SerializeField]
    private Text txtComeback;

    private AudioSource audioSource;

    private bool SoundSpine = true;

    // Use this for initialization
    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// This runs on every physics step while contact lasts. Clearing hasStopped at once means only
    /// one result is handled per stop.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (spinWheel.hasStopped == true)
        {
            if (col.gameObject.CompareTag("slide"))
            {
                popup.SetActive(true);
                spinWheel.hasStopped = false;
                ResultReward(col.transform.name);
            }
        }
    }


    /// <summary>
    /// Every slide name must match the name of an entry in rewardsArray exactly, or Find returns
    /// null and the SetActive call throws. Names containing "jackpot" play the achievement alert
    /// instead of the congrats clip.
    /// </summary>
    private void ResultReward(string result)
    {
        if(!result.Contains("jackpot"))
        {
            audioSource.clip = congrats;
            audioSource.volume = SettingSoundMusic.volumSound;
            audioSource.Play();
            SoundSpine = false;
        }
        else
        {
            SoundManager.instance.Achievement_Alert();
        }

        // All rewards are hidden first, so only the matched one stays visible.
        foreach (var item in rewardsArray)
        {
            item.SetActive(false);
        }

        closeButton.interactable = false;
        spinButton.interactable = false;
        GameObject reward = rewardsArray.Find(x => x.name.Equals(result));
        reward.SetActive(true);
        reward.transform.GetComponent<DOTweenAnimation>().DOPlay();
        WheelScene.spinResult = result;
        if (SpinWheel.isFreeSpin)
        {
            saveTime();
            SpinWheel.isFreeSpin = false;
        }
    }
    double totalSeconds;
    System.DateTime lastSavedTime;
    System.DateTime lastSavedDate;
    void saveTime()
    {
        // Times are stored as OLE Automation date numbers written with the invariant culture, so
        // the decimal separator is a dot whatever the device locale.
        lastSavedDate = System.DateTime.FromOADate(System.DateTime.Now.ToOADate());
        // In debug builds, or when AdsController reports debug info, WheelTime is set 1 minute
        // ahead instead of 24 hours.
        if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
        {
            lastSavedTime = System.DateTime.FromOADate(System.DateTime.Now.AddMinutes(1).ToOADate());
        }
        else
        {
            lastSavedTime = System.DateTime.FromOADate(System.DateTime.Now.AddHours(24).ToOADate());
        }

        PlayerPrefs.SetString("WheelDate", lastSavedDate.ToOADate().ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("WheelTime", lastSavedTime.ToOADate().ToString(CultureInfo.InvariantCulture));


        System.DateTime newTime = System.DateTime.Now;

        System.TimeSpan hoursOffline = newTime.Subtract(lastSavedDate);
        System.TimeSpan hoursTarget = lastSavedTime.Subtract(lastSavedDate);



        // Target span minus elapsed span. With 24 hours and a few milliseconds since
        // lastSavedDate, about 86400 seconds remain.
        totalSeconds = (hoursTarget - hoursOffline).TotalSeconds;

        PlayerPrefs.Save();
    }

    public void HidePopup()
    {
        popup.SetActive(false);

    }

}
