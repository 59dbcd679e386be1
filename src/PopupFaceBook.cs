/*
 * Runs a Facebook connect popup. OnEnable plays a two-stage DOTween scale-in and sets the button
 * label from the login state. ClickButton requires internet access, then either logs in with the
 * public_profile read permission or logs out. After a successful login, LoginCallback asks the
 * Graph API for the user's picture URL, downloads the image and sets it as the avatar sprite. On
 * the first login ever, it also starts a reward effect, guarded by the PlayerPrefs key
 * isReward5GemFB.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class PopupFaceBook : MonoBehaviour
{
    public UIEffectHandle uiEffectHandle;
    public GameObject imgBlack;
    public GameObject panelObject;
    public Text txtConnect;
    /// <summary>
    /// Read permissions passed to FB.LogInWithReadPermissions.
    /// </summary>
    private List<string> readPermission = new List<string>()
    {
        { "public_profile" }
    };
    private List<string> publishPermission = new List<string>()
    {
        {"publish_actions"}
    };
    private string getLeaderboardString = "app/scores";
    private string getInvitableFriendsString = "me/invitable_friends?limit=150";
    private string getUserPicString = "me?fields=picture.height(256)";
    private string getNameString = "me";
    private string getAllScoresString = "me/scores?fields=application,score";
    private string getFriendsInfoString = "me/friends";
    /// <summary>
    /// File name for the avatar JPG, written under Application.persistentDataPath only when
    /// needToSave is true.
    /// </summary>
    private string FILE_NAME = "userpic.jpg";


    void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Scales the panel from zero to startScale with an overshoot, then to realScale;
        // SetUpdate(true) keeps the tween running when Time.timeScale is 0.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
        if (FB.IsLoggedIn)
        {
            txtConnect.text = LocalizationText.GetText("ui_6");
        }
        else
        {
            txtConnect.text = LocalizationText.GetText("ui_5");
        }
        gameObject.SetActive(false);
        print("连接facebook");
    }

    void Start()
    {
    }

    public void ClickButton()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        if (!FB.IsLoggedIn)
        {
            FB.LogInWithReadPermissions(readPermission, LoginCallback);
        }
        else
        {
            // The label switches to the logged-out text before FB.LogOut is called.
            txtConnect.text = LocalizationText.GetText("ui_5");
            FB.LogOut();
        }
    }

    void LoginCallback(ILoginResult result)
    {
        // Success is judged by FB.IsLoggedIn and not by the result object, so a cancelled or
        // failed login leaves the label and reward untouched.
        if (FB.IsLoggedIn)
        {
            LoadPlayerPic(false);
            txtConnect.text = LocalizationText.GetText("ui_6");
            // Stores the key right after starting the effect, so the reward is granted once per
            // device.
            if (!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                OnShowEffect();
                PlayerPrefs.SetInt("isReward5GemFB", 1);
            }
        }
    }
    public void LoadPlayerPic(bool needToSave = false)
    {
        FB.API(getUserPicString, HttpMethod.GET, result =>
        {
            // Reads the URL from the nested result dictionary: picture, then data, then url.
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                var picture = result.ResultDictionary["picture"] as IDictionary;
                var pictureData = picture["data"] as IDictionary;
                string picUrl = pictureData["url"] as string;
                StartCoroutine(GetProfilePicRoutine(picUrl, needToSave));
            }

        }, null);
    }

    /// <summary>
    /// Downloads the image with WWW, waits until it finishes, and passes the texture on.
    /// </summary>
    IEnumerator GetProfilePicRoutine(string url, bool needToSave = false)
    {
        WWW www = new WWW(url);
        yield return www;
        LoadOrSavePicture(www.texture, needToSave);
    }

    void LoadOrSavePicture(Texture2D tex, bool needToSave)
    {
        // Builds a sprite that covers the whole texture with a centre pivot, and shares it through
        // GameSetting.AvataMe.
        AvatarFB.instance.avatar.sprite = Sprite.Create(tex, new Rect(0f, 0f, (float)tex.width, (float)tex.height), new Vector2(0.5f, 0.5f));
        GameSetting.AvataMe = AvatarFB.instance.avatar.sprite;
        if (needToSave)
        {
            byte[] data = tex.EncodeToJPG();
            File.WriteAllBytes(GetPath(FILE_NAME), data);
        }
    }
    string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
    /// <summary>
    /// Hides the dim background, scales the popup to endScale, and only after that deactivates it
    /// and opens the level screen when LoadData.fromUgrade is set.
    /// </summary>
    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
            if (LoadData.fromUgrade)
            {
                LoadData.instance.CallLevelScreen();
            }
        });
        SoundManager.instance.SoundButtonClosed();

    }
    /// <summary>
    /// Builds a reward of 1000 coins and 3 ice boosts; claiming it calls ClosedPopup, so the popup
    /// closes after the effect.
    /// </summary>
    private void OnShowEffect()
    {
        ModelReward reward1 = new ModelReward();
        reward1.coin = 1000;
        reward1.boostIce = 3;

        uiEffectHandle.gameObject.SetActive(true);
        uiEffectHandle.OnStartEffect(reward1, 6, null, false);
        uiEffectHandle.callBackClaim = ClosedPopup;
    }
}
