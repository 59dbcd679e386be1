/*
 * Shows a summary of the player's cloud save, read from AdsController.cloud_playerGameData at
 * Start: coins, gems and completed levels out of 250. Confirming sets the cloud-sync flag, applies
 * the data through PlayerGameData.SetGameData, shows the loading cover and loads build scene 2.
 * Declining destroys the popup and runs the tutorial check when no settings screen exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupCloudSynData : MonoBehaviour {
    public GameObject confirm;
    public GameObject bgLoading;
    public Text txtCoin;
    public Text txtGem;
    public Text txtLevel;
    public Text txtProgress;
    public Image imgProgress;
    // Use this for initialization
    void Start()
    {
        txtCoin.text = "" + AdsController.cloud_playerGameData.totalPlayerCoins;
        txtGem.text = "" + AdsController.cloud_playerGameData.totalPlayerGems;
        txtLevel.text = "" + AdsController.cloud_playerGameData.completedLevels;
        txtProgress.text = "" + AdsController.cloud_playerGameData.completedLevels + "/" + "250";
        // Dividing by 250f forces float division; for example, 125 completed levels give a fill of
        // 0.5.
        imgProgress.fillAmount = AdsController.cloud_playerGameData.completedLevels / 250f;
    }
    public void ShowConfirm()
    {
        confirm.SetActive(true);
    }
	public void ClickOk()
	{
		PlayerPrefs.SetInt("keyUpCloudSyn", 1);
		PlayerGameData.SetGameData();
		confirm.SetActive(false);
		bgLoading.SetActive(true);	
		UpgdateData();
	}
	public void ClickNo()
	{
		Destroy(this.gameObject);
        if(SettingControler.intance == null)
        {
            LoadData.instance.CheckTutorial();
        }
	}
    void UpgdateData()
    {
        SceneManager.LoadScene(2);
    }
}
