/*
 * Runs the world-map scene. On enable and Start it sets shared game flags, hides some shop
 * buttons, places the player avatar on the level path, and shows each restaurant as either its
 * construction object or its icon depending on the unlocked level. It also marks which
 * downloadable bundles still need their progress indicator. Button handlers write shared
 * GameSetting values (pan and dish levels, Num_Levels, isDecorate) and then call loadingDay, which
 * adds a loading prefab and loads a scene by build index. Update copies DownloadAsset progress
 * into the bar of the bundle being fetched, and other handlers manage wheel timers, rating, the
 * shop popup and Facebook invite rewards stored in PlayerPrefs.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TheNextFlow.UnityPlugins;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;

/// <summary>
/// Scene controller for the map. Static fields and PlayerPrefs keys carry state between scenes, so
/// each handler sets them before it starts a scene load.
/// </summary>
public class MapController : MonoBehaviour
{
    public AudioSource audioMap;
    /// <summary>
    /// Assigned in OnEnable, so it points at the most recently enabled MapController.
    /// </summary>
    public static MapController instance;
    /// <summary>
    /// Paired by index with congtruongRes. CheckShowIconRes uses indexes 0 to 7 of both arrays, so
    /// each must hold at least eight entries.
    /// </summary>
    public GameObject[] iconRestaurant;
    public GameObject[] congtruongRes;
    public SkeletonGraphic[] skeletonCongtruong;
    /// <summary>
    /// Each element is one of the objects with the UnlockLevel type.
    /// </summary>
    public UnlockLevel[] starUnlock;
    public bool isShowingHandAnimation = false;

    /// <summary>
    /// isCountTime is set true and timecount is reset to 0 in Start. ResetTimeAnimationHanh also
    /// resets timecount.
    /// </summary>
    public bool isCountTime = false;
    public float timecount = 0;

    public GameObject levelScreen;
    public GameObject New;
    public GameObject Coming;
    public GameObject whatNew;
    public GameObject avatar;
    [SerializeField]
    private GameObject btnWhatNew;
    [SerializeField]
    private GameObject Snow;
    public Button wheelButton;
    public GameObject btnRate;

    public static bool isClickIconUpgrade = false;
    /// <summary>
    /// processABundle, barProcessBundle and txtProcessBundle use indexes 0 to 5, one per bundle in
    /// this order: cake shop, Mexican, donut, subway, seafood, cream. That order matches the null
    /// checks in CheckShowIconRes.
    /// </summary>
    public GameObject[] processABundle;
    public Image[] barProcessBundle;
    public Text[] txtProcessBundle;
    /// <summary>
    /// A percentage from 0 to 100. Update divides it by 100 for fillAmount, so 45 gives a fill of
    /// 0.45 and the text "45%".
    /// </summary>
    public int processDownloadAsset = 0;

    public GameObject popupNotJob;
    public GameObject CupcakeMachine;
    public GameObject btnCupcake;
    public GameObject iconDecorateBurger;
    public AudioClip map_music;
    [SerializeField]
    private GameObject btnMembership;
    /// <summary>
    /// lastSavedTime, lastSavedDate and totalSeconds are only used by OpenWheel to work out the
    /// remaining wheel cooldown.
    /// </summary>
    private System.DateTime lastSavedTime;
    private System.DateTime lastSavedDate;
    private double totalSeconds = 0;
    private bool _isShowsp;
    /// <summary>
    /// APICallBack rebuilds this list and HandleRequest searches it, so APICallBack has to run
    /// before HandleRequest.
    /// </summary>
    private List<string> friendsIds;
    /// <summary>
    /// Runs on every enable, and before Start on the first enable. The static instance and the
    /// global game-state flags are reset here each time the map becomes active.
    /// </summary>
    private void OnEnable()
    {
        Input.multiTouchEnabled = false;
        // Snow is shown only when TurnOnSnow is exactly 1. Any other value leaves Snow in whatever
        // state the scene set.
        if (GameSetting.TurnOnSnow == 1)
        {
            Snow.SetActive(true);
        }
        GameSetting.inGamePlay = false;
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        instance = this;
        GameSetting.isDecorate = false;
        // The membership button is hidden when subscriptions are not shown. It is never shown from
        // here.
        if (!GameSetting.isShowSubcription){
            btnMembership.SetActive(false);
        }
        // GetComponentsInChildren without includeInactive returns only active objects, plus this
        // object's own Transform. Buttons that are already inactive are therefore skipped, and
        // every active descendant with a matching name is affected.
        Transform[] find = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < find.Length; i++)
        {
            Debug.Log("主页=" + find[i].name + i);
            if (find[i].name == "shopBtn" || find[i].name == "btnAddGem" || find[i].name == "BtnVip"){
                find[i].gameObject.SetActive(false);
            }
            // Removing the Button component leaves the Gems display visible but no longer
            // clickable. Destroy takes effect at the end of the frame.
            if (find[i].name == "Gems"){
                Destroy(find[i].GetComponent<Button>());
            }
        }
    }
    /// <summary>
    /// The button is shown only when isWhatNewShow is true and no click key exists for the current
    /// version. For example, Version "1.2" checks "click_what_new1.2", so a new version string
    /// brings the button back.
    /// </summary>
    public void CheckWhatNew(){
        GameConstan.num_click_comingSoon = MenuController.ComingSoon_Click;
        if (!GameConstan.isWhatNewShow){
            btnWhatNew.SetActive(false);
        } else{
            if (PlayerPrefs.HasKey("click_what_new" + PlayerPrefs.GetString("Version"))){
                btnWhatNew.SetActive(false);
            } else btnWhatNew.SetActive(true);
        }
    }

    /// <summary>
    /// Skipped while either map tutorial is still pending. Only the day of the month (1 to 31) is
    /// compared, so a value stored on the 5th matches any later 5th.
    /// </summary>
    private void dailySpine(){
        if (TutorialController.HasTutorial("TutorialMap1")) return;
        if (TutorialController.HasTutorial("TutorialMap2")) return;
        int days = System.DateTime.Now.Day;
        // When today differs from day_wacth_ads and from the stored map day, the map ad counter is
        // deleted and today is recorded. The counter is reset at most once per day number.
        if (days != PlayerPrefs.GetInt("day_wacth_ads")){
            if (days != PlayerPrefs.GetInt("dayWatchAdsOnMapInDay")){
                PlayerPrefs.DeleteKey("numberWatchAdsOnMapInDay");
                PlayerPrefs.SetInt("dayWatchAdsOnMapInDay", days);
            }
        } else{
            // On the day that matches day_wacth_ads, a counter already at the limit is pulled back
            // by one. For example, with NumberWatchAds 5 and a counter of 5, the counter is stored
            // as 4.
            if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay")){
                PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", (GameSetting.NumberWatchAds - 1));
            } else
                PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
        }
    }

    public void OpenWheel(){
        // The tween on the wheel button plays on every call, before any timer logic.
        wheelButton.transform.GetComponent<DOTweenAnimation>().DOPlay();
        // day_spine_open is recorded only while the wheel has not been opened, that is, while
        // SpineWhell_Open is absent.
        if (!PlayerPrefs.HasKey("SpineWhell_Open")){
            int day = System.DateTime.Now.Day;
            PlayerPrefs.SetInt("day_spine_open", day);
            PlayerPrefs.Save();
        }
        // WheelDate and WheelTime are stored as OLE Automation date doubles in invariant-culture
        // strings and are read back with FromOADate.
        if (PlayerPrefs.HasKey("WheelDate")){
            if (PlayerPrefs.HasKey("WheelDate"))
                lastSavedDate = System.DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate"), System.Globalization.CultureInfo.InvariantCulture));
            else
                lastSavedDate = System.DateTime.FromOADate(System.DateTime.Now.ToOADate());

            if (PlayerPrefs.HasKey("WheelTime"))
                lastSavedTime = System.DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime"), System.Globalization.CultureInfo.InvariantCulture));
            else
                lastSavedTime = System.DateTime.FromOADate(System.DateTime.Now.AddHours(24).ToOADate());
            // WheelCount goes up once per call whenever WheelDate exists.
            int count = PlayerPrefs.GetInt("WheelCount");
            count++;
            PlayerPrefs.SetInt("WheelCount", count);
            System.DateTime currentTime = System.DateTime.Now;
            System.TimeSpan difference = currentTime.Subtract(lastSavedDate);
            var datedifference = lastSavedTime.Subtract(lastSavedDate);
            // The formula simplifies to WheelTime minus now, in seconds. For example, with
            // WheelDate at 10:00, WheelTime at 10:00 the next day and now at 16:00, the result is
            // 86400 minus 21600, or 64800 seconds left.
            totalSeconds = datedifference.TotalSeconds - difference.TotalSeconds;
            // Once the cooldown has passed, removing SpineWhell_Open makes the wheel count as
            // unopened again.
            if (totalSeconds < 0 && PlayerPrefs.HasKey("SpineWhell_Open")){
                PlayerPrefs.DeleteKey("SpineWhell_Open");
            }
        } else{
            // Without a saved WheelDate, the window is set only in memory. It is one minute in
            // debug or ad-debug builds and 24 hours otherwise; nothing is written to PlayerPrefs
            // in this branch.
            lastSavedDate = System.DateTime.FromOADate(System.DateTime.Now.ToOADate());
            if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild){
                lastSavedTime = System.DateTime.FromOADate(System.DateTime.Now.AddMinutes(1).ToOADate());
            } else{
                lastSavedTime = System.DateTime.FromOADate(System.DateTime.Now.AddHours(24).ToOADate());
            }
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then plays the map clip at the saved music volume.
    /// InitData does the same steps.
    /// </summary>
    IEnumerator LoadMusic(float time){
        yield return new WaitForEndOfFrame();
        audioMap.clip = map_music;
        audioMap.volume = SettingSoundMusic.volumMusic;
        audioMap.Play();
    }

    void Start(){
        // PlayerPrefsX is read with a default of 1, so a fresh save hides the cupcake machine
        // until Levels reaches 8.
        if (PlayerPrefsX.GetInt("Levels", 1) >= 8){
            CupcakeMachine.SetActive(true);
            btnCupcake.SetActive(true);
        } else{
            CupcakeMachine.SetActive(false);
            btnCupcake.SetActive(false);
        }
        timecount = 0;
        isCountTime = true;
        CheckWhatNew();
        avatarPosition();
        PlayerGameData.UpDataToCloud();
        // The daily check runs only once both map tutorials are saved and showSpinedaily is set.
        // The flag is then cleared, so the check runs once each time the flag is raised.
        if (PlayerPrefs.HasKey("TutorialMap1") && PlayerPrefs.HasKey("TutorialMap2") && GameSetting.showSpinedaily){
            dailySpine();
        }
        GameSetting.showSpinedaily = false;
        CheckShowIconRes();
        // PlayerPrefs.GetInt defaults to 0 here. The threshold of 7 matches the guard in
        // LoadDecorateBurger.
        if (PlayerPrefs.GetInt("Levels") >= 7){
            iconDecorateBurger.SetActive(true);
        } else{
            iconDecorateBurger.SetActive(false);
        }
        // The static isInMap flag makes CheckDownloadAsset start only on the first map entry while
        // the flag stays true.
        if (!DownloadAsset.isInMap){
            DownloadAsset.isInMap = true;
            DownloadAsset.instance.CheckDownloadAsset();
        }
        // Music starts at the end of the first frame instead of inside Start.
        StartCoroutine(InitData());
        TimerHeart.intance.LoadTimeBurn();
    }

    IEnumerator InitData(){
        yield return new WaitForEndOfFrame();
        audioMap.clip = map_music;
        audioMap.volume = SettingSoundMusic.volumMusic;
        audioMap.Play();
    }

    public void PauseMusic(){
        audioMap.Pause();
    }

    /// <summary>
    /// Restaurant i shows its icon once GetLevelUnlock reaches 16, 41, 71, 101, 131, 161, 191 or
    /// 221 respectively; otherwise its construction object is shown. For example, an unlock level
    /// of 45 shows icons for indexes 0 and 1 and construction objects for 2 to 7.
    /// </summary>
    public void CheckShowIconRes(){
        if (GameConstan.GetLevelUnlock() < 16){
            congtruongRes[0].SetActive(true);
            iconRestaurant[0].SetActive(false);
        } else{
            congtruongRes[0].SetActive(false);
            iconRestaurant[0].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 41){
            congtruongRes[1].SetActive(true);
            iconRestaurant[1].SetActive(false);
        } else{
            congtruongRes[1].SetActive(false);
            iconRestaurant[1].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 71){
            congtruongRes[2].SetActive(true);
            iconRestaurant[2].SetActive(false);
        } else{
            congtruongRes[2].SetActive(false);
            iconRestaurant[2].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 101){
            congtruongRes[3].SetActive(true);
            iconRestaurant[3].SetActive(false);
        } else{
            congtruongRes[3].SetActive(false);
            iconRestaurant[3].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 131){
            congtruongRes[4].SetActive(true);
            iconRestaurant[4].SetActive(false);
        } else{
            congtruongRes[4].SetActive(false);
            iconRestaurant[4].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 161){
            congtruongRes[5].SetActive(true);
            iconRestaurant[5].SetActive(false);
        } else{
            congtruongRes[5].SetActive(false);
            iconRestaurant[5].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 191){
            congtruongRes[6].SetActive(true);
            iconRestaurant[6].SetActive(false);
        } else{
            congtruongRes[6].SetActive(false);
            iconRestaurant[6].SetActive(true);
        }
        if (GameConstan.GetLevelUnlock() < 221){
            congtruongRes[7].SetActive(true);
            iconRestaurant[7].SetActive(false);
        } else{
            congtruongRes[7].SetActive(false);
            iconRestaurant[7].SetActive(true);
        }
        // A keyDownloadAsset value of n hides the first n progress indicators. Values above 5, and
        // negative values, fall to the last branch and hide all six. A value of 0 leaves them
        // untouched.
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        if (proRQ != 0){
            if (proRQ == 1){
                processABundle[0].SetActive(false);
            } else if (proRQ == 2){
                processABundle[0].SetActive(false);
                processABundle[1].SetActive(false);
            } else if (proRQ == 3){
                processABundle[0].SetActive(false);
                processABundle[1].SetActive(false);
                processABundle[2].SetActive(false);
            } else if (proRQ == 4){
                processABundle[0].SetActive(false);
                processABundle[1].SetActive(false);
                processABundle[2].SetActive(false);
                processABundle[3].SetActive(false);
            } else if (proRQ == 5){
                processABundle[0].SetActive(false);
                processABundle[1].SetActive(false);
                processABundle[2].SetActive(false);
                processABundle[3].SetActive(false);
                processABundle[4].SetActive(false);
            } else{
                processABundle[0].SetActive(false);
                processABundle[1].SetActive(false);
                processABundle[2].SetActive(false);
                processABundle[3].SetActive(false);
                processABundle[4].SetActive(false);
                processABundle[5].SetActive(false);
            }
        }
        // Runs after the hiding, so any bundle that is still null gets its indicator back. For
        // example, with a key of 3 but bundleDonut null, index 2 is shown again.
        if (GameSetting.bundleCakeShop == null){
            processABundle[0].SetActive(true);
        }
        if (GameSetting.bundleMexican == null){
            processABundle[1].SetActive(true);
        }
        if (GameSetting.bundleDonut == null){
            processABundle[2].SetActive(true);
        }
        if (GameSetting.bundleSubway == null){
            processABundle[3].SetActive(true);
        }
        if (GameSetting.bundleSeafood == null){
            processABundle[4].SetActive(true);
        }
        if (GameSetting.bundleCream == null){
            processABundle[5].SetActive(true);
        }
    }

    void CheckRewardOneSignal(){

    }

    /// <summary>
    /// Places the avatar on the node for the saved level. PlayerPrefsX defaults to 1. Level 220
    /// with stars already earned counts as 221, and the level is capped at 250, so Drag_Level needs
    /// at least 250 entries.
    /// </summary>
    void avatarPosition(){
        int id = PlayerPrefsX.GetInt("Levels", 1);
        if (id == 220){
            if (PlayerPrefsX.GetInt("numberStar" + 220, 0) > 0){
                id = 221;
            }
        }
        if (id > 250) id = 250;
        // On the listed levels the avatar goes straight onto the current node, and the "Level Run
        // Avatar" key is saved using Num_Levels. Because level 1 takes this branch, the id - 2
        // index below is never -1 for it.
        if (id == 1 || id == 31 || id == 70 || id == 111 || id == 147 || id == 281){

            {
                PlayerPrefs.SetInt("Level Run Avatar" + GameSetting.Num_Levels, PlayerPrefsX.GetInt("Levels", 1));
                GameObject AvatarParent = LoadData.instance.Drag_Level[id - 1].gameObject;
                avatar.transform.parent = AvatarParent.transform;
            }
        }  else
        {
            // Elsewhere the avatar sits on the previous node until the "Level Run Avatar" key for
            // the saved level exists. After that it sits on the current node.
            GameObject AvatarParentPrevious = LoadData.instance.Drag_Level[id - 2].gameObject;
            GameObject AvatarParentCurrent = LoadData.instance.Drag_Level[id - 1].gameObject;
            if (!PlayerPrefs.HasKey("Level Run Avatar" + PlayerPrefsX.GetInt("Levels", 1)))
                avatar.transform.parent = AvatarParentPrevious.transform;
            else avatar.transform.parent = AvatarParentCurrent.transform;

        }
        // Reparenting keeps the world position, so the local position is then set to 70 units
        // above the node's origin.
        avatar.transform.localPosition = new Vector3(0f, 70f, 0f);
    }

    public void GemsIAPScreen(){
        // gemChoose is set before ShopShow: true from this handler and false from CoinsIAPShow.
        GameConstan.gemChoose = true;
        GameSetting.ShopShow();
    }

    public void CoinsIAPShow(){
        GameConstan.gemChoose = false;
        GameSetting.ShopShow();
    }


    /// <summary>
    /// Waits one second, then loads the "Wheel" scene by name.
    /// </summary>
    IEnumerator LoadDataDB(){
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Wheel");
    }

    public void GetPublishPermission()
    {
        // Continues to CheckAppRequests only when the login result has no error and was not
        // cancelled.
        FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, (loginResult) =>
        {
            if (string.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
            {
                CheckAppRequests();
            }
        }
        );
    }

    void Update(){
        // Bars are updated only while a download is running. indexDownload values 1 to 6 map to
        // bar and text indexes 0 to 5; other values change nothing.
        if (!DownloadAsset.isDownloading) return;
        if (DownloadAsset.instance.indexDownload == 1){
            barProcessBundle[0].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[0].text = processDownloadAsset + "%";
        } else if (DownloadAsset.instance.indexDownload == 2){
            barProcessBundle[1].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[1].text = processDownloadAsset + "%";
        } else if (DownloadAsset.instance.indexDownload == 3){
            barProcessBundle[2].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[2].text = processDownloadAsset + "%";
        } else if (DownloadAsset.instance.indexDownload == 4){
            barProcessBundle[3].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[3].text = processDownloadAsset + "%";
        } else if (DownloadAsset.instance.indexDownload == 5){
            barProcessBundle[4].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[4].text = processDownloadAsset + "%";
        } else if (DownloadAsset.instance.indexDownload == 6){
            barProcessBundle[5].fillAmount = (float)processDownloadAsset / 100;
            txtProcessBundle[5].text = processDownloadAsset + "%";
        }
    }

    public void showTryOutNewGame(){
        SoundManager.instance.SoundButtonClick();
    }

    public void callComingSoon(){
        SoundManager.instance.SoundButtonClick();
        // This local New hides the New field for the rest of the method.
        GameObject New;
        GameObject Canvas1;
        New = Instantiate(Resources.Load("Prefab/CommingSoon")) as GameObject;
        // GameObject.Find returns an active object named "Canvas". Assigning transform.parent
        // keeps the world transform, so scale and position are reset afterwards.
        Canvas1 = GameObject.Find("Canvas");
        New.transform.parent = Canvas1.transform;
        New.transform.localScale = Vector3.one;
        New.transform.localPosition = Vector3.zero;
        New.SetActive(true);
    }
    //Upgrade Restaurant
    public void UpgradeSceneRest1(){
        // endScaleGift and isClickIconUpgrade are set before the scene load, so the next scene can
        // read them.
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        LoadData.levelScroll = 1;
        // Num_Levels is capped at 15. If it is already 15 or more it becomes 15; otherwise it
        // comes from the saved Levels, still capped. For example, a saved Levels of 9 gives 9, and
        // 22 gives 15.
        if (GameSetting.Num_Levels >= 15){
            GameSetting.Num_Levels = 15;
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
            if (GameSetting.Num_Levels >= 15){
                GameSetting.Num_Levels = 15;
            }
        }
        // Scene 4 loads only after the TutorialUpgrade key exists. Otherwise the click only plays
        // the button sound.
        if (PlayerPrefs.HasKey("TutorialUpgrade")){
            loadingDay(this.transform.root, 0, 4);
        }
        SoundManager.instance.SoundButtonClick();
    }
    //cake shop
    public void UpgradeSceneRest2(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        // Copies the cake shop upgrade levels into the shared pan and dish slots. Square_Pan_Num
        // is fixed at 1. levelScroll is not changed here.
        GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
        GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
        // Both branches read the saved Levels, so Num_Levels ends up as the saved Levels capped at
        // 40.
        if (GameSetting.Num_Levels <= 15){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        if (GameSetting.Num_Levels >= 40){
            GameSetting.Num_Levels = 40;
        }
        // Scene 6 loads only when Num_Levels is above 16. For example, a saved Levels of 16 plays
        // only the click sound.
        if(GameSetting.Num_Levels>16)
            loadingDay(this.transform.root, 0, 6);
        SoundManager.instance.SoundButtonClick();
    }
    //donut
    public void UpgradeSceneRest3(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        // The saved pan and dish values default to 1. Num_Levels is capped at 70, and scene 8
        // waits for the TutorialDay1Res3 key.
        LoadData.levelScroll = 41;
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("PanDonutUp", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishDonutUp", 1);
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishCreamUp", 1);
        if (GameSetting.Num_Levels <= 40){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        if (GameSetting.Num_Levels >= 70){
            GameSetting.Num_Levels = 70;
        }
        if (PlayerPrefs.HasKey("TutorialDay1Res3")){
            loadingDay(this.transform.root, 0, 8);
        }
        SoundManager.instance.SoundButtonClick();
    }
    //shushi
    public void UpgradeSceneRest4(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        LoadData.levelScroll = 71;
        // Square_Pan_Num is set to 0, and Dish_Hotdog_Num keeps whatever value the last handler
        // left in it.
        GameSetting.Round_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
        GameSetting.Square_Pan_Num = 0;
        if (GameSetting.Num_Levels <= 70){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        // Capped at 100. Scene 10 waits for the TutorialDay1Res4 key.
        if (GameSetting.Num_Levels >= 100){
            GameSetting.Num_Levels = 100;
        }
        if (PlayerPrefs.HasKey("TutorialDay1Res4")){
            loadingDay(this.transform.root, 0, 10);
        }
        SoundManager.instance.SoundButtonClick();
    }

    public void UpgradeSceneRest5(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        LoadData.levelScroll = 101;
        GameSetting.Round_Pan_Num = 1;
        // All four slots are filled from seafood keys that default to 1. Num_Levels is capped at
        // 130, and scene 12 waits for the TutorialSeafoodDay1 key.
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("FishPlate", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("FishPan", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("ShrimpPlate", 1);
        if (GameSetting.Num_Levels <= 100){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        if (GameSetting.Num_Levels >= 130){
            GameSetting.Num_Levels = 130;
        }
        if (PlayerPrefs.HasKey("TutorialSeafoodDay1")){
            loadingDay(this.transform.root, 0, 12);
        }
        SoundManager.instance.SoundButtonClick();
    }

    public void UpgradeSceneRest6(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        LoadData.levelScroll = 131;
        GameSetting.Round_Pan_Num = 0;
        GameSetting.Dish_Bugger_Num = 1;
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
        // Num_Levels is not capped here.
        if (GameSetting.Num_Levels <= 130){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        // PlayerPrefs.GetInt defaults to 0, so scene 14 loads only once the saved Levels is above
        // 221.
        if (PlayerPrefs.GetInt("Levels") > 221){
            loadingDay(this.transform.root, 0, 14);
        }
        SoundManager.instance.SoundButtonClick();
    }

    public void UpgradeSceneRest7(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        LoadData.levelScroll = 161;
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("DonutPan7", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishDonut7", 1);
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("SubwayPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("SubwayDish", 1);
        if (GameSetting.Num_Levels <= 160){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        // Scene 16 loads only when the saved Levels is above 281. Num_Levels is not capped.
        if (PlayerPrefs.GetInt("Levels") > 281){
            loadingDay(this.transform.root, 0, 16);
        }
        SoundManager.instance.SoundButtonClick();
    }
    public void UpgradeSceneRestMexican(){
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
        // levelScroll is 16, Num_Levels is capped at 40, and scene 6 waits for the
        // TutorialRes2Day1 key. Scene 6 is the same index that UpgradeSceneRest2 loads.
        LoadData.levelScroll = 16;
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1Up", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1Up", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("Pan2Up", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("Disk2Up", 1);
        if (GameSetting.Num_Levels <= 15){
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        } else{
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        if (GameSetting.Num_Levels >= 40){
            GameSetting.Num_Levels = 40;
        }
        if (PlayerPrefs.HasKey("TutorialRes2Day1")){
            loadingDay(this.transform.root, 0, 6);
        }
        SoundManager.instance.SoundButtonClick();
    }
    //Decorate Burger
    public void LoadDecorateBurger()
    {
        // Below level 7 nothing happens, not even the click sound. This matches the icon threshold
        // in Start.
        if(PlayerPrefs.GetInt("Levels") < 7) return;
        // Num_Levels is set before LevelScreen.SetData, so SetData sees level 1.
        GameSetting.Num_Levels = 1;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 3);
        SoundManager.instance.SoundButtonClick();
    }

    public void LoadDecorateCake(){
        // Num_Levels is set to 16 before the bundle check, so it changes even when the method
        // returns early.
        GameSetting.Num_Levels = 16;
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // While the bundle is missing, this method never loads a scene. If any download has been
        // recorded, a wait popup appears; when isReadCakeShop is set, the cache is cleared, the
        // key is rewound to 0 (this bundle's index) and the download restarts. With no recorded
        // download, a failed network check shows a popup; otherwise a download starts if none is
        // running.
        if (GameSetting.bundleCakeShop == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadCakeShop){
                    Caching.ClearCache();
                    DownloadAsset.isReadCakeShop = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 0);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        // Reached only when the bundle is loaded. The decorate flag is set and scene 5 loads.
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 5);
        SoundManager.instance.SoundButtonClick();
    }
    
    public void LoadDecorateSushi()
    {
        // No bundle check applies. Scene 13 loads with Num_Levels 131.
        GameSetting.Num_Levels = 131;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 13);
        SoundManager.instance.SoundButtonClick();
    }
    public void LoadDecorateMexican()
    {
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // Follows the same gating as LoadDecorateCake. The restart rewinds keyDownloadAsset to 1,
        // this bundle's index.
        if (GameSetting.bundleMexican == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadMexican){
                    Caching.ClearCache();
                    DownloadAsset.isReadMexican = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 1);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        // Num_Levels is set only after the bundle check passes. Scene 7 loads with level 41.
        GameSetting.Num_Levels = 41;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 7);
        SoundManager.instance.SoundButtonClick();
    }
    public void LoadDecorateDonut()
    {
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // Follows the same gating. The restart rewinds the key to 2. On success, scene 9 loads
        // with level 71.
        if (GameSetting.bundleDonut == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadDonut){
                    Caching.ClearCache();
                    DownloadAsset.isReadDonut = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 2);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        GameSetting.Num_Levels = 71;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 9);
        SoundManager.instance.SoundButtonClick();
    }
    public void LoadDecorateSubway()
    {
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // Follows the same gating. The restart rewinds the key to 3. On success, scene 11 loads
        // with level 101.
        if (GameSetting.bundleSubway == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadSubway){
                    Caching.ClearCache();
                    DownloadAsset.isReadSubway = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 3);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        GameSetting.Num_Levels = 101;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 11);
        SoundManager.instance.SoundButtonClick();
    }

    public void LoadDecoratePizza(){
        // No bundle check applies. endScaleGift is set before SetData here, and scene 15 loads
        // with level 161.
        GameSetting.Num_Levels = 161;
        GameSetting.endScaleGift = true;
        LevelScreen.SetData();
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 15);
        SoundManager.instance.SoundButtonClick();
    }

    public void LoadDecorateSeafood(){
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // Follows the same gating. The restart rewinds the key to 4. On success, scene 17 loads
        // with level 191.
        if (GameSetting.bundleSeafood == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadSeafood){
                    Caching.ClearCache();
                    DownloadAsset.isReadSeafood = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 4);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        GameSetting.Num_Levels = 191;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 17);
        SoundManager.instance.SoundButtonClick();
    }

    public void LoadDecorateCream(){
        int proRQ = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        // Follows the same gating. The restart rewinds the key to 5. On success, scene 19 loads
        // with level 221.
        if (GameSetting.bundleCream == null){
            if (proRQ >= 1){
                DragSelectLevel.ShowPopupWaitData();
                if (DownloadAsset.isReadCream){
                    Caching.ClearCache();
                    DownloadAsset.isReadCream = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 5);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            } else{
                if (SkeletonIRVExample.isNetVerified() == false){
                    DragSelectLevel.ShowPopupNeedIE();
                    return;
                }
                if (SkeletonIRVExample.isNetVerified() == true && DownloadAsset.isDownloading == false){
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                return;
            }
        }
        GameSetting.Num_Levels = 221;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 19);
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Adds the loading prefab under "Canvas" and waits time seconds; every call in this class
    /// passes 0. It then starts an async load by build index and yields every frame until the load
    /// is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene){
        GameObject Canvas;
        GameObject loadScene;
        loadScene = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        Canvas = GameObject.Find("Canvas");
        loadScene.transform.parent = Canvas.transform;
        loadScene.transform.localPosition = Vector3.zero;
        loadScene.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);//chay anmation xogn
        AsyncOperation as1 = SceneManager.LoadSceneAsync(idScene);
        // The loading animation receives the AsyncOperation, so it can follow the load's progress.
        loadScene.GetComponentInChildren<LoadingAnimation>().async = as1;
        while (!as1.isDone){
            yield return null;
        }
    }
    //chuyen chay animation xong roi moi chuyen scene
    public void loadingDay(Transform transform, int timeAnimation, int nextScene){
        // The Transform parameter is not read. The coroutine runs on this component.
        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
    }

    /// <summary>
    /// Puts the avatar on the saved level's node, capped at 250, without the special cases in
    /// avatarPosition.
    /// </summary>
    void AvatarFB(){
        int id = PlayerPrefsX.GetInt("Levels", 1);
        if (id > 250) id = 250;
        GameObject AvatarParent = LoadData.instance.Drag_Level[id - 1].gameObject;
        avatar.transform.parent = AvatarParent.transform;
    }

    public void ResetTimeAnimationHanh(){
        timecount = 0;
    }

    /// <summary>
    /// Logs a line and returns. This is where the publish-permission callback ends.
    /// </summary>
    public void CheckAppRequests()
    {
        print("Fetching friends list");

    }
    /// <summary>
    /// Parses the raw Graph response with SimpleJSON and replaces friendsIds with the "id" of each
    /// element of "data".
    /// </summary>
    private void APICallBack(IGraphResult response)
    {
        var dict = JSON.Parse(response.RawResult.ToString());
        int length = dict["data"].Count;
        friendsIds = new List<string>();

        for (int i = 0; i < length; i++)
        {
            string FID = (string)(dict["data"][i]["id"]);

            friendsIds.Add(FID);
        }

        int friendCount = 0;
        List<string> idsToClear = new List<string>();
        // Each stored invite ID that appears in friendsIds counts once. A stored ID that is
        // repeated counts once per copy. For example, three stored invites with two present in the
        // data give two gems.
        foreach (string item in GetListFromPrefs())
        {
            string id = string.Empty;

            id = friendsIds.Find(x => x.Equals(item));
            print("tid " + id);
            if (string.IsNullOrEmpty(id) == false)
            {
                idsToClear.Add(id);
                friendCount++;
            }

        }

        // Grants one gem per matched friend, shows a native alert and logs the earning to
        // analytics. This happens only when at least one friend matched.
        if (friendCount > 0)
        {
            string str = "You are rewarded with " + friendCount + " gem(s) for your friend accepted your invite.";
            MobileNativePopups.OpenAlertDialog("Congratulations!", str, "OK", () => { Debug.Log("Cancel was pressed"); });
            GameConstan.AddGem(friendCount, true);
            UnityAnalyticsManager.Whisk_earning(friendCount);
        }
    }

    private void HandleRequest(IGraphResult result)
    {
        // Expects "data" to hold at least one request with an "application" entry. Only the first
        // request is inspected.
        Dictionary<string, object> d = (result.ResultDictionary["data"] as List<object>)[0] as Dictionary<string, object>;
        Dictionary<string, object> d1 = d["application"] as Dictionary<string, object>;
        List<string> idsToClear = new List<string>();
        // Continues only when the request belongs to this app's FB.AppId, then returns early if
        // the result carries an error.
        if (d1["id"].Equals(FB.AppId))
        {
            if (result.Error != null)
            {
                Debug.Log(result.Error);
                return;
            }
            if (result.Error == null && !string.IsNullOrEmpty(result.RawResult))
            {
                int friendCount = 0;

                // Matches stored invite IDs against friendsIds from APICallBack and rewards them
                // the same way APICallBack does.
                foreach (string item in GetListFromPrefs())
                {
                    string id = string.Empty;
                    id = friendsIds.Find(x => x.Equals(item));
                    if (!string.IsNullOrEmpty(id))
                    {
                        string requestId = d["id"].ToString();
                        idsToClear.Add(id);
                        string recipipentId = (d["from"] as Dictionary<string, object>)["id"].ToString();
                        friendCount++;

                    }

                }

                if (friendCount > 0)
                {
                    string str = "You are rewarded with " + friendCount + " gem(s) for your friend accepted your invite.";
                    MobileNativePopups.OpenAlertDialog("Congratulations!", str, "OK", () => { Debug.Log("Cancel was pressed"); });
                    GameConstan.AddGem(friendCount, true);
                    UnityAnalyticsManager.Whisk_earning(friendCount);
                }
            }

        }
    }

    /// <summary>
    /// Deletes the keys FBInvites0 through FBInvites(n-1), where n is the list size, then writes n
    /// to FacebookInvitesSent.
    /// </summary>
    void ClearRequests(List<string> idsList)
    {
        for (int i = 0; i < idsList.Count; i++)
        {
            PlayerPrefs.DeleteKey("FBInvites" + i);
        }
        PlayerPrefs.SetInt("FacebookInvitesSent", idsList.Count);
    }

    /// <summary>
    /// Invites are stored as a count in FacebookInvitesSent plus one string per index. A missing
    /// count yields an empty list, and a missing entry yields an empty string.
    /// </summary>
    List<string> GetListFromPrefs()
    {
        int listCount = PlayerPrefs.GetInt("FacebookInvitesSent");
        List<string> idsList = new List<string>();
        for (int i = 0; i < listCount; i++)
        {
            idsList.Add(PlayerPrefs.GetString("FBInvites" + i));
            print(idsList[i]);
        }
        return idsList;
    }
    public void SendRate()
    {
        // With no network, the no-internet popup appears and the method returns before the click
        // sound.
        if (!SkeletonIRVExample.isNetVerified())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        SoundManager.instance.SoundButtonClick();
        // fromRate is cleared before RatingShow is called. isRateClick records that the popup was
        // opened from this button.
        isRateClick = true;
        RatingPopup.fromRate = false;
        GameSetting.RatingShow();
    }

    bool isRateClick = false;

    public void ShowShopPopup()
    {
        // The new shop instance is registered on UIMapHandle before it is reparented. It is left
        // at zero scale here.
        GameObject obj = Object.Instantiate((Resources.Load("Prefab/gamePlay/IAPScreen") as GameObject));
        UIMapHandle.Instance.shopManager = obj.GetComponent<ShopManager>();
        obj.transform.parent = UIMapHandle.Instance.canvasParent.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0, 0, 0);
    }

    #region Spin wheel
    public void OnShowSpinWheel(){
        WheelScene.instance.OpenWheel();
        // Records the end of today, 23:59:59, so OnCheckTimeOpen reports the wheel as closed until
        // midnight. The date is written with the current culture's short format.
        PlayerPrefs.SetString("TIME_SPIN_WHEEL", System.DateTime.Now.ToShortDateString() + " 23:59:59");
        UnityAnalyticsManager.Jackpot_wheel_displayed();
    }

    public bool OnCheckTimeOpen(){
        // A missing key defaults to now, so the difference is about zero and the method returns
        // true.
        var dateString = PlayerPrefs.GetString("TIME_SPIN_WHEEL", System.DateTime.Now.ToString());
        // DateTime.Parse uses the current culture, matching the format written in OnShowSpinWheel
        // while the culture stays the same.
        var ts = System.DateTime.Parse(dateString) - System.DateTime.Now;
        // Convert.ToInt64 rounds the seconds. For example, a stored 23:59:59 with now at 22:00:00
        // gives 7199, so the result is false; after midnight the value is negative and the result
        // is true.
        long countDown = System.Convert.ToInt64(ts.TotalSeconds);
        return countDown <= 0 ? true : false;
    }
    #endregion
}
