/*
 * Runs the confirmation panel for leaving an endless run, which pops in over a fading overlay on
 * unscaled time. Confirming restores normal time, removes the customer, opens EndlessManager's
 * finish popup and destroys the panel. Closing resumes play and music, then shrinks the panel and
 * destroys it.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class QuitEndless : MonoBehaviour
{
    [SerializeField]
    private Image imgBlack;
    void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                .SetEase(Ease.OutExpo)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                    imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
                });
    }
    void Start()
    {
        Debug.Log("退出界面");

    }
    public void ClickBtnOke()
    {

        // Any pause has stopped time, so this restores it before the finish popup and its tweens
        // run.
        Time.timeScale = 1;
        GameManage.instance.RemoveCustomer();
        EndlessManager.instance.ShowPopupFinish();
        Destroy(gameObject);
    }

    public void ClickClose()
    {
        // Time, the pause flag and the playing state are restored here only when PauseGameControll
        // reports a pause.
        if (PauseGameControll.inPauseGame)
        {
            Time.timeScale = 1;
            PauseGameControll.inPauseGame = false;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose)
        .SetUpdate(true)
        .OnComplete(() =>
        {
            Destroy(gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
