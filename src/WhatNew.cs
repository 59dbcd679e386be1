/*
 * Runs a popup with two layouts. The what's-new layout, with a version label and update button,
 * shows when GameConstan.isWhatNewShow is set and isCommingSoon is not; otherwise the coming-soon
 * layout with the great button shows. Enabling the popup plays a DOTween scale-in on unscaled
 * time. ClickOK opens a link, records the click for the current version and closes. Close scales
 * the popup out, deactivates it and asks MapController to check again. While a TutorialBonus
 * instance is active, Update hides the popup.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class WhatNew : MonoBehaviour
{
    public Text[] Lable;
    public Text[] ContentText;

    [SerializeField]
    private Text txtNewlv;

    private bool setColor;
    private float value;
    public GameObject[] icon;
    public GameObject[] textLable;
    public GameObject update;
    public GameObject great;
    public GameObject CancelUpdate;
    public GameObject CancelComing;
    public static bool isCommingSoon;
    public static WhatNew intance;
    public Image imgBlack;
    public GameObject panelObject;
    /// <summary>
    /// The address that ClickOK opens when isWhatNewShow is not set.
    /// </summary>
    public string URL_link = "https://newsletter.example/signup";
    private void OnEnable()
    {
        LocalizationText.GetLanguage();
        // The root is reset to full scale because Close shrinks it. The panel then grows from zero
        // to startScale with an overshoot and settles at realScale. SetUpdate(true) lets both
        // tweens run while Time.timeScale is 0.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }
    // Use this for initialization
    private void Start()
    {
        intance = this;
        Lable[2].text = "Version : " + PlayerPrefs.GetString("Version");
        // The coming-soon layout wins whenever isCommingSoon is set, even if isWhatNewShow is also
        // true.
        if (!GameConstan.isWhatNewShow || isCommingSoon)
        {
            Lable[2].gameObject.SetActive(false);
            icon[1].SetActive(true);
            icon[2].SetActive(false);
            textLable[1].SetActive(true);
            update.SetActive(false);
            great.SetActive(true);
        }
        else if (GameConstan.isWhatNewShow)
        {
            Lable[2].gameObject.SetActive(true);
            icon[0].SetActive(true);
            icon[2].SetActive(true);
            textLable[0].SetActive(true);
            update.SetActive(true);
            great.SetActive(false);
        }
    }
    // Update is called once per frame
    private void Update()
    {
        // Checked every frame, so the popup closes as soon as the tutorial becomes active, with no
        // close animation.
        if (TutorialBonus.intance != null)
        {
            if (TutorialBonus.intance.gameObject.active)
            {
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The argument is always replaced: 0 (the store page) when isWhatNewShow is set, and 1
    /// (URL_link) otherwise.
    /// </summary>
    public void ClickOK(int i)
    {
        if (!GameConstan.isWhatNewShow)
        {
            i = 1;
        }
        else if (GameConstan.isWhatNewShow)
        {
            i = 0;
        }
        switch (i)
        {
            case 0:
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.cookit");
                break;

            case 1:
                Application.OpenURL(URL_link);
                break;
        }
        // The key includes the saved Version, so each version keeps its own click flag.
        PlayerPrefs.SetInt("click_what_new" + PlayerPrefs.GetString("Version"), 1);
        PlayerPrefs.Save();
        Close(0);
    }

    public void Close(int i)
    {
        SoundManager.instance.SoundButtonClick();
        isCommingSoon = false;
        // Only Close(1) adds to click_ComingSoon; other values leave the counter as it is.
        int click_ComingSoon = PlayerPrefs.GetInt("click_ComingSoon");
        if (i == 1)
        {
            click_ComingSoon++;
            PlayerPrefs.SetInt("click_ComingSoon", click_ComingSoon);
        }
        imgBlack.gameObject.SetActive(false);
        // The panel is deactivated only after the shrink finishes. Unscaled time lets the shrink
        // run while the game is paused.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        if(MapController.instance)
        {
            MapController.instance.CheckWhatNew();
        }
    }
}
