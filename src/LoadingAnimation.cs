/*
 * Runs the loading screen for an asynchronous scene load. On enable it pauses the map music if a
 * MapController exists, picks a random localized tip, and plays one of five food Spine animations,
 * replaying it on a timer. A coroutine starts the bar at a random 10–20% and waits for `async`. It
 * then holds scene activation until loading reaches 0.9, tweens the bar to 99% over two seconds,
 * and only then lets the scene switch. Regaining application focus after loading reaches 0.9 also
 * allows activation.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingAnimation : MonoBehaviour
{
    public Text txtProgress;
    [SerializeField] private GameObject disk;
    [SerializeField] private GameObject levelScene;
    [SerializeField] private Text loadingTxt;
    public static GameObject gameObj;
    [SerializeField] private Image emptyProgressBar;
    public AsyncOperation async;
    private string[] txtProcess;
    private int numtext;
    public GameObject[] ListFood;
    [SerializeField] private SkeletonGraphic[] listSpineFood;
    private string[] listNameAnim;
    private float timeAnimSpine;
    private int rand;

    private void OnEnable()
    {
        if (MapController.instance)
            MapController.instance.PauseMusic();

        // Animation names line up by index with ListFood and listSpineFood, since the same `rand`
        // index reads all three, so each of those arrays needs at least five entries.
        listNameAnim = new string[5]
        {
            "Fish3-7",
            "Burger_3_6",
            "Lobter3-7",
            "2",
            "16"
        };
        // Runs before InitTip, which fetches every tip through LocalizationText.
        LocalizationText.GetLanguage();
        InitTip();
        StartCoroutine(OnLoadingAnimation());
        // Must follow InitTip, because it indexes txtProcess, which is null until InitTip fills
        // it.
        SetTextForProcess();
        // The integer Random.Range excludes its upper bound, so `rand` is 0 to 4.
        rand = Random.Range(0, 5);

        ListFood[rand].SetActive(true);
        listSpineFood[rand].Initialize(true);

        // Reads the length of the animation on track 0 after Initialize. Repeating every duration
        // + 1 s leaves a one-second pause between plays: a 2.5 s clip restarts at 0 s, 3.5 s, 7 s,
        // and so on.
        timeAnimSpine = listSpineFood[rand].AnimationState.GetCurrent(0).Animation.Duration;
        InvokeRepeating(nameof(RepeatAnimSpine), 0f, timeAnimSpine + 1f);
    }

    private void OnDestroy()
    {
        async = null;
    }

    private void RepeatAnimSpine()
    {
        // Sets the matching name as the starting animation and reinitializes, which restarts the
        // clip from its first frame.
        listSpineFood[rand].startingAnimation = listNameAnim[rand];
        listSpineFood[rand].Initialize(true);
    }

    private IEnumerator OnLoadingAnimation()
    {
        DataManager.OnLockBackKey();

        // fillAmount runs from 0 to 1. A start of 0.157 shows "15%" because the cast truncates.
        emptyProgressBar.fillAmount = Random.Range(0.1f, 0.2f);
        txtProgress.text = ((int) (emptyProgressBar.fillAmount * 100)) + "%";

        // Async is assigned from outside; the wait holds until it exists.
        yield return new WaitUntil(() => async != null);

        // With activation held back, the scene cannot switch before the bar animation has
        // finished.
        async.allowSceneActivation = false;

        // Loading then reaches 0.9, where Unity stops while activation is not allowed.
        yield return new WaitUntil(() => async.progress >= 0.9f);

        // Animates the fill to 0.99 over 2 s and refreshes the percentage on every tween update,
        // so the text tops out at 99%. On completion it stops the Spine replay and releases the
        // scene.
        emptyProgressBar.DOFillAmount(0.99f, 2f).OnUpdate(() => { txtProgress.text = ((int) (emptyProgressBar.fillAmount * 100)) + "%"; }).OnComplete(() =>
        {
            CancelInvoke(nameof(RepeatAnimSpine));
            async.allowSceneActivation = true;
        });
    }

    private void OnApplicationFocus(bool isFocus)
    {
        // When focus returns after loading has reached 0.9, activation is allowed at once, even if
        // the bar tween is still running.
        if (isFocus && async != null)
            if (async.progress >= 0.9f)
                async.allowSceneActivation = true;
    }

    private void SetTextForProcess()
    {
        // The upper bound is exclusive, so any of the tips can be picked.
        numtext = Random.Range(0, txtProcess.Length);
        loadingTxt.text = txtProcess[numtext];
    }

    private void InitTip()
    {
        // Twenty-nine tips, keyed TipText2 through TipText30.
        txtProcess = new string[]
        {
            LocalizationText.GetText("TipText2"),
            LocalizationText.GetText("TipText3"),
            LocalizationText.GetText("TipText4"),
            LocalizationText.GetText("TipText5"),
            LocalizationText.GetText("TipText6"),
            LocalizationText.GetText("TipText7"),
            LocalizationText.GetText("TipText8"),
            LocalizationText.GetText("TipText9"),
            LocalizationText.GetText("TipText10"),
            LocalizationText.GetText("TipText11"),
            LocalizationText.GetText("TipText12"),
            LocalizationText.GetText("TipText13"),
            LocalizationText.GetText("TipText14"),
            LocalizationText.GetText("TipText15"),
            LocalizationText.GetText("TipText16"),
            LocalizationText.GetText("TipText17"),
            LocalizationText.GetText("TipText18"),
            LocalizationText.GetText("TipText19"),
            LocalizationText.GetText("TipText20"),
            LocalizationText.GetText("TipText21"),
            LocalizationText.GetText("TipText22"),
            LocalizationText.GetText("TipText23"),
            LocalizationText.GetText("TipText24"),
            LocalizationText.GetText("TipText25"),
            LocalizationText.GetText("TipText26"),
            LocalizationText.GetText("TipText27"),
            LocalizationText.GetText("TipText28"),
            LocalizationText.GetText("TipText29"),
            LocalizationText.GetText("TipText30"),
        };
    }
}
