/*
 * Congratulation popup that plays a click sound and grows to full size when it opens. Closed
 * shrinks it, hides it, then shows the endless hand object.
 */
using UnityEngine;

public class CongratEndless : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SoundManager.instance.SoundButtonClick();
        // Estimated time keeps the tween running even while Time.timeScale is 0.
        LeanTween.scale(gameObject, Vector3.one, .5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }

    public void Closed()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
            EndlessControl.instance.handEndless.SetActive(true);
        });
    }
}
