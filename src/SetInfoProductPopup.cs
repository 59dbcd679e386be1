using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade popup shared by the screens whose cards open it (SetInfoProduct, SetInfoProduct1,
/// SetInforProduct5, 7 and 8): TDrag is the screen's card class, TType its item enum. The subclass
/// tells where each item's level is kept, its cap, the screen's card list and its analytics number.
/// </summary>
public abstract class SetInfoProductPopup<TDrag, TType> : MonoBehaviour where TDrag : MonoBehaviour
{
    public TType _typeName;
    public int setNew, _price, _priceGem;
    private bool buySuccessful;
    public Text nameItem;
    public int idProductItem;
    [SerializeField] protected GameObject bgBlack;
    [SerializeField] protected GameObject panelObject;
    [SerializeField] protected Button btnUprgade;
    public TDrag dragProduct;

    /// <summary>
    /// The screen number Upgrade_made reports.
    /// </summary>
    protected abstract int AnalyticsShop { get; }

    /// <summary>
    /// The screen's cards (UpgradeManage.productUpgrade...).
    /// </summary>
    protected abstract TDrag[] Cards { get; }

    // The card members the popup uses; the card classes share no base type.
    protected abstract bool IsBuyConvert { get; set; }
    protected abstract void ShowConvertPopup();
    protected abstract int IdOf(TDrag card);
    protected abstract void UpdateGrade(TDrag card);
    protected abstract void UpdateState(TDrag card);

    /// <summary>
    /// The saved level of _typeName, as its upgrade card loaded it.
    /// </summary>
    protected abstract int GetLevel();

    protected virtual int GetMaxLevel()
    {
        return 3;
    }

    /// <summary>
    /// Stores the new level in memory and under the key its upgrade card and the level setup
    /// read; a new pan also takes the cook time shown in the popup (setNew).
    /// </summary>
    protected abstract void SetLevel(int level);

    private void OnEnable()
    {
        buySuccessful = false;
        btnUprgade.enabled = true;
        transform.localScale = Vector3.one;
        // Zero scale, overshoot to startScale, settle at realScale; SetUpdate(true) keeps it
        // running while the game is paused.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                      panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
    }

    /// <summary>
    /// Closes the popup, then buys the next level of _typeName when it is below its cap and
    /// either the coins and gems are there or a convert purchase already paid for it
    /// (isBuyConvert, used once). Too little money opens the convert popup instead.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        Closed();
        SoundManager.instance.SoundButtonClick();
        int level = GetLevel();
        if (level >= GetMaxLevel())
        {
            return;
        }
        if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || IsBuyConvert)
        {
            SetLevel(level + 1);
            if (!IsBuyConvert)
            {
                GameConstan.BuyUpgrade(_price, _priceGem, true);
            }
            else
            {
                IsBuyConvert = false;
            }
            buySuccessful = true;
        }
        else
        {
            ShowConvertPopup();
        }

        // On success the bought card is regraded with the pulse and star effect and every other
        // card rechecks what it can afford.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(AnalyticsShop);
            TDrag[] cards = Cards;
            for (int i = 0; i < cards.Length; i++)
            {
                if (IdOf(cards[i]) == idProductItem)
                {
                    UpdateGrade(cards[i]);
                    PlayEffect(cards[i].gameObject);
                }
                else
                {
                    UpdateState(cards[i]);
                }
            }
            UpgradeManage.intance.updateRecomentShow();
            btnUprgade.enabled = false;
        }
        else
        {
            // During the upgrade tutorial the button stays off after a failed buy.
            if (!TutorialUpgrade.isTutorial)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    /// <summary>
    /// The card grows and shrinks above its neighbours (a temporary Canvas), then shows the star
    /// effect for one second; isEffectUpgrade blocks the cards until it is over.
    /// </summary>
    private void PlayEffect(GameObject item)
    {
        item.AddComponent<Canvas>();
        item.GetComponent<Canvas>().overrideSorting = true;
        item.GetComponent<Canvas>().sortingOrder = 2;
        UpgradeManage.isEffectUpgrade = true;
        LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true)
            .setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                LeanTween.scale(item, Vector3.one, 0.3f).setOnComplete(() =>
                {
                    var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                    starUpgrade.transform.parent = item.transform;
                    starUpgrade.transform.localScale = Vector3.one;
                    starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                    starUpgrade.SetActive(true);
                    SoundManager.instance.Sound_Open_Gift();
                    DOVirtual.DelayedCall(1f, () =>
                    {
                        Destroy(starUpgrade);
                        Destroy(item.GetComponent<Canvas>());
                        UpgradeManage.isEffectUpgrade = false;
                    });
                });
            });
    }

    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
