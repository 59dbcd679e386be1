/*
 * Runs the main menu: it reads counters and settings from PlayerPrefs, reacts to a plist kept as
 * text under KEY_CONTENT_PLIST, and offers debug actions such as unlocking or resetting levels and
 * adding stars or tickets. Start runs once. In order, it enables the daily spin and notifications,
 * records the first launch, parses the counters, recomputes DailyUpgrade and decides whether to
 * show the test button. checkNewVersion and both app-link callbacks parse the plist text again on
 * every call. The static intance and the counters are shared with the rest of the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using PlistCS;
using Facebook.Unity;

public class MenuController : MonoBehaviour
{
  /// <summary>
  /// Reassigned in OnEnable, so it points at the most recently enabled menu.
  /// </summary>
  public static MenuController intance;
  public Button playButton;
  public Text nameBtnUnlockAll;
  public Text nameBtnDeleteTutorialMap;
  public AudioSource audio;

  public GameObject newVersionPopUp;
  public GameObject testButton;
  public Text version;
  public bool isShowAdsLoading;
  /// <summary>
  /// Starts true, so the first ClickUnlock turns unlock_aLl_level off.
  /// </summary>
  private bool statusBtnUnlockAllLevel = true;
  private string path = "https://downloads.example/NewLevel_icon.png";
  /// <summary>
  /// Set by isDownloading once an image has loaded.
  /// </summary>
  public static Sprite spriteToUse;
  public Text log;
  public GameObject iCloudEventListener;
  private bool isTestButton;

  /// <summary>
  /// Filled by pasreData, with a default for each value that is missing or not an integer.
  /// </summary>
  public static int RateCounter1,RateCounter2,SPCounter,AdsCounter,ComingSoon_Click;
  private int isFirstTimeUser = 1;
  private int coinsReward;
  private int gemsReward;

  private void OnEnable()
  {
    intance = this;
  }

  // Run one times
  private void Start()
  {
    GameSetting.showSpinedaily = true;
    GameSetting.RegisterForNotification();

    LogicShowSP();

    pasreData();
    CheckLevelUpgradeAll();


    CheckTester();
  }
  public void ShowRate()
  {

  }
  /// <summary>
  /// Sets DailyUpgrade true only when restaurants 1 to 8 are all fully upgraded, and false when
  /// restaurant 1 is not. If restaurant 1 is full but a later one is not, DailyUpgrade keeps its
  /// previous value.
  /// </summary>
  public static void CheckLevelUpgradeAll()
  {
    if (GameSetting.isFullUpgradeInRestaurant(1))
    {
      if (GameSetting.isFullUpgradeInRestaurant(2) && GameSetting.isFullUpgradeInRestaurant(3) && GameSetting.isFullUpgradeInRestaurant(4) && GameSetting.isFullUpgradeInRestaurant(5) && GameSetting.isFullUpgradeInRestaurant(6) && GameSetting.isFullUpgradeInRestaurant(7) && GameSetting.isFullUpgradeInRestaurant(8))
      {
        GameSetting.DailyUpgrade = true;
        return;
      }
    }
    else
    {
      GameSetting.DailyUpgrade = false;
    }
  }

  /// <summary>
  /// TryParse sets its out value to 0 on failure, so each failed parse is then replaced by a
  /// default. For example, a missing or non-numeric rateCounter1 makes RateCounter1 equal 7.
  /// </summary>
  public void pasreData()
  {
    var rate1 = int.TryParse(PlayerPrefs.GetString("rateCounter1"), out RateCounter1);
    var rate2 = int.TryParse(PlayerPrefs.GetString("rateCounter2"), out RateCounter2);
    var aSupport = int.TryParse(PlayerPrefs.GetString("AdsShowEvery"), out AdsCounter);
    var spSupport = int.TryParse(PlayerPrefs.GetString("SPShowEvery"), out SPCounter);
    var commingsoon = int.TryParse(PlayerPrefs.GetString("ClickComingSoons"), out ComingSoon_Click);
    if (!rate1)
    {
      RateCounter1 = 7;
    }
    if (!rate2)
    {
      RateCounter2 = 12;
    }
    if (!spSupport)
    {
      SPCounter = 4;
    }
    if (!aSupport)
    {
      AdsCounter = 5;
    }
    if (!commingsoon)
    {
      ComingSoon_Click = 3;
    }
  }

  /// <summary>
  /// Waits for the request, copies the image into a DXT1 texture of the same size, and wraps the
  /// whole texture in a centered sprite at 100 pixels per unit.
  /// </summary>
  private IEnumerator isDownloading(string url)
  {
    WWW www = new WWW(url);
    yield return www;

    Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
    www.LoadImageIntoTexture(texture);
    var rect = new Rect(0, 0, texture.width, texture.height);
    spriteToUse = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 100);
    // Disposed only after the sprite is built; the texture stays referenced through the sprite.
    www.Dispose();
    www = null;
  }

  private void Awake()
  {
  }

  /// <summary>
  /// Returns true when newVersion is higher than oldVersion. Parts split on dots are compared as
  /// integers from the left, stopping at the first difference, and a non-numeric part makes
  /// int.Parse throw. For example, 1.2 against 1.3 gives true, 1.2 against 1.2.0 gives true, and
  /// 1.2.5 against 1.2 gives false, because only the shorter length is compared.
  /// </summary>
  private bool compareString(string oldVersion, string newVersion)
  {
    bool isNeedUpdate = false;
    string[] strArr1 = oldVersion.Split('.');
    string[] strArr2 = newVersion.Split('.');
    if (strArr1.Length == strArr2.Length)
    {
      for (int i = 0; i < strArr2.Length; i++)
      {
        if (int.Parse(strArr1[i]) > int.Parse(strArr2[i]))
        {
          isNeedUpdate = false;
          break;
        }
        if (int.Parse(strArr1[i]) < int.Parse(strArr2[i]))
        {
          isNeedUpdate = true;
          break;
        }
      }
    }
    else if (strArr1.Length < strArr2.Length)
    {
      for (int i = 0; i < strArr2.Length; i++)
      {
        if (i < strArr1.Length)
        {
          if (int.Parse(strArr1[i]) > int.Parse(strArr2[i]))
          {
            isNeedUpdate = false;
            break;
          }
          if (int.Parse(strArr1[i]) < int.Parse(strArr2[i]))
          {
            isNeedUpdate = true;
            break;
          }
        }
        else
        {
          // Any extra trailing part in the new version counts as newer, even 0.
          if (!isNeedUpdate)
          {
            isNeedUpdate = true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < strArr2.Length; i++)
      {
        if (int.Parse(strArr2[i]) > int.Parse(strArr1[i]))
        {
          isNeedUpdate = true;
          break;
        }
        if (int.Parse(strArr2[i]) < int.Parse(strArr1[i]))
        {
          isNeedUpdate = false;
          break;
        }
      }
    }
    return isNeedUpdate;
  }

  /// <summary>
  /// A device counts as a tester when its unique identifier appears in the plist's
  /// semicolon-separated DeviceIdTester list. The test button appears for a listed device when the
  /// saved test version and build match, and in any debug build regardless of the list.
  /// </summary>
  public void CheckTester()
  {
    var plist = (Dictionary<string, object>) Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));

    var testerBuild = PlayerPrefs.GetString("TestModeBuild");
    var testerVersion = PlayerPrefs.GetString("TestModeVersion");

    if (plist.ContainsKey("DeviceIdTester"))
    {
      var device = SystemInfo.deviceUniqueIdentifier;
      var listDeviceId = plist["DeviceIdTester"].ToString().Split(';');
      foreach (var item in listDeviceId)
      {
        if (item == device)
        {
          GameSetting.isTester = true;
          // && binds before ||, so this reads as (version matches and build is "5") or debug
          // build.
          if (testerVersion == Application.version && testerBuild == "5" || Debug.isDebugBuild)
          {
            testButton.SetActive(true);
          }
          break;
        }
      }
    }
    if (Debug.isDebugBuild)
    {
      testButton.SetActive(true);
    }
  }
  /// <summary>
  /// Repeats the tester lookup, then shows at most one of three things. If the stored Version is
  /// newer than the app, it shows an update prompt, forced when ForceUpdate is YES. Otherwise it
  /// shows a once-a-day custom popup if CanshowCustomPopup is YES, and failing both it calls
  /// showAdsOnMenu. Afterwards it copies two plist flags into static settings and fills the version
  /// label.
  /// </summary>
  public void checkNewVersion()
  {
    var plist = (Dictionary<string, object>) Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
    
    var testerBuild = PlayerPrefs.GetString("TestModeBuild");
    var testerVersion = PlayerPrefs.GetString("TestModeVersion");

    if (plist.ContainsKey("DeviceIdTester"))
    {
      var device = SystemInfo.deviceUniqueIdentifier;
      var listDeviceId = plist["DeviceIdTester"].ToString().Split(';');
      foreach (var item in listDeviceId)
      {
        if (item == device)
        {
          GameSetting.isTester = true;
          break;
        }
      }
    }
    // When true, this opens newVersionPopUp rather than the test button.
    if (testerVersion == Application.version && testerBuild == "5" && GameSetting.isTester || Debug.isDebugBuild)
    {
      newVersionPopUp.SetActive(true);
      isTestButton = true;
    }

    if (compareString(Application.version, PlayerPrefs.GetString("Version")))
    {
      GameConstan.isWhatNewShow = true;
      // ForceUpdate is read without ContainsKey, so the key must exist whenever an update is
      // found, or the indexer throws.
      if (plist["ForceUpdate"].ToString() != "YES")
      {
        GameSetting.showHasNewVersionAskToUpdatePopup();
      }
      else
      {
        GameSetting.showHasNewVersionForceUpdatePopup();
      }
    }
    else
    {
      GameConstan.isWhatNewShow = false;
      if(PlayerPrefs.GetString("CanshowCustomPopup") == "YES"){
        int curDay = DateTime.Now.Day;
        // The stored value is a day of the month, so a new day clears the shown-today marker; for
        // example, a stored 14 with today the 15th deletes ShowCustomPopUpInday.
        if(curDay != PlayerPrefs.GetInt("ShowCustomPopUp"))
          PlayerPrefs.DeleteKey("ShowCustomPopUpInday");

        if(!PlayerPrefs.HasKey("ShowCustomPopUpInday"))
        {
          GameSetting.customPopup(PlayerPrefs.GetString("custom_popup_name"),PlayerPrefs.GetString("custom_popup_text"),PlayerPrefs.GetString("custom_popup_url"));
          PlayerPrefs.SetInt("ShowCustomPopUp",curDay);

        }
        else
        {
          showAdsOnMenu();
        }
      }
      else
      {
        showAdsOnMenu();
      }
    }

    if (plist.ContainsKey("isUsingReachability"))
    {
      if (plist["isUsingReachability"].ToString() == "YES")
      {
        GameSetting.isInternetPlugin = true;
      }
      else
      {
        GameSetting.isInternetPlugin = false;
      }
    }

    // Unity's bool conversion is false when the Text is unassigned or destroyed.
    if ((bool) version)
    {
      version.text = "Version " + Application.version;
    }
    // A missing key leaves the static flag unchanged, and any value other than YES turns it off.
    if (plist.ContainsKey("isUseBalancing"))
    {
      if (plist["isUseBalancing"].ToString() == "YES")
      {
        IndexFood.isCall = true;
      }
      else
      {
        IndexFood.isCall = false;
      }
    }
  }

  private void showAdsOnMenu()
  {
  }

  /// <summary>
  /// The first launch only creates NumberOpenGame; every later launch enables ads or the starter
  /// pack on the map. The value stays 1 and serves only as a presence marker.
  /// </summary>
  private void LogicShowSP()
  {
    if (!PlayerPrefs.HasKey("NumberOpenGame"))
    {
      PlayerPrefs.SetInt("NumberOpenGame", 1);
    }
    else
    {
      GameSetting._isShowAdsOrSpOnMap = true;
    }
  }

  private void OnInitComplete()
  {
    GameSetting.LogEvent("fb_mobile_activate_app", 1);
    GameSetting.LogEvent("Finish_loading_level", 1);
  }

  private void OnHideUnity(bool isGameShown)
  {
    Debug.Log("Success Response: OnHideUnity Called " + isGameShown.ToString());
  }

  /// <summary>
  /// Takes the 12 characters that start 13 past the last "promo_code" in the url. If that code
  /// contains "gems" or "coin" and the plist lookup succeeds, it adds the plist value as gems or
  /// coins. The length check returns early when fewer than 12 characters remain; for example, a
  /// codeIndex of 30 needs a url of at least 55 characters. The dialog opens even when neither
  /// branch matched, with an empty message.
  /// </summary>
  private void DeepLinkCallback(IAppLinkResult result)
  {
    if (result.Error == null && result.Url != null)
    {
      var plist = (Dictionary<string, object>) Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
      var resultDictionary = result.ResultDictionary as IDictionary<string, object>;
      object urlValue;
      if (resultDictionary == null || !resultDictionary.TryGetValue("url", out urlValue) || urlValue == null)
      {
        return;
      }
      var url = urlValue.ToString();
      int codeIndex = url.LastIndexOf("promo_code");
      if (codeIndex < 0 || codeIndex + 13 + 12 > url.Length)
      {
        return;
      }
      int y = codeIndex + 13;
      var cut_code = url.Substring(y, 12);
      var messageFB = string.Empty;
      if (cut_code.Contains("gems") && Utilities.TryGetValue(plist, cut_code, out gemsReward))
      {
        messageFB = "You have received " + plist[cut_code] + " gems.";
        // int.Parse throws if the plist value is not an integer.
        GameConstan.AddGem(int.Parse(plist[cut_code].ToString()), true);
      }
      if (cut_code.Contains("coin") && Utilities.TryGetValue(plist, cut_code, out gemsReward))
      {
        messageFB = "You have received " + plist[cut_code] + " coins.";
        GameConstan.AddCoin(int.Parse(plist[cut_code].ToString()), true);
      }
      MobileNativePopups.OpenAlertDialog("Congratulations!",
        messageFB,
        "OK",
        () => { Debug.Log("Cancel was pressed"); }
      );
    }
  }

  /// <summary>
  /// Same promo-code flow as DeepLinkCallback, but it checks TargetUrl instead of Url and logs the
  /// extracted code.
  /// </summary>
  private void CallBack(IAppLinkResult result)
  {
    if (result.Error == null && result.TargetUrl != null)
    {
      var plist = (Dictionary<string, object>) Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
      var resultDictionary = result.ResultDictionary as IDictionary<string, object>;
      object urlValue;
      if (resultDictionary == null || !resultDictionary.TryGetValue("url", out urlValue) || urlValue == null)
      {
        return;
      }
      var url = urlValue.ToString();
      int codeIndex = url.LastIndexOf("promo_code");
      if (codeIndex < 0 || codeIndex + 13 + 12 > url.Length)
      {
        return;
      }
      int y = codeIndex + 13;
      var cut_code = url.Substring(y, 12);
      var messageFB = string.Empty;
      Debug.Log(cut_code);
      if (cut_code.Contains("gems") && Utilities.TryGetValue(plist, cut_code, out gemsReward))
      {
        messageFB = "You have received " + plist[cut_code] + " gems.";
        GameConstan.AddGem(int.Parse(plist[cut_code].ToString()), true);
      }
      if (cut_code.Contains("coin") && Utilities.TryGetValue(plist, cut_code, out gemsReward))
      {
        messageFB = "You have received " + plist[cut_code] + " coins.";
        GameConstan.AddCoin(int.Parse(plist[cut_code].ToString()), true);
      }
      MobileNativePopups.OpenAlertDialog("Congratulations!",
        messageFB,
        "OK",
        () => { Debug.Log("Cancel was pressed"); }
      );
    }
  }

  public void ClickUnlock()
  {
    statusBtnUnlockAllLevel = !statusBtnUnlockAllLevel;
    if (statusBtnUnlockAllLevel)
    {
      nameBtnUnlockAll.text = "Unlock All Level";
      GameSetting.unlock_aLl_level = true;
    }
    else
    {
      nameBtnUnlockAll.text = "Close All Level";
      GameSetting.unlock_aLl_level = false;
    }
  }
  /// <summary>
  /// Writes 0 to LevelUp1 through LevelUp250, then redraws the level list.
  /// </summary>
  public void ClickResetLv()
  {
    for (int i = 1; i < 251; i++)
    {
      PlayerPrefs.SetInt("LevelUp" + i.ToString(), 0);
    }
    LoadData.instance.LoadShowLevel();
  }

  /// <summary>
  /// Turning the flag on also unlocks up to level 250 and refreshes the list; turning it off leaves
  /// unlocked levels unchanged.
  /// </summary>
  public void ClickDeleteTutorialMap() {
    if (GameSetting.deleteTutorialMap) { // đang là true
      GameSetting.deleteTutorialMap = false;
      nameBtnDeleteTutorialMap.text = "have tutorialMap";
    } else {
      GameSetting.deleteTutorialMap = true;
      nameBtnDeleteTutorialMap.text = "not tutorialMap";

      GameConstan.SetlevelUnlock(250);
      LoadData.instance.LoadShowLevel();
    }
  }

  public void cancelButton()
  {
    SoundManager.instance.SoundButtonClick();
    if ((bool) newVersionPopUp)
    {
      newVersionPopUp.SetActive(false);
    }
  }

  public void openNewVersionFromAppStore()
  {
  }

  /// <summary>
  /// Playback starts 0.1 s late and the saved music volume, default 1, is applied right after Play.
  /// </summary>
  private IEnumerator playMusic()
  {
    yield return new WaitForSeconds(0.1f);
    audio.Play();
    audio.volume = PlayerPrefs.GetFloat(GameConstan.valeMusic, 1);
  }

  public void SPPopupShow()
  {
    // Setting parent keeps the world transform, so local position and scale are reset afterwards
    // to center the pack at its prefab size.
    GameObject shopPrefab = Instantiate(Resources.Load("Prefab/StarterPack") as GameObject);
    shopPrefab.transform.parent = GameObject.Find("Canvas").transform;
    shopPrefab.transform.localPosition = Vector3.zero;
    shopPrefab.transform.localScale = Vector3.one;
  }

  public void Init()
  {
    GPGS_CloudSave.Instance.Init();
  }

  public void ShowUI()
  {
    GPGS_CloudSave.Instance.showUI();
  }

  public void Save()
  {
    // Shows the string returned by the cloud save call in the log text.
    log.text = GPGS_CloudSave.Instance.SaveToCloud();
  }

  public void Load()
  {
    log.text = GPGS_CloudSave.Instance.LoadFromCloud();
  }

  void OnApplicationQuit()
  {
    
  }

  /// <summary>
  /// Refreshes every starUnlock entry on the map so each shows the new star total.
  /// </summary>
  public void Add10Card()
  {
    GameConstan.AddStar(10);
    for (int i = 0; i < MapController.instance.starUnlock.Length; i++) {
      MapController.instance.starUnlock[i].UpdateText ();
    }
  }

  public void Add1Ticket()
  {
    SupportEndless.AddTicketEndless(1);
  }


}
