/*
 * Drives the popup for one endless restaurant, chosen by indexRestaurant. It shows whether that
 * restaurant is unlocked, plus its ticket count, best score, name and unlock prices, and routes
 * the player on to ticket buying, decoration or the upgrade scene. OnEnable resets the endless
 * state to Normal, pops the panel in, then refreshes the unlock icons and the background.
 * UpdateStatusUnlock always ends by calling SetTextInfor, so the labels follow every refresh. Both
 * sub-popups close the whole popup on exit, and closing can resume the endless tutorial through
 * LoadData.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupGoalEndless : MonoBehaviour
{
    public static PopupGoalEndless instance;
    [SerializeField]
    private Image imgBlack;
    [SerializeField]
    private Image bgRestaurant;

    [SerializeField]
    private GameObject panelObject;


    public Button btnPlay;
    /// <summary>
    /// Index of the restaurant this popup describes. It selects the background sprite and the
    /// branch in both click handlers, which handle 0 to 8.
    /// </summary>
    public int indexRestaurant;

    [SerializeField]
    private GameObject iconUnlock;
    [SerializeField]
    private GameObject iconTicket;
    [SerializeField]
    private GameObject iconUnlockCoin;
    [SerializeField]
    private GameObject UnlockFx;
    public Text txtBestScore;
    public Text txtNumTicket;
    public Text txtPriceTicket;
    public Text txtNameRestaurant;
    public Text txtPriceUnlock;
    public Text txtPriceCoinUnlock;
    /// <summary>
    /// Reset to false in OnEnable, then set by UpdateStatusUnlock from the saved unlock state.
    /// </summary>
    public bool isUnlock = false;

    [SerializeField]
    private GameObject popupNeedTicket;
    [SerializeField]
    private GameObject popupCoin;
    [SerializeField]
    private Sprite[] List_Img_Restaurant;

    void Awake()
    {
        instance = this;
    }


    void OnEnable()
    {

        // Every opening starts back in the Normal state; the decorate and upgrade handlers switch
        // it to Upgrade before leaving.
        SupportEndless.StateEndless = State_Endless.Normal;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                .SetEase(Ease.OutExpo)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                });
        isUnlock = false;
        UpdateStatusUnlock();
        LoadBgRestaurant();






    }


    void Start()
    {

        ResetUseBoost();
    }
    /// <summary>
    /// Unlocked restaurants show only the ticket icon. Locked ones show the plain unlock icon when
    /// PriceUnlock is above zero and the coin unlock icon otherwise.
    /// </summary>
    public void UpdateStatusUnlock()
    {
        if (SupportEndless.CheckUnlockEndless(indexRestaurant))
        {
            iconTicket.SetActive(true);
            iconUnlock.SetActive(false);
            iconUnlockCoin.SetActive(false);
            isUnlock = true;
        }
        else
        {
            iconTicket.SetActive(false);
            if (SupportEndless.PriceUnlock > 0)
            {

                iconUnlock.SetActive(true);
                iconUnlockCoin.SetActive(false);
            }
            else
            {
                iconUnlock.SetActive(false);
                iconUnlockCoin.SetActive(true);
            }
            isUnlock = false;
        }
        SetTextInfor();
    }

    /// <summary>
    /// Grants starting tickets, 3 for restaurant 0 and 1 for any other, then stores the unlock key.
    /// The icons and texts change only when UpdateStatusUnlock runs again.
    /// </summary>
    public void PlayEffectUnlock()
    {

        if (indexRestaurant == 0)
        {
            SupportEndless.AddTicketEndless(3);

        }
        else
        {
            SupportEndless.AddTicketEndless(1);
        }
        SupportEndless.SetKeyUnlockEndless(indexRestaurant);
    }
    public void SetTextInfor()
    {
        txtNumTicket.text = "x" + SupportEndless.GetTicketEndless();
        txtBestScore.text = "" + SupportEndless.GetHightScoreEndless();
        txtNameRestaurant.text = SupportEndless.GetNameRestaurant();
        txtPriceUnlock.text = "x" + SupportEndless.PriceUnlock;
        txtPriceCoinUnlock.text = "x" + SupportEndless.PriceCoinUnlock;
    }
    /// <summary>
    /// If the index falls outside List_Img_Restaurant or the array is unassigned, the assignment
    /// throws inside the try. The error is logged and the previous sprite stays.
    /// </summary>
    void LoadBgRestaurant()
    {
        try
        {
            bgRestaurant.sprite = List_Img_Restaurant[indexRestaurant];

        }
        catch (Exception)
        {

            Debug.LogError("can not load bg endless");
        }
    }
    /// <summary>
    /// Uses the same two-step pop-in as the main panel: quickly to startScale, then to realScale,
    /// on unscaled time.
    /// </summary>
    public void ShowPopupNeedTicket()
    {

        popupNeedTicket.SetActive(true);
        popupNeedTicket.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                 .SetEase(Ease.OutExpo)
                 .SetUpdate(true)
                 .OnComplete(() =>
                 {
                     popupNeedTicket.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                 });
    }
    /// <summary>
    /// Closing either sub-popup also closes the whole goal popup through ClosePopup.
    /// </summary>
    public void ClosePopupNeedTicket()
    {
        popupNeedTicket.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        ClosePopup();
    }

    public void ShowPopupCoin()
    {

        popupCoin.SetActive(true);
        popupCoin.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                 .SetEase(Ease.OutExpo)
                 .SetUpdate(true)
                 .OnComplete(() =>
                 {
                     popupCoin.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                 });
    }
    public void ClosePopupCoin()
    {
        popupCoin.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        ClosePopup();
    }

    /// <summary>
    /// Hides the overlay at once, then shrinks the popup and deactivates it when the tween ends, so
    /// OnEnable runs again on the next open. If the endless tutorial flag is set, it is cleared and
    /// LoadData checks for the next tutorial step.
    /// </summary>
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose)
        .SetUpdate(true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        if (SupportEndless.isTutorial)
        {
            SupportEndless.isTutorial = false;
            LoadData.instance.CheckTutorial();
        }
    }
    /// <summary>
    /// Clears the three boost flags. Start runs once per component, so this happens only on the
    /// first opening, not on each OnEnable.
    /// </summary>
    void ResetUseBoost()
    {

        GameConstan.notFire = false;
        GameConstan.doubleCoin = false;
        GameConstan.fastCooking = false;
    }

    /// <summary>
    /// Spends priceBuyX1 gems for one ticket when the balance covers it; otherwise it opens the
    /// purchase confirmation. Either way the ticket popup and the popup behind it close. For
    /// example, 10 gems and a price of 5 leave 5 gems and one more ticket.
    /// </summary>
    public void BuyTicket()
    {
        if (GameConstan.GetGem() >= SupportEndless.priceBuyX1)
        {

            SupportEndless.AddTicketEndless(1);
            GameConstan.AddGem(-SupportEndless.priceBuyX1, true);
            SetTextInfor();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
        ClosePopupNeedTicket();
    }
    public void ClickBtnDecorate()
    {
        // Records which restaurant was picked, then opens its decoration view through
        // MapController and sets the map scroll level. An index outside 0 to 8 only changes the
        // state and plays the click sound.
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        switch (indexRestaurant)
        {
            case 0:
                MapController.instance.LoadDecorateBurger();
                LoadData.levelScroll = 8;
                break;
            case 1:
                MapController.instance.LoadDecorateCake();
                LoadData.levelScroll = 15;
                break;
            case 2:
                MapController.instance.LoadDecorateMexican();
                LoadData.levelScroll = 44;
                break;
            case 3:
                MapController.instance.LoadDecorateDonut();
                LoadData.levelScroll = 70;
                break;
            case 4:
                MapController.instance.LoadDecorateSubway();
                LoadData.levelScroll = 101;
                break;
            case 5:
                MapController.instance.LoadDecorateSushi();
                LoadData.levelScroll = 130;
                break;
            case 6:
                MapController.instance.LoadDecoratePizza();
                LoadData.levelScroll = 160;
                break;
            case 7:
                MapController.instance.LoadDecorateSeafood();
                LoadData.levelScroll = 194;
                break;
            case 8:
                MapController.instance.LoadDecorateCream();
                LoadData.levelScroll = 230;
                break;

        }


        SoundManager.instance.SoundButtonClick();
    }
    public void ClickBtnUpgrade()
    {
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        // Each case loads that restaurant's level data and requests scene 4 + 2 * index, so index
        // 3 loads scene 10. It then sets the level count and uses the same scroll levels as
        // ClickBtnDecorate.
        switch (indexRestaurant)
        {
            case 0:
                LevelScreen.SetDataBurger();
                loadingDay(transform.root, 0, 4);
                GameSetting.Num_Levels = 15;
                LoadData.levelScroll = 8;
                break;
            case 1:
                LevelScreen.SetDataCakeShop();
                loadingDay(transform.root, 0, 6);
                GameSetting.Num_Levels = 40;
                LoadData.levelScroll = 15;
                break;
            case 2:
                LevelScreen.SetDataMexican();
                loadingDay(transform.root, 0, 8);
                GameSetting.Num_Levels = 70;
                LoadData.levelScroll = 44;
                break;
            case 3:
                LevelScreen.SetDataDonut();
                loadingDay(transform.root, 0, 10);
                GameSetting.Num_Levels = 100;
                LoadData.levelScroll = 70;
                break;
            case 4:
                LevelScreen.SetDataDeli();
                loadingDay(transform.root, 0, 12);
                GameSetting.Num_Levels = 130;
                LoadData.levelScroll = 101;
                break;
            case 5:
                LevelScreen.SetDataSushi();
                loadingDay(transform.root, 0, 14);
                GameSetting.Num_Levels = 160;
                LoadData.levelScroll = 130;
                break;
            case 6:
                LevelScreen.SetDataPizza();
                loadingDay(transform.root, 0, 16);
                GameSetting.Num_Levels = 190;
                LoadData.levelScroll = 160;
                break;
            case 7:
                LevelScreen.SetDataSeafood();
                loadingDay(transform.root, 0, 18);
                GameSetting.Num_Levels = 220;
                LoadData.levelScroll = 194;
                break;
            case 8:
                LevelScreen.SetDataIcecream();
                loadingDay(transform.root, 0, 20);
                GameSetting.Num_Levels = 250;
                LoadData.levelScroll = 230;
                break;

        }


        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Passes nextScene to GameSupportUI to load; ClickBtnUpgrade supplies the even scene numbers 4
    /// to 20.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);

    }

}
