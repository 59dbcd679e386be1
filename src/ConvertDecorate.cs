/*
 * A popup that plays the shared bounce-in animation with a fading overlay when enabled. On Close
 * it shrinks away and deactivates itself once the tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class ConvertDecorate : MonoBehaviour
{
    [SerializeField]
    private Image imgBlack;
    public Text txtCoin;
    public Text txtGem;
   
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBounce).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
    }
    void Start()
    {
        // Only logs the name of each child button; nothing else is set up here.
        var allChild = transform.GetComponentsInChildren<Button>();
        for (int i = 0; i < allChild.Length; i++)
        {           
            Debug.Log("点击进入商店按钮=" + allChild[i].name);
        }
    }
    /// <summary>
    /// The overlay hides at once, before the shrink. The object deactivates only when the tween
    /// completes, and the next OnEnable resets its scale.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
