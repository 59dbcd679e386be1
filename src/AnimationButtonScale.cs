/*
 * Drives a button-like object's scale with DOTween tweens chained through OnComplete callbacks,
 * where the last step of a chain starts the next chain, so loops run until something kills them.
 * Enabling starts an idle wobble that repeats on its own. Pressing kills the current tweens,
 * squeezes the object to about 0.75 and then loops a tighter wobble. Releasing kills again,
 * bounces back through 1.1 and 0.95 to 1, and restarts the idle wobble. The isTap flag is set on
 * press and cleared on release, and enter and exit replay the press or release animation only
 * while it is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class AnimationButtonScale : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// True between OnPointerDown and OnPointerUp; OnPointerEnter and OnPointerExit return at once
    /// while it is false, so hovering without a press changes nothing.
    /// </summary>
    private bool isTap;
    /// <summary>
    /// Starts the idle loop each time the object becomes active; its tweens target transform, so
    /// the pointer handlers can stop it with DOTween.Kill(transform).
    /// </summary>
    private void OnEnable()
    {
        RunDotween();
    }
    void Start()
    {

    }

    /// <summary>
    /// Four squash-and-stretch steps lasting 0.25 s in total (0.1 + 0.05 + 0.05 + 0.05), ending at
    /// scale 1 and handing over to the idle loop.
    /// </summary>
    void AnimationRun()
    {
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.05f, 0.8f, 1), 0.1f).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.8f, 1.05f, 1), 0.05f).OnComplete(() =>
            {
                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.05f, 0.9f, 1), 0.05f).OnComplete(() =>
                {
                    DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1, 1, 1), 0.05f).OnComplete(() =>
                    {
                        RunDotween();
                    });
                });

            });
        });

    }
    /// <summary>
    /// Pressed-state loop: alternates between 0.74×0.77 and 0.77×0.74 for 0.6 s each, and its last
    /// callback calls the method again, so it never ends on its own.
    /// </summary>
    void RunDotweenEnter()
    {
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector2(0.74f, 0.77f), 0.6f).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector2(0.77f, 0.74f), 0.6f).OnComplete(() =>
            {
                RunDotweenEnter();
            });
        });
    }
    /// <summary>
    /// Idle loop around scale 1 with a 1.2 s cycle (0.98×1.03, then 1.02×0.98). Unlike the press
    /// and release chains it has no SetUpdate(true), so it follows Time.timeScale and freezes while
    /// the time scale is 0.
    /// </summary>
    void RunDotween()
    {
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector2(0.98f, 1.03f), 0.6f).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector2(1.02f, 0.98f), 0.6f).OnComplete(() =>
            {
                RunDotween();
            });
        });
    }
    /// <summary>
    /// The pointer came back onto the object while still held, so the same squeeze as OnPointerDown
    /// is replayed.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
        if (!isTap)
            return;

        // Resetting to 1 first makes the squeeze start from the same size, whatever size the
        // killed tween had reached.
        transform.localScale = Vector3.one;
        // Killing without completing means the old tween's OnComplete never fires, which is what
        // stops a self-restarting idle or pressed loop; without it, two chains would drive the
        // scale at once.
        DG.Tweening.DOTween.Kill(transform, false);
        // SetUpdate(true) runs these steps on unscaled time, so the feedback still plays when
        // Time.timeScale is 0. The seven steps settle on 0.75 after 0.58 s (0.1 × 3 + 0.08 × 2 +
        // 0.06 × 2), and then the pressed loop takes over.
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.8f, 0.8f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.78f, 0.78f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.77f, 0.77f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotweenEnter();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// The pointer left the object while still held. The release bounce plays, but isTap stays set,
    /// so coming back re-squeezes the object and a later release bounces it again.
    /// </summary>
    public void OnPointerExit(PointerEventData data)
    {
        if (!isTap)
            return;
        DG.Tweening.DOTween.Kill(transform, false);
        // Damped overshoot 1.1, 0.95, 1.05, 0.97, 1.03, 0.98, 1 over 0.56 s, after which the idle
        // loop restarts.
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.1f, 1.1f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.95f, 0.95f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.05f, 1.05f, 1), 0.09f).SetUpdate(true).OnComplete(() =>
                {
                    DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.97f, 0.97f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.03f, 1.03f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.98f, 0.98f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1f, 1f, 1), 0.05f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotween();
                                });
                            });
                        });
                    });
                });
            });
        });
    }
    public void OnPointerDown(PointerEventData data)
    {
        // Set first so that the enter and exit handlers react while this press lasts.
        isTap = true;
        // Same reset-then-kill order as OnPointerEnter, so the squeeze starts from 1 and the
        // running loop stops.
        transform.localScale = Vector3.one;
        DG.Tweening.DOTween.Kill(transform, false);
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.8f, 0.8f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.78f, 0.78f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.77f, 0.77f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.75f, 0.75f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotweenEnter();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Cleared before the bounce, so enter and exit events after release are ignored.
        isTap = false;
        DG.Tweening.DOTween.Kill(transform, false);
        // Same 0.56 s bounce as OnPointerExit, ending in the idle loop.
        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.1f, 1.1f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.95f, 0.95f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.05f, 1.05f, 1), 0.09f).SetUpdate(true).OnComplete(() =>
                {
                    DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.97f, 0.97f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1.03f, 1.03f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(0.98f, 0.98f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                DG.Tweening.ShortcutExtensions.DOScale(transform, new Vector3(1f, 1f, 1), 0.05f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotween();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

}
