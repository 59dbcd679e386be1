/*
 * Drives the settings popup. OnEnable reads the saved language and sound volume, animates the
 * panel open, and shows or hides the restore button and gift icon based on PlayerPrefs keys.
 * Language changes go through ChooseLanguage, which maps an index from 0 to 9 to a language code,
 * stores that index, swaps the flag sprite and makes other screens' singletons retranslate. Other
 * handlers open a support email, wipe saved data and reload a scene behind a loading prefab, open
 * cloud-save popups and grant a gift box. Awake publishes the instance through the static intance
 * field so other scripts can reach it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class SettingControler : MonoBehaviour {
	public UIPopupMoreLanguage uiPoupMoreLanguage;

	public GameObject btnFacebook;
	public GameObject fbFunctions;
	public GameObject commingSoon;
	public GameObject btnRestore;
	public GameObject btnSuppot;

	public Text Label_fb;
	public Text txtOffSound;
	public Text txtOnSound;
	public Text txtOffMusic;
	public Text txtOnMusic;

	[SerializeField] private GameObject prefabGiftBox;

	[SerializeField] private AudioSource audio;
	/// <summary>
	/// Set in Awake, so if several instances exist, the last one to wake is the one other scripts
	/// see.
	/// </summary>
	public static SettingControler intance;
	[SerializeField] private Text txtSetting;
	[SerializeField] private Text txtLanguage;
	[SerializeField] private Text txtSound;
	[SerializeField] private Text txtConnect;
	[SerializeField] private Text txtRestore;
	[SerializeField] private Text txtSupport;
	[SerializeField] private Text txtMembership;
	[SerializeField] private Image iconFlag;
	[SerializeField] Sprite[] spriteFlag;
	public Sprite[] spriteFlagDeselected;

	// int id chọn ngôn ngữ ....
	private int idLanguage;
	private AutoTranslate autoTranslate;
	AutoTranslate _txtLanguageTranslate;
	AutoTranslate _txtSoundTranslate;

	// Public facebook permission
	private List<string> readPermission = new List<string> ()
    { 
		"public_profile", 
		"user_friends" 
	};

    private List<string> publishPermission = new List<string>() 
    { 
		"publish_actions" 
	};

	public GameObject iconGift;

	void Awake () {
		intance = this;
	}

	void Start () {
		// GetComponentsInChildren skips inactive objects by default and puts this transform itself
		// at index 0. The index i therefore counts only active transforms, so activating, removing
		// or reordering children changes which object matches the check below.
		Transform[] childs = transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < childs.Length; i++) {
			Debug.Log("设置="+childs[i].name+i);
			if(childs[i].name == "LoginFB" || childs[i].name == "BtnSupport" || childs[i].name == "BtnRestore" || childs[i].name == "back"||childs[i].name == "next"){
				childs[i].gameObject.SetActive(false);
			}

			if(childs[i].name == "icon" && i == 7){
				Destroy(childs[i].GetComponent<Button>());
			}
		}
	}
	public Image imgBlack;
	/// <summary>
	/// Runs each time the popup is shown. It caches the AutoTranslate components that
	/// OnRefreshButton uses later, so ChooseLanguage depends on this having run first.
	/// </summary>
	void OnEnable () {
		if (!PlayerPrefs.HasKey ("DEFAULT_LANGUAGE")) {
			// set Language
			LocalizationText.SetLanguage("CN");
			// Set index flag
			PlayerPrefs.SetInt ("IdCountry", 0);
		}
		LocalizationText.GetLanguage ();
		autoTranslate = txtSetting.gameObject.GetComponent<AutoTranslate> ();
		_txtLanguageTranslate = txtLanguage.gameObject.GetComponent<AutoTranslate> ();
		_txtSoundTranslate = txtSound.gameObject.GetComponent<AutoTranslate> ();

		audio.volume = PlayerPrefs.GetFloat(GameConstan.valeSound,1);
		SoundManager.instance.SoundButtonClick();
		// ClosedPopup leaves the root at endScale, so the scale is reset here before the panel
		// grows again.
		transform.localScale = Vector3.one;

		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive(true);
		// SetUpdate(true) makes both tweens ignore Time.timeScale, so the popup still opens while
		// the game is paused. The panel first eases out to startScale and then settles at
		// realScale.
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, 
			GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
			panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
		});

		// If any one of these three purchase keys exists, the restore button is hidden.
		if (PlayerPrefs.HasKey ("RestoreHeart") || PlayerPrefs.HasKey ("RestoreSP") || PlayerPrefs.HasKey ("is_buy_starter_pack")) {
			if (btnRestore) {
				btnRestore.SetActive (false);
			}
		}

		idLanguage = PlayerPrefsX.GetInt ("IdCountry");
		TranslateAll ();
		iconFlag.sprite = OnGetFlagSelected (PlayerPrefs.GetString ("DEFAULT_LANGUAGE"));
		UnityAnalyticsManager.Settings_clicked_on_map_UI();
		// The gift icon stays visible until the isReward5GemFB key has been written.
		if(!PlayerPrefs.HasKey("isReward5GemFB"))
		{
			iconGift.SetActive(true);
		} else
		{
			iconGift.SetActive(false);
		}
	}
	public GameObject panelObject;
	// Set a button login logout
	void OnSetLoginButton(){
	}
	public GameObject btnCloudData;
	public void ClosedPopup(){
		imgBlack.gameObject.SetActive(false);
		// This scales the root transform, not panelObject, and deactivates the object once the
		// tween finishes.
		transform.DOScale (GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
			gameObject.SetActive(false);
		});


		SoundManager.instance.SoundButtonClosed();
	}


	public void LogoutFB(){
		if (!SkeletonIRVExample.HasInternet()) {
			GameSetting.showNoInternetPopup ();
			return;
		}
	}
	private void LoginCallback (ILoginResult result)
	{

	}
	// Set button for fb
	void updateGraphicsButtonFacebook(){
		Debug.Log ("run until here????" + PlayerPrefs.HasKey("isLoginFB").ToString());
		// The key only needs to exist; its stored value is never read.
		if (PlayerPrefs.HasKey ("isLoginFB")) {
			// Set button on setting
			btnFacebook.SetActive (true);
			LocalizationText.GetText ("ui_6");
		} else {
			btnFacebook.SetActive (false);
			Debug.LogError ("Not Login FB yet");
		}
	}

	// Post facebook score
	public void PostScore()
	{
		// Check if player has subscribed to the publish_actions permission
		if (!AccessToken.CurrentAccessToken.Permissions.Contains(publishPermission[0]))
		{
			GetPublishPermission();
		}
		else
		{
			PostOnlyIfPermitted();
		}
	}

	// Ask publish permissions
	public void GetPublishPermission()
	{
	}

	// Share 
	private void PostOnlyIfPermitted()
	{
		Dictionary<string, string> scoreData = new Dictionary<string, string>();
		scoreData.Add("score", "7");
	}

	// Do nothing unless the permission is allowed
	private void AuthCallbackPostScore(ILoginResult loginResult)
	{
		// Scores are posted only when the permission was granted and the login result has no error
		// and was not cancelled.
		if (AccessToken.CurrentAccessToken.Permissions.Contains(publishPermission[0]))
		{
			// The user is now authorized to post scores
			if (String.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
			{
				PostOnlyIfPermitted();
			}
		}
	}

	#region Change Language
	public void OnClickLanguageButton()
	{
	}
	/// <summary>
	/// Worked example: from 8, the index goes to 9, RU is chosen, and the index is then set to -1,
	/// so the next press gives 0 (EN). When the index was loaded as 9 in OnEnable, 9 becomes 10, is
	/// clamped back to 9, and RU is chosen again before wrapping.
	/// </summary>
	public void OnClickNextButton()
	{
		idLanguage++;
		if (idLanguage == 10)
			idLanguage = 9;
		ChooseLanguage(idLanguage);
		TranslateAll();
		if (idLanguage >= 9) {
			idLanguage = -1;
		}
		SoundManager.instance.SoundButtonClick();
	}
	/// <summary>
	/// From 0 or -1, the index is first raised to 10 and then decremented to 9 (RU). After choosing
	/// index 0 or below, it is set to 9, so the next press decrements it to 8.
	/// </summary>
	public void OnClickPreviousButton()
	{
		if (idLanguage <= 0)
			idLanguage = 10;
		idLanguage--;
		ChooseLanguage(idLanguage);
		TranslateAll();
		if (idLanguage <= 0) {
			idLanguage = 9;
		}
		SoundManager.instance.SoundButtonClick();
	}
	public void OnSettingFlagButton(int id)
	{
		ChooseLanguage(id);
		TranslateAll();
		SoundManager.instance.SoundButtonClick();
	}
	/// <summary>
	/// Ids outside 0 to 9 leave the language unchanged but are still stored as IdCountry. The flag
	/// is looked up from the stored DEFAULT_LANGUAGE string, not from Id. The singletons below are
	/// called without null checks, so they must all exist whenever this runs.
	/// </summary>
	public void ChooseLanguage(int Id)
	{
		switch (Id) {
		case 0:
			LocalizationText.SetLanguage ("EN");
			break;
		case 1:
			LocalizationText.SetLanguage("DE");
			break;
		case 2:
			LocalizationText.SetLanguage ("CN");
			break;
		case 3:
			LocalizationText.SetLanguage ("ES");
			break;
		case 4:
			LocalizationText.SetLanguage ("FR");
			break;
		case 5:
			LocalizationText.SetLanguage ("IT");
			break;
		case 6:
			LocalizationText.SetLanguage ("JA");
			break;
		case 7:
			LocalizationText.SetLanguage ("KO");
			break;
		case 8:
			LocalizationText.SetLanguage ("PT");
			break;
		case 9:
			LocalizationText.SetLanguage ("RU");
			break;
		}
		PlayerPrefs.SetInt("IdCountry", Id);
		idLanguage = PlayerPrefs.GetInt("IdCountry");
		iconFlag.sprite = OnGetFlagSelected (PlayerPrefs.GetString ("DEFAULT_LANGUAGE"));
		uiPoupMoreLanguage.OnRefreshFlagPopup ();

		ResourceMapHandle.Instance.OnSetButton ();
		AchievementControl.intance.TranslateAllName ();
		DailyTaskControl.intance.TranslateAllName ();
		TopBarMap.instance.OnUpdateInfiniteHeart ();
		OnRefreshButton ();

	}
	public void OnClosePoupMoreLanguage()
	{
		SoundManager.instance.SoundButtonClosed();
		LeanTween.scale(uiPoupMoreLanguage.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
			uiPoupMoreLanguage.gameObject.SetActive(false);
		});
	}
	/// <summary>
	/// spriteFlag must hold at least ten sprites, in the same order as the ChooseLanguage table. An
	/// unknown code returns null, which clears the flag image.
	/// </summary>
	public Sprite OnGetFlagSelected(string language)
	{
		switch (language) {
		case "EN":
			return spriteFlag [0];
		case "DE":
			return spriteFlag [1];
		case "CN":
			return spriteFlag [2];
		case "ES":
			return spriteFlag [3];
		case "FR":
			return spriteFlag [4];
		case "IT":
			return spriteFlag [5];
		case "JA":
			return spriteFlag [6];
		case "KO":
			return spriteFlag [7];
		case "PT":
			return spriteFlag [8];
		case "RU":
			return spriteFlag [9];
		default: 
			return null;
		}
	}
	/// <summary>
	/// Uses the same order as OnGetFlagSelected, but over spriteFlagDeselected.
	/// </summary>
	public Sprite OnGetFlagDeSelected(string language)
	{
		switch (language) {
		case "EN":
			return spriteFlagDeselected [0];
		case "DE":
			return spriteFlagDeselected [1];
		case "CN":
			return spriteFlagDeselected [2];
		case "ES":
			return spriteFlagDeselected [3];
		case "FR":
			return spriteFlagDeselected [4];
		case "IT":
			return spriteFlagDeselected [5];
		case "JA":
			return spriteFlagDeselected [6];
		case "KO":
			return spriteFlagDeselected [7];
		case "PT":
			return spriteFlagDeselected [8];
		case "RU":
			return spriteFlagDeselected [9];
		default: 
			return null;
		}
	}
	#endregion

	#region Translate

	void TranslateAll(){
		Translate.SetTextItem (txtSetting, "556");

		// Login
		OnSetLoginButton ();

		Translate.SetTextItem (txtRestore, "561");
		Translate.SetTextItem (txtSupport, "560");
		// The music and sound on/off labels share the same two text keys.
		Translate.SetTextItem (txtOffMusic, "836");
		Translate.SetTextItem (txtOffSound, "836");
		Translate.SetTextItem (txtOnMusic, "835");
		Translate.SetTextItem (txtOnSound, "835");

		Translate.SetTextItem (txtMembership, "ui_235");
	}
	public void showComingSoon(){
		SoundManager.instance.SoundButtonClick();
		if(commingSoon){
			commingSoon.SetActive(true);
		}
	}
	public void hideComingSoon(){
		SoundManager.instance.SoundButtonClosed();
		if(commingSoon){
			LeanTween.scale(commingSoon, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
				commingSoon.SetActive(false);
			});
		}
	}

	public void SendEmail()
	{
		// This is called before the body is built, and the body reads TypeCustomer from
		// PlayerPrefs.
		IAPControler.instance.GetTypeCustomer();
		string email = "support@studio.example";
		string subject = MyEscapeURL("Feedback " + Application.productName);
		string idDevice = SystemInfo.deviceUniqueIdentifier;
		// When no hardware id is available, a saved KeyPromocode is reused. Otherwise a new id is
		// made from "AD" and three random numbers between 1 and 999999 (the int Range maximum is
		// exclusive), for example "AD4821-77-903150". It is saved so later emails carry the same
		// id.
		if (idDevice == string.Empty) {
			if (PlayerPrefs.HasKey ("KeyPromocode")) {
				idDevice = PlayerPrefs.GetString ("KeyPromocode");
			} else {	
				string prefix = string.Empty;

				prefix = "AD";
				int ran1 = UnityEngine.Random.Range(1, 1000000);
				int ran2 = UnityEngine.Random.Range(1, 1000000);
				int ran3 = UnityEngine.Random.Range(1, 1000000);

				idDevice = prefix + ran1 + "-" + ran2 + "-" + ran3;

				PlayerPrefs.SetString ("KeyPromocode", idDevice);
			}

		}

		string deviceInfo = "Android" ;


		string body = MyEscapeURL("\n \n \n \n \n \n \n \n \n \n please tell us what we can improve in the game? \n \n ".Replace("\n", "\n") 
			+ "Sent from " + deviceInfo +" : "
			+ SystemInfo.deviceType + "-"
			+ SystemInfo.deviceName + "-" 
			+ SystemInfo.deviceModel + "-"
			+ SystemInfo.operatingSystem + " " +
			PlayerPrefs.GetString("TypeCustomer") + "- Version : " + Application.version  +"("+5+")" + "   Highest level:" + PlayerPrefs.GetInt("Levels") +  " idDevice=" + idDevice);

		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	#endregion
	public void RestoreButton()
	{
	}
	/// <summary>
	/// All PlayerPrefs are deleted and saved before the cloud upload is called, and then scene
	/// index 2 is loaded with no delay.
	/// </summary>
	public void ResetGame()
	{

		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		PlayerGameData.UpDataToCloud();
		loadingDay (transform.root, 0, 2);
	}
	#region LoadScene
	/// <summary>
	/// Setting parent keeps the loading prefab's world transform, so its local position and scale
	/// are reset afterward. The prefab receives the AsyncOperation so its LoadingAnimation can
	/// follow the load, and the coroutine yields each frame until the load is done.
	/// </summary>
	IEnumerator LoadNewScene(int time, int idScene)
	{
		GameObject loading = Instantiate (Resources.Load ("Prefab/loading")) as GameObject;
		loading.transform.parent = GameObject.Find ("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync (idScene);
		loading.GetComponentInChildren<LoadingAnimation> ().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		StartCoroutine (LoadNewScene (timeAnimation, nextScene));
	}
	#endregion
	/// <summary>
	/// These components are cached in OnEnable and re-read their text for the current language.
	/// </summary>
	void OnRefreshButton()
	{
		_txtLanguageTranslate.SetText ();
		_txtSoundTranslate.SetText ();
		autoTranslate.SetText ();
	}

	/// <summary>
	/// This is the inverse of the ChooseLanguage table: for example, "CN" gives 2, and any unknown
	/// code gives -1.
	/// </summary>
	public static int OnGetLanguageID(string _language)
	{
		switch (_language) 
		{
		case "EN": 
			return 0;
		case "DE": 
			return 1;
		case "CN": 
			return 2;
		case "ES": 
			return 3;
		case "FR": 
			return 4;
		case "IT": 
			return 5;
		case "JA": 
			return 6;
		case "KO": 
			return 7;
		case "PT": 
			return 8;
		case "RU": 
			return 9;
		default: 
			return -1 ;
		}
	}


	#region Google Cloud Saving

	/// <summary>
	/// When the user is not yet authenticated, this call only starts authentication and does not
	/// open the data popup.
	/// </summary>
	public void ClickDataCloud()
	{
		// Xử lý hiển thị popu
		if (SkeletonIRVExample.isNetVerified()) {
			if (GPGS_CloudSave.Instance.Authenticated) {
				
				ShowPopupCloudSynData ();
			} else {
				GPGS_CloudSave.Instance.AuthenticateUser ();
			}
		} else {
			GameSetting.showNoInternetPopup ();
		}
	}
	public void CloudSynData()
	{
		PlayerPrefs.HasKey ("keyUpCloudSyn");
	}
	void ShowPopupCloudSynNull()
	{
		// Loaded from Resources and placed under the object named "Canvas", with its local
		// position and scale reset because assigning the parent keeps world values.
		GameObject game_object_reference = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefab/Popup/PopupCloudNull") as GameObject);
		game_object_reference.transform.parent = GameObject.Find ("Canvas").transform;
		game_object_reference.transform.localPosition = Vector3.zero;
		game_object_reference.transform.localScale = Vector3.one;
		game_object_reference.SetActive(true);
	}

	void ShowPopupCloudSynData()
	{
		GameObject game_object_reference = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefab/Popup/PopupCloudData") as GameObject);
		game_object_reference.transform.parent = GameObject.Find ("Canvas").transform;
		game_object_reference.transform.localPosition = Vector3.zero;
		game_object_reference.transform.localScale = Vector3.one;
		game_object_reference.SetActive(true);
	}

	#endregion

	#region GIFT BOX
	public void OnShowGiftBox()
	{
		// The 1000 coins granted here also appear in the analytics call below, so the two values
		// must be changed together.
		ModelReward _reward = new ModelReward ();
		_reward.coin = 1000;
		_reward.boostIce = 3;
		UIEffectHandle _GiftBox = Instantiate (prefabGiftBox, transform).GetComponent<UIEffectHandle> ();
		_GiftBox.gameObject.SetActive (true);
		_GiftBox.OnStartEffect (_reward, 6, null, false);

		UnityAnalyticsManager.Coin_earning(1000);
	}
	#endregion
}
