/*
 * Shows a cloud-sync message panel and records in PlayerPrefs that the sync prompt has been
 * handled. Update watches AdsController.cloud_playerGameData, and once it is non-null and
 * isSyncPopUpShown is still 0 it shows the transferred-progress message and the OK button. It also
 * cancels any pending Invoke of SomethingWentWrong and DisableCloudPopUp. ConfirmPanelBtn sets
 * both PlayerPrefs flags, and after that Update returns at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSyncPanel : MonoBehaviour
{
	public const string LOADING_DATA = "Hold On !!\nWe are checking your game progress on the Cloud and will sync it up for you.";

	public const string SYNCED = "We have just transferred your  progress from Cloud to this device. Tap OK to continue playing game. Enjoy the game!";

	public const string ERROR = "";

	public const string NO_PROGRESS = "It seems you don't have any game progress saved on cloud.";

	public Text savedDate;

	public Text contentText;

	public GameObject loadButton;

	public GameObject cancelButton;

	public GameObject OkButton;

	public Button playButton;

	private bool dataSynced;

	/// <summary>
	/// Re-enables the play button and deactivates this panel's GameObject in the same call, so
	/// enabling the panel by itself leaves it hidden.
	/// </summary>
	private void OnEnable()
	{
		EnablePlayButton();
		DisableCloudPopUp();
	}

	private void EnableCloudPopUp()
	{
		base.gameObject.SetActive(value: true);
	}

	private void DisableCloudPopUp()
	{
		base.gameObject.SetActive(value: false);
	}

	private void EnablePlayButton()
	{
		playButton.interactable = true;
	}

	private void SomethingWentWrong()
	{
		if (AdsController.isDataOnCloud == 0)
		{
			contentText.text = "It seems you don't have any game progress saved on cloud.";
		}
	}

	private void Update()
	{
		// The early return needs both flags at 1. OnDisable sets only AllowDataSynce, so the check
		// keeps running until ConfirmPanelBtn also sets isSyncPopUpShown.
		if (PlayerPrefs.GetInt("AllowDataSynce", 0) == 1 && PlayerPrefs.GetInt("isSyncPopUpShown", 0) == 1)
		{
			return;
		}
		if (PlayerPrefs.GetInt("isSyncPopUpShown", 0) == 0 && AdsController.cloud_playerGameData != null && !dataSynced)
		{
			// dataSynced makes this branch run once per component instance, even though both
			// conditions can stay true on later frames.
			dataSynced = true;
			contentText.text = "We have just transferred your  progress from Cloud to this device. Tap OK to continue playing game. Enjoy the game!";
			dataSynced = true;
			OkButton.SetActive(value: true);
			CancelInvoke("SomethingWentWrong");
			CancelInvoke("DisableCloudPopUp");
		}
	}

	private void OnDisable()
	{
		PlayerPrefs.SetInt("AllowDataSynce", 1);
	}

	public void LoadData()
	{
	}

	public void CancelCloudLoad()
	{
	}

	public void ConfirmPanelBtn()
	{
		PlayerPrefs.SetInt("AllowDataSynce", 1);
		PlayerPrefs.SetInt("isSyncPopUpShown", 1);
		EnablePlayButton();
		DisableCloudPopUp();
	}
}
