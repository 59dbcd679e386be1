/*
 * Runs the upgrade screen. It publishes itself through the static intance, sets up scene state in
 * Start, and half a second later marks one recommended product upgrade for the player's level
 * band. The bands (below 16, 41, 71, 101, 131, 161, 191, 221, and the rest) select both the
 * DragProductUpgrade array that updateRecomentShow scans and the scene that LoadSceneDecorate
 * opens. BackMap, BackMapNormal and LoadSceneDecorate all change scene through loadingDay, which
 * hands the scene index to GameSupportUI. The class also pauses and resumes the background music
 * and opens the shop prefab under the Canvas object.
 */
using System.Collections;
using System.Collections.Generic;
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeManage : MonoBehaviour
{
    /// <summary>
    /// Background music source. Start sets its volume from SettingSoundMusic.volumMusic, and the
    /// two sound methods pause and resume it.
    /// </summary>
    public AudioSource audio;
    public GameObject canvas;
    //----------------- list product
    public DragProductUpgrade[] productUpgrade;
    /// <summary>
    /// Each array serves one level band in updateRecomentShow. The numeric suffixes do not follow
    /// band order: productUpgrade8 serves levels 16 to 40, and productUpgrade1 serves 41 to 70.
    /// </summary>
    public DragProductUpgrade1[] productUpgrade1;
    public DragProductUpgrade2[] productUpgrade2;
    public DragProductUpgrade4[] productUpgrade4;
    public DragProductUpgrade5[] productUpgrade5;
    public DragProductUpgrade6[] productUpgrade6;
    public DragProductUpgrade7[] productUpgrade7;
    public DragProductUpgrade8[] productUpgrade8;
    public DragProductUpgrade9[] productUpgrade9;
    //-----------------
    public static UpgradeManage intance;
    public GameObject PopupInfo;
    public GameObject btnDecorate;
    public List<int> listIndexRecoment = new List<int>();
    /// <summary>
    /// A static flag shared beyond this class; Start clears it each time the screen loads.
    /// </summary>
    public static bool isEffectUpgrade;
    void Awake()
    {
        // Set in Awake so that other objects' Start methods can reach this instance. A later
        // UpgradeManage replaces it.
        intance = this;
    }

    // Use this for initialization
    void Start()
    {
        isEffectUpgrade = false;
        DataManager.OnUnlockBackKey();
        GameData.gameState = GameState.START;
        // From here on only a single touch is reported, until some other code turns multi-touch
        // back on.
        Input.multiTouchEnabled = false;
        audio.volume = SettingSoundMusic.volumMusic;
        // Called by name, so renaming updateRecomentShow stops the recommendation without any
        // compile error. It runs 0.5 s later, after the objects present at load have started.
        Invoke("updateRecomentShow", 0.5f);
        GameSetting.inGamePlay = false;

        // The Decorate button appears only once the saved Levels value reaches 7. A missing key
        // reads as 0 and keeps it hidden.
        if (PlayerPrefs.GetInt("Levels") >= 7)
        {
            btnDecorate.SetActive(true);
        }
        else
        {
            btnDecorate.SetActive(false);
        }

        // GetComponentsInChildren returns this object first and then its active descendants in
        // hierarchy order. So childs[i-1] is the transform listed just before each btnAddGem, and
        // its Button component is removed so it stops taking clicks.
        Transform[] childs = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            // Logs every listed transform's name together with its index, on each load.
            Debug.Log("进入+" + childs[i].name + i);
            if (childs[i].name == "btnAddGem")
            {
             
                childs[i].gameObject.SetActive(false);
                Destroy(childs[i-1].GetComponent<Button>());
            }
        }
    }

    /// <summary>
    /// Returns to scene 2 with CheckShowLv set; BackMapNormal does the same with it cleared. When
    /// the screen was not reached from the map scene, Num_Levels is refreshed from the saved Levels
    /// value.
    /// </summary>
    public void BackMap()
    {
        GameSetting.CheckShowLv = true;
        SoundManager.instance.SoundButtonClick();
        // Only the scene index 2 matters here, because loadingDay does not read its first two
        // arguments.
        loadingDay(this.transform.root, 0, 2);
        if (!LoadData.fromMapScene)
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
        }
    }

    public void BackMapNormal()
    {
        GameSetting.CheckShowLv = false;
        SoundManager.instance.SoundButtonClick();
        loadingDay(this.transform.root, 0, 2);
        if (!LoadData.fromMapScene)
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
        }
    }

    /// <summary>
    /// Sets isDecorate and opens the decorate scene for the current band. The scene index rises in
    /// steps of 2, from 3 up to 19. For example, Num_Levels 100 is below 101, so both pan counts
    /// are set to 2 and scene 9 loads; levels of 221 and above load scene 19.
    /// </summary>
    public void LoadSceneDecorate()
    {

        GameSetting.isDecorate = true;
        SoundManager.instance.SoundButtonClick();
        if (GameSetting.Num_Levels < 16)
        { 
            loadingDay(this.transform.root, 0, 3);
        }
        else if (GameSetting.Num_Levels < 41)
        {
            loadingDay(this.transform.root, 0, 5);
        }
        else if (GameSetting.Num_Levels < 71)
        {
            loadingDay(this.transform.root, 0, 7);

        }
        else if (GameSetting.Num_Levels < 101)
        {
            // Only the 71–100 band sets the round and square pan counts before loading. The other
            // bands leave them unchanged.
            GameSetting.Round_Pan_Num = 2;
            GameSetting.Square_Pan_Num = 2;
            loadingDay(this.transform.root, 0, 9);
        }
        else if (GameSetting.Num_Levels < 131)
        {
            loadingDay(this.transform.root, 0, 11);

        }
        else if (GameSetting.Num_Levels < 161)
        {
            loadingDay(this.transform.root, 0, 13);

        }
        else if (GameSetting.Num_Levels < 191)
        {
            loadingDay(this.transform.root, 0, 15);

        }
        else if (GameSetting.Num_Levels < 221)
        {
            loadingDay(this.transform.root, 0, 17);

        }
        else
        {
            loadingDay(this.transform.root, 0, 19);

        }

    }

    /// <summary>
    /// Coroutine that shows the loading prefab under the object named Canvas and waits time
    /// seconds. It then starts an asynchronous load of idScene, gives the operation to
    /// LoadingAnimation, and yields each frame until the load is done. If the Canvas object or the
    /// prefab is missing, it throws before any load starts.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {

        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        // Parented first, so the zero position and unit scale that follow are relative to the
        // Canvas.
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }

    }

    /// <summary>
    /// Only nextScene is forwarded to GameSupportUI.OnLoadNextScene. transform and timeAnimation
    /// are accepted but not read, so the scene change is whatever OnLoadNextScene does.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);
    }

    /// <summary>
    /// Picks one product in the current band's array to mark as recommended, then calls
    /// PlayerGameData.UpDataToCloud. A product qualifies when its indexRecoment is above 0, it is
    /// unlocked and its iconBest object is inactive. Among the qualifying products, the lowest
    /// indexRecoment wins, and ties go to the earliest. Each band repeats the same three steps on
    /// its own array.
    /// </summary>
    public void updateRecomentShow()
    {
        // Stays 0 when no product qualifies; the final test then looks at element 0 using only
        // indexRecoment and iconBest. Element i is always read, so the band's array must be
        // non-empty.
        int i = 0;
        if (GameSetting.Num_Levels < 16)
        {

            // The first pass seeds i with the first qualifying product, so the comparison below
            // starts from a real candidate rather than from element 0.
            for (int j = 0; j < productUpgrade.Length; j++)
            {
                if (productUpgrade[j].indexRecoment > 0 && productUpgrade[j].unlock && !productUpgrade[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            // The second pass keeps a strictly lower indexRecoment. Example: values 0, 3, 1, 2,
            // all unlocked and with no iconBest. The first pass stops at index 1 (value 3). The
            // second moves to index 2 (value 1) and keeps it, because 2 is not below 1.
            for (int j = 0; j < productUpgrade.Length; j++)
            {
                if (productUpgrade[j].indexRecoment < productUpgrade[i].indexRecoment && productUpgrade[j].indexRecoment > 0 && productUpgrade[j].unlock && !productUpgrade[j].iconBest.active)
                {
                    i = j;
                }
            }


            // Shows the recommend marker, switches both price backgrounds to the shared
            // sprRecoment sprite, and lets the product update its own state.
            if (productUpgrade[i].indexRecoment > 0 && !productUpgrade[i].iconBest.active)
            {
                productUpgrade[i].recoment.SetActive(true);

                // The backgrounds are reached through each text's parent, so txtPrice and
                // txtPriceCoin must sit directly under an Image.
                productUpgrade[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 41)
        {
            // Levels 16 to 40 run the same steps on productUpgrade8.
            for (int j = 0; j < productUpgrade8.Length; j++)
            {
                if (productUpgrade8[j].indexRecoment > 0 && productUpgrade8[j].unlock && !productUpgrade8[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade8.Length; j++)
            {
                if (productUpgrade8[j].indexRecoment < productUpgrade8[i].indexRecoment && productUpgrade8[j].indexRecoment > 0 && productUpgrade8[j].unlock && !productUpgrade8[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade8[i].indexRecoment > 0 && !productUpgrade8[i].iconBest.active)
            {
                productUpgrade8[i].recoment.SetActive(true);
                productUpgrade8[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade8[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade8[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 71)
        {
            // Levels 41 to 70 use productUpgrade1.
            for (int j = 0; j < productUpgrade1.Length; j++)
            {
                if (productUpgrade1[j].indexRecoment > 0 && productUpgrade1[j].unlock && !productUpgrade1[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade1.Length; j++)
            {
                if (productUpgrade1[j].indexRecoment < productUpgrade1[i].indexRecoment && productUpgrade1[j].indexRecoment > 0 && productUpgrade1[j].unlock && !productUpgrade1[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade1[i].indexRecoment > 0 && !productUpgrade1[i].iconBest.active)
            {
                productUpgrade1[i].recoment.SetActive(true);
                productUpgrade1[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade1[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade1[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 101)
        {
            // Levels 71 to 100 use productUpgrade2.
            for (int j = 0; j < productUpgrade2.Length; j++)
            {
                if (productUpgrade2[j].indexRecoment > 0 && productUpgrade2[j].unlock && !productUpgrade2[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade2.Length; j++)
            {
                if (productUpgrade2[j].indexRecoment < productUpgrade2[i].indexRecoment && productUpgrade2[j].indexRecoment > 0 && productUpgrade2[j].unlock && !productUpgrade2[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade2[i].indexRecoment > 0 && !productUpgrade2[i].iconBest.active)
            {
                productUpgrade2[i].recoment.SetActive(true);
                productUpgrade2[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade2[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade2[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 131)
        {
            // Levels 101 to 130 use productUpgrade7.
            for (int j = 0; j < productUpgrade7.Length; j++)
            {
                if (productUpgrade7[j].indexRecoment > 0 && productUpgrade7[j].unlock && !productUpgrade7[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade7.Length; j++)
            {
                if (productUpgrade7[j].indexRecoment < productUpgrade7[i].indexRecoment && productUpgrade7[j].indexRecoment > 0 && productUpgrade7[j].unlock && !productUpgrade7[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade7[i].indexRecoment > 0 && !productUpgrade7[i].iconBest.active)
            {
                productUpgrade7[i].recoment.SetActive(true);
                productUpgrade7[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade7[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade7[i].SetStatusRecoment();
            }
        }
        else if (GameSetting.Num_Levels < 161)
        {
            // Levels 131 to 160 use productUpgrade4.
            for (int j = 0; j < productUpgrade4.Length; j++)
            {
                if (productUpgrade4[j].indexRecoment > 0 && productUpgrade4[j].unlock && !productUpgrade4[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade4.Length; j++)
            {
                if (productUpgrade4[j].indexRecoment < productUpgrade4[i].indexRecoment && productUpgrade4[j].indexRecoment > 0 && productUpgrade4[j].unlock && !productUpgrade4[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade4[i].indexRecoment > 0 && !productUpgrade4[i].iconBest.active)
            {
                productUpgrade4[i].recoment.SetActive(true);
                productUpgrade4[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade4[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade4[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 191)
        {
            // Levels 161 to 190 use productUpgrade6.
            for (int j = 0; j < productUpgrade6.Length; j++)
            {
                if (productUpgrade6[j].indexRecoment > 0 && productUpgrade6[j].unlock && !productUpgrade6[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade6.Length; j++)
            {
                if (productUpgrade6[j].indexRecoment < productUpgrade6[i].indexRecoment && productUpgrade6[j].indexRecoment > 0 && productUpgrade6[j].unlock && !productUpgrade6[j].iconBest.gameObject.active)
                {
                    i = j;
                }
            }


            if (productUpgrade6[i].indexRecoment > 0 && !productUpgrade6[i].iconBest.active)
            {
                productUpgrade6[i].recoment.SetActive(true);
                productUpgrade6[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade6[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade6[i].SetStatusRecoment();
            }
        }
        else
        if (GameSetting.Num_Levels < 221)
        {
            // Levels 191 to 220 use productUpgrade5.
            for (int j = 0; j < productUpgrade5.Length; j++)
            {
                if (productUpgrade5[j].indexRecoment > 0 && productUpgrade5[j].unlock && !productUpgrade5[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade5.Length; j++)
            {
                if (productUpgrade5[j].indexRecoment < productUpgrade5[i].indexRecoment && productUpgrade5[j].indexRecoment > 0 && productUpgrade5[j].unlock && !productUpgrade5[j].iconBest.active)
                {
                    i = j;
                }
            }


            if (productUpgrade5[i].indexRecoment > 0 && !productUpgrade5[i].iconBest.active)
            {
                productUpgrade5[i].recoment.SetActive(true);
                productUpgrade5[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade5[i].txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade5[i].SetStatusRecoment();
            }
        }
        else
        {
            // Levels 221 and above use productUpgrade9.
            for (int j = 0; j < productUpgrade9.Length; j++)
            {
                if (productUpgrade9[j].indexRecoment > 0 && productUpgrade9[j].unlock && !productUpgrade9[j].iconBest.active)
                {
                    i = j;
                    break;
                }
            }

            for (int j = 0; j < productUpgrade9.Length; j++)
            {
                if (productUpgrade9[j].indexRecoment < productUpgrade9[i].indexRecoment && productUpgrade9[j].indexRecoment > 0 && productUpgrade9[j].unlock && !productUpgrade9[j].iconBest.active)
                {
                    i = j;
                }
            }


            // In this band only the txtPrice background gets sprRecoment; the txtPriceCoin
            // background keeps its sprite.
            if (productUpgrade9[i].indexRecoment > 0 && !productUpgrade9[i].iconBest.active)
            {
                productUpgrade9[i].recoment.SetActive(true);
                productUpgrade9[i].txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
                productUpgrade9[i].SetStatusRecoment();
            }
        }
        // Runs after every band, including when no product was marked.
        PlayerGameData.UpDataToCloud();
    }
    public void OnPauseUpgradeBGSound()
    {
        // Pause keeps the playback position, so OnPlayUpgradeBGSound resumes from the same point.
        audio.Pause();
    }

    public void OnPlayUpgradeBGSound()
    {
        audio.UnPause();
    }
    public void ShowShopPopup()
    {
        // Loads the IAP screen prefab and places it under the object named Canvas, at its centre
        // and at zero scale.
        GameObject obj = Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen") as GameObject);

        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(0f, 0f, 0f);
    }
}
