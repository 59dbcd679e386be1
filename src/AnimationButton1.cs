using DG.Tweening;
using UnityEngine;

/// <summary>
/// Idle call-to-action pulse: while enabled the button grows to pulseScale and back, over and
/// over; disabling it stops the pulse and restores the scale.
/// </summary>
public class AnimationButton1 : MonoBehaviour
{
    public float pulseScale = 1.08f;
    public float time = 0.5f;

    Vector3 normalScale = Vector3.one;
    Tween pulse;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    void OnEnable()
    {
        PulseUp();
    }

    void PulseUp()
    {
        pulse = transform.DOScale(normalScale * pulseScale, time).SetUpdate(true).OnComplete(PulseDown);
    }

    void PulseDown()
    {
        pulse = transform.DOScale(normalScale, time).SetUpdate(true).OnComplete(PulseUp);
    }

    void OnDisable()
    {
        if (pulse != null)
        {
            pulse.Kill();
            pulse = null;
        }
        transform.localScale = normalScale;
    }
}
