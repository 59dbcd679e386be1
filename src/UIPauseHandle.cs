/*
 * A pause and quit dialog that mutes audio while it is open. Yes quits the application; on Android
 * it first tries to finish the activity through JNI. No, Close and the backdrop overlay all lead
 * to OnHide. OnHide restores the volume, shrinks the dialog, resumes play or resets
 * Time.timeScale, clears DataManager.showPauseUI and destroys the dialog object. Every tween uses
 * independent update, so it animates regardless of Time.timeScale.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPauseHandle : MonoBehaviour
{
	public Image imgBlack;

	public GameObject panelObject;

	public Button btnClose;

	public Button btnYes;

	public Button btnNo;

	public Button btnOverlay;

	private void Start()
	{
		btnOverlay.onClick.AddListener(OnClickBtnNo);
		btnYes.onClick.AddListener(OnClickBtnYes);
		btnNo.onClick.AddListener(OnClickBtnNo);
		btnClose.onClick.AddListener(OnClickBtnNo);
	}

	private void OnEnable()
	{
		imgBlack.gameObject.SetActive(true);
		base.transform.localPosition = Vector3.zero;
		panelObject.transform.localScale = Vector3.zero;
		// Two-stage open: the inner panel pops from zero to startScale with OutBack, and then the
		// dialog's root transform eases to realScale.
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				base.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
			});
		// Volume is muted while the dialog is shown. OnHide sets it back to 1 right after starting
		// the close tween.
		AudioListener.volume = 0f;
	}

	private void OnClickBtnYes()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// finishAndRemoveTask is tried first. If it throws, plain finish is tried, and if that
			// throws too, Application.Quit runs. The finally block calls Application.Quit
			// whichever path succeeded.
			try
			{
				AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
				androidJavaObject.Call("finishAndRemoveTask");
			}
			catch (Exception)
			{
				try
				{
					AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject androidJavaObject2 = androidJavaClass2.GetStatic<AndroidJavaObject>("currentActivity");
					androidJavaObject2.Call("finish");
				}
				catch
				{
					Application.Quit();
				}
			}
			finally
			{
				Application.Quit();
			}
		}
		else
		{
			Application.Quit();
		}
		SoundManager.instance.SoundButtonClick();
	}

	private void OnClickBtnNo()
	{
		OnHide();
		SoundManager.instance.SoundButtonClosed();
	}

	private void OnHide()
	{
		imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			// With a GameManage instance, the game resumes only when DataManager reports
			// isPlaying. Without one, an existing UpgradeManage only gets Time.timeScale set back
			// to 1.
			if ((bool)GameManage.instance)
			{
				if (DataManager.GamePlayState == GameSetting.GameState.isPlaying)
				{
					OnResumeGame();
				}
			}
			else if ((bool)UpgradeManage.intance)
			{
				Time.timeScale = 1f;
			}
			DataManager.showPauseUI = false;
			UnityEngine.Object.Destroy(base.gameObject);
		});
		AudioListener.volume = 1f;
	}

	private void OnResumeGame()
	{
		if ((bool)GameManage.instance)
		{
			GameManage.instance.OnResumeGame();
		}
	}
}
