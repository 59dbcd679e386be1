/*
 * Modal countdown panel for a timed happiness task. OnInit sets a deadline and ticks OnCountDown
 * every 0.1 seconds, showing the remaining minutes and seconds; when time runs out it sets
 * isComplete and closes, and OnClose then asks UIDailyHappiness to pay the reward. Closing early,
 * or a pause or offline popup, stops the countdown without paying.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICountDown : MonoBehaviour {
	public Image imgBlack;
	public GameObject panelObject;
	public Text txtTime;
	public Button btnClose;
	public EventTrigger triggerOverlay;

	public bool isComplete;

	DateTime dateCount;

	void OnEnable() {
		transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive(true);

		// Pops in from zero scale to startScale, then settles to realScale, independent of time
		// scale.
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true).OnComplete(delegate {
			panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
		});
		SoundManager.instance.SoundButtonClick();
	}
	
	void Start () {
		GameSupport.GameSupportUI.OnInitButton(triggerOverlay, delegate {
			OnClose();
		});
		btnClose.onClick.AddListener(OnClose);
	}
	
	void OnClose()
	{
		imgBlack.gameObject.SetActive(false);
		transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();

		// Stops the repeating tick so a closed panel no longer updates.
		CancelInvoke();
		if (isComplete)
		{
			UIDailyHappiness.Instance.OnShowReward();
		}
	}

	public void OnInit(double secoundCount)
	{
		dateCount = DateTime.Now.AddSeconds(secoundCount);

		InvokeRepeating("OnCountDown", 0, 0.1f);
	}

	void OnCountDown()
	{
		if (DataManager.showPauseUI || DataManager.showPopupPlayOffline)
		{
			OnClose();
			return;
		}

		TimeSpan time = dateCount - DateTime.Now;
		if (time.TotalSeconds > 0)
		{
			isComplete = false;
			// Only Minutes and Seconds are shown, so 75 seconds left reads 01:15.
			txtTime.text = time.Minutes.ToString().PadLeft(2, '0') + ":"
				 + time.Seconds.ToString().PadLeft(2, '0');
		}
		else
		{
			CancelInvoke();
			isComplete = true;
			OnClose();
		}
	}
}
