/*
 * Runs the pause popup. Enabling it marks the game paused, pauses music and pops its buttons in
 * with DOTween tweens set to ignore Time.timeScale. Each handler leaves the pause in its own way:
 * ContinusGame resumes and applies boosts picked while paused, and ResetGame reloads the current
 * level's scene. ClickBackMap drops those boosts and opens a lost-heart or quit-endless prompt,
 * while BackWorldMap takes a heart and hands scene 2 to the loader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseGameControll : MonoBehaviour {
    public Text titleLevel;
    public static bool inPauseGame;
    [SerializeField]
    GameObject btnReset;

    [SerializeField]
    GameObject btnToMap;

    [SerializeField]
    GameObject btnResume;
    public Image imgBlack;

    /// <summary>
    /// Runs on every activation, so the pause state, the music pause and the button animation
    /// repeat each time the popup opens, not only the first time.
    /// </summary>
    void OnEnable()
    {//when we press PauseButton
        GameSetting._gameState = GameSetting.GameState.isPause;
        transform.localScale = Vector3.one;
        BackgroudMusic.Intance.PauseMusic();
        // Buttons start at zero scale so ShowButton can grow them from nothing; without this, a
        // reopened popup would show them at their last scale.
        btnToMap.transform.localScale = Vector3.zero;
        btnResume.transform.localScale = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        ShowButton();
		inPauseGame = true;
    }

    void Start()
    {
        ShowInterstitialScript.instance.LoadInterstitial();
    }

    public void ContinusGame()
    {// click "Tiep tuc choi" > go on the game
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        // SetUpdate(true) runs the shrink on unscaled time. The popup is deactivated only in
        // OnComplete, so the shrink is seen before it disappears.
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(()=> {
            gameObject.SetActive(false);
        });//zoom out the popup
        SoundManager.instance.SoundButtonClick();
        // Boosts chosen on the pause screen take effect only here, on resume; ClickBackMap clears
        // the same flags without applying them.
        if (NotFireBoost.isUsedFromPause)
        {
            GameManage.instance.UseBoostNotFire();
        }
        if(BoostDoubleCoin.isUsedFromPause)
        {
            GameManage.instance.UseBoostDoubleCoin();
        }
        if(BoostFastCook.isUsedFromPause)
        {
            GameManage.instance.UseBoostFastCook();
        }
    }

    /// <summary>
    /// Level ranges map to the restaurants' scenes: 1-15, 16-40, 41-70, 71-100, 101-130, 131-160,
    /// 161-190, 191-220 and 221-250. For example, level 40 loads level16to40 and level 41 loads
    /// level41to70.
    /// </summary>
    public void ResetGame()
    {// click "Choi lai" > to reset the game
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
        // The level number is left unchanged, so the same level is replayed; its gameplay info is
        // loaded before the scene load is requested.
        LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
        // Each test is an exclusive upper bound and the first match wins. For example, level 190
        // fails < 161, passes < 191 and loads level161to200.
        if (GameSetting.Num_Levels < 16)
        {
            SceneManager.LoadScene((int)EnumScene.level1to15);
        }
        else if (GameSetting.Num_Levels < 41)
        {
            SceneManager.LoadScene((int)EnumScene.level16to40);
        }
        else if (GameSetting.Num_Levels < 71)
        {
            SceneManager.LoadScene((int)EnumScene.level41to70);
        }
        else if (GameSetting.Num_Levels < 101)
        {
            SceneManager.LoadScene((int)EnumScene.level71to100);
        }
        else if (GameSetting.Num_Levels < 131)
        {
            SceneManager.LoadScene((int)EnumScene.level101to130);
        }
        else if (GameSetting.Num_Levels < 161)
        {
            SceneManager.LoadScene((int)EnumScene.level131to160);
        }
        else if (GameSetting.Num_Levels < 191)
        {
            SceneManager.LoadScene((int)EnumScene.level161to200);
        }
        else if (GameSetting.Num_Levels < 221)
        {
            SceneManager.LoadScene((int)EnumScene.level191to220);
        }
        else
        {
            SceneManager.LoadScene((int)EnumScene.level221to250);
        }

        // SceneManager.LoadScene completes on the next frame, so the click sound and the boost
        // resets below still run, and the restarted level begins with no boost active.
        SoundManager.instance.SoundButtonClick();
        if (GameConstan.notFire)
        {
            GameConstan.notFire = false;
        }
        if (GameConstan.doubleCoin)
        {
            GameConstan.doubleCoin = false;
        }
        if (GameConstan.fastCooking)
        {
            GameConstan.fastCooking = false;
        }

    }

    public void BackWorldMap()
    {// click "muc luc" > to Hide all items and show the map 
        Time.timeScale = 1f;
        // Leaving to the map this way costs one heart; the heart animation flag is set only when
        // hearts are not infinite.
        TimerHeart.Sub_1Heart();
        HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
        // With no saved progress, level 1 is stored first; either way Num_Levels holds the saved
        // level before scene 2 is loaded.
        if (!PlayerPrefs.HasKey("Levels"))
        {
            PlayerPrefs.SetInt("Levels", 1);
            GameSetting.Num_Levels = 1;
            loadingDay(transform.root, 0, 2);
        }
        else
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
            loadingDay(transform.root, 0, 2);
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Hides the popup at once, without a tween, and leaves the next choice to a prompt: the
    /// lost-heart one in normal levels, the quit-endless one in endless mode.
    /// </summary>
    public void ClickBackMap()
    {
        gameObject.SetActive(false);
        transform.localScale = Vector3.zero;
        if(!GameSetting.isEndlessLv)
        {
            GameSetting.ShowLostHeart();
        }
        else
        {
            // show popup quit endless
            EndlessManager.instance.ShowPopupQuitEndless();
        }
        SoundManager.instance.SoundButtonClick();
        // For each boost picked while paused, both the pause flag and the active GameConstan flag
        // are cleared, so ContinusGame cannot apply it later.
        if(NotFireBoost.isUsedFromPause)
        {
            NotFireBoost.isUsedFromPause = false;
            GameConstan.notFire = false;
        }
        if(BoostDoubleCoin.isUsedFromPause)
        {
            BoostDoubleCoin.isUsedFromPause = false;
            GameConstan.doubleCoin = false;
        }
        if(BoostFastCook.isUsedFromPause)
        {
            BoostFastCook.isUsedFromPause = false;
            GameConstan.fastCooking = false;
        }
    }

    /// <summary>
    /// Shows the loading prefab under the object named Canvas and waits time seconds of scaled
    /// time. It then loads idScene asynchronously, gives the operation to the prefab's
    /// LoadingAnimation and yields each frame until the load is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene) {
        GameObject obj = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);

        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        obj.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }

    /// <summary>
    /// Each button pops to startScale with an OutBack overshoot, then settles to realScale;
    /// SetUpdate(true) keeps these tweens running while paused. ShowAds runs after the map button's
    /// first tween ends.
    /// </summary>
    void ShowButton()
    {// run animation on main circle on popup
        btnResume.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack)
            .OnComplete(()=>
            {
                btnResume.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            });
        btnToMap.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                btnToMap.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
                ShowAds();
            });
    }

    void ShowAds()
    {
        string value = PlayerPrefs.GetString("AdsOnPause");
        if (value == "ON")
        {
        }
    }
}
