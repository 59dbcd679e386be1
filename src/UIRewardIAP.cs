/*
 * Floating reward label showing "+coin" and/or "+gem". onSetData picks which icons show; then on
 * Start the object moves to local y yPosition over 2 seconds, fades every text and icon over 0.5
 * seconds and destroys itself. Callers must set yPosition and call onSetData right after
 * Instantiate, before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIRewardIAP : MonoBehaviour
{
    [SerializeField]
    private Text txtGem;
    [SerializeField]
    private Text txtCoin;
    [SerializeField]
    private Image imgGem;
    [SerializeField]
    private Image imgCoin;
    private RectTransform rectCoin;
    private RectTransform rectGem;
    public float yPosition;
    private void OnEnable() {
        // Cached here because OnEnable runs inside Instantiate, before callers reach onSetData.
        rectCoin = txtCoin.gameObject.GetComponent<RectTransform>();
        rectGem = txtGem.gameObject.GetComponent<RectTransform>();
    }

    private void Start() {
        OnFade();
    }
    /// <summary>
    /// coin: number of coins to award
    /// gem: number of gems to award
    /// </summary>
    public void onSetData(int coin, int gem = 0)
    {
        // A zero coin count takes this gem-only branch even when gem is also zero, which then
        // shows "+0".
        if(coin == 0)
        {
            onSetActiveCoin(false);
            onSetActiveGem(true);
            txtGem.text = "+" + gem;
            rectCoin.anchoredPosition = Vector2.zero;
        }
        else if(gem == 0)
        {
            onSetActiveCoin(true);
            onSetActiveGem(false);
            txtCoin.text = "+" + coin;
            rectCoin.anchoredPosition = new Vector2(100, 0);
        }
        else
        {
            // With both counts nonzero, both rows show and their positions are left as laid out in
            // the prefab.
            onSetActiveCoin(true);
            onSetActiveGem(true);
            txtGem.text = "+" + gem;
            txtCoin.text = "+" + coin;
        }
    }

    private void onSetActiveCoin(bool active)
    {
        txtCoin.gameObject.SetActive(active);
        imgCoin.gameObject.SetActive(active);
    }
    private void onSetActiveGem(bool active)
    {
        txtGem.gameObject.SetActive(active);
        imgGem.gameObject.SetActive(active);
    }
    /// <summary>
    /// Fade Text Coin & Text Gem
    /// </summary>
    private void OnFade(System.Action callBack = null)
    {
        // SetUpdate(true) keeps the move and the fades on unscaled time.
        this.transform.DOLocalMoveY(yPosition, 2).SetUpdate(true).OnComplete(() =>
        {
            txtCoin.DOFade(0, 0.5f).SetUpdate(true);
            imgCoin.DOFade(0, 0.5f).SetUpdate(true);
            txtGem.DOFade(0, 0.5f).SetUpdate(true);
            imgGem.DOFade(0, 0.5f).SetUpdate(true).OnComplete(() =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                Destroy(gameObject);
            });
        });
    }
}
