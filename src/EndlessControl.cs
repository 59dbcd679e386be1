using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows the endless-mode cooldown. The object hides itself on Start, so Update only counts down
/// while something re-enables it.
/// </summary>
public class EndlessControl : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {

        // The cooldown lasts while the "Reload Endless Level" key exists. Start and end are saved
        // as OLE Automation dates so they survive a restart.
        if (PlayerPrefs.HasKey("Reload Endless Level"))
        {
            DateTime eStartTime = DateTime.FromOADate(GetDouble("startsaveTimeReloadEndless"));
            DateTime eStopTime = DateTime.FromOADate(GetDouble("reactivatesaveTimeReloadEndless"));
            DateTime nowTimeCounter = DateTime.FromOADate(System.DateTime.Now.ToOADate());
            //Caculate the time when exit play game
            TimeSpan nowTime = nowTimeCounter.Subtract(eStartTime);
            TimeSpan totalCoutingTime = eStopTime.Subtract(eStartTime);
            //caculate total time to reload Endless
            timeLeftReloadEndless = (totalCoutingTime - nowTime).TotalSeconds;
            // Only Hours is shown, so a remaining time of a day or more drops the day part.
            TimeReloadEndless.text = string.Format("{0:0}", (totalCoutingTime - nowTime).Hours) + ":" + string.Format("{0:00}", (totalCoutingTime - nowTime).Minutes) + ":" + string.Format("{0:00}", (totalCoutingTime - nowTime).Seconds);
            TimeReloadEndless.gameObject.SetActive(true);
            BtnEndlessLevel.gameObject.SetActive(true);
            BtnEndlessLevel.enabled = false;
            if (this.gameObject)
                this.gameObject.GetComponent<Button>().enabled = false;
            // Once time runs out, all three keys are deleted so the cooldown ends, and the endless
            // button becomes usable again.
            if (timeLeftReloadEndless <= 0f)
            {
                DeleTeFileSave("Reload Endless Level");
                DeleTeFileSave("startsaveTimeReloadEndless");
                DeleTeFileSave("reactivatesaveTimeReloadEndless");
                TimeReloadEndless.gameObject.SetActive(false);
                BtnEndlessLevel.enabled = true;
                this.gameObject.GetComponent<Button>().enabled = true;
                BtnEndlessLevel.gameObject.SetActive(false);
            }
        }
    }
    public static DateTime timeToReloadEndless;
    public static void saveTimeReloadEndless()
    {
        float time = 0;
        if (GameConstan._isTestMode == false)
        {
            // 120 minutes is the two-hour cooldown. Test mode uses about 36 seconds.
            time = 120f;
        }
        else
        {
            time = 0.59999996f;
        }
        timeToReloadEndless = DateTime.Now.AddMinutes(time);
        SetDouble("startsaveTimeReloadEndless", System.DateTime.Now.ToOADate());
        SetDouble("reactivatesaveTimeReloadEndless", timeToReloadEndless.ToOADate());
        PlayerPrefs.SetInt("Reload Endless Level", 1);
    }
    /// <summary>
    /// Convert the values of a string to doubles.
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target)) { return 0d; }
        return double.Parse(target);
    }
    /// <summary>
    /// Convert the values of a double to string.
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    static string DoubleToString(double target)
    {
        // The "R" round-trip format lets the saved OLE date parse back to the same double.
        return target.ToString("R");
    }
    /// <summary>
    /// Gets a double value from a PlayerPrefs key field.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static double GetDouble(string key)
    {
        return GetDouble(key, 0d);
    }
    /// <summary>
    /// Gets a double value from a PlayerPrefs key field. Returns the specified defaultValue if null or empty.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static double GetDouble(string key, double defaultValue)
    {
        string defaultStr = DoubleToString(defaultValue);
        return StringToDouble(PlayerPrefs.GetString(key, defaultStr));
    }
    /// <summary>
    /// Sets a double value in a PlayerPrefs key field.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, DoubleToString(value));
    }
    public static void DeleTeFileSave(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    void DisableButton(Button button)
    {
        button.GetComponent<Image>().gameObject.SetActive(false);
        button.enabled = false;
    }
    void EnableButton(Button button)
    {
        button.GetComponent<Image>().gameObject.SetActive(true);
        button.enabled = true;
    }



    public static EndlessControl instance;
    [SerializeField]
    private GameObject endlessActive;
    [SerializeField]
    private GameObject endlessDeActive;
    public Button BtnEndlessLevel;

    private double timeLeftReloadEndless;
    public Text TimeReloadEndless;

    public GameObject handEndless;
}
