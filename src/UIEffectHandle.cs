using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward box: OnStartEffect pays the reward at once (coins, gems, boosts, endless tickets,
/// unlimited-life seconds), draws the box above the popups at the given sorting order and shows
/// the amounts; the player's tap on the claim button runs callBackClaim (or hides the box when
/// nothing is waiting on it).
/// </summary>
public class UIEffectHandle : MonoBehaviour
{
    public Button btnClaim;

    [Header("Amount labels (optional)")]
    public Text txtCoin;
    public Text txtGem;
    public Text txtBoostIce;
    public Text txtBoostCake;
    public Text txtBoostServe;
    public Text txtBoostPan;
    public Text txtBoostX2;
    public Text txtBoostTime;
    public Text txtTickets;
    public Text txtInfiniteHeart;

    /// <summary>Runs when the player claims; the caller usually closes its popup or destroys the box.</summary>
    public Action callBackClaim;

    bool isIAPEffect;

    void Start()
    {
        if (btnClaim)
        {
            btnClaim.onClick.AddListener(OnClickClaim);
        }
    }

    /// <summary>
    /// Pays reward and shows the box. orderInLayer is the canvas sorting order of the box; target,
    /// when given, is where the box appears; isIAP marks a purchase reward
    /// (GameSupportUI.playingEffectIAP stays set until the claim).
    /// </summary>
    public void OnStartEffect(ModelReward reward, int orderInLayer, Transform target = null, bool isIAP = false)
    {
        gameObject.SetActive(true);
        Canvas canvas = GetComponent<Canvas>();
        if (canvas)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = orderInLayer;
        }
        if (target)
        {
            transform.position = target.position;
        }
        isIAPEffect = isIAP;
        if (isIAP)
        {
            GameSupport.GameSupportUI.playingEffectIAP = true;
        }
        if (reward == null)
        {
            return;
        }
        ShowAmount(txtCoin, reward.coin);
        ShowAmount(txtGem, reward.whisk);
        ShowAmount(txtBoostIce, reward.boostIce);
        ShowAmount(txtBoostCake, reward.boostCake);
        ShowAmount(txtBoostServe, reward.boostServe);
        ShowAmount(txtBoostPan, reward.boostPan);
        ShowAmount(txtBoostX2, reward.boostX2);
        ShowAmount(txtBoostTime, reward.boostTime);
        ShowAmount(txtTickets, reward.tickets);
        ShowAmount(txtInfiniteHeart, reward.infiniteHeart / 3600);
        GiveReward(reward);
    }

    void ShowAmount(Text label, int amount)
    {
        if (label == null)
        {
            return;
        }
        label.gameObject.SetActive(amount > 0);
        label.text = "x" + amount;
    }

    /// <summary>
    /// Boost fields map to the stored boosts as the daily goal rewards do: ice = stop time, cake =
    /// cupcake, serve = serve fast, pan = no fire, x2 = double coin, time = fast cook.
    /// </summary>
    public static void GiveReward(ModelReward reward)
    {
        if (reward == null)
        {
            return;
        }
        if (reward.coin > 0)
        {
            GameConstan.AddCoin(reward.coin, true);
        }
        if (reward.whisk > 0)
        {
            GameConstan.AddGem(reward.whisk, true);
        }
        if (reward.boostIce > 0)
        {
            GameConstan.AddNumberBoostStopTime(reward.boostIce);
        }
        if (reward.boostCake > 0)
        {
            GameConstan.AddNumberCupcake(reward.boostCake);
            if (CupcakeManage.intance)
            {
                CupcakeManage.intance.UpdateCupcake();
            }
        }
        if (reward.boostServe > 0)
        {
            GameConstan.AddNumberBoostServeFast(reward.boostServe);
        }
        if (reward.boostPan > 0)
        {
            GameConstan.AddNumberNotFire(reward.boostPan);
        }
        if (reward.boostX2 > 0)
        {
            GameConstan.AddNumberDoubleCoin(reward.boostX2);
        }
        if (reward.boostTime > 0)
        {
            GameConstan.AddNumberFastCook(reward.boostTime);
        }
        if (reward.tickets > 0)
        {
            SupportEndless.AddTicketEndless(reward.tickets);
        }
        if (reward.infiniteHeart > 0)
        {
            TimerHeart.OnAddSeconds(reward.infiniteHeart);
            if (TopBarMap.instance)
            {
                TopBarMap.instance.OnStartCountDown();
            }
        }
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
    }

    public void OnClickClaim()
    {
        if (isIAPEffect)
        {
            GameSupport.GameSupportUI.playingEffectIAP = false;
            isIAPEffect = false;
        }
        if (SoundManager.instance)
        {
            SoundManager.instance.SoundButtonClick();
        }
        if (callBackClaim != null)
        {
            Action callBack = callBackClaim;
            callBackClaim = null;
            callBack();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
