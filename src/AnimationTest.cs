/*
 * Plays a pop-in, an idle wobble and press feedback on the GameObject's scale, using LeanTween
 * chains linked by setOnComplete callbacks. Enabling sets the scale to zero and, 0.4 s later, runs
 * a squash-and-stretch intro that ends in a wobble that repeats on its own. Pressing pauses the
 * object's tweens and squeezes it to 0.88, where it stays. A click bounces it back to 1 and
 * restarts the wobble. Release only clears isTap, which gates the enter and exit handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationTest : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private bool isTap;

    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
        // Invoke finds the method by its name string, so the string must match AnimationRun; until
        // the delay passes, the object stays at scale zero.
        Invoke("AnimationRun", 0.4f);
    }
    void Start()
    {

    }

    /// <summary>
    /// The intro steps take 0.36 s in total (0.15 + 0.07 × 3) and end at scale 1 before the idle
    /// loop starts.
    /// </summary>
    void AnimationRun()
    {
        LeanTween.scale(gameObject, new Vector3(1.05f, 0.8f, 1), 0.15f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.9f, 1.05f, 1), 0.07f).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, new Vector3(1.05f, 0.9f, 1), 0.07f).setOnComplete(() =>
                {
                    LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.07f).setOnComplete(() =>
                    {
                        RunDotween();
                    });
                });

            });
        });
    }
    /// <summary>
    /// Idle loop with a 1.2 s cycle between 0.98×1.03 and 1.02×0.98; its last callback calls the
    /// method again.
    /// </summary>
    void RunDotween()
    {
        LeanTween.scale(gameObject, new Vector2(0.98f, 1.03f), 0.6f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector2(1.02f, 0.98f), 0.6f).setOnComplete(() =>
            {
                RunDotween();
            });
        });
    }
    public void OnPointerEnter(PointerEventData data)
    {
        if (!isTap)
            return;
        Debug.LogError("OnPointerEnter event");
        transform.localScale = Vector3.one;
        // pause suspends the LeanTween tweens on this object rather than cancelling them, so the
        // idle loop's current step stays paused while the new tweens run.
        LeanTween.pause(gameObject);
        // Ends at 0.88 with an empty callback, so nothing more happens until exit or click starts
        // a bounce.
        LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 1), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1), 0.05f).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, new Vector3(0.88f, 0.88f, 1), 0.05f).setOnComplete(() =>
                {
                });

            });
        });

    }

    public void OnPointerExit(PointerEventData data)
    {
        if (!isTap)
            return;

        // DOTween.Clear kills every DOTween tween in the application, not only tweens on this
        // object, and resets DOTween's internal state.
        DG.Tweening.DOTween.Clear();
        LeanTween.pause(gameObject);
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.98f, 0.98f, 1), 0.05f).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.05f).setOnComplete(() =>
                {
                    LeanTween.scale(gameObject, new Vector3(0.98f, 0.98f, 1), 0.05f).setOnComplete(() =>
                    {
                        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.05f).setOnComplete(() =>
                        {
                            RunDotween();
                        });
                    });
                });
            });
        });

    }
    public void OnPointerDown(PointerEventData data)
    {
        Debug.LogError("OnPointerDown called.");
        isTap = true;
        transform.localScale = Vector3.one;
        DG.Tweening.DOTween.Clear();
        LeanTween.pause(gameObject);
        // Squeezes to 0.85 and then 0.88 over 0.15 s, and holds there.
        LeanTween.scale(gameObject, new Vector3(0.85f, 0.85f, 1), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.88f, 0.88f, 1), 0.05f).setOnComplete(() =>
            {
            });
        });
    }

    public void OnPointerUp(PointerEventData data)
    {
        Debug.LogError("OnPointerUp called.");
        // Release only clears the flag. The pressed scale stays until OnPointerClick, which the
        // EventSystem sends after pointer up when the pointer is released over the object it
        // pressed.
        isTap = false;
    }
    public void OnPointerClick(PointerEventData pointerEventData)
    {
        Debug.LogError(" Game Object Clicked!");
        LeanTween.pause(gameObject);
        // Five-step bounce of 0.3 s (0.1 + 0.05 × 4) ending at 1, after which the idle loop
        // restarts.
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, new Vector3(0.98f, 0.98f, 1), 0.05f).setOnComplete(() =>
            {
                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.05f).setOnComplete(() =>
                {
                    LeanTween.scale(gameObject, new Vector3(0.98f, 0.98f, 1), 0.05f).setOnComplete(() =>
                    {
                        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1), 0.05f).setOnComplete(() =>
                        {
                            RunDotween();
                        });
                    });
                });
            });
        });
    }
}
