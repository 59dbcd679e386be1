using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cupcake button of the gameplay screen. A tap feeds a cupcake to every customer still
/// waiting for an order: their patience starts again (PlayerController.cupcakeEat), the bar shows
/// the cupcake effect and one cupcake from the stock (GameConstan, "NumberCupcake") is used. With
/// no cupcake left the buy popup opens. TutorialBoost is the hint CountTimeOrder shows at the first
/// angry customer; the cupcake tutorial of level 8 ends with the first cupcake.
/// </summary>
public class DragButtonCupcake : MonoBehaviour
{
    public static DragButtonCupcake instance;
    public GameObject TutorialBoost;
    public Text txtNumber;
    public GameObject btnUsed, btnPlus, popupBuyBoost;

    private void OnEnable()
    {
        instance = this;
    }

    private void Start()
    {
        UpdateStateCupcake();
    }

    /// <summary>
    /// Shows the stock and swaps the use button for the plus button when it is empty. Called
    /// again when cupcakes are bought in the shop.
    /// </summary>
    public void UpdateStateCupcake()
    {
        int number = GameConstan.GetNumberCupcake();
        if (txtNumber)
        {
            txtNumber.text = number.ToString();
        }
        if (btnUsed)
        {
            btnUsed.SetActive(number > 0);
        }
        if (btnPlus)
        {
            btnPlus.SetActive(number <= 0);
        }
    }

    public void ClickUsed()
    {
        if (GameSetting._gameState != GameSetting.GameState.isPlaying && !TutorialBoostGamePlay.isTutorial)
        {
            return;
        }
        if (GameManage.instance._StateGame || GameManage.instance.popupBuyError.activeSelf)
        {
            return;
        }
        if (GameConstan.GetNumberCupcake() <= 0)
        {
            if (popupBuyBoost)
            {
                popupBuyBoost.SetActive(true);
            }
            return;
        }
        bool isUsed = false;
        PlayerController[] players = GameManage.instance.GetPlayer();
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].isOrder && !players[i].isOrderDone)
            {
                players[i].cupcakeEat();
                players[i]._OrderBanner.GetComponent<CountTimeOrder>().EffectEatCupcake();
                isUsed = true;
            }
        }
        // A cupcake is spent only when someone was waiting for it.
        if (!isUsed)
        {
            return;
        }
        GameConstan.AddNumberCupcake(-1);
        UpdateStateCupcake();
        SoundManager.instance.SoundButtonClick();
        if (TutorialBoost && TutorialBoost.activeSelf)
        {
            TutorialBoost.SetActive(false);
        }
        if (TutorialBoostGamePlay.isTutorial && (TutorialBoostGamePlay.CurrentStep == 0 || TutorialBoostGamePlay.CurrentStep == 8))
        {
            TutorialBoostGamePlay.instance.FinishTutorial();
        }
    }
}
