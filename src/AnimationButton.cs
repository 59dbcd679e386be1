using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback of a button: it shrinks while held and springs back on release. Disabling the
/// component (as the screens do to lock a button) stops the feedback and restores the scale.
/// </summary>
public class AnimationButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float pressedScale = 0.9f;
    public float time = 0.1f;

    Vector3 normalScale = Vector3.one;
    Tween press;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    void OnDisable()
    {
        StopPress();
        transform.localScale = normalScale;
    }

    void StopPress()
    {
        if (press != null)
        {
            press.Kill();
            press = null;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        StopPress();
        press = transform.DOScale(normalScale * pressedScale, time).SetUpdate(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        StopPress();
        press = transform.DOScale(normalScale, time).SetEase(Ease.OutBack).SetUpdate(true);
    }
}
