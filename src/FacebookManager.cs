/*
 * Shows a Facebook score leaderboard and caches it on disk. Scores come from the Graph API, or
 * from a JSON file plus one PNG per avatar under persistentDataPath. OnEnable shows the list
 * already in fbList. Otherwise, if the user is logged in, it requests the scores, the user's name
 * and the user's picture; LoginCallback makes the same three requests after LoginFB.
 * GetFriendScoreCallBack stores the returned list and calls loadFacebookListUI, which builds one
 * row per entry and fetches any avatars it lacks. The static myID, set from the /me response or
 * restored from PlayerPrefs, marks the player's own row and is required by postMyScore. Cached
 * data only appears if loadCacheFB fills fbList before OnEnable runs.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{

    /// <summary>
    /// Inserted into the "/{AppID}/scores" request path used by OnEnable and LoginCallback.
    /// </summary>
    private static string AppID = "YOUR_FACEBOOK_APP_ID";
    /// <summary>
    /// Static, so it is shared by all instances and by the static postMyScore. It stays null until
    /// GetNameCallback or loadCacheFB sets it.
    /// </summary>
    private static string myID;

    [SerializeField]
    GameObject scrollView;
    [SerializeField]
    GameObject btn_FB;
    [SerializeField]
    Text my_Coin;
    [SerializeField]
    Text my_Name;
    [SerializeField]
    Image my_Ava;

    /// <summary>
    /// Each entry is a dictionary holding "score" and a "user" dictionary with "id" and "name";
    /// list order gives the rank. fbListAvatar is treated as matching it by index only when both
    /// lists have the same count.
    /// </summary>
    private List<object> fbList = new List<object>();
    private List<Texture2D> fbListAvatar = new List<Texture2D>();
    /// <summary>
    /// Together with extenFile this forms the cache file name under persistentDataPath, for example
    /// "facebookdata.fb".
    /// </summary>
    public string nameFile = "facebookdata";
    public string extenFile = ".fb";
    void Awake()
    {
        Debug.Log(Application.persistentDataPath + "/" + nameFile+extenFile);
    }

    public void cacheFB()
    {
        // With no score list nothing is written, so an earlier cache file is kept.
        if (fbList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < fbListAvatar.Count; i++)
        {
            // Avatars are written in index order, so the texture at index i in fbListAvatar
            // becomes ava{i}.png.
            File.WriteAllBytes(Application.persistentDataPath + "/ava"+i.ToString()+".png", fbListAvatar[i].EncodeToPNG());
        }
        Debug.Log(Application.persistentDataPath + "/Avatars/ava");
        // The list is saved with MiniJSON in the same List<object> shape that loadCacheFB reads
        // back.
        File.WriteAllText(Application.persistentDataPath + "/" + nameFile+extenFile, Json.Serialize(fbList));
    }

    public void loadCacheFB()
    {
        if (File.Exists(Application.persistentDataPath + "/" + nameFile+extenFile))
        {
            List<object> cached = Json.Deserialize(File.ReadAllText(Application.persistentDataPath + "/" + nameFile+extenFile)) as List<object>;
            // fbList is replaced only when the file's top-level JSON is an array; otherwise the
            // current list stays.
            if (cached != null)
            {
                fbList = cached;
            }
            for (int i = 0; i < fbList.Count; i++)
            {
                // The 1x1 size is only a starting point; LoadImage resizes the texture to the
                // PNG's dimensions.
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/ava"+ i.ToString()+".png"));
                fbListAvatar.Add(tex);
            }
            Debug.Log(fbListAvatar.Count);
        }
        else
        {
            Debug.Log("empty cache");
        }
        // Restoring the id lets postMyScore and the own-row match work before a new /me request
        // returns.
        if (PlayerPrefs.HasKey("playerID"))
        {
            myID = PlayerPrefs.GetString("playerID");
        }
    }

    void OnApplicationQuit()
    {
    }
    public static void postMyScore(int score)
    {
        // When the user is not logged in or the id is unknown, the score is dropped without any
        // message.
        if (FB.IsLoggedIn && myID != null)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("score", score.ToString());

            // The score is sent as the string form field "score"; the response is only logged.
            FB.API("/me/scores", HttpMethod.POST, (IGraphResult res) =>
            {
                Debug.Log(Utilities.ToJson(res.ResultDictionary));
            }, dic);
        }

    }
    private void OnEnable()
    {
        // A list that is already loaded takes priority, and no network requests are made in that
        // case.
        if (fbList.Count > 0)
        {           
            loadFacebookListUI();
        }else
        if (FB.IsLoggedIn)
        {
            btn_FB.SetActive(false);
            // The three requests are independent, and their callbacks may arrive in any order.
            FB.API("/" + AppID + "/scores", HttpMethod.GET, GetFriendScoreCallBack);
            FB.API("/me?fields=id,name", HttpMethod.GET, GetNameCallback);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, GetAvartarCallback);
        }
        else
        {
            btn_FB.SetActive(true);
        }
    }
    void loadFacebookListUI()
    {
        btn_FB.SetActive(false);
        scrollView.SetActive(true);
        Transform tran = scrollView.transform.GetChild(0);
        // If the content container already has rows, the list is not rebuilt. This keeps repeated
        // calls from OnEnable, InitCallback and the callbacks from adding duplicate rows.
        if (tran.childCount > 0)
        {
            return;
        }

        // The rank also serves as the avatar index rank-1; for example, the third entry has rank 3
        // and uses fbListAvatar[2].
        int rank = 1;
        foreach (object result in fbList)
        {
            var child = GameObject.Instantiate(Resources.Load("Friends")) as GameObject;
            child.transform.SetParent(tran);
            child.transform.localScale = Vector3.one;
            Text rankPosition = child.transform.Find("Image/rank").GetComponent<Text>();
            rankPosition.text = rank.ToString();

            var score = (Dictionary<string, object>)result;
            Text coin = child.transform.Find("coin").GetComponent<Text>();
            coin.text = score["score"].ToString();

            var user = (Dictionary<string, object>)score["user"];
            Text playerName = child.transform.Find("name").GetComponent<Text>();
            string userName = user["name"].ToString();
            // Names are cut to at most five characters, so "Alexander" shows as "Alexa", while
            // shorter names stay whole.
            playerName.text = userName.Substring(0, Mathf.Min(5, userName.Length));
            // Cached textures are used only when there is one per entry; otherwise every row
            // requests its own picture.
            if (fbListAvatar.Count == fbList.Count)
            {
                // The 128x128 rect matches the picture size requested from the API.
                child.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(fbListAvatar[rank - 1], new Rect(0, 0, 128, 128), new Vector2());
                if (user["id"].ToString() == myID)
                {
                    my_Ava.sprite = Sprite.Create(fbListAvatar[rank - 1], new Rect(0, 0, 128, 128), new Vector2());
                }
            }
            else
            {
                FB.API("/" + user["id"] + "/picture?type=square&height=128&width=128", HttpMethod.GET, (IGraphResult grap) =>
                {
                    if (grap.Error == null)
                    {
                        child.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(grap.Texture, new Rect(0, 0, 128, 128), new Vector2());
                        fbListAvatar.Add(grap.Texture);
                        // Once one texture per entry has arrived, cacheFB writes the list and the
                        // avatars to disk.
                        if (fbListAvatar.Count == fbList.Count)
                        {
                            cacheFB();
                        }
                    }
                });
            }


            // The own row's score and full, untruncated name are copied into the header texts.
            if (user["id"].ToString() == myID)
            {
                my_Coin.text = score["score"].ToString();
                my_Name.text = user["name"].ToString();
            }
            rank++;
           
        }
    }
    void GetFriendScoreCallBack(IResult res)
    {
        if (res.Error == null)
        {
            IDictionary<string, object> dict = res.ResultDictionary;
            // The response's "data" array becomes fbList, and its order sets the ranks shown by
            // loadFacebookListUI.
            fbList = (List<object>)dict["data"];
            loadFacebookListUI();
        }
        else
        {
            Debug.Log(res.Error);
        }
    }

    void InitCallback()
    {
        Debug.Log("FB up running");
        if (fbList.Count > 0)
        {
            loadFacebookListUI();
        }
    }
    public void LoginFB()
    {
        // Nothing happens if the SDK is not initialised yet.
        if (FB.IsInitialized)
        {
            var permissions = new List<string>() { "publish_actions" };
            FB.LogInWithPublishPermissions(permissions, this.LoginCallback);
        }
    }
    void LoginCallback(IResult res)
    {
        if (res.Error == null)
        {
            Debug.Log("FB Logged in");
            FB.API("/me?fields=id,name", HttpMethod.GET, GetNameCallback);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, GetAvartarCallback);
            btn_FB.SetActive(false);
            FB.API("/" + AppID + "/scores", HttpMethod.GET, GetFriendScoreCallBack);
        }
        else
        {
            Debug.Log(res.Error);
        }
    }
    void GetNameCallback(IResult res)
    {
        if (res.Error == null)
        {
            Debug.Log(Utilities.ToJson(res.ResultDictionary));
            string userName = res.ResultDictionary["name"].ToString();
            my_Name.text = userName.Substring(0, Mathf.Min(5, userName.Length));
            myID = res.ResultDictionary["id"].ToString();
            // The id is stored under "playerID" so loadCacheFB can restore it in a later session.
            PlayerPrefs.SetString("playerID", myID);
        }
        else
        {
            Debug.Log(res.Error);
        }
    }
    void GetAvartarCallback(IGraphResult res)
    {
        if (res.Error == null)
        {
            // The header avatar shown here may be replaced when loadFacebookListUI finds the
            // player's own row in the cache.
            my_Ava.sprite = Sprite.Create(res.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
        else
        {
            Debug.Log(res.Error);
        }
    }
}
