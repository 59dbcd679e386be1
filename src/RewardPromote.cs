/*
 * Grants the reward of a promo code and stores keySave under PlayerPrefs "PRC_UQID". AddCoinGems
 * credits the coins and gems at once and refreshes the top bar. OnRewardPromoteCode plays the
 * claim effect with modelReward instead. Both paths hide this object and call
 * LoadData.instance.CheckTutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPromote : MonoBehaviour
{
    public Text txtCoins;
    public Text txtGems;
    public Text txtCoinGem;
    public string keySave;
    public int numberCoins;
    public int numberGems;
    public UIEffectHandle uiEffectHandle;
    public ModelReward modelReward;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void AddCoinGems()
    {
        // Saves the key before crediting, so it is stored even if a later call fails.
        PlayerPrefs.SetString("PRC_UQID", keySave);
        GameConstan.AddCoin(numberCoins, true);
        GameConstan.AddGem(numberGems, true);
        TopBarMap.instance.updateCoinGem();
        gameObject.SetActive(false);
        LoadData.instance.CheckTutorial();
    }

    public void OnRewardPromoteCode()
    {
        PlayerPrefs.SetString("PRC_UQID", keySave);
        uiEffectHandle.gameObject.SetActive(true);
        uiEffectHandle.OnStartEffect(modelReward, 11, null, false);
        // Hiding and the tutorial check wait for the claim callback, so they run only after the
        // player claims the effect.
        uiEffectHandle.callBackClaim = () => {
            LoadData.instance.CheckTutorial();
            gameObject.SetActive(false);
            uiEffectHandle.gameObject.SetActive(false);
        };
    }
}
