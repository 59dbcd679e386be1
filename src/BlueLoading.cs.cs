/*
 * Shows a repeating loading bar that fills over two seconds per cycle and hides its object four
 * seconds after being enabled; OnEnable resets both timers so each showing starts from zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class BlueLoading : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Image LoadBar;
    float timeLeft, timeCount;
    private void OnEnable()
    {
        timeLeft = 0;
        timeCount = 0;
    }
    void Update()
    {
        if (timeLeft <= 2)
        {
            timeLeft += Time.deltaTime;
            LoadBar.fillAmount = timeLeft / 2;
        }
        else
        {
            timeLeft = 0;
        }
        timeCount += Time.deltaTime;
        if (timeCount >= 4)
        {
            this.gameObject.SetActive(false);
        }
    }
}
