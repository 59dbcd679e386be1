/*
 * Drives a panel that grants free coins or gems for social actions. The static
 * coinChoose/gemChoose pair is set by the tab methods, and each reward handler reads it to fill
 * RewardPopUp with either a coin or a gem amount from GameSetting. A finished action writes a
 * PlayerPrefs flag and greys its buttons through DisableButton, and OnEnable reads the same flags
 * so those buttons stay greyed on later openings. Facebook login, invites and page likes run
 * through SDK callbacks, and invited user ids are kept in numbered PlayerPrefs strings. Static
 * helpers store doubles as round-trip strings, which saveTimeAds uses for ad timestamps.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using SimpleJSON;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FreeCoinGem : MonoBehaviour
{
    public static FreeCoinGem instance;
    public GameObject panelGemFree;
    public GameObject panelCoinFree;
    public GameObject tapCoin;
    public GameObject tapGem;
    /// <summary>
    /// Static so that delayed calls, SDK callbacks and OnApplicationPause read whichever tab was
    /// chosen last; when false, every reward handler takes the gem branch.
    /// </summary>
    public static bool coinChoose;
    public static bool gemChoose;
    /// <summary>
    /// Set only by FBLike when the user is logged in; OnApplicationPause pays the like reward on
    /// the next resume while this is set.
    /// </summary>
    bool fbPageOpened;

    public Button watchVideoCoinButton, watchVideoGemButon;
    public Button coinFBLikeButton, gemFBLikeButton;
    public Button coinTwitterButton, gemTwitterButton;
    public Button connectFBButton;

    public GameObject PopUpMS;

    public Text ConTentMessage;
    public GameObject reward100Coins, reward1Gem; 

    /// <summary>
    /// Invited Facebook user ids; SentARequest reloads them from PlayerPrefs before merging new
    /// ids, so an id is stored once across many invites.
    /// </summary>
    private List<string> idList = new List<string>();
    private DateTime timeToWatchNextAd;
    /// <summary>
    /// Minutes that saveTimeAds adds to now; the initial 300 is replaced by GameConstan._timeAds in
    /// OnEnable.
    /// </summary>
    private float _timeWatchAds = 300;
    private bool inProcess;
    private int today;
    private int coutNumberLoadAds = 0;
    public GameObject loadAdBlue;
    public static FreeCoinGem intance;

    public UnityEngine.UI.Text[] RewardFreeCoin;
    public UnityEngine.UI.Text[] RewardFreeGem;
    private double timeLeft;

    List<string> readPermission, publishPermission;
    /// <summary>
    /// Records today's day of month and builds the read permission list that btnLoginFB passes to
    /// the login call.
    /// </summary>
    public FreeCoinGem()
    {
        DateTime time = DateTime.Now;
        today = time.Day;
        readPermission = new List<string>() { "public_profile", "user_friends" };
        publishPermission = new List<string>() { "publish_actions" };
    }

    /// <summary>
    /// Runs on every showing of the panel and re-greys each action whose PlayerPrefs key exists;
    /// only the key's presence is tested, so any stored value counts as done.
    /// </summary>
    void OnEnable()
    {
        inProcess = false;
        SoundManager.instance.SoundButtonClick();
        if (PlayerPrefs.HasKey("LikeFB"))
        {
            DisableButton(gemFBLikeButton);
            DisableButton(coinFBLikeButton);
        }
        // The Pinterest key greys the two watch-video buttons, the same pair that RewardPinterest
        // disables.
        if (PlayerPrefs.HasKey("Pinterest"))
        {
            DisableButton(watchVideoCoinButton);
            DisableButton(watchVideoGemButon);
        }
        if (PlayerPrefs.HasKey("Twitter"))
        {
            DisableButton(coinTwitterButton);
            DisableButton(gemTwitterButton);
        }
        // Connect is greyed when either the login key or the one-time login reward key is present.
        if (PlayerPrefs.HasKey("isLoginFB") || PlayerPrefs.HasKey("isReward5GemFB"))
        {
            DisableButton(connectFBButton);
        }
        _timeWatchAds = GameConstan._timeAds;

        intance = this;
    }

    /// <summary>
    /// Opens on the gem tab and fills the reward labels. Each array needs at least four entries or
    /// the indexing throws; index 0 is connect/invite, 1 is like, 2 is the Pinterest follow and 3
    /// is the Twitter follow amount.
    /// </summary>
    void Start()
    {
        Debug.Log("Free连接");
        ChooseFreeGem();
        RewardFreeGem[0].text = string.Empty + GameSetting.rewardGemConnect;
        RewardFreeGem[1].text = string.Empty + GameSetting.rewardGemLike;
        RewardFreeGem[2].text = string.Empty + GameSetting.rewardGemFollowPinter;
        RewardFreeGem[3].text = string.Empty + GameSetting.rewardGemFollowIntar;
        RewardFreeCoin[0].text = string.Empty + GameSetting.rewardCoinInvite;
        RewardFreeCoin[1].text = string.Empty + GameSetting.rewardCoinLike;
        RewardFreeCoin[2].text = string.Empty + GameSetting.rewardCoinFollowPinter;
        RewardFreeCoin[3].text = string.Empty + GameSetting.rewardCoinFollowIntar;
    } 

    /// <summary>
    /// Tints every direct child Image and Text to half grey, shows a child named Checkmark, and
    /// turns off the Button component so clicks stop while the object stays visible. Deeper
    /// descendants are not tinted.
    /// </summary>
    void DisableButton(Button button)
    {
        for (int i = 0; i < button.transform.childCount; i++)
        { 
            var tempImage = button.transform.GetChild(i).GetComponent<Image>();
            if (tempImage)
            {
                tempImage.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            var tempTextt = button.transform.GetChild(i).GetComponent<Text>();
            if (tempTextt)
            {
                tempTextt.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
        }

        // The checkmark is set back to white after the loop because, as a direct child with an
        // Image, the loop has just greyed it.
        var checkmarkTransform = button.transform.Find("Checkmark");
        if (checkmarkTransform)
        {
            checkmarkTransform.gameObject.SetActive(true);
            checkmarkTransform.GetComponent<Image>().color = Color.white;
        }
        button.enabled = false;
    }

    /// <summary>
    /// Undoes DisableButton by restoring full white on direct children, hiding Checkmark and
    /// re-enabling the Button.
    /// </summary>
    void EnableButton(Button button)
    {
        for (int i = 0; i < button.transform.childCount; i++)
        {
            var tempImage = button.transform.GetChild(i).GetComponent<Image>();
            if (tempImage)
            {
                tempImage.color = new Color(1f, 1f, 1f, 1);;
            }
            var tempTextt = button.transform.GetChild(i).GetComponent<Text>();
            if (tempTextt)
            {
                tempTextt.color = new Color(1f, 1f, 1f, 1);;
            }
        }

        var checkmarkTransform = button.transform.Find("Checkmark");
        if (checkmarkTransform)
        {
            checkmarkTransform.gameObject.SetActive(false);
            checkmarkTransform.GetComponent<Image>().color = Color.white;;
        }
        button.enabled = true;
    }
    
    /// <summary>
    /// The static flags and the tab and panel visibility must change together, because the reward
    /// handlers read only the flags.
    /// </summary>
    public void ChooseFreeGem()
    {
        coinChoose = false;
        gemChoose = true;
        tapCoin.SetActive(false);
        tapGem.SetActive(true);
        panelGemFree.SetActive(true);
        panelCoinFree.SetActive(false);
    }
    
    public void ChooseFreeCoin()
    {
        coinChoose = true;
        gemChoose = false;
        tapCoin.SetActive(true);
        tapGem.SetActive(false);
        panelGemFree.SetActive(false);
        panelCoinFree.SetActive(true);
    }

    /// <summary>
    /// Grants the reward one second later through a DOTween delayed call; the tab used is the one
    /// current when the delay fires, not when the button was pressed.
    /// </summary>
    public void TwitterButton()
    {
        DOVirtual.DelayedCall(1, () => RewardTwitter());
    }

    public void PinterestButton()
    {
        DOVirtual.DelayedCall(1, () => RewardPinterest());
    }

    /// <summary>
    /// Both branches set the same key, and only the currency and amount differ. Both Twitter
    /// buttons are greyed so the reward can't be claimed again from the other tab.
    /// </summary>
    private void RewardTwitter()
    {
        if (coinChoose)
        {
            RewardPopUp.isCoin = true;
            RewardPopUp.numberReward = GameSetting.rewardCoinFollowIntar;
            showPopup();
            PlayerPrefs.SetInt("Twitter", 1);
        }
        else
        {
            RewardPopUp.isCoin = false;
            RewardPopUp.numberReward = GameSetting.rewardGemFollowIntar;
            showPopup();
            PlayerPrefs.SetInt("Twitter", 1);
        }
        DisableButton(coinTwitterButton);
        DisableButton(gemTwitterButton);
    }

    private void RewardPinterest()
    {
        if (coinChoose)
        {
            RewardPopUp.isCoin = true;
            RewardPopUp.numberReward = GameSetting.rewardCoinFollowPinter;
            showPopup();
            PlayerPrefs.SetInt("Pinterest", 1);
        }
        else
        {
            RewardPopUp.isCoin = false;
            RewardPopUp.numberReward = GameSetting.rewardGemFollowPinter;
            showPopup();
            PlayerPrefs.SetInt("Pinterest", 1);
        }
        DisableButton(watchVideoGemButon);
        DisableButton(watchVideoCoinButton);
    }

    /// <summary>
    /// When logged out, this shows the message popup and returns without arming fbPageOpened. When
    /// logged in, it only arms the flag, and the reward comes later from OnApplicationPause.
    /// </summary>
    public void FBLike()
    {
        if (!FB.IsLoggedIn)
        {
            PopUpMS.SetActive(true);

            ConTentMessage.gameObject.SetActive(true);
            return;
        }
        print("Opening page");
        fbPageOpened = true;
    }
    
    /// <summary>
    /// Parses the raw Graph result with SimpleJSON and scans the data array for an id equal to the
    /// page id string. A match grants the like reward for the current tab, sets LikeFB and greys
    /// both like buttons.
    /// </summary>
    void APICallback(IGraphResult response)
    {
        int check = 0;
        var node = JSON.Parse(response.RawResult.ToString());
        int count = node["data"].Count;
        for (int i = 0; i < count; i++)
        {
            string _name = (string) node["data"][i]["id"];
            if (_name.Equals("YOUR_FACEBOOK_PAGE_ID"))
            {
                if (coinChoose)
                {
                    RewardPopUp.isCoin = true;
                    RewardPopUp.numberReward = GameSetting.rewardCoinLike;
                    showPopup();
                    PlayerPrefs.SetInt("LikeFB", 1);
                }
                else
                {
                    RewardPopUp.isCoin = false;
                    RewardPopUp.numberReward = GameSetting.rewardGemLike;
                    showPopup();
                    PlayerPrefs.SetInt("LikeFB", 1);
                }
                DisableButton(coinFBLikeButton);
                DisableButton(gemFBLikeButton);
            }
        }
    }

    /// <summary>
    /// Uses the same login gate as FBLike; because of that, FBAppRequest's own logged-out branch is
    /// not reached from here.
    /// </summary>
    public void FBInvite()
    {
        if (!FB.IsLoggedIn)
        {
            PopUpMS.SetActive(true);

            ConTentMessage.gameObject.SetActive(true);
            return;
        }
        FBAppRequest();
    }

    /// <summary>
    /// Asks for public_profile and email and routes the result to LoggedIn; it does nothing when
    /// the user is already logged in.
    /// </summary>
    public void FBLogin()
    {
        if (!FB.IsLoggedIn)
        {
            List<string> list = new List<string>();
            list.Add("public_profile");
            list.Add("email");
            FB.LogInWithReadPermissions(list, LoggedIn);
        } 
    }
    
    /// <summary>
    /// Logs in with the constructor's permission list and routes the result to LoginCallback. The
    /// message popup is hidden in both branches.
    /// </summary>
    public void btnLoginFB()
    {
        if (FB.IsLoggedIn)
        {
            print("Logined !");
        }
        else
        {
            FB.LogInWithReadPermissions(readPermission, LoginCallback);
        }
        PopUpMS.SetActive(false);
    }

     /// <summary>
     /// The isReward5GemFB key makes the login reward one-time. The first successful login sets it
     /// along with isLoginFB and TutorialConnectFB and shows the login popup, while later logins go
     /// straight to the picture load and button greying.
     /// </summary>
     private void LoggedIn(IResult result)
    {
        if (FB.IsLoggedIn)
        {
            if(!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                    PlayerPrefs.SetInt("isLoginFB", 1);
                    PlayerPrefs.SetInt("isReward5GemFB", 1);
                    PlayerPrefs.SetInt("TutorialConnectFB", 1);
                    showPopupLogin();
            }

            if (MapController.instance)
            {
                FBController.intance.LoadPlayerPic(false);
            }
            DisableButton(connectFBButton);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// Sets isLoginFB on every successful login, then pays the one-time reward guarded by
    /// isReward5GemFB. The RewardPopUp amount is taken from the current tab's like reward before
    /// showPopupLogin runs. The FBController refresh is skipped when no instance exists.
    /// </summary>
    private void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            PlayerPrefs.SetInt("isLoginFB", 1);
            DisableButton(connectFBButton);
            if(!PlayerPrefs.HasKey("isReward5GemFB"))
            {
               if (coinChoose)
               {
                   RewardPopUp.isCoin = true;
                   RewardPopUp.numberReward = GameSetting.rewardCoinLike;
               }
               else
               {
                   RewardPopUp.isCoin = false;
                   RewardPopUp.numberReward = GameSetting.rewardGemLike;
               }
               PlayerPrefs.SetInt("isReward5GemFB", 1);
                PlayerPrefs.SetInt("TutorialConnectFB", 1);
                showPopupLogin();
            }

            if (FBController.intance)
            {
                FBController.intance.CallRefesh();
                FBController.intance.LoadPlayerPic(false);
            }
        }
        else
        {
            print("login fail");
        }
    }

    /// <summary>
    /// When logged out, this falls back to FBLogin. When logged in, it sends an invite filtered to
    /// app_non_users, with the current user id as the request data, and SentARequest handles the
    /// answer.
    /// </summary>
    public void FBAppRequest()
    {
        if (!FB.IsLoggedIn)
        {
            FBLogin();
        }
        else
        {
            List<object> someList = new List<object>();
            someList.Add("app_non_users");
            List<object> tempList = someList;
            FB.AppRequest("Cook in hamburger fever!", null, tempList, null, null, AccessToken.CurrentAccessToken.UserId, "Invite", SentARequest);
        }
    }

    /// <summary>
    /// Acts only on a non-empty, uncancelled result with no error. For example, stored ids a,b plus
    /// a result "to" of "b,c" give idList a,b,c and a saved count of 3. The alert still says 2
    /// friends were invited, because it counts this result's ids rather than new ones.
    /// </summary>
    private void SentARequest(IAppRequestResult response)
    {
        int check = 0;
        string _message = string.Empty;
        if (!String.IsNullOrEmpty(response.RawResult) && !response.Cancelled &&
            response.Error == null)
        {
            var dict = response.ResultDictionary;
            var _usrStr = dict["to"].ToString();
            var to = _usrStr.Split(',');

            List<string> _LSUID = new List<string>();
            for (int i = 0; i < to.Length; ++i)
            {
                _LSUID.Add(to[i]);
            }

            idList = GetListFromPrefs();

            for (int i = 0; i < _LSUID.Count; i++)
            {
                string _iUID = _LSUID[i] + "";
                if (!idList.Contains(_iUID))
                {
                    print("Invited id= " + _iUID);
                    idList.Add(_iUID);
                }
            }

            // SaveListToPrefs sets FacebookInvitesSent to the deduplicated list size, and the
            // block below keeps it equal to that size; GetListFromPrefs uses that stored
            // count as the number of FBInvites keys to read.
            SaveListToPrefs(idList);


            if (!PlayerPrefs.HasKey("FacebookInvitesSent"))
            {
                PlayerPrefs.SetInt("FacebookInvitesSent", _LSUID.Count);
            }
            else
            {
                int _count = PlayerPrefs.GetInt("FacebookInvitesSent");
                _count = idList.Count;
                PlayerPrefs.SetInt("FacebookInvitesSent", _count);
            }

            _message = _LSUID.Count +
                       " friends have been invited.\n You will be rewarded once\n they install the game and login.";

            MobileNativePopups.OpenAlertDialog("Thank you!", _message, "OK",
                        () => { Debug.Log("Cancel was pressed"); }); 
            // The analytics event is sent only outside debug builds.
            if (!Debug.isDebugBuild)
            {
                GameSetting.LogEvent("AppInvite", 2);
            }
        }

    }

    /// <summary>
    /// Writes the entries as FBInvites0, FBInvites1 and so on, followed by the count. Keys past the
    /// count are never read, because GetListFromPrefs stops at the stored count.
    /// </summary>
    private void SaveListToPrefs(List<string> listToSave)
    {
        List<string> _list = listToSave;
        for (int i = 0; i < _list.Count; i++)
        {
            PlayerPrefs.SetString("FBInvites" + i, (_list[i]));
        }

        PlayerPrefs.SetInt("FacebookInvitesSent", listToSave.Count);
        print("FacebookInvitesSent= " + listToSave.Count);
    }

    /// <summary>
    /// A missing count reads as 0, which gives an empty list.
    /// </summary>
    private List<string> GetListFromPrefs()
    {
        int numOfVariables = PlayerPrefs.GetInt("FacebookInvitesSent");
        Debug.Log("FBInivetesSent :" + numOfVariables );
        List<string> _list = new List<string>();
        for (int i = 0; i < numOfVariables; i++)
        {
            print("already invited");
            _list.Add(PlayerPrefs.GetString("FBInvites" + i));
        }

        return _list;
    }

    /// <summary>
    /// Unity calls this with false on resume. The like reward is paid only if FBLike armed
    /// fbPageOpened, and the flag is cleared first so a later resume does not pay again.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (!isPaused && fbPageOpened)
        {
            print("rewarding");
            fbPageOpened = false;
            Debug.LogError("application");
            if (coinChoose)
            {
                RewardPopUp.isCoin = true;
                RewardPopUp.numberReward = GameSetting.rewardCoinLike;
                showPopup();
                PlayerPrefs.SetInt("LikeFB", 1);
            }
            else
            {
                RewardPopUp.isCoin = false;
                RewardPopUp.numberReward = GameSetting.rewardGemLike;
                showPopup();
                PlayerPrefs.SetInt("LikeFB", 1);
            }
            DisableButton(coinFBLikeButton);
            DisableButton(gemFBLikeButton);
        }
    }

    /// <summary>
    /// Stores now, and now plus _timeWatchAds minutes, as OLE Automation dates measured in days.
    /// For example, 300 minutes makes the reactivation value the start value plus 0.2083 days.
    /// </summary>
    public void saveTimeAds()
    {
        timeToWatchNextAd = DateTime.Now.AddMinutes(_timeWatchAds);
        PlayerPrefs.SetInt("show ads", 1);
        SetDouble("startTimeVideoAds", DateTime.Now.ToOADate());
        SetDouble("reactivateVideoAdsTime", timeToWatchNextAd.ToOADate());
    }

    /// <summary>
    /// Shrinks the whole panel to zero over 0.2 seconds using estimated time, so the tween still
    /// runs when Time.timeScale is 0, and then destroys the panel.
    /// </summary>
    public void ClosedPopup()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack)
            .setOnComplete(delegate ()
            {
                Destroy(gameObject);
            });
        SoundManager.instance.SoundButtonClosed();
    }

    public void HidePopUp()
    {
        PopUpMS.SetActive(false);
        ConTentMessage.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Callers set the RewardPopUp fields first. The clone is added under Canvas only when no
    /// object named Reward(Clone) is already there, so rapid grants show one popup.
    /// </summary>
    public void showPopup()
    {
        if (!GameObject.Find("Canvas/Reward(Clone)"))
        {
            GameObject game = Instantiate(ShopManager.intance.RewardGem);
            game.transform.parent = GameObject.Find("Canvas").transform;
            game.transform.localPosition = Vector3.zero;
            game.transform.localScale = Vector3.one;
            game.SetActive(true);
        }
    }
    
    /// <summary>
    /// Unlike showPopup, this has no duplicate check, so each call adds another login popup under
    /// Canvas.
    /// </summary>
    public void showPopupLogin()
    {
        GameObject game = Instantiate(ShopManager.intance.RewardLogin);
        game.transform.parent = GameObject.Find("Canvas").transform;
        game.transform.localPosition = Vector3.zero;
        game.transform.localScale = Vector3.one;
        game.SetActive(true);
    }

    /// <summary>
    /// Freezes game time while isGameShown is false and restores normal speed when it is true.
    /// </summary>
    private void onHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Null or empty text gives 0. Other text goes to double.Parse with the current culture, so
    /// text that can't be parsed throws.
    /// </summary>
    public static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target))
        {
            return 0;
        }

        return double.Parse(target);
    }

    /// <summary>
    /// どの環境でも最大限の精度で変換できるように変換を行う。
    /// </summary>
    static string DoubleToString(double target)
    {
        return target.ToString("R"); // R is Round-trip
    }

    /// <summary>
    /// doubleで保存された値を取り出す
    /// </summary>
    public static double GetDouble(string key)
    {
        return GetDouble(key, 0);
    }

    /// <summary>
    /// doubleで保存された値を取り出す
    /// </summary>
    public static double GetDouble(string key, double defaultValue)
    {
        // The default goes through the same string format, so a missing key parses back to
        // defaultValue.
        string defaultValueAsString = DoubleToString(defaultValue);
        return StringToDouble(PlayerPrefs.GetString(key, defaultValueAsString));
    }

    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, DoubleToString(value));
    }

    public static void DeleTeFileSave(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    
    public void NoAdsShow()
    {
        GameSetting.NoAdsShow();
    }
}
