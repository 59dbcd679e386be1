/*
 * Offers to upload local progress to the cloud. Without a signed-in user, OK only starts
 * GPGS_CloudSave authentication. Otherwise it sets the sync flag, uploads, destroys the popup,
 * hides the settings cloud button if that screen exists, and runs the tutorial check.
 */
using UnityEngine;

public class PopupCloudSynNull : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ClickOk()
	{
		if (!Social.localUser.authenticated) {
			// The popup stays open after authentication is requested, so OK has to be pressed
			// again once signed in.
			GPGS_CloudSave.Instance.AuthenticateUser ();
		} else {
			PlayerPrefs.SetInt ("keyUpCloudSyn", 1);
			PlayerGameData.UpDataToCloud ();
			Destroy (this.gameObject);
			if (SettingControler.intance != null) {
				SettingControler.intance.btnCloudData.SetActive (false);
			}
            LoadData.instance.CheckTutorial();
		}
	}
	public void ClickNo()
	{
		Destroy(this.gameObject);
        if(SettingControler.intance == null)
        {
            LoadData.instance.CheckTutorial();
        }
	}
}
