/*
 * Popup that plays a click sound each time it is shown and a close sound before hiding itself.
 */
using UnityEngine;

public class ErrorIAP : MonoBehaviour
{
    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
    }

    private void Start()
    {
    }

    public void ClosePopup()
    {
        SoundManager.instance.SoundButtonClosed();
        base.gameObject.SetActive(value: false);
    }
}
