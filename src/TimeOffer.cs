/*
 * Runs the starter pack button on the map. It hides itself after a purchase or at level 16 and
 * below. Otherwise it shows a gift icon with a countdown for the offer phase PlayerPrefs marks
 * active, falling back to a plain button when there is no offer or no connection. Its countdowns
 * mirror those of StarterPackControler and read the same keys. Two one-second invokes run side by
 * side, one ticking the timer and one checkInternet toggling icons, and CancelInvoke stops both.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class TimeOffer : MonoBehaviour
{
	public static TimeOffer intance;
	public GameObject Canvas;
	[SerializeField]
	private GameObject iconGift;
	[SerializeField]
	private GameObject iconBtnNormal;
	public Text timeoOffer;
	private float countTime = 1f;
	private DateTime _timeLog;
	private bool hasOffer;
	private Tweener tween;
	private double timeLeft;

	void Awake(){
		intance = this;
	}
	void OnEnable()
	{
		// Without a connection the plain button shows at once; checkInternet keeps correcting this
		// every second while an offer runs.
		if (!SkeletonIRVExample.HasInternet())
		{
			iconGift.SetActive(false);
			timeoOffer.gameObject.SetActive(false);
			iconBtnNormal.gameObject.SetActive(true);
		}
		// Clearing endScaleGift lets ScaleButtonGift keep pulsing.
		GameSetting.endScaleGift = false;
		if (PlayerPrefs.HasKey("is_buy_starter_pack"))
		{
			this.gameObject.SetActive(false);
			return;
		}
		// The offer only appears above level 16.
		if (GameData.OnGetLevel()<=16)
		{
			this.gameObject.SetActive(false);
			return;
		}
        this.updateStateOffer();
	
	}

	public void updateStateOffer()
	{
        if (PlayerPrefs.GetString("HasOffer1") == "true")
        {
            if (!PlayerPrefs.HasKey("TimePack1"))
            {
                PlayerPrefs.SetString("TimePack1", DateTime.Now.AddHours(GameSetting.FirstTimeOffer).ToString());
            }
            hasOffer = true;
            GameSetting.HasOffer1 = true;
			// checkInternet is what actually shows the gift icon and timer, so it runs alongside
			// each countdown.
			InvokeRepeating("checkInternet", 0f,1f);
            InvokeRepeating("CountDownTimeFirst", 0f, 1f);
        }
        else if (PlayerPrefs.GetString("HasOffer") == "true")
        {
            hasOffer = true;   
			InvokeRepeating("checkInternet", 0f, 1f);
            InvokeRepeating("CountDownTimeLast", 0f, 1f);
            
        }
        else
        {
            iconGift.SetActive(false);
            timeoOffer.gameObject.SetActive(false);
            iconBtnNormal.gameObject.SetActive(true);
        }
	}

	void CountDownTimeLast()
	{
		string hour, minute, second;
		DateTime dt = DateTime.Parse(PlayerPrefs.GetString("TimePack"));
		// Same deadline as the popup: 23:59:00 on the stored date.
		DateTime endTime = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 0);
		TimeSpan t = endTime - DateTime.Now;
		int hourLeft = (t.Hours + (t.Days*24));

		hour = "" + hourLeft;
		if (t.Minutes >= 10){
			minute = ""+ t.Minutes;
		}else{
			minute = "0"+ t.Minutes;
		}

		if (t.Seconds >= 10){
			second = ""+ t.Seconds;
		}else{
			second = "0"+ t.Seconds;
		}
		
		if (t.Hours > 0)
		{
			timeoOffer.text = hour + "h " + minute + "m " + second;
		}else{
			timeoOffer.text = "00h" + minute + "m" + second;
		}

		// Once the deadline is reached or passed, the plain button returns and both invokes stop.
		if (t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0){
			PlayerPrefs.DeleteKey("TimePack");
			PlayerPrefs.DeleteKey("HasOffer");
            iconGift.SetActive(false);
            timeoOffer.gameObject.SetActive(false);
            iconBtnNormal.gameObject.SetActive(true);
			CancelInvoke();
		}
		else if (t.Hours < 0 || t.Minutes < 0 || t.Seconds < 0){
			PlayerPrefs.DeleteKey("TimePack");
			PlayerPrefs.DeleteKey("HasOffer");
			hasOffer = false;
            iconGift.SetActive(false);
            timeoOffer.gameObject.SetActive(false);
            iconBtnNormal.gameObject.SetActive(true);
			CancelInvoke();
		}
	}

    void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey("TimePack1"))
        {
            return;
        }

        string hour, minute, second;
        DateTime dt = DateTime.Parse(PlayerPrefs.GetString("TimePack1"));
        DateTime endTime = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        TimeSpan t = endTime - DateTime.Now;
        int hourLeft = (t.Hours + (t.Days * 24));

        hour = "" + hourLeft;
        if (t.Minutes >= 10)
        {
            minute = "" + t.Minutes;
        }
        else
        {
            minute = "0" + t.Minutes;
        }

        if (t.Seconds >= 10)
        {
            second = "" + t.Seconds;
        }
        else
        {
            second = "0" + t.Seconds;
        }

        if (t.Hours > 0)
        {
            timeoOffer.text = hour + "h " + minute + "m " + second;
        }
        else
        {
            timeoOffer.text = "00h " + minute + "m " + second;
        }

        // Expiry goes to CheckFirstTimeFinish, which picks the later offer, last chance, or no
        // offer.
        if (t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
        {
            CheckFirstTimeFinish();
        }
        else if (t.Hours < 0 || t.Minutes < 0 || t.Seconds < 0)
        {
            CheckFirstTimeFinish();
        }
    }

	void Start(){
		ScaleButtonGift();
		// PushNoti is written once, the first time this starts while the first offer is active.
		if (PlayerPrefs.GetString ("HasOffer1") == "true" && !PlayerPrefs.HasKey ("PushNoti")) {
			PlayerPrefs.SetInt ("PushNoti", 1);
		}
	}

	void Update(){
		// Checked every frame so the button disappears as soon as the purchase key is written.
		if (PlayerPrefs.HasKey("is_buy_starter_pack"))
		{
			this.gameObject.SetActive(false);
		}
	}

	void ScaleButtonGift(){
		if(MapController.instance != null && iconGift.activeSelf && !GameSetting.endScaleGift){
			// Alternates two squash shapes for 1.2 seconds each and repeats until endScaleGift is
			// set. It starts only on the map with the gift icon visible.
			tween = iconGift.transform.DOScale(new Vector3(1.1f, 1f, 1.1f), 1.2f).OnComplete(()=>{
				iconGift.transform.DOScale(new Vector3(1f, 1.1f, 1f), 1.2f).OnComplete(()=>{
					if (!GameSetting.endScaleGift) {
						ScaleButtonGift();
					}
				});
			});
		}
	}

	void OnDestroy(){
		tween.Kill ();
	}

	public void CheckBuyStaterPack()
	{
		if (PlayerPrefs.HasKey("is_buy_starter_pack"))
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void ClickButtonSP()
	{
		if (SkeletonIRVExample.HasInternet()) {
			SoundManager.instance.SoundButtonClick();
			// Opening the popup needs a connection; without one only the no-internet popup shows.
			UIMapHandle.Instance.OnShowStarterPack();
		} else {
			GameSetting.showNoInternetPopup ();
		}
	}

	public void SetImageLastChange(){
		iconGift.SetActive (false);
		iconBtnNormal.SetActive (true);
	}

	public void SetTextLastChange(){
		iconGift.SetActive (true);
		iconBtnNormal.SetActive (false);
		// Shown when the popup's CheckFirstTimeFinish enters the last-chance state.
		timeoOffer.text = "Last chance!";
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
		{
			// On resume the state is refreshed only above level 16, read from the Levels key.
			if (PlayerPrefs.GetInt("Levels") > 16)
			{
				updateStateOffer();
			}
		}
	}

	/// <summary>
	/// Makes the same decision as the popup's CheckFirstTimeFinish, but LastShowOffer is not
	/// written here. The last-chance state is passed on through GameSetting.isShowLastChange, which
	/// the popup reads in updateState.
	/// </summary>
	public void CheckFirstTimeFinish()
    {
        //check Last chance
        if (!PlayerPrefs.HasKey("LastShowOffer") || (PlayerPrefs.HasKey("LastShowOffer") && PlayerPrefs.GetString("HasOffer") == "true"))
        {
            //check xem buy 16 offer
            hasOffer = true;
            if (PlayerPrefs.GetString("HasOffer") == "true")
            {
                hasOffer = true;
                CancelInvoke("CountDownTimeFirst");
                InvokeRepeating("CountDownTimeLast", 0f, 1f);
            }
            else
            {
                timeoOffer.text = "Last chance!";
                GameSetting.isShowLastChange = true;
                CancelInvoke();
            }
        }
        else
        {
            hasOffer = false;
            PlayerPrefs.DeleteKey("TimePack1");
            PlayerPrefs.SetString("HasOffer1", "No");
			// While the popup exists, its close path resets the button, so the icons change here
			// only when there is no popup.
			if (!StarterPackControler.intance) {
                iconGift.SetActive(false);
                timeoOffer.gameObject.SetActive(false);
                iconBtnNormal.gameObject.SetActive(true);
			}
            CancelInvoke();

        }
    }

	/// <summary>
	/// The gift and timer show only with both a connection and an active offer; otherwise the plain
	/// button shows.
	/// </summary>
	void checkInternet(){
		if (SkeletonIRVExample.HasInternet () && hasOffer) {
			iconGift.SetActive(true);
			timeoOffer.gameObject.SetActive(true);
			iconBtnNormal.gameObject.SetActive(false);
		} else {
			iconGift.SetActive(false);
			timeoOffer.gameObject.SetActive(false);
			iconBtnNormal.gameObject.SetActive(true);
		}
	}
}
