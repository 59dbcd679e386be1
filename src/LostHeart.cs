/*
 * Runs the out-of-hearts popup. On enable the panel pops in over a darkening backdrop. BackMap
 * charges a heart and leaves for scene 2; on level 0 it records a lost endless run instead.
 * BuyHeart trades 5 gems for 5 hearts, and the close methods shrink the popup and destroy it. Its
 * DOTween animations ignore Time.timeScale, so they play while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class LostHeart : MonoBehaviour
{
    public Image imgBlack;

    private void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;

        imgBlack.gameObject.SetActive(true);
        // The backdrop starts fully transparent and fades to fadeAmount only after the first scale
        // step.
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);

        // SetUpdate(true) runs the tween on unscaled time, so it animates even with Time.timeScale
        // at 0.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);

            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
    }

    public void BackMap()
    {
        Time.timeScale = 1;
        if (GameSetting.Num_Levels == 0) {
            PlayerPrefs.SetInt("LostEndlessLV",1);
            GameConstan.LostEndlessLV = true;
        }
        else {
            TimerHeart.Sub_1Heart();
            // The heart animation is requested only when infinite hearts are not active.
            HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
        }
        // A missing Levels key is first written as 1; both branches then request scene 2.
        if (!PlayerPrefs.HasKey("Levels")) {
            PlayerPrefs.SetInt("Levels",1);
            GameSetting.Num_Levels = 1;
            loadingDay(transform.root, 0, 2);
        }
        else {
            loadingDay(transform.root, 0, 2);
        }

        SoundManager.instance.SoundButtonClick();

        // These run right after the load request; Num_Levels may have just been set to 1 above.
        LoadData.levelScroll = GameSetting.Num_Levels;
        GameLost.isGameLost = true;
    }

    public void ClosedPopUp()
    {
		if (PauseGameControll.inPauseGame) {
            Time.timeScale = 1;
            PauseGameControll.inPauseGame = false;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        BackgroudMusic.Intance.PlayMusic();

        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });

        SoundManager.instance.SoundButtonClosed();
    }

    public void ClosedPopUpBuyHeart()
    {
        BackgroudMusic.Intance.PlayMusic();

        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });

        SoundManager.instance.SoundButtonClosed();
    }

    public void BuyHeart()
    {
        // Five gems buy five hearts. With fewer gems, the purchase prompt opens and the popup is
        // destroyed at once, without its closing animation.
        if (GameConstan.GetGem() >= 5)
        {
            GameConstan.AddGem(-5, true);
            UnityAnalyticsManager.Whisk_spending(-5);
            GameConstan.AddHeart(5);
            
            imgBlack.gameObject.SetActive(false);
            transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
            {
                Destroy(gameObject);
            }); 
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
            Destroy(gameObject);
        }
    }

    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject LoadPG = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        LoadPG.transform.parent = GameObject.Find("Canvas").transform;

        LoadPG.transform.localPosition = Vector3.zero;
        LoadPG.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(time);

        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        LoadPG.GetComponentInChildren<LoadingAnimation>().async = async;

        while (!async.isDone)
            yield return null;
    }

    /// <summary>
    /// Only nextScene is used; the transform and timeAnimation arguments are ignored.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);
    }

    public void gemPopupShow()
    {
        GameConstan.gemChoose = true;
        GameSetting.ShopShow();
    }
}
