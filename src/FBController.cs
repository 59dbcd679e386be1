/*
 * Handles Facebook sign-in and the player's profile picture through the Facebook Unity SDK. When
 * the login callback sees a logged-in user it requests the picture URL from the Graph API,
 * downloads the image in a coroutine, and turns the texture into a sprite. That sprite is stored
 * in the static GameSetting.AvataMe and shown on AvatarFB when present, and it can also be written
 * to disk as a JPG. PlayerPrefs flags record the login state and a one-time gift.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class FBController : MonoBehaviour
{
    public static FBController intance;
    private static string namePlayer;
    private static FacebookDelegate<IGraphResult> bli;
    public Button btnLogin;
    private List<string> readPermission = new List<string>() { "public_profile" };
    private List<string> publishPermission = new List<string>() { "publish_actions" };
    private string getLeaderboardString = "app/scores";
    private string getInvitableFriendsString = "me/invitable_friends?limit=150";
    private string getUserPicString = "me?fields=picture.height(256)";
    private string getNameString = "me";
    private string getAllScoresString = "me/scores?fields=application,score";
    private string getFriendsInfoString = "me/friends";
    public GameObject textHighScore;
    private string FILE_NAME = "userpic.jpg";
    public GameObject bubble5Gem;
    public GameObject gridLeader;
    public Text txtScoreMe;
    void OnEnable()
    {
       
    }
    public void CallRefesh()
    {
        OnEnable();
    }
    public void LoginFB()
    {
    }

    /// <summary>
    /// Reads FB.IsLoggedIn instead of the result object, so a cancelled or failed login does
    /// nothing here. On success it starts the picture load, offers the gift box once, sets
    /// "isLoginFB" to 1 (which LogoutFB deletes) and relabels the settings button.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            string access_token = string.Empty;
            string tokenString = string.Empty;
            string UserAccessToken = string.Empty;
            string userId = string.Empty;
            LoadPlayerPic();
            // The "isReward5GemFB" flag is written whether or not a SettingControler instance was
            // there to show the box, so this branch runs on the first successful login only.
            if (!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                if (SettingControler.intance)
                    SettingControler.intance.OnShowGiftBox();
                PlayerPrefs.SetInt("isReward5GemFB", 1);
            }
            PlayerPrefs.SetInt("isLoginFB", 1);
            if (SettingControler.intance)
            {
                SettingControler.intance.Label_fb.text = LocalizationText.GetText("904");

            }
        }
    }
    public void LoadLeaderbroad()
    {
       
    }
    /// <summary>
    /// Clears the "isLoginFB" flag that LoginCallback set.
    /// </summary>
    public void LogoutFB()
    {
        FB.LogOut();
        PlayerPrefs.DeleteKey("isLoginFB");
    }
    /// <summary>
    /// Asks for a 256-pixel-high picture and reads the URL from the nested picture → data → url
    /// dictionaries. On an error or a cancel nothing happens. needToSave is passed through
    /// unchanged to LoadOrSavePicture.
    /// </summary>
    public void LoadPlayerPic(bool needToSave = false)
    {
        FB.API(getUserPicString, HttpMethod.GET, delegate (IGraphResult result)
        {
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                IDictionary picture = result.ResultDictionary["picture"] as IDictionary;
                IDictionary pictureData = picture["data"] as IDictionary;
                string url = pictureData["url"] as string;
                StartCoroutine(GetProfilePicRoutine(url, needToSave));
            }
        });
    }
   
    /// <summary>
    /// Yields until the WWW download finishes, then hands its texture on.
    /// </summary>
    IEnumerator GetProfilePicRoutine(string url, bool needToSave = false)
    {
        WWW www = new WWW(url);
        yield return www;
        LoadOrSavePicture(www.texture, needToSave);
    }

    /// <summary>
    /// The sprite covers the whole texture with its pivot at the centre (0.5, 0.5). When needToSave
    /// is true, the texture is encoded as JPG and written to userpic.jpg under persistentDataPath,
    /// replacing any earlier file.
    /// </summary>
    void LoadOrSavePicture(Texture2D tex, bool needToSave)
    {
        Sprite spriteFB = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f));
        GameSetting.AvataMe = spriteFB;
        if (AvatarFB.instance)
        {
            AvatarFB.instance.avatar.sprite = spriteFB;
        }
        if (needToSave)
        {
            var bytes = tex.EncodeToJPG();
            File.WriteAllBytes(GetPath(FILE_NAME), bytes);
        }
    }

    string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    /// <summary>
    /// Stores the Graph "name" field in the static namePlayer only when the request succeeds;
    /// otherwise the previous value stays.
    /// </summary>
    void LoadPlayerName()
    {
        FB.API(getNameString, HttpMethod.GET, delegate (IGraphResult result)
        {
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                namePlayer = result.ResultDictionary["name"] as string;
            }
        });
    }

   
}
