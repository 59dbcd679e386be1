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
                    DragProductUpgradeCard.PlayEffect(cards[i].gameObject);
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

    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose)
            .SetUpdate(true).OnComplete(() => { gameObject.SetActive(false); });
        SoundManager.instance.SoundButtonClosed();
    }
}
